/*
 * Draws the mark shown with a walking brave: a morale slider and picture, a name label, and a
 * badge for legendary or rare braves. BraveWalkUnitMarkUIRequest carries the values built by
 * BraveUnit.ChangePostion, and OnShowBraveWalkUnitMarkUI stores the request and redraws. Awake
 * must pass its checks and record the slider and label base positions first, or every request is
 * refused.
 */
using UnityEngine;

public class BraveWalkUnitMarkUIRequest
{
    public int m_nOrder = 0;
    public float m_fScale = 0f;
    public string m_sMoralePic;
    public float m_fMoraleValue = 0f;
    public string m_sBraveName;
    public EBraveType m_eBraveType;
}

public class BraveWalkUnitMarkUI : MonoBehaviour
{
    public const string LOG_SCOPE = "BraveWalkUnitMarkUI:";

    private bool m_IsCheckGameObjectSuccess = false;
    private BraveWalkUnitMarkUIRequest m_Req = null;

    #region UI
    public UIPanel m_BraveWalkUnitMarkUIPanel;
    public UISlider m_MoraleUISlider;
    public UISprite m_MoraleUISprite;
    public UILabel m_BraveNameUILabel;
    public UISprite m_BraveTypeUISprite;

    private Vector3 m_TempVector3;
    private Vector3 m_MoraleUISpritePosition;
    private Vector3 m_BraveNameUILabelPosition;
    #endregion

    private static bool m_IsShowLog = false;

    #region Unity
    protected void Awake()
    {
        string _Function = LOG_SCOPE + System.Reflection.MethodBase.GetCurrentMethod().Name;

        if (m_IsShowLog)
        {
            Debug.Log(_Function); 
        }

        if (!this.CheckGameObject())
        {
            return;
        }

        // The original positions are cached once so that UpdateUI always scales from them and
        // repeated requests do not compound. The slider's position is kept in
        // m_MoraleUISpritePosition.
        Vector3 _Pos = this.m_MoraleUISlider.gameObject.transform.localPosition;
        this.m_MoraleUISpritePosition.Set(_Pos.x, _Pos.y, _Pos.z);

        _Pos = this.m_BraveNameUILabel.gameObject.transform.localPosition;
        this.m_BraveNameUILabelPosition.Set(_Pos.x, _Pos.y, _Pos.z);

        this.m_IsCheckGameObjectSuccess = true;
    }

    private bool CheckGameObject()
    {
        string _Function = LOG_SCOPE + System.Reflection.MethodBase.GetCurrentMethod().Name;

        if (m_IsShowLog)
        {
            Debug.Log(_Function); 
        }


        //UI
        if (!this.m_BraveWalkUnitMarkUIPanel || !this.m_MoraleUISlider || !this.m_MoraleUISprite ||
            !this.m_BraveNameUILabel || !this.m_BraveTypeUISprite)
        {
            Debug.LogError(_Function + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    #endregion

    protected void Update()
    {
    }

    #region Public

    //Show UI
    public void OnShowBraveWalkUnitMarkUI(BraveWalkUnitMarkUIRequest Req)
    {
        string _Function = LOG_SCOPE + "OnShowBraveWalkUnitMarkUI:";

        if (m_IsShowLog)
        {
            Debug.Log(_Function); 
        }

        if (!this.m_IsCheckGameObjectSuccess)
        {
            Debug.LogError(_Function + "!m_IsCheckGameObjectSuccess");
            return;
        }

        //Save
        m_Req = Req;

        //Update UI
        this.UpdateUI();
    }
    #endregion

    #region Private
    private void UpdateUI()
    {
        string _Function = LOG_SCOPE + "UpdateUI:";

        if (m_IsShowLog)
        {
            Debug.Log(_Function); 
        }

        // Without a stored request there is nothing to draw.
        if (m_Req == null)
        {
            return;
        }

        //Change Position
        m_TempVector3.Set(m_MoraleUISpritePosition.x, m_MoraleUISpritePosition.y * m_Req.m_fScale, m_MoraleUISpritePosition.z);
        this.m_MoraleUISlider.gameObject.transform.localPosition = m_TempVector3;

        // Only Y is scaled. For example, a label with base y 100 and scale 0.8 moves to y 80, and
        // a later scale of 1 puts it back at 100.
        m_TempVector3.Set(m_BraveNameUILabelPosition.x, m_BraveNameUILabelPosition.y * m_Req.m_fScale, m_BraveNameUILabelPosition.z);
        this.m_BraveNameUILabel.gameObject.transform.localPosition = m_TempVector3;

        //Scale
        m_TempVector3.Set(m_Req.m_fScale, m_Req.m_fScale, m_Req.m_fScale);
        // Only the slider is resized; the name label keeps its own scale.
        this.m_MoraleUISlider.gameObject.transform.localScale = m_TempVector3;

        //Panel
        this.m_BraveWalkUnitMarkUIPanel.sortingOrder = m_Req.m_nOrder;
        // The order matches the sprite's sortingOrder set in ChangePostion; depth is fixed at 1.
        this.m_BraveWalkUnitMarkUIPanel.depth = 1;

        //Morale Value
        this.m_MoraleUISlider.value = m_Req.m_fMoraleValue;
        UIHelper.ChangePicAndMakePixelPerfect(m_MoraleUISprite, m_Req.m_sMoralePic);

        //Name
        this.m_BraveNameUILabel.text = m_Req.m_sBraveName;

        //Brave Type
        if (m_Req.m_eBraveType == EBraveType.EBT_LEGEND)
        {
            this.m_BraveTypeUISprite.gameObject.SetActive(true);
            UIHelper.ChangePicAndMakePixelPerfect(m_BraveTypeUISprite, "menu014");
        }
        else if (m_Req.m_eBraveType == EBraveType.EBT_RARE)
        {
            this.m_BraveTypeUISprite.gameObject.SetActive(true);
            UIHelper.ChangePicAndMakePixelPerfect(m_BraveTypeUISprite, "menu015");
        }
        else
        {
            // Any other type hides the badge, so a redraw does not keep a badge from an earlier
            // request.
            this.m_BraveTypeUISprite.gameObject.SetActive(false);
        }
    }
    #endregion
}
