/*
 * A two-choice confirmation box. A MessageBoxYesNoUIRequest carries separate target objects,
 * method names and message objects for Yes and No, plus the sound each button plays.
 * OnShowMessageBoxYesNoUI stores the request, passes the base IsCheckSuccess gate and shows the
 * panel. ReflashUI then copies the content text and both sound types onto the label and the
 * ButtonSound components. Each click handler sends its own message object to its own callback
 * through SendMessage, then hides the box. Every frame, Update asks QuamezoHelper whether this
 * panel owns the back key, and a granted press is treated as No.
 */
using UnityEngine;
using UI;

public class MessageBoxYesNoUIRequest
{
    /// <summary>
    /// Yes and No may target different objects. A null object or an empty method name on one side
    /// skips only that side's callback.
    /// </summary>
    public GameObject YesCallBackGameObject = null;
    public GameObject NoCallBackGameObject = null;
    public string Content = string.Empty;
    public string YesCallbackFunctionName = string.Empty;
    public string NoCallbackFunctionName = string.Empty;
    public object YesMsg = null;
    public object NoMsg = null;
    /// <summary>
    /// Applied to m_YesButtonSound by ReflashUI on each show, replacing whatever sound the
    /// component had before.
    /// </summary>
    public QuamezoHelper.ESoundType YesSound = QuamezoHelper.ESoundType.EST_BTN_YES;
    public QuamezoHelper.ESoundType NoSound = QuamezoHelper.ESoundType.EST_BTN_NO;
}

public class MessageBoxYesNoUI : QuamezoRootUI
{
    public const string LOG_SCOPE = "MessageBoxYesNoUI:";

    private static bool m_IsShowLog = false;

    /// <summary>
    /// DefaultParameter is empty in this class, so this field is never cleared and still holds the
    /// last request after hiding.
    /// </summary>
    private MessageBoxYesNoUIRequest m_MessageBoxYesNoUIRequest = null;

    public UILabel m_ContentUILabel = null;
    public ButtonSound m_YesButtonSound = null;
    public ButtonSound m_NoButtonSound = null;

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
        const string LOG_SCOPE = "MessageBoxYesNoUI:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        if ((null == m_ContentUILabel) ||
            (null == m_YesButtonSound) ||
            (null == m_NoButtonSound))
        {
            Debug.LogError(LOG_SCOPE + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    public override bool CheckData()
    {
        const string LOG_SCOPE = "MessageBoxYesNoUI:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        // 数据
        if (null == m_MessageBoxYesNoUIRequest)
        {
            Debug.LogError(LOG_SCOPE + "Data == null");
            return false;
        }

        return true;
    }

    public override void DefaultUI()
    {
        const string LOG_SCOPE = "MessageBoxYesNoUI:";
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
    }
    //////////////////////////////////////////////////////////////////////////

    public void OnShowMessageBoxYesNoUI(MessageBoxYesNoUIRequest Msg)
    {
        const string LOG_SCOPE = "MessageBoxYesNoUI:OnShowMessageBoxYesNoUI, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        /////////////////////////////////////////////////////////////////
        // 存储请求数据
        m_MessageBoxYesNoUIRequest = Msg;
        // The request is stored ahead of this gate and keeps the new value even when the check
        // fails.
        if (false == IsCheckSuccess())
        {
            return;
        }

        ShowHideUI(true);

        // ReflashUI dereferences the stored request and both sound components without further null
        // checks.
        ReflashUI();
        ////////////////////////////////////////////////////////////////
    }

    public void OnHideMessageBoxYesNoUI()
    {
        const string LOG_SCOPE = "MessageBoxYesNoUI:OnHideMessageBoxYesNoUI, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        ShowHideUI(false);
    }

    public void OnClickYesUIButton()
    {
        const string LOG_SCOPE = "MessageBoxYesNoUI:OnClickYesUIButton, ";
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
        if (m_MessageBoxYesNoUIRequest != null && m_MessageBoxYesNoUIRequest.YesCallBackGameObject != null && m_MessageBoxYesNoUIRequest.YesCallbackFunctionName != string.Empty)
        {
            if (m_IsShowLog)
            {
                Debug.Log(m_IsShowLog + "FunctionName:" + m_MessageBoxYesNoUIRequest.YesCallbackFunctionName);
            }
            // A synchronous call to the Yes method, with YesMsg as its argument, made before the
            // hide below.
            m_MessageBoxYesNoUIRequest.YesCallBackGameObject.SendMessage(m_MessageBoxYesNoUIRequest.YesCallbackFunctionName, m_MessageBoxYesNoUIRequest.YesMsg);
        }
        // The box hides whether or not a callback was configured.
        OnHideMessageBoxYesNoUI();
        /////////////////////////////////////////////////////////////
    }

    public void OnClickNoUIButton()
    {
        const string LOG_SCOPE = "MessageBoxYesNoUI:OnClickNoUIButton, ";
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
        if (m_MessageBoxYesNoUIRequest != null && m_MessageBoxYesNoUIRequest.NoCallBackGameObject != null && m_MessageBoxYesNoUIRequest.NoCallbackFunctionName != string.Empty)
        {
            if (m_IsShowLog)
            {
                Debug.Log(m_IsShowLog + "FunctionName:" + m_MessageBoxYesNoUIRequest.NoCallbackFunctionName);
            }
            // Works the same way as Yes, but uses the No object, the No method name and NoMsg.
            m_MessageBoxYesNoUIRequest.NoCallBackGameObject.SendMessage(m_MessageBoxYesNoUIRequest.NoCallbackFunctionName, m_MessageBoxYesNoUIRequest.NoMsg);
        }
        OnHideMessageBoxYesNoUI();
        /////////////////////////////////////////////////////////////
    }

    /////////////////////////////////////
    // Virtual Back Key
    /////////////////////////////////////
    private void _HandleVirtualBackKey()
    {
        const string LOG_SCOPE = "MessageBoxYesNoUI:_HandleVirtualBackKey:";

        if (false == QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
        {
            return;
        }

        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE + "press");
        }

        // The back key maps to No, so a back press with a No callback set behaves exactly like
        // tapping No.
        OnClickNoUIButton();
    }

    void Update()
    {
        _HandleVirtualBackKey();
    }
    /////////////////////////////////////
    // Reflash UI
    /////////////////////////////////////

    private void ReflashUI()
    {
        const string LOG_SCOPE = "MessageBoxYesNoUI:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        // content
        m_ContentUILabel.text = m_MessageBoxYesNoUIRequest.Content;

        // sound
        m_YesButtonSound.m_SoundType = m_MessageBoxYesNoUIRequest.YesSound;
        // Both sounds are set on every show. A request that keeps the defaults gets EST_BTN_YES
        // and EST_BTN_NO back, even after an earlier request changed them.
        m_NoButtonSound.m_SoundType = m_MessageBoxYesNoUIRequest.NoSound;
    }

    /////////////////////////////////////
    // Reflash UI
    /////////////////////////////////////



}
