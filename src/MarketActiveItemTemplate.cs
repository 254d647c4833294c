/*
 * Shows one buyable packet in the market's active list and runs its purchase.
 * OnShowMarketActiveItemTemplateUI stores the packet's table row and the server's buy-count info.
 * ReflashUI then fills the labels, the price icon and up to six child item slots. OnClickUIButton
 * first refuses a purchase that would push held cards over capacity and offers the expansion
 * screen instead. Otherwise it either starts a store purchase through OpenIabPlugin, whose
 * callback ReceivePurchaseResult sends the token to the verify API, or asks for confirmation and
 * calls the packet buy API. On result 1, both server paths refresh the market's buy info and flag
 * the town to reload cards and missions.
 */
using UnityEngine;
using Peldevio;
using EntityLibrary;

public class MarketActiveItemTemplate : QuamezoItemUI
{
	public const string LOG_SCOPE = "MarketActiveItemTemplate:";
	private const string PacketBuyAPIFunctionName = "OnPacketBuyAPI";
	private const string PacketBuyAPISuccessFunctionName = "OnPacketBuyAPISuccess";
	private const string PacketBuyAPIFailFunctionName = "OnPacketBuyAPIFail";
	// 進入金流會透過這支 API 來做串接
	private const string PurchasesVerifyAPIFunctionName = "OnPurchasesVerifyAPI";
	private const string PurchasesVerifyAPISuccessFunctionName = "OnPurchasesVerifyAPISuccess";
	private const string PurchasesVerifyAPIFailFunctionName = "OnPurchasesVerifyAPIFail";
	
	/// <summary>
	/// Packet table row and server buy info for this entry. Both are set only by
	/// OnShowMarketActiveItemTemplateUI, and CheckData reports failure while either is null.
	/// </summary>
	private PacketShopTemplate m_PacketShopTemplate = null;
	private APIResult.PacketInfo m_PacketInfo = null;
	
	/// <summary>
	/// Scene references assigned in the editor; CheckGameObject reports failure if any of the seven
	/// is null.
	/// </summary>
	public UILabel m_TitleUILabel;
	public UILabel m_TimeUILabel;
	public UILabel m_ContentUILabel;
	public UILabel m_PriceUILabel;
	public UISprite m_PriceIconUISprite;
	public UIGrid m_MarketActiveItemItemUIGrid;
	/// <summary>
	/// Prefab that ReflashItemUI clones once per packet item slot, under the grid above.
	/// </summary>
	public MarketActiveItemItemTemplate m_MarketActiveItemItemTemplate;
	
	/// <summary>
	/// Static, so it is shared by every instance; when true, the methods log their scope on entry.
	/// </summary>
	private static bool m_IsShowLog = false;
	
	private void Start()
	{

	}
	
	public void OnDestroy()
	{
		// Drops the store callback that OnClickUIButton registers before each store purchase, so
		// the plugin singleton no longer holds a delegate to this destroyed component.
		OpenIabPlugin.GetInstance().m_SendPurchaseResult = null;
	}
	
	public override void InitByAwake()
	{
		
	}
	
	public override bool CheckGameObject()
	{
		string strMessage = LOG_SCOPE;
		if(m_IsShowLog)
		{
			Debug.Log(strMessage);
		}
		
		if(m_TitleUILabel == null || m_TimeUILabel == null || m_ContentUILabel == null || m_PriceUILabel == null ||
			m_PriceIconUISprite == null || m_MarketActiveItemItemUIGrid == null || m_MarketActiveItemItemTemplate == null)
		{
			Debug.LogError(strMessage + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		
		return true;
	}
	
	public override bool CheckData()
	{
		string strMessage = LOG_SCOPE;
		if(m_IsShowLog)
		{
			Debug.Log(strMessage);
		}
		
		if(m_PacketShopTemplate == null || m_PacketInfo == null)
		{
			Debug.LogError(strMessage + "Data == null");
			return false;
		}
		
		return true;
	}
	
	public override void DefaultUI()
	{
		string strMessage = LOG_SCOPE;
		if(m_IsShowLog)
		{
			Debug.Log(strMessage);
		}
		
		if(!CheckGameObject())
		{
			return;
		}
	}
	
	public override void DefaultParameter()
	{
		
	}
	
	/// <summary>
	/// Called by MarketActiveUI.AddItemUI right after cloning. The data is stored before
	/// IsCheckSuccess runs, and ReflashUI draws only if that check passes.
	/// </summary>
	public void OnShowMarketActiveItemTemplateUI(PacketShopTemplate F_PacketShopTemplate, APIResult.PacketInfo F_PacketInfo)
	{
		string strMessage = LOG_SCOPE;
		if(m_IsShowLog)
		{
			Debug.Log(strMessage);
		}
		
		m_PacketInfo = F_PacketInfo;
		m_PacketShopTemplate = F_PacketShopTemplate;
		
		if(!IsCheckSuccess())
		{
			return;
		}
		
		ReflashUI();
	}
	
	public void OnClickUIButton()
	{
		string strMessage = "MarketActiveItemTemplate:OnClickUIButton:";
		if(m_IsShowLog)
		{
			Debug.Log(strMessage);
		}
		
		if(!IsCheckSuccess())
		{
			return;
		}
		
		// 如果要買的封包所有物品有卡片.是否會導致卡片數量超過
		uint  pCardsTmp = 0;
		// Sums the quantities of the six reward slots whose item ID is 5001, 5002 or 5003; slots
		// with other IDs add nothing. For example, slot 1 = 5001 ×10 and slot 4 = 5003 ×5 give
		// pCardsTmp = 15.
		if( m_PacketShopTemplate.GetItem1 == 5001 || m_PacketShopTemplate.GetItem1 == 5002 || m_PacketShopTemplate.GetItem1 == 5003 ){
			pCardsTmp += m_PacketShopTemplate.GetNum1;}
		if( m_PacketShopTemplate.GetItem2 == 5001 || m_PacketShopTemplate.GetItem2 == 5002 || m_PacketShopTemplate.GetItem2 == 5003 ){
			pCardsTmp += m_PacketShopTemplate.GetNum2;}
		if( m_PacketShopTemplate.GetItem3 == 5001 || m_PacketShopTemplate.GetItem3 == 5002 || m_PacketShopTemplate.GetItem3 == 5003 ){
			pCardsTmp += m_PacketShopTemplate.GetNum3;}
		if( m_PacketShopTemplate.GetItem4 == 5001 || m_PacketShopTemplate.GetItem4 == 5002 || m_PacketShopTemplate.GetItem4 == 5003 ){
			pCardsTmp += m_PacketShopTemplate.GetNum4;}
		if( m_PacketShopTemplate.GetItem5 == 5001 || m_PacketShopTemplate.GetItem5 == 5002 || m_PacketShopTemplate.GetItem5 == 5003 ){
			pCardsTmp += m_PacketShopTemplate.GetNum5;}
		if( m_PacketShopTemplate.GetItem6 == 5001 || m_PacketShopTemplate.GetItem6 == 5002 || m_PacketShopTemplate.GetItem6 == 5003 ){
			pCardsTmp += m_PacketShopTemplate.GetNum6;}
		
		// 卡片數量會超過最大持有 通知玩家可購買牌匣
		if( GameClient.GetGameClient().PlayerInfoData.NowCards + pCardsTmp > GameClient.GetGameClient().PlayerInfoData.CardNum )
		{
			// Reached when held cards plus the packet's cards exceed capacity, e.g. NowCards 95 +
			// 15 = 110 > CardNum 100; a total equal to CardNum still passes. No purchase starts,
			// and the Yes button leads to the expansion screen.
			string log = StringTranslator.GetText( "CARD_LOBBYFULL" ) + "\n" + StringTranslator.GetText( "GO_MARKET_BUY", StringTranslator.GetText( "SHOP_CARD_ADD" ) );
			
			MessageBoxYesNoUIRequest pMessageBoxYesNoUIRequest = new MessageBoxYesNoUIRequest();
			pMessageBoxYesNoUIRequest.Content = log;
			pMessageBoxYesNoUIRequest.YesCallBackGameObject = gameObject;
			// Callback names are resolved as strings on this GameObject, so this text must match
			// the public method name exactly.
			pMessageBoxYesNoUIRequest.YesCallbackFunctionName = "OnShowMarketUI";
			
			Main.GetInstance().m_MessageBoxYesNoUI.OnShowMessageBoxYesNoUI(pMessageBoxYesNoUIRequest);
			
			return;
		}
		
		// PayID 16 takes the app-store branch; any other PayID is treated as an in-game item
		// price.
		if(m_PacketShopTemplate.PayID == 16) // 進入金流
		{
			Debug.LogWarning("進入金流");
			
			Debug.LogWarning("串接 google/ios store");
			
			// The store SKU comes from a table keyed by the packet ID; with no row, the click only
			// logs and returns.
			Game_play_skuitem pSkuitem = TableManager.GetGame_play_skuitem(m_PacketShopTemplate.ID);
			if(pSkuitem == null)
			{
				Debug.Log(strMessage + "_sku is null");
				return;
			}
			
			// The packet ID is parked on the plugin singleton and the callback is registered
			// before PurchaseProduct, because ReceivePurchaseResult reads the ID back from the
			// plugin, not from this object's fields.
			OpenIabPlugin.GetInstance().WeaponShopItemID = (int)m_PacketShopTemplate.ID;
			OpenIabPlugin.GetInstance().m_SendPurchaseResult = new OpenIabPlugin.SendPurchaseResult(ReceivePurchaseResult);
			OpenIabPlugin.GetInstance().PurchaseProduct(pSkuitem.SkuID, "");
		}
		else // STEP: 商品
		{
			// The helper shows its own error and returns false when the player holds less than
			// PayNum of the PayID item. Otherwise a confirm dialog states the price, and Yes calls
			// OnShopBuyYesCallback by name.
			if(QuamezoHelper.CheckItemIsEnoughAndShowErrorMsg(m_PacketShopTemplate.PayID, (int)m_PacketShopTemplate.PayNum) == true)
			{
				MessageBoxYesNoUIRequest pMessageBoxYesNoUIRequest = new MessageBoxYesNoUIRequest();
				pMessageBoxYesNoUIRequest.YesCallBackGameObject = gameObject;
				pMessageBoxYesNoUIRequest.YesCallbackFunctionName = "OnShopBuyYesCallback";
				pMessageBoxYesNoUIRequest.YesSound = QuamezoHelper.ESoundType.EST_BTN_GET_GOLE;
				pMessageBoxYesNoUIRequest.Content = StringTranslator.GetText("SHOP_BUY", m_PacketShopTemplate.PayNum.ToString(), TableManager.GetItemTemplate(m_PacketShopTemplate.PayID).Name);
				
				Main.GetInstance().m_MessageBoxYesNoUI.OnShowMessageBoxYesNoUI(pMessageBoxYesNoUIRequest);
			}
		}
	}
	
	/// <summary>
	/// Store callback registered in OnClickUIButton. It unregisters itself, has the plugin consume
	/// the previous purchase, and takes the parked item ID, resetting it to 0. It then sends that
	/// ID with the Google token to the verify API.
	/// </summary>
	void ReceivePurchaseResult(OpenIabPlugin.EPurchaseResult eResult, string sGoogleToken, string sAppleReceipt)
	{
		string strMessage = "MarketActiveItemTemplate:ReceivePurchaseResult:";
		if(m_IsShowLog)
		{
			Debug.Log(strMessage);
		}
		
		OpenIabPlugin.GetInstance().m_SendPurchaseResult = null;
		OpenIabPlugin.GetInstance().ConsumePrevPurchaseItem();
		
		int nWeaponShopItemID = OpenIabPlugin.GetInstance().WeaponShopItemID;
		OpenIabPlugin.GetInstance().WeaponShopItemID = 0;
		OnPurchasesVerifyAPI
			(
				nWeaponShopItemID,
				sGoogleToken, 
				PurchasesVerifyWebClientRequest.EType.EGoogle
			);
	}
	
	/// <summary>
	/// Target of the confirm dialog's Yes button, found by its name string.
	/// </summary>
	private void OnShopBuyYesCallback()
	{
		OnPacketBuyAPI();
	}
	
	/// <summary>
	/// Yes target of the card-capacity dialog: it selects the expansion child screen on the market
	/// stage, then switches to that stage.
	/// </summary>
	public void OnShowMarketUI()
	{
		string strMessage = LOG_SCOPE;
		if(m_IsShowLog)
		{
			Debug.Log(strMessage);
		}
		
		if(!IsCheckSuccess())
		{
			return;
		}
		MarketStage.GetInstance().m_MarketChildUI = MarketUI.EMarketChildUI.EMC_EXPANSION_UI;
		
		Main.GetInstance().ChangeStage(MarketStage.GetInstance());
	}
	
	/// <summary>
	/// Sends the in-game-currency buy request for this packet ID. The reply comes back by name to
	/// OnPacketBuyAPISuccess or OnPacketBuyAPIFail on this GameObject.
	/// </summary>
	public void OnPacketBuyAPI()
	{
		string strMessage = LOG_SCOPE;
		if(m_IsShowLog)
		{
			Debug.Log(strMessage);
		}
		
		PacketBuyWebClientRequest pPacketBuyWebClientRequest = new PacketBuyWebClientRequest((int)m_PacketShopTemplate.ID);
		pPacketBuyWebClientRequest.TargetGameObject = gameObject;
		pPacketBuyWebClientRequest.SuccessCallback = PacketBuyAPISuccessFunctionName;
		pPacketBuyWebClientRequest.FailCallback = PacketBuyAPIFailFunctionName;
		
		GameClient.GetGameClient().HandleRequest(pPacketBuyWebClientRequest);
	}
	
	public void OnPacketBuyAPISuccess(WebClientRequest Req)
	{
		if(m_IsShowLog)
		{
			Debug.Log("MarketActiveItemTemplate:OnPacketBuyAPISuccess");
		}
		
		PacketBuyWebClientRequest pPacketBuyWebClientRequest = (PacketBuyWebClientRequest)Req;
		// Result 1 is success: the market reloads packet buy info, a confirmation box shows, and
		// the town is flagged to reload cards and missions. Any other code goes to the shared
		// error box.
		if(pPacketBuyWebClientRequest.m_Result.Result == 1)
		{
			MarketStage.GetInstance().m_MarketUI.OnPacketBuyInfoAPI();
			
			MessageBoxUIRequest pMessageBoxUIRequest = new MessageBoxUIRequest();
			pMessageBoxUIRequest.Content = StringTranslator.GetText("SP_BUYPACKET");
			Main.GetInstance().m_MessageBoxUI.OnShowMessageBoxUI(pMessageBoxUIRequest);

			TownUI.NeedGetCardsInfo();
			TownUI.NeedMissionAPI();
		}
		else
		{			
			Main.GetInstance().ShowErrorMessageBox(Req, pPacketBuyWebClientRequest.m_Result.Result);
		}
		
	}
	
	/// <summary>
	/// Fail path of the request: it only logs and shows the shared link-error box, with no local
	/// state to undo.
	/// </summary>
	public void OnPacketBuyAPIFail(WebClientRequest Req)
	{
		Debug.LogError("MarketActiveItemTemplate:OnPacketBuyAPIFail");
		Main.GetInstance().ShowLinkErrorMessageBox();
	}
	
	/// <summary>
	/// Sends the packet ID and the store token to the verify API; the reply arrives by name at the
	/// success or fail handler below.
	/// </summary>
	void OnPurchasesVerifyAPI(int nItemID, string sVerifyCode, PurchasesVerifyWebClientRequest.EType eVerifyType)
	{
		string strMessage = "MarketActiveItemTemplate:OnPurchasesVerifyAPI:";
		if(m_IsShowLog)
		{
			Debug.Log(strMessage);
		}
		
		PurchasesVerifyWebClientRequest pPurchasesVerifyWebClientRequest = new PurchasesVerifyWebClientRequest(nItemID, sVerifyCode, eVerifyType, false);
		pPurchasesVerifyWebClientRequest.TargetGameObject = gameObject;
		pPurchasesVerifyWebClientRequest.SuccessCallback = PurchasesVerifyAPISuccessFunctionName;
		pPurchasesVerifyWebClientRequest.FailCallback = PurchasesVerifyAPIFailFunctionName;
		
		GameClient.GetGameClient().HandleRequest(pPurchasesVerifyWebClientRequest);
	}
	
	public void OnPurchasesVerifyAPISuccess(WebClientRequest Req)
	{
		string strMessage = "MarketActiveItemTemplate:OnPurchasesVerifyAPI:";
		if(m_IsShowLog)
		{
			Debug.Log(strMessage);
		}
		
		PurchasesVerifyWebClientRequest pPurchasesVerifyWebClientRequest = (PurchasesVerifyWebClientRequest)Req;
		// Same outcome handling as the packet buy reply: result 1 refreshes market buy info,
		// confirms and flags town reloads, and other codes go to the error box.
		if(pPurchasesVerifyWebClientRequest.m_Result.Result == 1)
		{
			MarketStage.GetInstance().m_MarketUI.OnPacketBuyInfoAPI();
			
			MessageBoxUIRequest pMessageBoxUIRequest = new MessageBoxUIRequest();
			pMessageBoxUIRequest.Content = StringTranslator.GetText("SP_BUYPACKET");
			Main.GetInstance().m_MessageBoxUI.OnShowMessageBoxUI(pMessageBoxUIRequest);

			TownUI.NeedGetCardsInfo();
			TownUI.NeedMissionAPI();
		}
		else
		{			
			Main.GetInstance().ShowErrorMessageBox(Req, pPurchasesVerifyWebClientRequest.m_Result.Result);
		}
	}
	
	public void OnPurchasesVerifyAPIFail(WebClientRequest Req)
	{
		string strMessage = "MarketActiveItemTemplate:OnPurchasesVerifyAPI:";
		Debug.LogError(strMessage);
		Main.GetInstance().ShowLinkErrorMessageBox();
	}
	
	/// <summary>
	/// Fills the title, sale time, daily count text (buy count and daily limit, e.g. "2" and "3")
	/// and price, then the pay icon and the six item slots.
	/// </summary>
	private void ReflashUI()
	{
		string strMessage = LOG_SCOPE;
		if(m_IsShowLog)
		{
			Debug.Log(strMessage);
		}
		
		m_TitleUILabel.text = m_PacketShopTemplate.Name;
		m_TimeUILabel.text = m_PacketShopTemplate.SellTime;
		m_ContentUILabel.text = StringTranslator.GetText("SHOP_COUNT_DAILY", m_PacketInfo.BuyCount.ToString(), m_PacketShopTemplate.DailyBuy.ToString());
		
		m_PriceUILabel.text = QuamezoHelper.GetCountString(m_PacketShopTemplate.PayNum);
		
		// ReflashPay
		if(m_PacketShopTemplate.PayID == 0)
		{
			// A PayID of 0 has no item row to draw an icon from, so only an error naming this
			// object is logged and the icon is left as it was.
			Debug.LogError("PayID == 0, " + gameObject.name);
		}
		else
		{
			UIHelper.ChangePicAndMakePixelPerfect( m_PriceIconUISprite, TableManager.GetItemTemplate(m_PacketShopTemplate.PayID).Pic, true );
		}
		
		// ReflashItemUI
		ReflashItemUI(1,m_PacketShopTemplate.BonusFlag1,m_PacketShopTemplate.GetItem1,m_PacketShopTemplate.GetNum1);
		ReflashItemUI(2,m_PacketShopTemplate.BonusFlag2,m_PacketShopTemplate.GetItem2,m_PacketShopTemplate.GetNum2);
		ReflashItemUI(3,m_PacketShopTemplate.BonusFlag3,m_PacketShopTemplate.GetItem3,m_PacketShopTemplate.GetNum3);
		ReflashItemUI(4,m_PacketShopTemplate.BonusFlag4,m_PacketShopTemplate.GetItem4,m_PacketShopTemplate.GetNum4);
		ReflashItemUI(5,m_PacketShopTemplate.BonusFlag5,m_PacketShopTemplate.GetItem5,m_PacketShopTemplate.GetNum5);
		ReflashItemUI(6,m_PacketShopTemplate.BonusFlag6,m_PacketShopTemplate.GetItem6,m_PacketShopTemplate.GetNum6);
		
		// Runs once, after all slot children above have been added.
		m_MarketActiveItemItemUIGrid.Reposition();
	}
	
	/// <summary>
	/// Clones the item prefab under the grid for one slot. It names the clone by slot number
	/// zero-padded to three digits (slot 4 becomes "004") and hands it the bonus state, icon and
	/// count.
	/// </summary>
	private void ReflashItemUI(uint Sort, uint BonusFlag, uint ItemID, uint Count)
	{
		// ItemID == 0 => BonusFlag == 0, ItemID != 0 => BonusFlag == 0, 1
		// BonusFlag: 0=不是綁定 1=可能是綁定，也可能是非綁定
		bool IsBonusItem = false;
		if( bool.TryParse(BonusFlag.ToString(),out IsBonusItem) == true)
		{
			Debug.LogError(IsBonusItem);
			return;
		}
		
		GameObject pGameObject = NGUITools.AddChild(m_MarketActiveItemItemUIGrid.gameObject, m_MarketActiveItemItemTemplate.gameObject);
		pGameObject.name = Sort.ToString("D3");
		
		MarketActiveItemItemTemplate pScriptTemplate = pGameObject.GetComponent<MarketActiveItemItemTemplate>();
		
		string Pic = string.Empty;
		// An ItemID of 0 skips the table lookup, so the child gets an empty picture name along
		// with the count.
		if(ItemID != 0)
		{
			Pic = TableManager.GetItemTemplate(ItemID).Pic;
		}
		pScriptTemplate.OnShowMarketActiveItemItemTemplateUI(IsBonusItem, Pic, Count);
	}
}
