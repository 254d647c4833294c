/*
 * Displays one purchasable shop entry built from a ShopTemplate row and starts its purchase.
 * MarketOtherUI clones this component once per row and calls OnShowMarketOtherItemTemplateUI,
 * which stores the row and, if IsCheckSuccess passes, fills the icon, count, price and discount
 * widgets. A click checks the payment item and opens a yes/no box. Pressing Yes invokes SendBuyAPI
 * on this GameObject by name, and SendBuyAPI asks MarketUI to send the buy request with
 * OnShopBuyOtherAPISuccess as the success handler.
 */
using UnityEngine;
using EntityLibrary;

public class MarketOtherItemTemplate : QuamezoItemUI
{
	public const string LOG_SCOPE = "MarketOtherItemTemplate:";

	/// <summary>
	/// Row shown by this entry, set by OnShowMarketOtherItemTemplateUI; CheckData reports failure
	/// while it is still null.
	/// </summary>
	private ShopTemplate m_ShopTemplate;

	public UILabel m_DisCountUILabel;
	public UISprite m_IconUISprite;
	public UILabel m_CountUILabel;
	public UILabel m_PriceUILabel;
	public UISprite m_PriceIconUISprite;

	/// <summary>
	/// Fixed scales that ReflashUI assigns right after each sprite change, replacing whatever scale
	/// the pixel-perfect helper left: 1.1 for the product icon, 0.6 for the currency icon.
	/// </summary>
	private Vector3 m_IconScale = new Vector3(1.1f,1.1f,1.1f);
	private Vector3 m_PayIconScale = new Vector3(0.6f,0.6f,0.6f);
	
	private static bool m_IsShowLog = false;
	//********************************************************
	void Start()
	{
		
	}
	//*****************************************************
	public override void InitByAwake ()
	{
		
	}
	//*****************************************************
	public override bool CheckGameObject ()
	{
		string LOG_MSG = LOG_SCOPE;
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		// All five widgets must be assigned on the prefab, since ReflashUI writes to every one of
		// them without its own null checks.
		if(m_DisCountUILabel == null || m_IconUISprite == null || m_CountUILabel== null 
			|| m_PriceUILabel == null || m_PriceIconUISprite == null)
		{
			Debug.LogError(LOG_MSG + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		
		return true;
	}
	//*****************************************************
	public override bool CheckData ()
	{
		string LOG_MSG = LOG_SCOPE;
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		if(m_ShopTemplate == null)
		{
			Debug.LogError(LOG_MSG + "Data == null");
			return false;
		}
		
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
	//****************************************************
	public void OnShowMarketOtherItemTemplateUI(ShopTemplate Msg)
	{
		string LOG_MSG = LOG_SCOPE + "OnShowMarketOtherItemTemplateUI, ";
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);

		// Stored before IsCheckSuccess runs, so any data check it makes sees the new row rather
		// than the previous one.
		m_ShopTemplate = Msg;
		if(!IsCheckSuccess())
			return;

		ReflashUI();
		
	}
	//*****************************************************
	public void OnClickUIButton()
	{
		string LOG_MSG = LOG_SCOPE + "OnClickUIButton, ";
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		if(!IsCheckSuccess())
			return;

		Debug.LogWarning("OnClickUIButton");

		//決定錢
		if (m_ShopTemplate.PayID == 16u) {
			Debug.LogError("進入金流");
		} else if(QuamezoHelper.CheckItemIsEnoughAndShowErrorMsg(m_ShopTemplate.PayID, (int)m_ShopTemplate.PayNum))
		{
			MessageBoxYesNoUIRequest Msg = new MessageBoxYesNoUIRequest();
			Msg.YesCallBackGameObject = gameObject;
			// Called by name on this GameObject when Yes is pressed, so SendBuyAPI must keep
			// exactly this name.
			Msg.YesCallbackFunctionName = "SendBuyAPI";
			Msg.YesSound = QuamezoHelper.ESoundType.EST_BTN_GET_GOLE;
			Msg.Content = StringTranslator.GetText("SHOP_BUY", m_ShopTemplate.PayNum.ToString(), 
				TableManager.GetItemTemplate(m_ShopTemplate.PayID).Name);
			Main.GetInstance().m_MessageBoxYesNoUI.OnShowMessageBoxYesNoUI(Msg);
		}
	}
	//***************************************************
	public void SendBuyAPI()
	{
		// Only the row ID goes to the server; the handler name makes MarketUI reopen the
		// other-items panel after a successful buy.
		MarketStage.GetInstance().m_MarketUI.
			OnShopBuyAPI(m_ShopTemplate.ID, "OnShopBuyOtherAPISuccess");
	}
	//*********************************************
	private void ReflashUI()
	{
		string LOG_MSG = LOG_SCOPE;
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);

		UIHelper.ChangePicAndMakePixelPerfect(m_IconUISprite,
		                                      TableManager.GetItemTemplate(m_ShopTemplate.GetItem1).Pic);
		m_IconUISprite.transform.localScale = m_IconScale;
		// The amount received comes from GetNum1 and is formatted by the helper, while the price
		// is printed as the raw PayNum value.
		m_CountUILabel.text = QuamezoHelper.GetCountString(m_ShopTemplate.GetNum1);
		m_PriceUILabel.text = (m_ShopTemplate.PayNum).ToString();
		UIHelper.ChangePicAndMakePixelPerfect(m_PriceIconUISprite,
		                                      TableManager.GetItemTemplate(m_ShopTemplate.PayID).Pic);
		m_PriceIconUISprite.transform.localScale = m_PayIconScale;
		m_DisCountUILabel.text = StringTranslator.GetText("SHOP_DISCOUNT", m_ShopTemplate.DisCount.ToString());
		
			

	}
	//=============================================================
}
