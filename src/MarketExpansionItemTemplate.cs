/*
 * Shows one capacity expansion offer (card, friend or race type) in the market and buys it.
 * OnShowMarketExpansionItemTemplateUI takes the expansion type. ReflashUI reads that type's
 * display row, adds its step to the player's current value, and looks up the price row for the
 * result; SetData copies that row's ID and price into fields. OnClickUIButton confirms the price,
 * and OnMarketExpansionAPI sends the request matching the stored type. The success handler reads
 * the result by that same type and, on success, re-shows the expansion UI.
 */
using UnityEngine;
using System;
using Peldevio;
using EntityLibrary;

public class MarketExpansionItemTemplate : QuamezoItemUI
{
	public const string LOG_SCOPE = "MarketExpansionItemTemplate:";
	private const string MarketExpansionAPIFunctionName = "OnMarketExpansionAPI";
	private const string MarketExpansionAPISuccessFunctionName = "OnMarketExpansionAPISuccess";
	private const string MarketExpansionAPIFailFunctionName = "OnMarketExpansionAPIFail";
	
	/// <summary>
	/// Filled only by SetData from the price row for the player's next level. They stay 0 until a
	/// lookup succeeds, and a zero m_PayItemID leaves the price widgets untouched.
	/// </summary>
	private UInt32 m_ItemID = 0;
	private UInt32 m_PayItemID = 0;
	private UInt32 m_PayItemCount = 0;
	/// <summary>
	/// Chooses which request OnMarketExpansionAPI sends and which reply type the success handler
	/// casts to, so it must not change while a request is in flight.
	/// </summary>
	private EExpansionShopType m_EExpansionShopType = EExpansionShopType.EEST_RACE_ADD; // EEST_RACE_ADD is default
	
	public UILabel m_NameUILabel;
	public UISprite m_IconUISprite;
	public UILabel m_CountUILabel;
	public UILabel m_PriceUILabel;
	public UISprite m_PriceIconUISprite;
	/// <summary>
	/// Fixed scale applied to the price icon after its picture is changed.
	/// </summary>
	private Vector3 m_PayIconScale = new Vector3(0.6f, 0.6f, 0.6f);
	
	private static bool m_IsShowLog = false;
	
	private void Start()
	{
	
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
		
		if(m_NameUILabel == null || m_IconUISprite == null || m_CountUILabel == null || m_PriceUILabel == null ||
			m_PriceIconUISprite == null)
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
		
		// No data fields are required; the type is validated in
		// OnShowMarketExpansionItemTemplateUI instead.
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
	
	public void OnShowMarketExpansionItemTemplateUI(EExpansionShopType Msg)
	{
		string strMessage = "MarketExpansionItemTemplate:OnShowMarketExpansionItemTemplateUI, ";
		if(m_IsShowLog)
		{
			Debug.Log(strMessage);
		}
		
		// Only the three expansion types are accepted; any other value is logged and leaves the
		// stored type and the display as they were.
		if(Msg != EExpansionShopType.EEST_CARD_ADD && Msg != EExpansionShopType.EEST_FRIEND_ADD && Msg != EExpansionShopType.EEST_RACE_ADD)
		{
			Debug.LogError(strMessage + "m_EExpansionShopType is out of range");
			return;
		}
		
		m_EExpansionShopType = Msg;
		if(!IsCheckSuccess())
		{
			return;
		}
		
		ReflashUI(Msg);
	}
	
	public void OnClickUIButton()
	{
		string strMessage = "MarketExpansionItemTemplate:OnClickUIButton, ";
		if(m_IsShowLog)
		{
			Debug.Log(strMessage);
		}
		
		
		if(!IsCheckSuccess())
		{
			return;
		}
		
		if(m_PayItemID == 16) // 進入金流
		{
			Debug.LogError("進入金流");
		}
		else // STEP: 商品
		{
			// The helper shows its own message when the player lacks m_PayItemCount of the pay
			// item. Otherwise the dialog's Yes calls OnMarketExpansionAPI by name on this
			// GameObject, so that string must match the method name.
			if(QuamezoHelper.CheckItemIsEnoughAndShowErrorMsg(m_PayItemID, (int)m_PayItemCount) == true)
			{
				MessageBoxYesNoUIRequest pMessageBoxYesNoUIRequest = new MessageBoxYesNoUIRequest();
				pMessageBoxYesNoUIRequest.YesCallBackGameObject = gameObject;
				pMessageBoxYesNoUIRequest.YesCallbackFunctionName = MarketExpansionAPIFunctionName;
				pMessageBoxYesNoUIRequest.YesSound = QuamezoHelper.ESoundType.EST_BTN_GET_GOLE;
				pMessageBoxYesNoUIRequest.Content = StringTranslator.GetText("SHOP_BUY", m_PayItemCount.ToString(), TableManager.GetItemTemplate(m_PayItemID).Name);

				Main.GetInstance().m_MessageBoxYesNoUI.OnShowMessageBoxYesNoUI(pMessageBoxYesNoUIRequest);
			}
		}
	}
	
	public void OnMarketExpansionAPI()
	{
		if(m_IsShowLog)
		{
			Debug.Log("MarketExpansionItemTemplate:OnMarketExpansionAPI");
		}
		
		WebClientRequest pShopTemplateWebClientRequest = null;
		// The request class follows the stored expansion type, and each request carries the level
		// ID set by SetData.
		switch(m_EExpansionShopType)
		{
		case EExpansionShopType.EEST_CARD_ADD:
			pShopTemplateWebClientRequest = new BuyCardNumWebClientRequest(m_ItemID);
			break;
		case EExpansionShopType.EEST_FRIEND_ADD:
			pShopTemplateWebClientRequest = new BuyFriendNumWebClientRequest(m_ItemID);
			break;
		case EExpansionShopType.EEST_RACE_ADD:
			pShopTemplateWebClientRequest = new BuyCardRaceCountWebClientRequest(m_ItemID);
			break;
		default:
			Debug.LogError("out of range");
			return;
		}
		pShopTemplateWebClientRequest.TargetGameObject = gameObject;
		pShopTemplateWebClientRequest.SuccessCallback = MarketExpansionAPISuccessFunctionName;
		pShopTemplateWebClientRequest.FailCallback = MarketExpansionAPIFailFunctionName;
		
		GameClient.GetGameClient().HandleRequest(pShopTemplateWebClientRequest);
	}
	
	public void OnMarketExpansionAPISuccess(WebClientRequest Req)
	{
		if(m_IsShowLog)
		{
			Debug.Log("MarketExpansionItemTemplate:OnMarketExpansionAPISuccess");
		}
		
		int pResult = 0;
		// The reply is cast according to the current stored type, which must still match the
		// request that was sent; a mismatch throws InvalidCastException at the cast.
		switch(m_EExpansionShopType)
		{
		case EExpansionShopType.EEST_CARD_ADD:
			BuyCardNumWebClientRequest pBuyCardNumWebClientRequest = (BuyCardNumWebClientRequest)Req;
			pResult = pBuyCardNumWebClientRequest.m_Result.Result;
			break;
		case EExpansionShopType.EEST_FRIEND_ADD:
			BuyFriendNumWebClientRequest pBuyFriendNumWebClientRequest = (BuyFriendNumWebClientRequest)Req;
			pResult = pBuyFriendNumWebClientRequest.m_Result.Result;
			break;
		case EExpansionShopType.EEST_RACE_ADD:
			BuyCardRaceCountWebClientRequest pBuyCardRaceCountWebClientRequest = (BuyCardRaceCountWebClientRequest)Req;
			pResult = pBuyCardRaceCountWebClientRequest.m_Result.Result;
			break;
		default:
			Debug.LogError("out of range");
			return;
		}
		
		// Result 1 is success and re-shows the expansion UI; any other code is turned into an
		// error string and shown in a message box.
		if(pResult == 1)
		{
			MarketStage.GetInstance().m_MarketExpansionUI.OnShowMarketExpansionUI();
		}
		else
		{
			MessageBoxUIRequest pMessageBoxUIRequest = new MessageBoxUIRequest();
			pMessageBoxUIRequest.Content = QuamezoHelper.GetErrorString(pResult);
			Main.GetInstance().m_MessageBoxUI.OnShowMessageBoxUI(pMessageBoxUIRequest);
		}
	}
	
	public void OnMarketExpansionAPIFail(WebClientRequest Req)
	{
		Debug.LogError(LOG_SCOPE + "OnMarketExpansionAPIFail");
		Main.GetInstance().ShowLinkErrorMessageBox();
	}
	
	private void ReflashUI(EExpansionShopType eType)
	{
		string strMessage = "MarketExpansionItemTemplate:ReflashUI:";
		if(m_IsShowLog)
		{
			Debug.Log(strMessage);
		}
		
		// The first switch loads the type's display row, keyed by the enum value cast to UInt32,
		// and fills the name, icon and step count. A missing row logs and returns before any price
		// is set.
		ExpansionItem _ExpendTable = null;
		switch(eType)
		{
		case EExpansionShopType.EEST_RACE_ADD:
		case EExpansionShopType.EEST_CARD_ADD:
		case EExpansionShopType.EEST_FRIEND_ADD:
			_ExpendTable = TableManager.GetExpansionItem((UInt32)eType);
			if(_ExpendTable == null)
			{
				Debug.LogError(strMessage + "!_ExpendTable, Type=" + eType);
				return;
			}
			
			m_NameUILabel.text = StringTranslator.GetText(_ExpendTable.Name);
			UIHelper.ChangePicAndMakePixelPerfect(m_IconUISprite, _ExpendTable.Pic);	
			m_CountUILabel.text = QuamezoHelper.GetCountString(_ExpendTable.Count);
			break;
		}
		
		switch(eType)
		{
		case EExpansionShopType.EEST_CARD_ADD:
			// Next value is the current CardNum plus the step, e.g. 100 + 10 = 110. The price row
			// is looked up at 110; if there is no row, the whole entry is hidden and no price is
			// stored.
			UInt32 pNextCardCountTmp = (UInt32)m_PlayerInfo.CardNum + _ExpendTable.Count;
			CardNumAddTemplate _AddCard = TableManager.GetCardNumAddTemplate(pNextCardCountTmp);// 玩家牌匣ADD表資料
			if (_AddCard == null)
			{
				if(m_IsShowLog)
				{
					Debug.Log (strMessage + "!_AddTable, NextCount=" + pNextCardCountTmp);
				}
				gameObject.SetActive(false);
				return;
			}
			
			SetData (_AddCard);
			break;
		case EExpansionShopType.EEST_FRIEND_ADD:
			
			// Same rule with FriendNum: current value plus the step selects the price row, and a
			// missing row hides the entry.
			UInt32 FriendNum = (UInt32)m_PlayerInfo.FriendNum + _ExpendTable.Count;
			FriendNumAddTemplate _AddFriend = TableManager.GetFriendNumAddTemplate(FriendNum);
			if (_AddFriend == null) {
				if(m_IsShowLog)
				{
					Debug.Log (strMessage + "!_AddTable, NextCount=" + FriendNum);
				}
				gameObject.SetActive (false);
				return;
			}
			
			SetData (_AddFriend);
			break;
		case EExpansionShopType.EEST_RACE_ADD:
			
			// BuyCardRace plus the step selects the race price row the same way.
			UInt32 CardRaceCount = (UInt32)m_PlayerInfo.BuyCardRace + _ExpendTable.Count;
			CardRaceAddTimesTemplate _AddCardRace = TableManager.GetCardRaceAddTimesTemplate(CardRaceCount);
			if (_AddCardRace == null) {
				if(m_IsShowLog)
				{
					Debug.Log (strMessage + "!_AddTable, NextCount=" + CardRaceCount);
				}
				gameObject.SetActive(false);
				return;
			}
			
			SetData (_AddCardRace);
			break;
		default:
			Debug.LogError(strMessage + "out of range, Type=" + eType);
			gameObject.SetActive(false);
			break;
		}
		
		// The price widgets are filled only once a pay item is known. The scale is set after the
		// picture change, so the fixed size is the one that remains.
		if(m_PayItemID != 0)
		{
			ItemTemplate pPayItemTemplate = TableManager.GetItemTemplate(m_PayItemID);
			UIHelper.ChangePicAndMakePixelPerfect(m_PriceIconUISprite, pPayItemTemplate.Pic);
			m_PriceIconUISprite.transform.localScale = m_PayIconScale;
			m_PriceUILabel.text = m_PayItemCount.ToString();
		}
	}
	
	/// <summary>
	/// The three SetData overloads copy the same three columns from their table rows; only the row
	/// type differs.
	/// </summary>
	void SetData(CardNumAddTemplate AddTable)
	{
		m_ItemID = AddTable.ID;
		m_PayItemID = AddTable.PayID;
		m_PayItemCount = AddTable.PayNum;
	}
	
	void SetData(FriendNumAddTemplate AddTable)
	{
		m_ItemID = AddTable.ID;
		m_PayItemID = AddTable.PayID;
		m_PayItemCount = AddTable.PayNum;
	}
	
	void SetData(CardRaceAddTimesTemplate AddTable)
	{
		m_ItemID = AddTable.ID;
		m_PayItemID = AddTable.PayID;
		m_PayItemCount = AddTable.PayNum;
	}
}
