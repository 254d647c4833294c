/*
 * A dialog with a title, a body and up to two buttons. OnShowMsgBoxUI stores a
 * SystemMsgBoxRequest, activates its own GameObject, and ReflashUI fills the labels and lays out
 * the buttons for the requested EButtonType. Either button hides the box first. It then sends the
 * request's single shared message object to that button's method on the shared callback object.
 * Update polls QuamezoHelper on each frame the object is active, and a granted back press is
 * handled as the No button.
 */
using UnityEngine;

public class SystemMsgBoxRequest
{
    public GameObject m_CallbackObject = null;
    public string m_sTitle = string.Empty;
    public string m_sContent = string.Empty;
    /// <summary>
    /// Chooses which buttons show and how they are labelled and placed, as laid out in ReflashUI.
    /// </summary>
    public SystemMsgBox.EButtonType m_eButtonType = SystemMsgBox.EButtonType.EBT_OK;
    public string m_YesBtnCallbackFunction = string.Empty;
    public string m_NoBtnCallbackFunction = string.Empty;
    /// <summary>
    /// Passed to whichever of the two callbacks fires; there is no separate message for each
    /// button.
    /// </summary>
    public object m_Msg = null;
}

/// <summary>
/// Standalone dialog that shows and hides by activating its own GameObject rather than through
/// QuamezoRootUI.
/// </summary>
public class SystemMsgBox : MonoBehaviour
{
    public enum EButtonType
    {
        EBT_OK = 0,
        EBT_OK_CANCEL,
        EBT_YES_NO,
    }

    private const string LOG_SCOPE = "SystemMsgBox:";
    /// <summary>
    /// Per instance, unlike the static log flags on the other panels.
    /// </summary>
    private bool m_IsShowLog = false;

    /// <summary>
    /// X positions for the buttons. OK alone sits at 0; with two buttons, Yes goes to -210 and No
    /// to 210.
    /// </summary>
    private const float BTN_POS_LEFT = -210f;
    private const float BTN_POS_CENTER = 0f;
    private const float BTN_POS_RIGHT = 210f;

    public UILabel m_TitleLabel = null;
    public UILabel m_ContentLabel = null;
    public UIButton m_YesBtn = null;
    public UIButton m_NoBtn = null;

    private SystemMsgBoxRequest m_Request = null;

    //////////////////////////////////////////////////////////////////////////
    /// MonoBehavior
    /// /////////////////////////////////////////////////////////////////////
    void Start()
    {

    }

    void Awake()
    {
        // Only reports missing references; nothing here disables the box.
        if (false == CheckGameObject())
        {
            return;
        }
    }

    private bool CheckGameObject()
    {
        const string LOG_SCOPE = "SystemMsgBox:CheckGameObject:";

        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        if (null == m_TitleLabel ||
            null == m_ContentLabel ||
            null == m_YesBtn ||
            null == m_NoBtn)
        {
            Debug.LogError(LOG_SCOPE + "label null");
            return false;
        }

        return true;
    }

    void Update()
    {
        // Unity calls Update only while this GameObject is active, so the back key is polled only
        // while the box is shown.
        _HandleVirtualBackKey();
    }
    //////////////////////////////////////////////////////////////////////////

    //////////////////////////////////////////////////////////////////////////
    /// INever Callback
    /// /////////////////////////////////////////////////////////////////////
    public void OnClickYesBtn()
    {
        const string LOG_SCOPE = "SystemMsgBox:OnClickYesBtn:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        // Because the box hides before the callback, a callback that opens a new request on this
        // same box leaves it visible with the new content.
        OnHideMsgBoxUI();

        if (null != m_Request && null != m_Request.m_CallbackObject && m_Request.m_YesBtnCallbackFunction != string.Empty)
        {
            m_Request.m_CallbackObject.SendMessage(m_Request.m_YesBtnCallbackFunction, m_Request.m_Msg);
        }
    }

    public void OnClickNoBtn()
    {
        const string LOG_SCOPE = "SystemMsgBox:OnClickNoBtn:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        // Same order as Yes: hide first, then callback.
        OnHideMsgBoxUI();

        if (null != m_Request && null != m_Request.m_CallbackObject && m_Request.m_NoBtnCallbackFunction != string.Empty)
        {
            m_Request.m_CallbackObject.SendMessage(m_Request.m_NoBtnCallbackFunction, m_Request.m_Msg);
        }
    }

    /////////////////////////////////////
    // Virtual Back Key
    /////////////////////////////////////
    private void _HandleVirtualBackKey()
    {
        const string LOG_SCOPE = "SystemMsgBox:_HandleVirtualBackKey:";

        if (false == QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
        {
            return;
        }

        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE + "press");
        }

        // Runs even for EBT_OK, where the No button is hidden, so a back press there still fires
        // m_NoBtnCallbackFunction if one is set.
        OnClickNoBtn();
    }
    /////////////////////////////////////
    // Virtual Back Key
    /////////////////////////////////////
    
    /////////////////////////////////////
    // Extern Function
    /////////////////////////////////////
    public void OnClickShowLogBtn0()
    {
        DebugFunction.PlusShowLogClickCount(0);
    }

    public void OnClickShowLogBtn1()
    {
        DebugFunction.PlusShowLogClickCount(1);
    }

    public void OnClickShowLogBtn2()
    {
        DebugFunction.PlusShowLogClickCount(2);
    }

    public void OnShowMsgBoxUI(SystemMsgBoxRequest Msg)
    {
        const string LOG_SCOPE = "SystemMsgBox:OnShowMsgBoxUI:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        m_Request = Msg;
        OnShowMsgBoxUI();
    }

    /// <summary>
    /// Re-shows the stored request. If none was ever set, the box appears with the labels' previous
    /// text and an error is logged.
    /// </summary>
    public void OnShowMsgBoxUI()
    {
        gameObject.SetActive(true);

        ReflashUI();
    }

    public void OnHideMsgBoxUI()
    {
        gameObject.SetActive(false);
    }
    //////////////////////////////////////////////////////////////////////////

    private void ReflashUI()
    {
        const string LOG_SCOPE = "SystemMsgBox:ReflashUI:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        if (null == m_Request)
        {
            Debug.LogError(LOG_SCOPE + "m_Request null");
            return;
        }

        m_TitleLabel.text = m_Request.m_sTitle;
        m_ContentLabel.text = m_Request.m_sContent;

        // A value outside the three cases leaves the buttons' visibility, labels and positions as
        // the previous show left them.
        switch (m_Request.m_eButtonType)
        {
            case EButtonType.EBT_OK:
                m_YesBtn.gameObject.SetActive(true);
                m_NoBtn.gameObject.SetActive(false);

                // Button text comes from StringTranslatorByLoading keys, not from the request.
                UIHelper.SetButtonLabel(m_YesBtn, StringTranslatorByLoading.GetText("SYSTEM_MSB_BOX_OK_BTN"));
                UIHelper.SetUIPositionX(m_YesBtn.gameObject, BTN_POS_CENTER);
                break;

            case EButtonType.EBT_OK_CANCEL:
                m_YesBtn.gameObject.SetActive(true);
                m_NoBtn.gameObject.SetActive(true);

                UIHelper.SetButtonLabel(m_YesBtn, StringTranslatorByLoading.GetText("SYSTEM_MSB_BOX_OK_BTN"));
                UIHelper.SetButtonLabel(m_NoBtn, StringTranslatorByLoading.GetText("SYSTEM_MSB_BOX_CANCEL_BTN"));
                UIHelper.SetUIPositionX(m_YesBtn.gameObject, BTN_POS_LEFT);
                UIHelper.SetUIPositionX(m_NoBtn.gameObject, BTN_POS_RIGHT);
                break;

            case EButtonType.EBT_YES_NO:
                m_YesBtn.gameObject.SetActive(true);
                m_NoBtn.gameObject.SetActive(true);

                UIHelper.SetButtonLabel(m_YesBtn, StringTranslatorByLoading.GetText("SYSTEM_MSB_BOX_YES_BTN"));
                UIHelper.SetButtonLabel(m_NoBtn, StringTranslatorByLoading.GetText("SYSTEM_MSB_BOX_NO_BTN"));
                UIHelper.SetUIPositionX(m_YesBtn.gameObject, BTN_POS_LEFT);
                UIHelper.SetUIPositionX(m_NoBtn.gameObject, BTN_POS_RIGHT);
                break;
        }

    }
}
