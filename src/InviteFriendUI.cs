/*
 * Runs the invite-friends screen. It shows four invite-count reward slots and the player's current
 * invite count, fetches an invite link from the server for the chosen channel, and sends that link
 * by SMS, email, LINE or Facebook. Each channel button calls OnGetInviteLinkWebAPI with its
 * EInviteType. On success the returned URL is stored in m_sBranchIOURL and the channel is
 * dispatched from the type carried back on the request, so the URL is always set before any
 * _Invite method reads it. ERewardType is declared here as well and is also used by the reward
 * message box. An IMGUI debug panel appears only while m_bDebugShowInfo is true.
 */
using System.Collections.Generic;
using UnityEngine;
using EntityLibrary;
public class InviteFriendUI : QuamezoRootUI 
{
	public const string LOG_SCOPE = "InviteFriendUI:";
	/// <summary>
	/// Static, so one flag gates the debug logs of every instance.
	/// </summary>
	static bool m_IsShowLog = false;
	private const string GetInviteLinkWebAPIFunctionName = "OnGetInviteLinkWebAPI";
	private const string GetInviteLinkWebAPISuccessFunctionName = "OnGetInviteLinkWebAPISuccess";
	private const string GetInviteLinkWebAPIFailFunctionName = "OnGetInviteLinkWebAPIFail";
	/// <summary>
	/// Layout sizes for the IMGUI debug panel drawn from OnGUI.
	/// </summary>
	private const float m_fDebugPosX = 100.0f;
	private const float m_fDebugPosY = 180.0f;
	private const float m_fDebugSizeX = 300.0f;
	private const float m_fDebugSizeY = 60.0f;
	private const float m_fDebugBoxPosX = 0.0f;
	private const float m_fDebugBoxPosY = 0.0f;
	private const float m_fDebugBoxSizeX = 400.0f;
	private const float m_fDebugBoxSizeY = 600.0f;
	private const float m_fDebugButtonPosY = 150.0f;
	private const float m_fDebugPageButtonWidth = 200.0f;
	private const float m_fDebugButtonWidth = 80.0f;
	private const float m_fDebugButtonHeight = 20.0f;
	private const float _fDebugStepY = 20.0f;
	/// <summary>
	/// Gates the debug panel; while false, _ShowDebugInfo returns at once.
	/// </summary>
	private bool m_bDebugShowInfo = false;

	/// <summary>
	/// Values 1 to 4 double as InviteAccumulation table keys for the friend-count tiers. The values
	/// from 100 up mark the other reward kinds, and ERT_MAX is the "no kind" default of a reward
	/// request.
	/// </summary>
	public enum ERewardType
	{
		ERT_FRIEND_5 = 1,
		ERT_FRIEND_15 = 2,
		ERT_FRIEND_30 = 3,
		ERT_FRIEND_50 = 4,
		ERT_ENTERTAIN = 100,
		ERT_FB_PUSH = 101,
		ERT_FB_BIND = 102,
		ERT_MAIL = 103,
		ERT_Login = 104,
		ERT_MAX = 105,
	};

	/// <summary>
	/// Invite link from the last successful link request; DefaultUI clears it.
	/// </summary>
	private string m_sBranchIOURL;

	public InviteFriendReward m_RewardOption1;
	public InviteFriendReward m_RewardOption2;
	public InviteFriendReward m_RewardOption3;
	public InviteFriendReward m_RewardOption4;

	public UILabel m_InviteFriendLabel;

	/// <summary>
	/// Filled by CheckGameObject in option order; ReflashUI indexes positions 0 to 3, so that order
	/// fixes which slot shows which tier.
	/// </summary>
	private List<InviteFriendReward> m_SlotList = new List<InviteFriendReward>();

	void Start() 
	{
	}

	/// <summary>
	/// Unity calls this once per GUI event, so the debug panel is redrawn several times a frame
	/// while it is shown.
	/// </summary>
	private void OnGUI()
	{
		_ShowDebugInfo();
	}
	void Update() 
	{
		_HandleVirtualBackKey();
	}

	private void _ShowDebugInfo()
	{
		if (!m_bDebugShowInfo)
			return;

		GUIStyle statusStyle = new GUIStyle();
		statusStyle.alignment = TextAnchor.MiddleLeft;

		GUI.Box(new Rect(m_fDebugBoxPosX, m_fDebugBoxPosY
		                 , m_fDebugSizeX, m_fDebugBoxSizeY), string.Empty);

		_HandleDebugButton();
	}
	private void _HandleDebugButton()
	{
		// An empty, tall button used as a spacer that pushes the real debug buttons down.
		GUILayout.Button("  " 
		                 , GUILayout.Width(m_fDebugPageButtonWidth)
		                 , GUILayout.Height(m_fDebugButtonPosY)
		                 );

		if (GUILayout.Button("plus inv cnt"
		                     , GUILayout.Width(m_fDebugPageButtonWidth)
		                     , GUILayout.Height(m_fDebugButtonHeight))) {
			// Debug only: raises the local invite count and redraws, without contacting the
			// server.
			GameClient.GetGameClient().InviteCount ++;
			ReflashUI();
		}
		if (GUILayout.Button("get inv reward"
		                     , GUILayout.Width(m_fDebugPageButtonWidth)
		                     , GUILayout.Height(m_fDebugButtonHeight))) {
			GameClient.GetGameClient().RewardFlag ++;
			ReflashUI();
		}
	}
	
	#region Override IGUIRoot
	
	public override void InitByAwake()
	{
		m_IsEnableBackgroundUI = true;
	}
	
	public override bool CheckGameObject()
	{
		string sLogScope = LOG_SCOPE;
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}

		// The four options are appended and then each is null-checked; any missing one fails the
		// whole check.
		m_SlotList.Add(m_RewardOption1);
		m_SlotList.Add(m_RewardOption2);
		m_SlotList.Add(m_RewardOption3);
		m_SlotList.Add(m_RewardOption4);
		foreach (InviteFriendReward stInviteFriendRewardParameter in m_SlotList) {
			if (stInviteFriendRewardParameter == null) {
				Debug.LogError(sLogScope + "GameObject UIButton Or UISprite Or UILabel is null");
				return false;
			}
			stInviteFriendRewardParameter.CheckGameObject();
		}
		
		// Unity's bool conversion treats both unassigned and destroyed objects as missing.
		if (!m_InviteFriendLabel) {
			Debug.LogError(sLogScope + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}

		return true;
	}
	
	public override bool CheckData()
	{
		string sLogScope = LOG_SCOPE;
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		return true;
	}
	
	public override void DefaultUI()
	{
		string sLogScope = LOG_SCOPE;
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		if (!CheckGameObject())
			return;
		foreach (InviteFriendReward stInviteFriendRewardParameter in m_SlotList) {
			stInviteFriendRewardParameter.DefaultUI();
		}
		// Clears the stored link so a later send cannot reuse it before a new link arrives.
		m_sBranchIOURL = string.Empty;
	}
	
	public override void DefaultParameter()
	{
	}
	
	#endregion

	#region InviteFriendUI button listener
	
	public void OnShowInviteFriendUI()
	{
		string sLogScope = "InviteFriendUI:OnShowInviteFriendUI:";
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		
		if (!IsCheckSuccess(true))
			return;
		ShowHideUI(true);
		ReflashUI ();
	}
	
	public void OnHideInviteFriendUI()
	{
		string sLogScope = "InviteFriendUI:OnHideInviteFriendUI:";
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		ShowHideUI(false);
	}
	
	public void OnClickCloseUIButton()
	{
		string sLogScope = LOG_SCOPE;
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		
		if (!IsCheckSuccess(true))
			return;
		OnHideInviteFriendUI();
		// Closing returns to the social screen instead of only hiding this one.
		SocialStage.GetInstance().m_SocialUI.OnShowSocialUI();
	}
	
	public void OnClickInviteSMSBtn()
	{
		string sLogScope = "InviteFriendUI:OnClickInviteSMSBtn:";
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		
		if (!IsCheckSuccess(true))
			return;
		OnGetInviteLinkWebAPI(InviteLinkWebClientRequest.EInviteType.EIT_SMS);
	}

	public void OnClickInviteEMailBtn()
	{
		string sLogScope = "InviteFriendUI:OnClickInviteEMailBtn:";
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		
		if (!IsCheckSuccess(true))
			return;

		OnGetInviteLinkWebAPI(InviteLinkWebClientRequest.EInviteType.EIT_EMAIL);
	}

	public void OnClickInviteLineBtn()
	{
		string sLogScope = "InviteFriendUI:OnClickInviteLineBtn:";
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		
		if (!IsCheckSuccess(true))
			return;

		OnGetInviteLinkWebAPI(InviteLinkWebClientRequest.EInviteType.EIT_LINE);
	}

	public void OnClickInviteFBBtn()
	{
		string sLogScope = "InviteFriendUI:OnClickInviteFBBtn:";
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		
		if (!IsCheckSuccess(true))
			return;

		OnGetInviteLinkWebAPI(InviteLinkWebClientRequest.EInviteType.EIT_FACEBOOK);
	}
	
	private void _HandleVirtualBackKey()
	{
		string sLogScope = "InviteFriendUI:_HandleVirtualBackKey:";
		
		if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
			return;
		if (m_IsShowLog) {
			Debug.Log(sLogScope + "press");
		}
		// The back key behaves exactly like the close button, including its IsCheckSuccess guard.
		OnClickCloseUIButton();
	}
	#endregion

	#region api
	public void OnGetInviteLinkWebAPI(InviteLinkWebClientRequest.EInviteType eType)
	{
		string sLogScope = "InviteFriendUI:OnGetInviteLinkWebAPI:";
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		
		// The channel type travels on the request, and the success handler reads it back to pick
		// the send method.
		InviteLinkWebClientRequest Req = new InviteLinkWebClientRequest(eType);
		Req.TargetGameObject = gameObject;
		Req.SuccessCallback = GetInviteLinkWebAPISuccessFunctionName;
		Req.FailCallback = GetInviteLinkWebAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest(Req);
	}

	public void OnGetInviteLinkWebAPISuccess(WebClientRequest Req)
	{
		string sLogScope = "InviteFriendUI:OnGetInviteLinkWebAPISuccess:";
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		
		InviteLinkWebClientRequest wReq = (InviteLinkWebClientRequest)Req;
		// The callback firing does not mean success; only RESULT_SUCCESS stores the link and
		// sends, and any other code shows the error box.
		if (wReq.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
		{
			if (m_IsShowLog) {
				Debug.Log("InviteFriendUI:OnGetInviteLinkWebAPISuccess, res=" + wReq.m_Result.ToString());
			}
			
			// Must be set before dispatching, because every _Invite method appends this URL.
			m_sBranchIOURL = wReq.m_Result.Url;
			switch (wReq.m_eType)
			{
			case InviteLinkWebClientRequest.EInviteType.EIT_SMS:
				_InviteSMS();
				break;
			case InviteLinkWebClientRequest.EInviteType.EIT_EMAIL:
				_InviteEMail ();
				break;
			case InviteLinkWebClientRequest.EInviteType.EIT_LINE:
				_InviteLine();
				break;
			case InviteLinkWebClientRequest.EInviteType.EIT_FACEBOOK:
				_InviteFB();
				break;
			}
		}
		else
		{
			Main.GetInstance().ShowErrorMessageBox(Req, wReq.m_Result.Result);
		}
	}

	public void OnGetInviteLinkWebAPIFail(WebClientRequest Req)
	{
		string sLogScope = "InviteFriendUI:OnGetInviteLinkWebAPIFail:";
		Debug.LogError(sLogScope);
		// Reached when the request itself failed, so a link error box is shown instead of a
		// result-code message.
		Main.GetInstance().ShowLinkErrorMessageBox();
	}
	#endregion

	private void ReflashUI()
	{
		string sLogScope = LOG_SCOPE;
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}

		// Fixed mapping: option 1 shows the 5-friend tier up to option 4 for the 50-friend tier.
		m_SlotList[0].RefreshUI(ERewardType.ERT_FRIEND_5);
		m_SlotList[1].RefreshUI(ERewardType.ERT_FRIEND_15);
		m_SlotList[2].RefreshUI(ERewardType.ERT_FRIEND_30);
		m_SlotList[3].RefreshUI(ERewardType.ERT_FRIEND_50);
		_RefreshInviteCount();
	}

	private void _RefreshInviteCount()
	{
		int _nInviteCount = GameClient.GetGameClient().InviteCount;
		// The localized label is followed by a space and the raw count, for example "<label> 3".
		m_InviteFriendLabel.text = StringTranslator.GetText("SOCIAL_INVITE_CURRENT_COUNT") + " " + _nInviteCount;
	}

	private void _InviteSMS()
	{
		string sLogScope = "InviteFriendUI:_InviteSMS:";
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		
		// The shop name comes from m_PlayerInfo, which this class uses but does not set.
		string sInviteContent = StringTranslator.GetText("SOCIAL_INVITE_SEND_SMS_CONTENT", m_PlayerInfo.ShopName);
		sInviteContent += "\n" + m_sBranchIOURL;
		
		SMSPlugin.SendSMS(sInviteContent);	
	}
	private void _InviteEMail()
	{
		string sLogScope = "InviteFriendUI:_InviteEMail:";
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		
		string sInviteSubject = StringTranslator.GetText("SOCIAL_INVITE_SEND_EMAIL_SUBJECT", m_PlayerInfo.ShopName);
		string sInviteContent = StringTranslator.GetText("SOCIAL_INVITE_SEND_EMAIL_CONTENT", m_PlayerInfo.ShopName);
		sInviteContent += "\n" + m_sBranchIOURL;
		SMSPlugin.SendEMail(sInviteSubject, sInviteContent);	
	}
	private void _InviteLine()
	{
		string sLogScope = "InviteFriendUI:_InviteLine:";
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}
		
		string sInviteContent = StringTranslator.GetText("SOCIAL_INVITE_SEND_LINE_CONTENT", m_PlayerInfo.ShopName);
		// LINE content is sent in URL form, so spaces and newlines are escaped by the plugin, and
		// the line break before the link is written as the percent-encoded CR LF "%0D%0A".
		sInviteContent = SMSPlugin.ReplaceURLSpaceString(sInviteContent);
		sInviteContent = SMSPlugin.ReplaceURLNewLineChar(sInviteContent);

		sInviteContent += "%0D%0A" + m_sBranchIOURL;	
		SMSPlugin.SendLineMessage(sInviteContent);	
	}

	private void _InviteFB()
	{
		string sLogScope = "InviteFriendUI:_InviteFB:";
		if (m_IsShowLog) {
			Debug.Log(sLogScope);
		}

		// Facebook sharing needs Facebook login to be configured; otherwise a message box is shown
		// and nothing is sent.
		if (!LoginUIEvent.IsConfigLoginByFacebook())
		{
			Main.GetInstance().ShowStringTableMessageBox("SOCIAL_NOT_BIND_FB");
			return;
		}
		
		string sInviteContent = StringTranslator.GetText("SOCIAL_INVITE_SEND_FB_DESCRIPTION", m_PlayerInfo.ShopName);	
		sInviteContent += "\n" + m_sBranchIOURL;

		// The link, name, caption, description (which also ends with the link) and a fixed image
		// address go to the feed dialog.
		FacebookPlugin.Feed(m_sBranchIOURL
		, StringTranslator.GetText("SOCIAL_INVITE_SEND_FB_NAME")
		, StringTranslator.GetText("SOCIAL_INVITE_SEND_FB_CAPTION")
		, sInviteContent
		, "https://assets.example/IconPic/ICON_APP_OK.png"
		);
	}
}
