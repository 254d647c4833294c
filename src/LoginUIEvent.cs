/*
 * Drives the login screen: it restores saved credentials and, every frame, shows either the
 * account-creation group or the login button, depending on whether both ID and password are known.
 * A plain account goes through OnCreatePlayer, OnCreatePlayerSuccess, OnLogin and then
 * OnLoginSuccess. Facebook sign-in goes through SendFacebookLoginResult to OnInheritAccount, which
 * either logs in the account it finds or falls back to OnCreatePlayer. Credentials and the
 * Facebook-login choice persist in PlayerPrefs, and each server reply comes back to a public
 * method named as a string on the request. A debug OnGUI panel can start in-app billing and pass
 * purchase results on to server verification.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using EntityLibrary;

public class LoginUIEvent : MonoBehaviour 
{
	private const string LOG_SCOPE = "LoginUIEvent:";
	private const string PurchasesVerifyAPIFunctionName = "OnPurchasesVerifyAPI";
	private const string PurchasesVerifyAPISuccessFunctionName = "OnPurchasesVerifyAPISuccess";
	private const string PurchasesVerifyAPIFailFunctionName = "OnPurchasesVerifyAPIFail";
	private const string FB_LOGIN_FAIL_MSGBOX_YES_FUNCTION_NAME = "OnClickFBLoginFailMsgboxOKBtn";
	/// <summary>
	/// Gates only the verbose Debug.Log calls; Debug.LogError calls run regardless.
	/// </summary>
	private bool m_IsShowLog = false;

	#region [Private data members]

	#endregion

	
	#region [Delegate functions]

	// PC Debug
	private bool m_bDebugEnableKeyControl = false;
	/// <summary>
	/// Both debug switches start false and this class never sets them, so the OnGUI panel stays off
	/// and the DebugText label is hidden.
	/// </summary>
	private bool m_bDebugShowInfo = false;
	private bool m_bDebugShowID = false;

	// Version
	public GameObject m_BottomGroup;
	public UIButton m_LoginBtn;
	public GameObject m_CopyRightGroup;
	public UILabel m_KeepUIDLabel;

	// Post Message Event
	private UILabel m_DebugText;
	/// <summary>
	/// Set by OnLogin and cleared only in Start; Update checks it so that quick login sends one
	/// request rather than one per frame.
	/// </summary>
	private bool m_IsLogin;
	/// <summary>
	/// Update shows the login button only when both values are non-empty. They are filled by
	/// LoadPlayerPrefs, SetIDPasswd or the create and inherit success handlers.
	/// </summary>
	public string ID = string.Empty;
	public string Password = string.Empty;

	/// <summary>
	/// Choose how a Facebook login result continues. If both are set, the create path wins over
	/// plain login, and this class only ever sets them to true.
	/// </summary>
	public bool m_bAutoCreateByFB { get; set; }
	public bool m_bAutoLoginByFB { get; set; }

	// PC Debug
	float xStart = 5;
	/// <summary>
	/// Origin and size of the debug buttons drawn by _ShowDebugInfo.
	/// </summary>
	float yStart = 30;
	float width = 120;
	float height = 40;
	float fPosX = 0;
	float fPosY = 0;

	#endregion

	#region [Post Message Event data members]

	#endregion
	
	#region [Delegate functions]

	public void Start()
	{	
		m_IsLogin = false;
		// Looked up before the reference check so that SetDebugText has a target; the label is
		// hidden unless m_bDebugShowID is on.
		m_DebugText = UIHelper.SearchChildComponentWithName<UILabel>(gameObject, "DebugText");
		if (m_bDebugShowID == false)
		{
			m_DebugText.gameObject.SetActive(false);
		}


		// Check Game Object
		if (!CheckGameObject())
		{
			return;
		}

		// Reached only when CheckGameObject passed; otherwise no credentials are loaded and no
		// Facebook handlers are attached.
		LoadPlayerPrefs();

		// Added here and removed in OnDestroy, so the plugin does not keep calling into a
		// destroyed screen.
		FacebookPlugin.Instance.m_SendFacebookLoginResult += SendFacebookLoginResult;
		FacebookPlugin.Instance.m_SendFacebookFeedResult += SendFacebookFeedResult;
		FacebookPlugin.FBInit();
	}

	public void OnDestroy()
	{
		// FB
		if (FacebookPlugin.Instance)
		{
			// The Unity bool check skips unsubscribing when the plugin object no longer exists.
			FacebookPlugin.Instance.m_SendFacebookLoginResult -= SendFacebookLoginResult;
			FacebookPlugin.Instance.m_SendFacebookFeedResult -= SendFacebookFeedResult;
		}
	}
	
	
	public void Update()
	{
		if (ID != string.Empty && Password != string.Empty)
		{	
			m_BottomGroup.SetActive(false);
			m_LoginBtn.gameObject.SetActive(true);
			m_CopyRightGroup.gameObject.SetActive(true);

			_UpdateKeepUID();
			
			// Quick login fires only while m_IsLogin is false, which OnLogin changes at once, and
			// only when Main allows a stage change.
			if (Main.GetInstance().QuickLogin	&&
				m_IsLogin == false				&&
				Main.GetInstance().CanChangeStage()) 
			{
				OnLogin();
			}
		}
		else
		{
			
			m_BottomGroup.gameObject.SetActive(true);
			m_LoginBtn.gameObject.SetActive(false);
			m_CopyRightGroup.gameObject.SetActive(false);
		}

		//For PC 
		DebugKeyControl();
	}

	void OnGUI()
	{
		_ShowDebugInfo();
	}	
	
	#endregion
	
	#region [Post Message Function]
	
	public bool CheckGameObject()
	{
		string sScope = LOG_SCOPE + "CheckGameObject:";
		if (m_IsShowLog)
		{
			Debug.Log(sScope);
		}
		
		// Unassigned or destroyed Unity objects compare equal to false; any missing reference
		// stops Start before prefs load.
		if (m_BottomGroup == false ||
		    m_LoginBtn == false ||
			m_CopyRightGroup == false ||
			m_KeepUIDLabel == false)
		{
			Debug.LogError(sScope + "GameObject UIButton Or UISprite Or UILabel is null");

			return false;
		}
		
		return true;
	}
	
	public void SetDebugText(string Text)
	{
		if (m_DebugText == null)
		{
			return;
		}
		
		m_DebugText.text = Text;
	}
	
	private void UpdateDebugText()
	{
		// Shows the current credentials in the debug label; SetDebugText does nothing when the
		// label was not found.
		SetDebugText("ID = " + ID + "\n" + 
		             "Password = " + Password);
	}

	/// <summary>
	/// Changes only the in-memory credentials; SetConfigForIDPasswd is what persists them.
	/// </summary>
	public void SetIDPasswd(string sID, string sPassword)
	{
		ID = sID;
		Password = sPassword;

		UpdateDebugText();
	}

	public void LoadPlayerPrefs()
	{
		// Credentials from Main take precedence only when both are non-empty. Otherwise each
		// PlayerPrefs key is read on its own, and a missing key leaves that field unchanged.
		if(Main.GetInstance().CustomID != string.Empty &&
		   Main.GetInstance().CustomPassword != string.Empty)
		{
			ID = Main.GetInstance().CustomID;
			Password = Main.GetInstance().CustomPassword;
			if (m_IsShowLog)
			{
				Debug.Log("LoginUIEvent:LoadPlayerPrefs:ID:" + ID);
			}
			if (m_IsShowLog)
			{
				Debug.Log("LoginUIEvent:LoadPlayerPrefs:Password:***");
			}
		}
		else
		{
			if (PlayerPrefs.HasKey("PLAYER_ID"))
			{
				ID = PlayerPrefs.GetString("PLAYER_ID");
				if (m_IsShowLog)
				{
					Debug.Log("LoginUIEvent:LoadPlayerPrefs:ID:" + ID);
				}
			}

			if (PlayerPrefs.HasKey("PLAYER_PASSWORD"))
			{
				Password = PlayerPrefs.GetString("PLAYER_PASSWORD");
				if (m_IsShowLog)
				{
					Debug.Log("LoginUIEvent:LoadPlayerPrefs:Password:***");
				}
			}
		}

		//DQuest Head Icon UI
		MissionHeadIconUI.LoadMissionPlayerPrefs();

		// Announce ID List
		AnnouncementUI.LoadAnnouncementIDList();

		// System Settings
		SystemSettingsUI.LoadPlayerPrefs();

		// These UI classes restore their own saved settings here, whichever credential source was
		// used above.
		LoginRewardBeginUI.LoadPlayerPrefs();

		UpdateDebugText();
	}

	/// <summary>
	/// Writes and saves both keys at once. Passing empty strings clears the stored account, so a
	/// later LoadPlayerPrefs finds empty values and Update shows the creation group.
	/// </summary>
	public static void SetConfigForIDPasswd(string NewID, string NewPassword)
	{
		PlayerPrefs.SetString("PLAYER_ID", NewID);
		PlayerPrefs.SetString("PLAYER_PASSWORD", NewPassword);
		PlayerPrefs.Save();
	}
	
	private void DebugKeyControl()
	{
		if (!m_bDebugEnableKeyControl)
		{
			return;
		}

		if (Input.GetKeyUp(KeyCode.F1) == true)
		{
			return;
		}
	}

	private void _ShowDebugInfo()
	{
		if (!m_bDebugShowInfo)
		{
			return;
		}

		// With width 120 the step is 130, so the first button sits at x 5 and the second at x 135,
		// both at y 30.
		float fWidthOffset = width + 10;

		fPosX = xStart;
		fPosY = yStart;
		// Clickable only before the SDK is initialised; clicking also attaches
		// ReceivePurchaseResult to the plugin.
		GUI.enabled = !OpenIabPlugin.GetInstance().IsInitSDK;
		if (GUI.Button(new Rect(fPosX, fPosY, width, height), "Init OpenIAB"))
		{
			Debug.Log("LoginUIEvent:Initialize OpenIAB");
			OpenIabPlugin.GetInstance().m_SendPurchaseResult += ReceivePurchaseResult;
			OpenIabPlugin.GetInstance().InitSDK();
		}
		// BUY
		fPosX += fWidthOffset;
		fPosY = yStart;
		// Enabled only when billing is supported. WeaponShopItemID is set before the purchase
		// because ReceivePurchaseResult reads it to name the item for verification.
		GUI.enabled = OpenIabPlugin.GetInstance().IsSupportBill;
		if (GUI.Button(new Rect(fPosX, fPosY, width, height), "buy ios"))
		{
			OpenIabPlugin.GetInstance().WeaponShopItemID = 4;
			OpenIabPlugin.GetInstance().PurchaseProduct("packet004", string.Empty);
		}
	}

	private void ShowButtonBuyItem(string sItemID, bool bHaveItem)
	{
		// The button label ends in (1) when bHaveItem is true and in (0) otherwise.
		string sState = "0";
		if (bHaveItem)
		{
			sState = "1";
		}

		GUI.enabled = OpenIabPlugin.GetInstance().IsSupportBill;
		if (GUI.Button(new Rect(fPosX, fPosY, width, height), "buy " + sItemID + "(" + sState + ")"))
		{
			OpenIabPlugin.GetInstance().PurchaseProduct(sItemID, string.Empty);
		}
	}
	#endregion
	
	#region [Protocol Function]

	private void ReceivePurchaseResult(OpenIabPlugin.EPurchaseResult eResult, string sGoogleToken, string sAppleReceipt)
	{
		string sScope = LOG_SCOPE + "ReceivePurchaseResult:";
		if (m_IsShowLog)
		{
			Debug.Log(sScope);
		}

		if (m_IsShowLog)
		{
			Debug.Log(sScope + "result=" + eResult);
		}
		if (m_IsShowLog)
		{
			Debug.Log(sScope + "sGoogleToken=" + sGoogleToken);
		}
		if (m_IsShowLog)
		{
			Debug.Log(sScope + "sAppleReceipt=" + sAppleReceipt);
		}

		// The pending item ID is read and then reset to 0 before verifying, so a result with no
		// new ID set sends 0 rather than this item. Only the Google token is forwarded, with type
		// EGoogle; the Apple receipt is just logged.
		int nItemID = OpenIabPlugin.GetInstance().WeaponShopItemID;
		OpenIabPlugin.GetInstance().WeaponShopItemID = 0;
		OnPurchasesVerifyAPI(nItemID, sGoogleToken, PurchasesVerifyWebClientRequest.EType.EGoogle);
	}
	#endregion

	#region [Post Message Event data members]

	#endregion

	#region [Protocol Function]

	private void SendFacebookLoginResult(FacebookPlugin.EFacebookLoginResult eResult,
	                                     string sFBMessage, string sUserId, string sLoginToken)
	{
		if (m_IsShowLog)
		{
			Debug.Log("LoginUIEvent:SendFacebookLoginResult");
		}
		// Any non-success result shows a message box that quits back, and the Facebook flags are
		// not acted on.
		if (eResult != FacebookPlugin.EFacebookLoginResult.EFLR_SUCCESS)
		{
			Debug.LogError("LoginUIEvent:SendFacebookLoginResult: eResult=" + eResult);

			_ShowFBLoginFailMsgbox();
			
			return;
		}

		// The inherit path looks the Facebook user up and can fall back to creating an account;
		// plain login uses the ID and password already held.
		if (m_bAutoCreateByFB)
		{
			OnInheritAccount(sUserId);
		}
		else if (m_bAutoLoginByFB)
		{
			OnLogin();
		}
	}

	private void SendFacebookFeedResult(FacebookPlugin.EFacebookFeedResult eResult)
	{
		if (m_IsShowLog)
		{
			Debug.Log("LoginUIEvent:SendFacebookFeedResult: eResult=" + eResult);
		}
		
	}

	private void _ShowFBLoginFailMsgbox()
	{
		SystemMsgBoxRequest oRequest = new SystemMsgBoxRequest();
		// Yes and No both call OnClickFBLoginFailMsgboxOKBtn, so however the box is closed the app
		// quits back.
		oRequest.m_CallbackObject = this.gameObject;
		oRequest.m_YesBtnCallbackFunction = FB_LOGIN_FAIL_MSGBOX_YES_FUNCTION_NAME;
		oRequest.m_NoBtnCallbackFunction = FB_LOGIN_FAIL_MSGBOX_YES_FUNCTION_NAME;
		oRequest.m_sTitle = StringTranslatorByLoading.GetText("SYSTEM_MSB_BOX_TITLE");
		oRequest.m_sContent = StringTranslatorByLoading.GetText("SYSTEM_MSB_BOX_FB_LOGIN_FAIL");
		oRequest.m_eButtonType = SystemMsgBox.EButtonType.EBT_OK;
		
		Main.GetInstance().m_SystemMsgBox.OnShowMsgBoxUI(oRequest);
	}

	public void OnClickFBLoginFailMsgboxOKBtn()
	{
		string sScope = LOG_SCOPE + "OnClickFBLoginFailMsgboxOKBtn:";
		if (m_IsShowLog)
		{
			Debug.Log(sScope);
		}
		
		QuamezoPlugin.QuitAndGoBack();
	}
	#endregion

	#region [Log function]
	
	#endregion

	#region [User interface(UI)]

	/// <summary>
	/// Passes -1 in place of a Facebook UID for a plain account; OnLoginSuccess hides the waiting
	/// UI after a successful login.
	/// </summary>
	public void OnClickAccountCreateBtn()
	{
		// Create and return player ID & Password
		Main.GetInstance().m_WaitingUI.ShowUI(true);
		OnCreatePlayer("-1");
	}

	public void OnClickFacebookCreateBtn()
	{
		// Show FB login BOX
		Main.GetInstance().m_WaitingUI.ShowUI(true);
		// The preference is saved before logging in, so on later launches the login button also
		// goes through Facebook.
		SetConfigLoginByFacebook(true);
		m_bAutoCreateByFB = true;
		FacebookPlugin.Login();
	}

	public void OnClickAccountClearBtn()
	{
		// Clears the Facebook preference as well as the credentials that OnAccountClear removes.
		SetConfigLoginByFacebook(false);
		OnAccountClear();
	}

	/// <summary>
	/// Static, so it needs no screen instance. It clears both preferences and restarts the app
	/// instead of updating UI fields.
	/// </summary>
	public static void ClearAccount()
	{
		SetConfigLoginByFacebook(false);
		SetConfigForIDPasswd(string.Empty, string.Empty);
		QuamezoPlugin.QuitAndRestart();
	}

	public void OnClickLoginBtn()
	{
		Main.GetInstance().m_WaitingUI.ShowUI(true);

		// The saved preference picks the path; the Facebook path continues in
		// SendFacebookLoginResult with m_bAutoLoginByFB set.
		if (IsConfigLoginByFacebook())
		{
			m_bAutoLoginByFB = true;
			FacebookPlugin.Login();
		}
		else
		{
			OnLogin();
		}
	}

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

	public static void SetConfigLoginByFacebook(bool bEnable)
	{
		if (bEnable)
		{
			PlayerPrefs.SetInt("LOGIN_BY_FACEBOOK", 1);
		}
		else
		{
			PlayerPrefs.SetInt("LOGIN_BY_FACEBOOK", 0);
		}
		PlayerPrefs.Save();
	}

	public static bool IsConfigLoginByFacebook()
	{
		// A missing key counts as false, so an install with no saved preference uses plain login.
		if (PlayerPrefs.HasKey("LOGIN_BY_FACEBOOK") &&
		    PlayerPrefs.GetInt("LOGIN_BY_FACEBOOK") == 1)
		{
			return true;
		}
		return false;
	}

	public void OnAccountClear()
	{
		SetConfigForIDPasswd(string.Empty, string.Empty);

		// Change Message Bar
		SetIDPasswd(string.Empty, string.Empty);
	}

	#endregion

	#region [Create profile]

	public void OnCreatePlayer(string sFBUID)
	{
		Debug.Log("LoginUIEvent:OnCreatePlayer");

		CreatePlayerClientRequest Request = new CreatePlayerClientRequest(sFBUID, "AutoCreateAccount");
		Request.TargetGameObject = this.gameObject;
		// The reply is routed by this method name as a string, so it must stay in step with
		// OnCreatePlayerSuccess.
		Request.SuccessCallback  = "OnCreatePlayerSuccess";
		
		GameClient.GetGameClient().HandleRequest(Request);
	}



	public void OnCreatePlayerSuccess(ClientRequest Req)
	{
		CreatePlayerClientRequest Request = (CreatePlayerClientRequest) Req;

		if(Request.m_Result.Result == (int) WebClientRequest.RESULT_SUCCESS)
		{
			Debug.Log("Result = " + Request.m_Result.Result + 
			          ", UID = " + Request.m_Result.Uid);

			// Credentials are saved and set before OnLogin, which reads ID and Password from the
			// fields. State and BindingRwdFlag are kept on GameClient for _HandleFBBindReward
			// after login.
			SetConfigForIDPasswd(Request.m_Result.Uid, Request.m_Result.Pwd);
			SetIDPasswd(Request.m_Result.Uid, Request.m_Result.Pwd);

			GameClient.GetGameClient().CreatePlayerResult = Request.m_Result.State;
			GameClient.GetGameClient().CreatePlayerBindingRwdFlag = Request.m_Result.BindingRwdFlag;

			// login now
			OnLogin();
		}
		else
		{
			Main.GetInstance().ShowErrorMessageBox(Req, Request.m_Result.Result);
		}
	}

	#endregion


	#region [Login]

	public void OnLogin()
	{	
		m_IsLogin = true;
		// m_IsLogin is set before the request is built, so Update cannot start a second quick
		// login.
		LoginClientRequest oRequest = new LoginClientRequest(ID, Password);
		GameClient.GetGameClient().HandleRequest(oRequest);
		GameClient.GetGameClient().AccountUID = this.ID;//銷毀商店時,PlayerInfo會被重置為空,故為了存入資料時能取得目前玩家的UID,所以獨立丟UID進GameClient,直到下次Login才會更新.
		oRequest.TargetGameObject = this.gameObject;
		oRequest.SuccessCallback = "OnLoginSuccess";
	}

	public void OnLoginSuccess(ClientRequest Req)
	{
		LoginClientRequest oRequest = (LoginClientRequest)Req;
		
		if(oRequest.m_Result.Result == (int) WebClientRequest.RESULT_SUCCESS)
		{
			Main.GetInstance().m_WaitingUI.ShowUI(false);

			// Training
			if (GameClient.GetGameClient().PlayerInfoData.Lv == 1)
			{
				// A player at level 1 has training enabled before the move to the town stage.
				TrainManager.Instance.EnableTrain(true, 1);
			}

			// FB 綁定，顯示通知
			_HandleFBBindReward();

			Main.GetInstance().ChangeStage(TownStage.GetInstance(), true); // Go to Hero Stage
		}
		else
		{
			Main.GetInstance().ShowErrorMessageBox(Req, oRequest.m_Result.Result);
		}
	}
	
	private void _HandleFBBindReward()
	{
		// Shows the bind reward only when Facebook login is configured and both GameClient values
		// set by OnCreatePlayerSuccess equal 1; any other value is only logged.
		if (IsConfigLoginByFacebook())
		{
			if (GameClient.GetGameClient().CreatePlayerResult == 1)
			{
				// 是否有獎勵
				if (GameClient.GetGameClient().CreatePlayerBindingRwdFlag == 1)
				{
					GetInviteRewardMsgBoxRequest oRequest = new GetInviteRewardMsgBoxRequest();
					oRequest.m_eType = InviteFriendUI.ERewardType.ERT_FB_BIND;
					Main.GetInstance().m_GetInviteRewardMessageBoxUI.HandleGetReward(oRequest);
				}
				else
				{
					Debug.Log("LoginUIEvent:_HandleFBBindReward, bind reward fail result = " + GameClient.GetGameClient().CreatePlayerBindingRwdFlag);
				}
			}
			else
			{
				Debug.Log("LoginUIEvent:_HandleFBBindReward, bind fail result = " + GameClient.GetGameClient().CreatePlayerResult);
			}
		}
	}

	#endregion
	
	#region [Inherit Account]
	
	public void OnInheritAccount(string sFBUID)
	{
		InheritAccountClientRequest Request = new InheritAccountClientRequest(sFBUID);
		GameClient.GetGameClient().HandleRequest(Request);
		Request.TargetGameObject = this.gameObject;
		Request.SuccessCallback  = "OnInheritAccountSuccess";
	}

	public void OnInheritAccountSuccess(ClientRequest Req)
	{
		InheritAccountClientRequest Request = (InheritAccountClientRequest) Req;
		
		if (Request.m_Result.Result == (int) WebClientRequest.RESULT_SUCCESS)
		{
			// success
			if (Request.m_Result.State == 1)
			{
				// State 1 means the Facebook user already has an account, whose returned
				// credentials are saved and used. Any other state creates a new account for the
				// same Facebook UID.
				Debug.Log("LoginUIEvent:OnInheritAccountSuccess, success");
				Debug.Log("Result = " + Request.m_Result.Result + 
				          ", UID = " + Request.m_Result.Uid);

				SetConfigForIDPasswd(Request.m_Result.Uid, Request.m_Result.Pwd);
				SetIDPasswd(Request.m_Result.Uid, Request.m_Result.Pwd);
				OnLogin();	// 打完 InheritAccountAPI,接著做登入
			}
			else
			{
				// create
				Debug.Log("LoginUIEvent:OnInheritAccountSuccess, not found");
				OnCreatePlayer(Request.m_sFBUID);	// 打完 InheritAccountAPI,接著創帳號
			}
		}
		else // Fail
		{
			Main.GetInstance().ShowErrorMessageBox(Req, Request.m_Result.Result);
		}
	}
	
	#endregion

	#region [Purchases verify]
	
	public void OnPurchasesVerifyAPI(int nItemID, string sVerifyCode, PurchasesVerifyWebClientRequest.EType eVerifyType)
	{
		string sScope = LOG_SCOPE + "OnPurchasesVerifyAPI:";
		if (m_IsShowLog)
		{
			Debug.Log(sScope);
		}

		if (m_IsShowLog)
		{
			Debug.Log(sScope + "nItemID=" + nItemID);
		}
		if (m_IsShowLog)
		{
			Debug.Log(sScope + "sVerifyCode=" + sVerifyCode);
		}
		if (m_IsShowLog)
		{
			Debug.Log(sScope + "eVerifyType=" + eVerifyType);
		}


		PurchasesVerifyWebClientRequest oRequest = new PurchasesVerifyWebClientRequest(nItemID, sVerifyCode, eVerifyType, false);
		oRequest.TargetGameObject = this.gameObject;
		// Both replies come back through the method names held in the constants at the top of the
		// class.
		oRequest.SuccessCallback  = PurchasesVerifyAPISuccessFunctionName;
		oRequest.FailCallback  = PurchasesVerifyAPIFailFunctionName;
		
		GameClient.GetGameClient().HandleRequest(oRequest);
	}
	
	public void OnPurchasesVerifyAPISuccess(WebClientRequest Req)
	{
		string sScope = LOG_SCOPE + "OnPurchasesVerifyAPI:";
		if (m_IsShowLog)
		{
			Debug.Log(sScope);
		}

		PurchasesVerifyWebClientRequest oRequest = (PurchasesVerifyWebClientRequest)Req;
		
		if (m_IsShowLog)
		{
			Debug.Log(sScope + "Result=" + oRequest.m_Result.Result);
		}
		if (m_IsShowLog)
		{
			Debug.Log(sScope + "State=" + oRequest.m_Result.State);
		}


		if (oRequest.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
		{
		}
		else
		{
			Main.GetInstance().ShowErrorMessageBox(Req, oRequest.m_Result.Result);
		}
	}

	public void OnPurchasesVerifyAPIFail(WebClientRequest Req)
	{
		string sScope = LOG_SCOPE + "OnPurchasesVerifyAPI:";
		Debug.LogError(sScope);
		
		// Reached through FailCallback; unlike the success handler, it reads no result code and
		// shows the link error box.
		Main.GetInstance().ShowLinkErrorMessageBox();
	}

	#endregion

	#region [Show keep UID]
	
	private void _UpdateKeepUID()
	{
		// Called every frame from Update while credentials exist, so the prompt follows any change
		// to ID.
		m_KeepUIDLabel.text = StringTranslator.GetText("LOGIN_KEEP_UID_PROMPT", ID);
	}
	#endregion

}
