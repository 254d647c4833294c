/*
 * Draws one entry of the gold shop and handles buying it. OnShowMarketGoldItemTemplateUI stores a
 * ShopTemplate, then fills the icon, count, discount and price from it and from the item table. A
 * click splits on the pay item. Cash starts an in-app purchase through OpenIabPlugin, and its
 * result callback passes the purchase token to MarketUI for verification. Any other pay item asks
 * for confirmation in a yes/no box, whose Yes button calls back by method name to send the
 * shop-buy request.
 */
using UnityEngine;
using EntityLibrary;
using Peldevio;

public class MarketGoldItemTemplate : QuamezoItemUI
{
    public const string LOG_SCOPE = "MarketGoldItemTemplate:";
    private static bool m_IsShowLog = false;

    public UILabel m_DisCountUILabel;
    public UISprite m_IconUISprite;
    public UILabel m_CountUILabel;
    public UISprite m_PriceIconUISprite;
    public UILabel m_PriceUILabel;
    
    /// <summary>
    /// Applied after each picture change: 1.1 for the goods icon and 0.6 for the small price icon.
    /// </summary>
    private Vector3 m_IconScale = new Vector3(1.1f, 1.1f, 1.1f);
    private Vector3 m_PayIconScale = new Vector3(0.6f, 0.6f, 0.6f);

    /// <summary>
    /// Name of the method the message box invokes on this object; it has to match
    /// OnBuyItemMsgboxYesBtnCallback exactly, so renaming that method breaks the Yes button without
    /// any compile error.
    /// </summary>
    private const string BUY_ITEM_YES_BTN_CALLBACK = "OnBuyItemMsgboxYesBtnCallback";
    /// <summary>
    /// Set by OnShowMarketGoldItemTemplateUI and read by every later step; CheckData fails while it
    /// is null.
    /// </summary>
    private ShopTemplate m_ShopTemplate;

    //[01]
    #region MonoBehaviour
    void Start()
    {
    }
    public void OnDestroy()
    {
        // Drops the purchase callback so the plugin holds no delegate to this card once it is
        // destroyed.
        OpenIabPlugin.GetInstance().m_SendPurchaseResult = null;
    }
    #endregion

    //[02]
    #region QuamezoRootUI
    public override void InitByAwake()
    {

    }

    public override bool CheckGameObject()
    {// 檢查是否有放GameObject
        string _sLogScope = LOG_SCOPE;
        if (m_IsShowLog == true) Debug.Log(_sLogScope);

        if(m_DisCountUILabel == null
        || m_IconUISprite == null
        || m_CountUILabel == null
        || m_PriceIconUISprite == null
        || m_PriceUILabel == null
            )
        {
            Debug.LogError(_sLogScope + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    public override bool CheckData()
    {// 檢查資料是否正確
        string _sLogScope = LOG_SCOPE;
        if (m_IsShowLog == true) Debug.Log(_sLogScope);

        if(m_ShopTemplate == null)
        {
            Debug.LogError(_sLogScope + "Data == null");
            return false;
        }
        return true;
    }

    public override void DefaultUI()
    {// 檢查遊戲物件有沒有要做初始化的
        string _sLogScope = LOG_SCOPE;
        if (m_IsShowLog == true) Debug.Log(_sLogScope);

        if (CheckGameObject() == false) return;

    }

    public override void DefaultParameter()
    {// 參數初始化

    }
    #endregion

    //[03] UI事件
    #region UIVent
    public void OnShowMarketGoldItemTemplateUI(ShopTemplate Msg)
    {
        string _sLogScope = "MarketGoldItemTemplate:OnShowMarketGoldItemTemplateUI, ";
        if (m_IsShowLog == true) Debug.Log(_sLogScope);

        // Stored before IsCheckSuccess runs, so any data check made there already sees the new
        // template.
        m_ShopTemplate = Msg;
        if (IsCheckSuccess(true) == false) return;
        ReflashUI();
    }

    public void OnClickUIButton()
    {
        string _sLogScope = "MarketGoldItemTemplate:OnClickUIButton, ";
        if (m_IsShowLog == true) Debug.Log(_sLogScope);

        if (IsCheckSuccess(true) == false) return;

        // PayID is an item table ID; only the cash ID leads to an in-app purchase.
        if(m_ShopTemplate.PayID == (uint)EItemID.EIID_CASH)
        {
            _BuyItemByCash();
        }
        else
        {
            _BuyItemByNormal();
        }
        
    }
    #endregion

    //[04] 私有方法
    #region 私有方法
    private void ReflashUI()
    {
        string _sLogScope = "MarketGoldItemTemplate:ReflashUI:";
        if (m_IsShowLog == true) Debug.Log(_sLogScope);

        UIHelper.ChangePicAndMakePixelPerfect(m_IconUISprite, TableManager.GetItemTemplate(m_ShopTemplate.GetItem1).Pic, true); 
        m_IconUISprite.gameObject.transform.localScale = m_IconScale;
        m_CountUILabel.text = QuamezoHelper.GetCountString(m_ShopTemplate.GetNum1);
        m_DisCountUILabel.text = StringTranslator.GetText("SHOP_DISCOUNT", m_ShopTemplate.DisCount.ToString());

        // Cash is formatted as money under SHOP_CURRENCIES, and EIID_MyCard shows a translated
        // prefix plus the raw amount; both hide the pay icon. Any other pay item shows just the
        // number next to that item's picture.
        switch ((EItemID)m_ShopTemplate.PayID)
        {
            case EItemID.EIID_CASH:
                m_PriceUILabel.text = StringTranslator.GetText("SHOP_CURRENCIES", QuamezoHelper.GetMoneyString(m_ShopTemplate.PayNum));
                m_PriceIconUISprite.gameObject.SetActive(false);
                break;
            case EItemID.EIID_MyCard:
                m_PriceUILabel.text = StringTranslator.GetText("ItemMyCardGemPicText") + m_ShopTemplate.PayNum;
                m_PriceIconUISprite.gameObject.SetActive(false);
                break;
            default:
                m_PriceUILabel.text = m_ShopTemplate.PayNum.ToString();
                m_PriceIconUISprite.gameObject.SetActive(true);
                ItemTemplate _ItemTemplate = TableManager.GetItemTemplate(m_ShopTemplate.PayID);
                if (_ItemTemplate == null) return;
                UIHelper.ChangePicAndMakePixelPerfect(m_PriceIconUISprite, _ItemTemplate.Pic, true);
                m_PriceIconUISprite.gameObject.transform.localScale = m_PayIconScale;
                break;
        }
    }

    private void _BuyItemByCash()
    {
        string _sLogScope = "MarketGoldItemTemplate:_BuyItemByCash:";
        if (m_IsShowLog == true) Debug.Log(_sLogScope);
        
        // The SKU row is looked up by the shop row's ID; if none exists, no purchase is started.
        Game_play_skuitem _sku = TableManager.GetGame_play_skuitem(m_ShopTemplate.ID);
        if (_sku == null)
        {
            Debug.Log(_sLogScope + "_sku is null");
            return;
        }

        // 設定商店
        if (MarketStage.GetInstance().m_MarketGoldUI.m_TokenUIToggle.value == true)
        {
            MarketStage.GetInstance().m_MarketGoldChildUI = MarketGoldUI.EMarketGoldChildUI.EMG_TOKEN;
        }
        else if (MarketStage.GetInstance().m_MarketGoldUI.m_GoldUIToggle.value == true)
        {
            MarketStage.GetInstance().m_MarketGoldChildUI = MarketGoldUI.EMarketGoldChildUI.EMG_GOLD;
        }
        else if (MarketStage.GetInstance().m_MarketGoldUI.m_CoinUIToggle.value == true)
        {
            MarketStage.GetInstance().m_MarketGoldChildUI = MarketGoldUI.EMarketGoldChildUI.EMG_COIN;
        }

        // The shop ID and callback are stored on the plugin before the purchase starts, so both
        // are already in place when the result arrives.
        OpenIabPlugin.GetInstance().WeaponShopItemID = (int)m_ShopTemplate.ID;
        OpenIabPlugin.GetInstance().m_SendPurchaseResult = ReceivePurchaseResult;
        OpenIabPlugin.GetInstance().PurchaseProduct(_sku.SkuID, string.Empty);

    }

    void ReceivePurchaseResult(OpenIabPlugin.EPurchaseResult eResult, string sGoogleToken, string sAppleReceipt)
    {
        string _sLogScope = "MarketGoldItemTemplate:ReceivePurchaseResult:";
        if (m_IsShowLog == true) Debug.Log(_sLogScope);

        // The callback is cleared first so this card handles a result only once; the pending
        // purchase is then consumed.
        OpenIabPlugin.GetInstance().m_SendPurchaseResult = null; 
        OpenIabPlugin.GetInstance().ConsumePrevPurchaseItem();

        // The stored shop ID is read and then reset to 0 before verification, so a later purchase
        // starts from a clear value.
        int _nShopItemId = OpenIabPlugin.GetInstance().WeaponShopItemID;
        OpenIabPlugin.GetInstance().WeaponShopItemID = 0;
        MarketStage.GetInstance().m_MarketUI.OnPurchasesVerifyAPI(_nShopItemId, sGoogleToken, PurchasesVerifyWebClientRequest.EType.EGoogle, "OnPurchasesVerifyBuyGoldAPISuccess");
    }

    private void _BuyItemByNormal()
    {
        string _sLogScope = "MarketGoldItemTemplate:_BuyItemByNormal:";
        if (m_IsShowLog == true) Debug.Log(_sLogScope);

        // The confirmation box appears only when QuamezoHelper reports enough of the pay item for
        // PayNum.
        if (QuamezoHelper.CheckItemIsEnoughAndShowErrorMsg(m_ShopTemplate.PayID, (int)m_ShopTemplate.PayNum) == true)
        {
            MessageBoxYesNoUIRequest _Request = new MessageBoxYesNoUIRequest();
            // The Yes button is wired by object and method name rather than by delegate; see
            // BUY_ITEM_YES_BTN_CALLBACK.
            _Request.YesCallBackGameObject = gameObject;
            _Request.YesCallbackFunctionName = BUY_ITEM_YES_BTN_CALLBACK;
            _Request.YesSound = QuamezoHelper.ESoundType.EST_BTN_GET_GOLE;

            ItemTemplate _ItemTemplate = TableManager.GetItemTemplate(m_ShopTemplate.PayID);
            if (_ItemTemplate == null) return;

            // SHOP_BUY receives the price first and the pay item's name second.
            _Request.Content = StringTranslator.GetText("SHOP_BUY", m_ShopTemplate.PayNum.ToString(), _ItemTemplate.Name);
            Main.GetInstance().m_MessageBoxYesNoUI.OnShowMessageBoxYesNoUI(_Request);
        }
    }
    #endregion

    #region UI事件
    public void OnBuyItemMsgboxYesBtnCallback()
    {
        // Sends the shop ID to MarketUI together with the name OnShopBuyGoldAPISuccess.
        MarketStage.GetInstance().m_MarketUI.OnShopBuyAPI(m_ShopTemplate.ID, "OnShopBuyGoldAPISuccess");
    }
    #endregion
}
