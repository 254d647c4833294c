/*
 * Shows a small head-picture tip either at a fixed world position or pinned to a followed
 * GameObject, and hides it on the next left mouse release. A caller fills an FBHeadTipUIRequest
 * and passes it to OnShowUI. OnShowUI stores the request, runs the base class check, shows the
 * root, then positions it and chooses between a downloaded picture and a default icon. While
 * shown, Update re-applies the followed object's position every frame. DefaultParameter clears the
 * stored request, and CheckData fails while it is null.
 */
using UnityEngine;

///////////////////////////////////////////////////////////////////////////////
//
// Mog UI
// FBHeadTipUI.cs
//
///////////////////////////////////////////////////////////////////////////////
public class FBHeadTipUIRequest
{
    /// <summary>
    /// The literal "-1" selects the default icon in _UpdateHeadPic; any other value, including the
    /// empty default, is passed to the downloader.
    /// </summary>
    public string m_sUserUID = string.Empty;
    public Vector3 m_Position = Vector3.zero;
    /// <summary>
    /// Added to the root's local position after its world position is set, so it is measured in the
    /// parent's local units.
    /// </summary>
    public Vector3 m_Offset = Vector3.zero;
    /// <summary>
    /// When true, the tip copies m_FollowObj's position every frame while shown; when false,
    /// m_Position is applied once on show.
    /// </summary>
    public bool m_IsFollow;
    public GameObject m_FollowObj;
}

public class FBHeadTipUI : QuamezoRootUI
{
    public const string LOG_SCOPE = "FBHeadTipUI:";
    private const float UPDATE_INTERVAL = 0.1f;

    private static bool m_IsShowLog = false;

    // Request
    private FBHeadTipUIRequest m_TipUIRequest;

    // UI component
    public DownoadFBHeadIcon m_FBHeadPic;
    public UISprite m_DefaultHeadIcon;
    private UI.UITimer m_UpdateTimer = new UI.UITimer();

    void Start()
    {
        this.m_UpdateTimer.EnableTimer(true, UPDATE_INTERVAL, true);
    }

    void Update()
    {
        // A hidden tip neither moves nor reacts to clicks, because everything below is skipped.
        if (false == this.IsShowUI())
            return;

        this._HandleFollowPosition();

        this._HandleMouseButtonUp();
    }

    private void OnTickUpdateTimer()
    {
        if (this.m_UpdateTimer.TickTimer())
        { }
    }
    /////////////////////////////////////////////////////////////////
    // Init
    /////////////////////////////////////////////////////////////////
    public override void InitByAwake()
    {
        // The flag is static, so this reset switches logging off for every instance whenever any
        // instance wakes.
        m_IsShowLog = false;
        if (true == m_IsShowLog)
            Debug.Log("FBHeadTipUI:InitByAwake:");
    }

    /////////////////////////////////////////////////////////////////
    // Check / Default
    /////////////////////////////////////////////////////////////////
    public override bool CheckGameObject()
    {
        if (true == m_IsShowLog)
            Debug.Log("FBHeadTipUI:CheckGameObject:");


        // Uses Unity's object-to-bool conversion, so a destroyed component fails the check just
        // like a null reference.
        if (false == m_FBHeadPic
            || false == m_DefaultHeadIcon)
        {
            Debug.LogError("FBHeadTipUI:CheckGameObject:GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    public override bool CheckData()
    {
        if (true == m_IsShowLog)
            Debug.Log("FBHeadTipUI:CheckData:");

        if (null == m_TipUIRequest)
        {
            Debug.LogError("FBHeadTipUI:CheckData:Data == null");
            return false;
        }

        return true;
    }

    public override void DefaultUI()
    {
        if (true == m_IsShowLog)
            Debug.Log("FBHeadTipUI:DefaultUI:");

        if (false == this.CheckGameObject())
            return;
    }

    public override void DefaultParameter()
    {
        this.m_TipUIRequest = null;
    }

    public void OnShowUI(FBHeadTipUIRequest Msg)
    {
        string sFunctionHead = "FBHeadTipUI:OnShowTipUI:";
        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead);

        // The caller's request object is kept by reference, so later edits to its offset or follow
        // target show up in the per-frame follow updates.
        this.m_TipUIRequest = Msg;

        if (false == this.IsCheckSuccess(true))
            return;

        this.ShowHideUI(true);
        this._UpdateUI();
    }

    public void OnHideUI()
    {
        string sFunctionHead = "FBHeadTipUI:OnHideTipUI, ";
        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead);

        this.ShowHideUI(false);
    }

    private void _UpdateUI()
    {
        if (true == m_IsShowLog)
            Debug.Log("FBHeadTipUI:_UpdateUI:");

        this._UpdatePosition();
        this._UpdateHeadPic();
    }

    private void _UpdateHeadPic()
    {
        // With "-1" the default icon is shown and no download starts; any other id activates the
        // picture and starts a download for that id.
        if (this.m_TipUIRequest.m_sUserUID == "-1")
        {
            this.m_DefaultHeadIcon.gameObject.SetActive(true);
            this.m_FBHeadPic.gameObject.SetActive(false);
        }
        else
        {
            this.m_FBHeadPic.gameObject.SetActive(true);
            this.m_FBHeadPic.StartDownload(this.m_TipUIRequest.m_sUserUID);

            this.m_DefaultHeadIcon.gameObject.SetActive(false);
        }
    }

    private void _UpdatePosition()
    {
        if (this.m_TipUIRequest.m_IsFollow)
        {
            this._UpdateFollowPosition();
        }
        else
        {
            this._UpdateFixPosition();
        }
    }

    private void _HandleFollowPosition()
    {
        // Fixed tips are placed once in _UpdateUI, so only following tips are refreshed each
        // frame.
        if (true == this.m_TipUIRequest.m_IsFollow)
            this._UpdateFollowPosition();
    }

    private void _UpdateLocalPosition()
    {
        // The offset is added to the current local position, so this must run right after a fresh
        // world position is assigned; calling it twice in a row would add the offset twice.
        this.m_RootGameObject.transform.localPosition = this.m_RootGameObject.transform.localPosition + this.m_TipUIRequest.m_Offset;
    }

    private void _UpdateFixPosition()
    {
        this.m_RootGameObject.transform.position = this.m_TipUIRequest.m_Position;
        this._UpdateLocalPosition();
    }

    private void _UpdateFollowPosition()
    {
        // If the followed object is null or destroyed, the tip stays where it was last placed.
        if (this.m_TipUIRequest.m_FollowObj != null)
        {
            this.m_RootGameObject.transform.position = this.m_TipUIRequest.m_FollowObj.transform.position;
            this._UpdateLocalPosition();
        }
    }

    private void _HandleMouseButtonUp()
    {
        string sFunctionHead = "FBHeadTipUI:_HandleMouseButtonUp:";
        // Any left-button release anywhere on screen hides the tip; no hit test against the tip is
        // made.
        if (false == Input.GetMouseButtonUp(0))
            return;

        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead);
        this.OnHideUI();
    }
}
