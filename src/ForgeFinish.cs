/*
 * Runs the panel shown when a forge ends. Start picks the buttons: race runs (RaceID above zero)
 * get only the race-finish button, and other runs get finish and share. Sharing posts a Facebook
 * feed, takes its result once, and then asks the server for the post reward through a web request
 * whose callbacks are given as method names on this GameObject. Every way this flow ends, failures
 * included, goes through OnClickConfirmBtn, which exits the forge stage.
 */
using UnityEngine;
using EntityLibrary;
using LitJson;

public class ForgeFinish : MonoBehaviour
{
	private string LOG_SCOPE = "ForgeFinish:";

	/// <summary>
	/// These are given to the reward request as callback names along with this GameObject, so they
	/// have to keep matching the public methods below.
	/// </summary>
	private const string		FBPostRewardAPIFunctionName			= "OnFBPostRewardAPI";
	private const string		FBPostRewardAPISuccessFunctionName	= "OnFBPostRewardAPISuccess";
	private const string		FBPostRewardAPIFailFunctionName		= "OnFBPostRewardAPIFail";
	
	bool      m_IsShowLog;
	
    public void Start()
    {
		// If any referenced object is missing, the buttons keep whatever active state the scene
		// gave them.
		if (!CheckGameObject())
		{
			return ;
		}

        if (ForgeStage.GetInstance().RaceID > 0)
        {
            m_ForgeRaceFinishButton.SetActive(true);
            m_FinishButton.SetActive(false);
            m_ShareButton.SetActive(false);
        }
        else
        {
            m_ForgeRaceFinishButton.SetActive(false);
            m_FinishButton.SetActive(true);
            m_ShareButton.SetActive(true);
        }
    }

	bool CheckGameObject()
	{
		string strLogTitle = LOG_SCOPE + "CheckGameObject";
		if( m_IsShowLog )
		{
			Debug.Log( strLogTitle );
		}
		
		if( null == m_ShareButton || 
		   null == m_FinishButton || null == m_ForgeRaceFinishButton || null == m_AppraisalUISprite )
		{
			Debug.LogError( strLogTitle + "GameObject UIButton Or UISprite Or UILabel is null" );
			return false;
		}
		return true;
	}

    /// <summary>
    /// Removes the feed handler in case the panel is destroyed before a feed result arrives.
    /// </summary>
    public void OnDestroy()
    {
        FacebookPlugin.Instance.m_SendFacebookFeedResult -= SendFacebookFeedResult;
    }

    void Update()
	{
		_HandleVirtualBackKey();
	}
	
	public void OnShowUI()
	{
		gameObject.SetActive(true);
	}
	
	public void OnHideUI()
	{
		gameObject.SetActive( false );
	}
	
	public void OnClickFBPostBtn()
	{
        //防止重复点击
        if (GameClient.GetGameClient().CheckButtonCD())
        {
            return;
        }
        
        string strLogTitle = LOG_SCOPE + "OnClickFBPostBtn:";
		if( m_IsShowLog )
		{
			Debug.Log( strLogTitle );
		}
		
		// Sharing does nothing during a training forge.
		if (ForgeStage.StartTrainForge)
		{
			return;
		}
		
		if (!LoginUIEvent.IsConfigLoginByFacebook())
		{
			Main.GetInstance().ShowStringTableMessageBox("SOCIAL_NOT_BIND_FB");
			return;
		}

		// Feed ID 1 is used for the post-limit check, the post config lookup and, later, the
		// reward request.
		int _nFeedID = 1;
		if (!GameClient.GetGameClient().CheckFBPostTimes(_nFeedID))
		{
			Main.GetInstance().ShowStringTableMessageBox("SOCIAL_FB_POST_MAX_TIME");
			return ;
		}		
		
		FacebookPostConfig _TConfig = TableManager.GetFacebookPostConfig( (uint)_nFeedID );
		if( null == _TConfig )
		{
			return ;
		}
		
		FacebookPlugin.Instance.FeedID = _nFeedID;
		
		// Removing before adding means repeated clicks leave only one subscription of this
		// handler.
		FacebookPlugin.Instance.m_SendFacebookFeedResult -= SendFacebookFeedResult;
		FacebookPlugin.Instance.m_SendFacebookFeedResult += SendFacebookFeedResult;
        FacebookPlugin.Feed(UICommonConst.GetStoreLink(), _TConfig.Name, _TConfig.Caption, _TConfig.Description, QuamezoHelper.GetFBFeedRewardPic(_nFeedID));
    }

    public void OnClickConfirmBtn()
	{
		string strLogTitle = LOG_SCOPE + "OnClickConfirmBtn:";
		if( m_IsShowLog )
		{
			Debug.Log( strLogTitle );
		}

        FinishForge();
    }
	
	void _HandleVirtualBackKey()
	{
		string strLogTitle = LOG_SCOPE + "_HandleVirtualBackKey:";
		if( !QuamezoHelper.IsUIAcceptVirtualBackBtn( this ) )
		{
			return ;
		}
		
		if( m_IsShowLog )
		{
			Debug.Log( strLogTitle + "press" );
		}
	}
	
	void SendFacebookFeedResult(FacebookPlugin.EFacebookFeedResult eResult )
	{
		string strLogTitle = LOG_SCOPE + "SendFacebookFeedResult:";
		if( m_IsShowLog )
		{
			Debug.Log( strLogTitle + "eResult=" + eResult );
		}	
		
		// Unsubscribes first, so each feed post is handled only once.
		FacebookPlugin.Instance.m_SendFacebookFeedResult	-= SendFacebookFeedResult;
		
		QuamezoHelper.HandleFBFeedRewardResult( eResult );
		
		// Any result other than success ends the forge without asking for a reward.
		if( FacebookPlugin.EFacebookFeedResult.EFFR_SUCCESS != eResult )
		{
			if( m_IsShowLog )
			{
				Debug.Log (strLogTitle + "eResult=" + eResult );
			}
			
			OnClickConfirmBtn();
			return;
		}
		
		int _nFeedID = FacebookPlugin.Instance.FeedID;
		// The post limit is checked again after posting; if it has run out, no reward request is
		// sent and the forge simply ends.
		if (!GameClient.GetGameClient().CheckFBPostTimes(_nFeedID))
		{
			if( m_IsShowLog )
			{
				Debug.Log (strLogTitle + "out of times, _nFeedID="+_nFeedID );
			}
			
			OnClickConfirmBtn();
			return ;
		}
		
		OnFBPostRewardAPI( _nFeedID );
	}
	
	void OnFBPostRewardAPI( int nRewardID )
	{
		if( m_IsShowLog )
		{
			Debug.Log( LOG_SCOPE + FBPostRewardAPIFunctionName );
		}		
		
		FBPostRewardWebClientRequest 	_Request 			= new FBPostRewardWebClientRequest( nRewardID );

		_Request.TargetGameObject	= gameObject;
		_Request.SuccessCallback	= FBPostRewardAPISuccessFunctionName;
		_Request.FailCallback		= FBPostRewardAPIFailFunctionName;
		
		GameClient.GetGameClient().HandleRequest( _Request );		
	}
	
	public void OnFBPostRewardAPISuccess( WebClientRequest Req )
	{
		if( m_IsShowLog )
		{
			Debug.Log( LOG_SCOPE + FBPostRewardAPISuccessFunctionName );
		}		
		FBPostRewardWebClientRequest 	_Req = (FBPostRewardWebClientRequest) Req;
		
		// A server result of 1 counts as success and shows the invite-reward box for the post; any
		// other value shows an error box with that code.
		if (1 == _Req.m_Result.Result)
	    {
			GetInviteRewardMsgBoxRequest _Request = new GetInviteRewardMsgBoxRequest();
	
			_Request.m_eType 	= InviteFriendUI.ERewardType.ERT_FB_PUSH;
			_Request.m_nPostID 	= _Req.m_nPostID;
			
			Main.GetInstance().m_GetInviteRewardMessageBoxUI.HandleGetReward(_Request);
			Main.GetInstance().m_GetInviteRewardMessageBoxUI.OnShowMessageBoxUI(_Request);
	    }
		else
	    {
			Main.GetInstance().ShowErrorMessageBox( (WebClientRequest)Req, _Req.m_Result.Result );	
	    }
        // Success and error both end in leaving the forge.
        OnClickConfirmBtn();
    }
	
	public void OnFBPostRewardAPIFail( WebClientRequest Req )
	{
		// A failed request shows a link error and still leaves the forge, so the player is not
		// stuck on this panel.
		Debug.LogError( LOG_SCOPE + FBPostRewardAPIFailFunctionName );
		Main.GetInstance().ShowLinkErrorMessageBox();
		OnClickConfirmBtn();
	}

    void FinishForge()
    {
        ForgeStage.GetInstance().ExitForge();
    }

    void FinishArenaRace()
    {
        ForgeStage.GetInstance().ExitForge();
    }
	
	public GameObject m_ShareButton;
	public GameObject m_FinishButton;
    public GameObject m_ForgeRaceFinishButton;
    public UISprite m_AppraisalUISprite;
}
