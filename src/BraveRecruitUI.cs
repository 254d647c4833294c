/*
 * Drives the recruit (card draw) screen. It maps configured draw-template IDs to their buttons,
 * loads per-template purchase records from the server on first show, and sets each button's cost
 * icon and amount. A click resolves the touched button to a template ID, then checks the buy
 * limit, card storage room and summon item stock before sending the draw request. A shortfall
 * either shows a message or offers a jump to a market tab. A successful draw stores the returned
 * cards and reveals them one at a time through ShowGetCardUI and OnGetCardEnd, then refreshes the
 * buttons after the last one.
 */
using UnityEngine;
using System.Collections.Generic;

public class BraveRecruitUI : QuamezoRootUI {
	public const string LOG_SCOPE = "BraveRecruitUI:";

	private const string DrawCardAPIFunctionName = "OnDrawCardAPI";
	/// <summary>
	/// Callbacks are passed as method-name strings along with the target GameObject. These two
	/// constants equal the names of the handler methods below, so renaming a handler means changing
	/// its constant too.
	/// </summary>
	private const string DrawCardAPISuccessFunctionName = "OnDrawCardAPISuccess";
	private const string DrawCardAPIFailFunctionName = "OnDrawCardAPIFail";
	
	private const string DrawInfoAPIFunctionName = "OnDrawInfoAPI";
	/// <summary>
	/// The draw info request pairs its constants with its handlers by name in the same way.
	/// </summary>
	private const string DrawInfoAPISuccessFunctionName = "OnDrawInfoAPISuccess";
	private const string DrawInfoAPIFailFunctionName = "OnDrawInfoAPIFail";

	/// <summary>
	/// Item IDs of the silver and gold summon items. ReflashUI shows the owned count of each, and
	/// ClickDrawCardUIButton compares a template's PayID against them to choose which shortage
	/// reaction to give.
	/// </summary>
	private const uint SilverSummonedItemID = 11;
	private const uint GoldSummonedItemID = 12;

	/// <summary>
	/// True only while the cards from the latest draw are being revealed; ShowGetCardUI reveals
	/// nothing while it is false.
	/// </summary>
	private bool m_IsShowGetCardUI = false;
	/// <summary>
	/// Cards returned by the last successful draw, in reveal order; set back to null once the
	/// reveal finishes.
	/// </summary>
	private List<APIResult.CardsData> m_GetCardsDataList = null;
	/// <summary>
	/// Index of the next card in m_GetCardsDataList to reveal; it reaches the list count once every
	/// card has been shown.
	/// </summary>
	private int m_NowGetCardIndex = 0;
	
	private static bool m_IsShowLog = false;
	
	/// <summary>
	/// Per-template purchase records (ItemId, BuyCount) from the draw info request. It stays null
	/// until that request first succeeds, and OnShowBraveRecruitUI uses that null to decide whether
	/// to fetch or just refresh.
	/// </summary>
	public List<APIResult.PacketInfo> m_PacketInfoList = null;
	public UILabel m_SilverSummonedUILabel = null;
	public UILabel m_GoldSummonedUILabel = null;
	public UIButton m_BaseFreeUIButton = null;
	public UILabel m_BaseFreeUILabel = null;
	public UIButton m_Base01UIButton = null;
	public UISprite m_Base01UISprite = null;
	public UILabel m_Base01UILabel = null;
	public UIButton m_Base02UIButton = null;
	public UISprite m_Base02UISprite = null;
	public UILabel m_Base02UILabel = null;
	public UIButton m_Classic01UIButton = null;
	public UISprite m_Classic01UISprite = null;
	public UILabel m_Classic01UILabel = null;
	public UIButton m_Classic02UIButton = null;
	public UISprite m_Classic02UISprite = null;
	public UILabel m_Classic02UILabel = null;
	public UIButton m_Rayal01UIButton = null;
	public UISprite m_Rayal01UISprite = null;
	public UILabel m_Rayal01UILabel = null;
	
	/// <summary>
	/// Maps template ID to button and is filled in InitByAwake. ClickDrawCardUIButton searches it
	/// in reverse to find which template a touched button stands for.
	/// </summary>
	private Dictionary<uint, UIButton> m_CardDrawIDAndUIButtonMap = new Dictionary<uint, UIButton>();

	// Use this for initialization
	void Start () {
	}

	/**	@球姐招募UI初始 **/
	public override void InitByAwake()
	{
		// Cleared first so a repeat call rebuilds the map instead of hitting Dictionary.Add, which
		// throws on a key already present. The same exception occurs if two parameter entries
		// resolve to the same ID.
		m_CardDrawIDAndUIButtonMap.Clear();
		m_CardDrawIDAndUIButtonMap.Add((uint)EntityLibrary.TableManager.GetParameterData().RecruitFreeBaseButton, m_BaseFreeUIButton);
		m_CardDrawIDAndUIButtonMap.Add((uint)EntityLibrary.TableManager.GetParameterData().RecruitBaseButton01, m_Base01UIButton);
		m_CardDrawIDAndUIButtonMap.Add((uint)EntityLibrary.TableManager.GetParameterData().RecruitBaseButton02, m_Base02UIButton);
		m_CardDrawIDAndUIButtonMap.Add((uint)EntityLibrary.TableManager.GetParameterData().RecruitClassicButton01, m_Classic01UIButton);
		m_CardDrawIDAndUIButtonMap.Add((uint)EntityLibrary.TableManager.GetParameterData().RecruitClassicButton02, m_Classic02UIButton);
		m_CardDrawIDAndUIButtonMap.Add((uint)EntityLibrary.TableManager.GetParameterData().RecruitRayalButton01, m_Rayal01UIButton);
	}
	
	public override bool CheckGameObject()
	{
		string LogStr = LOG_SCOPE + "CheckGameObject:";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		// Any unassigned inspector reference fails the whole check. Unity's bool conversion also
		// counts destroyed objects as missing.
		if (!m_SilverSummonedUILabel || !m_GoldSummonedUILabel ||
			!m_BaseFreeUIButton || !m_BaseFreeUILabel || !m_Base01UIButton || !m_Base01UISprite || !m_Base01UILabel ||
			!m_Base02UIButton || !m_Base02UISprite || !m_Base02UILabel || !m_Classic01UIButton || !m_Classic01UISprite ||
			!m_Classic01UILabel || !m_Classic02UIButton || !m_Classic02UISprite || !m_Classic02UILabel ||
			!m_Rayal01UIButton || !m_Rayal01UISprite || !m_Rayal01UILabel) 
		{
			Debug.LogError(LogStr + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		return true;
	}
	
	public override bool CheckData()
	{
		string LogStr = LOG_SCOPE + "CheckData:";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		// Always passes, because the packet list is loaded only after the screen is shown, in
		// OnShowBraveRecruitUI.
		return true;
	}
	
	public override void DefaultUI()
	{
		string LogStr = LOG_SCOPE + "DefaultUI:";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		if (!CheckGameObject())
		{
			return;
		}
	}
	
	public override void DefaultParameter()
	{
	}

	public void OnShowBraveRecruitUI()
	{
		string LogStr = LOG_SCOPE + "OnShowBraveRecruitUI:";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		if (!gameObject.activeInHierarchy)
		{
			Debug.LogError("gameObject.activeInHierarchy == false");
			return;
		}
		if (!IsCheckSuccess())
		{
			return;
		}
		
		ShowHideUI(true);
		
		// The first show issues the draw info request, and its success handler calls ReflashUI.
		// Later shows reuse the cached list and refresh at once.
		if (m_PacketInfoList == null)
		{
			OnDrawInfoAPI();
		}
		else
		{
			ReflashUI();
		}
	}
	
	public void OnHideBraveRecruitUI()
	{
		string LogStr = LOG_SCOPE + "OnHideBraveRecruitUI:";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		if (!IsCheckSuccess()) 
		{
			return;
		}
		
		ShowHideUI(false);
	}
	
	public void OnClickCloseWindowUIButton()
	{
		string LogStr = LOG_SCOPE + "OnClickCloseWindowUIButton:";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		if (!IsCheckSuccess()) 
		{
			return;
		}
		
		// Hides this screen before changing to the town stage.
		OnHideBraveRecruitUI();
		
		Main.GetInstance().ChangeStage(TownStage.GetInstance());
	}

	/** BaseFree抽卡按鈕 **/
	public void OnClickDrawCardBaseFreeBtn() {
		
		if (!IsCheckSuccess()) 
		{
			return;
		}

		// Passes the free button's own GameObject rather than the current touch, so this path
		// always resolves to the free template's ID.
		ClickDrawCardUIButton(m_BaseFreeUIButton.gameObject);
	}

	/**  @抽卡 **/
	public void OnClickDrawCardUIButton() {
		
		if (!IsCheckSuccess()) 
		{
			return;
		}

		// UICamera.currentTouch.current is the object under the active touch. It must be one of
		// the mapped buttons, or the lookup below leaves the ID at 0.
		ClickDrawCardUIButton(UICamera.currentTouch.current);
	}

		private void ClickDrawCardUIButton(GameObject _TouchObj) {
		
			string LogStr = LOG_SCOPE + "ClickDrawCardUIButton:";
			if (m_IsShowLog) { Debug.Log(LogStr); }
			
		
			if (!_TouchObj)
			{
				Debug.LogError(LogStr + "!_TouchObj");
				return;
			}
			
			// Stays 0 when the touched object is not in the map, and the template lookup for 0
			// then decides whether to continue. The loop has no break, so if one button were
			// mapped under several IDs, the last one enumerated would win.
			int CardDrawTemplateID = 0;
			foreach (KeyValuePair<uint, UIButton> KeyValue in m_CardDrawIDAndUIButtonMap)
			{
				if (_TouchObj == KeyValue.Value.gameObject)
				{
					CardDrawTemplateID = (int)KeyValue.Key;
				}
			}
		
			/** 獲取卡牌數據 **/
			EntityLibrary.CardDrawTemplate _CardDrawTemplate = EntityLibrary.TableManager.GetCardDrawTemplate((uint)CardDrawTemplateID);
			if (_CardDrawTemplate == null) {
				Debug.LogError (LogStr + "_CardDrawTemplate is null, ID=" + CardDrawTemplateID);
				return;
			}

		/** 檢測抽卡次數 **/
		for (int i = 0; i < m_PacketInfoList.Count; i++) {
			// Buy limit: a GetLimit of 0 means unlimited. With GetLimit 5, a BuyCount of 5 is
			// refused with the limit message and a BuyCount of 4 passes. Records are matched by
			// comparing ItemId with the template ID.
			APIResult.PacketInfo  _PacketInfo = m_PacketInfoList[i];
			
			if (_PacketInfo.ItemId == CardDrawTemplateID) {
				if (_PacketInfo.BuyCount >= _CardDrawTemplate.GetLimit && _CardDrawTemplate.GetLimit != 0) {
					Main.GetInstance().ShowStringTableMessageBox("CARD_DRAW_CARD_LIMET");
					return;
				}
			}
		}
		
		
		Debug.Log("CardsDataListCount:" + GameClient.GetGameClient().GetCardsDataListCount() 
			+ ", NowCards:" + GameClient.GetGameClient().PlayerInfoData.NowCards 
			+ ", GetNum:" + _CardDrawTemplate.GetNum
			+ ",CardNum:" + GameClient.GetGameClient().PlayerInfoData.CardNum);
		
		bool IsMoveToGoldMarketUI = false;
		bool IsMoveToExpansionMarketUI = false;
		string _Content = string.Empty;
		
		// Storage room is checked first. With NowCards 48, GetNum 3 and CardNum 50, 48 + 3 = 51 >
		// 50, so the player is offered the expansion market and no item check is made.
		if (GameClient.GetGameClient().PlayerInfoData.NowCards + _CardDrawTemplate.GetNum > GameClient.GetGameClient().PlayerInfoData.CardNum)
		{
			_Content = StringTranslator.GetText("CARD_LOBBYFULL") + "\n" + StringTranslator.GetText("GO_MARKET_BUY", StringTranslator.GetText("SHOP_CARD_ADD"));
			IsMoveToExpansionMarketUI = true;
		}
		else if (CardDrawTemplateID != EntityLibrary.TableManager.GetParameterData().RecruitFreeBaseButton 
				&& GameClient.GetGameClient().FindItemCountByItemID(_CardDrawTemplate.PayID) < _CardDrawTemplate.PayNum) {
			
			// Reached only for non-free templates whose owned count of PayID is below PayNum; the
			// free template never pays.
			Debug.Log("_CardDrawTemplate.ID:" + _CardDrawTemplate.ID + ".PayID:" + _CardDrawTemplate.PayID + ",NowCount:" + GameClient.GetGameClient().FindItemCountByItemID(_CardDrawTemplate.PayID) 
					+ ",PayNum:" + _CardDrawTemplate.PayNum);
			// A silver shortage only shows a message and stops. A gold shortage builds a prompt
			// that offers the gold market.
			if (_CardDrawTemplate.PayID == SilverSummonedItemID) {
				//銀召喚不滿足
				Main.GetInstance().ShowStringTableMessageBox("WARNING_NO_SILVER_SUMMONED");
				return;
			} else if (_CardDrawTemplate.PayID == GoldSummonedItemID) {
				//金召喚不滿足
				_Content = StringTranslator.GetText("WARNING_NO_GOLD_SUMMONED") + "\n" + StringTranslator.GetText("GO_MARKET_BUY", StringTranslator.GetText("ITEM_GOLD_SUMMONED"));
				IsMoveToGoldMarketUI = true;
			}
		}
		
		// At most one prompt is shown. Its Yes button calls back by name into
		// OnShowMarketUIByGoldMarket or OnShowMarketUIByExpansionMarket on this GameObject. The
		// draw request is sent only when neither flag is set.
		if (IsMoveToGoldMarketUI)
		{
			MessageBoxYesNoUIRequest F_MessageBoxYesNoUIRequest = new MessageBoxYesNoUIRequest();
			F_MessageBoxYesNoUIRequest.Content = _Content;
			F_MessageBoxYesNoUIRequest.YesCallBackGameObject = gameObject;
			F_MessageBoxYesNoUIRequest.YesCallbackFunctionName = "OnShowMarketUIByGoldMarket";
			Main.GetInstance().m_MessageBoxYesNoUI.OnShowMessageBoxYesNoUI(F_MessageBoxYesNoUIRequest);
		}
		else if (IsMoveToExpansionMarketUI)
		{
			MessageBoxYesNoUIRequest F_MessageBoxYesNoUIRequest = new MessageBoxYesNoUIRequest();
			F_MessageBoxYesNoUIRequest.Content = _Content;
			F_MessageBoxYesNoUIRequest.YesCallBackGameObject = gameObject;
			F_MessageBoxYesNoUIRequest.YesCallbackFunctionName = "OnShowMarketUIByExpansionMarket";
			Main.GetInstance().m_MessageBoxYesNoUI.OnShowMessageBoxYesNoUI(F_MessageBoxYesNoUIRequest);
		} else {
			OnDrawCardAPI(CardDrawTemplateID);
		}

	}
	
	public void OnShowMarketUIByGoldMarket()
	{
		string LogStr = LOG_SCOPE + "OnShowMarketUIByGoldMarket:";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		if (!IsCheckSuccess()) 
		{
			return;
		}
		
		// The child tab must be set before ChangeStage so the market stage opens on the gold tab.
		MarketStage.GetInstance().m_MarketChildUI = MarketUI.EMarketChildUI.EMC_GOLD_UI;
		Main.GetInstance().ChangeStage(MarketStage.GetInstance());
	}
	
	public void OnShowMarketUIByExpansionMarket()
	{
		string LogStr = LOG_SCOPE + "OnShowMarketUIByExpansionMarket:";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		if (!IsCheckSuccess()) 
		{
			return;
		}
		
		// Same order as above, selecting the expansion tab instead.
		MarketStage.GetInstance().m_MarketChildUI = MarketUI.EMarketChildUI.EMC_EXPANSION_UI;
		Main.GetInstance().ChangeStage(MarketStage.GetInstance());
	}
	
	public void OnGetCardEnd(uint DrawCardID)
	{
		// Advances the reveal by one card; after the last card, ShowGetCardUI resets the reveal
		// state and refreshes the buttons.
		ShowGetCardUI(DrawCardID);
	}
	
	public void OnDrawCardAPI(int CardDrawTemplateID)
	{
		string LogStr = LOG_SCOPE + "OnDrawCardAPI:";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		// The template ID travels inside the request and is read back as m_CardDrawTemplateID in
		// the success handler.
		DrawCardWebClientRequest F_DrawCardWebClientRequest = new DrawCardWebClientRequest(CardDrawTemplateID);
		F_DrawCardWebClientRequest.TargetGameObject = gameObject;
		F_DrawCardWebClientRequest.SuccessCallback = DrawCardAPISuccessFunctionName;
		F_DrawCardWebClientRequest.FailCallback = DrawCardAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest(F_DrawCardWebClientRequest);
	}
	
	public void OnDrawCardAPISuccess(WebClientRequest Req)
	{
		string LogStr = LOG_SCOPE + "OnDrawCardAPISuccess:";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		DrawCardWebClientRequest F_DrawCardWebClientRequest = (DrawCardWebClientRequest)Req;
		// A Result of 1 means success; any other code goes to the error message box along with the
		// request.
		if (F_DrawCardWebClientRequest.m_Result.Result == 1)
		{
			// Resets the reveal state and shows the first card immediately; later OnGetCardEnd
			// calls show the rest. TownUI.NeedGetCardsInfo then flags the area card info for
			// refetching.
			m_GetCardsDataList = GameClient.GetGameClient().ArrayTransFormCardsDataList(F_DrawCardWebClientRequest.m_Result.CardsData);
			m_IsShowGetCardUI = true;
			m_NowGetCardIndex = 0;
			ShowGetCardUI((uint)F_DrawCardWebClientRequest.m_CardDrawTemplateID);
			
			/** 重新抓區域卡牌資訊 **/
			TownUI.NeedGetCardsInfo();
		} else {
			Main.GetInstance().ShowErrorMessageBox(Req, F_DrawCardWebClientRequest.m_Result.Result);
		}
	}
	
	public void OnDrawCardAPIFail(WebClientRequest Req)
	{
		Debug.LogError(LOG_SCOPE + "OnDrawCardAPIFail");
		// Transport failures show the link error box instead of a result code.
		Main.GetInstance().ShowLinkErrorMessageBox();
	}

	public void OnDrawInfoAPI()
	{
		if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "OnDrawCardAPI"); }
		
		DrawInfoWebClientRequest F_DrawInfoWebClientRequest = new DrawInfoWebClientRequest();
		F_DrawInfoWebClientRequest.TargetGameObject = gameObject;
		F_DrawInfoWebClientRequest.SuccessCallback = DrawInfoAPISuccessFunctionName;
		F_DrawInfoWebClientRequest.FailCallback = DrawInfoAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest(F_DrawInfoWebClientRequest);
	}
	
	public void OnDrawInfoAPISuccess(WebClientRequest Req)
	{
		string LogStr = LOG_SCOPE + "OnDrawInfoAPISuccess:";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		DrawInfoWebClientRequest F_DrawInfoWebClientRequest = (DrawInfoWebClientRequest)Req;
		
		if (F_DrawInfoWebClientRequest.m_Result.Result == 1) {
			// Stores the client's packet list as the cache that OnShowBraveRecruitUI checks, then
			// lays out the buttons.
			m_PacketInfoList = GameClient.GetGameClient().PacketInfoList;
			
			ReflashUI();
		} else {
			Main.GetInstance().ShowErrorMessageBox(Req, F_DrawInfoWebClientRequest.m_Result.Result);
		}
	}
	
	public void OnDrawInfoAPIFail(WebClientRequest Req)
	{
		Debug.LogError(LOG_SCOPE + "OnDrawCardAPIFail");
		Main.GetInstance().ShowLinkErrorMessageBox();
	}

	private void ReflashUI() {
		string LogStr = LOG_SCOPE + "ReflashUI:";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		/** 刷新召喚石的數量 **/
		m_SilverSummonedUILabel.text = GameClient.GetGameClient().FindItemCountByItemID(SilverSummonedItemID).ToString();
		// The summon counts are read from the client's item store on every refresh, so they
		// reflect what a draw has spent.
		m_GoldSummonedUILabel.text = GameClient.GetGameClient().FindItemCountByItemID(GoldSummonedItemID).ToString();

		/** 設定按鈕 **/
		for (int i = 0; i < m_PacketInfoList.Count; i++) {
			// Only the free template's record changes the layout. While BuyCount < GetLimit the
			// free button shows in place of Base01; otherwise Base01 takes the slot and gets its
			// cost. With GetLimit 1, BuyCount 0 shows the free button and BuyCount 1 shows Base01.
			// Unlike the click check, a GetLimit of 0 here always shows Base01.
			APIResult.PacketInfo  _PacketInfo = m_PacketInfoList[i];
			if (m_IsShowLog) { Debug.Log(LogStr + "_PacketInfo.ItemId:" + _PacketInfo.ItemId + ", _PacketInfo.BuyCount:" + _PacketInfo.BuyCount); }
			
			EntityLibrary.CardDrawTemplate _CardDrawTemplate = EntityLibrary.TableManager.GetCardDrawTemplate((uint)_PacketInfo.ItemId);
			if (_CardDrawTemplate == null) {
				Debug.LogError (LogStr + "_CardDrawTemplate is null, ID=" + _PacketInfo.ItemId);
				// A missing template ends the whole refresh, so the four buttons set after the
				// loop keep their earlier cost display.
				return;
			}
			
			if ((long)_CardDrawTemplate.ID == EntityLibrary.TableManager.GetParameterData().RecruitFreeBaseButton) {
				if(_PacketInfo.BuyCount < _CardDrawTemplate.GetLimit)
				{
					m_BaseFreeUIButton.gameObject.SetActive(true);
					m_Base01UIButton.gameObject.SetActive(false);
				}
				else
				{
					m_BaseFreeUIButton.gameObject.SetActive(false);
					m_Base01UIButton.gameObject.SetActive(true);
					SetCardDrawUIButton((uint)EntityLibrary.TableManager.GetParameterData().RecruitBaseButton01, m_Base01UISprite, m_Base01UILabel);
				}
			}
		}
		
		// Base01 is configured only inside the loop, when the free draw is used up; these four
		// buttons are set on every refresh.
		SetCardDrawUIButton((uint)EntityLibrary.TableManager.GetParameterData().RecruitBaseButton02, m_Base02UISprite, m_Base02UILabel);
		SetCardDrawUIButton((uint)EntityLibrary.TableManager.GetParameterData().RecruitClassicButton01, m_Classic01UISprite, m_Classic01UILabel);
		SetCardDrawUIButton((uint)EntityLibrary.TableManager.GetParameterData().RecruitClassicButton02, m_Classic02UISprite, m_Classic02UILabel);
		SetCardDrawUIButton((uint)EntityLibrary.TableManager.GetParameterData().RecruitRayalButton01, m_Rayal01UISprite, m_Rayal01UILabel);

	}
	
	private void SetCardDrawUIButton(uint ID, UISprite UISprite, UILabel UILabel)
	{
		string LogStr = LOG_SCOPE + "SetCardDrawUIButton:";
		
		EntityLibrary.CardDrawTemplate _CardDrawTemplate = EntityLibrary.TableManager.GetCardDrawTemplate(ID);
		if (_CardDrawTemplate == null) {
			Debug.LogError (LogStr + "_CardDrawTemplate is null, ID=" + ID);
			return;
		}
		
		// The icon comes from the pay item's sprite name and the label from the pay amount.
		UIHelper.ChangePicAndMakePixelPerfect(UISprite, QuamezoHelper.GetItemSpriteName(_CardDrawTemplate.PayID));
		UILabel.text = QuamezoHelper.GetCountString(_CardDrawTemplate.PayNum);
	}

	private void ShowGetCardUI(uint DrawCardID) {
		string LogStr = LOG_SCOPE + "ShowGetCardUI:";
		if (m_IsShowLog) { Debug.Log(LogStr + ",DrawCardID:" + DrawCardID); }
		
		// Trace for a three-card draw: the success handler shows index 0 and moves to 1.
		// OnGetCardEnd then shows 1, and the next call shows 2. The call after that finds 3 >= 3,
		// clears the list and flag, and refreshes the buttons.
		if (m_NowGetCardIndex >= m_GetCardsDataList.Count) {
			m_GetCardsDataList = null;
			m_IsShowGetCardUI = false;
			m_NowGetCardIndex = 0;
			ReflashUI();
		} else {
			// Nothing is revealed unless a successful draw has set the flag.
			if(m_IsShowGetCardUI) {
				APIResult.CardsData _CardsData = m_GetCardsDataList[m_NowGetCardIndex];
				LobbyStage.GetInstance().m_GetCardUI.OnShowGetCardUI(_CardsData, DrawCardID);
				SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_CARD_GET_CARD);
				// The index is incremented only after the card is shown, so it always points at
				// the next unrevealed card.
				m_NowGetCardIndex++;
			}
		}
	}
}
