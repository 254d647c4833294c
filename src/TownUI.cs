/*
 * Drives the town screen of the game. Unity calls Update every frame, and it runs a fixed chain of
 * per-frame duties: a looping ambient sound, tutorial triggers, announcement and login-reward
 * popups, one-shot server syncs gated by static flags, a one-second UI refresh timer, and the
 * virtual back key. Button handlers check the inherited IsCheckSuccess gate and then switch stages
 * or open child UIs. Server calls follow one pattern: build a WebClientRequest, point it at this
 * GameObject with success and fail callback names, and hand it to GameClient.HandleRequest.
 * Matching On...Success/On...Fail methods then read m_Result.Result.
 */
using System;

using UnityEngine;

using EntityLibrary;
using APIResult;

/// <summary>
/// Overrides the QuamezoRootUI hooks InitByAwake, CheckGameObject, CheckData, DefaultUI and
/// DefaultParameter. Player data is read through the inherited m_PlayerInfo, and visibility is
/// switched through the inherited ShowHideUI and m_RootGameObject.
/// </summary>
public class TownUI : QuamezoRootUI
{
	public const string LOG_SCOPE = "TownUI:";

	/// <summary>
	/// Requests reach their handlers through these strings, so each string must keep matching the
	/// name of a method in this class. Renaming a handler without updating its constant leaves that
	/// response with no receiver.
	/// </summary>
	private const string UnloadSellAPIFunctionName 			= "OnUnloadSellAPI";
	private const string UnloadSellAPISuccessFunctionName 	= "OnUnloadSellAPISuccess";
	private const string UnloadSellAPIFailFunctionName 		= "OnUnloadSellAPIFail";

	private const string AdvBookGetAPIFunctionName 			= "OnAdvBookGetAPI";
	private const string AdvBookGetAPISuccessFunctionName 	= "OnAdvBookGetAPISuccess";
	private const string AdvBookGetAPIFailFunctionName 		= "OnAdvBookGetAPIFail";

	private const string SetNameAPIFunctionName 			= "OnSetNameAPI";
	private const string SetNameAPISuccessFunctionName 		= "OnSetNameAPISuccess";
	private const string SetNameAPIFailFunctionName 		= "OnSetNameAPIFail";

	private const string CardsInfoAPIFunctionName 			= "OnCardsInfoAPI";
	private const string CardsInfoAPISuccessFunctionName 	= "OnCardsInfoAPISuccess";
	private const string CardsInfoAPIFailFunctionName 		= "OnCardsInfoAPIFail";

	/// <summary>
	/// These are public so that code outside this class can name these two handler pairs on its own
	/// requests. Each pair resets TownStage m_ShowUI and then either shows the result or shows an
	/// error box.
	/// </summary>
	public const string OnVerifyOrderSuccessFunctionName 	= "OnVerifyOrderSuccess";
	public const string OnVerifyOrderFailFunctionName 		= "OnVerifyOrderFail";

	public const string FriendForgeSuccessFunctionName 		= "OnFriendForgeSuccess";
	public const string FriendForgeFailFunctionName 		= "OnFriendForgeFail";

	private const string InviteCountInfoAPIFunctionName	 	= "OnInviteCountInfoAPI";
	private const string InviteCountInfoAPISuccessFunctionName = "OnInviteCountInfoAPISuccess";
	private const string InviteCountInfoAPIFailFunctionName    = "OnInviteCountInfoAPIFail";

	private const string InviteCountRewardAPIFunctionName 	  = "OnInviteCountRewardAPI";
	private const string InviteCountRewardAPISuccessFunctionName = "OnInviteCountRewardAPISuccess";
	private const string InviteCountRewardAPIFailFunctionName    = "OnInviteCountRewardAPIFail";

	private const string FBPostRewardAPIFunctionName 	= "OnFBPostRewardAPI";
	private const string FBPostRewardAPISuccessFunctionName = "OnFBPostRewardAPISuccess";
	private const string FBPostRewardAPIFailFunctionName    = "OnFBPostRewardAPIFail";
	
	private const string PurchasesVerifyAPIFunctionName 	= "OnPurchasesVerifyAPI";
	private const string PurchasesVerifyAPISuccessFunctionName = "OnPurchasesVerifyAPISuccess";
	private const string PurchasesVerifyAPIFailFunctionName    = "OnPurchasesVerifyAPIFail";

	/// <summary>
	/// These strings name the private yes/no handlers that the system message box from
	/// _HandleVirtualBackKey calls back.
	/// </summary>
	private const string VirtualBackMsgboxYesFunctionName 	= "OnClickVirtualBackMsgboxYesBtn";
	private const string VirtualBackMsgboxNoFunctionName	= "OnClickVirtualBackMsgboxNoBtn";
	
	
	/// <summary>
	/// The period, in seconds, that OnShowTownUI arms m_UpdateTimer with, so ReflashUIByTimer
	/// reruns about once a second while the timer ticks.
	/// </summary>
	private const float UPDATE_INTERVAL		= 1.0f;

	/// <summary>
	/// Armed in OnShowTownUI and polled every frame by OnTickUpdateTimer; TickTimer returning true
	/// triggers one ReflashUIByTimer pass.
	/// </summary>
	private UI.UITimer m_UpdateTimer		= new UI.UITimer();
	
	// Debug 用
	private const float m_fDebugPosX		= 100f;
	private const float m_fDebugPosY 		= 180f;
	private const float m_fDebugSizeX		= 300f;
	private const float m_fDebugSizeY 		= 60f;

	private const float m_fDebugBoxPosX		= 0f;
	private const float m_fDebugBoxPosY 	= 0f;
	private const float m_fDebugBoxSizeX	= 400f;
	private const float m_fDebugBoxSizeY 	= 600f;

	private const float m_fDebugButtonPosY			= 150f;
	private const float m_fDebugPageButtonWidth		= 200f;
	private const float m_fDebugButtonWidth			= 80f;
	private const float m_fDebugButtonHeight		= 20f;
	private const float _fDebugStepY				= 20f;
	
	/// <summary>
	/// Static, so it is shared by every instance; when true, ReflashCoinAndGemUI appends the
	/// player's Mycard value after the gem count.
	/// </summary>
	public static bool m_bDebugShowMyCard			= false;
	
	
	// UI 元件 比較不常改
	public UILabel m_ShopNameUILabel;
	public UISprite m_BuffUISprite;
	public UILabel m_PlayerLevelUILabel;
	public UILabel m_SearchUILabel;
	
	public ABAtlasRenderer m_BraveIconABAtlasRenderer;
	public UISprite m_BraveIconBGUISprite;
	public UISprite m_MissionStateUISprite;
	
	
	public UILabel m_ExperienceUILabel;
	public UILabel m_HPUILabel;
	
	public UISlider m_ExperienceUISlider;
	public UISlider m_HPUISlider;
	
	public ABUI2DSpriteRenderer m_BraveAdventureABUI2DSpriteRenderer;
	public UISprite m_FullUISprite;
	
	public ABUI2DSpriteRenderer m_WeaponRackABUI2DSpriteRenderer;
	
	public UILabel m_CoinUILabel;
	public UILabel m_GemUILabel;
	public ABSpriteRenderer m_TownBGABSpriteRenderer;
	public ABUI2DSpriteRenderer m_BuildingABUI2DSpriteRenderer;
	
	public WeaponRackUI m_WeaponRackUI;
	
	
	
	// DebugLog
	private bool m_bDebugShowInfo			= true;

	/// <summary>
	/// Gates DebugKeyControl; while false, that method returns before reading any key.
	/// </summary>
	private bool m_bDebugEnableKeyControl	= false;
	
	// Debug 訊息切換
	private int m_nDebugFlag	= 0;
	
	/// <summary>
	/// Static switch for every Debug.Log call in this class; Debug.LogError calls are not behind it
	/// and always print.
	/// </summary>
	private static bool m_IsShowLog = false;

	// 要顯示聲音計時器
	private float m_SoundTimer = 0;

	// 檢查驗證訊息次數用, 應該不用設個別值在每次Request裡, 反正要不就一起開啟或關閉
	private bool m_bSaveVerifyLog = false;

	/// <summary>
	/// Per-instance guards so each of the two tutorial steps in _HendleTrain is enabled at most
	/// once, even though Update calls that method every frame while the DB flag stays unset.
	/// </summary>
	private bool m_bExecTrainCard = false;
	private bool m_bExecTrainCardArena = false;

	/// <summary>
	/// Static, so a name typed during the renaming tutorial survives this instance being destroyed
	/// and rebuilt; RefreshShopName shows it instead of the stored shop name while DB flag 1 is
	/// unset.
	/// </summary>
	private static string m_sShopNameByTrain = null;

	/// <summary>
	/// 用來判斷是否發送API給server要求送卡片資訊
	/// </summary>
	public static bool m_bGetCardsInfo = false;

	/// <summary>
	/// 有事件發生, 需要發送API來Server同步事件狀態
	/// </summary>
	private static bool m_bSendMissionInfoAPI = false;

	/// <summary>
	/// 需要發送API來Server同步事件狀態
	/// </summary>
	private static bool m_bNeedMissionAPI = false;

	/// <summary>
	/// Start runs once, before the first Update, and only sets up the in-app billing plugin here.
	/// </summary>
	private void Start ()
	{
		_InitIabPlugin();
	}
	
	
	/// <summary>
	/// Detaches the feed-result handler so the plugin keeps no delegate to a destroyed component;
	/// the check skips this when no plugin instance exists.
	/// </summary>
	public void OnDestroy()
	{
		if(FacebookPlugin.Instance)
		{
			FacebookPlugin.Instance.m_SendFacebookFeedResult -= this.SendFacebookFeedResult;
		}
	}
	
	
	/// <summary>
	/// Forwards every pause and resume to the local-notification plugin, which receives the paused
	/// flag unchanged.
	/// </summary>
	private void OnApplicationPause(bool paused)
	{
		IOSLocalNotifyPlugin.CustomApplicationPause(paused);
	}
	
	/// <summary>
	/// The steps run in a fixed order every frame, including when the root object is hidden; only
	/// the sound timer is limited to an active root.
	/// </summary>
	private void Update ()
	{
		// The timer only accumulates while the town root is active. After more than 10 seconds in
		// total, the bird sound plays and the count restarts from zero, so the sound repeats about
		// every 10 seconds on screen.
		if (m_RootGameObject.activeSelf == true)
		{
			m_SoundTimer += Time.deltaTime;
			if (m_SoundTimer > 10f)
			{
				SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BG_TOWN_BRID);
				m_SoundTimer = 0f;
			}
		}
		
		// 教學
		_HendleTrain();
		
		// 公告
		TownStage.GetInstance().m_AnnouncementUI.HandleShowUI();

		// 簽到今天
		TownStage.GetInstance().m_LoginRewardBeginUI.HandleShowUI();

		// Runs before the card request, so on the very first frame both the first mission request
		// and the first card request are sent.
		_HandleMissionInfoAPI();

		_HendleGetCardsInfo();
		
		OnTickUpdateTimer();

		// Runs last, after all other per-frame work has had its turn.
		_HandleVirtualBackKey();

	}

	// 依定時更新
	private void OnTickUpdateTimer()
	{
		// TickTimer is polled every frame, but the full refresh runs only on frames where it
		// returns true.
		if(true == m_UpdateTimer.TickTimer())
		{
			ReflashUIByTimer();
		}
	}

	/// <summary>
	/// Unity may call OnGUI several times per frame, once per GUI event, so anything drawn here is
	/// rebuilt on each call.
	/// </summary>
	private void OnGUI()
	{
		_ShowDebugInfo();
	}
	
	/// <summary>
	/// Nothing is drawn unless the info flag is on and the debug console reports it is initialised.
	/// </summary>
	private void _ShowDebugInfo()
	{
		if(false == m_bDebugShowInfo)
			return;
		
		if(false == DebugConsole.IsInit())
			return;

		_HandleDebugButton();

	}

	// 處理 按鈕 Debug 
	private void _HandleDebugButton()
	{
		// The button style comes from the shared debug console; if it is null, no button is drawn
		// for this GUI pass.
		GUIStyle guis = Main.GetInstance().m_DebugConsole.ButtonGuiStyle;
		if(null == guis)
			return;

		float fHeight = 36f;
		GUILayoutOption ButtonPosHeight = GUILayout.Height(fHeight);					// 高度
		
		if(GUILayout.Button("  ", guis, ButtonPosHeight))
		{


		}
	}

	// 處理 Key 用於測試,由於手機測試比較不方便
	private void DebugKeyControl()
	{
		// With key control off this returns at once; F1 is only read when the flag is true.
		if(false == m_bDebugEnableKeyControl)
			return;

		if(Input.GetKeyUp(KeyCode.F1) == true) 
		{		
			return;
		}


	}
	
	// 顯示購買的按鈕
	private void ShowButtonBuyItem(string sItemID, bool bHaveItem)
	{
		// Builds the label suffix from the flag, so item ID "X" with bHaveItem true draws the
		// label "buy X(1)".
		string sHaveItem = "0";
		if(bHaveItem)
			sHaveItem = "1";
		
		// GUI.enabled is global IMGUI state, so the billing-support flag greys out this button and
		// any GUI drawn after it until it is reset.
		GUI.enabled = OpenIabPlugin.GetInstance().IsSupportBill;
		if(GUILayout.Button("buy " + sItemID + "(" + sHaveItem + ")" , GUILayout.Width(m_fDebugPageButtonWidth), GUILayout.Height(_fDebugStepY)))
		{
			OpenIabPlugin.GetInstance().PurchaseProduct(sItemID, string.Empty);
		}
	}
	
	// 購買訂單查詢結果
	private void ReceivePurchaseResult(OpenIabPlugin.EPurchaseResult eResult, string sGoogleToken, string sAppleReceipt)
	{
		// Only the lengths of the token and receipt are logged, never their contents.
		string strScope = "TownUI:ReceivePurchaseResult:";
		
		if(m_IsShowLog)
		{
			Debug.Log(strScope);
		}
		
		if(m_IsShowLog)
		{
			Debug.Log(strScope + "result=" + eResult);
		}
		
		if(m_IsShowLog)
		{
			Debug.Log(strScope + "sGoogleToken length=" + (null == sGoogleToken ? 0 : sGoogleToken.Length));
		}
		
		if(m_IsShowLog)
		{
			Debug.Log(strScope + "sAppleReceipt length=" + (null == sAppleReceipt ? 0 : sAppleReceipt.Length));
		}
	
		// The pending shop item ID is read and then reset to 0 before the verify call, so a later
		// purchase result cannot pick up this item ID again.
		int nReqItemID = OpenIabPlugin.GetInstance().WeaponShopItemID;
		OpenIabPlugin.GetInstance().WeaponShopItemID = 0;

		// The token string is passed on unchanged as the verify code, together with the EGoogle
		// verify type.
		OnPurchasesVerifyAPI(nReqItemID, sGoogleToken, PurchasesVerifyWebClientRequest.EType.EGoogle);
	}

	/// <summary>
	/// Called through the base class during setup; it starts the notification plugin and sends the
	/// invite-count request, whose success handler may chain a reward claim.
	/// </summary>
	override public void InitByAwake()
	{
		IOSLocalNotifyPlugin.CustomAwake();

		OnInviteCountInfoAPI();
	}
	
	/// <summary>
	/// Returns false if any one of the listed serialized references is unassigned, and logs a
	/// single error that does not say which one.
	/// </summary>
	override public bool CheckGameObject()
	{
		string strScope = "TownUI:CheckGameObject:";
		
		if(m_IsShowLog)
		{
			Debug.Log(strScope);
		}
		
		if(null == m_ShopNameUILabel || null == m_BuffUISprite || null == m_PlayerLevelUILabel || null == m_SearchUILabel || null == m_BraveIconBGUISprite || null == m_BraveIconABAtlasRenderer 
		|| null == m_ExperienceUILabel|| null == m_HPUILabel || null == m_ExperienceUISlider || null == m_HPUISlider || null == m_BraveAdventureABUI2DSpriteRenderer || null == m_FullUISprite
		|| null == m_WeaponRackABUI2DSpriteRenderer || null == m_CoinUILabel || null == m_GemUILabel|| null == m_TownBGABSpriteRenderer || null == m_BuildingABUI2DSpriteRenderer)
		{
			Debug.LogError(strScope + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}

		return true;
	}
	
	override public bool CheckData()
	{
		string strScope = "TownUI:CheckData:";
		if(m_IsShowLog)
		{
			Debug.Log(strScope);
		}
		
		return true;
	}
	
	/// <summary>
	/// Only validates references; if any is missing, it returns and sets nothing.
	/// </summary>
	override public void DefaultUI()
	{
		string strScope = "TownUI:DefaultUI:";
		if(m_IsShowLog)
		{
			Debug.Log(strScope);
		}
		
		if(false == CheckGameObject())
			return;
	}
	
	override public void DefaultParameter()
	{
	}
	
	/// <summary>
	/// Only continues when the inherited IsCheckSuccess(true) check passes. It then shows the root,
	/// fills every widget once, and arms the repeating one-second refresh. Several API success
	/// handlers call this again to redraw after the server changes player data.
	/// </summary>
	public void OnShowTownUI()
	{
		if(false == IsCheckSuccess(true))
		{
			return;
		}

		// The root is made visible before ReflashUI writes to its widgets, and the timer starts
		// only after that first full fill.
		ShowHideUI(true);
		ReflashUI();

		// 啟用計時器
		m_UpdateTimer.EnableTimer(true, UPDATE_INTERVAL, true);
	}
	
	public void OnHideTownUI()
	{
		string strScope = "TownUI:OnHideTownUI, ";
		if (m_IsShowLog)
		{
			Debug.Log(strScope);
		}
		
		ShowHideUI(false);
	}

	#region --UIButton--
	/// <summary>
	/// Opens name entry only when the player holds enough gold to pay the parameter table's
	/// SetNameCost. CheckItemIsEnoughAndShowErrorMsg shows its own error when the gold is short.
	/// </summary>
	public void OnClickShopNameUIButton()
	{
		string strScope = "TownUI:OnClickShopNameUIButton, ";
		if (m_IsShowLog)
		{
			Debug.Log(strScope);
		}
		
		if(false == IsCheckSuccess(true))
		{
			return;
		}

		if(QuamezoHelper.CheckItemIsEnoughAndShowErrorMsg((uint)EItemID.EIID_GOLD, EntityLibrary.TableManager.GetParameterData().SetNameCost))
		{
			ShopNameInputUIRequest Req = new ShopNameInputUIRequest();
			Req.Input = m_ShopNameUILabel.text;
			// The name entry field is capped at 16 characters.
			Req.InputCharacterLimit = 16u;
			Req.CallBackGameObject = this.gameObject;
			// The input UI calls back OnCheckUseGold on this GameObject with the entered text.
			Req.CallbackFunctionName = "OnCheckUseGold";
			
			ShopNameInputUI ShopNameInputUI = TownStage.GetInstance().m_ShopNameInputUI;
			ShopNameInputUI.OnShowShopNameInputUI(Req);     
		}
	}

	/// <summary>
	/// Set by ChangeShopNameByTrain and cleared by ConfirmShopNameByTrain, so only the next name
	/// entry after the tutorial opens it is treated as the tutorial one.
	/// </summary>
	public bool m_ChangeShopNameByTrain { get; set; }
	/// <summary>
	/// The tutorial version of renaming. It skips the gold check, and it raises
	/// m_ChangeShopNameByTrain before opening the same input UI, so OnCheckUseGold takes the
	/// tutorial path.
	/// </summary>
	public void ChangeShopNameByTrain()
	{
		string strScope = "TownUI:ChangeShopNameByTrain, ";
		if (m_IsShowLog)
		{
			Debug.Log(strScope);
		}

		if (false == IsCheckSuccess(true))
		{
			return;
		}

		m_ChangeShopNameByTrain = true;

		ShopNameInputUIRequest Req = new ShopNameInputUIRequest();
		Req.Input = m_ShopNameUILabel.text;
		Req.InputCharacterLimit = 16u;
		Req.CallBackGameObject = this.gameObject;
		Req.CallbackFunctionName = "OnCheckUseGold";
		
		ShopNameInputUI ShopNameInputUI = TownStage.GetInstance().m_ShopNameInputUI;
		ShopNameInputUI.OnShowShopNameInputUI(Req);
	}
	
	public void OnClickBraveSearchUIButton()
	{
		string strScope = "TownUI:OnClickBraveSearchUIButton, ";
		if (m_IsShowLog)
		{
			Debug.Log(strScope);
		}
		
		if(false == IsCheckSuccess(true))
		{
			return;
		}
		
		// In offline mode the level limit is skipped and the search stage always opens.
		if(Main.ENABLE_OFFLINE_MODE)
		{
			Main.GetInstance().ChangeStage(BraveSearchStage.GetInstance());
			return;
		}

		// The search stage opens once the level reaches SearchNpcLvLimit. With a limit of 5, Lv 5
		// enters and Lv 4 gets a warning box showing "5".
		if (m_PlayerInfo.Lv >= EntityLibrary.TableManager.GetParameterData().SearchNpcLvLimit)
		{
			Main.GetInstance().ChangeStage(BraveSearchStage.GetInstance());
		}
		else
		{
			Main.GetInstance().ShowStringTableMessageBox("WARNING_NOLV_SEARCH", EntityLibrary.TableManager.GetParameterData().SearchNpcLvLimit.ToString());
			
			if(m_IsShowLog)
			{
				string sLvStr = string.Format("Lv {0} < {1}", m_PlayerInfo.Lv, EntityLibrary.TableManager.GetParameterData().SearchNpcLvLimit);
				Debug.Log(strScope + sLvStr);
			}
		}
	}
	
	public void OnClickBraveOrderUIButton()
	{
		if(false == IsCheckSuccess(true))
		{
			return;
		}
		
		// The NPC currently found by search is ordered as a non-visit, so the full-roster and HP
		// checks in OnShowOrderBraveDialogueUI apply.
		uint BraveID = (uint)m_PlayerInfo.SearchNpc;
		OnShowOrderBraveDialogueUI(BraveID, false);
	}
	
	public void OnClickOptionUIButton()
	{
		string strScope = "TownUI:OnClickOptionUIButton, ";
		if (m_IsShowLog)
		{
			Debug.Log(strScope);
		}
		
		if(false == IsCheckSuccess(true))
		{
			return;
		}
		
		TownStage.GetInstance().m_OptionUI.OnShowOptionUI();
	}
	
	public void OnClickMailUIButton()
	{
		string strScope = "TownUI:OnClickMailUIButton, ";
		if (m_IsShowLog)
		{
			Debug.Log(strScope);
		}
		
		if(false == IsCheckSuccess(true))
		{
			return;
		}
		
		Main.GetInstance().ChangeStage(MailStage.GetInstance());
	}

	public void OnClickMissionUIButton(UIToggle Tog)
	{
		string strScope = "TownUI:OnClickMissionUIButton, ";
		if (m_IsShowLog)
		{
			Debug.Log(strScope);
		}

		if(false == IsCheckSuccess(true))
		{
			return;
		}
				
		// The toggle's new value is passed on: true shows the mission head icons and false hides
		// them.
		HandleClickMissionUIButton(Tog.value);
	}

	/// <summary>
	/// Public so that other code can open or close the mission icons without a toggle. It runs its
	/// own IsCheckSuccess gate.
	/// </summary>
	public void HandleClickMissionUIButton(bool bEnable)
	{
		string strScope = "TownUI:HandleClickMissionUIButton, ";
		if (m_IsShowLog)
		{
			Debug.Log(strScope);
		}

		if(false == IsCheckSuccess(true))
		{
			return;
		}

		
		if(bEnable)
		{
			// Showing also needs the mission UI's m_MissionInfoAPI to be true, so an enable that
			// arrives before that flag is set is ignored, while a disable always hides.
			if (TownStage.GetInstance().m_MissionHeadIconUI.m_MissionInfoAPI == true)
			{
				TownStage.GetInstance().m_MissionHeadIconUI.OnShowMissionHeadIconUI();
			}
		}
		else
		{
			TownStage.GetInstance().m_MissionHeadIconUI.OnHideMissionHeadIconUI();
		}
	}
	
	public void OnClickBraveAdventureUIButton()
	{
		string strScope = "TownUI:OnClickBraveAdventureUIButton, ";
		if (m_IsShowLog)
		{
			Debug.Log(strScope);
		}
		
		if(false == IsCheckSuccess(true))
		{
			return;
		}

		// The adventure stage is not entered directly; it opens from OnAdvBookGetAPISuccess, and
		// only when the server result succeeds.
		OnAdvBookGetAPI();
	}

	/// <summary>
	/// 進入武器架收割
	/// </summary>
	public void OnClickWeaponRackUIButton()
	{
		// Checks for sold-out weapons before entering the collection stage. At most one sold-out
		// rack item is unloaded per click, and that click stays in town, so another click is
		// needed to unload the next one or to enter the stage.
		string strScope = "TownUI:OnClickWeaponRackUIButton, ";
		if (m_IsShowLog)
		{
			Debug.Log(strScope);
		}
		if(false == IsCheckSuccess(true))
		{
			return;
		}

		/// 檢查武器架中是否有武器已賣完,如有則在武器架主動收割
		for(int i = 0; i < m_WeaponRackUI.m_WeaponRackItemUIList.Count; i ++)
		{
			// The loop index runs over the rack UI slots but stops at the length of the client's
			// hang-sell list. With 3 slots and 2 list entries, only indexes 0 and 1 are examined.
			if(i >= GameClient.GetGameClient().HangSellArmList.Count)
			{
				break;
			}
			
			HangSellArm Arm = GameClient.GetGameClient().HangSellArmList[i];
			if(null == Arm)
			{	
				continue;
			}

			// Num of 0 or below counts as sold out. The first match triggers a popup and an unload
			// request, then the method returns before the stage change and tutorial step below.
			if(Arm.Num <= 0)
			{
				UnloadSellWebClientRequest Req = new UnloadSellWebClientRequest(Arm.Id);

				Main.GetInstance().m_PopUpTextFXUI.OnShowPopUpTextUI(StringTranslator.GetText("ARM_COLLECTION_UNLOAD_SELL_2"), 0);
				OnUnloadSellAPI(Req);
				return;
			}
		}	
		// Reached only when no sold-out entry was found; the stage switch comes before the
		// tutorial is enabled with step 191.
		Main.GetInstance().ChangeStage(WeaponCollectionStage.GetInstance());

		TrainManager.Instance.EnableTrain(true, 191);
	}
	
	public void OnClickBuffUIButton()
	{
		string strScope = "TownUI:OnClickBuffUIButton, ";
		if (m_IsShowLog)
		{
			Debug.Log(strScope);
		}
		
		if(false == IsCheckSuccess(true))
		{
			return;
		}
		
		TownStage.GetInstance().m_BuffUI.OnShowBuffUI();
	}
	
	public void OnClickCoinUIButton()
	{
		string strScope = "TownUI:OnClickCoinUIButton, ";
		if (m_IsShowLog)
		{
			Debug.Log(strScope);
		}
		
		if(false == IsCheckSuccess(true))
		{
			return;
		}

		// Both market fields are set before ChangeStage, so the gold screen's coin tab is already
		// chosen when the market stage is entered.
		MarketStage.GetInstance().m_MarketGoldChildUI = MarketGoldUI.EMarketGoldChildUI.EMG_COIN;
		MarketStage.GetInstance().m_MarketChildUI = MarketUI.EMarketChildUI.EMC_GOLD_UI;
		Main.GetInstance().ChangeStage(MarketStage.GetInstance());
	}
	
	public void OnClickGemUIButton()
	{
		string strScope = "TownUI:OnClickGemUIButton, ";
		if (m_IsShowLog)
		{
			Debug.Log(strScope);
		}
		
		if(false == IsCheckSuccess(true))
		{
			return;
		}

		// Same as the coin button but selecting the EMG_GOLD tab; the gem label shows
		// m_PlayerInfo.Gold.
		MarketStage.GetInstance().m_MarketGoldChildUI = MarketGoldUI.EMarketGoldChildUI.EMG_GOLD;
		MarketStage.GetInstance().m_MarketChildUI = MarketUI.EMarketChildUI.EMC_GOLD_UI;
		Main.GetInstance().ChangeStage(MarketStage.GetInstance());
	}
	
	public void OnClickAdventureMapUIButton()
	{
		string strScope = "TownUI:OnClickAdventureMapUIButton, ";
		if (m_IsShowLog)
		{
			Debug.Log(strScope);
		}

		// The "coming soon" box is shown before the gate check, so it appears even when the check
		// below fails.
		Main.GetInstance().ShowStringTableMessageBox("COMING_SOON");

		if(false == IsCheckSuccess(true))
		{
			return;
		}
	}
	
	public void OnClickLobbyUIButton()
	{
		string strScope = "TownUI:OnClickLobbyUIButton, ";
		if (m_IsShowLog)
		{
			Debug.Log(strScope);
		}
		
		if(false == IsCheckSuccess(true))
		{
			return;
		}
		
		// The lobby opens when the player level is at or above OpenLobbyLvLimit; otherwise the
		// limit is shown in a warning box.
		if(m_PlayerInfo.Lv >= EntityLibrary.TableManager.GetParameterData().OpenLobbyLvLimit)
		{
			Main.GetInstance().ChangeStage(LobbyStage.GetInstance());
		}
		else
		{
			Main.GetInstance().ShowStringTableMessageBox("WARNING_NOLV_LOBBY", EntityLibrary.TableManager.GetParameterData().OpenLobbyLvLimit.ToString());
		}
	}
	
	public void OnClickRoyalArenaUIButton()
	{

	    string strScope = "TownUI:OnClickRoyalArenaUIButton, ";
		if (m_IsShowLog)
		{
			Debug.Log(strScope);	
		}
		
		if(false == IsCheckSuccess(true))
		{
			return;
		}

		// Reads the level from GameClient's PlayerInfoData, not from m_PlayerInfo. Levels 1 and 2
		// get the unlock message, and level 3 and above open the arena UI.
		if( GameClient.GetGameClient().PlayerInfoData.Lv < 3 )
		{
			Main.GetInstance().ShowStringTableMessageBox("FORGE_ARENA_UNLOCK");
			return;
		}

		ArenaUISystem.GetInstance().OpenArenaUI();
	}
	
	public void OnClickMarketPlaceUIButton()
	{
		string strScope = "TownUI:OnClickMarketPlaceUIButton, ";
		if (m_IsShowLog)
		{
			Debug.Log(strScope);
		}
		
		if(false == IsCheckSuccess(true))
		{
			return;
		}
		
      	Main.GetInstance().ChangeStage(MarketStage.GetInstance());
	}

	public void OnClickCompanionUIButton()
	{
		string strScope = "TownUI:OnClickCompanionUIButton, ";
		if (m_IsShowLog)
		{
			Debug.Log(strScope);
		}
		
		if(false == IsCheckSuccess(true))
		{
			return;
		}
		
		Main.GetInstance().ChangeStage(SocialStage.GetInstance());
	}
	
	public void OnClickMaterialUpgradeUIButton()
	{
		string strScope = "TownUI:OnClickMaterialUpgradeUIButton:";
		if (m_IsShowLog)
		{
			Debug.Log(strScope);
		}	

		// When the build flag is off, the "coming soon" box shows without running the gate check.
		if (!Main.ENABLE_MATERIAL_ENHANCE)
		{
			Main.GetInstance().ShowStringTableMessageBox("COMING_SOON");
			return;
		}

		if(false == IsCheckSuccess(true))
		{
			return;
		}
		
		TownStage.GetInstance().m_MaterialListUI.OnShowUIAndSelectFirst();
	}

	#endregion

	#region --FB Callback--
	private void SendFacebookFeedResult(FacebookPlugin.EFacebookFeedResult eResult)
	{
		string strScope = "TownUI:SendFacebookFeedResult:";
		
		if(m_IsShowLog)
		{
			Debug.Log(strScope + "eResult=" + eResult);
		}
		
		// 離開取消
		FacebookPlugin.Instance.m_SendFacebookFeedResult -= this.SendFacebookFeedResult;
		
		// The reward-result helper receives every result, including failures, before the success
		// filter below.
		QuamezoHelper.HandleFBFeedRewardResult(eResult);

		
		// Any result other than EFFR_SUCCESS stops here, so no reward request is sent for it.
		if(FacebookPlugin.EFacebookFeedResult.EFFR_SUCCESS != eResult)
		{
			if(m_IsShowLog)
			{
				Debug.Log(strScope + "eResult=" + eResult);
			}
				
			return;		// 不計次數	
		}
		
		// The feed ID is read from the plugin after the post returns, and it is used both for the
		// per-post limit check and as the reward ID sent to the server.
		int nFeedID = FacebookPlugin.Instance.FeedID;
		
		// Once CheckFBPostTimes reports that the limit for this feed ID is used up, the post earns
		// nothing further and no request is made.
		if(false == GameClient.GetGameClient().CheckFBPostTimes(nFeedID))
		{
			if(m_IsShowLog)
			{
				Debug.Log(strScope + "out of times, _nFeedID=" + nFeedID);
			}
			
			return;
		}
		
		OnFBPostRewardAPI(nFeedID);
	}
	
	#endregion
	
	#region --IabPlugin--
	/// <summary>
	/// Returns early when the plugin is disabled or already initialised, so repeated Start calls
	/// from rebuilt town screens initialise the SDK only once.
	/// </summary>
	private void _InitIabPlugin()
	{
		// Google Bill
		if (!OpenIabPlugin.ENABLE_PLUGIN)
		{
			return;
		}
		
		if (OpenIabPlugin.GetInstance().IsInitSDK == true)
		{
			return;
		}
		
		OpenIabPlugin.GetInstance().InitSDK();
	}
	

	#endregion
	
	#region --Debug--
	private void _DebugLine()
	{
	}
	
	/// <summary>
	/// Each call opens one fixed URL chosen by m_nDebugFlag and then advances the flag, cycling
	/// through cases 0 to 4.
	/// </summary>
	private void _DebugSmsMailLine()
	{
		string strScope = "TownUI:_DebugSmsMailLine, ";
		
		switch(m_nDebugFlag)
		{
		case 0:
			Debug.Log(strScope + "yahoo");
			Application.OpenURL(WWW.EscapeURL("https://tw.yahoo.com/"));
			break;
		case 1:
			Debug.Log(strScope + "line2");
			Application.OpenURL(WWW.EscapeURL("http://line.me/R/msg/<CONTENTTYPE>/?<CONTENTKEY>"));
			break;
		case 2:
			Debug.Log(strScope + "line3");
			Application.OpenURL(WWW.EscapeURL("line://msg/<CONTENTTYPE>/<CONTENTKEY>"));
			break;	
		case 3:
			Debug.Log(strScope + "mail");
			Application.OpenURL("mailto:tester@mail.example?subject=Email&body=msgfromUnity");  
			break;
		case 4:
			Debug.Log(strScope + "sms");
			Application.OpenURL("sms:0900000000");
			break;
		}
		
		// The counter wraps from 4 back to 0, so five calls in a row visit every case once.
		m_nDebugFlag++;
		if(m_nDebugFlag > 4)
		{
			m_nDebugFlag = 0;
		}
	}
	
	#endregion

	#region --API Callback--
	// 面對面打造成功
	public void OnFriendForgeSuccess(WebClientRequest Req)
	{
		if(m_IsShowLog)
		{
			Debug.Log("TownUI:OnFriendForgeSuccess");
		}
		
		// m_ShowUI is set back to true before the result is read, so the town UI is restored on
		// both the error path and the success path.
		TownStage.GetInstance().m_ShowUI = true;
		// This is a direct cast, so the callback must only be given a FriendForgeWebClientRequest;
		// any other type throws InvalidCastException.
		FriendForgeWebClientRequest _Req = (FriendForgeWebClientRequest)Req;	
		
		// A server-side failure code shows an error box and stops; experience, coin and dialogue
		// are only used on success.
		if(_Req.m_Result.Result != WebClientRequest.RESULT_SUCCESS)
		{
			// 處理錯誤
			Main.GetInstance().ShowErrorMessageBox(_Req, _Req.m_Result.Result);	
			return;
		}

		// The NPC ID and forge grade come from the request object itself, not from the server
		// result, and they choose the talk line and face shown.
		uint BraveID = (uint)_Req.m_nNpcID;
		EForgeGrade ForgeGrade = _Req.m_ForgeGrade;	

		EHead Head = EHead.EH_SMILE;
		string sMsg = string.Empty;
		BraveSystem.GetInstance().GetBraveTalkByForge(BraveID, ForgeGrade, out Head, out sMsg);		// 依評價取得 布拉夫的對話和表情圖
		
		uint Exp = (uint)_Req.m_Result.Exp;
		uint Coin = (uint)_Req.m_Result.Coin;	
		
		BraveDialogueUIRequest BraveDialogueUIReq = new BraveDialogueUIRequest(BraveID, Head, sMsg);
		BraveDialogueUIReq.Exp = Exp;
		BraveDialogueUIReq.Money = Coin;	
		BraveDialogueUIReq.m_FriendForgeWebClientRequest = _Req;
		// The dialogue request carries the original forge request, so the dialogue UI can show the
		// items from it.
		Main.GetInstance().m_BraveDialogueUI.OnShowBraveDialogueUI(BraveDialogueUIReq);			// 在此函數裡會去顯示物品
		
		// ReFlash
		OnShowTownUI();

		// 支線事件才需要
		NeedMissionAPI();

		// 同伴列表有統計,所以也要通知更新
		// 服務器端是先寫DB才再回來, 所以可安全更新列表
		SocialUI.NeedSocialListAPI();
	}
	
	// 面對面打造失敗, server端 因為有寫DB, 所以可能失敗
	public void OnFriendForgeFail(WebClientRequest Req)
	{
		// A transport-level failure only logs and shows the link-error box. m_ShowUI is not
		// touched here, unlike in OnVerifyOrderFail.
		Debug.LogError("TownUI:OnFriendForgeFail");
		Main.GetInstance().ShowLinkErrorMessageBox();
	}

	// 打造成功
	public void OnVerifyOrderSuccess(WebClientRequest Req)
	{
		if(m_IsShowLog)
		{
			Debug.Log("TownUI:OnVerifyOrderSuccess");
		}
		
		// As in the friend version, m_ShowUI is restored first, so the error branch below also
		// leaves it true.
		TownStage.GetInstance().m_ShowUI = true;
		VerifyOrderWebClientRequest _Req = (VerifyOrderWebClientRequest)Req;	
		
		// A failed server result only shows an error box; no weapon collection switch, dialogue or
		// brave count change happens.
		if(_Req.m_Result.Result != WebClientRequest.RESULT_SUCCESS)
		{
			// 處理錯誤
			Main.GetInstance().ShowErrorMessageBox(_Req, _Req.m_Result.Result);	
			return;
		}

		// 首次打造武器
		if(_Req.m_IsNewWeapon)
		{
			// 切換致武器圖鑑
			WeaponCollectionStage.GetInstance().m_VerifyOrderWebClientRequest = _Req;
			// For a first-time weapon, the request is stored on the collection stage before
			// switching, so that stage can show the new weapon and its dialogue.
			Main.GetInstance().ChangeStage(WeaponCollectionStage.GetInstance());

			// 避開自動檢查, 因為切到圖鑑畫面 因為切到圖鑑畫面 會顯示對話 如果此時沒有用該值  會讓之後的訊息框提示比北堵住 , 其他地方 結束並不會影響訊息對話,因為會播訊息,但是訊息訊息框又會卡住
			// 倉次檢查, 會檢查有對話時不處理
			TownStage.GetInstance().m_ShowUI = false;	
			// Returns before the dialogue, the brave count update and NeedMissionAPI, so on this
			// path no mission sync is queued.
			return;
		}	
		
		uint BraveID = (uint)_Req.m_NpcID;
		EForgeGrade ForgeGrade = _Req.m_ForgeGrade;	

		EHead Head = EHead.EH_SMILE;
		string sMsg = string.Empty;
		BraveSystem.GetInstance().GetBraveTalkByForge(BraveID, ForgeGrade, out Head, out sMsg);		// 依評價取得 布拉夫的對話和表情圖
		
		uint Exp = (uint)_Req.m_Result.Exp;
		uint Coin = (uint)_Req.m_Result.Coin;		
		
		BraveDialogueUIRequest BraveDialogueUIReq = new BraveDialogueUIRequest(BraveID, Head, sMsg);
		BraveDialogueUIReq.Exp = Exp;
		BraveDialogueUIReq.Money = Coin;
		BraveDialogueUIReq.m_VerifyOrderWebClientRequest = _Req;
		Main.GetInstance().m_BraveDialogueUI.OnShowBraveDialogueUI(BraveDialogueUIReq);			// 在此函數裡會去顯示物品
								
		// ReFlash
		ForgeScoreTemplate ForgeScoreTemplate = EntityLibrary.TableManager.GetForgeScoreTemplate((uint)ForgeGrade);
		// The grade's score template decides the count: only AdvFlag equal to 1 adds one brave to
		// NowMyBrave. For example, a grade whose template has AdvFlag 0 leaves the count as it
		// was.
		if(ForgeScoreTemplate.AdvFlag == 1)			// 會冒險
		{		
			m_PlayerInfo.NowMyBrave++;
		}
		
		// The town is redrawn after NowMyBrave is updated, so the adventure button state already
		// uses the new count.
		OnShowTownUI();

		// 支線事件才需要
		NeedMissionAPI();
	}
	
	public void OnVerifyOrderFail(WebClientRequest Req)
	{
		Debug.LogError("TownUI:OnAddSellAPIFail");
		
		Debug.LogError("m_ShowUI:" + TownStage.GetInstance().m_ShowUI);

		// m_ShowUI is restored here as well, because the flag may have been cleared before the
		// order was sent and would otherwise stay false.
		TownStage.GetInstance().m_ShowUI = true;		// 因為前面對話判斷檢查總該回來要再恢復
		Main.GetInstance().ShowLinkErrorMessageBox();
	}
	
	// 冒險URL
	private void OnAdvBookGetAPI()
	{
		if(m_IsShowLog)
		{
			Debug.Log("TownUI:OnAdvBookGetAPI");
		}
		
		// The request is built with no arguments; the stage change waits for its success callback.
		AdvBookGetWebClientRequest Req = new AdvBookGetWebClientRequest();
		Req.TargetGameObject = this.gameObject;
		Req.SuccessCallback = AdvBookGetAPISuccessFunctionName;
		Req.FailCallback = AdvBookGetAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest(Req);
	}
	
	// 冒險URL成功
	public void OnAdvBookGetAPISuccess(WebClientRequest Req)
	{
		if(m_IsShowLog)
		{
			Debug.Log("TownUI:OnAdvBookGetAPISuccess");
		}
		
		AdvBookGetWebClientRequest _Req = (AdvBookGetWebClientRequest)Req;		
		// Only RESULT_SUCCESS enters the adventure stage. Any other code goes to the shared error
		// box with the original request.
		if(_Req.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
		{
		   Main.GetInstance().ChangeStage(BraveAdventureStage.GetInstance());
		}
		else
		{
			// 處理錯誤
			Main.GetInstance().ShowErrorMessageBox(Req, _Req.m_Result.Result);	
		}
	}

	// 冒險URL失敗
	public void OnAdvBookGetAPIFail(WebClientRequest Req)
	{
		Debug.LogError("TownUI:OnAdvBookGetAPIFail");
		Main.GetInstance().ShowLinkErrorMessageBox();
	}
	
	private void OnSetNameAPI(string ShopName)
	{
		if(m_IsShowLog)
		{
			Debug.Log("TownUI:OnSetNameAPI");
		}
		
		// The name is sent as given, together with the constant flag true.
		SetNameWebClientRequest Req = new SetNameWebClientRequest(ShopName, true);
		Req.TargetGameObject = this.gameObject;
		Req.SuccessCallback = SetNameAPISuccessFunctionName;
		Req.FailCallback = SetNameAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest(Req);
	}
	
	public void OnSetNameAPISuccess(WebClientRequest Req)
	{
		if(m_IsShowLog)
		{
			Debug.Log("TownUI:OnSetNameAPISuccess");
		}
		
		SetNameWebClientRequest _Req = (SetNameWebClientRequest)Req;		
		if(_Req.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
		{
			// Refreshes through the TownStage reference instead of through this instance; after a
			// successful rename, that is where the new name is shown.
			TownStage.GetInstance().m_TownUI.OnShowTownUI();
		}	
		else
		{
			// 處理錯誤
			Main.GetInstance().ShowErrorMessageBox(Req, _Req.m_Result.Result);	
		}
	}

	public void OnSetNameAPIFail(WebClientRequest Req)
	{
		Debug.LogError("TownUI:OnSetNameAPIFail");
		Main.GetInstance().ShowLinkErrorMessageBox();
	}

	// 卡片資訊, 包含未開放
	private void OnCardsInfoAPI()
	{
		if(m_IsShowLog)
		{
			Debug.Log("TownUI:OnCardsInfoAPI");
		}

		// The card request turns off its full-screen animation, so it can go out from Update
		// without covering the screen.
		CardsInfoWebClientRequest Req = new CardsInfoWebClientRequest();
		Req.TargetGameObject = this.gameObject;
		Req.SuccessCallback = CardsInfoAPISuccessFunctionName;
		Req.FailCallback = CardsInfoAPIFailFunctionName;
		Req.m_FullScreenAnimat = false;
		GameClient.GetGameClient().HandleRequest(Req);
	}
	
	// 卡片資訊, 包含未開放
	public void OnCardsInfoAPISuccess(WebClientRequest Req)
	{
		if(m_IsShowLog)
		{
			Debug.Log("TownUI:OnCardsInfoAPISuccess");
		}

		CardsInfoWebClientRequest _Req = (CardsInfoWebClientRequest)Req;		
		// Success changes nothing here; only a failed result is acted on, by showing an error box.
		if(_Req.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
		{
		}	
		else
		{
			// 處理錯誤, 因為如果不可連上,該會員帳號有問題,所以顯示錯誤
			Main.GetInstance().ShowErrorMessageBox(Req, _Req.m_Result.Result);	
		}
	}
	
	// 卡片資訊, 包含未開放
	public void OnCardsInfoAPIFail(WebClientRequest Req)
	{
		Debug.LogError("TownUI:OnCardsInfoAPIFail");
		Main.GetInstance().ShowLinkErrorMessageBox();
	}

	// 好友邀請資訊
	private void OnInviteCountInfoAPI()
	{
		if(m_IsShowLog)
		{
			Debug.Log("TownUI:OnInviteCountInfoAPI");
		}

		// Sent once from InitByAwake; its success handler may chain a single reward claim.
		InviteCountInfoWebClientRequest Req = new InviteCountInfoWebClientRequest();
		Req.TargetGameObject = this.gameObject;
		Req.SuccessCallback = InviteCountInfoAPISuccessFunctionName;
		Req.FailCallback = InviteCountInfoAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest(Req);
	}
	
	// 好友邀請資訊回來
	public void OnInviteCountInfoAPISuccess(WebClientRequest Req)
	{
		if(m_IsShowLog)
		{
			Debug.Log("TownUI:OnInviteCountInfoAPISuccess");
		}

		InviteCountInfoWebClientRequest _Req = (InviteCountInfoWebClientRequest)Req;		
		if(_Req.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
		{
			// Reward types from ERT_FRIEND_5 through ERT_FRIEND_50 are checked in enum order and only
			// the first that can be claimed is requested; the next one is only claimed when invite
			// info is fetched again.
			for(int i = (int)InviteFriendUI.ERewardType.ERT_FRIEND_5; i <= (int)InviteFriendUI.ERewardType.ERT_FRIEND_50; i ++)
			{
				if(true == InviteFriendReward.IsCanGetInviteReward((InviteFriendUI.ERewardType)i))
				{
					OnInviteCountRewardAPI(i);
					return;
				}
			}
		}	
		else
		{
			// 處理錯誤, 因為如果不可連上,該會員帳號有問題,所以顯示錯誤
			Main.GetInstance().ShowErrorMessageBox(Req, _Req.m_Result.Result);	
		}
	}
	
	public void OnInviteCountInfoAPIFail(WebClientRequest Req)
	{
		Debug.LogError("TownUI:OnInviteCountInfoAPIFail");
		Main.GetInstance().ShowLinkErrorMessageBox();
	}

	// 好友邀請資訊_領獎
	private void OnInviteCountRewardAPI(int nRewardID)
	{
		if(m_IsShowLog)
		{
			Debug.Log("TownUI:OnInviteCountRewardAPI");
		}
		
		// The reward ID is the integer value of an ERewardType, and it comes back as m_nRewardID
		// for the success handler.
		InviteCountRewardWebClientRequest Req = new InviteCountRewardWebClientRequest(nRewardID);
		Req.TargetGameObject = this.gameObject;
		Req.SuccessCallback = InviteCountRewardAPISuccessFunctionName;
		Req.FailCallback = InviteCountRewardAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest(Req);
	}
	
	// 好友邀請資訊回來_領獎 
	public void OnInviteCountRewardAPISuccess(WebClientRequest Req)
	{
		if(m_IsShowLog)
		{
			Debug.Log("TownUI:OnInviteCountRewardAPISuccess");
		}
		
		InviteCountRewardWebClientRequest _Req = (InviteCountRewardWebClientRequest)Req;		
		if(_Req.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
		{
			// The reward type is rebuilt from the returned ID and given to the reward box,
			// HandleGetReward before OnShowMessageBoxUI, for both the grant and the display.
			GetInviteRewardMsgBoxRequest InviteReq = new GetInviteRewardMsgBoxRequest();
			InviteReq.m_eType = (InviteFriendUI.ERewardType)_Req.m_nRewardID;		
			Main.GetInstance().m_GetInviteRewardMessageBoxUI.HandleGetReward(InviteReq);
			Main.GetInstance().m_GetInviteRewardMessageBoxUI.OnShowMessageBoxUI(InviteReq);
      
		}		
		else
		{
			// 處理錯誤, 因為如果不可連上,該會員帳號有問題,所以顯示錯誤
			Main.GetInstance().ShowErrorMessageBox(Req, _Req.m_Result.Result);	
		}
	}
	
	public void OnInviteCountRewardAPIFail(WebClientRequest Req)
	{
		Debug.LogError("TownUI:OnInviteCountRewardAPIFail");
		Main.GetInstance().ShowLinkErrorMessageBox();
	}
	
	// Post 送給server
	private void OnFBPostRewardAPI(int nRewardID)
	{
		if(m_IsShowLog)
		{
			Debug.Log("TownUI:OnFBPostRewardAPI");
		}

		FBPostRewardWebClientRequest Req = new FBPostRewardWebClientRequest(nRewardID);
		Req.TargetGameObject = this.gameObject;
		Req.SuccessCallback = FBPostRewardAPISuccessFunctionName;
		Req.FailCallback = FBPostRewardAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest(Req);
	}
	
	// Post 送給server成功, 通知拿獎勵 
	public void OnFBPostRewardAPISuccess(WebClientRequest Req)
	{
		if(m_IsShowLog)
		{
			Debug.Log("TownUI:OnFBPostRewardAPISuccess");
		}
		
		FBPostRewardWebClientRequest _Req = (FBPostRewardWebClientRequest)Req;		
		if(_Req.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
		{
			// Uses the fixed ERT_FB_PUSH type and adds the post ID from the request, so the box
			// knows which post was rewarded.
			GetInviteRewardMsgBoxRequest InviteReq = new GetInviteRewardMsgBoxRequest();
			InviteReq.m_eType = InviteFriendUI.ERewardType.ERT_FB_PUSH;		
			InviteReq.m_nPostID = _Req.m_nPostID;		
			Main.GetInstance().m_GetInviteRewardMessageBoxUI.HandleGetReward(InviteReq);
			Main.GetInstance().m_GetInviteRewardMessageBoxUI.OnShowMessageBoxUI(InviteReq);
      
		}		
		else
		{
			// 處理錯誤, 因為如果不可連上,該會員帳號有問題,所以顯示錯誤
			Main.GetInstance().ShowErrorMessageBox(Req, _Req.m_Result.Result);	
		}
	}
	
	public void OnFBPostRewardAPIFail(WebClientRequest Req)
	{
		Debug.LogError("TownUI:OnFBPostRewardAPIFail");
		Main.GetInstance().ShowLinkErrorMessageBox();
	}
	
	//  購買鑽石，儲值
	public void OnPurchasesVerifyAPI(int nItemID, string sVerifyCode, PurchasesVerifyWebClientRequest.EType eVerifyType)
	{		
		string strScope = "TownUI:OnPurchasesVerifyAPI:";
		if(m_IsShowLog)
		{
			Debug.Log(strScope);
		}
		
		if(m_IsShowLog)
		{
			Debug.Log(strScope + "nItemID=" + nItemID);
		}
		
		if(m_IsShowLog)
		{
			Debug.Log(strScope + "sVerifyCode length=" + (null == sVerifyCode ? 0 : sVerifyCode.Length));
		}
		
		if(m_IsShowLog)
		{
			Debug.Log(strScope + "eVerifyType=" + eVerifyType);
		}
		
		// Built with the constant flag false. Like the other calls, its responses go to the
		// handlers named by the purchase-verify constants.
		PurchasesVerifyWebClientRequest Req = new PurchasesVerifyWebClientRequest(nItemID, sVerifyCode, eVerifyType, false);
		Req.TargetGameObject = this.gameObject;
		Req.SuccessCallback = PurchasesVerifyAPISuccessFunctionName;
		Req.FailCallback = PurchasesVerifyAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest(Req);		
	}
	
	public void OnPurchasesVerifyAPISuccess(WebClientRequest Req)
	{		
		string strScope = "TownUI:OnPurchasesVerifyAPISuccess:";
		if(m_IsShowLog)
		{
			Debug.Log(strScope);
		}
		
		PurchasesVerifyWebClientRequest _Req = (PurchasesVerifyWebClientRequest)Req;
		
		if(m_IsShowLog)
		{
			Debug.Log(strScope + "Result=" + _Req.m_Result.Result);
		}
		
		if(m_IsShowLog)
		{
			Debug.Log(strScope + "State=" + _Req.m_Result.State);
		}
		
		// A successful verify needs no extra work here; only a failure code shows an error box,
		// using the logged Result.
		if(_Req.m_Result.Result == WebClientRequest.RESULT_SUCCESS)			// 一定成功
		{	
		}
		else
		{
			// 處理錯誤
			Main.GetInstance().ShowErrorMessageBox(Req, _Req.m_Result.Result);	
		}
	}	
	
	public void OnPurchasesVerifyAPIFail(WebClientRequest Req)
	{		
		string strScope = "TownUI:OnPurchasesVerifyAPIFail:";
		Debug.LogError(strScope);
		Main.GetInstance().ShowLinkErrorMessageBox();
	}

	/// 從武器架卸下
	public void OnUnloadSellAPI(UnloadSellWebClientRequest Request)
	{
		if(m_IsShowLog)
		{
			Debug.Log("TownUI:OnUnloadSellAPI");
		}
		// The caller builds and owns the request, for example with an arm ID; this method only
		// points it at this GameObject and attaches the unload callbacks.
		Request.TargetGameObject = gameObject;						
		Request.SuccessCallback = UnloadSellAPISuccessFunctionName;			
		Request.FailCallback = UnloadSellAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest(Request);
	}

	public void OnUnloadSellAPISuccess(WebClientRequest Req)
	{
		if(m_IsShowLog)
		{
			Debug.Log("TownUI:OnUnloadSellAPISuccess");
		}
		
		UnloadSellWebClientRequest _Req = (UnloadSellWebClientRequest)Req;
		if(_Req.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
		{
		}
		else
		{
			// 處理錯誤
			Main.GetInstance().ShowErrorMessageBox(Req, _Req.m_Result.Result);	
		}
	}	

	public void OnUnloadSellAPIFail(WebClientRequest Req)
	{
		Debug.LogError("TownUI:OnUnloadSellAPIFail");
		Main.GetInstance().ShowLinkErrorMessageBox();
	}

	/// 個人資訊API
	public void OnUserInfoAPI(bool bSaveLog)
	{
		// The flag is stored on the instance, so the next OnUserInfoAPISuccess decides between
		// verifying and saving a debug log. A second call made before the first reply overwrites
		// it.
		m_bSaveVerifyLog = bSaveLog;

		// 個人資訊(不會更改本地資料 只查詢本地資料) API
		UserInfoWebClientRequest req = new UserInfoWebClientRequest();		
		GameClient.GetGameClient().HandleRequest(req);
		req.TargetGameObject = gameObject;						
		req.SuccessCallback = "OnUserInfoAPISuccess";		
	}
	
	/// 個人資訊API成功
	public void OnUserInfoAPISuccess(ClientRequest Req)
	{
		string strScope = "TownUI:OnUserInfoAPISuccess:";
		
		if (m_IsShowLog)
		{
			Debug.Log(strScope);
		}
		
		UserInfoWebClientRequest _Req = (UserInfoWebClientRequest)Req;
		if(_Req.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
		{
			// With the flag off, the server's player info is compared with the client's data and a
			// mismatch is logged as an error. With it on, the data is only saved through the debug
			// log.
			if(!m_bSaveVerifyLog)
			{
				// 檢查完後...
				if(false == GameClient.GetGameClient().VerifyClientData(_Req.m_Result.PlayerInfo))	// 寫在此處 是為了如果 server端還有寫檔在取 才不會被影響
				{
					Debug.LogError("verify error");
				}
			}
			else
			{
				GameClient.GetGameClient().DebugSavePlayerInfoLog(_Req.m_Result.PlayerInfo);
			}							
		}
		else
		{
			// 處理錯誤
			Main.GetInstance().ShowErrorMessageBox(Req, _Req.m_Result.Result);	
		}
	}

	#endregion
	
	#region -- 
	
	// 想認識誰才呼叫
	public void OnShowOrderBraveDialogueUI(uint BraveID, bool Visit)
	{
		// 填值
		BraveOrderUIRequest msg = new BraveOrderUIRequest();
		// A normal order is refused with a popup if the roster is full or the NPC's HP check
		// fails, and in those cases no dialogue opens.
		if(!Visit)
		{
			// 檢查滿包
			if( BraveSystem.GetInstance().CheckMyBraveIsFull() )
			{
				Main.GetInstance().m_PopUpTextFXUI.OnShowPopUpTextUI(StringTranslator.GetText("WARNING_NOBRAVESPACE"), 0);	
				return;
			}

			// 檢查血量
			if(!BraveSystem.GetInstance().CheckHPIsAdequacy(BraveID))
			{
				Main.GetInstance().m_PopUpTextFXUI.OnShowPopUpTextUI(QuamezoHelper.GetErrorStrItemIsNotEnough((uint)EItemID.EIID_HP), 0);	
				return;
			}
			
			// A normal order carries only the NPC ID, while a visit carries the friend UID and
			// friend NPC ID read from the visit prefs.
			msg.SocialVisit = false;
			msg.BraveID = BraveID;
		}
		else
		{			
			msg.SocialVisit = true;
			msg.SocialFriendUID = FriendVisitResultPrefs.GetInstance().SocialFriendUID;
			msg.SocialFriendBraveID = FriendVisitResultPrefs.GetInstance().SocialFriendBraveID;
		}

		EHead Head = EHead.EH_SMILE;
		string sMsg = string.Empty;
		// The order talk line and face are looked up for BraveID in both the visit and non-visit
		// paths.
		BraveSystem.GetInstance().GetBraveTalk(BraveID, EBraveTalkType.EBT_ORDER_TALK, out Head, out sMsg);		// 布拉夫的對話和表情圖		
				
		BraveDialogueUIRequest LeaveExDialogueUIReq = new BraveDialogueUIRequest(BraveID, Head, sMsg);
		// When the dialogue ends, it calls OnShowBraveOrderUI on the order UI prefab and passes
		// along the prepared BraveOrderUIRequest in Msg.
		LeaveExDialogueUIReq.CallBackGameObject = TownStage.GetInstance().m_BraveOrderUIPrefab;
		LeaveExDialogueUIReq.CallbackFunctionName = "OnShowBraveOrderUI";
		LeaveExDialogueUIReq.Msg = msg;
		Main.GetInstance().m_BraveDialogueUI.OnShowBraveDialogueUI(LeaveExDialogueUIReq);		
	}
	
	/// <summary>
	/// EMS_NONE hides the badge. EMS_NEW and EMS_COMPLETE show it with their own sprite and resize
	/// it pixel-perfect. Any other value is logged and leaves the badge unchanged.
	/// </summary>
	public void SetMissionStateUISprite(EMissionState eState)
	{
		switch(eState)
		{
		case EMissionState.EMS_NONE:
			m_MissionStateUISprite.gameObject.SetActive(false);
			break;
		case EMissionState.EMS_NEW:
			m_MissionStateUISprite.gameObject.SetActive(true);
			UIHelper.ChangePicAndMakePixelPerfect(m_MissionStateUISprite, "menu042", true);
			break;
		case EMissionState.EMS_COMPLETE:
			m_MissionStateUISprite.gameObject.SetActive(true);
			UIHelper.ChangePicAndMakePixelPerfect(m_MissionStateUISprite, "menu043", true);
			break;
		default:
			Debug.LogError("out of range, State=" + eState);
			break;
		}
	}
	
	// 設置
	private void ReflashUI()
	{
		string strScope = "TownUI:ReflashUI:";
		if (m_IsShowLog)
		{
			Debug.Log(strScope);
		}
		
		// A full refresh also restarts the ambient sound countdown, so the next bird sound comes
		// 10 seconds after the screen is shown.
		m_SoundTimer = 0;

		// 經驗值
		ReflashExpUI();
		
		// Hp
		ReflashHPUI();
		
		// 裝備
		RefalshEquipmentUI();
		
		ReflashLVAndTownBGUI();
		
		// 好友搜尋
		ReflashBraveSearchIconUI((uint)m_PlayerInfo.SearchNpc);
	
		ReflashAdvUI();

		ReflashCoinAndGemUI();

		RefreshShopName();
	}

	/// 依定時更新頁面
	private void ReflashUIByTimer()
	{
		// The same widget updates as ReflashUI, but without logging or resetting the sound timer,
		// so the once-a-second tick does not keep delaying the ambient sound.
		ReflashExpUI();
		ReflashHPUI();
		RefalshEquipmentUI();
		ReflashLVAndTownBGUI();
		ReflashBraveSearchIconUI((uint)m_PlayerInfo.SearchNpc);
		ReflashAdvUI();
		ReflashCoinAndGemUI();
		RefreshShopName();
	}

	private void RefreshShopName()
	{
		// While DB flag 1 is unset, the label shows the static tutorial name, which is null until
		// ConfirmShopNameByTrain stores one. After the flag is set, the player's ShopName is
		// shown.
		if(false == TrainManager.Instance.GetDBFlag(1))		// 如果是改名教學中 則不會應該改變為DB中值， 要自動給名字用
		{
			m_ShopNameUILabel.text = m_sShopNameByTrain;
		}
		else
		{
			m_ShopNameUILabel.text = m_PlayerInfo.ShopName;
		}
	}

	private void ReflashExpUI()
	{
		// Looks up the level row for the current level; a missing row is logged and leaves the
		// label and slider as they were.
		EntityLibrary.LevelTemplate _LevelTemplate = EntityLibrary.TableManager.GetLevelTemplate((uint)m_PlayerInfo.Lv);

		if(null == _LevelTemplate)
		{
			Debug.LogError("_LevelTemplate is null");
			return;
		}

		// A NeedEXP of zero also returns early, before the division below.
		if(NumberFunction.IsDivZero(_LevelTemplate.NeedEXP))
			return;
		
		m_ExperienceUILabel.text = string.Format("{0}/{1}", m_PlayerInfo.Exp, _LevelTemplate.NeedEXP);
		// The fill is Exp divided by NeedEXP, both as floats. Exp 30 with NeedEXP 120 shows
		// "30/120" and a fill of 0.25.
		m_ExperienceUISlider.value = ((float)m_PlayerInfo.Exp / (float)_LevelTemplate.NeedEXP);
	}
	
	public void ReflashHPUI()
	{
		if(m_IsShowLog)
		{
			Debug.Log("ReflashHPUI");
		}
		
		EntityLibrary.Parameter _Parameter = EntityLibrary.TableManager.GetParameterData();
		// Maximum HP is derived as BaseHP + BaseLvToHP × Lv. With BaseHP 100, BaseLvToHP 10 and Lv
		// 5, the maximum is 150, so Hp 75 shows "75/150" and a fill of 0.5.
		int Hp = _Parameter.BaseHP+ (_Parameter.BaseLvToHP * m_PlayerInfo.Lv);

		// If the computed maximum is zero, the HP label and slider are left unchanged rather than
		// divided by zero.
		if(NumberFunction.IsDivZero(Hp))
			return;
			
		m_HPUILabel.text = string.Format("{0}/{1}", m_PlayerInfo.Hp, Hp);
		m_HPUISlider.value = (float)m_PlayerInfo.Hp / (float)Hp;
	}
	
	private void RefalshEquipmentUI()
	{
		// The building sprite from the template is used twice: on the town renderer and as the
		// shared background UI's default building sprite.
		string sPicBuilding = EntityLibrary.TableManager.GetBuildingTemplate((uint)m_PlayerInfo.NowBuliding).Pic1;
		m_BuildingABUI2DSpriteRenderer.SpriteName = sPicBuilding;
		
		// _BackgroundUI
		Main.GetInstance().m_BackgroundUI.m_BuildingUI2DSprite.DefaultSprite = sPicBuilding;

		string sWeaponRackName = EntityLibrary.TableManager.GetWeaponRackTemplate((uint)m_PlayerInfo.NowWeaponRank).Pic1;
		m_WeaponRackABUI2DSpriteRenderer.SpriteName = sWeaponRackName;
	}
	
	private void ReflashLVAndTownBGUI()
	{
		int nLv = m_PlayerInfo.Lv;
		m_PlayerLevelUILabel.text = nLv.ToString();
		
		// TownBG
		string strTownPicName = QuamezoHelper.GetTownPicName(m_PlayerInfo.Lv);
		m_TownBGABSpriteRenderer.SpriteName = strTownPicName;
	}
	
	private void ReflashBraveSearchIconUI(uint BraveID)
	{
		if(m_IsShowLog)
		{
			Debug.Log("TownUI:ReflashBraveSearchIconUI, BraveID:" + BraveID);
		}
		
		// The ID stored on the player decides visibility: 0 shows the empty background and hides
		// the icon, and any other value shows the icon for the given BraveID.
		if(m_PlayerInfo.SearchNpc == 0)
		{
			m_BraveIconBGUISprite.gameObject.SetActive(true);
			m_BraveIconABAtlasRenderer.gameObject.SetActive(false);
		}
		else
		{
			m_BraveIconBGUISprite.gameObject.SetActive(false);
			m_BraveIconABAtlasRenderer.gameObject.SetActive(true);
			
			string Name = QuamezoHelper.GetIconBraveName(BraveID);
			string AtlasName = Main.GetInstance().m_ABAtlasData.GetAtlasName(Name);

			// The atlas and sprite names are only assigned when either one differs, so the
			// once-a-second refresh does not keep reassigning the same icon.
			if(m_BraveIconABAtlasRenderer.AtlasName != AtlasName || m_BraveIconABAtlasRenderer.SpriteName != Name)
			{
				m_BraveIconABAtlasRenderer.AtlasName = AtlasName;
				m_BraveIconABAtlasRenderer.SpriteName = Name;
			}	
		}
	}
	
	private void ReflashAdvUI()
	{
		// 依當前顯示
		if (BraveAdventureUI.m_bShowBraveByTrain)
		{
			_ShowBraveAdventureFullText(false);
			_SwitchBraveAdventureBtn(true);
		}
		else
		{
			//warning  因為CheckMyBraveIsFull 會有一種情況是 搜尋完一個布拉夫, 要按搜尋2次才會消失, 所以還要有CheckFriBraveIsFull條件判斷
			// 顯示未滿才要有指示
			bool bFriBraveIsFull = BraveSystem.GetInstance().CheckMyBraveIsFull() || BraveSystem.GetInstance().CheckFriBraveIsFull();
			// The full marker shows when either the player's roster or the friend roster is full.
			_ShowBraveAdventureFullText(bFriBraveIsFull);
			
			// 切成好友冒險危式
			bool bForFriendMode = BraveSystem.GetInstance().CheckMyBraveIsEmpty() && BraveSystem.GetInstance().CheckFriBraveIsEmpty();
			// The friend-search sprite is chosen only when both rosters are empty; the tutorial
			// flag above forces that sprite and hides the full marker.
			_SwitchBraveAdventureBtn(bForFriendMode);
		}
	}

	private void ReflashCoinAndGemUI()
	{
		// format 千位分號表示法
		m_CoinUILabel.text = m_PlayerInfo.Coin.ToString("0,0");
		// The "0,0" format adds group separators, so 1234567 is displayed as "1,234,567"; the gem
		// label shows the Gold field.
		m_GemUILabel.text = m_PlayerInfo.Gold.ToString("0,0");

		// debug for 魔卡幣 
		if (m_bDebugShowMyCard)
		{
			m_GemUILabel.text += ",My=" + m_PlayerInfo.Mycard.ToString();
		}
	}
	
	#endregion

	#region --Train--
	private void _HendleTrain()
	{
		string strScope = "TownUI:_HendleTrain:";
		// Tutorial triggers start at level 3; below that, the method does nothing each frame.
		if(GameClient.GetGameClient().PlayerInfoData.Lv < 3)  
		{
			return;
		}
	
		// While a dialogue, reward or mission dialogue is showing, the triggers wait, and they are
		// checked again on later frames.
		if(_CheckBlockTrainUI())
		{
			if(m_IsShowLog)
			{
				Debug.Log(strScope + "block by ui");
			}
			
			return;
		}
	
		if(!TrainManager.Instance.GetDBFlag(7))						// 什麼時候要檢查錢包
		{
			// DB flag 7 is handled before flag 8. Each step is enabled only once per instance and
			// then returns, so the flag 8 step is never started in the same frame as the flag 7
			// step.
			if(m_bExecTrainCard)
			{
				return;
			}		
			m_bExecTrainCard = true;
		
			TrainManager.Instance.EnableTrain(true, 211);		// 教錢包
			return;
		}

		if(!TrainManager.Instance.GetDBFlag(8))
		{
			if(m_bExecTrainCardArena)
			{
				return;
			}		
			m_bExecTrainCardArena = true;
			
			TrainManager.Instance.EnableTrain(true, 221);			// 教訂單
			return;
		}
	}

	private bool _CheckBlockTrainUI()
	{
		if(Main.GetInstance().m_BraveDialogueUI.IsShowUI())
		{
			return true;
		}
		
		if(Main.GetInstance().m_RewardUI.IsShowUI())
		{
			return true;
		}
		
		// The mission dialogue is only checked while the town stage is current, because it belongs
		// to TownStage.
		if(TownStage.IsCurrentStage())
		{
			if(TownStage.GetInstance().m_MissionDialogueUI.IsShowUI())
			{
				return true;
			}
		}

		return false;
	}
	#endregion
	
	#region -- Check --
	public void OnCheckUseGold(string ShopName)
	{
		string strScope = "TownUI:OnCheckUseGold:";
		
		// The tutorial path runs first and takes any name, including an empty one, with no cost
		// prompt.
		if (true == ConfirmShopNameByTrain(ShopName))
		{
			return;
		}

		// An empty name is logged and ignored, so no confirmation box opens.
		if (ShopName == string.Empty)
		{
			Debug.LogError(strScope + "ShopName is empty");
			return;
		}

		MessageBoxYesNoUIRequest MessageBoxYesNoUIReq = new MessageBoxYesNoUIRequest();
	
		MessageBoxYesNoUIReq.YesCallBackGameObject = this.gameObject;
		// Yes is wired by name to OnSetNameAPI, and the entered name travels as YesMsg; the prompt
		// text includes SetNameCost.
		MessageBoxYesNoUIReq.YesCallbackFunctionName = SetNameAPIFunctionName;
		MessageBoxYesNoUIReq.YesMsg = ShopName;
		// 設定訊息內容 , 避免編輯模式會有訊息誤植狀況
		MessageBoxYesNoUIReq.Content = StringTranslator.GetText("SHOP_NAME_SET_NAME", EntityLibrary.TableManager.GetParameterData().SetNameCost.ToString());
		
		Main.GetInstance().m_MessageBoxYesNoUI.OnShowMessageBoxYesNoUI(MessageBoxYesNoUIReq);	
	}
	
	// 設置Town 店名, 教學時
	public static string ShopNameByTrain
	{
		// Gives other code direct read and write access to the static tutorial name that
		// RefreshShopName displays.
		get { return m_sShopNameByTrain; }
		set { m_sShopNameByTrain = value; }
	}
	
	// 教學時.改店名
	private bool ConfirmShopNameByTrain(string ShopName)
	{
		string strScope = "TownUI:ConfirmShopNameByTrain, ";
		// Only applies when ChangeShopNameByTrain raised the flag. The flag is cleared first, so
		// the next name entry takes the normal paid path.
		if(m_ChangeShopNameByTrain)
		{
			if(m_IsShowLog)
			{
				Debug.Log(strScope + "ShopName=" + ShopName);
			}
		
			m_ChangeShopNameByTrain = false;
	
			// The name is stored before the label is set and before the tutorial moves on to step
			// 2; RefreshShopName later reads the stored value.
			m_sShopNameByTrain = ShopName;					// 存起來 , 重要
			m_ShopNameUILabel.text = m_sShopNameByTrain;	// 必定要賦值,排對問題主因
			TrainManager.Instance.EnableTrain(true, 2);
			
			return true;
		}
		
		return false;
	}

	/// 外部呼叫此時要發送API
	public static void NeedGetCardsInfo()
	{
		// Clearing the flag makes the next Update send the card request once; it starts false, so
		// the first frame sends one as well.
		m_bGetCardsInfo = false;
	}

	private void _HendleGetCardsInfo()
	{
		if(true == m_bGetCardsInfo)
		{
			 return;
		}

		// 避免重複
		m_bGetCardsInfo = true;
		
		// The flag is raised before the call, so the request goes out only once until
		// NeedGetCardsInfo clears the flag again.
		OnCardsInfoAPI();
	}

	/// 外部呼叫此時要發送API
	public static void NeedMissionAPI()
	{
		// A later Update sends the mission request and clears this flag again; several calls
		// before that still produce only one request.
		m_bNeedMissionAPI = true;
	}

	private void _HandleMissionInfoAPI()
	{
		// 重要, 這是判斷第一次取代成就API資料,因為要取得ID做進入遊戲判斷		
		if(!m_bSendMissionInfoAPI)
		{
			// 避免重複
			m_bSendMissionInfoAPI = true;
			
			// The first frame of the process always sends the mission request, because the flag is
			// static. The badge is hidden until the mission UI updates it.
			TownStage.GetInstance().m_MissionHeadIconUI.OnMissionInfoAPI();
			
			SetMissionStateUISprite(EMissionState.EMS_NONE);
			
			return;
		}		
	
		// 其他
		if(m_bNeedMissionAPI)
		{
			// A queued request is only handled on frames after the first send. Each handled
			// request hides the badge again while the reply is awaited.
			m_bNeedMissionAPI = false;
			
			TownStage.GetInstance().m_MissionHeadIconUI.OnMissionInfoAPI();
		
			SetMissionStateUISprite(EMissionState.EMS_NONE);
			return;
		}
	}
	#endregion

	#region -- 冒險相關 --
	// 埔滿的文亦
	private void _ShowBraveAdventureFullText(bool bShow)
	{
		// Only toggles the marker's active state; the caller decides whether it is shown.
		m_FullUISprite.gameObject.SetActive(bShow);
	}
	
	// 切換為用來搜尋
	private void _SwitchBraveAdventureBtn(bool bIsEmpty)
	{
		// 布拉夫都空了， 用來搜尋好友布拉夫
		if(bIsEmpty)
		{
			// Sprite "menu011" is used for the empty-roster friend-search mode and "menu012" for
			// normal adventure.
			m_BraveAdventureABUI2DSpriteRenderer.SpriteName = "menu011";
		}
		else
		{
			m_BraveAdventureABUI2DSpriteRenderer.SpriteName = "menu012";
		}
	}
	#endregion

	#region --Virtual Back Key--
	private void _HandleVirtualBackKey()
	{
		string strScope = "TownUI:_HandleVirtualBackKey:";
		// When QuamezoHelper.IsUIAcceptVirtualBackBtn returns true for this UI, a quit
		// confirmation is built; otherwise the frame ends here.
		if(false == QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
		{
			return;
		}
		
		if(m_IsShowLog)
		{
			Debug.Log(strScope + "press");
		}

		/// 放棄遊戲
		SystemMsgBoxRequest rReq		=	new SystemMsgBoxRequest();
		// The box calls back the two private handlers on this GameObject by name. Its title and
		// content come from the loading-time string table.
		rReq.m_CallbackObject			=	this.gameObject;
		rReq.m_YesBtnCallbackFunction	=	VirtualBackMsgboxYesFunctionName;
		rReq.m_NoBtnCallbackFunction	=	VirtualBackMsgboxNoFunctionName;
		rReq.m_sTitle					=	StringTranslatorByLoading.GetText("SYSTEM_LEAVEGAME_TITLE");
		rReq.m_sContent					=	StringTranslatorByLoading.GetText("SYSTEM_LEAVEGAME");
		rReq.m_eButtonType = SystemMsgBox.EButtonType.EBT_OK_CANCEL;
		Main.GetInstance().m_SystemMsgBox.OnShowMsgBoxUI(rReq);

	}

	/// 按是虛擬後退鍵的訊息框, 觸發放棄遊戲
	private void OnClickVirtualBackMsgboxYesBtn()
	{
		string strScope = "TownUI:OnClickVirtualBackMsgboxYesBtn:";
		if(m_IsShowLog)
		{
			Debug.Log(strScope);
		}

		// Confirming the box calls QuamezoPlugin.QuitAndGoBack; cancelling does nothing beyond
		// optional logging, and play continues.
		QuamezoPlugin.QuitAndGoBack();
	}

	/// 按取消虛擬後退鍵的訊息框, 意思是繼續玩
	private void OnClickVirtualBackMsgboxNoBtn()
	{
		string strScope = "TownUI:OnClickVirtualBackMsgboxNoBtn:";
		if(m_IsShowLog)
		{
			Debug.Log(strScope);
		}	
	}	
	#endregion
}
