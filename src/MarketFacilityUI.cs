/*
 * Shows the market's facility catalogue as four tabbed lists: anvils, buildings, hammers and
 * weapon racks. Opening the window checks its references, shows it, and rebuilds every list from
 * the matching template table. Each table row is copied into a MarketFacilityItem, and
 * m_FacilityItemTemplate is cloned once per row under that list's UIGrid. The four toggles decide
 * which list the arrow buttons scroll, using the scroll view paired with the first toggle found
 * on. The virtual back key is polled every frame and takes the same route as the close button.
 */
using UnityEngine;
using System.Collections.Generic;
using EntityLibrary;
using Peldevio;

public class MarketFacilityUI : QuamezoRootUI
{
    public const string LOG_SCOPE = "MarketFacilityUI:";
    /// <summary>
    /// Switches the per-method Debug.Log tracing on for every instance at once; the error logs are
    /// written whatever its value.
    /// </summary>
    private static bool m_IsShowLog = false;
    
    /// <summary>
    /// Cloned once per table row by AddItemUI; it must carry a MarketFacilityItemTemplate
    /// component, because that component is fetched from each clone and filled straight away.
    /// </summary>
    public MarketFacilityItemTemplate m_FacilityItemTemplate;
    public UIGrid m_AnvilUIGrid;
    public UIGrid m_BuildingUIGrid;
    public UIGrid m_HammerUIGrid;
    public UIGrid m_WeaponRackUIGrid;
    
    public UIToggle m_AnvilToggle;
    public UIToggle m_BuildingToggle;
    public UIToggle m_HammerToggle;
    public UIToggle m_WeaponRackToggle;
    
    /// <summary>
    /// Found in Start from each grid's parent rather than assigned in the inspector, so each UIGrid
    /// has to sit directly under its UIScrollView object.
    /// </summary>
    private UIScrollView m_AnvilUIScrollView;
    private UIScrollView m_BuildingUIScrollView;
    private UIScrollView m_HammerUIScrollView;
    private UIScrollView m_WeaponRackUIScrollView;

    //[01]
    #region MonoBehaviour
    void Start()
    {
        // GetComponent yields null when the parent lacks a UIScrollView; GetActiveingUIScrollView
        // then logs an error whenever that tab is the active one.
        m_AnvilUIScrollView = m_AnvilUIGrid.transform.parent.GetComponent<UIScrollView>();
        m_BuildingUIScrollView = m_BuildingUIGrid.transform.parent.GetComponent<UIScrollView>();
        m_HammerUIScrollView = m_HammerUIGrid.transform.parent.GetComponent<UIScrollView>();
        m_WeaponRackUIScrollView = m_WeaponRackUIGrid.transform.parent.GetComponent<UIScrollView>();
    }
	
	void Update()
    {
        _HandleVirtualBackKey();
	}
    #endregion

    //[02]
    #region QuamezoRootUI
    public override void InitByAwake()
    {

    }
    
    /// <summary>
    /// Fails on the first missing group, checking the item template and grids before the toggles;
    /// both groups log the same message, so the log alone does not say which reference is missing.
    /// </summary>
    public override bool CheckGameObject()
    {// 檢查是否有放GameObject
        string _sLogScope = LOG_SCOPE;
        if (m_IsShowLog == true) Debug.Log(_sLogScope);

        if (m_FacilityItemTemplate == null
        || m_AnvilUIGrid == null
        || m_BuildingUIGrid == null
        || m_HammerUIGrid == null
        || m_WeaponRackUIGrid == null
            )
        {
            Debug.LogError(_sLogScope + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        if (m_AnvilToggle == null
        || m_BuildingToggle == null
        || m_HammerToggle == null
        || m_WeaponRackToggle == null
            )
        {
            Debug.LogError(_sLogScope + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Nothing is validated here; the facility lists are read from the tables each time the window
    /// opens, so this always passes.
    /// </summary>
    public override bool CheckData()
    {// 檢查資料是否正確
        string _sLogScope = LOG_SCOPE;
        if (m_IsShowLog == true) Debug.Log(_sLogScope);

        return true;
    }

    public override void DefaultUI()
    {// 檢查遊戲物件有沒有要做初始化的
        string _sLogScope = LOG_SCOPE;
        if (m_IsShowLog == true) Debug.Log(_sLogScope);

        // Stops before any grid is touched when a reference is missing, so DestoryChilds is never
        // handed a null grid.
        if (!CheckGameObject()) return;
        // Clears cloned rows left from the last time the window was shown; ReflashGridUI clears
        // them again before rebuilding.
        UIHelper.DestoryChilds(m_AnvilUIGrid.gameObject);
        UIHelper.DestoryChilds(m_BuildingUIGrid.gameObject);
        UIHelper.DestoryChilds(m_HammerUIGrid.gameObject);
        UIHelper.DestoryChilds(m_WeaponRackUIGrid.gameObject);
    }

    public override void DefaultParameter()
    {// 參數初始化

    }
    #endregion

    //[03] UI事件
    #region UIVent
    public void OnShowMarketFacilityUI()
    {
        string _sLogScope = "MarketFacilityUI:OnShowMarketFacilityUI, ";
        if (m_IsShowLog == true) Debug.Log(_sLogScope);

        // ShowHideUI runs before ReflashUI, so the lists are rebuilt from the current tables on
        // every open and nothing is kept between opens.
        if (IsCheckSuccess(true) == false) return;
        ShowHideUI(true);
        ReflashUI();
    }

    public void OnHideMarketFacilityUI()
    {
        string _sLogScope = "MarketFacilityUI:OnHideMarketFacilityUI, ";
        if (m_IsShowLog == true) Debug.Log(_sLogScope);

        // Hiding leaves the cloned rows in place; they are removed by DefaultUI or by the next
        // rebuild.
        ShowHideUI(false);
    }

    public void OnClickCloseWindowUIButton()
    {
        string _sLogScope = "MarketFacilityUI:OnClickCloseWindowUIButton, ";
        if (m_IsShowLog == true) Debug.Log(_sLogScope);

        // The virtual back key also ends up here, so both ways of closing go through the same
        // check.
        if (IsCheckSuccess(true) == false) return;
        OnHideMarketFacilityUI();
    }

    public void OnClickRightArrowUIButton()
    {
        if (IsCheckSuccess(true) == false) return;
        // The left button passes the same magnitude with the opposite sign, so the two arrows
        // scroll in opposite directions.
        float _fOffset = 2.0f;
        UIHelper.UIScrollViewScroll(GetActiveingUIScrollView(), _fOffset);
    }

    public void OnClickLeftArrowUIButton()
    {
        if (IsCheckSuccess(true) == false) return;
        float _fOffset = -2.0f;
        UIHelper.UIScrollViewScroll(GetActiveingUIScrollView(), _fOffset);
    }
    #endregion

    
    #region 私有方法
    private void _HandleVirtualBackKey()
    {
        string _sLogScope = LOG_SCOPE + "_HandleVirtualBackKey:";

        // Returns at once unless QuamezoHelper accepts a virtual back press for this UI, so the
        // close path runs only when it does.
        if (QuamezoHelper.IsUIAcceptVirtualBackBtn(this) == false) return;
        if (m_IsShowLog == true) Debug.Log(_sLogScope + "press");
        OnClickCloseWindowUIButton();
    }

    private void ReflashUI()
    {
        string _sLogScope = LOG_SCOPE;
        if (m_IsShowLog == true) Debug.Log(_sLogScope);

        ReflashGridUI();
    }

    /// <summary>
    /// Rebuilds the four lists in the same three steps: clear the grid's children, clone one row
    /// per table entry, then reposition the grid so the new rows are laid out. Clearing first keeps
    /// repeated opens from stacking duplicate rows.
    /// </summary>
    private void ReflashGridUI()
    {
        string _sLogScope = "MarketFacilityUI:ReflashGridUI, ";
        if (m_IsShowLog == true) Debug.Log(_sLogScope);

        // 鐵砧
        UIHelper.DestoryChilds(m_AnvilUIGrid.gameObject);
        foreach (KeyValuePair<TableKey, IronTemplate> _Data in TableManager.GetIronTemplateTable().m_Container)
        {
            IronTemplate _IronTemplate = _Data.Value;
            // All four loops fill the same MarketFacilityItem fields; only FacilityType and the
            // Context text differ between them.
            MarketFacilityItem _Item = new MarketFacilityItem();
            _Item.ID = _IronTemplate.ID;
            _Item.Name = _IronTemplate.NAME;
            _Item.ItemSort = _IronTemplate.ItemSort;
            _Item.SellFlag = _IronTemplate.SellFlag;
            _Item.ShopPic = _IronTemplate.ShopPic;
            _Item.LvLimit = _IronTemplate.LvLimit;
            _Item.CostIdx = _IronTemplate.CostIdx;
            _Item.CostNum = _IronTemplate.CostNum;
            _Item.UnlockLv = _IronTemplate.UnlockLv;
            _Item.UnlockCostIdx = _IronTemplate.UnlockCostIdx;
            _Item.UnlockCostNum = _IronTemplate.UnlockCostNum;
            _Item.FacilityType = EFacility.EF_ANVIL;
            // The fire speed is shown multiplied by 40, so a FireSpeed of 0.5 appears as "20"; the
            // forging countdown follows on a second line.
            _Item.Context = StringTranslator.GetText("SHOP_ANVIL_EFFECT", (_IronTemplate.FireSpeed * 40.0f).ToString());
            _Item.Context += "\n";
            _Item.Context += StringTranslator.GetText("SHOP_ANVIL_SECOND", _IronTemplate.ForgingCountdown.ToString());
            AddItemUI(m_AnvilUIGrid, _Item);
        }
        UIHelper.UIGridRePosition(m_AnvilUIGrid);

        // 建築
        UIHelper.DestoryChilds(m_BuildingUIGrid.gameObject);
        foreach (KeyValuePair<TableKey, BuildingTemplate> _Data in TableManager.GetBuildingTemplateTable().m_Container)
        {
            BuildingTemplate _BuildingTemplate = _Data.Value;
            MarketFacilityItem _Item = new MarketFacilityItem();
            _Item.ID = _BuildingTemplate.ID;
            _Item.Name = _BuildingTemplate.NAME;
            _Item.ItemSort = _BuildingTemplate.ItemSort;
            _Item.SellFlag = _BuildingTemplate.SellFlag;
            _Item.ShopPic = _BuildingTemplate.ShopPic;
            _Item.LvLimit = _BuildingTemplate.LvLimit;
            _Item.CostIdx = _BuildingTemplate.CostIdx;
            _Item.CostNum = _BuildingTemplate.CostNum;
            _Item.UnlockLv = _BuildingTemplate.UnlockLv;
            _Item.UnlockCostIdx = _BuildingTemplate.UnlockCostIdx;
            _Item.UnlockCostNum = _BuildingTemplate.UnlockCostNum;
            _Item.FacilityType = EFacility.EF_BUILDING;
            // Two effect lines joined by a newline: ExpAdd goes under SHOP_BUILDING_EFFECT1 and
            // MoneyAdd under SHOP_BUILDING_EFFECT2.
            _Item.Context = StringTranslator.GetText("SHOP_BUILDING_EFFECT1", _BuildingTemplate.ExpAdd.ToString());
            _Item.Context += "\n";
            _Item.Context += StringTranslator.GetText("SHOP_BUILDING_EFFECT2", _BuildingTemplate.MoneyAdd.ToString());
            AddItemUI(m_BuildingUIGrid, _Item);
        }
        UIHelper.UIGridRePosition(m_BuildingUIGrid);

        // 錘子
        UIHelper.DestoryChilds(m_HammerUIGrid.gameObject);
        foreach (KeyValuePair<TableKey, HammerTemplate> _Data in TableManager.GetHammerTemplateTable().m_Container)
        {
            HammerTemplate _HammerTemplate = _Data.Value;
            MarketFacilityItem _Item = new MarketFacilityItem();
            _Item.ID = _HammerTemplate.ID;
            _Item.Name = _HammerTemplate.NAME;
            _Item.ItemSort = _HammerTemplate.ItemSort;
            _Item.SellFlag = _HammerTemplate.SellFlag;
            _Item.ShopPic = _HammerTemplate.ShopPic;
            _Item.LvLimit = _HammerTemplate.LvLimit;
            _Item.CostIdx = _HammerTemplate.CostIdx;
            _Item.CostNum = _HammerTemplate.CostNum;
            _Item.UnlockLv = _HammerTemplate.UnlockLv;
            _Item.UnlockCostIdx = _HammerTemplate.UnlockCostIdx;
            _Item.UnlockCostNum = _HammerTemplate.UnlockCostNum;
            _Item.FacilityType = EFacility.EF_HAMMER;

            string _sText = string.Empty;
            // A hammer with AttrAddMin 3 and AttrAddMax 5 shows "3~5"; when both are 4, the text
            // is just "4".
            if(_HammerTemplate.AttrAddMin != _HammerTemplate.AttrAddMax)
            {
                _sText = _HammerTemplate.AttrAddMin.ToString() + "~" + _HammerTemplate.AttrAddMax.ToString();
            }
            else
            {
                _sText = _HammerTemplate.AttrAddMin.ToString();
            }
            // Unlike the other kinds, the hammer text is one line built from a single key with two
            // arguments: AttrNum and the range text.
            _Item.Context = StringTranslator.GetText("SHOP_HAMMER_EFFECT", _HammerTemplate.AttrNum.ToString(), _sText);
            AddItemUI(m_HammerUIGrid, _Item);
        }
        UIHelper.UIGridRePosition(m_HammerUIGrid);

        // 兵器架
        UIHelper.DestoryChilds(m_WeaponRackUIGrid.gameObject);
        foreach (KeyValuePair<TableKey, WeaponRackTemplate> _Data in TableManager.GetWeaponRackTemplateTable().m_Container)
        {
            WeaponRackTemplate _WeaponRackTemplate = _Data.Value;
            MarketFacilityItem _Item = new MarketFacilityItem();
            _Item.ID = _WeaponRackTemplate.ID;
            _Item.Name = _WeaponRackTemplate.NAME;
            _Item.ItemSort = _WeaponRackTemplate.ItemSort;
            _Item.SellFlag = _WeaponRackTemplate.SellFlag;
            _Item.ShopPic = _WeaponRackTemplate.ShopPic;
            _Item.LvLimit = _WeaponRackTemplate.LvLimit;
            _Item.CostIdx = _WeaponRackTemplate.CostIdx;
            _Item.CostNum = _WeaponRackTemplate.CostNum;
            _Item.UnlockLv = _WeaponRackTemplate.UnlockLv;
            _Item.UnlockCostIdx = _WeaponRackTemplate.UnlockCostIdx;
            _Item.UnlockCostNum = _WeaponRackTemplate.UnlockCostNum;
            _Item.FacilityType = EFacility.EF_WEAPONRACK;
            // HangSellLimit fills SHOP_RACK_EFFECT and MoneySave fills SHOP_RACK_CAPACITY, one per
            // line.
            _Item.Context = StringTranslator.GetText("SHOP_RACK_EFFECT", _WeaponRackTemplate.HangSellLimit.ToString());
            _Item.Context += "\n";
            _Item.Context += StringTranslator.GetText("SHOP_RACK_CAPACITY", _WeaponRackTemplate.MoneySave.ToString());
            AddItemUI(m_WeaponRackUIGrid, _Item);
        }
        UIHelper.UIGridRePosition(m_WeaponRackUIGrid);


    }

    private void AddItemUI(UIGrid F_UIGrid, MarketFacilityItem Data)
    {
        // Clones the template under the grid through NGUITools.AddChild, then hands the data to
        // the clone's own component to draw itself.
        GameObject _GameObject = NGUITools.AddChild(F_UIGrid.gameObject, m_FacilityItemTemplate.gameObject);
        // The clone is named by ItemSort padded to three digits, so 7 becomes "007" and sorts
        // before "012" when names are compared as strings; values above 999 get more digits and
        // lose that ordering.
        _GameObject.name = Data.ItemSort.ToString("D3");
        MarketFacilityItemTemplate _MarketFacilityItemTemplate = _GameObject.GetComponent<MarketFacilityItemTemplate>();
        _MarketFacilityItemTemplate.OnShowMarketFacilityItemTemplateUI(Data);
    }

    /// <summary>
    /// Picks the scroll view of the first toggle found on, checked in the order anvil, building,
    /// hammer, weapon rack.
    /// </summary>
    private UIScrollView GetActiveingUIScrollView()
    {
        UIScrollView _UIScrollView = null;
        if (m_AnvilToggle.value == true)
        {
            _UIScrollView = m_AnvilUIScrollView;
        }
        else if (m_BuildingToggle.value == true)
        {
            _UIScrollView = m_BuildingUIScrollView;
        }
        else if (m_HammerToggle.value == true)
        {
            _UIScrollView = m_HammerUIScrollView;
        }
        else if (m_WeaponRackToggle.value == true)
        {
            _UIScrollView = m_WeaponRackUIScrollView;
        }

        // Reached when no toggle is on, or when the chosen tab's scroll view was not found in
        // Start; the null is still returned to the arrow handler.
        if (_UIScrollView == null)
        {
            Debug.LogError("_UIScrollView = null;");
        }

        return _UIScrollView;
    }
    #endregion
}
