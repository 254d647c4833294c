/*
 * Shows a panel listing three expansion-shop entries and closes it from a close button or a
 * virtual back press. OnShowMarketExpansionUI passes the inherited check gate, makes the panel
 * visible and rebuilds the grid. The rebuild destroys the old children, adds one clone of the item
 * template per expansion type and repositions the grid. Closing, whether from the button or from
 * the per-frame back-key poll in Update, goes through the same check and ends in
 * ShowHideUI(false).
 */
using System;
using UnityEngine;
using LitJson;
using EntityLibrary;

//ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
public class MarketExpansionUI : QuamezoRootUI
{
    public const String LOG_SCOPE = "MarketExpansionUI:";
    /// <summary>
    /// Prototype cloned once per grid entry; each clone then fills itself in through its own
    /// OnShowMarketExpansionItemTemplateUI.
    /// </summary>
    public MarketExpansionItemTemplate m_MarketExpansionItemTemplate;
    public UIGrid m_Expansion01UIGrid;

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    private static bool m_IsShowLog = false;
    void Start()
    {

    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    void Update()
    {
        // Polled every frame, so a back press closes the panel on the frame the helper reports
        // that this UI accepts it.
        _HandleVirtualBackKey();
    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public override void InitByAwake()
    {
    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public override bool CheckGameObject()
    {
        String _logScope = LOG_SCOPE;
        if (true == m_IsShowLog)
        {
            Debug.Log(_logScope);
        }

        // DefaultUI relies on this result before it touches the grid, so a missing reference stops
        // it here instead of failing on the grid.
        if (null == m_MarketExpansionItemTemplate || null == m_Expansion01UIGrid)
        {
            Debug.LogError(_logScope + "GameObject UIButton Or UISprite Or UILabel is null");
            return (false);
        }

        return (true);
    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public override bool CheckData()
    {
        String _logScope = LOG_SCOPE;
        if (true == m_IsShowLog)
        {
            Debug.Log(_logScope);
        }

        return (true);
    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public override void DefaultUI()
    {
        String _logScope = LOG_SCOPE;
        if (true == m_IsShowLog)
        {
            Debug.Log(_logScope);
        }

        if (false == CheckGameObject())
        {
            return;
        }

        // Empties the grid so that no entries from an earlier show remain while the panel is in
        // its default state.
        UIHelper.DestoryChilds(m_Expansion01UIGrid.gameObject);
    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public override void DefaultParameter()
    {
    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public void OnShowMarketExpansionUI()
    {
        String _logScope = "MarketExpansionUI:OnShowMarketExpansionUI, ";
        if (true == m_IsShowLog)
        {
            Debug.Log(_logScope);
        }

        // The inherited check gates the whole show; on failure the panel keeps its current
        // visibility and the grid is not rebuilt.
        if (false == IsCheckSuccess(true))
        {
            return;
        }

        ShowHideUI(true);
        ReflashUI();
    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public void OnHideMarketExpansionUI()
    {
        String _logScope = "MarketExpansionUI:OnHideMarketExpansionUI, ";
        if (true == m_IsShowLog)
        {
            Debug.Log(_logScope);
        }

        ShowHideUI(false);
    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public void OnClickCloseWindowUIButton()
    {
        String _logScope = "MarketExpansionUI:OnClickCloseWindowUIButton, ";
        if (true == m_IsShowLog)
        {
            Debug.Log(_logScope);
        }

        if (false == IsCheckSuccess(true))
        {
            return;
        }

        OnHideMarketExpansionUI();
    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    private void _HandleVirtualBackKey()
    {
        String _resultStr = "MarketExpansionUI:_HandleVirtualBackKey:";

        if (false == QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
        {
            return;
        }

        if (true == m_IsShowLog)
        {
            Debug.Log(_resultStr + "press");
        }

        // A back press takes the same route as tapping the close button, including its check gate.
        OnClickCloseWindowUIButton();
    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    private void ReflashUI()
    {
        String _logScope = MarketExpansionUI.LOG_SCOPE;
        if (true == m_IsShowLog)
        {
            Debug.Log(_logScope);
        }

        ReflashGridUI();
    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    private void ReflashGridUI()
    {
        // Clearing first keeps repeated shows from stacking entries; without it each show would
        // add three more children.
        UIHelper.DestoryChilds(m_Expansion01UIGrid.gameObject);

        // Entries are added in this order, and the repositioning below lays out whatever children
        // are present at that point.
        AddItemUI(EExpansionShopType.EEST_FRIEND_ADD);
        AddItemUI(EExpansionShopType.EEST_CARD_ADD);
        AddItemUI(EExpansionShopType.EEST_RACE_ADD);

        UIHelper.UIGridRePosition(m_Expansion01UIGrid);
    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    private void AddItemUI(EExpansionShopType F_EExpansionShopType)
    {
        GameObject _goItem = NGUITools.AddChild(m_Expansion01UIGrid.gameObject, m_MarketExpansionItemTemplate.gameObject);
        // The child is named after the numeric enum value padded to three digits, so a value of 2
        // gives "002".
        _goItem.name = ((uint)F_EExpansionShopType).ToString("D3");

        MarketExpansionItemTemplate _sd_pMarketExpansionItemTemplate = _goItem.GetComponent<MarketExpansionItemTemplate>() as MarketExpansionItemTemplate;
        // The clone receives its expansion type and sets up its own content from it.
        _sd_pMarketExpansionItemTemplate.OnShowMarketExpansionItemTemplateUI(F_EExpansionShopType);
    }
}
