/*
 * Shows the gold market window with three tabs (token, gold, coin), each a grid of shop rows built
 * from the shop template table. OnShowMarketGoldUI opens the window, rebuilds all three grids
 * through ReflashUI and ReflashGridUI, then turns on the tab named by MarketStage's
 * m_MarketGoldChildUI. OnValueChangeTab fills the header with the balance and icon of the selected
 * currency plus the Mycard count. The arrow buttons scroll the view of whichever toggle is on, and
 * Update closes the window by the same path as the close button when the virtual back key is
 * accepted.
 */
using UnityEngine;
using APIResult;
using EntityLibrary;
using Peldevio;

public class MarketGoldUI : QuamezoRootUI
{
    public const string LOG_SCOPE = "MarketGoldUI:";

    /// <summary>
    /// Chooses which tab OnShowMarketGoldUI turns on; the value is read from MarketStage, not
    /// stored in this class.
    /// </summary>
    public enum EMarketGoldChildUI
    {
        EMG_TOKEN,
        EMG_GOLD,
        EMG_COIN
    }

    public MarketGoldItemTemplate m_MarketGoldItemTemplate;
    public UIGrid m_TokenUIGrid;
    public UIGrid m_GoldUIGrid;
    public UIGrid m_CoinUIGrid;
    public UISprite m_InfoIconUISprite;
    public UILabel m_InfoCountUILabel;
    public UILabel m_MycardCountUILabel;
    public UIToggle m_TokenUIToggle;
    public UIToggle m_GoldUIToggle;
    public UIToggle m_CoinUIToggle;

    /// <summary>
    /// Filled in Start from each grid's parent; they stay null until Start has run, and
    /// GetActiveingUIScrollView returns them as they are.
    /// </summary>
    private UIScrollView m_TokenUIScrollView = null;
    private UIScrollView m_GoldUIScrollView = null;
    private UIScrollView m_CoinUIScrollView = null;

    public UILabel m_ExtraItem01_01UILabel;
    public UILabel m_ExtraItem01_02UILabel;

    public UILabel m_ExtraItem02_01UILabel;
    public UILabel m_ExtraItem02_02UILabel;
    public UILabel m_ExtraItem03_01UILabel;

    /// <summary>
    /// Scale given to the header currency icon, set after its picture is changed in
    /// OnValueChangeTab.
    /// </summary>
    private Vector3 m_IconScale = new Vector3(0.9f, 0.9f, 0.9f);

    /// <summary>
    /// Static, so shared by every instance; while false each Debug.Log in this class is skipped,
    /// but Debug.LogError calls still run.
    /// </summary>
    private static bool m_IsShowLog = false;

    public MarketGoldUI()
    {
    }

	// Use this for initialization
	void Start ()
    {
        // Assumes each grid's direct parent carries the UIScrollView; if it does not, GetComponent
        // returns null and the arrow buttons pass null to UIScrollViewScroll.
        this.m_TokenUIScrollView = (m_TokenUIGrid.transform.parent as Transform).GetComponent<UIScrollView>();
        this.m_GoldUIScrollView = (m_GoldUIGrid.transform.parent as Transform).GetComponent<UIScrollView>();
        this.m_CoinUIScrollView = (m_CoinUIGrid.transform.parent as Transform).GetComponent<UIScrollView>();
    }
    
    // Update is called once per frame
	void Update ()
    {
        // Polled every frame so the device back key can close this window without a button event.
        this._HandleVirtualBackKey();
    }

    public override void InitByAwake() //--繼承func
    {
    }

    /// <summary>
    /// Check GameObject
    /// </summary>
    /// <returns></returns>
    public override bool CheckGameObject() //--繼承func
    {
        string _Tag = LOG_SCOPE + "";
        if (MarketGoldUI.m_IsShowLog)
        {
            Debug.Log(_Tag);
        }
        
        // Unity's overloaded bool test counts both unassigned and destroyed objects as missing.
        // The toggles and the extra-item labels are not part of this check.
        if ((!m_MarketGoldItemTemplate) || (!m_TokenUIGrid) || 
        (!m_GoldUIGrid) || (!m_CoinUIGrid) || (!m_InfoIconUISprite) || 
        (!m_InfoCountUILabel) || (!m_MycardCountUILabel))
        {
            Debug.LogError(_Tag + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Check quest data
    /// </summary>
    /// <returns></returns>
    public override bool CheckData() //--繼承func
    {
        string _Tag = LOG_SCOPE + "";
        if (MarketGoldUI.m_IsShowLog)
        {
            Debug.Log(_Tag);
        }

        return true;
    }

    /// <summary>
    /// Load default ui by gameobject
    /// </summary>
    public override void DefaultUI() //--繼承func
    {
        string _Tag = LOG_SCOPE + "";
        if (MarketGoldUI.m_IsShowLog)
        {
            Debug.Log(_Tag);
        }

        if (!this.CheckGameObject())
        {
            return;
        }

        //--清除動態加載的內容

        UIHelper.DestoryChilds(this.m_TokenUIGrid.gameObject); //--清除所有grid底下所有child物件
        UIHelper.DestoryChilds(this.m_GoldUIGrid.gameObject); //--清除所有grid底下所有child物件
        UIHelper.DestoryChilds(this.m_CoinUIGrid.gameObject); //--清除所有grid底下所有child物件
    }

    /// <summary>
    /// Load default parameter and physicial
    /// </summary>
    public override void DefaultParameter() //--繼承func
    {
    }

    public void OnShowMarketGoldUI()
    {
        string _Tag = LOG_SCOPE + "OnShowMarketGoldUI, ";
        if (MarketGoldUI.m_IsShowLog)
        {
            Debug.Log(_Tag);
        }

        if (!this.IsCheckSuccess(true))
        {
            return;
        }

        //--ui
        this.ShowHideUI(true);
        // The grids are rebuilt before any tab is selected below, so the tab switched on
        // afterwards already has its rows.
        this.ReflashUI();

        // All three toggles are cleared first so that the one chosen below changes from false to
        // true.
        this.m_CoinUIToggle.value = false;
        this.m_GoldUIToggle.value = false;      
        this.m_TokenUIToggle.value = false;
        
        // A value outside the three cases leaves every toggle off, and GetActiveingUIScrollView
        // then logs an error and returns null.
        switch(MarketStage.GetInstance().m_MarketGoldChildUI)
        {
            case EMarketGoldChildUI.EMG_COIN:
                if (this.m_CoinUIToggle.value)
                {
                    this.OnValueChangeTab(this.m_CoinUIToggle);
                }
                this.m_CoinUIToggle.value = true;
                break;
            case EMarketGoldChildUI.EMG_GOLD:
                if (this.m_GoldUIToggle.value)
                {
                    this.OnValueChangeTab(this.m_GoldUIToggle);
                }
                this.m_GoldUIToggle.value = true;
                break;
            case EMarketGoldChildUI.EMG_TOKEN:
                if (this.m_TokenUIToggle.value)
                {
                    this.OnValueChangeTab(this.m_TokenUIToggle);
                }
                this.m_TokenUIToggle.value = true;
                break;
                   
        }

    }

    /// <summary>
    /// 關閉UI
    /// </summary>
    public void OnHideGoldUI()
    {
        string _Tag = LOG_SCOPE + "OnHideGoldUI, ";
        if (MarketGoldUI.m_IsShowLog)
        {
            Debug.Log(_Tag);
        }

        this.ShowHideUI(false);
    }

    /// <summary>
    /// 按下關閉視窗按鈕
    /// </summary>
    public void OnClickCloseWindowUIButton()
    {
        string _Tag = LOG_SCOPE + "OnClickCloseWindowUIButton, ";
        if (MarketGoldUI.m_IsShowLog)
        {
            Debug.Log(_Tag);
        }

        if (!this.IsCheckSuccess(true))
        {
            return;
        }

        this.OnHideGoldUI();
    }

    /// <summary>
    /// 分頁點擊事件 
    /// </summary>
    public void OnValueChangeTab(UIToggle F_UIToggle)
    {
        if (!this.IsCheckSuccess(true))
        {
            return;
        }

        // Only the toggle being switched on updates the header; a call for a toggle being switched
        // off does nothing.
        if (F_UIToggle.value)
        {
            uint _ItemID = 0;

            // The tab is recognised by a substring of the toggle's GameObject name, tested in the
            // order Token, Gold, Coin; a name containing none of them logs an error and leaves the
            // header as it was. Renaming a toggle object changes which branch it takes.
            if (F_UIToggle.name.Contains("Token"))
            {
                // The token balance comes from the general item list entry for this ID, while gold
                // and coin come from m_PlayerInfo.
                _ItemID = 12;
                GeneralItemStr _GeneralItemStr = GameClient.GetGameClient().FindGeneralItemStrByList(_ItemID);
                this.m_InfoCountUILabel.text = QuamezoHelper.GetCountString((uint)_GeneralItemStr.Num);
            }
            else if (F_UIToggle.name.Contains("Gold"))
            {
                _ItemID = 2;
                this.m_InfoCountUILabel.text = QuamezoHelper.GetCountString((uint)this.m_PlayerInfo.Gold);
            }
            else if (F_UIToggle.name.Contains("Coin"))
            {
                _ItemID = 1;
                this.m_InfoCountUILabel.text = QuamezoHelper.GetCountString((uint)this.m_PlayerInfo.Coin);
            }
            else
            {
                Debug.LogError("out of range");
                return;
            }

            // The icon is found by looking the same ID up again: the general item entry's Id
            // selects the item template whose Pic is shown.
            GeneralItemStr _Str = GameClient.GetGameClient().FindGeneralItemStrByList(_ItemID);
            UIHelper.ChangePicAndMakePixelPerfect(this.m_InfoIconUISprite, TableManager.GetItemTemplate((uint)_Str.Id).Pic, true);
            this.m_InfoIconUISprite.transform.localScale = this.m_IconScale;

            // The Mycard count is refreshed on every tab switch, whichever tab is chosen.
            this.m_MycardCountUILabel.text = QuamezoHelper.GetCountString((uint)this.m_PlayerInfo.Mycard);
        }
    }

    /// <summary>
    /// 按右移-->按鈕
    /// </summary>
    public void OnClickRightArrowUIButton()
    {
        if (!this.IsCheckSuccess(true))
        {
            return;
        }

        // The right arrow scrolls by +2.0 and the left by -2.0; both act on the scroll view of the
        // toggle that is on.
        float _Offset = 2.0f;
        UIHelper.UIScrollViewScroll(this.GetActiveingUIScrollView(), _Offset);
    }

    /// <summary>
    /// 按左移<--按鈕
    /// </summary>
    public void OnClickLeftArrowUIButton()
    {
        if (!this.IsCheckSuccess(true))
        {
            return;
        }

        float _Offset = -2.0f;
        UIHelper.UIScrollViewScroll(this.GetActiveingUIScrollView(), _Offset);
    }

    private void _HandleVirtualBackKey()
    {
        string _Tag = "MarketGoldUI:_HandleVirtualBackKey:";

        // QuamezoHelper decides whether this window may react to the back key; when it declines,
        // nothing happens this frame.
        if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this as QuamezoRootUI))
        {
            return;
        }

        if (MarketGoldUI.m_IsShowLog)
        {
            Debug.Log(_Tag + "press");
        }

        this.OnClickCloseWindowUIButton();
    }

    /// <summary>
    /// 刷新UI
    /// </summary>
    private void ReflashUI()
    {
        string _Tag = LOG_SCOPE + "";
        if (MarketGoldUI.m_IsShowLog)
        {
            Debug.Log(_Tag);
        }

        //--reflash內容   
        this.ReflashGridUI();

		// Extra-item labels come from fixed shop template rows 103 and 104: each first label shows
		// GetNum1, each second label the name of ExtraGetItem1 with ExtraGetNum1. The third label
		// uses row 104's ExtraGetItem1 name.
		ShopTemplate _ShopTemplate = TableManager.GetShopTemplate (103u);
		this.m_ExtraItem01_01UILabel.text = StringTranslator.GetText ("SHOP_EXTRA_ITEM_1",_ShopTemplate.GetNum1.ToString());
		this.m_ExtraItem01_02UILabel.text = StringTranslator.GetText ("SHOP_EXTRA_ITEM_2", TableManager.GetItemTemplate (_ShopTemplate.ExtraGetItem1).Name, _ShopTemplate.ExtraGetNum1.ToString ());

		ShopTemplate _ShopTemplate2 = TableManager.GetShopTemplate (104u);
		this.m_ExtraItem02_01UILabel.text = StringTranslator.GetText ("SHOP_EXTRA_ITEM_1",_ShopTemplate2.GetNum1.ToString());
		this.m_ExtraItem02_02UILabel.text = StringTranslator.GetText ("SHOP_EXTRA_ITEM_2", TableManager.GetItemTemplate (_ShopTemplate2.ExtraGetItem1).Name, _ShopTemplate2.ExtraGetNum1.ToString ());
		this.m_ExtraItem03_01UILabel.text = StringTranslator.GetText ("SHOP_EXTRA_ITEM_3", TableManager.GetItemTemplate (_ShopTemplate2.ExtraGetItem1).Name);

    }

    private void ReflashGridUI()
    {
        string _Tag = "MarketGoldUI:ReflashGridUI, ";
        if (MarketGoldUI.m_IsShowLog)
        {
            Debug.Log(_Tag);
        }

        //--刪除舊的元件
        UIHelper.DestoryChilds(this.m_TokenUIGrid.gameObject); //--清除所有grid底下所有child物件
        UIHelper.DestoryChilds(this.m_GoldUIGrid.gameObject); //--清除所有grid底下所有child物件
        UIHelper.DestoryChilds(this.m_CoinUIGrid.gameObject); //--清除所有grid底下所有child物件
         
        //--reflash

        foreach (var _Element in TableManager.GetShopTemplateTable().m_Container)
        {
            ShopTemplate _Data = _Element.Value as ShopTemplate;

            UIGrid _UIGrid;
           
            // Each shop row goes to a grid by its Type cast to EGoldShopType: summoned-gold rows
            // to the token grid, gold rows to gold, coin rows to coin; any other type is skipped.
            switch ((EGoldShopType)_Data.Type)
            {
                case EGoldShopType.EGST_GOLD_SUMMONED:
                    _UIGrid = this.m_TokenUIGrid;
                    break;
                case EGoldShopType.EGST_GOLD:
                    _UIGrid = this.m_GoldUIGrid;
                    break;
                case EGoldShopType.EGST_COIN:
                    _UIGrid = this.m_CoinUIGrid;
                    break;
                default:
                    continue;
            }

            this.AddItemUI(_UIGrid, _Data);
        }

        // Repositioning runs once after all rows are added, so each grid lays out its full set of
        // children in one pass.
        UIHelper.UIGridRePosition(this.m_TokenUIGrid);
        UIHelper.UIGridRePosition(this.m_GoldUIGrid);
        UIHelper.UIGridRePosition(this.m_CoinUIGrid);
    }

    private void AddItemUI(UIGrid F_UIGrid, ShopTemplate Data)
    {
        string _Tag = "MarketGoldUI:AddItemUI:";
        if (MarketGoldUI.m_IsShowLog)
        {
            Debug.Log(_Tag + "grid=" + F_UIGrid.name + ", shop=" + Data.ID);
        }

        // Each row is a copy of the template object parented under the grid; its name is then set
        // to Sort padded to three digits, e.g. Sort 7 becomes "007" and Sort 12 becomes "012", so
        // name order follows Sort for values up to 999.
        GameObject _GameObject = NGUITools.AddChild(F_UIGrid.gameObject, this.m_MarketGoldItemTemplate.gameObject);

        //--改名稱, for UIGrid用來排序
        _GameObject.name = Data.Sort.ToString("D3");
        MarketGoldItemTemplate _UIScript = _GameObject.GetComponent<MarketGoldItemTemplate>();
        _UIScript.OnShowMarketGoldItemTemplateUI(Data);
    }

    private UIScrollView GetActiveingUIScrollView()
    {
        UIScrollView _UIScrollView = null;

        // Toggles are tested in the order token, gold, coin and the first one on wins; with none
        // on, an error is logged and null goes back to the caller.
        if (this.m_TokenUIToggle.value)
        {
            _UIScrollView = this.m_TokenUIScrollView;
        }
        else if (this.m_GoldUIToggle.value)
        {
            _UIScrollView = this.m_GoldUIScrollView;
        }
        else if (this.m_CoinUIToggle.value)
        {
            _UIScrollView = this.m_CoinUIScrollView;
        }

        if (_UIScrollView == null)
        {
            Debug.LogError("_UIScrollView = null;");
        }

        return _UIScrollView;
    }
};
