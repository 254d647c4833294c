/*
 * Shows the material market window with a buy tab and a sell tab, each a grid of
 * MarketMaterialItemTemplate rows. OnShowMarketMaterialUI opens the window and ReflashGridUI
 * rebuilds both grids from scratch: the buy grid from the material template table, the sell grid
 * from the player's owned materials in GameClient. Rows call OnShowMarketMaterialUI again after a
 * successful trade, so both grids are rebuilt after each purchase or sale. The arrow buttons
 * scroll the view of whichever toggle is on, and Update closes the window when the virtual back
 * key is accepted.
 */
using UnityEngine;
using EntityLibrary;
using System.Collections.Generic;
using APIResult;

public class MarketMaterialUI : QuamezoRootUI
{
    public const string LOG_SCOPE = "MarketMaterialUI:";

    public MarketMaterialItemTemplate m_MarketMaterialItemTemplate;
    public UIToggle m_BuyUIToggle;
    public UIToggle m_SellUIToggle;
    public UIGrid m_BuyUIGrid;
    public UIGrid m_SellUIGrid;

    /// <summary>
    /// Filled in Start from each grid's parent; null until Start has run.
    /// </summary>
    private UIScrollView m_BuyUIScrollView = null;
    private UIScrollView m_SellUIScrollView = null;

    private static bool m_IsShowLog = false;

    public MarketMaterialUI()
    {
    }

	// Use this for initialization
	void Start ()
    {
        this.m_BuyUIScrollView = (m_BuyUIGrid.transform.parent as Transform).GetComponent<UIScrollView>();
        this.m_SellUIScrollView = (m_SellUIGrid.transform.parent as Transform).GetComponent<UIScrollView>();
    }
    
    // Update is called once per frame
	void Update ()
    {
        // Polled every frame; an accepted back key goes through the close-button path.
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
        if (MarketMaterialUI.m_IsShowLog)
        {
            Debug.Log(_Tag);
        }

        // Only the row template and the two grids are checked; the toggles are not.
        if ((!this.m_MarketMaterialItemTemplate) || (!this.m_BuyUIGrid) || (!this.m_SellUIGrid))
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
        if (MarketMaterialUI.m_IsShowLog)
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
        if (MarketMaterialUI.m_IsShowLog)
        {
            Debug.Log(_Tag);
        }

        if (!this.CheckGameObject())
        {
            return;
        }

        //--清除動態加載的內容

        UIHelper.DestoryChilds(this.m_BuyUIGrid.gameObject); //--清除所有grid底下所有child物件
        UIHelper.DestoryChilds(this.m_SellUIGrid.gameObject); //--清除所有grid底下所有child物件
    }

    /// <summary>
    /// Load default parameter and physicial
    /// </summary>
    public override void DefaultParameter() //--繼承func
    {
    }

    public void OnShowMarketMaterialUI()
    {
        string _Tag = "MarketMaterialUI:OnShowMarketMaterialUI, ";
        if(MarketMaterialUI.m_IsShowLog)
        {
            Debug.Log(_Tag);
        }

        if(!this.IsCheckSuccess(true))
        {
            return;
        }

        //--ui
        this.ShowHideUI(true);
        this.ReflashUI();
    }

    /// <summary>
    /// 關閉UI
    /// </summary>
    public void OnHideMarketMaterialUI()
    {
        string _Tag = "MarketMaterialUI:OnHideMarketMaterialUI, ";
        if (MarketMaterialUI.m_IsShowLog)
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
        string _Tag = "MarketMaterialUI:OnClickCloseWindowUIButton, ";
        if (MarketMaterialUI.m_IsShowLog)
        {
            Debug.Log(_Tag);
        }

        if (!this.IsCheckSuccess(true))
        {
            return;
        }

        this.OnHideMarketMaterialUI();
    }

    /// <summary>
    /// 直接購買
    /// </summary>
    public void ShowBuyMaterialByTrain()
    {
        string _Tag = "MarketMaterialUI:ShowBuyMaterialByTrain, ";

        // Takes the child at index 0 of the buy grid and clicks it as the player would, opening
        // the count dialog for that material; which material that is depends on the grid's child
        // order. An empty grid logs an error. Unlike the other handlers, this one does not run
        // IsCheckSuccess first.
        MarketMaterialItemTemplate _Btn = UIHelper.GetChildComponentWithIndex<MarketMaterialItemTemplate>(this.m_BuyUIGrid.gameObject, 0);
        if(!_Btn)
        {
            Debug.LogError(_Tag + "!_Btn");
            return;
        }

        _Btn.OnClickUIButton();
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

        // The right arrow scrolls by +2.0 and the left by -2.0 on the scroll view of the toggle
        // that is on.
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
        string _Tag = "MarketMaterialUI:_HandleVirtualBackKey:";

        if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this as QuamezoRootUI))
        {
            return;
        }

        if (MarketMaterialUI.m_IsShowLog)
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
        if (MarketMaterialUI.m_IsShowLog)
        {
            Debug.Log(_Tag);
        }

        //--reflash內容   
        this.ReflashGridUI();
    }

    private void ReflashGridUI()
    {
        string _Tag = "MarketMaterialUI:ReflashGridUI, ";
        if (MarketMaterialUI.m_IsShowLog)
        {
            Debug.Log(_Tag);
        }

        //--刪除舊的元件
        UIHelper.DestoryChilds(this.m_BuyUIGrid.gameObject); //--清除所有grid底下所有child物件
        UIHelper.DestoryChilds(this.m_SellUIGrid.gameObject); //--清除所有grid底下所有child物件
         
        //--reflash
        //--購買
        foreach (var _Element in TableManager.GetMaterialTemplateTable().m_Container)
        {
            // Every table material except those skipped here gets a buy row whether or not the
            // player owns it; level locking is left to the row itself.
            if (_Element.Value.CostIdx == 0) //--無法買賣的素材, CostIdx=0
            {
                continue;
            }

            this.ShowMaterialItemTemplateUI(_Element.Value, this.m_BuyUIGrid, true);
        }

        //--出售
        List<APIResult.MaterialStr> _ListMaterialStr = GameClient.GetGameClient().MaterialStrList;
        // Sell rows come from the owned list: entries with Num of 0 or less are skipped, and so
        // are materials that cannot be traded.
        for (int _I = 0; _I < _ListMaterialStr.Count; _I++)
        {
            if (_ListMaterialStr[_I].Num <= 0)
            {
                continue;
            }

            // The owned entry's Id is cast to uint to find its template.
            MaterialTemplate _MaterialTemplate = TableManager.GetMaterialTemplate((uint)_ListMaterialStr[_I].Id);
            if (_MaterialTemplate.CostIdx == 0) //--無法買賣的素材, CostIdx=0
            {
                continue;
            }

            this.ShowMaterialItemTemplateUI(_MaterialTemplate, this.m_SellUIGrid, false);
        }

        // Both grids are repositioned once, after all rows have been added.
        UIHelper.UIGridRePosition(this.m_BuyUIGrid);
        UIHelper.UIGridRePosition(this.m_SellUIGrid);
    }

    private void ShowMaterialItemTemplateUI(MaterialTemplate MaterialTemp, UIGrid F_UIGrid, bool IsBuy)
    {
        // Row names are the material ID padded to four digits, e.g. ID 35 becomes "0035", so name
        // order follows ID up to 9999.
        GameObject _GameObject = NGUITools.AddChild(F_UIGrid.gameObject, this.m_MarketMaterialItemTemplate.gameObject);

        //--改名稱, for UIGrid用來排序
        _GameObject.name = MaterialTemp.ID.ToString("D4");

        MarketMaterialItemTemplate _UIScript = _GameObject.GetComponent<MarketMaterialItemTemplate>();
        MarketMaterialItemTemplateRequest _Data = new MarketMaterialItemTemplateRequest(MaterialTemp, IsBuy);
        _UIScript.OnShowMarketMaterialItemTemplateUI(_Data);
    }

    private UIScrollView GetActiveingUIScrollView()
    {
        UIScrollView _UIScrollView = null;

        // Buy is tested before sell; with neither on, an error is logged and null is returned.
        if (this.m_BuyUIToggle.value)
        {
            _UIScrollView = this.m_BuyUIScrollView;
        }
        else if (this.m_SellUIToggle.value)
        {
            _UIScrollView = this.m_SellUIScrollView;
        }

        if (_UIScrollView == null)
        {
            Debug.LogError("_UIScrollView = null;");
        }

        return _UIScrollView;
    }
};
