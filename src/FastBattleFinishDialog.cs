/*
 * Shows the win or lose result of a fast battle and, on close or the back key, hides itself and
 * reopens the arena UI. The share button posts a Facebook feed chosen by the battle outcome.
 * SendFacebookFeedResult handles the post result and, on success, requests the share reward; every
 * outcome of that request also closes the dialog. The feed ID passes from button to handler
 * through FacebookPlugin.Instance.FeedID, and the handler stays subscribed only until a result or
 * destroy.
 */
using UnityEngine;

public class FastBattleFinishDialog : MonoBehaviour 
{
    //=================================================================================
    private const string LOG_SCOPE = "FastBattleFinishDialog:";
    //=================================================================================

    public GameObject Win;
    public GameObject Lose;
    public UILabel CompetitorName;

    //=================================================================================
    //分享奖励
    private const string FBPostRewardAPIFunctionName = "OnFBPostRewardAPI";
    private const string FBPostRewardAPISuccessFunctionName = "OnFBPostRewardAPISuccess";
    private const string FBPostRewardAPIFailFunctionName = "OnFBPostRewardAPIFail";
    //=================================================================================

    private static bool m_IsShowLog = false;

    //---------------------------------------------------------------------------------
    public void Init()
    {
    }

	// Use this for initialization
	void Start () 
    {
    }

    public void OnDestroy()
    {
        // Unsubscribes so the plugin cannot call a destroyed dialog. Removing with a new delegate
        // instance works because delegates compare by target and method.
        if (FacebookPlugin.Instance)
            FacebookPlugin.Instance.m_SendFacebookFeedResult -= new FacebookPlugin.SendFacebookFeedResult(SendFacebookFeedResult);
    }
	// Update is called once per frame
	void Update () 
    {
        _HandleVirtualBackKey();
	}

    public void OnShowUI()
    {
        gameObject.SetActive(true);
    }

    public void OnHideUI()
    {
        gameObject.SetActive(false);
    }

    public void ShowWin(bool WinBattle)
    {
        if (WinBattle)
        {
            Win.SetActive(true);
            Lose.SetActive(false);
        }
        else
        {
            Win.SetActive(false);
            Lose.SetActive(true);
        }
    }

    //跳回競技場
    public void OnClickCloseBtn()
    {
        OnHideUI();
        ArenaUISystem.GetInstance().OpenArenaUI();
        ArenaUI.SwitchToForgeArena = false;
    }

    public void OnClickFBPostBtn()
    {
        // A true result from the cooldown check stops the click.
        if (GameClient.GetGameClient().CheckButtonCD())
            return;

        if (!LoginUIEvent.IsConfigLoginByFacebook())
        {
            Main.GetInstance().ShowStringTableMessageBox("SOCIAL_NOT_BIND_FB");
            return;
        }


        int _FeedID = 0;
        // The feed type follows BattleStage's outcome, not the Win or Lose object shown here.
        if (BattleStage.GetInstance().IsWinBattle())
        {
            _FeedID = (int)EFBPostType.EFBPT_PK_FIGHT_WIN;
        }
        else 
        {
            _FeedID = (int)EFBPostType.EFBPT_PK_FIGHT_LOSE;
        }

        // The post count is checked again after a successful post, before the reward is requested.
        if (!GameClient.GetGameClient().CheckFBPostTimes(_FeedID))
        {
            Main.GetInstance().ShowStringTableMessageBox("SOCIAL_FB_POST_MAX_TIME");
            return;
        }

        EntityLibrary.FacebookPostConfig _PostConfig = EntityLibrary.TableManager.GetFacebookPostConfig((uint)_FeedID);
        if (_PostConfig == null)
            return;


        FacebookPlugin.Instance.FeedID = _FeedID;

        // Removing before adding means repeated clicks leave exactly one subscription.
        FacebookPlugin.Instance.m_SendFacebookFeedResult -= new FacebookPlugin.SendFacebookFeedResult(SendFacebookFeedResult);
        FacebookPlugin.Instance.m_SendFacebookFeedResult += new FacebookPlugin.SendFacebookFeedResult(SendFacebookFeedResult);
        FacebookPlugin.Feed(UICommonConst.GetStoreLink(),
                    _PostConfig.Name,
                    _PostConfig.Caption,
                    _PostConfig.Description,
                    QuamezoHelper.GetFBFeedRewardPic(_FeedID));
    }

    private void SendFacebookFeedResult(FacebookPlugin.EFacebookFeedResult eResult)
    {
        // Unsubscribes first so that one post is handled once.
        FacebookPlugin.Instance.m_SendFacebookFeedResult -= new FacebookPlugin.SendFacebookFeedResult(SendFacebookFeedResult);
        // The shared helper sees every result, failures included, before the reward step is
        // decided.
        QuamezoHelper.HandleFBFeedRewardResult(eResult);
        if (eResult != FacebookPlugin.EFacebookFeedResult.EFFR_SUCCESS)
        {
            if( m_IsShowLog) Debug.Log( "eResult=" + eResult );        
            OnClickCloseBtn();
            return;
        }

        int _FeedID = FacebookPlugin.Instance.FeedID;
        if (!GameClient.GetGameClient().CheckFBPostTimes(_FeedID))
        {
            OnClickCloseBtn();
            return;
        }


        OnFBPostRewardAPI(_FeedID);
    }

    private void OnFBPostRewardAPI(int nRewardID)
    {
        FBPostRewardWebClientRequest _Req = new FBPostRewardWebClientRequest(nRewardID);
        _Req.TargetGameObject = gameObject;
        _Req.SuccessCallback = FBPostRewardAPISuccessFunctionName;
        _Req.FailCallback = FBPostRewardAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(_Req);
    }
    public void OnFBPostRewardAPISuccess(WebClientRequest Req)
    {
        FBPostRewardWebClientRequest _Req = (FBPostRewardWebClientRequest)Req;
        // A Result of 1 applies and shows the reward for m_nPostID, and other codes go to the
        // shared error box; the dialog closes in both cases.
        if (_Req.m_Result.Result == 1)
        {
            GetInviteRewardMsgBoxRequest _UseReq = new GetInviteRewardMsgBoxRequest();
            _UseReq.m_eType = InviteFriendUI.ERewardType.ERT_FB_PUSH;
            _UseReq.m_nPostID = _Req.m_nPostID;
            Main.GetInstance().m_GetInviteRewardMessageBoxUI.HandleGetReward(_UseReq);
            Main.GetInstance().m_GetInviteRewardMessageBoxUI.OnShowMessageBoxUI(_UseReq);
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, _Req.m_Result.Result);
        }

        OnClickCloseBtn();
    }

    public void OnFBPostRewardAPIFail(WebClientRequest Req)
    {
        // A failed request shows the connection error and still closes the dialog.
        Main.GetInstance().ShowLinkErrorMessageBox();

        OnClickCloseBtn();
    }

    //================================按下虛擬返回鍵==================
    private void _HandleVirtualBackKey()
    {
        string _LogText = "FastBattleFinishDialog:_HandleVirtualBackKey:";
        // Returns unless the helper reports the back key for this dialog; a press closes the
        // dialog just like the close button.
        if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
        {
            return;
        }

        if (m_IsShowLog) Debug.Log(_LogText + "press");

        OnClickCloseBtn();
    }
}
