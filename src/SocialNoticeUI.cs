/*
 * Shows a translated invite-warning notice with Yes, No and close choices. Yes stores a persistent
 * flag in PlayerPrefs and opens the invite-friend UI, while No and close return to the social UI.
 * Static IsIgnoreMsgbox reads that flag, so other code can check whether the notice was accepted
 * before. The back key, polled each frame, acts as the close button.
 */
using UnityEngine;

/// <summary>
/// SocialNoticeUI
/// </summary>

public class SocialNoticeUI : QuamezoRootUI
{
    public const string LOG_SCOPE = "SocialNoticeUI:";
    private static bool m_IsShowLog = false;

    public UILabel m_ContentUILabel;
    public UIScrollView m_UIScrollView;

    void Start()
    {
    }

    void Update()
    {
        _HandleVirtualBackKey();
    }

    public override void InitByAwake()
    {
        m_IsEnableBackgroundUI = true;
    }

    public override bool CheckGameObject()
    {
        string log = LOG_SCOPE;
        if(m_IsShowLog)
        {
            Debug.Log(log);
        }

        // Unity's object truth test treats a destroyed reference like null, so either missing link
        // fails the check.
        if(!m_ContentUILabel
        || !m_UIScrollView)
        {
            Debug.LogError(log + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    public override bool CheckData()
    {
        string log = LOG_SCOPE;
        if(m_IsShowLog)
        {
            Debug.Log(log);
        }

        return true;
    }

    public override void DefaultUI()
    {
        string log = LOG_SCOPE;
        if(m_IsShowLog)
        {
            Debug.Log(log);
        }

        if(!CheckGameObject())
        {
            return;
        }

        m_ContentUILabel.text = string.Empty;
    }

    public override void DefaultParameter()
    {
    }

    public void OnShowSocialNoticeUI()
    {
        string log = "SocialNoticeUI:OnShowSocialNoticeUI:";
        if(m_IsShowLog)
        {
            Debug.Log(log);
        }

        if(!IsCheckSuccess(true))
        {
            return;
        }

        ShowHideUI(true);

        ReflashUI();
    }

    public void OnHideSocialNoticeUI()
    {
        string log = "SocialNoticeUI:OnHideSocialNoticeUI:";
        if(m_IsShowLog)
        {
            Debug.Log(log);
        }

        if(!IsCheckSuccess(true))
        {
            return;
        }

        ShowHideUI(false);
    }

    public void OnClickCloseUIButton()
    {
        string log = LOG_SCOPE;
        if(m_IsShowLog)
        {
            Debug.Log(log);
        }

        if(!IsCheckSuccess(true))
        {
            return;
        }

        // Hiding runs the base check again, and the social UI is shown right after it.
        OnHideSocialNoticeUI();
        SocialStage.GetInstance().m_SocialUI.OnShowSocialUI();
    }

    public void OnClickYesButton()
    {
        string log = LOG_SCOPE;
        if(m_IsShowLog)
        {
            Debug.Log(log);
        }

        if(!IsCheckSuccess(true))
        {
            return;
        }

        // The flag is stored before the panel switches, so it is kept even if the later steps
        // return early.
        IgnoreMsgbox();

        OnHideSocialNoticeUI();
        SocialStage.GetInstance().m_InviteFriendUI.OnShowInviteFriendUI();
    }

    public void OnClickNoButton()
    {
        string log = LOG_SCOPE;
        if(m_IsShowLog)
        {
            Debug.Log(log);
        }

        if(!IsCheckSuccess(true))
        {
            return;
        }

        OnHideSocialNoticeUI();
        SocialStage.GetInstance().m_SocialUI.OnShowSocialUI();
    }

    // ignore msgbox
    private const string PlayerPrefKey = "SOCIAL_INVITE_FONFIRM_IGNORE";
    public static void IgnoreMsgbox()
    {
        PlayerPrefs.SetInt(PlayerPrefKey, 1);
        // Save writes the prefs out at once rather than leaving it to application exit.
        PlayerPrefs.Save();
    }

    public static bool IsIgnoreMsgbox()
    {
        // The result is true only when the key exists and holds exactly 1; a missing key or any
        // other stored value yields false.
        if(PlayerPrefs.HasKey(PlayerPrefKey)
        && PlayerPrefs.GetInt(PlayerPrefKey) == 1)
        {
            return true;
        }
        return false;
    }

    // 物理的戻るボタン入力処理.
    private void _HandleVirtualBackKey()
    {
        string log = "SocialNoticeUI:_HandleVirtualBackKey:";
        if( ! QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
        {
            return;
        }

        if(m_IsShowLog)
        {
            Debug.Log(log + "press");
        }

        // The back key goes through the same close path, returning to the social UI.
        OnClickCloseUIButton();
    }

    private void ReflashUI()
    {
        string log = LOG_SCOPE;
        if(m_IsShowLog)
        {
            Debug.Log(log);
        }

        m_ContentUILabel.text = StringTranslator.GetText("SOCIAL_INVITE_WARNING_CONTENT");
        // After the text changes, the view is reset to its start and the vertical scrollbar is
        // made fully transparent.
        m_UIScrollView.ResetPosition();
        m_UIScrollView.verticalScrollBar.alpha = 0.0f;
    }

}
