/*
 * Spawns floating text. Each pop clones a template PopTextEffect, writes the text into the clone's
 * UILabel, places it at the template's local position shifted up by YDelta, and starts its Pop.
 * OnShowPopUpTextUI runs the base check, shows the root and pops one clone per call.
 * OnHidePopUpTextUI hides the root after the same check.
 */
using UnityEngine;

///////////////////////////////////////////////////////////////////////////////
// 
// Mog UI
// PopUpTextFXUI.cs
// 
///////////////////////////////////////////////////////////////////////////////
public class PopUpTextFXUI : QuamezoRootUI
{
    public const string LOG_SCOPE = "PopUpTextFXUI:";

    private static bool m_IsShowLog = false;

    //!< 弹出文字效果模板
    public PopTextEffect m_PopTextEffect;

    /////////////////////////////////////////////////////////////////
    // Init
    /////////////////////////////////////////////////////////////////
    void Start()
    {


    }
    public override void InitByAwake()
    {
    }

    /////////////////////////////////////////////////////////////////
    // Check / Default
    /////////////////////////////////////////////////////////////////
    public override bool CheckGameObject()
    {
        string sFunctionHead = LOG_SCOPE;
        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead);
        if (null == m_PopTextEffect)
        {
            Debug.LogError(sFunctionHead + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    public override bool CheckData()
    {
        string sFunctionHead = LOG_SCOPE;
        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead);
        // No request state is kept, so data always passes.
        return true;
    }

    public override void DefaultUI()
    {
        string sFunctionHead = LOG_SCOPE;
        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead);

        if (false == CheckGameObject())
            return;


    }

    public override void DefaultParameter()
    {


    }
    // other
    public void OnShowPopUpTextUI(string sText, float YDelta = 0.0f)
    {
        string sFunctionHead = "PopUpTextFXUI:OnShowPopUpTextUI:";
        // Unlike the other log lines, this one is not gated by m_IsShowLog and prints every text
        // shown.
        Debug.Log(sFunctionHead + "text=" + sText);

        if (false == this.IsCheckSuccess(true))
            return;

        this.ShowHideUI(true);
        this.PopText(sText, YDelta);
    }

    public void OnHidePopUpTextUI()
    {
        string sFunctionHead = "PopUpTextFXUI:OnHidePopUpTextUI, ";
        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead);

        if (false == this.IsCheckSuccess(true))
            return;

        this.ShowHideUI(false);
    }

    /// <summary>
    /// Public, so it can pop text without showing the root; it still guards against a missing
    /// template on its own.
    /// </summary>
    public void PopText(string text, float YDelta)
    {
        if (this.m_PopTextEffect != null)
        {
            GameObject _PopText = GameObject.Instantiate(this.m_PopTextEffect.gameObject) as GameObject;
            _PopText.SetActive(true);
            UILabel _Label = _PopText.GetComponent<UILabel>();
            _Label.text = text;
            // Resizes the label to fit the new text before it is placed.
            _Label.MakePixelPerfect();

            _PopText.transform.parent = this.m_PopTextEffect.transform.parent;
            // A template at local (0, 100, 0) with YDelta 30 puts the clone at (0, 130, 0) under
            // the same parent.
            _PopText.transform.localPosition = this.m_PopTextEffect.gameObject.transform.localPosition + new Vector3(0, YDelta, 0);
            _PopText.transform.localScale = this.m_PopTextEffect.gameObject.transform.localScale;

            _PopText.GetComponent<PopTextEffect>().Pop();
        }
        else
            Debug.LogError("PopText fail, template is null!");
    }

   
}
