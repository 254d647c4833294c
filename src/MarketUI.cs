/*
 * Drives the market's top-level menu and sends the server requests for market purchases.
 * OnShowMarketUI(EMarketChildUI) shows this menu and hides every sub-panel through MarketStage,
 * then opens the requested child the same way its button would. Each request is built with
 * TargetGameObject set to this object and with success and fail handlers given as method-name
 * strings, then handed to GameClient. Success handlers check the result code, then either reopen
 * the relevant panel or pass the code to Main's error box; fail handlers show the link error box.
 * For shop buys and purchase checks the caller supplies the success handler name, which decides
 * whether the gold or the other panel is refreshed.
 */
using UnityEngine;


public class MarketUI : QuamezoRootUI
{
	public const string LOG_SCOPE = "MarketUI:";
	/// <summary>
	/// Selects the child panel that OnShowMarketUI opens; EMC_NONE opens no child, because no case
	/// in that switch matches it.
	/// </summary>
	public enum EMarketChildUI
	{
		EMC_NONE = 0,
		EMC_ACTIVE_UI,
		EMC_FACILITY_UI,
		EMC_EXPANSION_UI,
		EMC_HP_UI,
		EMC_GOLD_UI,
		EMC_MATERIAL_UI,
		EMC_OTHER_UI
	}
	//金流
	//----------------------------------------------------
	//儲值成功查詢
	const string PacketBuyInfoAPIFunctionName = "OnPacketBuyInfoAPI";
	/// <summary>
	/// Handlers are referred to by string, so each constant must equal the name of its method in
	/// this class exactly.
	/// </summary>
	const string PacketBuyInfoAPISuccessFunctionName = "OnPacketBuyInfoAPISuccess";
	const string PacketBuyInfoAPIFailFunctionName = "OnPacketBuyInfoAPIFail";
	
	//回復體力
	const string BuyHPFullFunctionName = "OnBuyHPFullAPI";
	const string BuyHPFullSuccessFunctionName = "OnBuyHPFullAPISuccess";
	const string BuyHPFullFailFunctionName = "OnBuyHPFullAPIFail";

	//購買通用
	const string ShopBuyAPIFunctionName = "OnShopBuyAPI";
	/// <summary>
	/// Public so that callers can choose which panel is refreshed after a buy.
	/// MarketOtherItemTemplate passes a literal equal to the Other constant.
	/// </summary>
	public const string ShopBuyGoldAPISuccessFunctionName = "OnShopBuyGoldAPISuccess";
	public const string ShopBuyOtherAPISuccessFunctionName = "OnShopBuyOtherAPISuccess";
	const string ShopBuyAPIFailFunctionName = "OnShopBuyAPIFail";

	//驗證購買通用
	const string PurchasesVerifyAPIFunctionName = "OnPurchasesVerifyAPI";
	/// <summary>
	/// The same pattern as the shop buy constants, applied to purchase verification: the caller
	/// chooses between the gold and other refresh handlers.
	/// </summary>
	public const string PurchasesVerifyBuyGoldAPISuccessFunctionName = "OnPurchasesVerifyBuyGoldAPISuccess";
	public const string PurchasesVerifyBuyOtherAPISuccessFunctionName = "OnPurchasesVerifyBuyOtherAPISuccess";
	const string PurchasesVerifyAPIFailFunctionName = "OnPurchasesVerifyAPIFail";
	//-----------------------------------------------------

	private static bool m_IsShowLog = false;
	//********************************************************
	
	void Start()
	{
		
	}
	//*****************************************************
	public void OnDestroy()
	{

	}
	//*****************************************************
	void Update()
	{
		_HandleVirtualBackKey();
	}
	//*****************************************************
	public override void InitByAwake ()
	{
		m_IsEnableBackgroundUI = true;
	}
	//*****************************************************
	public override bool CheckGameObject ()
	{
		string LOG_MSG = LOG_SCOPE;
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		// This menu has no widgets of its own to verify, so both checks return true.
		return true;
	}
	//*****************************************************
	public override bool CheckData ()
	{
		string LOG_MSG = LOG_SCOPE;
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		return true;
	}
	//*****************************************************
	public override void DefaultUI ()
	{
		string LOG_MSG = LOG_SCOPE;
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		if(!CheckGameObject())
			return;
		
	}
	//*****************************************************
	public override void DefaultParameter()
	{
		
	}

	//*****************************************************
	private void OnShowMarketUI()
	{
		string LOG_MSG = LOG_SCOPE + "OnShowMarketUI, ";
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		if(!IsCheckSuccess())
			return;

		ShowHideUI (true);
		ReflashUI ();
	}
	//*************************************************
	public void OnShowMarketUI(EMarketChildUI MarketChildUI)
	{
		// The menu is shown and every sub-panel hidden before the switch runs, so HideAllSubUI
		// cannot close the child that the switch then opens.
		OnShowMarketUI ();
		MarketStage.GetInstance().HideAllSubUI();
		switch(MarketChildUI)
		{
		case EMarketChildUI.EMC_ACTIVE_UI:
			OnClickActiveUIButton();
			break;
		case EMarketChildUI.EMC_EXPANSION_UI:
			OnClickExpansionUIButton();
			break;
		case EMarketChildUI.EMC_FACILITY_UI:
			OnClickFacilityUIButton();
			break;
		case EMarketChildUI.EMC_GOLD_UI:
			OnClickGoldUIButton();
			break;
		case EMarketChildUI.EMC_HP_UI:
			OnClickHPUIButton();
			break;
		case EMarketChildUI.EMC_MATERIAL_UI:
			OnClickMaterialUIButton();
			break;
		case EMarketChildUI.EMC_OTHER_UI:
			OnClickOtherUIButton();
			break;
		}
	}
	//*****************************************************
	public void OnHideMarketUI()
	{
		string LOG_MSG = LOG_SCOPE + "OnHideMarketUI, ";
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		ShowHideUI (false);
	}
	//*****************************************************
	public void OnClickCloseUIButton()
	{
		string LOG_MSG = LOG_SCOPE;
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		if(!IsCheckSuccess())
			return;
		
		// Closing switches the whole stage to the town rather than just hiding this menu; the back
		// key goes through the same method.
		Main.GetInstance().ChangeStage(TownStage.GetInstance());

	}
	//*****************************************************
	public void OnClickActiveUIButton()
	{
		string LOG_MSG = LOG_SCOPE + "OnClickActiveUIButton, ";
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		if(!IsCheckSuccess())
			return;
		
		// The active panel needs server data first, so it is opened only from
		// OnPacketBuyInfoAPISuccess, never directly here.
		OnPacketBuyInfoAPI();
	}
	//*****************************************************
	public void OnClickFacilityUIButton()
	{
		string LOG_MSG = LOG_SCOPE + "OnClickFacilityUIButton, ";
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		if(!IsCheckSuccess())
			return;
		
		MarketStage.GetInstance().m_MarketFacilityUI.OnShowMarketFacilityUI();

		// Runs after the panel is shown and passes a fixed ID to TrainManager; the material button
		// uses a different ID.
		TrainManager.Instance.EnableTrain(true, 101);

	}
	//*****************************************************
	public void OnClickExpansionUIButton()
	{
		string LOG_MSG = LOG_SCOPE + "OnClickExpansionUIButton, ";
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		if(!IsCheckSuccess())
			return;
		
		MarketStage.GetInstance().m_MarketExpansionUI.OnShowMarketExpansionUI();

	}
	//*****************************************************
	public void OnClickHPUIButton()
	{
		string LOG_MSG = LOG_SCOPE + "OnClickHPUIButton, ";
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		if(!IsCheckSuccess())
			return;

		// The yes/no box appears only when CheckItemIsEnoughAndShowErrorMsg returns true for
		// HPFullPayNum of the money item; pressing Yes then calls OnBuyHPFullAPI by name.
		if(QuamezoHelper.CheckItemIsEnoughAndShowErrorMsg(
			(uint)QuamezoHelper.ESpecialID.ESID_MONEY, EntityLibrary.TableManager.GetParameterData().HPFullPayNum))
		{
			MessageBoxYesNoUIRequest Msg = new MessageBoxYesNoUIRequest();
			Msg.YesCallBackGameObject = gameObject;
			Msg.YesCallbackFunctionName = BuyHPFullFunctionName;
			Msg.Content = StringTranslator.GetText("SHOP_HP_ADD", 
			            EntityLibrary.TableManager.GetParameterData().HPFullPayNum.ToString());
			Main.GetInstance().m_MessageBoxYesNoUI.OnShowMessageBoxYesNoUI(Msg);
		}
	}
	//*****************************************************
	public void OnClickGoldUIButton()
	{
		string LOG_MSG = LOG_SCOPE + "OnClickGoldUIButton, ";
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		if(!IsCheckSuccess())
			return;
		
		MarketStage.GetInstance().m_MarketGoldUI.OnShowMarketGoldUI();
		
	}
	//*****************************************************
	public void OnClickMaterialUIButton()
	{
		string LOG_MSG = LOG_SCOPE + "OnClickMaterialUIButton, ";
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		if(!IsCheckSuccess())
			return;
		
		MarketStage.GetInstance().m_MarketMaterialUI.OnShowMarketMaterialUI();

		TrainManager.Instance.EnableTrain(true, 102);
	}
	//*****************************************************
	public void OnClickOtherUIButton()
	{
		string LOG_MSG = LOG_SCOPE + "OnClickOtherUIButton, ";
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		if(!IsCheckSuccess())
			return;
		
		MarketStage.GetInstance().m_MarketOtherUI.OnShowMarketOtherUI();

	}
	//*******************************************
	void _HandleVirtualBackKey()
	{
		string LOG_MSG = LOG_SCOPE + "_HandleVirtualBackKey:";
		if(!QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
			return;

		if(m_IsShowLog)
			Debug.Log(LOG_MSG + "press");
		OnClickCloseUIButton();
	}
	//*************************************************************
	public void OnPacketBuyInfoAPI()
	{
		if(m_IsShowLog)
			Debug.Log("MarketUI:OnPacketBuyInfoAPI");
		PacketBuyInfoWebClientRequest Req = new PacketBuyInfoWebClientRequest();
		Req.TargetGameObject = gameObject;
		Req.SuccessCallback = PacketBuyInfoAPISuccessFunctionName;
		Req.FailCallback = PacketBuyInfoAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest(Req);
	}
	
	//***************************************************
	public void OnPacketBuyInfoAPISuccess(WebClientRequest Req)
	{
		if(m_IsShowLog)
			Debug.Log("MarketUI:OnPacketBuyInfoAPISuccess");
		PacketBuyInfoWebClientRequest TempReq = (PacketBuyInfoWebClientRequest)Req;
		// Reaching this handler only means a reply came back; a result code other than
		// RESULT_SUCCESS is passed with the request to Main's error box.
		if(TempReq.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
		{
			// The server result is wrapped in a request object and handed to the active panel,
			// which shows that data.
			MarketActiveUIRequest MarketActiveUIReq = new MarketActiveUIRequest(TempReq.m_Result);
			MarketStage.GetInstance().m_MarketActiveUI.OnShowMarketActiveUI(MarketActiveUIReq);
		}else
		{
			Main.GetInstance().ShowErrorMessageBox(Req, TempReq.m_Result.Result);
		}
	}
	//***************************************************
	public void OnPacketBuyInfoAPIFail(WebClientRequest Req)
	{
		Debug.LogError("MarketUI:OnPacketBuyInfoAPIFail");
		// Used when the request itself fails rather than when the server rejects it, so only the
		// generic link error is shown.
		Main.GetInstance().ShowLinkErrorMessageBox();
	}
	
	//體力全滿
	//*************************************************
	public void OnBuyHPFullAPI()
	{
		if(m_IsShowLog)
			Debug.Log("MarketUI:OnBuyHPFullAPI");
		BuyHPFullWebClientRequest Req = new BuyHPFullWebClientRequest();
		Req.TargetGameObject = gameObject;
		Req.SuccessCallback = BuyHPFullSuccessFunctionName;
		Req.FailCallback = BuyHPFullFailFunctionName;
		GameClient.GetGameClient().HandleRequest(Req);
	}
	//***************************************************
	public void OnBuyHPFullAPISuccess(WebClientRequest Req)
	{
		if(m_IsShowLog)
			Debug.Log("MarketUI:OnBuyHPFullAPISuccess");
		
		BuyHPFullWebClientRequest TempReq = (BuyHPFullWebClientRequest)Req;
		// A success result triggers nothing else here; any other code goes to the error box.
		if(TempReq.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
		{
		}else
		{
			Main.GetInstance().ShowErrorMessageBox(Req, TempReq.m_Result.Result);
		}
	}
	//***************************************************
	public void OnBuyHPFullAPIFail(WebClientRequest Req)
	{
		Debug.LogError("MarketUI:OnBuyHPFullAPIFail");
		Main.GetInstance().ShowLinkErrorMessageBox();
	}

	//通用購買API
	//**************************************
	public void OnShopBuyAPI(uint PlayShopID, string SuccessCallback)
	{
		if (m_IsShowLog)
			Debug.Log ("MarketUI:OnShopBuyAPI");
		// Sends only the shop row ID. The caller's success handler name picks the panel to reopen,
		// while all failures share ShopBuyAPIFailFunctionName.
		ShopBuyWebClientRequest Req = new ShopBuyWebClientRequest (PlayShopID);
		Req.TargetGameObject = gameObject;
		Req.SuccessCallback = SuccessCallback;
		Req.FailCallback = ShopBuyAPIFailFunctionName;
		GameClient.GetGameClient ().HandleRequest (Req);
	}
	//***************************************************
	public void OnShopBuyGoldAPISuccess(WebClientRequest Req)
	{
		if(m_IsShowLog)
			Debug.Log("MarketUI:OnShopBuyGoldAPISuccess");
		
		ShopBuyWebClientRequest TempReq = (ShopBuyWebClientRequest)Req;
		if(TempReq.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
		{
			// Reopening the gold panel redraws it after the purchase.
			MarketStage.GetInstance().m_MarketGoldUI.OnShowMarketGoldUI();
		}else
		{
			Main.GetInstance().ShowErrorMessageBox(Req, TempReq.m_Result.Result);
		}
	}
	//***************************************************
	public void OnShopBuyOtherAPISuccess(WebClientRequest Req)
	{
		if(m_IsShowLog)
			Debug.Log("MarketUI:OnShopBuyOtherAPISuccess");
		
		ShopBuyWebClientRequest TempReq = (ShopBuyWebClientRequest)Req;
		if(TempReq.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
		{
			// Reopening rebuilds the other panel's grids and replays its tab, so the held count
			// shows the bought items.
			MarketStage.GetInstance().m_MarketOtherUI.OnShowMarketOtherUI();
		}else
		{
			Main.GetInstance().ShowErrorMessageBox(Req, TempReq.m_Result.Result);
		}
	}
	//***************************************************
	public void OnShopBuyAPIFail(WebClientRequest Req)
	{
		Debug.LogError("MarketUI:OnShopBuyAPIFail");
		Main.GetInstance().ShowLinkErrorMessageBox();
	}

	//驗證購買憑證通用
	//*************************************
	public void OnPurchasesVerifyAPI(int nItemID, string sVerifyCode, PurchasesVerifyWebClientRequest.EType eVerifyType, string SuccessCallback)
	{
		string LOG_MSG = LOG_SCOPE + "OnPurchasesVerifyAPI:";
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		// Built from the item ID, verify code and type; as in OnShopBuyAPI, the caller names the
		// success handler and failures share a single handler.
		PurchasesVerifyWebClientRequest Req = new PurchasesVerifyWebClientRequest(
			nItemID, sVerifyCode, eVerifyType, true);
		Req.TargetGameObject = gameObject;
		Req.SuccessCallback = SuccessCallback;
		Req.FailCallback = PurchasesVerifyAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest(Req);
	}
	//************************************************
	public void OnPurchasesVerifyBuyGoldAPISuccess(WebClientRequest Req)
	{
		string LOG_MSG = LOG_SCOPE + "OnPurchasesVerifyBuyGoldAPISuccess:";
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		PurchasesVerifyWebClientRequest TempReq = (PurchasesVerifyWebClientRequest)Req;
		if(TempReq.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
		{
			// On success, the gold panel is reopened to show the verified purchase.
			MarketStage.GetInstance().m_MarketGoldUI.OnShowMarketGoldUI();
		}else
		{
			Main.GetInstance().ShowErrorMessageBox(Req, TempReq.m_Result.Result);
		}
	}
	//************************************************
	public void OnPurchasesVerifyBuyOtherAPISuccess(WebClientRequest Req)
	{
		string LOG_MSG = LOG_SCOPE + "OnPurchasesVerifyBuyOtherAPISuccess:";
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		PurchasesVerifyWebClientRequest TempReq = (PurchasesVerifyWebClientRequest)Req;
		if(TempReq.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
		{
			// On success, the other panel is reopened so its grids and held count reflect the
			// verified purchase.
			MarketStage.GetInstance().m_MarketOtherUI.OnShowMarketOtherUI();
		}else
		{
			Main.GetInstance().ShowErrorMessageBox(Req, TempReq.m_Result.Result);
		}
	}
	//***************************************************
	public void OnPurchasesVerifyAPIFail(WebClientRequest Req)
	{
		string LOG_MSG = LOG_SCOPE + "OnPurchasesVerifyAPIFail:";
		Debug.LogError(LOG_MSG);
		Main.GetInstance().ShowLinkErrorMessageBox();
	}
	//********************************************
	private void ReflashUI()
	{
		// Called on every show; it only logs, because the menu has nothing of its own to redraw.
		string LOG_MSG = LOG_SCOPE;
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
	}
	//=============================================================
}
