/*
 * Shows a search window that lists NPC templates held by BraveSystem in four grids: all,
 * adventure, rare and legend, each inside its own content object and scroll view. Opening the
 * window first passes the base-class check, then shows the window and rebuilds every grid from
 * BraveSystem's current dictionaries. Each entry becomes a copy of a template item, configured
 * with the NPC data and the table's level-gap parameter. The arrow buttons scroll whichever
 * content is active. Closing, from the button or from the virtual back key polled each frame,
 * hides the window and switches the game to the town stage.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BraveSearchUI : QuamezoRootUI
{
    public const string LOG_SCOPE = "BraveSearchUI:";
    private static bool m_IsShowLog = false;

    /// <summary>
    /// Filled from BraveSystem by InitBraveData each time the window is opened; keyed by uint.
    /// </summary>
    private Dictionary<uint, EntityLibrary.NPCTemplate> m_BraveMap;
    private Dictionary<uint, EntityLibrary.NPCTemplate> m_BraveAdventureMap;
    private Dictionary<uint, EntityLibrary.NPCTemplate> m_BraveRareMap;
    private Dictionary<uint, EntityLibrary.NPCTemplate> m_BraveLegendMap;

    public GameObject m_BraveSearchItemTemplateGameObject;
    public UIGrid m_AllUIGrid;
    public UIGrid m_AdventureUIGrid;
    public UIGrid m_RareUIGrid;
    public UIGrid m_LegendUIGrid;

    public GameObject m_AllContent;
    public GameObject m_AdventureContent;
    public GameObject m_RareContent;
    public GameObject m_LegendContent;

    public UIScrollView m_AllScrollView;
    public UIScrollView m_AdventureScrollView;
    public UIScrollView m_RareScrollView;
    public UIScrollView m_LegendScrollView;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        _HandleVirtualBackKey();
    }

    public override void InitByAwake()
    {
        m_IsEnableBackgroundUI = true;
    }

    public override bool CheckGameObject()
    {
        string _LOG_SCOPE = LOG_SCOPE;
        if (m_IsShowLog) { Debug.Log(_LOG_SCOPE); }

        if (!m_BraveSearchItemTemplateGameObject ||
            !m_AllUIGrid ||
            !m_AdventureUIGrid ||
            !m_RareUIGrid ||
            !m_LegendUIGrid)
        {
            Debug.LogError(_LOG_SCOPE + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
        return true;
    }

    public override bool CheckData()
    {
        string _LOG_SCOPE = LOG_SCOPE;
        if (m_IsShowLog) { Debug.Log(_LOG_SCOPE); }
        return true;
    }

    /// <summary>
    /// Only the adventure, legend and rare grids are emptied here.
    /// </summary>
    public override void DefaultUI()
    {
        string _LOG_SCOPE = LOG_SCOPE;
        if (m_IsShowLog) { Debug.Log(_LOG_SCOPE); }

        if (!CheckGameObject()) { return; }

        UIHelper.DestoryChilds(m_AdventureUIGrid.gameObject);
        UIHelper.DestoryChilds(m_LegendUIGrid.gameObject);
        UIHelper.DestoryChilds(m_RareUIGrid.gameObject);
    }

    public override void DefaultParameter()
    {
    }

    /// <summary>
    /// 显示英雄搜索UI
    /// </summary>
    public void OnShowBraveSearchUI()
    {
        string _LOG_SCOPE = LOG_SCOPE + "OnShowBraveSearchUI, ";
        if (m_IsShowLog) { Debug.Log(_LOG_SCOPE); }

        // The rebuild runs on every successful open, so the grids match BraveSystem's data at that
        // moment.
        if (!IsCheckSuccess(true)) { return; }

        ShowHideUI(true);
        ReflashUI();
    }

    /// <summary>
    /// 隐藏英雄搜索UI
    /// </summary>
    public void OnHideBraveSearchUI()
    {
        string _LOG_SCOPE = LOG_SCOPE + "OnHideBraveSearchUI, ";
        if (m_IsShowLog) { Debug.Log(_LOG_SCOPE); }

        ShowHideUI(false);
    }

    private void ClearData()
    {
        string _LOG_SCOPE = LOG_SCOPE + "ClearData, ";
        if (m_IsShowLog) { Debug.Log(_LOG_SCOPE); }
    }

    public void OnClickCloseWindowUIButton()
    {
        string _LOG_SCOPE = LOG_SCOPE + "OnClickCloseWindowUIButton, ";
        if (m_IsShowLog) { Debug.Log(_LOG_SCOPE); }

        if (!IsCheckSuccess(true)) { return; }

        OnHideBraveSearchUI();
        // The virtual back key also reaches this method, so both ways of leaving the window end on
        // the town stage.
        Main.GetInstance().ChangeStage(TownStage.GetInstance());
    }


    public void OnClickRightArrowUIButton()
    {
        if (!IsCheckSuccess(true)) { return; }

        // A positive speed scrolls one way and the left button uses the negated value; both act
        // only on the scroll view returned by GetActiveingUIScrollView.
        float _scrollSpeed = 2f;

        UIScrollView _UIScrollView = GetActiveingUIScrollView();
        UIHelper.UIScrollViewScroll(_UIScrollView, _scrollSpeed);
    }

    public void OnClickLeftArrowUIButton()
    {
        if (!IsCheckSuccess(true)) { return; }

        float _scrollSpeed = -2f;

        UIScrollView _UIScrollView = GetActiveingUIScrollView();
        UIHelper.UIScrollViewScroll(_UIScrollView, _scrollSpeed);
    }

    private void _HandleVirtualBackKey()
    {
        string _LOG_SCOPE = "BraveSearchUI:_HandleVirtualBackKey:";
        // Nothing happens unless QuamezoHelper.IsUIAcceptVirtualBackBtn accepts this window; when
        // it does, the window is closed as if its close button had been clicked.
        if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this)) { return; }
        if (m_IsShowLog) { Debug.Log(_LOG_SCOPE + "press"); }
        OnClickCloseWindowUIButton();
    }
    /////////////////////////////////////////////////////////////////////////////////////////////
    /////////////////////////////////////////////////////////////////////////////////////////////
    /////////////////////////////////////////////////////////////////////////////////////////////

    private void ReflashUI()
    {
        string _LOG_SCOPE = LOG_SCOPE;
        if (m_IsShowLog) { Debug.Log(_LOG_SCOPE); }

        // The maps are fetched again before building, so changes made in BraveSystem since the
        // last open are picked up.
        InitBraveData();

        ReflashGridUI(m_BraveMap, m_AllUIGrid);
        ReflashGridUI(m_BraveAdventureMap, m_AdventureUIGrid);
        ReflashGridUI(m_BraveRareMap, m_RareUIGrid);
        ReflashGridUI(m_BraveLegendMap, m_LegendUIGrid);
    }

    private void InitBraveData()
    {
        string _LOG_SCOPE = LOG_SCOPE + "InitBraveData, ";
        if (m_IsShowLog) { Debug.Log(_LOG_SCOPE); }

        m_BraveMap = BraveSystem.GetInstance().m_BraveMap;
        m_BraveAdventureMap = BraveSystem.GetInstance().m_BraveAdventureMap;
        m_BraveRareMap = BraveSystem.GetInstance().m_BraveRareMap;
        m_BraveLegendMap = BraveSystem.GetInstance().m_BraveLegendMap;
    }

    private void ReflashGridUI(Dictionary<uint, EntityLibrary.NPCTemplate> Map, UIGrid F_UIGrid)
    {
        string _LOG_SCOPE = LOG_SCOPE + "ReflashGrid, ";
        if (m_IsShowLog) { Debug.Log(_LOG_SCOPE); }

        // The target grid and the template's BraveSearchItemTemplate component must both exist;
        // each one that is missing is logged, and the grid is left untouched.
        if (!F_UIGrid || !m_BraveSearchItemTemplateGameObject.GetComponent<BraveSearchItemTemplate>())
        {
            if (!F_UIGrid) { Debug.LogError(_LOG_SCOPE + "BraveSearchUIGrid is null"); }
            if (!m_BraveSearchItemTemplateGameObject.GetComponent<BraveSearchItemTemplate>()) { Debug.LogError(_LOG_SCOPE + "BraveSearchItemTemplate is null"); }
            return;
        }

        // Old items are destroyed first, so repeated opens do not stack duplicates.
        UIHelper.DestoryChilds(F_UIGrid.gameObject);

        if (m_IsShowLog)
        {
            Debug.Log(_LOG_SCOPE + "BraveSearchUIGrid:" + F_UIGrid.name
                 + ", Map.Count:" + Map.Count);
        }

        foreach (KeyValuePair<uint, EntityLibrary.NPCTemplate> _Kvp in Map)
        {
            // NGUITools.AddChild instantiates the template under the grid. Each copy is named by
            // the NPC's ID through GetBraveIDNumber and filled from a request that carries the
            // template and SearchNpcLvGap.
            GameObject _BraveSearchItemTemplateGameObject = NGUITools.AddChild(F_UIGrid.gameObject, m_BraveSearchItemTemplateGameObject);
            _BraveSearchItemTemplateGameObject.name = QuamezoHelper.GetBraveIDNumber(_Kvp.Value.ID);

            BraveSearchItemTemplate _BraveSearchItemTemplate = _BraveSearchItemTemplateGameObject.GetComponent<BraveSearchItemTemplate>();
            BraveSearchItemTemplateRequest _Request = new BraveSearchItemTemplateRequest(_Kvp.Value,
                    EntityLibrary.TableManager.GetParameterData().SearchNpcLvGap);
            _BraveSearchItemTemplate.OnShowBraveSearchItemTemplateUI(_Request);
        }
        // The grid is repositioned once, after all items have been added.
        UIHelper.UIGridRePosition(F_UIGrid);
    }

    /// <summary>
    /// Checks the contents in the order all, adventure, rare, legend and returns the scroll view of
    /// the first active one; if none is active it logs an error and returns null.
    /// </summary>
    private UIScrollView GetActiveingUIScrollView()
    {
        UIScrollView _UIScrollView = null;

        if (m_AllContent.activeInHierarchy)
        {
            _UIScrollView = m_AllScrollView;
        }
        else if (m_AdventureContent.activeInHierarchy)
        {
            _UIScrollView = m_AdventureScrollView;
        }
        else if (m_RareContent.activeInHierarchy)
        {
            _UIScrollView = m_RareScrollView;
        }
        else if (m_LegendContent.activeInHierarchy)
        {
            _UIScrollView = m_LegendScrollView;
        }

        if (_UIScrollView == null) { Debug.LogError("_UIScrollView = null;"); }

        return _UIScrollView;
    }

}
