/*
 * Drives the system settings window: sound and music sliders, Yes/No toggle pairs for messages,
 * dialogues and vibration, a language choice, and a Facebook account link. Opening it copies the
 * live settings from the game client, sound manager and LanguageFunction into TempSetting and
 * shows them on the widgets. Each widget handler then edits only TempSetting. Closing, by button
 * or virtual back key, writes TempSetting back to the live objects, saves it to PlayerPrefs, hides
 * the window and offers a restart if the language changed. Facebook linking logs in, then sends a
 * binding request whose callbacks are reached by method name, with a confirm-then-force second
 * request when the server reports a duplicate.
 */
using EntityLibrary;
using LitJson;
using UnityEngine;

/**
 * @ingroup VS
 */
public class SystemSettingsUI : QuamezoRootUI
{
	#region-- const/static variable define --
	public const string LOG_SCOPE = "SystemSettingsUI:";
	#endregion

	#region-- callback function name define --
	/// <summary>
	/// Method names handed to requests and message boxes, which call back into this object by name,
	/// so renaming a callback method without updating its constant breaks that callback.
	/// </summary>
	private const string BindingAccountAPIFunctionName = "OnBindingAccountAPI";
	private const string BindingAccountAPISuccessFunctionName = "OnBindingAccountAPISuccess";
	private const string BindingAccountAPIFailFunctionName = "OnBindingAccountAPIFail";
	private const string BindMsgBoxYesFunctionName = "OnBindMsgBoxYes";
	private const string BindMsgBoxNoFunctionName = "OnBindMsgBoxNo";
	private const string BindingAccountAPIForceFunctionName = "OnBindingAccountAPIForce";
	private const string BindingAccountAPIForceSuccessFunctionName = "OnBindingAccountAPIForceSuccess";
	private const string BindingAccountAPIForceFailFunctionName = "OnBindingAccountAPIForceFail";
	private const string RestartMsgBoxOKFunctionName = "OnRestartMsgBoxOKBtn";
	#endregion

	#region-- define variable --
	public UIScrollBar m_SoundUIScrollBar;
	public UIScrollBar m_MusicUIScrollBar;
	public UIToggle m_MessageYesUIButton;
	public UIToggle m_MessageNoUIButton;
	public UIToggle m_DialogueYesUIButton;
	public UIToggle m_DialogueNoUIButton;
	public UIToggle m_LanguageTwUIButton;
	public UIToggle m_LanguageEnUIButton;
	public UIToggle m_VibrateYesUIButton;
	public UIToggle m_VibrateNoUIButton;
	public UILabel m_FBBindLabel;
	public UILabel m_FBUIDLabel;
	#endregion

	#region-- static variable define --
	/// <summary>
	/// Static switch for the verbose Debug.Log calls throughout; the LogError calls run regardless
	/// of it.
	/// </summary>
	private static bool m_IsShowLog = false;
	#endregion

	#region-- define member variable --
	/// <summary>
	/// Set by _CheckChangeLang while applying settings when the chosen language differs from the
	/// current one, and read on close to decide whether to show the restart box.
	/// </summary>
	private bool m_bIsChangeLang;
	#endregion

	#region-- define member array variable --
	/// <summary>
	/// Each pair is indexed by its setting's flag converted to int: slot 0 holds the No toggle and
	/// slot 1 the Yes toggle, as filled by _InitBtn.
	/// </summary>
	private UIToggle[] m_MessageBtns = new UIToggle[2];
	private UIToggle[] m_DialogueBtns = new UIToggle[2];
	private UIToggle[] m_VibrateBtns = new UIToggle[2];
	#endregion

	#region-- define auto variable --
	/// <summary>
	/// Set by OnClickFBLinkUIButton before starting the Facebook login, so that the login result
	/// handler goes on to send a binding request.
	/// </summary>
	public bool m_bAutoBindByFB { get; set; }
	#endregion

	#region-- UI virtual function --
	void Start()
	{
		// Hooks this window into Facebook login results; OnDestroy removes the handler again.
		FacebookPlugin.Instance.m_SendFacebookLoginResult += SendFacebookLoginResult;
	}

	public void OnDestroy()
	{
		// Checks that the plugin instance still exists before unsubscribing during teardown.
		if (FacebookPlugin.Instance)
		{
			FacebookPlugin.Instance.m_SendFacebookLoginResult -= SendFacebookLoginResult;
		}
	}

	void Update()
	{
		// Polled every frame; a virtual back press behaves like the close button, so it also
		// applies and saves the settings.
		_HandleVirtualBackKey();
	}

	/**
	 * UI InitByAwake
	 */
	public override void InitByAwake()
	{
		// When traditional Chinese is forced, the English toggle is hidden so the Tw choice is the
		// only one left.
		if (Main.FROCE_TW_LANG)
		{
			m_LanguageEnUIButton.gameObject.SetActive(false);
		}
		_InitBtn();
	}

	/**
	 * 檢查 GameObject 函式
	 */
	public override bool CheckGameObject()
	{
		string str = LOG_SCOPE;

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		// All twelve serialized widget references must be assigned; a single missing one fails the
		// whole check.
		if (!m_SoundUIScrollBar || !m_MusicUIScrollBar || !m_MessageYesUIButton || !m_MessageNoUIButton ||
			!m_DialogueYesUIButton || !m_DialogueNoUIButton || !m_LanguageTwUIButton || !m_LanguageEnUIButton ||
			!m_VibrateYesUIButton || !m_VibrateNoUIButton || !m_FBBindLabel || !m_FBUIDLabel)
		{
			Debug.LogError(str + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}

		return true;
	}
	/**
	 * 檢查資料
	 */
	public override bool CheckData()
	{
		string str = LOG_SCOPE;

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		return true;
	}
	/**
	 * 設定畫面
	 */
	public override void DefaultUI()
	{
		string str = LOG_SCOPE;
		Debug.Log(str);

		if (!CheckGameObject()) return;
	}
	/**
	 * 設定參數
	 */
	public override void DefaultParameter()
	{
	}
	#endregion

	#region-- handle API send fail eror code virtual function --
	#endregion

	#region-- public function --
	public void OnShowSystemSettingsUI()
	{
		string str = "SystemSettingsUI:OnShowSystemSettingsUI, ";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		// The IsCheckSuccess guard fronts every public entry point; when it returns false the call
		// changes nothing.
		if (!IsCheckSuccess(true)) return;

        ShowHideUI(true);
		// Refreshing after showing reloads the live settings, so any edits left in TempSetting
		// from an earlier opening are discarded.
		ReflashUI();
	}

	public void OnHideSystemSettingsUI()
	{
		string str = "SystemSettingsUI:OnHideSystemSettingsUI, ";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		if (!IsCheckSuccess(true)) return;

        ShowHideUI(false);
	}

	private void SendFacebookLoginResult(FacebookPlugin.EFacebookLoginResult eResult, string sFBMessage, string sUserId, string sLoginToken)
	{
		if (m_IsShowLog)
		{
			Debug.Log("SystemSettingsUI:SendFacebookLoginResult");
		}

		// Only a login started by the link button binds the account; the login's user id is passed
		// on as the Facebook UID.
		if (m_bAutoBindByFB)
		{
			OnBindingAccountAPI(sUserId);
			return;
		}
	}

	/**
	 * 關閉視窗
	 */
	public void OnClickCloseWindowUIButton()
	{
		string str = "SystemSettingsUI:OnClickCloseWindowUIButton, ";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		if (!IsCheckSuccess(true)) return;

		// Order matters: apply pushes TempSetting to the live objects and records a language
		// change, the save writes the same values to PlayerPrefs, and the restart prompt comes
		// only after the window is hidden.
		_ApplyOptionSetting();
		_SaveOptionSettingPlayerPrefs();
		OnHideSystemSettingsUI();
		_HandleChangeLang();
	}

	/**
	 * 設定音效
	 */
	public void OnSoundValueChange()
	{
		string str = "SystemSettingsUI:OnSoundValueChange:";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		if (!IsCheckSuccess(true)) return;

		// Writes only to TempSetting; the sound manager's volume changes when the window is
		// closed.
		float fValue = m_SoundUIScrollBar.value;
		TempSetting.m_fSoundVolume = fValue;

		if (m_IsShowLog)
		{
			Debug.Log(str + "Value:" + fValue);
		}
	}

	/**
	 * 設定音樂
	 */
	public void OnMusicValueChange()
	{
		string str = "SystemSettingsUI:OnMusicValueChange:";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		if (!IsCheckSuccess(true)) return;

		float fValue = m_MusicUIScrollBar.value;
		TempSetting.m_fMusicVolume = fValue;

		if (m_IsShowLog)
		{
			Debug.Log(str + "Value:" + fValue);
		}
	}

	/**
	 * 接收訊息提示開關
	 */
	public void OnMessageValueChange(UIToggle Btn)
	{
		string str = "SystemSettingsUI:OnMessageValueChange:";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		if (!IsCheckSuccess(true)) return;

		// Switching one toggle of a pair also switches its partner off, and that can fire this
		// handler too; returning for the toggle that went off lets only the newly selected one
		// write the value.
		if (!Btn.value) return;

		bool bValue = (Btn == m_MessageYesUIButton);	// 如果 yes 按鈕有被按下則表示值是 true
		TempSetting.m_bIsShowMessage = bValue;

		if (m_IsShowLog)
		{
			Debug.Log(str + "Value:" + bValue);
		}
	}

	/**
	 * 語言
	 */
	public void OnLanguageValueChange(GameObject Obj)
	{
		string str = "SystemSettingsUI:OnLanguageValueChange:";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		if (!IsCheckSuccess(true)) return;

		// The toggle is looked up on the passed object; an object without one logs an error and
		// changes nothing.
		UIToggle oBtn = UIHelper.GetComponent<UIToggle>(Obj);
		if (oBtn == null)
		{
			Debug.LogError(str + "_Btn null");
			return;
		}

		if (!oBtn.value) return;

		// Any selected toggle other than the Tw one selects English.
		if (oBtn == m_LanguageTwUIButton)
		{
			TempSetting.m_eLanguageType = ELanguageType.ELT_CHINESE_TRADITIONAL;
		}
		else
		{
			TempSetting.m_eLanguageType = ELanguageType.ELT_ENGLISH;
		}

		if (m_IsShowLog)
		{
			Debug.Log(str + "value:" + TempSetting.m_eLanguageType);
		}
	}

	/**
	 * 震動
	 */
	public void OnVibrateValueChange(GameObject Obj)
	{
		string str = "SystemSettingsUI:OnVibrateValueChange:";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		if (!IsCheckSuccess(true)) return;

		UIToggle oBtn = UIHelper.GetComponent<UIToggle>(Obj);
		if (oBtn == null)
		{
			Debug.LogError(str + "_Btn null");
			return;
		}

		// Same filter as the other pairs: only the toggle that turned on writes the setting.
		if (!oBtn.value) return;

		bool bValue = (oBtn == m_VibrateYesUIButton);	// 如果 yes 按鈕有被按下則表示值是 true
		TempSetting.m_bIsMobileVibrate = bValue;

		if (m_IsShowLog)
		{
			Debug.Log(str + "value:" + bValue);
		}
	}

	/**
	 * 接收對話框
	 */
	public void OnDialogueValueChange(UIToggle Btn)
	{
		string str = "SystemSettingsUI:OnDialogueValueChange, ";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		if (!IsCheckSuccess(true)) return;

		if (!Btn.value) return;

		bool bValue = (Btn == m_DialogueYesUIButton);	// 如果 yes 按鈕有被按下則表示值是 true
		TempSetting.m_bIsShowDialogue = bValue;

		if (m_IsShowLog)
		{
			Debug.Log(str + "value:" + bValue);
		}
	}

	/**
	 * 按下 FB 連結
	 */
	public void OnClickFBLinkUIButton()
	{
		string str = "SystemSettingsUI:OnDialogueValueChange, ";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		if (!IsCheckSuccess(true)) return;

		// Linking is offered only while ConnectId is "-1", the same test _RefreshFBBtn uses to
		// show the bind label, so an already linked account ignores the click.
		if (m_PlayerInfo.ConnectId != "-1") return;

		m_bAutoBindByFB = true;
		// The login result arrives later through SendFacebookLoginResult, which then calls
		// OnBindingAccountAPI.
		FacebookPlugin.Login();
	}

	/**
	 * 按下用來顯示除錯 log 訊息的按鈕0
	 */
	public void OnClickShowLogBtn0()
	{
		DebugFunction.PlusShowLogClickCount(0);
	}

	/**
	 * 按下用來顯示除錯 log 訊息的按鈕1
	 */
	public void OnClickShowLogBtn1()
	{
		DebugFunction.PlusShowLogClickCount(1);
	}

	/**
	 * 按下用來顯示除錯 log 訊息的按鈕2
	 */
	public void OnClickShowLogBtn2()
	{
		DebugFunction.PlusShowLogClickCount(2);
	}
	#endregion

	#region-- internal function --
	private void OnBindingAccountAPI(string sFBUID)
	{
		if (m_IsShowLog)
		{
			Debug.Log("SystemSettingsUI:OnBindingAccountAPI: sFBUID=" + sFBUID);
		}

		// First binding attempt, sent with second argument 1; the force path sends the same
		// request with 2. The request's success and fail callbacks are the method names set below,
		// invoked on this object.
		BindingAccountWebClientRequest oRequest = new BindingAccountWebClientRequest(sFBUID, 1);
		oRequest.TargetGameObject = this.gameObject;
		oRequest.SuccessCallback = BindingAccountAPISuccessFunctionName;
		oRequest.FailCallback = BindingAccountAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest(oRequest);
	}

	public void OnBindingAccountAPISuccess(WebClientRequest Req)
	{
		string str = "SystemSettingsUI:OnBindingAccountAPISuccess:";
		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		BindingAccountWebClientRequest oRequest = (BindingAccountWebClientRequest)Req;

		// A Result other than 1 goes to the error box with that code. Otherwise State decides: 1
		// stores the link, 2 (logged as duplicate) asks the user whether to force the binding, and
		// any other value is only logged.
		if (oRequest.m_Result.Result == 1)
		{
			if (oRequest.m_Result.State == 1)
			{	
				if (m_IsShowLog)
				{
					Debug.Log(str + "BindingRwdFlag=" + oRequest.m_Result.BindingRwdFlag);
				}

				if (oRequest.m_Result.BindingRwdFlag == 1)	// A.FB 綁定獎勵
				{
					GetInviteRewardMsgBoxRequest oGetInviteRewardMsgBoxRequest = new GetInviteRewardMsgBoxRequest();
					oGetInviteRewardMsgBoxRequest.m_eType = InviteFriendUI.ERewardType.ERT_FB_BIND;
					Main.GetInstance().m_GetInviteRewardMessageBoxUI.HandleGetReward(oGetInviteRewardMsgBoxRequest);
				}

				// Storing the UID as ConnectId makes _RefreshFBBtn switch to the UID label and
				// makes later link clicks return early.
				m_PlayerInfo.ConnectId = oRequest.m_sFBUID;
				LoginUIEvent.SetConfigLoginByFacebook(true);

				_RefreshFBBtn();
			}
			else if (oRequest.m_Result.State == 2)
			{
				Debug.Log(str + "bind EBR_DUPLICATE");
				MessageBoxYesNoUIRequest oMessageBoxYesNoRequest = new MessageBoxYesNoUIRequest();
				oMessageBoxYesNoRequest.YesCallBackGameObject = this.gameObject;
				oMessageBoxYesNoRequest.YesCallbackFunctionName = BindMsgBoxYesFunctionName;
				oMessageBoxYesNoRequest.NoCallbackFunctionName = BindMsgBoxNoFunctionName;
				// YesMsg carries the Facebook UID that OnBindMsgBoxYes expects as its argument for
				// the forced request.
				oMessageBoxYesNoRequest.YesMsg = oRequest.m_sFBUID;
				oMessageBoxYesNoRequest.Content = StringTranslator.GetText("LOGIN_FACEBOOK_FORCE_BIND_CONFIRM");
				Main.GetInstance().m_MessageBoxYesNoUI.OnShowMessageBoxYesNoUI(oMessageBoxYesNoRequest);
			}
			else
			{
				Debug.Log(str + "bind fail State = " + oRequest.m_Result.State);
			}
		}
		else
		{
			Main.GetInstance().ShowErrorMessageBox(Req, oRequest.m_Result.Result);
		}
	}

	public void OnBindingAccountAPIFail(WebClientRequest Req)
	{
		Debug.LogError("SystemSettingsUI:OnBindingAccountAPIFail");
		// The request's fail callback shows the generic link error box rather than an error box
		// with a server code.
		Main.GetInstance().ShowLinkErrorMessageBox();
	}

	public void OnBindMsgBoxYes(string sFBUID)
	{
		if (m_IsShowLog)
		{
			Debug.Log("SystemSettingsUI:OnBindMsgBoxYes");	
		}

		OnBindingAccountAPIForce(sFBUID);
	}

	/// <summary>
	/// Declining the duplicate prompt leaves the account unbound; nothing else is done.
	/// </summary>
	public void OnBindMsgBoxNo()
	{
		if (m_IsShowLog)
		{
			Debug.Log("SystemSettingsUI:OnBindMsgBoxNo");	
		}
	}

	private void OnBindingAccountAPIForce(string sFBUID)
	{
		if (m_IsShowLog)
		{
			Debug.Log("SystemSettingsUI:OnBindingAccountAPIForce: sFBUID=" + sFBUID);
		}

		BindingAccountWebClientRequest oRequest = new BindingAccountWebClientRequest(sFBUID, 2);
		oRequest.TargetGameObject = this.gameObject;
		oRequest.SuccessCallback = BindingAccountAPIForceSuccessFunctionName;
		oRequest.FailCallback = BindingAccountAPIForceFailFunctionName;
		GameClient.GetGameClient().HandleRequest(oRequest);
	}

	/// <summary>
	/// Mirrors OnBindingAccountAPISuccess, except that a duplicate is not offered again: any State
	/// other than 1 is only logged.
	/// </summary>
	public void OnBindingAccountAPIForceSuccess(WebClientRequest Req)
	{
		string str = "SystemSettingsUI:OnBindingAccountAPIForceSuccess:";
		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		BindingAccountWebClientRequest oRequest = (BindingAccountWebClientRequest)Req;

		if (oRequest.m_Result.Result == 1)
		{
			if (oRequest.m_Result.State == 1)
			{	
				if (m_IsShowLog)
				{
					Debug.Log(str + "BindingRwdFlag=" + oRequest.m_Result.BindingRwdFlag);
				}

				if (oRequest.m_Result.BindingRwdFlag == 1)	// A.FB 綁定獎勵
				{
					GetInviteRewardMsgBoxRequest oGetInviteRewardMsgBoxRequest = new GetInviteRewardMsgBoxRequest();
					oGetInviteRewardMsgBoxRequest.m_eType = InviteFriendUI.ERewardType.ERT_FB_BIND;
					Main.GetInstance().m_GetInviteRewardMessageBoxUI.HandleGetReward(oGetInviteRewardMsgBoxRequest);
				}

				m_PlayerInfo.ConnectId = oRequest.m_sFBUID;
				LoginUIEvent.SetConfigLoginByFacebook(true);

				_RefreshFBBtn();
			}
			else
			{
				Debug.Log(str + "bind fail State = " + oRequest.m_Result.State);
			}
		}
		else
		{
			Main.GetInstance().ShowErrorMessageBox(Req, oRequest.m_Result.Result);
		}
	}

	public void OnBindingAccountAPIForceFail(WebClientRequest Req)
	{
		Debug.LogError("SystemSettingsUI:OnBindingAccountAPIForceFail");
		Main.GetInstance().ShowLinkErrorMessageBox();
	}

	/**
	 * 更新資料
	 */
	private void ReflashUI()
	{
		string str = LOG_SCOPE + "ReflashUI:";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		// Live values are reloaded first so that the widgets show the settings actually in effect.
		_RestoreOptionSetting();

		_UpdateSettingUI();
		_RefreshFBBtn();
	}

	/// <summary>
	/// Must run before _UpdateSettingUI, which indexes these arrays; it is called from InitByAwake.
	/// </summary>
	private void _InitBtn()
	{
		m_MessageBtns[0] = m_MessageNoUIButton;
		m_MessageBtns[1] = m_MessageYesUIButton;

		m_DialogueBtns[0] = m_DialogueNoUIButton;
		m_DialogueBtns[1] = m_DialogueYesUIButton;

		m_VibrateBtns[0] = m_VibrateNoUIButton;
		m_VibrateBtns[1] = m_VibrateYesUIButton;
	}

	/**
	 * 把需要存到 player pref 的值存到暫時設定中
	 */
	private void _RestoreOptionSetting()
	{
		string str = "SystemSettingsUI:_RestoreOptionSetting:";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		// Language comes from LanguageFunction and the volumes from the sound manager; the three
		// flags come from the game client.
		TempSetting.m_bIsShowMessage = GameClient.GetGameClient().IsShowMessage;
		TempSetting.m_bIsShowDialogue = GameClient.GetGameClient().IsShowDialogue;
		TempSetting.m_bIsMobileVibrate = GameClient.GetGameClient().m_bIsMobileVibrate;
		TempSetting.m_eLanguageType = LanguageFunction.LangType;
		TempSetting.m_fMusicVolume = Main.GetSoundManager().MusicVolume;
		TempSetting.m_fSoundVolume = Main.GetSoundManager().SoundVolume;

		if (m_IsShowLog)
		{
			Debug.Log(str + "temp:" + TempSetting.GetLogString());
		}
	}

	/**
	 * 把暫時設定中的值套用回去真正的設定中
	 */
	private void _ApplyOptionSetting()
	{
		string str = "SystemSettingsUI:_ApplyOptionSetting:";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		GameClient.GetGameClient().IsShowMessage = TempSetting.m_bIsShowMessage;
		GameClient.GetGameClient().IsShowDialogue = TempSetting.m_bIsShowDialogue;
		GameClient.GetGameClient().m_bIsMobileVibrate = TempSetting.m_bIsMobileVibrate;
		// Must run before LangType is overwritten on the next line, otherwise the comparison would
		// always see equal values.
		_CheckChangeLang();
		LanguageFunction.LangType = TempSetting.m_eLanguageType;
		Main.GetSoundManager().MusicVolume = TempSetting.m_fMusicVolume;
		Main.GetSoundManager().SoundVolume = TempSetting.m_fSoundVolume;

		if (m_IsShowLog)
		{
			Debug.Log(str + "temp:" + TempSetting.GetLogString());
		}
	}

	/**
	 * 更新選項界面
	 */
	private void _UpdateSettingUI()
	{
		string str = "SystemSettingsUI:_UpdateSettingUI:";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		// Example: m_bIsShowMessage true converts to 1 and turns on m_MessageBtns[1], the Yes
		// toggle; false converts to 0 and turns on the No toggle.
		int iIndex = NumberFunction.ToInt(TempSetting.m_bIsShowMessage);
		m_MessageBtns[iIndex].value = true;

		iIndex = NumberFunction.ToInt(TempSetting.m_bIsShowDialogue);
		m_DialogueBtns[iIndex].value = true;

		iIndex = NumberFunction.ToInt(TempSetting.m_bIsMobileVibrate);
		m_VibrateBtns[iIndex].value = true;

		// The English toggle is selected for every language other than traditional Chinese.
		if (TempSetting.m_eLanguageType == ELanguageType.ELT_CHINESE_TRADITIONAL)
		{
			m_LanguageTwUIButton.value = true;
		}
		else
		{
			m_LanguageEnUIButton.value = true;
		}

		m_MusicUIScrollBar.value = TempSetting.m_fMusicVolume;
		m_SoundUIScrollBar.value = TempSetting.m_fSoundVolume;
	}

	private void _RefreshFBBtn()
	{
		string str = "SystemSettingsUI:_RefreshFBBtn:";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}
		
		// ConnectId "-1" shows the bind prompt; any other value shows the UID label with its
		// translated text.
		if (m_PlayerInfo.ConnectId == "-1")
		{
			m_FBBindLabel.gameObject.SetActive(true);
			m_FBUIDLabel.gameObject.SetActive(false);
		}
		else
		{
			m_FBBindLabel.gameObject.SetActive(false);
			m_FBUIDLabel.gameObject.SetActive(true);
			m_FBUIDLabel.text = StringTranslator.GetText("Word_Systems_FACEBOOK_UID");
		}
	}

	/**
	 * 存檔到 player pref
	 */
	private void _SaveOptionSettingPlayerPrefs()
	{
		if (m_IsShowLog)
		{
			Debug.Log("SystemSettingsUI:LoadAnnouncementIDList:");
		}

		// Booleans are stored as ints under the same keys that LoadPlayerPrefs reads; the language
		// is saved separately through LanguageFunction.
		int iValue = NumberFunction.ToInt(TempSetting.m_bIsShowMessage);
		PlayerPrefs.SetInt("MESSAGE_SHOW_HIDE", iValue);

		iValue = NumberFunction.ToInt(TempSetting.m_bIsShowDialogue);
		PlayerPrefs.SetInt("DIALOGUE_SHOW_HIDE", iValue);

		iValue = NumberFunction.ToInt(TempSetting.m_bIsMobileVibrate);
		PlayerPrefs.SetInt("MOBILE_VIBRATION_ENABLE", iValue);

		LanguageFunction.SavePlayerPref();
		PlayerPrefs.SetFloat("MUSIC_VOLUME", TempSetting.m_fMusicVolume);
		PlayerPrefs.SetFloat("SOUND_VOLUME", TempSetting.m_fSoundVolume);

		// Writes the preferences to storage now instead of waiting for the application to quit.
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Static, so it can run without this window. It loads saved values straight into the sound
	/// manager and game client by ref, which requires those members to be fields. Keys must match
	/// _SaveOptionSettingPlayerPrefs, and the language is not loaded here.
	/// </summary>
	public static void LoadPlayerPrefs()
	{
		string str = "SystemSettingsUI:LoadPlayerPrefs:";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

        QuamezoHelper.Pref.LoadValue(ref Main.GetSoundManager().MusicVolume, "MUSIC_VOLUME");
        QuamezoHelper.Pref.LoadValue(ref Main.GetSoundManager().SoundVolume, "SOUND_VOLUME");
        QuamezoHelper.Pref.LoadValue(ref GameClient.GetGameClient().IsShowMessage, "MESSAGE_SHOW_HIDE");
        QuamezoHelper.Pref.LoadValue(ref GameClient.GetGameClient().IsShowDialogue, "DIALOGUE_SHOW_HIDE");
        QuamezoHelper.Pref.LoadValue(ref GameClient.GetGameClient().m_bIsMobileVibrate, "MOBILE_VIBRATION_ENABLE");
	}

	/**
	 * 檢查是否有轉換語言
	 */
	private void _CheckChangeLang()
	{
		if (TempSetting.m_eLanguageType != LanguageFunction.LangType)
		{
			m_bIsChangeLang = true;
		}
	}

	/**
	 * 處理轉換語言
	 */
	private void _HandleChangeLang()
	{
		if (m_bIsChangeLang)
		{
			_ShowRestartMsgbox();
		}
	}

	/**
	 * 顯示重啟訊息框
	 */
	private void _ShowRestartMsgbox()
	{
		// The OK callback resolves by name to OnRestartMsgBoxOKBtn, which quits and restarts the
		// app so the new language is used.
		MessageBoxUIRequest oRequest = new MessageBoxUIRequest();
		oRequest.Content = StringTranslator.GetText("SETTING_LANGUAGE_RESTART");
		oRequest.CallBackGameObject = this.gameObject;
		oRequest.CallbackFunctionName = RestartMsgBoxOKFunctionName;
		Main.GetInstance().m_MessageBoxUI.OnShowMessageBoxUI(oRequest);
	}

	private void OnRestartMsgBoxOKBtn()
	{
		QuamezoPlugin.QuitAndRestart();
	}

	/**
	 * 處理虛擬 back key
	 */
	private void _HandleVirtualBackKey()
	{
		string str = "SystemSettingsUI:_HandleVirtualBackKey:";

		// Returns unless QuamezoHelper accepts the back press for this UI.
		if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this)) return;

		if (m_IsShowLog)
		{
			Debug.Log(str + "press");
		}

		OnClickCloseWindowUIButton();
	}
	#endregion
}
