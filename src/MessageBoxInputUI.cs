/*
 * A modal text-input box. A caller fills a MessageBoxInputUIRequest with the prompt, a comment
 * line, starting text, a character limit and a callback, then passes it to
 * OnShowMessageBoxInputUI. The request is stored, gated by the base IsCheckSuccess, and copied by
 * ReflashUI into the two labels and the UIInput. Accept sends the input's current value to the
 * named method on the callback object through SendMessage, then hides the box. Close hides without
 * any callback. OnSubmitUIInput only rewrites the input through FilteringSystem and leaves the box
 * open.
 */
using System;
using UnityEngine;
using UI;

/// <summary>
/// Plain data holder handed to OnShowMessageBoxInputUI. The box keeps this reference and reads its
/// fields when it refreshes and when Accept is clicked.
/// </summary>
public class MessageBoxInputUIRequest
{
    public GameObject CallBackGameObject = null;
    public string Content = string.Empty;
    public string Comment = string.Empty;
    public string Input = string.Empty;
    /// <summary>
    /// Cast to int for UIInput.characterLimit in ReflashUI. In that cast, a value above
    /// int.MaxValue wraps to a negative number.
    /// </summary>
    public uint InputCharacterLimit = 10;
    /// <summary>
    /// When this is empty there is no callback, and Accept only hides the box.
    /// </summary>
    public string CallbackFunctionName = string.Empty;
}

public class MessageBoxInputUI : QuamezoRootUI
{
    public const string LOG_SCOPE = "MessageBoxInputUI:";

    private static bool m_IsShowLog = false;

    /// <summary>
    /// Stays set after the box hides. CheckData fails only while this is null, which
    /// DefaultParameter and ClearData bring about.
    /// </summary>
    private MessageBoxInputUIRequest m_MessageBoxInputUIRequest = null;

    public UILabel m_ContentUILabel = null;
    public UILabel m_CommentUILabel = null;
    public UIInput m_InputUIInput = null;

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
        const string LOG_SCOPE = "MessageBoxInputUI:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        if ((null == m_ContentUILabel) ||
            (null == m_CommentUILabel) ||
            (null == m_InputUIInput))
        {
            Debug.LogError(LOG_SCOPE + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    public override bool CheckData()
    {
        const string LOG_SCOPE = "MessageBoxInputUI:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        // 数据
        if (null == m_MessageBoxInputUIRequest)
        {
            Debug.LogError(LOG_SCOPE + "Data == null");
            return false;
        }

        return true;
    }

    public override void DefaultUI()
    {
        const string LOG_SCOPE = "MessageBoxInputUI:";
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
        m_MessageBoxInputUIRequest = null;
    }
    //////////////////////////////////////////////////////////////////////////

    public void OnShowMessageBoxInputUI(MessageBoxInputUIRequest Msg)
    {
        const string LOG_SCOPE = "MessageBoxInputUI:OnShowMessageBoxInputUI, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        /////////////////////////////////////////////////////////////////
        // 存储请求数据
        m_MessageBoxInputUIRequest = Msg;
        // The request was stored just above, ahead of this gate, so the field holds the new
        // request even when IsCheckSuccess fails.
        if (false == IsCheckSuccess())
        {
            return;
        }

        ShowHideUI(true);

        // ReflashUI dereferences the stored request without a null check of its own.
        ReflashUI();
        ////////////////////////////////////////////////////////////////
    }

    public void OnHideMessageBoxInputUI()
    {
        const string LOG_SCOPE = "MessageBoxInputUI:OnHideMessageBoxInputUI, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        ShowHideUI(false);
    }

    private void ClearData()
    {
        const string LOG_SCOPE = "MessageBoxInputUI:ClearData, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        m_MessageBoxInputUIRequest = null;
    }

    public void OnClickCloseUIButton()
    {
        const string LOG_SCOPE = "MessageBoxInputUI:OnClickUIButton, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        if (false == IsCheckSuccess())
        {
            return;
        }

        OnHideMessageBoxInputUI();
    }

    public void OnClickAcceptUIButton()
    {
        const string LOG_SCOPE = "MessageBoxInputUI:OnClickUIButton, ";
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
        if (null != m_MessageBoxInputUIRequest && null != m_MessageBoxInputUIRequest.CallBackGameObject && m_MessageBoxInputUIRequest.CallbackFunctionName != string.Empty)
        {
            // SendMessage runs the callback synchronously, before the hide below. Its argument is
            // the raw input value, which has been filtered only if OnSubmitUIInput ran on it.
            m_MessageBoxInputUIRequest.CallBackGameObject.SendMessage(m_MessageBoxInputUIRequest.CallbackFunctionName, m_InputUIInput.value);
        }
        OnHideMessageBoxInputUI();
        /////////////////////////////////////////////////////////////
    }

    public void OnSubmitUIInput()
    {
        const string LOG_SCOPE = "MessageBoxInputUI:OnSubmitUIInput, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        if (false == IsCheckSuccess())
        {
            return;
        }

        // filter
        m_InputUIInput.value = FilteringSystem.ReplaceFilteringString(m_InputUIInput.value, FilteringSystem.Type.ET_ALL);
    }
    
    /////////////////////////////////////
    // Reflash UI
    /////////////////////////////////////

    private void ReflashUI()
    {
        const string LOG_SCOPE = "MessageBoxInputUI:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        // content
        m_ContentUILabel.text = m_MessageBoxInputUIRequest.Content;

        // comment
        m_CommentUILabel.text = m_MessageBoxInputUIRequest.Comment;

        // input
        m_InputUIInput.characterLimit = (int)m_MessageBoxInputUIRequest.InputCharacterLimit;
        // The starting text is assigned after characterLimit, so it is set once the new limit is
        // already in place.
        m_InputUIInput.value = m_MessageBoxInputUIRequest.Input;
    }

    /////////////////////////////////////
    // Reflash UI
    /////////////////////////////////////



}
