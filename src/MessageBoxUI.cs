/*
 * A one-button notice box. OnShowMessageBoxUI stores a MessageBoxUIRequest, passes the base
 * IsCheckSuccess gate, shows the panel and puts the request's Content into the label.
 * OnClickUIButton sends the request's Msg object to the named callback method through SendMessage,
 * then hides the panel. A back-key press also triggers OnClickUIButton, on each frame that
 * QuamezoHelper grants this panel the key. The request reference stays after hiding until
 * DefaultParameter clears it.
 */
using UnityEngine;
using UI;

public class MessageBoxUIRequest
{
    public GameObject CallBackGameObject = null;
    public string Content = string.Empty;
    public string CallbackFunctionName = string.Empty;
    /// <summary>
    /// Passed unchanged as the single argument to SendMessage when the button is clicked.
    /// </summary>
    public object Msg = null;
}

public class MessageBoxUI : QuamezoRootUI
{
    public const string LOG_SCOPE = "MessageBoxUI:";

    private static bool m_IsShowLog = false;

    /// <summary>
    /// Null until a show call. DefaultParameter sets it back to null, after which CheckData fails.
    /// </summary>
    private MessageBoxUIRequest m_MessageBoxUIRequest = null;

    public UILabel m_ContentUILabel = null;

    void Start()
    {

    }

    //////////////////////////////////////////////////////////////////////////
    // Inherit
    //////////////////////////////////////////////////////////////////////////
    public override void InitByAwake()
    {
    }

    public override bool CheckGameObject()
    {
        const string LOG_SCOPE = "MessageBoxUI:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        if (null == m_ContentUILabel)
        {
            Debug.LogError(LOG_SCOPE + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    public override bool CheckData()
    {
        const string LOG_SCOPE = "MessageBoxUI:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        // 数据
        if (null == m_MessageBoxUIRequest)
        {
            Debug.LogError(LOG_SCOPE + "Data == null");
            return false;
        }

        return true;
    }

    public override void DefaultUI()
    {
        const string LOG_SCOPE = "MessageBoxUI:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        if (false == CheckGameObject())
        {
            return;
        }
    }

    // In unity, component changed callback, will re DefaultParameter.(no awake call)
    // so not clear variable. when you need clear variable, you should construct it
    // function. and call it yourself.
    public override void DefaultParameter()
    {
        m_MessageBoxUIRequest = null;
    }
    //////////////////////////////////////////////////////////////////////////

    public void OnShowMessageBoxUI(MessageBoxUIRequest Msg)
    {
        const string LOG_SCOPE = "MessageBoxUI:OnShowMessageBoxUI, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        /////////////////////////////////////////////////////////////////
        // 存储请求数据
        m_MessageBoxUIRequest = Msg;
        // The request was stored just above, ahead of this gate, so a failed check still leaves
        // the new request in the field.
        if (false == IsCheckSuccess())
        {
            return;
        }

        ShowHideUI(true);

        ReflashUI();
        ////////////////////////////////////////////////////////////////
    }

    public void OnHideMessageBoxUI()
    {
        const string LOG_SCOPE = "MessageBoxUI:OnHideMessageBoxUI, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        ShowHideUI(false);
    }

    public void OnClickUIButton()
    {
        const string LOG_SCOPE = "MessageBoxUI:OnClickUIButton, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        if (false == IsCheckSuccess())
        {
            return;
        }

        /////////////////////////////////////////////////////////////
        // 回调
        if (null != m_MessageBoxUIRequest && null != m_MessageBoxUIRequest.CallBackGameObject && m_MessageBoxUIRequest.CallbackFunctionName != string.Empty)
        {
            // The callback runs synchronously before OnHideMessageBoxUI. The hide below therefore
            // comes after whatever the callback does, including any new show on this same box.
            m_MessageBoxUIRequest.CallBackGameObject.SendMessage(m_MessageBoxUIRequest.CallbackFunctionName, m_MessageBoxUIRequest.Msg);
        }
        OnHideMessageBoxUI();
        /////////////////////////////////////////////////////////////
    }

    /////////////////////////////////////
    // Virtual Back Key
    /////////////////////////////////////
    private void _HandleVirtualBackKey()
    {
        const string LOG_SCOPE = "MessageBoxUI:_HandleVirtualBackKey:";

        // QuamezoHelper decides whether the key press belongs to this panel. When it does, the
        // press is handled as a button click.
        if (false == QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
        {
            return;
        }

        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE + "press");
        }

        // Takes the same path as a tap: the callback fires, then the box hides.
        OnClickUIButton();
    }

    void Update()
    {
        // Runs every frame; QuamezoHelper decides whether this panel currently owns the back key.
        _HandleVirtualBackKey();
    }
    /////////////////////////////////////
    // Reflash UI
    /////////////////////////////////////

    private void ReflashUI()
    {
        const string LOG_SCOPE = "MessageBoxUI:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        // content
        m_ContentUILabel.text = m_MessageBoxUIRequest.Content;
    }

    /////////////////////////////////////
    // Reflash UI
    /////////////////////////////////////



}
