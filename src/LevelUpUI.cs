/*
 * Watches the player's experience and shows a level-up panel once experience reaches the current
 * level's NeedEXP, listing up to three reward items. Confirming sends a level-up request; on
 * success the panel hides and the town UI refreshes, which lets the next frame check for another
 * level. An optional Facebook post first checks binding and a post quota, then posts a feed. Every
 * path that follows a feed result ends in OnClickConfirmBtn, so the level-up request is sent
 * however the post turns out. Server replies come back through callback method names stored as
 * strings on each request.
 */
using UnityEngine;
using System;


public class LevelUpUI : MonoBehaviour {
	private bool m_IsShowLog = false;
	private string LOG_SCOPE = "LevelUpUI:";

	/// <summary>
	/// First child of this object, holding the whole panel; Start hides it.
	/// </summary>
	private GameObject m_UI;
	/// <summary>
	/// True while the panel is considered open; while set, Update stops polling for a level-up.
	/// </summary>
	private bool m_ShowLevelUpUI;
	
	/// <summary>
	/// Template for the player's current level, cached so the table is queried again only when the
	/// level changes.
	/// </summary>
	private EntityLibrary.LevelTemplate m_LevelTemp;
	
	/// <summary>
	/// Reward slots filled by index; each needs children named Icon, Name and Count.
	/// </summary>
	public GameObject[] RewardItemObjects;

	
	void Start () {
		m_UI = transform.GetChild(0).gameObject;
		
		ShowLevelUpUI(false);

	}

	public  void OnDestroy()
	{
		// Unsubscribes only when the plugin instance still exists, so a pending feed callback
		// cannot reach a destroyed object.
		if(FacebookPlugin.Instance)
			FacebookPlugin.Instance.m_SendFacebookFeedResult -= SendFacebookFeedResult;		
	}

	
	
	void Update () {
		if(m_ShowLevelUpUI == false && Main.GetInstance().IsNpcDialogOpen() == false)
		{
			// The template key is compared with the player's level; e.g. a cached key of 4 and a
			// player at level 5 triggers a fresh lookup.
			if(m_LevelTemp == null || (long)m_LevelTemp.GetKey() != GameClient.GetGameClient().PlayerInfoData.Lv)
			{
				m_LevelTemp = EntityLibrary.TableManager.GetLevelTemplate((uint)GameClient.GetGameClient().PlayerInfoData.Lv);
			}
			// No template for this level means there is nothing to compare experience against this
			// frame.
			if(m_LevelTemp == null)
			{
				return;
			}
			
			if(GameClient.GetGameClient().PlayerInfoData.Exp >= m_LevelTemp.NeedEXP)
			{				
				
				UpdateRewardItemByIndex(0, m_LevelTemp.RewardIdx1, m_LevelTemp.RewardNum1);
				UpdateRewardItemByIndex(1, m_LevelTemp.RewardIdx2, m_LevelTemp.RewardNum2);
				UpdateRewardItemByIndex(2, m_LevelTemp.RewardIdx3, m_LevelTemp.RewardNum3);
				
				// Sets m_ShowLevelUpUI, which stops this check from running again until the
				// level-up callback clears it.
				ShowLevelUpUI(true);				
			}			
		}
	}
	
	
	//----------------------------------------------------------------
	// fun
	//----------------------------------------------------------------
	
	public void OnClickFBPostBtn()
	{
		// Returns without action while CheckButtonCD reports true.
		if(GameClient.GetGameClient().CheckButtonCD())
			return;
			
		string strLog = LOG_SCOPE + "OnClickFBPostBtn:";
		if (m_IsShowLog)
			Debug.Log(strLog);
		
		if( LoginUIEvent.IsConfigLoginByFacebook() == false )
		{			
			Main.GetInstance().ShowStringTableMessageBox( "SOCIAL_NOT_BIND_FB");
			return;
		}	
		

		// The same feed id drives the quota check, the config lookup and, through
		// FacebookPlugin.FeedID, the later reward request.
		int _nFeedID = 3;// 升級
		
		if( GameClient.GetGameClient().CheckFBPostTimes(_nFeedID) == false )
		{
			Main.GetInstance().ShowStringTableMessageBox("SOCIAL_FB_POST_MAX_TIME");
			return;
		}

		// FB config
		EntityLibrary.FacebookPostConfig _facebookPostConfigTemp =
			EntityLibrary.TableManager.GetFacebookPostConfig((uint)_nFeedID);
		
		// Without a post config the click ends quietly; no post is made and no level-up request is
		// sent.
		if(_facebookPostConfigTemp == null)
			return;
		
		// FB post
		FacebookPlugin.Instance.FeedID = _nFeedID;			
		
		// Removing before adding keeps a single subscription when the button is pressed more than
		// once.
		FacebookPlugin.Instance.m_SendFacebookFeedResult -= SendFacebookFeedResult;
		FacebookPlugin.Instance.m_SendFacebookFeedResult += SendFacebookFeedResult; // register event			
		FacebookPlugin.Feed(	UICommonConst.GetStoreLink(),
		                   	 _facebookPostConfigTemp.Name,
		                    _facebookPostConfigTemp.Caption,
		                    _facebookPostConfigTemp.Description,
		                    QuamezoHelper.GetFBFeedRewardPic( _nFeedID)
		                    );
	}


	public void OnClickConfirmBtn()
	{
		string strLog = LOG_SCOPE + "OnClickConfirmBtn:";
		if (m_IsShowLog)
			Debug.Log(strLog);
		
		SendLevelUpRequest();	
		
	}
	
	
	//----------------------------------------------------------------
	// Callback fun
	//----------------------------------------------------------------	

	// FB feed 回應	
	private void SendFacebookFeedResult(FacebookPlugin.EFacebookFeedResult eResult)
	{
		// Runs once per feed result; it first unsubscribes, then passes the result to the shared
		// reward handler before branching.
		string strLog = LOG_SCOPE + "SendFacebookFeedResult:";
		if (m_IsShowLog)
			Debug.Log(strLog + "eResult=" + eResult);
		
		// unregister event
		FacebookPlugin.Instance.m_SendFacebookFeedResult -= SendFacebookFeedResult;	
		
		// FB feed post Callback		
		QuamezoHelper.HandleFBFeedRewardResult (eResult);

		//--------------------------
		// fail functions
        if(eResult != FacebookPlugin.EFacebookFeedResult.EFFR_SUCCESS ) 
		{
			if (m_IsShowLog)
				Debug.Log(strLog + "eResult=" + eResult);
		
            // A failed or cancelled post still completes the level-up.
            OnClickConfirmBtn();
			return;
		}
		
		//--------------------------
		// success functions


		// FB reward api call

		int _nFeedID = FacebookPlugin.Instance.FeedID;	
		
        // The quota is checked again after posting; with no reward left, only the level-up request
        // is sent.
        if( GameClient.GetGameClient().CheckFBPostTimes(_nFeedID) == false )
		{
			if (m_IsShowLog)
				Debug.Log(strLog + "out of times, _nFeedID=" + _nFeedID);
		
            OnClickConfirmBtn();
			return;
		}

		OnFBPostRewardAPI(_nFeedID); 
	}


	//--------------------------------------------------------------
	// api call functions
	//--------------------------------------------------------------
	private const string FBPostRewardAPIFunctionName		= "OnFBPostRewardAPI";
	/// <summary>
	/// These strings match the public callback methods below by name, so renaming either side
	/// breaks the link.
	/// </summary>
	private const string FBPostRewardAPISuccessFunctionName		= "OnFBPostRewardAPISuccess";
	private const string FBPostRewardAPIFailFunctionName		= "OnFBPostRewardAPIFail";

	void OnFBPostRewardAPI(int nRewardID)
	{
		if (m_IsShowLog)
			Debug.Log(LOG_SCOPE + FBPostRewardAPIFunctionName);
		
		FBPostRewardWebClientRequest _request = new FBPostRewardWebClientRequest(nRewardID);
		_request.TargetGameObject = gameObject;
		_request.SuccessCallback = FBPostRewardAPISuccessFunctionName;
		_request.FailCallback = FBPostRewardAPIFailFunctionName;
		
		GameClient.GetGameClient().HandleRequest(_request);
	}
	
	public void OnFBPostRewardAPISuccess(WebClientRequest Req)
	{		
		string strLog = LOG_SCOPE + "OnFBPostRewardAPISuccess:";
		if (m_IsShowLog)
			Debug.Log(strLog);
		
		FBPostRewardWebClientRequest request = (FBPostRewardWebClientRequest)Req;
			
		// Result 1 is the only value treated as success; any other value is shown through the
		// shared error message box.
		if( request.m_Result.Result == 1 )
		{
			GetInviteRewardMsgBoxRequest GetInviteRewardMsgRequest = new GetInviteRewardMsgBoxRequest();
			
			GetInviteRewardMsgRequest.m_eType = InviteFriendUI.ERewardType.ERT_FB_PUSH;
			GetInviteRewardMsgRequest.m_nPostID = request.m_nPostID;
			
			Main.GetInstance ().m_GetInviteRewardMessageBoxUI.HandleGetReward(GetInviteRewardMsgRequest);
			Main.GetInstance ().m_GetInviteRewardMessageBoxUI.OnShowMessageBoxUI (GetInviteRewardMsgRequest);
		}
		else
		{
			Main.GetInstance().ShowErrorMessageBox(Req, request.m_Result.Result);
		}
		
		// The level-up request follows whether the reward succeeded or not.
		OnClickConfirmBtn();
	}
	
	public void OnFBPostRewardAPIFail(WebClientRequest Req)
	{		
		Debug.LogError(LOG_SCOPE + FBPostRewardAPIFailFunctionName);
		
		Main.GetInstance().ShowLinkErrorMessageBox();

		// A connection failure also ends in the level-up request, after the link error box is
		// shown.
		OnClickConfirmBtn();
	}

	
	//--------------------------------------------------------------7777777777--
	// normal functions
	
	private void ShowLevelUpUI(bool Option)
	{
		if(Option == true)
		{
			SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_LVUP);
		}
		
		m_ShowLevelUpUI = Option;
		m_UI.SetActive(Option);		
	}
	
	//----------------------------------------------------------------
	// api call functions
	//----------------------------------------------------------------
	
	private void SendLevelUpRequest()
	{		
		LvupWebClientRequest request = new LvupWebClientRequest();
		request.TargetGameObject = gameObject;
		request.SuccessCallback = "OnLevelUpCallback";
		// Success and failure share one handler, which branches on the result code.
		request.FailCallback = "OnLevelUpCallback";
		
		// 先隱藏先連下去
		m_UI.SetActive(false);
		
		GameClient.GetGameClient().HandleRequest(request);
	}
	
	public void OnLevelUpCallback(WebClientRequest Req)
	{
		LvupWebClientRequest levelUpReq = (LvupWebClientRequest)Req;
		
		// Clearing the flag resumes polling in Update; if experience also covers the next level's
		// NeedEXP, the panel shows again on a later frame.
		if( levelUpReq.m_Result.Result == 1 )
		{
			ShowLevelUpUI(false);
			TownStage.GetInstance().RefreshUI();
		}
		else
			Main.GetInstance().ShowErrorMessageBox(Req, levelUpReq.m_Result.Result);
	}
	
	//--------------------------------------------------------------7777777777--
	// UI functions
	
	private void UpdateRewardItemByIndex(int Index, uint ItemID, uint Count)
	{
		// A missing item template blanks the slot: empty icon and name, with a count of 0.
		EntityLibrary.ItemTemplate _temp = EntityLibrary.TableManager.GetItemTemplate(ItemID);
		
		if(_temp != null)
		{
			UpdateRewardItem(Index, _temp.Pic, _temp.Name, Count);			
		}
		else
		{			
			UpdateRewardItem(Index, string.Empty, string.Empty, 0);		
		}
	}

	private void UpdateRewardItem(int Index, string SpriteName, string ItemName, uint Count)
	{
		// Indexes outside the slot array are ignored, so rewards beyond the number of slots are
		// not shown.
		if(Index >= 0 && Index < RewardItemObjects.Length)
		{
			GameObject _obj = RewardItemObjects[Index];
			UIHelper.GetChildComponentWithName<UISprite>(_obj, "Icon").spriteName = SpriteName;
			UIHelper.GetChildComponentWithName<UILabel>(_obj, "Name").text = ItemName;
			// The count is shown after a multiplication sign; e.g. a Count of 5 displays as "╳ 5".
			UIHelper.GetChildComponentWithName<UILabel>(_obj, "Count").text = "╳ "+Count.ToString();
		}
	}
}
