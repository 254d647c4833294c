/*
 * Runs a card-management lobby screen. It shows a paged lounge list of every owned card beside
 * three five-slot teams, and its stages hand off to the fire, training, evolution, skill-learning
 * and equipment panels. TranslateMap copies card data from GameClient into index-keyed maps. Item
 * objects are then built from prefab templates into grids at most ten new items per call:
 * ReflashUI starts a full rebuild, UpdateUI starts a reconcile against existing objects, and
 * Update polls two completion flags to continue either one. When a build finishes, reassigning
 * BraveLobbyStage runs _UpdateStageUI, which reapplies checkbox and long-press rules, re-sorts and
 * pages the lounge, and shows the stage's panel. In the base stage, OnClickCheck turns checkbox
 * combinations into team edits, writes them into the team maps and sends them with
 * OnCardTeamChangeAPI; the success callback rereads the maps and refreshes without a full rebuild.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using EntityLibrary;
using LitJson;
using APIResult;

/// <summary>
/// Inherits QuamezoRootUI; InitByAwake, CheckGameObject, CheckData, DefaultUI and DefaultParameter
/// override its members.
/// </summary>
public class BraveLobbyUI : QuamezoRootUI
{
    /// <summary>
    /// Picks which list an operation targets: the lounge, one of the three teams, or, in GetMap
    /// only, the training panel's map. The lookup helpers below log an out-of-range error for the
    /// other values.
    /// </summary>
    public enum ETeamType
    {
        ET_LOUNGE = 1,
        ET_HIT_TEAM,
        ET_DEFENSIVE_TEAM,
        ET_CRUSADERS_TEAM,
        ET_TREANIMG,
        ET_EVOLUTION,
        ET_SKILL_LEARNING
    }

    /// <summary>
    /// The stage decides which checkbox rules, long-press tips, lounge filtering and function panel
    /// apply; _UpdateStageUI maps each value to its layout.
    /// </summary>
    public enum EBraveLobbyModeStage
    {
        EM_BASE = 1,    //这个功能号-1
        EM_FIRE,        //这个功能号-2
        EM_TRAINING,        //这个功能号-3
        EM_EVOLUTION,       //这个功能号-4
        EM_SKILL_LEARNING,  //这个功能号-5
        EM_EQUIPMENT,       //这个功能号-6
    }
    /// <summary>
    /// Backing field; writing it directly skips _UpdateStageUI.
    /// </summary>
    private EBraveLobbyModeStage m_BraveLobbyStage = EBraveLobbyModeStage.EM_BASE;
    /// <summary>
    /// Every assignment runs _UpdateStageUI, even one that stores the current value.
    /// CreateUIGridByLounge and ChangeUIGridByLounge assign the field to itself through this
    /// property to refresh the screen once their build is complete.
    /// </summary>
    public EBraveLobbyModeStage BraveLobbyStage
    {
        get { return m_BraveLobbyStage; }
        set
        {
            m_BraveLobbyStage = value; _UpdateStageUI();
        }
    }

    public const string LOG_SCOPE = "BraveLobbyUI:";

    /// <summary>
    /// Classifies how many team and lounge checkboxes are ticked. GetECheckNumType picks one value,
    /// and the base-mode button logic and team-tab fade switch on it.
    /// </summary>
    public enum ECheckNumType
    {
        EM_ZERO = 0,
        EM_ONE_TEAM_ZERO_LOUNGE,
        EM_ZERO_TEAM_ONE_LOUNGE,
        EM_ONE_TEAM_ONE_LOUNGE,
        EM_GREATER_ONE_TEAM_ZERO_LOUNGE,
        EM_ZERO_TEAM_GEATER_ONE_LOUNGE,
        EM_ALL
    };
    /// <summary>
    /// Sort key read from LobbyStage.m_Sort by SortLounge when it builds each lounge item's
    /// sortable name.
    /// </summary>
    public enum ESortType
    {
        ES_TIME = 1,
        ES_STAR,
        ES_RANK,
        ES_LV,
        ES_ATK,
        ES_DEF,
        ES_MAG,
        ES_TOTAL,
    }
    private const string CardTeamChangeAPIFunctionName = "OnCardTeamChangeAPI";
    /// <summary>
    /// The constants hold the exact names of the callback methods below and travel with each
    /// request together with this GameObject, so a renamed handler needs its constant changed too.
    /// </summary>
    private const string CardTeamChangeAPISuccessFunctionName = "OnCardTeamChangeAPISuccess";
    private const string CardTeamChangeAPIFailFunctionName = "OnCardTeamChangeAPIFail";
    private const string CardsInfoAPIFunctionName = "OnCardsInfoAPI";
    private const string CardsInfoAPISuccessFunctionName = "OnCardsInfoAPISuccess";
    private const string CardsInfoAPIFailFunctionName = "OnCardsInfoAPIFail";
    /// <summary>
    /// Team size. TranslateMap fills each team map with exactly this many slots, and OnClickCheck
    /// ignores clicks when the shown team's map holds a different count.
    /// </summary>
    private const int m_TeamCount = 5;
    /// <summary>
    /// Used both as the page size in ShowLoungeUI and as the most new lounge items a batched build
    /// creates per call.
    /// </summary>
    private const int PER_PAGE_CARD_COUNT = 10;
    private const float m_OnClickCheckCDTime = 0.5f;
    private static bool m_IsShowLog = false;

    /// <summary>
    /// The key is the card's index in GameClient.CardsDataList, as assigned by TranslateMap. A
    /// value can be null when the list held null there.
    /// </summary>
    public Dictionary<int, APIResult.CardsData> m_LoungeMap = new Dictionary<int, APIResult.CardsData>();
    /// <summary>
    /// After TranslateMap each team map has keys 0 to m_TeamCount-1. An emptied slot keeps its key
    /// with a null value instead of being removed.
    /// </summary>
    private Dictionary<int, APIResult.CardsData> m_AtkTeamMap = new Dictionary<int, APIResult.CardsData>();
    private Dictionary<int, APIResult.CardsData> m_DefTeamMap = new Dictionary<int, APIResult.CardsData>();
    private Dictionary<int, APIResult.CardsData> m_AdvTeamMap = new Dictionary<int, APIResult.CardsData>();
    /// <summary>
    /// Lounge item objects keyed like m_LoungeMap. ChangeUIGridByLounge may clear and rebuild it
    /// while the objects stay in the grids, so between passes it can lack items that still exist.
    /// </summary>
    public Dictionary<int, LoungeItemTemplate> m_LoungeItemMap = new Dictionary<int, LoungeItemTemplate>();
    /// <summary>
    /// Team slot objects keyed by slot index. CreateUIGridByTeam destroys and recreates them each
    /// time a lounge build finishes.
    /// </summary>
    private Dictionary<int, TeamItemTemplate> m_AtkTeamItemMap = new Dictionary<int, TeamItemTemplate>();
    private Dictionary<int, TeamItemTemplate> m_DefTeamItemMap = new Dictionary<int, TeamItemTemplate>();
    private Dictionary<int, TeamItemTemplate> m_AdvTeamItemMap = new Dictionary<int, TeamItemTemplate>();

    /// <summary>
    /// Scratch list reused by both change methods to gather items to destroy; it is cleared at the
    /// start of each pass, and the lounge pass reads its Count afterwards to clear the item map and
    /// to choose the final refresh.
    /// </summary>
    private List<LoungeItemTemplate> m_DeleteContainer = new List<LoungeItemTemplate>();
    /// <summary>
    /// Sort names made by SortLounge for the items that passed its filter, and the objects behind
    /// those names. ShowLoungeUI sorts the names to decide which objects belong to each page.
    /// </summary>
    private List<string> m_LoungeItemNameList = new List<string>();
    private Dictionary<string, GameObject> m_LoungeItemNameMap = new Dictionary<string, GameObject>();

    /// <summary>
    /// Current lounge page, one-based once a page is shown. SortLounge resets it to zero so the
    /// ShowLoungeUI(true) that follows lands on page 1.
    /// </summary>
    private int m_LoungePage = 0;
    private StarLimitMsgUI m_StarLimitMsgUI;
    /// <summary>
    /// False while a batched full build still has items to create; Update keeps calling
    /// CreateUIGridByLounge until it returns true.
    /// </summary>
    private bool m_CreateLoungeUpdateEnd = true;
    /// <summary>
    /// False while an incremental pass still has items to create; Update keeps calling
    /// ChangeUIGridByLounge until it returns true.
    /// </summary>
    private bool m_ChangeLoungeUpdateEnd = true;
    /// <summary>
    /// Lounge toggle that was active when ShowLoungeUI last ran; the untick pass there spares it.
    /// </summary>
    private UIToggle m_UIToggleCurrent;

    public int TeamToggleGroup = 58;
    /// <summary>
    /// Applied to lounge checkboxes by _UpdateStageUI. NGUI toggles that share a non-zero group act
    /// as a single choice. Group 0, set for the fire and training stages, lets several lounge cards
    /// be ticked at once.
    /// </summary>
    public int LoungeToggleGroup = 59;
    public GameObject m_RightArrowUIButton;
    public GameObject m_LeftArrowUIButton;
    public UILabel m_PageNumUILabel;

    public GameObject m_LoadingMaskPanel;

    public TeamItemTemplate m_TeamItemTemplate;
    public LoungeItemTemplate m_LoungeItemTemplate;

    /// <summary>
    /// Parking grid for lounge items that SortLounge filters out. InitByAwake hides it, so parked
    /// items are never visible.
    /// </summary>
    public GameObject m_LoungeTempUIGrid;
    /// <summary>
    /// The only visible lounge grid; ShowLoungeUI fills it with the items of the current page.
    /// </summary>
    public UIGrid m_RealShowLoungeUIGrid;
    /// <summary>
    /// Holds every lounge item that is neither on the current page nor parked. It is hidden, and
    /// batched builds create new items here.
    /// </summary>
    public UIGrid m_AllLoungeUIGrid;
    public UIGrid m_HitTeamUIGrid;
    public UIGrid m_DefensiveTeamUIGrid;
    public UIGrid m_CrusadersTeamUIGrid;
    public GameObject m_ContentHitTeam;
    public GameObject m_ContentDefensiveTeam;
    public GameObject m_ContentCrusadersTeam;

    public UILabel m_StarLimitUILabel;
    public UILabel m_LoungeLimitUILabel;
    public UILabel m_TotalAttackUILabel;
    public UILabel m_TotalDefenceUILabel;
    public UILabel m_TotalMagicUILabel;

    public GameObject m_LeaveTeamUIButton;
    public GameObject m_BatchFireUIButton;
    public GameObject m_TrainingUIButton;
    public GameObject m_EvolutionUIButton;
    public GameObject m_SkillLearningUIButton;
    public GameObject m_EquipmentUIButton;
    public GameObject m_MarketExpansionUIButton;
    public GameObject m_TeamMaskPanel;
    public GameObject m_TeamGroupFade;

    public GameObject m_TeamGroup;
    public GameObject m_LoungeGroup;
    public GameObject m_FunctionGroup;
    public BraveLobbyTrainingUI m_BraveLobbyTrainingUI;
    public BraveLobbyFireUI m_BraveLobbyFireUI;
    public BraveLobbyEvolutionUI m_BraveLobbyEvolutionUI;
    public BraveLobbyEquipmentUI m_BraveLobbyEquipmentUI;
    public BraveLobbySkillLearningUI m_BraveLobbySkillLearningUI;
    public BraveLobbySortUI m_BraveLobbySortUI;

    public SuccessFXPanel m_SuccessFXPanel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
        // Each frame continues any unfinished batched build. For example, 25 lounge cards after
        // ReflashUI take three frames that create 10, 10 and 5 items; the third call finishes and
        // returns true, which stops the polling.
        if( !m_CreateLoungeUpdateEnd )
        {
            m_CreateLoungeUpdateEnd = CreateUIGridByLounge( false, PER_PAGE_CARD_COUNT );
        }
        if( !m_ChangeLoungeUpdateEnd )
        {
            m_ChangeLoungeUpdateEnd = ChangeUIGridByLounge( PER_PAGE_CARD_COUNT );
        }
        
        // Sends the card-info request only while TownUI.m_bGetCardsInfo is false; its success
        // handler rebuilds the whole screen.
        _HendleGetCardsInfo();
	}

    override public void InitByAwake()
    {
        // Starts both prefabs and all existing items with group 0, so checkboxes stay independent
        // until _UpdateStageUI sets the lounge group.
        SetToggleGroupByItemTemplate( ETeamType.ET_LOUNGE, 0 );
        SetToggleGroupByItemTemplate( ETeamType.ET_HIT_TEAM, 0 );
        SetToggleGroupByItemTemplate( ETeamType.ET_DEFENSIVE_TEAM, 0 );
        SetToggleGroupByItemTemplate( ETeamType.ET_CRUSADERS_TEAM, 0 );

        m_BraveLobbySortUI.gameObject.SetActive( false );

        // The parking and full lounge grids only store items; the page grid is the one kept
        // visible.
        m_LoungeTempUIGrid.gameObject.SetActive( false );
        m_AllLoungeUIGrid.gameObject.SetActive( false );
        m_AllLoungeUIGrid.hideInactive = false;

        m_RealShowLoungeUIGrid.gameObject.SetActive( true );
        m_AllLoungeUIGrid.hideInactive = false;
    }

    override public bool CheckGameObject()
    {
        const string LOG_TITLE = LOG_SCOPE + "CheckGameObject:";
        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }

        // Unity's bool conversion makes each test fail for an unassigned or destroyed reference.
        // One missing reference is enough to log an error and return false, and DefaultUI then
        // does nothing.
        if( !m_LoungeItemTemplate || !m_LoungeItemTemplate || !m_AllLoungeUIGrid ||
            !m_HitTeamUIGrid || !m_DefensiveTeamUIGrid || !m_CrusadersTeamUIGrid ||
            !m_ContentHitTeam || !m_ContentDefensiveTeam || !m_ContentCrusadersTeam ||
            !m_StarLimitUILabel || !m_LoungeLimitUILabel ||
            !m_TotalAttackUILabel || !m_TotalDefenceUILabel || !m_TotalMagicUILabel ||
            !m_LeaveTeamUIButton || !m_BatchFireUIButton || !m_TrainingUIButton ||
            !m_EvolutionUIButton || !m_SkillLearningUIButton || !m_EquipmentUIButton ||
            !m_BraveLobbyFireUI || !m_BraveLobbyEvolutionUI || !m_BraveLobbyEquipmentUI ||
            !m_BraveLobbySkillLearningUI || !m_BraveLobbySortUI || !m_SuccessFXPanel )
        {
            Debug.LogError( LOG_TITLE + "GameObject UIButton Or UISprite Or UILabel is null" );
            return false;
        }
        return true;
    }

    override public bool CheckData()
    {
        return true;
    }

    override public void DefaultUI()
    {
        const string LOG_TITLE = LOG_SCOPE + "DefaultUI:";
        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }

        if( !CheckGameObject() )
        {
            return;
        }

        // Destroys the team grids' objects only; DefaultParameter clears their item maps, and
        // CreateUIGridByTeam clears them again when it rebuilds.
        UIHelper.DestoryChilds( m_HitTeamUIGrid.gameObject );
        UIHelper.DestoryChilds( m_CrusadersTeamUIGrid.gameObject );
        UIHelper.DestoryChilds( m_DefensiveTeamUIGrid.gameObject );
        UIHelper.DestoryChilds( m_CrusadersTeamUIGrid.gameObject );
    }

    override public void DefaultParameter()
    {
        // Empties every data map and item map. On a full refresh OnShowBraveLobbyUI calls this
        // just before TranslateMap refills the data maps.
        m_LoungeMap.Clear();
        m_AtkTeamMap.Clear();
        m_DefTeamMap.Clear();
        m_AdvTeamMap.Clear();
        m_LoungeItemMap.Clear();
        m_AtkTeamItemMap.Clear();
        m_DefTeamItemMap.Clear();
        m_AdvTeamItemMap.Clear();
    }

    /// <summary>
    /// Batched full build of the lounge. A call with First true prepares the build and returns
    /// false so that Update takes over. Each later call creates items for up to PerUpdateCountLimit
    /// keys that are not yet in m_LoungeItemMap. It returns false while any key still lacks an
    /// item, and true from the call that completes the build.
    /// </summary>
    public bool CreateUIGridByLounge( bool First, int PerUpdateCountLimit = PER_PAGE_CARD_COUNT )
    {
        const string LOG_TITLE = LOG_SCOPE + "CreateUIGridByLounge:";

        // The first call only clears: it shows the loading mask, destroys the children of both
        // lounge grids and empties the item map. Creation starts with the next Update.
        if ( First )
        {
            ShowLoadingMask( true );

            UIHelper.DestoryChilds( m_AllLoungeUIGrid.gameObject );
            UIHelper.DestoryChilds( m_RealShowLoungeUIGrid.gameObject );
            m_LoungeItemMap.Clear();
            return false;
        }

        int ti = 0;
        foreach( KeyValuePair<int, APIResult.CardsData> _Pair in m_LoungeMap )
        {
            // Keys that already have an item were created in an earlier frame, so each call spends
            // its budget on new keys only.
            if( !( m_LoungeItemMap.ContainsKey( _Pair.Key ) ) )
            {
                if( ti < PerUpdateCountLimit )
                {
                    AddCardByLounge( _Pair.Key, m_AllLoungeUIGrid, m_LoungeItemMap, m_LoungeMap );
                    UpdateCard( ETeamType.ET_LOUNGE, _Pair.Key, _Pair.Value );
                    ti++;
                }
                else
                {
                    // The budget is spent and at least one key still lacks an item, so this call
                    // stops and the next Update continues from there.
                    return false;
                }
            }
        }

        // Reached only when every key has an item: hide the mask, rebuild the three teams, refresh
        // the labels and the expansion button, then trigger the stage refresh.
        ShowLoadingMask( false );

        CreateUIGridByTeam( ETeamType.ET_HIT_TEAM );
        CreateUIGridByTeam( ETeamType.ET_DEFENSIVE_TEAM );
        CreateUIGridByTeam( ETeamType.ET_CRUSADERS_TEAM );

        UpdateLoungeInfo( );
        UpdateTeamInfo();
        CheckStarLimit();

        // The self-assignment goes through the property and runs _UpdateStageUI, which sorts and
        // pages the lounge and applies the stage's checkbox rules now that every item exists.
        BraveLobbyStage = m_BraveLobbyStage;

        return true;
    }

    /// <summary>
    /// Incremental rebuild that keeps existing lounge objects. It destroys items whose data is no
    /// longer in m_LoungeMap, re-keys the survivors and creates up to PerUpdateCountLimit missing
    /// items per call, returning false while creations remain. UpdateUI calls it once directly and
    /// Update repeats it until it returns true. Each repeat shows the mask and merges the grids
    /// again.
    /// </summary>
    public bool ChangeUIGridByLounge( int PerUpdateCountLimit = PER_PAGE_CARD_COUNT )
    {
        const string LOG_TITLE = LOG_SCOPE + "ChangeUIGridByLounge:";

        ShowLoadingMask( true );

        // Brings items back from the page grid and the parking grid, so the scans below see every
        // lounge object.
        MergeLoungeUIGrid();

        UIGrid _F_UIGrid = m_AllLoungeUIGrid;
        Dictionary<int, APIResult.CardsData> _F_Map = m_LoungeMap;
        Dictionary<int, LoungeItemTemplate> _F_ItemMap = m_LoungeItemMap;

        m_DeleteContainer.Clear();
        // An item survives only if its m_CardsData is == to some value in the map. Any item whose
        // data object is not among the map's current values is queued for destruction.
        for( int ti = 0; ti < _F_UIGrid.transform.childCount; ti++ )
        {
            LoungeItemTemplate _LLoungeItemTemplate = _F_UIGrid.transform.GetChild( ti ).gameObject.GetComponent<LoungeItemTemplate>();
            APIResult.CardsData _LCardsData = _LLoungeItemTemplate.m_CardsData;

            bool _F_IsDelete = true;
            foreach( KeyValuePair<int, APIResult.CardsData> _Pair in _F_Map )
            {
                if( _LCardsData == _Pair.Value )
                {
                    _F_IsDelete = false;
                    break;
                }
            }

            if( _F_IsDelete )
            {
                m_DeleteContainer.Add( _LLoungeItemTemplate );
            }
        }
        for( int ti = 0; ti < m_DeleteContainer.Count; ti++ )
        {
            LoungeItemTemplate _LLoungeItemTemplate = m_DeleteContainer[ti];
            NGUITools.Destroy( _LLoungeItemTemplate.gameObject );
        }

        // Deleting breaks the key-to-item pairing, so the whole item map is cleared. The loop
        // below then re-keys the survivors and creates the rest.
        if( m_DeleteContainer.Count != 0 )
        {
            _F_ItemMap.Clear();
        }

        int tj = 0;
        // For each map entry, the loop looks for an existing object that holds the same data. If
        // none does and budget remains, it creates one.
        foreach( KeyValuePair<int, APIResult.CardsData> _Pair in _F_Map )
        {
            bool _F_IsCreate = true;
            for( int ti = 0; ti < _F_UIGrid.transform.childCount; ti++ )
            {
                LoungeItemTemplate _LLoungeItemTemplate = _F_UIGrid.transform.GetChild( ti ).gameObject.GetComponent<LoungeItemTemplate>();
                APIResult.CardsData _LCardsData = _LLoungeItemTemplate.m_CardsData;

                if( _LCardsData == _Pair.Value )
                {
                    _F_IsCreate = false;

                    // Re-keys a kept item missing from the map (cleared after deletions, in this pass or an
                    // earlier one) and redraws it; without deletions UpdateAllCard redraws everything at the end.
                    if( !( _F_ItemMap.ContainsKey( _Pair.Key ) ) )
                    {
                        _F_ItemMap.Add( _Pair.Key, _LLoungeItemTemplate );
                        UpdateCard( ETeamType.ET_LOUNGE, _Pair.Key, _Pair.Value );
                    }
                    break;
                }
            }
            // tj counts the items created in this call. With a limit of 10, for example, the
            // eleventh missing key makes the call return false, and the next pass resumes with it.
            if( _F_IsCreate && !( _F_ItemMap.ContainsKey( _Pair.Key ) ) )
            {
                if( tj < PerUpdateCountLimit )
                {
                    AddCardByLounge( _Pair.Key, _F_UIGrid, _F_ItemMap, _F_Map );
                    UpdateCard( ETeamType.ET_LOUNGE, _Pair.Key, _Pair.Value );
                    tj++;
                }
                else
                {
                    return false;
                }
            }
        }

        ShowLoadingMask( false );

        if( m_DeleteContainer.Count == 0 )
        {
            UpdateAllCard( ETeamType.ET_LOUNGE );
        }
        // Team grids are rebuilt from scratch each time, unlike the lounge.
        CreateUIGridByTeam( ETeamType.ET_HIT_TEAM );
        CreateUIGridByTeam( ETeamType.ET_DEFENSIVE_TEAM );
        CreateUIGridByTeam( ETeamType.ET_CRUSADERS_TEAM );

        UpdateLoungeInfo( );
        UpdateTeamInfo();
        CheckStarLimit();

        BraveLobbyStage = m_BraveLobbyStage;

        return true;
    }

    /// <summary>
    /// Full rebuild for a grid and maps passed in by the caller, such as the training panel's. It
    /// destroys the grid's children, clears the item map and creates an item for every entry in one
    /// call, with no per-frame limit. It then repositions the grid.
    /// </summary>
    public void CreateUIGridByLoungeByTraining( UIGrid _F_UIGrid, Dictionary<int, APIResult.CardsData> _F_Map, Dictionary<int, LoungeItemTemplate> _F_ItemMap )
    {
        const string LOG_TITLE = LOG_SCOPE + "CreateUIGridByLoungeByTraining:";

        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }


        UIHelper.DestoryChilds( _F_UIGrid.gameObject );
        _F_ItemMap.Clear();

        foreach( KeyValuePair<int, APIResult.CardsData> _Pair in _F_Map )
        {
            AddCardByLounge( _Pair.Key, _F_UIGrid, _F_ItemMap, _F_Map );
        }

        UIHelper.UIGridRePosition( _F_UIGrid );
    }

    /// <summary>
    /// Incremental counterpart for a grid passed in by the caller. It destroys items whose data no
    /// longer appears in the map, re-keys each surviving object under the entry that holds its
    /// data, and creates items only for entries that have no object. It has no per-frame limit and
    /// completes in one call.
    /// </summary>
    public void ChangeUIGridByLoungeByTraining( UIGrid _F_UIGrid, Dictionary<int, APIResult.CardsData> _F_Map, Dictionary<int, LoungeItemTemplate> _F_ItemMap )
    {
        UIGrid _LUIGrid = _F_UIGrid;
        Dictionary<int, APIResult.CardsData> _LMap = _F_Map;
        Dictionary<int, LoungeItemTemplate> _LItemMap = _F_ItemMap;

        m_DeleteContainer.Clear();
        for( int ti = 0; ti < _LUIGrid.transform.childCount; ti++ )
        {
            LoungeItemTemplate _LLoungeItemTemplate = _LUIGrid.transform.GetChild( ti ).gameObject.GetComponent<LoungeItemTemplate>();
            APIResult.CardsData _LCardsData = _LLoungeItemTemplate.m_CardsData;

            Boolean _F_IsDelete = true;
            foreach( KeyValuePair<int, APIResult.CardsData> _Pair in _LMap )
            {
                if( _LCardsData == _Pair.Value )
                {
                    _F_IsDelete = false;
                    continue;
                }
            }

            if( _F_IsDelete )
            {
                m_DeleteContainer.Add( _LLoungeItemTemplate );
            }
        }
        for( int ti = 0; ti < m_DeleteContainer.Count; ti++ )
        {
            LoungeItemTemplate _LLoungeItemTemplate = m_DeleteContainer[ti];
            NGUITools.Destroy( _LLoungeItemTemplate.gameObject );
        }

        // Cleared every time, so the loop below re-adds each key whether or not anything was
        // deleted.
        _LItemMap.Clear();

        foreach( KeyValuePair<int, APIResult.CardsData> _Pair in _LMap )
        {
            Boolean _F_IsCreate = true;
            for( int ti = 0; ti < _LUIGrid.transform.childCount; ti++ )
            {
                LoungeItemTemplate _LLoungeItemTemplate = _LUIGrid.transform.GetChild( ti ).gameObject.GetComponent<LoungeItemTemplate>();
                APIResult.CardsData _LCardsData = _LLoungeItemTemplate.m_CardsData;

                if( _LCardsData == _Pair.Value )
                {
                    _F_IsCreate = false;
                    _LItemMap.Add( _Pair.Key, _LLoungeItemTemplate );
                    break;
                }
            }
            if( _F_IsCreate && !( _LItemMap.ContainsKey( _Pair.Key ) ) )
            {
                AddCardByLounge( _Pair.Key, _LUIGrid, _LItemMap, _LMap );
            }
        }

        UIHelper.UIGridRePosition( _LUIGrid );
    }

    #region 卡牌添加和刷新
    /// <summary>
    /// Redraws every item of one list from its data map, pairing items and data by key.
    /// </summary>
    private void UpdateAllCard( ETeamType Type )
    {
        Dictionary<int, APIResult.CardsData> _Map = GetMap( Type );

        foreach( KeyValuePair<int, APIResult.CardsData> _Pair in _Map )
        {
            UpdateCard( Type, _Pair.Key, _Pair.Value );
        }
    }
    /// <summary>
    /// Pushes one entry's data into the item registered under the same key. Team items receive
    /// ET_TEAM, their team type and slot key, and the data may be null for an empty slot. Lounge
    /// items receive their key and data. When no item is registered under the key, the method logs
    /// the key and the map size and returns.
    /// </summary>
    private void UpdateCard( ETeamType Type, int F_ServerSortIndex, APIResult.CardsData F_CardsData )
    {
        if( IsTeam( Type ) )
        {
            Dictionary<int, TeamItemTemplate> _Map = GetTeamItemMap( Type  );

            TeamItemTemplate _ItemTemplate = null;
            if( !( _Map.TryGetValue( F_ServerSortIndex, out _ItemTemplate) ) )
            {
                Debug.Log( ", ServerSortIndex:" + F_ServerSortIndex + ", _Map:" + _Map.Count );
                return;
            }
            _ItemTemplate.OnShowTeamItemTemplateUI( TeamItemTemplate.EType.ET_TEAM, F_CardsData, Type, F_ServerSortIndex );
        }
        else
            if( Type == ETeamType.ET_LOUNGE )
            {
                Dictionary<int, LoungeItemTemplate> _Map = m_LoungeItemMap;

                LoungeItemTemplate _ItemTemplate = null;
                if( !( _Map.TryGetValue( F_ServerSortIndex, out _ItemTemplate ) ) )
                {
                    Debug.Log( ", ServerSortIndex:" + F_ServerSortIndex + ", _Map:" + _Map.Count );
                    return;
                }
                _ItemTemplate.OnShowLoungeItemTemplateUIByLounge( F_ServerSortIndex, F_CardsData );
            }
    }

    /// <summary>
    /// Decides whether one lounge item's checkbox can be ticked in the current stage. A card that
    /// sits in any team is blocked in every non-base stage, and in the base stage only while a team
    /// card is ticked. Other cards follow the stage's own test: in base an item-type card is
    /// blocked while a team card is ticked, and in the equipment stage every card is blocked.
    /// </summary>
    private void UpdateLoungeCardDataCheckbox( LoungeItemTemplate _LoungeItemTemplate, List<TeamItemTemplate> _TeamItemCheckList )
    {
        APIResult.CardsData _CardsData = _LoungeItemTemplate.m_CardsData;
        bool _IsCanCheck = true;

        // ContainsValue scans every slot of each team map, so the test covers all three teams, not
        // only the one on screen.
        if( m_AtkTeamMap.ContainsValue( _CardsData ) || m_DefTeamMap.ContainsValue( _CardsData ) || m_AdvTeamMap.ContainsValue( _CardsData ) )
        {
            switch( BraveLobbyStage )
            {
                case EBraveLobbyModeStage.EM_BASE:
                    {
                        // A null list, which GetCheckCardsByTeam returns when the team content is
                        // inactive, counts as no team card ticked.
                        if( _TeamItemCheckList != null && _TeamItemCheckList.Count != 0 )
                        {
                            _IsCanCheck = false;
                        }
                    }
                    break;
                case EBraveLobbyModeStage.EM_FIRE:
                    {
                        _IsCanCheck = false;
                    }
                    break;
                case EBraveLobbyModeStage.EM_SKILL_LEARNING:
                    {
                        _IsCanCheck = false;
                    }
                    break;
                case EBraveLobbyModeStage.EM_TRAINING:
                    {
                        _IsCanCheck = false;
                    }
                    break;
                case EBraveLobbyModeStage.EM_EVOLUTION:
                    {
                        _IsCanCheck = false;
                    }
                    break;
                case EBraveLobbyModeStage.EM_EQUIPMENT:
                    {
                        _IsCanCheck = false;
                    }
                    break;
                default:
                    {
                        Debug.LogError( "out of range" );
                    }
                    break;

            }
        }
        else
        {
            EntityLibrary.CardNPCTemplate _CardTemplate = EntityLibrary.TableManager.GetCardNPCTemplate( (uint) _CardsData.CardId );

            switch( BraveLobbyStage )
            {
                case EBraveLobbyModeStage.EM_BASE:
                    {
                        // Item-type cards can't go into a team slot, so they are locked while a
                        // team slot is ticked.
                        if( _TeamItemCheckList != null && _TeamItemCheckList.Count != 0 && _CardTemplate.Type == (uint) EBraveType.EBT_ITEM )
                        {
                            _IsCanCheck = false;
                        }
                    }
                    break;
                case EBraveLobbyModeStage.EM_FIRE:
                    {
                        _IsCanCheck = IsEnabledCheckBoxByFire( _CardsData );
                    }
                    break;
                case EBraveLobbyModeStage.EM_SKILL_LEARNING:
                    {
                        _IsCanCheck = IsEnabledCheckBoxBySkillLearning( _CardsData );
                    }
                    break;
                case EBraveLobbyModeStage.EM_TRAINING:
                    {
                        _IsCanCheck = IsEnabledCheckBoxByTraining( _CardsData );
                    }
                    break;
                case EBraveLobbyModeStage.EM_EVOLUTION:
                    {
                        _IsCanCheck = IsEnabledCheckBoxByEvolution( _CardsData );
                    }
                    break;
                case EBraveLobbyModeStage.EM_EQUIPMENT:
                    {
                        _IsCanCheck = false;
                    }
                    break;
                default:
                    {
                        Debug.LogError( "out of range" );
                    }
                    break;
            }
        }
        _LoungeItemTemplate.SetEnabledCheckBoxUI( _IsCanCheck );
    }
    /// <summary>
    /// Team checkboxes can be used only in the base stage; every other stage disables them.
    /// </summary>
    private void UpdateTeamCardDataCheckbox( TeamItemTemplate ItemTemplate )
    {
        bool _IsCanCheck = true;
        switch( BraveLobbyStage )
        {
            case EBraveLobbyModeStage.EM_BASE:
                break;
            case EBraveLobbyModeStage.EM_FIRE:
                {
                    _IsCanCheck = false;
                }
                break;
            case EBraveLobbyModeStage.EM_SKILL_LEARNING:
                {
                    _IsCanCheck = false;
                }
                break;
            case EBraveLobbyModeStage.EM_TRAINING:
                {
                    _IsCanCheck = false;
                }
                break;
            case EBraveLobbyModeStage.EM_EVOLUTION:
                {
                    _IsCanCheck = false;
                }
                break;
            case EBraveLobbyModeStage.EM_EQUIPMENT:
                {
                    _IsCanCheck = false;
                }
                break;
            default:
                {
                    Debug.LogError( "out of range" );
                }
                break;
        }
        ItemTemplate.SetEnabledCheckBoxUI( _IsCanCheck );
    }

    /// <summary>
    /// Recomputes checkbox and long-press state for every mapped lounge item and passes along the
    /// ticked cards of the team on screen.
    /// </summary>
    private void SetActiveCheckboxAndTipByLounge()
    {
        List<TeamItemTemplate> _NowCheckTeamList = GetCheckCardsByTeam( GetNowTeam() );

        foreach( KeyValuePair<int, LoungeItemTemplate> _Pair in m_LoungeItemMap )
        {
            UpdateLoungeCardDataCheckbox( _Pair.Value, _NowCheckTeamList );
            UpdateLoungeCardDataTip( _Pair.Value );
        }
    }

    /// <summary>
    /// Applies the stage rules to the slots of all three teams, hidden ones included.
    /// </summary>
    private void SetActiveCheckboxAndTipByTeam()
    {
        SetActiveCheckboxAndTipByTeam( ETeamType.ET_HIT_TEAM );
        SetActiveCheckboxAndTipByTeam( ETeamType.ET_DEFENSIVE_TEAM );
        SetActiveCheckboxAndTipByTeam( ETeamType.ET_CRUSADERS_TEAM );
    }

    private void SetActiveCheckboxAndTipByTeam( ETeamType Type )
    {
        foreach ( KeyValuePair<int, TeamItemTemplate> _Pair in GetTeamItemMap( Type ) )
        {
            UpdateTeamCardDataCheckbox( _Pair.Value );
            UpdateTeamCardDataTip( _Pair.Value );
        }
    }
    
    /// <summary>
    /// Sets the group on the prefab used by AddCardByLounge or AddCardByTeam, so later clones
    /// inherit it, and then on every existing item of the given list.
    /// </summary>
    private void SetToggleGroupByItemTemplate( ETeamType Type, int Group )
    {
        if ( IsTeam( Type ) )
        {
            m_TeamItemTemplate.SetCheckBoxGroup( Group );
        }
        else
        {
            m_LoungeItemTemplate.SetCheckBoxGroup( Group );
        }
        switch( Type )
        {
            case ETeamType.ET_HIT_TEAM:
                foreach ( KeyValuePair<int, TeamItemTemplate> _Pair in m_AtkTeamItemMap )
                {
                    _Pair.Value.SetCheckBoxGroup( Group );
                }
                break;

            case ETeamType.ET_DEFENSIVE_TEAM:
                foreach ( KeyValuePair<int, TeamItemTemplate> _Pair in m_DefTeamItemMap )
                {
                    _Pair.Value.SetCheckBoxGroup( Group );
                }
                break;

            case ETeamType.ET_CRUSADERS_TEAM:
                foreach ( KeyValuePair<int, TeamItemTemplate> _Pair in m_AdvTeamItemMap )
                {
                    _Pair.Value.SetCheckBoxGroup( Group );
                }
                break;

            case ETeamType.ET_LOUNGE:
                foreach( KeyValuePair<int, LoungeItemTemplate> _Pair in m_LoungeItemMap )
                {
                    _Pair.Value.SetCheckBoxGroup( Group );
                }
                break;

            default:
                Debug.LogError( "out of range" );
                break;
        }
    }

    /// <summary>
    /// Fire stage: only protection (EPF_YES) blocks a card; the result is otherwise true.
    /// </summary>
    private bool IsEnabledCheckBoxByFire( APIResult.CardsData F_CardsData )
    {
        const string LOG_TITLE = LOG_SCOPE + "IsEnabledCheckBoxByFire:";
        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }


        EntityLibrary.CardNPCTemplate _CardNPCTemplate = EntityLibrary.TableManager.GetCardNPCTemplate( (uint) F_CardsData.CardId );
        bool _IsCanCheck = true;

        if( _CardNPCTemplate.Type == (uint) EBraveType.EBT_ITEM )
        {
            _IsCanCheck = true;
        }

        if( F_CardsData.ProtectFlag == (int) CardsData.EProtectFlag.EPF_YES )
        {
            _IsCanCheck = false;
        }

        return _IsCanCheck;
    }

    /// <summary>
    /// Skill-learning stage. A card can be ticked only if it is not an item, is not the card being
    /// taught, is not protected, has LvType above 1 and has at least one choosable skill. Failing
    /// any one test blocks it.
    /// </summary>
    private bool IsEnabledCheckBoxBySkillLearning( APIResult.CardsData F_CardsData )
    {
        const string LOG_TITLE = LOG_SCOPE + "IsEnabledCheckBoxBySkillLearning:";
        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }


        EntityLibrary.CardNPCTemplate _CardNPCTemplate = EntityLibrary.TableManager.GetCardNPCTemplate( (uint) F_CardsData.CardId );
        bool _IsCanCheck = true;

        if( _CardNPCTemplate.Type == (uint) EBraveType.EBT_ITEM )
        {
            _IsCanCheck = false;
        }

        if( F_CardsData.Id == m_BraveLobbySkillLearningUI.m_SkillLearningServerCardID )
        {
            _IsCanCheck = false;
        }

        if( F_CardsData.ProtectFlag == (int) CardsData.EProtectFlag.EPF_YES )
        {
            _IsCanCheck = false;
        }

        if( F_CardsData.LvType <= 1 )
        {
            _IsCanCheck = false;
        }

        if( !IsCanBeTeachSkill( F_CardsData ) )
        {
            _IsCanCheck = false;
        }

        return _IsCanCheck;
    }

    /// <summary>
    /// Counts skill slots, in slot order, that hold a skill, are unlocked at the card's LvType and
    /// carry the ECC_YES flag. The scan stops at the first empty slot or still-locked slot. For
    /// example, if the first two slots unlocked at grades 1 and 3, a card at LvType 2 would have
    /// only its first slot examined. Null data returns false.
    /// </summary>
    private bool IsCanBeTeachSkill( APIResult.CardsData F_CardsData )
    {
        if( F_CardsData == null )
        {
            return false;
        }

        int _CanLearningCount = 0;
        uint _SkillID = 0;
        int _F_TP = 0;
        int _F_SP = 0;
        for( int ti = 0; ti < (int) CardsData.ESkillOrderSlot.ESOS_COUNT; ti++ )
        {
            GameClient.GetGameClient().GetSkillData( F_CardsData, ti, out _SkillID, out _F_TP, out _F_SP );
            EntityLibrary.CardSkillTemplate _CardSkillTemplate = EntityLibrary.TableManager.GetCardSkillTemplate( _SkillID );
            if( _SkillID == 0 )
            {
                break;
            }

            int _LvTypeUnLockCost = (int) QuamezoHelper.GetUnlockGrade( ti );
            if( F_CardsData.LvType < _LvTypeUnLockCost )
            {
                break;
            }

            // Flags is a bit field; a skill without ECC_YES is skipped, but the scan goes on to
            // the next slot.
            if( ( _CardSkillTemplate.Flags & (uint) CardSkillTemplate.ECanChoose.ECC_YES ) == 0 )
            {
                continue;
            }
            _CanLearningCount ++;
        }
        if( _CanLearningCount > 0 )
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Training stage. Three kinds of card are blocked: an item-type card whose CardID is ECID_EXP,
    /// the card being trained, and protected cards. Any other card can be ticked.
    /// </summary>
    private bool IsEnabledCheckBoxByTraining( APIResult.CardsData F_CardsData )
    {
        EntityLibrary.CardNPCTemplate _CardNPCTemplate = EntityLibrary.TableManager.GetCardNPCTemplate( (uint) F_CardsData.CardId );
        bool _IsCanCheck = true;
        if( _CardNPCTemplate.Type == (uint) EBraveType.EBT_ITEM
            && _CardNPCTemplate.CardID == (uint) CardNPCTemplate.ECardID.ECID_EXP )
        {
            _IsCanCheck = false;
        }
        if( F_CardsData.Id == m_BraveLobbyTrainingUI.m_TrainingServerCardID )
        {
            _IsCanCheck = false;
        }

        if( F_CardsData.ProtectFlag == (int) CardsData.EProtectFlag.EPF_YES )
        {
            _IsCanCheck = false;
        }


        return _IsCanCheck;
    }

    /// <summary>
    /// Evolution stage; cards start blocked. A card with the same CardId as the evolving card is
    /// allowed unless it is the evolving card itself or protected. A card with any other CardId is
    /// allowed only if it is an item-type card with CardID ECID_EXP.
    /// </summary>
    private bool IsEnabledCheckBoxByEvolution( APIResult.CardsData F_CardsData )
    {
        const string LOG_TITLE = LOG_SCOPE + "IsEnabledCheckBoxByEvolution:";
        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }


        EntityLibrary.CardNPCTemplate _CardNPCTemplate = EntityLibrary.TableManager.GetCardNPCTemplate( (uint) F_CardsData.CardId );
        bool _IsCanCheck = false;

        // Depends on m_EvolutionServerCardID, which OnClickEvolutionUIButton sets before it
        // switches the stage.
        APIResult.CardsData _EvolutionCardData = GameClient.GetGameClient().FindCardsData( m_BraveLobbyEvolutionUI.m_EvolutionServerCardID );
        if( F_CardsData.CardId == _EvolutionCardData.CardId )
        {
            _IsCanCheck = true;
            if( F_CardsData.Id == m_BraveLobbyEvolutionUI.m_EvolutionServerCardID )
            {
                _IsCanCheck = false;
            }

            if( F_CardsData.ProtectFlag == (int) CardsData.EProtectFlag.EPF_YES )
            {
                _IsCanCheck = false;
            }
        }
        else
            if( _CardNPCTemplate.Type == (uint) EBraveType.EBT_ITEM
                && _CardNPCTemplate.CardID == (uint) CardNPCTemplate.ECardID.ECID_EXP )
            {
                _IsCanCheck = true;
            }
        
        return _IsCanCheck;
    }
    #endregion

    /// <summary>
    /// Unticks every mapped lounge item and every slot in all three team grids.
    /// </summary>
    public void AllClearOnCheck()
    {
        ClearListOnCheck( ETeamType.ET_LOUNGE );
        ClearListOnCheck( ETeamType.ET_HIT_TEAM );
        ClearListOnCheck( ETeamType.ET_DEFENSIVE_TEAM );
        ClearListOnCheck( ETeamType.ET_CRUSADERS_TEAM );
    }

    /// <summary>
    /// Team lists are walked through their grid's children, and the lounge through its item map.
    /// </summary>
    private void ClearListOnCheck( ETeamType Type)
    {
        if( IsTeam( Type ) )
        {
            UIGrid _UIGrid = GetUIGrid( Type );
            for ( int ti = 0; ti < _UIGrid.transform.childCount; ti++ )
            {
                TeamItemTemplate _TeamItemTemplate = _UIGrid.transform.GetChild( ti ).GetComponent<TeamItemTemplate>();

                _TeamItemTemplate.SetCheckBoxValue( false );
            }
        }
        else
        {
            foreach ( KeyValuePair<int, LoungeItemTemplate> _Pair in m_LoungeItemMap )
            {
                LoungeItemTemplate _LoungeItemTemplate = _Pair.Value;

                _LoungeItemTemplate.SetCheckBoxValue( false );
            }
        }
    }


    /// <summary>
    /// Unticks only the team on screen and the lounge.
    /// </summary>
    private void ClearOnCheckNowTeamAndLounge()
    {
        ClearListOnCheck( GetNowTeam() );
        ClearListOnCheck( ETeamType.ET_LOUNGE );
    }

    #region 界面显示
    /// <summary>
    /// Counts the ticked lounge items and the ticked items of the team on screen, then maps the
    /// pair of counts to a case. For example, two team ticks and one lounge tick total 3 and give
    /// EM_ALL, while one of each gives EM_ONE_TEAM_ONE_LOUNGE.
    /// </summary>
    private ECheckNumType GetECheckNumType()
    {
        const string LOG_TITLE = LOG_SCOPE + "GetECheckNumType:";

        int _LoungeCount = GetCheckCardsByLounge().Count;
        int _TeamCount = 0;
        // Team ticks count only while the team group is active, so stages that hide the group are
        // classified by lounge ticks alone.
        if( m_TeamGroup.activeSelf )
        {
            _TeamCount = GetCheckCardsByTeam( GetNowTeam() ).Count;
        }
        int _TotalCount = _LoungeCount + _TeamCount;

        if( _TeamCount == 0 && _LoungeCount == 0 )
        {
            return ECheckNumType.EM_ZERO;
        }
        if( _TeamCount == 1 && _LoungeCount == 0 )
        {
            return ECheckNumType.EM_ONE_TEAM_ZERO_LOUNGE;
        }
        if( _TeamCount == 0 && _LoungeCount == 1 )
        {
            return ECheckNumType.EM_ZERO_TEAM_ONE_LOUNGE;
        }
        if( _TeamCount == 1 && _LoungeCount == 1 )
        {
            return ECheckNumType.EM_ONE_TEAM_ONE_LOUNGE;
        }
        if( _TeamCount > 1 && _LoungeCount == 0 )
        {
            return ECheckNumType.EM_GREATER_ONE_TEAM_ZERO_LOUNGE;
        }
        if( _TeamCount == 0 && _LoungeCount > 1 )
        {
            return ECheckNumType.EM_ZERO_TEAM_GEATER_ONE_LOUNGE;
        }
        // Any pair with both counts at least one, other than exactly one and one, totals three or
        // more. For non-negative counts, one of the returns above therefore always applies.
        if( _TeamCount >= 1 && _LoungeCount >= 1 && _TotalCount >= 3 )
        {
            return ECheckNumType.EM_ALL;
        }

        Debug.LogError( LOG_TITLE + "Out of ranger" );
        return ECheckNumType.EM_ZERO;
    }

    /// <summary>
    /// Enables the base-mode function buttons according to what is ticked.
    /// </summary>
    private void UpdateFunctionGroupUInBaseMode()
    {
        switch( GetECheckNumType() )
        {
            // Nothing ticked: only batch fire is enabled, and only while the lounge holds any
            // card.
            case ECheckNumType.EM_ZERO:
                {
                    IsShowHideFunctionGroup( false );

                    ShowBatchFireButtonUI();
                }
                break;
            // A single ticked team card offers leave, equipment, skill learning, and training or
            // evolution. Each helper finds the card through CheckSelectOnlyOneCard, which shows no
            // error when exactly one card is ticked.
            case ECheckNumType.EM_ONE_TEAM_ZERO_LOUNGE:
                {
                    IsShowHideFunctionGroup( false );

                    ShowLeaveTeam();
                    ShowEquipment();
                    ShowSkillLearning();
                    ShowTrainingOrEvolution();
                }
                break;
            // A single ticked lounge card enables nothing if it is an item. Otherwise equipment,
            // skill learning and training or evolution are offered. Leave is offered only when the
            // card already sits in a team, which IsServerIDRepeatInTeam reports by returning a
            // team type other than ET_LOUNGE.
            case ECheckNumType.EM_ZERO_TEAM_ONE_LOUNGE:
                {
                    IsShowHideFunctionGroup( false );

                    if( GetCheckCardsByLounge()[0].m_CardNPCTemplate.Type != (uint) EBraveType.EBT_ITEM )
                    {
                        ETeamType _Type = ETeamType.ET_LOUNGE;
                        IsServerIDRepeatInTeam( GetCheckCardsByLounge()[0].m_ServerCardID, out _Type );
                        if ( _Type == ETeamType.ET_HIT_TEAM ||
                            _Type == ETeamType.ET_DEFENSIVE_TEAM ||
                            _Type == ETeamType.ET_CRUSADERS_TEAM )
                        {
                            ShowLeaveTeam();
                        }

                        ShowEquipment();
                        ShowSkillLearning();
                        ShowTrainingOrEvolution();
                    }
                }
                break;
            case ECheckNumType.EM_ONE_TEAM_ONE_LOUNGE:
                {
                    // Enabling the whole group and then disabling each button leaves every
                    // function button disabled, with the evolution button inactive. The three
                    // cases below end in the same state.
                    IsShowHideFunctionGroup( true );

                    ShowEquipmentButtonUI( false );
                    ShowSkillLearningButtonUI( false );
                    HideBatchFireAndLeaveTeamButtonUI();
                    HideTrainingAndEvolutionTeamButtonUI();
                }
                break;
            case ECheckNumType.EM_GREATER_ONE_TEAM_ZERO_LOUNGE:
                {
                    IsShowHideFunctionGroup( true );

                    ShowEquipmentButtonUI( false );
                    ShowSkillLearningButtonUI( false );
                    HideBatchFireAndLeaveTeamButtonUI(); 
                    HideTrainingAndEvolutionTeamButtonUI();
                }
                break;
            case ECheckNumType.EM_ZERO_TEAM_GEATER_ONE_LOUNGE:
                {
                    IsShowHideFunctionGroup( true );

                    ShowEquipmentButtonUI( false );
                    ShowSkillLearningButtonUI( false );
                    HideBatchFireAndLeaveTeamButtonUI();
                    HideTrainingAndEvolutionTeamButtonUI();
                }
                break;
            case ECheckNumType.EM_ALL:
                {
                    IsShowHideFunctionGroup( true );

                    ShowEquipmentButtonUI( false );
                    ShowSkillLearningButtonUI( false );
                    HideBatchFireAndLeaveTeamButtonUI();
                    HideTrainingAndEvolutionTeamButtonUI();
                }
                break;
        }


    }

    /// <summary>
    /// Offers leave unless a ticked team item is an empty slot, marked by server id 0.
    /// </summary>
    private void ShowLeaveTeam()
    {
        List<TeamItemTemplate> _TeamItemCheckList = GetCheckCardsByTeam( GetNowTeam() );
        bool _F_IsShowRemove = true;
        foreach( TeamItemTemplate _TeamItemTemplate in _TeamItemCheckList )
        {
            if( _TeamItemTemplate.m_ServerCardID == 0 )
            {
                _F_IsShowRemove = false;
                break;
            }
        }
        if( _F_IsShowRemove )
        {
            ShowLeaveTeamButtonUI();
        }
    }

    /// <summary>
    /// Enables batch fire only when none of the ticked lounge cards belongs to a team.
    /// </summary>
    private void ShowBatchFire()
    {
        const string LOG_TITLE = LOG_SCOPE + "ShowBatchFire:";
        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }


        bool _F_StatusCanBatchFire = false;
        List<LoungeItemTemplate> _LoungeItemCheckList = GetCheckCardsByLounge();
        foreach( LoungeItemTemplate _LoungeItemTemplate in _LoungeItemCheckList )
        {
            APIResult.CardsData _CardsData = _LoungeItemTemplate.m_CardsData;
            if( m_AtkTeamMap.ContainsValue( _CardsData ) ||
                m_DefTeamMap.ContainsValue( _CardsData ) ||
                m_AdvTeamMap.ContainsValue( _CardsData ) )
            {
                _F_StatusCanBatchFire = true;
            }
        }
        if( !_F_StatusCanBatchFire )
        {
            ShowBatchFireButtonUI();
        }
    }

    /// <summary>
    /// Enables equipment only when exactly one card is ticked and GameClient can still find its
    /// data.
    /// </summary>
    private void ShowEquipment()
    {
        int ServerCardID = 0 ;
        CheckSelectOnlyOneCard( out ServerCardID );
        
        if( ServerCardID != 0 )
        {
            APIResult.CardsData _CardsData = GameClient.GetGameClient().FindCardsData( ServerCardID );
            if( _CardsData != null )
            {
                ShowEquipmentButtonUI( true );
            }
        }
    }

    /// <summary>
    /// Skill learning needs LvType above 1; OnClickSkillLearningUIButton checks the same condition
    /// again when the button is pressed.
    /// </summary>
    private void ShowSkillLearning()
    {
        int ServerCardID = 0;
        CheckSelectOnlyOneCard( out ServerCardID );

        if ( ServerCardID != 0 )
        {
            APIResult.CardsData _CardsData = GameClient.GetGameClient().FindCardsData( ServerCardID );
            if ( _CardsData != null )
            {
                if ( _CardsData.LvType > 1 )
                {
                    ShowSkillLearningButtonUI( true );
                }
                else
                {
                    ShowSkillLearningButtonUI( false );
                }
            }
        }
    }

    /// <summary>
    /// Below max level the training button shows. At max level the evolution button shows, unless
    /// LvType is also at max; then training stays visible but disabled. With no single selection,
    /// the same disabled state is used.
    /// </summary>
    private void ShowTrainingOrEvolution()
    {
        int ServerCardID = 0;
        CheckSelectOnlyOneCard( out ServerCardID );
        
        if( ServerCardID != 0 )
        {
            if ( IsCardLvMax( ServerCardID ) )
            {
                if ( IsLVTypeMax( ServerCardID ) )
                {
                    HideTrainingAndEvolutionTeamButtonUI();
                }
                else
                {
                    ShowEvolutionButtonUI();
                }
                
            }
            else
            {
                ShowTrainingButtonUI();
            }
            
        }
        else
        {
            HideTrainingAndEvolutionTeamButtonUI();
        }
    }


    /// <summary>
    /// Enables or disables all six function buttons together; their active state is left as it is.
    /// </summary>
    private void IsShowHideFunctionGroup( bool IsShow )
    {
        UIHelper.EnableUIButtonAndColor( m_LeaveTeamUIButton, IsShow );
        UIHelper.EnableUIButtonAndColor( m_BatchFireUIButton, IsShow );
        UIHelper.EnableUIButtonAndColor( m_TrainingUIButton, IsShow );
        UIHelper.EnableUIButtonAndColor( m_EvolutionUIButton, IsShow );
        UIHelper.EnableUIButtonAndColor( m_SkillLearningUIButton, IsShow );
        UIHelper.EnableUIButtonAndColor( m_EquipmentUIButton, IsShow );
    }

    /// <summary>
    /// Batch fire needs at least one card in the lounge.
    /// </summary>
    private void ShowBatchFireButtonUI()
    {
        if ( m_LoungeMap.Count != 0 )
        {
            UIHelper.EnableUIButtonAndColor( m_BatchFireUIButton, true );
        }
        else
        {
            UIHelper.EnableUIButtonAndColor( m_BatchFireUIButton, false );
        }
    }
    private void ShowLeaveTeamButtonUI()
    {
        m_LeaveTeamUIButton.SetActive( true );
        UIHelper.EnableUIButtonAndColor( m_LeaveTeamUIButton, true);
    }
    private void ShowTrainingButtonUI()
    {
        m_TrainingUIButton.SetActive( true );
        m_EvolutionUIButton.SetActive( false );
        UIHelper.EnableUIButtonAndColor( m_TrainingUIButton, true );
    }
    private void ShowEvolutionButtonUI()
    {
        m_TrainingUIButton.SetActive( false );
        m_EvolutionUIButton.SetActive( true );
        UIHelper.EnableUIButtonAndColor( m_EvolutionUIButton, true );
    }
    private void ShowEquipmentButtonUI( bool IsShow )
    {
        UIHelper.EnableUIButtonAndColor( m_EquipmentUIButton, IsShow );
    }
    private void ShowSkillLearningButtonUI( bool IsShow )
    {
        UIHelper.EnableUIButtonAndColor( m_SkillLearningUIButton, IsShow );
    }
    private void HideBatchFireAndLeaveTeamButtonUI()
    {
        UIHelper.EnableUIButtonAndColor( m_BatchFireUIButton, false );
        UIHelper.EnableUIButtonAndColor( m_LeaveTeamUIButton, false );
    }
    /// <summary>
    /// The training button stays active but disabled, and the evolution button is deactivated.
    /// </summary>
    private void HideTrainingAndEvolutionTeamButtonUI()
    {
        m_TrainingUIButton.SetActive( true );
        m_EvolutionUIButton.SetActive( false );
        UIHelper.EnableUIButtonAndColor( m_TrainingUIButton, false );
    }
    #endregion

    #region Map
    /// <summary>
    /// Rebuilds the data maps from GameClient. The lounge gets one entry per CardsDataList index,
    /// including null entries, which are logged as warnings. Each team gets exactly m_TeamCount
    /// slots: slot i takes what FindCardsData returns for the i-th id in its list, and slots past
    /// the end of the list hold null. For example, an AtkTeamList of three ids fills keys 0 to 2
    /// and leaves keys 3 and 4 null.
    /// </summary>
    private void TranslateMap()
    {
        const string LOG_TITLE = LOG_SCOPE + "TranslateMap:";

        m_LoungeMap.Clear();
        for ( int ti = 0; ti < GameClient.GetGameClient().CardsDataList.Count; ti++ )
        {
            APIResult.CardsData _CardsData = GameClient.GetGameClient().CardsDataList[ti];
            if ( _CardsData == null )
            {
                Debug.LogWarning( LOG_TITLE + "_CardsData1 is null, id=" + ti );
            }
            m_LoungeMap.Add( ti, _CardsData );
        }

        m_AtkTeamMap.Clear();
        for( int ti = 0; ti < m_TeamCount; ti++ )
        {
            APIResult.CardsData _CardsData = null;
            if( ti < GameClient.GetGameClient().AtkTeamList.Count )
            {
                _CardsData = GameClient.GetGameClient().FindCardsData( GameClient.GetGameClient().AtkTeamList[ti] );
            }
            m_AtkTeamMap.Add( ti, _CardsData );
        }

        m_DefTeamMap.Clear();
        for( int ti = 0; ti < m_TeamCount; ti++ )
        {
            APIResult.CardsData _CardsData = null;
            if( ti < GameClient.GetGameClient().DefTeamList.Count )
            {
                _CardsData = GameClient.GetGameClient().FindCardsData( GameClient.GetGameClient().DefTeamList[ti] );
            }
            m_DefTeamMap.Add( ti, _CardsData );

        }

        m_AdvTeamMap.Clear();
        for( int ti = 0; ti < m_TeamCount; ti++ )
        {
            APIResult.CardsData _CardsData = null;
            if( ti < GameClient.GetGameClient().AdvTeamList.Count )
            {
                _CardsData = GameClient.GetGameClient().FindCardsData( GameClient.GetGameClient().AdvTeamList[ti] );
            }
            m_AdvTeamMap.Add( ti, _CardsData );

        }
    }

    private bool IsTeam( ETeamType Type )
    {
        if ( Type == ETeamType.ET_HIT_TEAM ||
            Type == ETeamType.ET_DEFENSIVE_TEAM ||
            Type == ETeamType.ET_CRUSADERS_TEAM )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The lounge maps to the full, hidden grid, not the page grid. Other types log an error and
    /// return null.
    /// </summary>
    private UIGrid GetUIGrid( ETeamType Type )
    {
        UIGrid _UIGrid = null;
        switch( Type )
        {
            case ETeamType.ET_HIT_TEAM:
                _UIGrid = m_HitTeamUIGrid;
                break;

            case ETeamType.ET_DEFENSIVE_TEAM:
                _UIGrid = m_DefensiveTeamUIGrid;
                break;

            case ETeamType.ET_CRUSADERS_TEAM:
                _UIGrid = m_CrusadersTeamUIGrid;
                break;
            case ETeamType.ET_LOUNGE:
                _UIGrid = m_AllLoungeUIGrid;
                break;

            default:
                Debug.LogError( "out of range" );
                break;
        }
        return _UIGrid;
    }

    public bool IsCardLvMax( int ServerCardID )
    {
        return QuamezoHelper.IsCardLvMax( ServerCardID );
    }

    public bool IsLVTypeMax( int ServerCardID)
    {
        return QuamezoHelper.IsLVTypeMax( ServerCardID );
    }

    /// <summary>
    /// ET_TREANIMG returns the training panel's own map. Types with no list log an error and return
    /// null.
    /// </summary>
    public Dictionary<int, APIResult.CardsData> GetMap( ETeamType eType )
    {
        const string LOG_TITLE = LOG_SCOPE + "OnClickCheck:";

        Dictionary<int, APIResult.CardsData> _Map = null;
        switch( eType )
        {
            case ETeamType.ET_HIT_TEAM:
                _Map = m_AtkTeamMap;
                break;
            case ETeamType.ET_DEFENSIVE_TEAM:
                _Map = m_DefTeamMap;
                break;
            case ETeamType.ET_CRUSADERS_TEAM:
                _Map = m_AdvTeamMap;
                break;
            case ETeamType.ET_LOUNGE:
                _Map = m_LoungeMap;
                break;
            case ETeamType.ET_TREANIMG:
                _Map = m_BraveLobbyTrainingUI.m_TrainingMap;
                break;

            default:
                Debug.LogError( LOG_TITLE + "out of range, eType=" + eType );
                break;
        }
        return _Map;
    }

    /// <summary>
    /// Team slots are set to null rather than removed, so each team map keeps its m_TeamCount
    /// entries, which OnClickCheck requires. Lounge entries are removed. Only the data map changes
    /// here.
    /// </summary>
    private void RemoveCardByMap( ETeamType Type, int Index )
    {
        const string LOG_TITLE = LOG_SCOPE + "RemoveCardByMap:";

        Debug.Log( LOG_TITLE + "Type:" + Type + ",Index:" + Index );

        switch( Type )
        {
            case ETeamType.ET_HIT_TEAM:
            case ETeamType.ET_DEFENSIVE_TEAM:
            case ETeamType.ET_CRUSADERS_TEAM:
            {
                GetMap( Type )[Index] = null;
            }
            break;
            case ETeamType.ET_LOUNGE:
            {
                GetMap( Type ).Remove( Index );
            }
            break;

            default:
            {
                Debug.LogError( LOG_TITLE + "out of range" );
            }
            break;
        }
    }

    private Dictionary<int, TeamItemTemplate> GetTeamItemMap( ETeamType Type )
    {
        Dictionary<int, TeamItemTemplate> _ItemMap = null;
        switch( Type )
        {
            case ETeamType.ET_HIT_TEAM:
                _ItemMap = m_AtkTeamItemMap;
                break;

            case ETeamType.ET_DEFENSIVE_TEAM:
                _ItemMap = m_DefTeamItemMap;
                break;

            case ETeamType.ET_CRUSADERS_TEAM:
                _ItemMap = m_AdvTeamItemMap;
                break;

            default:
                Debug.LogError( "out of range" );
                break;
        }
        return _ItemMap;
    }

    private Dictionary<int, LoungeItemTemplate> GetLoungeItemMap()
    {
        return m_LoungeItemMap;
    }

    /// <summary>
    /// Clones the lounge prefab under the grid, names the clone after its key with three digits
    /// (key 7 gives 007) and registers it. Dictionary.Add throws for a key that is already
    /// registered, so every caller here checks ContainsKey first or has just cleared the map.
    /// </summary>
    private void AddCardByLounge( int F_ServerSortIndex, UIGrid F_UIGrid, Dictionary<int, LoungeItemTemplate> F_ItemMap, Dictionary<int, APIResult.CardsData> F_Map )
    {
        const string LOG_TITLE = LOG_SCOPE + "AddCardByLounge:";
        GameObject _TempGameObject = NGUITools.AddChild( F_UIGrid.gameObject, m_LoungeItemTemplate.gameObject );
        _TempGameObject.name = F_ServerSortIndex.ToString( "D3" );

        LoungeItemTemplate _LoungeItemTemplate = _TempGameObject.GetComponent<LoungeItemTemplate>();

        F_ItemMap.Add( F_ServerSortIndex, _LoungeItemTemplate );
    }
    /// <summary>
    /// The indexer throws when the key is not registered. The map entry is removed before the
    /// object is destroyed.
    /// </summary>
    private void RemoveCardByLounge( int F_ServerSortIndex, Dictionary<int, LoungeItemTemplate> F_ItemMap, Dictionary<int, APIResult.CardsData> F_Map )
    {
        LoungeItemTemplate _LoungeItemTemplate = F_ItemMap[F_ServerSortIndex];
        F_ItemMap.Remove( F_ServerSortIndex );

        NGUITools.Destroy( _LoungeItemTemplate.gameObject );
    }

    /// <summary>
    /// Team counterpart of AddCardByLounge; it clones the team prefab instead.
    /// </summary>
    private void AddCardByTeam( int F_ServerSortIndex, UIGrid F_UIGrid, Dictionary<int, TeamItemTemplate> F_ItemMap, Dictionary<int, APIResult.CardsData> F_Map )
    {
        const string LOG_TITLE = LOG_SCOPE + "AddCardByTeam:";
        GameObject _TempGameObject = NGUITools.AddChild( F_UIGrid.gameObject, m_TeamItemTemplate.gameObject );
        _TempGameObject.name = F_ServerSortIndex.ToString( "D3" );

        TeamItemTemplate _TeamItemTemplate = _TempGameObject.GetComponent<TeamItemTemplate>();

        F_ItemMap.Add( F_ServerSortIndex, _TeamItemTemplate );
    }
    private void RemoveCardByTeam( int F_ServerSortIndex, Dictionary<int, TeamItemTemplate> F_ItemMap, Dictionary<int, APIResult.CardsData> F_Map )
    {
        TeamItemTemplate _TeamItemTemplate = F_ItemMap[F_ServerSortIndex];
        F_ItemMap.Remove( F_ServerSortIndex );

        NGUITools.Destroy( _TeamItemTemplate.gameObject );
    }

    /// <summary>
    /// Linear search by server card id over the mapped items; returns null when no mapped item
    /// holds the id.
    /// </summary>
    private LoungeItemTemplate GetLoungeItemTemplate( int ServerCardID )
    {
        foreach( KeyValuePair<int, LoungeItemTemplate> _Pair in m_LoungeItemMap )
        {
            LoungeItemTemplate _LoungeItemTemplate = _Pair.Value;
            if( _LoungeItemTemplate.m_ServerCardID == ServerCardID )
            {
                return _LoungeItemTemplate;
            }
        }

        return null;
    }
    #endregion

    #region Create
    /// <summary>
    /// Recreates every slot of one team, empty ones included, so the grid gets one item per map
    /// entry. An empty slot's item receives null data through UpdateCard.
    /// </summary>
    private void CreateUIGridByTeam( ETeamType Type )
    {
        UIGrid _UIGrid = GetUIGrid( Type );
        Dictionary<int, APIResult.CardsData> _Map = GetMap( Type );
        Dictionary<int, TeamItemTemplate> _ItemMap = GetTeamItemMap( Type );

        UIHelper.DestoryChilds( _UIGrid.gameObject );
        _ItemMap.Clear();

        foreach( KeyValuePair<int, APIResult.CardsData> _Pair in _Map )
        {
            AddCardByTeam( _Pair.Key, _UIGrid, _ItemMap, _Map );
            UpdateCard( Type, _Pair.Key, _Pair.Value );
        }

        UIHelper.UIGridRePosition( _UIGrid );
    }
    #endregion

    #region Check
    private bool CheckSelectOnlyOneCard()
    {
        int ServerCardID = 0;
        return CheckSelectOnlyOneCard( out ServerCardID );
    }

    /// <summary>
    /// Requires exactly one ticked card across the lounge and the team on screen. More than one
    /// shows an error and unticks everything. None shows a different error. In both failure cases
    /// ServerCardID stays 0 and the result is false. On success the id comes from the lounge item's
    /// data, or else from the team item.
    /// </summary>
    private bool CheckSelectOnlyOneCard( out int ServerCardID )
    {
        List<LoungeItemTemplate> _LoungeItemCheckList = GetCheckCardsByLounge();
        List<TeamItemTemplate> _TeamItemCheckList = GetCheckCardsByTeam( GetNowTeam() );

        int _LloungeCount = _LoungeItemCheckList.Count;
        int _TeamCount = 0;
        // A null team list, returned when the team content is inactive, counts as zero.
        if( _TeamItemCheckList != null )
        {
            _TeamCount = _TeamItemCheckList.Count;
        }
        ServerCardID = 0;
        int _F_LengthLimit = 1;
        if( _LloungeCount + _TeamCount > _F_LengthLimit )
        {
            string TempString = String.Format("{0},{1}",StringTranslator.GetText("CARD_SELECT_ERROR_MORE", _F_LengthLimit.ToString()),StringTranslator.GetText("CARD_TRAIN_SELECT") );
            Main.GetInstance().ShowMessageBox( TempString );

            AllClearOnCheck();
            return false;
        }
        else
            if( _LloungeCount + _TeamCount < _F_LengthLimit )
            {
                string TempString = String.Format("{0},{1}",StringTranslator.GetText("CARD_SELECT_ERROR_ZERO"),StringTranslator.GetText("CARD_TRAIN_SELECT") );
                Main.GetInstance().ShowMessageBox( TempString );
                return false;
            }
        if( _LloungeCount == 1 )
        {
            ServerCardID = _LoungeItemCheckList[0].m_CardsData.Id;
        }
        else
        {
            ServerCardID = _TeamItemCheckList[0].m_ServerCardID;
        }
        return true;
    }

    /// <summary>
    /// Same checks and results as the overload above.
    /// </summary>
    private bool CheckSelectOnlyOneCard( EBraveLobbyModeStage TMode, out int ServerCardID )
    {
        const string LOG_TITLE = LOG_SCOPE + "CheckSelectOnlyOneCard:";
        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }

        List<LoungeItemTemplate> _LoungeItemCheckList = GetCheckCardsByLounge();
        List<TeamItemTemplate> _TeamItemCheckList = GetCheckCardsByTeam( GetNowTeam() );

        int _LloungeCount = _LoungeItemCheckList.Count;
        int _TeamCount = 0;
        if( _TeamItemCheckList != null )
        {
            _TeamCount = _TeamItemCheckList.Count;
        }
        ServerCardID = 0;
        int _F_LengthLimit = 1;
        if( _LloungeCount + _TeamCount > _F_LengthLimit )
        {
            string TempString = String.Format("{0},{1}",StringTranslator.GetText("CARD_SELECT_ERROR_MORE", _F_LengthLimit.ToString()),StringTranslator.GetText("CARD_TRAIN_SELECT") );
            Main.GetInstance().ShowMessageBox( TempString );

            AllClearOnCheck();
            return false;
        }
        else
            if( _LloungeCount + _TeamCount < _F_LengthLimit )
            {
                string TempString = String.Format("{0},{1}",StringTranslator.GetText("CARD_SELECT_ERROR_ZERO"),StringTranslator.GetText("CARD_TRAIN_SELECT") );
                Main.GetInstance().ShowMessageBox( TempString );
                return false;
            }
        if( _LloungeCount == 1 )
        {
            ServerCardID = _LoungeItemCheckList[0].m_CardsData.Id;
        }
        else
        {
            ServerCardID = _TeamItemCheckList[0].m_ServerCardID;
        }
        return true;
    }

    private bool CheckSelectOnlyOneCardByNowTeam()
    {
        TeamItemTemplate F_TeamItemTemplate = null;
        return CheckSelectOnlyOneCardByNowTeam( out F_TeamItemTemplate );
    }

    /// <summary>
    /// Team-only version: exactly one ticked item of the team on screen. With IsShowError false it
    /// shows no message and unticks nothing. OnClickLeaveTeamUIButton relies on this to fall back
    /// quietly to the lounge selection.
    /// </summary>
    private bool CheckSelectOnlyOneCardByNowTeam( out TeamItemTemplate F_TeamItemTemplate, bool IsShowError = true )
    {
        F_TeamItemTemplate = null;
        List<TeamItemTemplate> _TeamItemCheckList = GetCheckCardsByTeam( GetNowTeam() );

        int _LloungeCount = _TeamItemCheckList.Count;
        int _F_LengthLimit = 1;
        if( _LloungeCount > _F_LengthLimit )
        {
            if ( IsShowError )
            {
                string TempString = String.Format("{0},{1}",StringTranslator.GetText("CARD_SELECT_ERROR_MORE", _F_LengthLimit.ToString()),StringTranslator.GetText("CARD_TRAIN_SELECT"));
                Main.GetInstance().ShowMessageBox(TempString);
                AllClearOnCheck();
            }
            return false;
        }
        else
            if( _LloungeCount < _F_LengthLimit )
            {
                if ( IsShowError )
                {
                    string TempString = String.Format("{0},{1}",StringTranslator.GetText("CARD_SELECT_ERROR_ZERO"),StringTranslator.GetText("CARD_TRAIN_SELECT"));
                    Main.GetInstance().ShowMessageBox(TempString);
                }
                return false;
            }
        F_TeamItemTemplate = _TeamItemCheckList[0];
        return true;
    }

    public bool CheckSelectOnlyOneCardByLounge( bool IsShowError = true )
    {
        LoungeItemTemplate F_LoungeItemTemplate = null;
        return CheckSelectOnlyOneCardByLounge( out F_LoungeItemTemplate, IsShowError );
    }

    /// <summary>
    /// Lounge-only version. More than one ticked item unticks everything even when IsShowError is
    /// false; only the message depends on the flag.
    /// </summary>
    public bool CheckSelectOnlyOneCardByLounge( out LoungeItemTemplate F_LoungeItemTemplate, bool IsShowError = true )
    {

        F_LoungeItemTemplate = null;
        List<LoungeItemTemplate> _LoungeItemCheckList = GetCheckCardsByLounge();

        int _LloungeCount = _LoungeItemCheckList.Count;
        int _F_LengthLimit = 1;
        if( _LloungeCount > _F_LengthLimit )
        {
            if ( IsShowError)
            {
                string TempString = String.Format("{0},{1}",StringTranslator.GetText("CARD_SELECT_ERROR_MORE", _F_LengthLimit.ToString()),StringTranslator.GetText("CARD_TRAIN_SELECT"));
                Main.GetInstance().ShowMessageBox(TempString);
            }
            AllClearOnCheck();
            return false;
        }
        else
            if( _LloungeCount < _F_LengthLimit )
            {
                if ( IsShowError )
                {
                    string TempString = String.Format("{0},{1}",StringTranslator.GetText("CARD_SELECT_ERROR_ZERO"),StringTranslator.GetText("CARD_TRAIN_SELECT"));
                    Main.GetInstance().ShowMessageBox(TempString);
                }
                return false;
            }
        F_LoungeItemTemplate = _LoungeItemCheckList[0];
        return true;
    }

    /// <summary>
    /// Shows an error and returns false when more than CountMax lounge items are ticked; zero ticks
    /// pass.
    /// </summary>
    private bool CheckSelectCountLoungeInRange( int CountMax )
    {
        if( GetCheckCardsByLounge().Count > CountMax )
        {
            Main.GetInstance().ShowStringTableMessageBox("CARD_SELECT_ERROR_MORE", CountMax.ToString());
            return false;
        }
        return true;
    }
    #endregion

    #region 获取
    /// <summary>
    /// Collects ticked lounge items by walking the item map, so objects missing from the map are
    /// not seen.
    /// </summary>
    public List<LoungeItemTemplate> GetCheckCardsByLounge()
    {
        List<LoungeItemTemplate> _LoungeItemCheckList = new List<LoungeItemTemplate>();

        foreach( KeyValuePair<int, LoungeItemTemplate> Item in m_LoungeItemMap )
        {
            LoungeItemTemplate _LoungeItemTemplate = Item.Value;
            if( _LoungeItemTemplate.GetCheckBoxValue() )
            {
                _LoungeItemCheckList.Add( _LoungeItemTemplate );
            }
        }

        return _LoungeItemCheckList;
    }

    /// <summary>
    /// Returns null, not an empty list, when the team's content object is inactive in the
    /// hierarchy. Otherwise it collects the ticked items from the team grid's children.
    /// </summary>
    private List<TeamItemTemplate> GetCheckCardsByTeam( ETeamType eType )
    {
        GameObject obj = GetTeamContent( eType );
        if ( !obj.activeInHierarchy )
        {			
            return null;
        }
        UIGrid _UIGrid = GetUIGrid( eType );
        List<TeamItemTemplate> _TeamItemCheckList = new List<TeamItemTemplate>();
        for( int ti = 0, length = _UIGrid.transform.childCount; ti < length ; ti++ )
        {
            TeamItemTemplate _TeamItemTemplate = _UIGrid.transform.GetChild( ti ).GetComponent<TeamItemTemplate>();
            if( _TeamItemTemplate.GetCheckBoxValue() )
            {
                _TeamItemCheckList.Add( _TeamItemTemplate );
            }
        }
        return _TeamItemCheckList;
    }

    /// <summary>
    /// Returns the same ticked items as GetCheckCardsByLounge.
    /// </summary>
    public List<LoungeItemTemplate> GetListLoungeOnUnlock()
    {
        List<LoungeItemTemplate> _LoungeItemCheckList = new List<LoungeItemTemplate>();

        foreach( KeyValuePair<int, LoungeItemTemplate> Item in m_LoungeItemMap )
        {
            LoungeItemTemplate _LoungeItemTemplate = Item.Value;
            if( _LoungeItemTemplate.GetCheckBoxValue() )
            {
                _LoungeItemCheckList.Add( _LoungeItemTemplate );
            }
        }
        
        return _LoungeItemCheckList;
    }

    /// <summary>
    /// Counts mapped lounge items whose checkbox the stage rules currently leave enabled.
    /// </summary>
    public int GetCountLoungeOnCanBeSelect()
    {
        List<LoungeItemTemplate> _LoungeItemCheckList = new List<LoungeItemTemplate>();

        foreach( KeyValuePair<int, LoungeItemTemplate> Item in m_LoungeItemMap )
        {
            LoungeItemTemplate _LoungeItemTemplate = Item.Value;
            if( _LoungeItemTemplate.IsEnabledCheckBoxUI() )
            {
                _LoungeItemCheckList.Add( _LoungeItemTemplate );
            }
        }

        return _LoungeItemCheckList.Count;
    }

    /// <summary>
    /// Searches the attack, defensive and crusaders maps in that order by server id, skipping empty
    /// slots. The first match sets TeamType; with no match it stays ET_LOUNGE.
    /// </summary>
    public bool IsServerIDRepeatInTeam( int ServerID, out ETeamType TeamType )
    {
        TeamType = ETeamType.ET_LOUNGE;

        if ( IsServerIDRepeatInMap( ETeamType.ET_HIT_TEAM, ServerID ) )
        {
            TeamType = ETeamType.ET_HIT_TEAM;
            return true;
        }
        if ( IsServerIDRepeatInMap( ETeamType.ET_DEFENSIVE_TEAM, ServerID ) )
        {
            TeamType = ETeamType.ET_DEFENSIVE_TEAM;
            return true;
        }
        if ( IsServerIDRepeatInMap( ETeamType.ET_CRUSADERS_TEAM, ServerID ) )
        {
            TeamType = ETeamType.ET_CRUSADERS_TEAM;
            return true;
        }


        return false;
    }

    /// <summary>
    /// Also reports the slot key. Index is 0 when no team holds the id, so check the result before
    /// using it.
    /// </summary>
    public bool IsServerIDRepeatInTeam( int ServerID, out ETeamType TeamType, out int Index )
    {
        TeamType = ETeamType.ET_LOUNGE;

        if( IsServerIDRepeatInMap( ETeamType.ET_HIT_TEAM, ServerID, out Index ) )
        {
            TeamType = ETeamType.ET_HIT_TEAM;
            return true;
        }
        if( IsServerIDRepeatInMap( ETeamType.ET_DEFENSIVE_TEAM, ServerID, out Index ) )
        {
            TeamType = ETeamType.ET_DEFENSIVE_TEAM;
            return true;
        }
        if( IsServerIDRepeatInMap( ETeamType.ET_CRUSADERS_TEAM, ServerID, out Index ) )
        {
            TeamType = ETeamType.ET_CRUSADERS_TEAM;
            return true;
        }


        return false;
    }

    public bool IsServerIDRepeatInTeam( int ServerID )
    {
        if( IsServerIDRepeatInMap( ETeamType.ET_HIT_TEAM, ServerID ) ||
            IsServerIDRepeatInMap( ETeamType.ET_DEFENSIVE_TEAM, ServerID ) ||
            IsServerIDRepeatInMap( ETeamType.ET_CRUSADERS_TEAM, ServerID ) )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Index comes from the last map searched: the key of the match, or 0 when nothing matches.
    /// </summary>
    public bool IsServerIDRepeatInTeam( int ServerID, out int Index )
    {
        if( IsServerIDRepeatInMap( ETeamType.ET_HIT_TEAM, ServerID, out Index ) ||
            IsServerIDRepeatInMap( ETeamType.ET_DEFENSIVE_TEAM, ServerID, out Index ) ||
            IsServerIDRepeatInMap( ETeamType.ET_CRUSADERS_TEAM, ServerID, out Index ) )
        {
            return true;
        }
        return false;
    }

    private bool IsServerIDRepeatInMap( ETeamType Type, int ServerID)
    {
        Dictionary<int, APIResult.CardsData> _Map = GetMap( Type );
        foreach( KeyValuePair<int, APIResult.CardsData> _Pair in _Map )
        {
            APIResult.CardsData _CardsData = _Pair.Value;
            if ( _CardsData != null)
            {
                if( _CardsData.Id == ServerID )
                {
                    return true;
                }
            }
        }
        return false;
    }

    private bool IsServerIDRepeatInMap( ETeamType Type, int ServerID, out int Index )
    {
        Dictionary<int, APIResult.CardsData> _Map = GetMap( Type );
        foreach( KeyValuePair<int, APIResult.CardsData> _Pair in _Map )
        {
            APIResult.CardsData _CardsData = _Pair.Value;
            if( _CardsData != null )
            {
                if( _CardsData.Id == ServerID )
                {
                    Index = _Pair.Key;
                    return true;
                }
            }
        }
        Index = 0;
        return false;
    }

    /// <summary>
    /// True when any card in the team on screen has the same CardId, the template id, as the given
    /// data.
    /// </summary>
    private bool IsCardIDRepeatInNowTeam( APIResult.CardsData F_CardsData )
    {
        ETeamType Type = GetNowTeam();
        IsCardIDRepeatInTeam( Type, F_CardsData.CardId );

        Dictionary<int, APIResult.CardsData> _Map = GetMap( Type );
        foreach( KeyValuePair<int, APIResult.CardsData> _Pair in _Map )
        {
            APIResult.CardsData _CardsData = _Pair.Value;
            if( _CardsData != null )
            {
                if( F_CardsData.CardId == _CardsData.CardId )
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Matches on CardId, so a second copy of a card is found even though its server id differs.
    /// _HandleDuplicateCard uses this to keep two copies out of one team.
    /// </summary>
    private bool IsCardIDRepeatInTeam( ETeamType Type, int NPCID )
    {
        Dictionary<int, APIResult.CardsData> _Map = GetMap( Type );
        foreach( KeyValuePair<int, APIResult.CardsData> _Pair in _Map )
        {
            APIResult.CardsData _CardsData = _Pair.Value;
            if( _CardsData != null )
            {
                if( _CardsData.CardId == NPCID )
                {
                    return true;
                }
            }
        }
        return false;
    }
    #endregion

    #region tip
    /// <summary>
    /// Long-press tips work only in the base stage; every other stage disables them.
    /// </summary>
    private void UpdateLoungeCardDataTip( LoungeItemTemplate _LoungeItemTemplate )
    {
        bool _IsCanTip = false;

        switch( BraveLobbyStage )
        {
            case EBraveLobbyModeStage.EM_BASE:
                _IsCanTip = true;

                break;
            case EBraveLobbyModeStage.EM_FIRE:
                break;
            case EBraveLobbyModeStage.EM_SKILL_LEARNING:
                break;
            case EBraveLobbyModeStage.EM_TRAINING:
                break;
            case EBraveLobbyModeStage.EM_EQUIPMENT:
                break;
        }

        _LoungeItemTemplate.SetEnabledLongPressButtonEventDelegate( _IsCanTip );
    }
    /// <summary>
    /// Team counterpart; the same base-only rule applies.
    /// </summary>
    private void UpdateTeamCardDataTip( TeamItemTemplate ItemTemplate )
    {
        bool _IsCanTip = false;

        switch( BraveLobbyStage )
        {
            case EBraveLobbyModeStage.EM_BASE:
                _IsCanTip = true;

                break;
            case EBraveLobbyModeStage.EM_FIRE:
                {
                }
                break;
            case EBraveLobbyModeStage.EM_SKILL_LEARNING:
                {
                }
                break;
            case EBraveLobbyModeStage.EM_TRAINING:
                {
                }
                break;
            case EBraveLobbyModeStage.EM_EQUIPMENT:
                {
                }
                break;
        }

        ItemTemplate.SetEnabledLongPressButtonEventDelegate( _IsCanTip );
    }
    #endregion

    #region 
    /// <summary>
    /// 填写队伍属性
    /// </summary>
    private void UpdateTeamInfo()
    {
        const string LOG_TITLE = LOG_SCOPE + "UpdateTeamInfo:";
        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }


        // The star label shows cost over limit for the team on screen; for example, cards
        // totalling 18 stars against a limit of 25 read 18/25.
        int _F_MaxCost = GameClient.GetGameClient().CalcStarLimit();
        m_StarLimitUILabel.text = GetNowTeamCardCost() + "/" + _F_MaxCost;

        int _F_TotalATK = 0;
        int _F_TotalDEF = 0;
        int _F_TotalMAG = 0;
        ETeamType tp = GetNowTeam();
        Dictionary<int, APIResult.CardsData> _ItemMap = GetMap(tp);
        // Sums attack, defence and magic over the non-empty slots of the team on screen. Each
        // card's values come from its template id, LvType, level and equipped weapon.
        foreach( KeyValuePair<int, APIResult.CardsData> Item in _ItemMap )
        {
            APIResult.CardsData _CardsData = Item.Value;
            if( _CardsData == null )
            {
                continue;
            }
            uint F_weaponID = 0;
            int _F_BASE_ATK = 0;
            int _F_BASE_RECOVER = 0;
            int _F_BASE_MAGIC = 0;
            GameClient.GetGameClient().GetWeaponData( _CardsData, out F_weaponID );
            QuamezoHelper.GetCardFightInfo( (uint) _CardsData.CardId, _CardsData.LvType, _CardsData.CardLv, F_weaponID, out _F_BASE_ATK, out _F_BASE_RECOVER, out _F_BASE_MAGIC );

            if (m_IsShowLog)
            {
                Debug.Log(LOG_TITLE + "single attr:" + _F_BASE_ATK + "_" + _F_BASE_RECOVER + "_" + _F_BASE_MAGIC);
            }

            _F_TotalATK += _F_BASE_ATK;
            _F_TotalDEF += _F_BASE_RECOVER;
            _F_TotalMAG += _F_BASE_MAGIC;
        }

        if (m_IsShowLog)
        {
            Debug.Log(LOG_TITLE + "total attr:" + _F_TotalATK + "_" + _F_TotalDEF + "_" + _F_TotalMAG);
        }

        m_TotalAttackUILabel.text = _F_TotalATK.ToString();
        m_TotalDefenceUILabel.text = _F_TotalDEF.ToString();
        m_TotalMagicUILabel.text = _F_TotalMAG.ToString();
    }

    /// <summary>
    /// Returns the first active team content, checked in the order attack, crusaders, defensive.
    /// Attack is also returned when no team content is active.
    /// </summary>
    private ETeamType GetNowTeam()
    {
        if( m_ContentHitTeam.activeInHierarchy )
        {
            return ETeamType.ET_HIT_TEAM;
        }
        else
        if( m_ContentCrusadersTeam.activeInHierarchy )
        {
            return ETeamType.ET_CRUSADERS_TEAM;
        }
        else
        if( m_ContentDefensiveTeam.activeInHierarchy )
        {
            return ETeamType.ET_DEFENSIVE_TEAM;
        }
        return ETeamType.ET_HIT_TEAM;
    }

    /// <summary>
    /// Returns the localized team name; other types log an error and return an empty string.
    /// </summary>
    public static string GetTeamName( ETeamType TeamType )
    {
        string _TeamName = string.Empty;
        switch( TeamType )
        {
            case ETeamType.ET_HIT_TEAM:
                _TeamName = StringTranslator.GetText("CARD_HIT_TEAM");
                break;

            case ETeamType.ET_DEFENSIVE_TEAM:
                _TeamName = StringTranslator.GetText("CARD_DEFENSIVE_TEAM");
                break;

            case ETeamType.ET_CRUSADERS_TEAM:
                _TeamName = StringTranslator.GetText("CARD_CRUSADERS_TEAM");
                break;

            default:
                Debug.LogError( "out of range" );
                break;
        }
        return _TeamName;
    }

    // --- 队伍
    private void UpdateTeamTabUInBaseMode()
    {
        // The fade is turned off first. It comes back on only when team cards are ticked with at
        // most one lounge card: one team card alone, one of each, or several team cards with no
        // lounge card.
        m_TeamGroupFade.SetActive( false );
        switch( GetECheckNumType() )
        {
            case ECheckNumType.EM_ZERO:
                {
                }
                break;
            case ECheckNumType.EM_ONE_TEAM_ZERO_LOUNGE:
                {
                    m_TeamGroupFade.SetActive( true );
                }
                break;
            case ECheckNumType.EM_ZERO_TEAM_ONE_LOUNGE:
                {
                }
                break;
            case ECheckNumType.EM_ONE_TEAM_ONE_LOUNGE:
                {
                    m_TeamGroupFade.SetActive( true );
                }
                break;
            case ECheckNumType.EM_GREATER_ONE_TEAM_ZERO_LOUNGE:
                {
                    m_TeamGroupFade.SetActive( true );
                }
                break;
            case ECheckNumType.EM_ZERO_TEAM_GEATER_ONE_LOUNGE:
                {
                }
                break;
            case ECheckNumType.EM_ALL:
                {
                }
                break;
        }
    }

    /// <summary>
    /// The content objects are the per-team panels whose active state GetNowTeam and
    /// GetCheckCardsByTeam read.
    /// </summary>
    private GameObject GetTeamContent( ETeamType Type )
    {
        GameObject _ContentGameObject = null;
        switch( Type )
        {
            case ETeamType.ET_HIT_TEAM:
                _ContentGameObject = m_ContentHitTeam;
                break;

            case ETeamType.ET_DEFENSIVE_TEAM:
                _ContentGameObject = m_ContentDefensiveTeam;
                break;

            case ETeamType.ET_CRUSADERS_TEAM:
                _ContentGameObject = m_ContentCrusadersTeam;
                break;

            default:
                Debug.LogError( "out of range" );
                break;
        }
        return _ContentGameObject;
    }

    private int GetNowTeamCardCost()
    {
        return GetTeamCardCost( GetNowTeam() );
    }
    /// <summary>
    /// Sums GetCardStar over the team's slot items that have a non-zero server id GameClient can
    /// still resolve. It reads the slot objects' server ids rather than the data map.
    /// </summary>
    public int GetTeamCardCost( ETeamType Type )
    {
        const string LOG_TITLE = LOG_SCOPE + "GetTeamCardCost:";
        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }


        Dictionary<int, TeamItemTemplate> _HitTeamItemMap = GetTeamItemMap( Type );
        int _F_SumCardCasts = 0;

        foreach( KeyValuePair<int, TeamItemTemplate> Item in _HitTeamItemMap )
        {
            if( Item.Value.m_ServerCardID != 0 )
            {
                APIResult.CardsData _CardsData = GameClient.GetGameClient().FindCardsData( Item.Value.m_ServerCardID );
                if( _CardsData != null )
                {
                    _F_SumCardCasts += (int) QuamezoHelper.GetCardStar( _CardsData.CardId, _CardsData.LvType );
                }
            }
        }
        return _F_SumCardCasts;
    }

    /// <summary>
    /// The expansion button shows only while QuamezoHelper.IsStarLimit returns false.
    /// </summary>
    private void CheckStarLimit()
    {
        if( QuamezoHelper.IsStarLimit() )
        {
            m_MarketExpansionUIButton.SetActive( false );
        }
        else
        {
            m_MarketExpansionUIButton.SetActive( true );
        }
    }

    /// <summary>
    /// Shows the number of owned cards over PlayerInfoData.CardNum.
    /// </summary>
    private void UpdateLoungeInfo()
    {
        const string LOG_TITLE = LOG_SCOPE + "UpdateLoungeInfo:";
        if (m_IsShowLog)
        {
            Debug.Log( LOG_TITLE );
        }

        m_LoungeLimitUILabel.text = GameClient.GetGameClient().GetCardsDataListCount() + "/" + GameClient.GetGameClient().PlayerInfoData.CardNum;
    }
    #endregion

    /// <summary>
    /// Filters the lounge and names its items for paging. Items that pass the LobbyStage type and
    /// sex flags go to F_UIGrid, and the rest go to the parking grid. Each shown item gets a
    /// sortable name and a new level label. The first null data, item or template logs an error and
    /// returns, leaving later items unprocessed and the name list partial. ItemMap must hold every
    /// key of Map, or its indexer throws.
    /// </summary>
    private void SortLounge( Dictionary<int, APIResult.CardsData> Map, UIGrid F_UIGrid, GameObject F_TempUIGrid, Dictionary<int, LoungeItemTemplate> ItemMap  )
    {
        const string LOG_TITLE = LOG_SCOPE + "SortLounge:";
        m_LoungePage = 0;
        m_LoungeItemNameList.Clear();
        m_LoungeItemNameMap.Clear();
        foreach( KeyValuePair<int, APIResult.CardsData> _Pair in Map )
        {
            LoungeItemTemplate _LoungeItemTemplate = ItemMap[_Pair.Key];
            APIResult.CardsData _CardsData = _Pair.Value;

            if( _CardsData == null )
            {
                Debug.LogError( LOG_TITLE + "_CardsData is null, _Pair.Key:" + _Pair.Key );
                return;
            }
            if( _LoungeItemTemplate == null )
            {
                Debug.LogError( LOG_TITLE + "_CardsData.CardId:" + _CardsData.CardId + ", _Pair.Key:" + _Pair.Key );
                return;
            }
            if( _LoungeItemTemplate.m_CardsData == null )
            {
                Debug.LogError( LOG_TITLE + "_LoungeSlot.m_CardsData:" + _LoungeItemTemplate.m_CardsData + ", _Pair.Key:" + _Pair.Key );
                return;
            }

            EntityLibrary.CardNPCTemplate cardTemplate = EntityLibrary.TableManager.GetCardNPCTemplate( (uint) _CardsData.CardId);
            if( cardTemplate == null )
            {
                Debug.LogError( LOG_TITLE + "_CardNPCTemplate is null, ID=" + _CardsData.CardId );
                return;
            }
            
            // One enabled flag that matches the card is enough to show it; the else-if chain stops
            // at the first match.
            bool _F_IsShow = false;
            if( LobbyStage.GetInstance().m_IsTypeLeg && cardTemplate.Type == (uint) EBraveType.EBT_LEGEND )
            {
                    _F_IsShow = true;
            }
            else
            if( LobbyStage.GetInstance().m_IsTypeGold && cardTemplate.Type == (uint) EBraveType.EBT_RARE )
            {
                _F_IsShow = true;
            }
            else
            if( LobbyStage.GetInstance().m_IsTypeAdv && cardTemplate.Type == (uint) EBraveType.EBT_ADVENTURE )
            {
                _F_IsShow = true;
            }
            else
            if( LobbyStage.GetInstance().m_IsTypeMod && cardTemplate.Type == (uint) EBraveType.EBT_MONSTER )
            {
                _F_IsShow = true;
            }
            else
            if( LobbyStage.GetInstance().m_IsTypeMen && cardTemplate.Sex == (uint) EBraveSex.EBS_MALE )
            {
                _F_IsShow = true;
            }
            else
            if( LobbyStage.GetInstance().m_IsTypeWomen && cardTemplate.Sex == (uint) EBraveSex.EBS_FEMALE )
            {
                _F_IsShow = true;
            }
            else
            if( LobbyStage.GetInstance().m_IsTypeAsexual && cardTemplate.Sex == (uint) EBraveSex.EBS_ASEXUAL )
            {
                _F_IsShow = true;
            }
            else
            if( LobbyStage.GetInstance().m_IsTypeItem && cardTemplate.Type == (uint) EBraveType.EBT_ITEM )
            {
                _F_IsShow = true;
            }

            // In the equipment stage only the card being equipped is shown, whatever the flags
            // say. In the other non-base stages a card that passed the flags also needs an enabled
            // checkbox, so cards that can't be ticked are hidden there.
            if( BraveLobbyStage == EBraveLobbyModeStage.EM_EQUIPMENT )
            {
                if( _CardsData.Id == LobbyStage.GetInstance().m_EquipmentServerCardID )
                {
                    _F_IsShow = true;
                }
                else
                {
                    _F_IsShow = false;
                }
            }
            else
                if( _F_IsShow )
                {
                    bool _F_IsCheck = _LoungeItemTemplate.IsEnabledCheckBoxUI();
                    if( BraveLobbyStage == EBraveLobbyModeStage.EM_BASE )
                    {
                        _F_IsShow = true;
                    }
                    else
                    {
                        _F_IsShow = _F_IsCheck;
                    }
                }
                else
                {
                    _F_IsShow = false;
                }

            // Reparenting only moves objects between hidden grids; ShowLoungeUI fills the page
            // grid later.
            if( _F_IsShow )
            {
                _LoungeItemTemplate.transform.parent = F_UIGrid.transform;
            }
            else
            {
                _LoungeItemTemplate.transform.parent = F_TempUIGrid.transform;
                continue;
            }

            // Total power is the plain sum of the card's attack, defence and magic, each computed
            // with its equipped weapon.
            int _F_SumAtk = 0;
            int _F_ATK = 0;
            int _F_DEF = 0;
            int _F_MAG = 0;

            uint _F_WeaponID = 0;
            GameClient.GetGameClient().GetWeaponData( _CardsData, out _F_WeaponID );

            QuamezoHelper.GetCardFightInfo( (uint) _CardsData.CardId, _CardsData.LvType, _CardsData.CardLv, _F_WeaponID, out _F_ATK, out _F_DEF, out _F_MAG );
            _F_SumAtk = _F_ATK + _F_DEF + _F_MAG;
            string _F_LVString = QuamezoHelper.GetCardLvString( _CardsData.Id, _LoungeItemTemplate.m_CardsData.CardLv );

            // ES_TIME sorts by the server sort index. The star, attack, defence and magic sorts
            // also replace the level label with the value being sorted. A sort type with no case
            // leaves the value at 0.
            int _SortResult = 0;
            switch( LobbyStage.GetInstance().m_Sort )
            {
                case ESortType.ES_TIME:
                    _SortResult = _LoungeItemTemplate.m_ServerSortIndex;
                    break;
                case ESortType.ES_STAR:
                    {
                        _SortResult = (int) QuamezoHelper.GetCardStar( _CardsData.CardId, _CardsData.LvType );
                        _F_LVString = _LoungeItemTemplate.m_CardNPCTemplate.Star.ToString();
                    }
                    break;
                case ESortType.ES_RANK:
                    _SortResult = _LoungeItemTemplate.m_CardsData.LvType;
                    break;
                case ESortType.ES_LV:
                    _SortResult = _LoungeItemTemplate.m_CardsData.CardLv;
                    break;
                case ESortType.ES_ATK:
                    {
                        _SortResult = _F_ATK;
                        _F_LVString = _F_ATK.ToString();
                    }
                    break;
                case ESortType.ES_DEF:
                    {
                        _SortResult = _F_DEF;
                        _F_LVString = _F_DEF.ToString();
                    }
                    break;
                case ESortType.ES_MAG:
                    {
                        _SortResult = _F_MAG;
                        _F_LVString = _F_MAG.ToString();
                    }
                    break;
                case ESortType.ES_TOTAL:
                    {
                        _SortResult = _F_SumAtk;
                    }
                    break;
            }

            // Each name has four six-digit fields: sort value, total power, template ID and server
            // sort index. String order therefore follows sort order, with ties broken field by
            // field from left to right. Without reversal the first two fields hold 100000 minus
            // the value, so larger values come first: 5 and 12 become 099995 and 099988, and 12
            // sorts ahead. The last field is unique per key, which keeps names distinct for the
            // Add into m_LoungeItemNameMap.
            if( LobbyStage.GetInstance().m_IsReversion )
            {
                _LoungeItemTemplate.gameObject.name = _SortResult.ToString( "D6" ) + "_" + _F_SumAtk.ToString( "D6" ) + "_" + cardTemplate.ID.ToString( "D6" ) + "_" + _LoungeItemTemplate.m_ServerSortIndex.ToString( "D6" );
            }
            else
            {
                _LoungeItemTemplate.gameObject.name = ( 100000 - _SortResult ).ToString( "D6" ) + "_" + ( 100000-_F_SumAtk ).ToString( "D6" ) + "_" + cardTemplate.ID.ToString( "D6" ) + "_" + _LoungeItemTemplate.m_ServerSortIndex.ToString( "D6" );
            }
            m_LoungeItemNameList.Add( _LoungeItemTemplate.gameObject.name );
            m_LoungeItemNameMap.Add( _LoungeItemTemplate.gameObject.name, _LoungeItemTemplate.gameObject );

            _LoungeItemTemplate.m_BraveLvUILabel.text = _F_LVString;
        }
    }

    /// <summary>
    /// Shows one page of the sorted lounge. It moves the current page back to the full grid, counts
    /// the pages, steps the page number and clamps it, then reparents the items whose sorted names
    /// fall in the page's index range to the page grid.
    /// </summary>
    private void ShowLoungeUI( bool Next )
    {
        // Remembers the active lounge toggle so the untick pass below can spare it. When no lounge
        // toggle is active, the previous value is kept.
        UIToggle TempToggle = UIToggle.GetActiveToggle( LoungeToggleGroup );
        if( TempToggle != null && TempToggle.group == LoungeToggleGroup )
        {
            this.m_UIToggleCurrent = TempToggle;
        }

        // Items that SortLounge parked stay in the parking grid, so the page count below covers
        // only the shown items.
        while( m_RealShowLoungeUIGrid.transform.childCount != 0 )
        {
            m_RealShowLoungeUIGrid.GetChild( 0 ).transform.parent = m_AllLoungeUIGrid.transform;
        }

        if( m_AllLoungeUIGrid.transform.childCount == 0 )
        {
            m_LeftArrowUIButton.SetActive(false);
            m_RightArrowUIButton.SetActive(false);
            m_PageNumUILabel.text = String.Format("{0}/{1}", 0, 0);

            return;
        }


        // Pages round up. For example, 23 items give 23 / 10 = 2 plus one for the remainder, so 3
        // pages, and page 2 holds sorted indexes 10 to 19.
        int _F_LoungeMaxPage = m_AllLoungeUIGrid.transform.childCount / PER_PAGE_CARD_COUNT;
        if( ( m_AllLoungeUIGrid.transform.childCount % PER_PAGE_CARD_COUNT ) != 0 )
        {
            _F_LoungeMaxPage ++;
        }

        int _LoungePage = m_LoungePage;
        if( Next )
        {
            _LoungePage++;
        }
        else
        {
            _LoungePage--;
        }
        // The page is clamped to 1 through the last page, so stepping back from page 1 or forward
        // past the end stays in range.
        if( _LoungePage < 1 )
        {
            _LoungePage = 1;
        }
        if( _LoungePage > _F_LoungeMaxPage )
        {
            _LoungePage = _F_LoungeMaxPage;
        }
        
        int _LoungeChildMaxIndex = _LoungePage * PER_PAGE_CARD_COUNT;
        int _LoungeChildMinIndex = ( _LoungePage - 1 ) * PER_PAGE_CARD_COUNT;

        // Names sort as strings; their fixed-width digit fields make that order match numeric
        // order.
        m_LoungeItemNameList.Sort();

        for( int ti = 0; ti < m_LoungeItemNameList.Count; ti++ )
        {
            GameObject _GameObject = null;
            string _Name = m_LoungeItemNameList[ti];
            if( m_LoungeItemNameMap.TryGetValue( _Name, out _GameObject ) )
            {
                if( ti >= _LoungeChildMinIndex && ti < _LoungeChildMaxIndex )
                {
                    _GameObject.transform.parent = m_RealShowLoungeUIGrid.transform;
                }
            }
            {
                // Every named item, on this page or not, has its toggle switched off if the toggle
                // is in the lounge group and is not the remembered one. A base-mode selection
                // therefore survives paging, and fire and training ticks, which use group 0, are
                // left alone.
                LoungeItemTemplate _LloungeItemTemplate = _GameObject.GetComponent<LoungeItemTemplate>();
                UIToggle _UIToggle = _LloungeItemTemplate.m_CheckBoxUIToggle;
                if( _UIToggle.group == LoungeToggleGroup && m_UIToggleCurrent != _UIToggle )
                {
                    _UIToggle.value = false;
                }
            }
        }


        m_LoungePage = _LoungePage;
        m_LeftArrowUIButton.SetActive(true);
        m_RightArrowUIButton.SetActive(true);
        m_PageNumUILabel.text = String.Format("{0}/{1}", m_LoungePage, _F_LoungeMaxPage);

        // The left arrow hides on the first page; otherwise the right arrow hides on the last
        // page.
        if( m_LoungePage == 1 )
        {
            m_LeftArrowUIButton.SetActive(false);
        }
        else
        if( m_LoungePage == _F_LoungeMaxPage )
        {
            m_RightArrowUIButton.SetActive(false);
        }
        UIHelper.UIGridRePosition( m_RealShowLoungeUIGrid );
    }

    /// <summary>
    /// Returns every lounge object to the full grid, from both the page grid and the parking grid.
    /// </summary>
    private void MergeLoungeUIGrid()
    {
        while( m_RealShowLoungeUIGrid.transform.childCount != 0 )
        {
            m_RealShowLoungeUIGrid.GetChild( 0 ).transform.parent = m_AllLoungeUIGrid.transform;
        }
        while( m_LoungeTempUIGrid.transform.childCount != 0 )
        {
            m_LoungeTempUIGrid.transform.GetChild( 0 ).transform.parent = m_AllLoungeUIGrid.transform;
        }
    }

    #region API相关
    /// <summary>
    /// Estimates how much experience the ticked lounge cards would give a target card. Each
    /// material is scored separately and rounded up before it is added to the total. A missing
    /// target, material or template logs an error and returns 0 for the whole call.
    /// </summary>
    public int GetLoungeCardExp( int TargetCardUID )
    {
        const string LOG_TITLE = LOG_SCOPE + "GetLoungeCardExp:";
        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE + "TargetCardUID:" + TargetCardUID );
        }

        APIResult.CardsData _TargetCardsData = GameClient.GetGameClient().FindCardsData( TargetCardUID );

        if( _TargetCardsData == null )
        {
            Debug.LogError( LOG_TITLE + "object is null, uid=" + TargetCardUID );
            return 0;
        }

        EntityLibrary.CardNPCTemplate _TargetCardNPCTemplate = EntityLibrary.TableManager.GetCardNPCTemplate( (uint) _TargetCardsData.CardId );
        if( _TargetCardNPCTemplate == null )
        {
            Debug.LogError( LOG_TITLE + "object is null, id=" + _TargetCardsData.CardId );
            return 0;
        }
        if( m_IsShowLog ) 
        {
            Debug.Log( LOG_TITLE + "TargetCard id:" + _TargetCardsData.CardId + ", type=" + _TargetCardsData.LvType );
        }


        List<LoungeItemTemplate> _LoungeItemList = GetCheckCardsByLounge();
        int _F_TotalAddExp = 0;
        for( int ti = 0; ti < _LoungeItemList.Count; ti++ )
        {
            LoungeItemTemplate _MaterialLoungeItemTemplate = _LoungeItemList[ti];
            if ( _MaterialLoungeItemTemplate == null)
            {
                Debug.LogError( LOG_TITLE + "object is null, id=" + ti );
                return 0;
            }

            APIResult.CardsData _MaterialCardsData = _MaterialLoungeItemTemplate.m_CardsData;
            EntityLibrary.CardNPCTemplate _MaterialCardNPCTemplate = _MaterialLoungeItemTemplate.m_CardNPCTemplate;

            if (_MaterialCardsData == null || _MaterialCardNPCTemplate == null)
            {
                Debug.LogError( LOG_TITLE + "object is null, id=" + ti );
                return 0;
            }
            if( m_IsShowLog )
            {
                Debug.Log( LOG_TITLE + "material Card UID:" + _MaterialCardsData.Id + ", id:" + _MaterialCardsData.CardId + ", type=" + _MaterialCardsData.LvType );
            }


            EntityLibrary.LVTypeStarValTemplate _MaterialLVTypeStarValTemplate = QuamezoHelper.GetLVTypeStarValTemplate( _MaterialCardsData.CardId, _MaterialCardsData.LvType );
            if( _MaterialLVTypeStarValTemplate == null )
            {
                Debug.LogError( LOG_TITLE + "object is null, id:" + _MaterialCardsData.CardId + ", type=" + _MaterialCardsData.LvType );
                return 0;
            }

            // A material's score is (BaseOfferExp + level × 10), scaled by OfferExpVal as a
            // percentage. For example, base 100 at level 5 gives 150, and a rate of 120 takes that
            // to about 180.
            double _F_AddExp = _MaterialCardNPCTemplate.BaseOfferExp + _MaterialCardsData.CardLv * 10.0;
            _F_AddExp *= _MaterialLVTypeStarValTemplate.OfferExpVal * 0.01f;
            if (m_IsShowLog)
            {
                Debug.Log( LOG_TITLE + "normal, AddExp=" + _F_AddExp + ", base=" + _MaterialCardNPCTemplate.BaseOfferExp + ", lv:" + _MaterialCardsData.CardLv + ", exp rate:" + _MaterialLVTypeStarValTemplate.OfferExpVal );
            }


            if( GameClient.CheckSameNpcType( _TargetCardNPCTemplate, _MaterialCardNPCTemplate ) )
            {
                _F_AddExp *= 1.5f;
                if (m_IsShowLog)
                {
                    Debug.Log( LOG_TITLE + "same, AddExp:" + _F_AddExp );
                }
            }

            // A same-type match has already multiplied the score by 1.5 (about 270 in the example
            // above); Math.Ceiling rounds each card up before it joins the total.
            _F_TotalAddExp += (int) Math.Ceiling( _F_AddExp );
        }

        if (m_IsShowLog)
        {
            Debug.Log( LOG_TITLE + "TotalAddValue:" + _F_TotalAddExp );
        }

        return _F_TotalAddExp;
    }

    /// <summary>
    /// Joins the slots' server ids with commas, writing 0 for empty slots. Each new id is
    /// prepended, so the string runs in reverse enumeration order: slots holding ids 7, empty, 9 in
    /// that order give 9,0,7.
    /// </summary>
    private string GetMapString( Dictionary<int, APIResult.CardsData> Map)
    {
        string _Result = string.Empty;

        foreach ( KeyValuePair<int, APIResult.CardsData> _Pair in Map )
        {
            string _PairResult = string.Empty;
            if ( _Pair.Value == null )
            {
                _PairResult = "0";
            }
            else
            {
                _PairResult = _Pair.Value.Id.ToString();
            }

            if ( _Result == string.Empty )
            {
                _Result = _PairResult;
            }
            else
            {
                _Result = _PairResult + "," + _Result;
            }
        }
        return _Result;
    }

    /// <summary>
    /// TownUI.m_bGetCardsInfo works as a shared once-flag. It is set before the request is sent, so
    /// Update sends no further request until the flag is cleared again.
    /// </summary>
    private void _HendleGetCardsInfo()
    {
        if( TownUI.m_bGetCardsInfo )
        {
            return;
        }

        TownUI.m_bGetCardsInfo = true;
        OnCardsInfoAPI();
    }

    #region CardsInfoAPI --cardteam
    public void OnCardsInfoAPI()
    {
        const string LOG_TITLE = LOG_SCOPE + "OnCardsInfoAPI:";
        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }

        // 提交给服务器 API，记得带入呼叫的 GameObject 和这个函式的名称

        CardsInfoWebClientRequest request = new CardsInfoWebClientRequest();
        request.TargetGameObject = gameObject;
        request.SuccessCallback = CardsInfoAPISuccessFunctionName;
        request.FailCallback = CardsInfoAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(request);
    }

    /// <summary>
    /// A Result of 1 counts as success and triggers a full rebuild through OnShowBraveLobbyUI with
    /// Reflash true; any other code goes to the error box.
    /// </summary>
    public void OnCardsInfoAPISuccess(WebClientRequest Req)
    {
        Debug.Log("BraveLobbyUI:OnCardsInfoAPISuccessUI");
        CardsInfoWebClientRequest _LCardsInfoWebClientRequest = (CardsInfoWebClientRequest) Req;
        if( _LCardsInfoWebClientRequest.m_Result.Result == 1)
        {
            OnShowBraveLobbyUI( EBraveLobbyModeStage.EM_BASE, true );
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox( Req, _LCardsInfoWebClientRequest.m_Result.Result  );
        }
    }

    /// <summary>
    /// A transport failure shows the link error box and changes nothing.
    /// </summary>
    public void OnCardsInfoAPIFail(WebClientRequest Req)
    {
        Debug.LogError("BraveLobbyUI:OnCardsInfoAPIFail");

        Main.GetInstance().ShowLinkErrorMessageBox();
    }
    #endregion

    #region CardTeamChange
    /// <summary>
    /// Sends all three team maps as id strings built by GetMapString, after unticking everything.
    /// The local maps must already hold the intended teams when this runs.
    /// </summary>
    public void OnCardTeamChangeAPI()
    {
        const string LOG_TITLE = LOG_SCOPE + "OnCardTeamChangeAPI";
        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }


        string AtkIds = GetMapString(m_AtkTeamMap);
        string DefIds = GetMapString(m_DefTeamMap);
        string AdvIds = GetMapString(m_AdvTeamMap);

        AllClearOnCheck();
        CardTeamChangeWebClientRequest request = new CardTeamChangeWebClientRequest( AtkIds, DefIds, AdvIds );
        request.TargetGameObject = gameObject;
        request.SuccessCallback = CardTeamChangeAPISuccessFunctionName;
        request.FailCallback = CardTeamChangeAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(request);
    }

    /// <summary>
    /// On success the screen refreshes incrementally with Reflash false: TranslateMap rereads
    /// GameClient, and ChangeUIGridByLounge keeps the existing lounge objects.
    /// </summary>
    public void OnCardTeamChangeAPISuccess(WebClientRequest Req)
    {
        const string LOG_TITLE = LOG_SCOPE + "OnCardTeamChangeAPISuccess:";
        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }


        CardTeamChangeWebClientRequest _LCardTeamChangeWebClientRequest = (CardTeamChangeWebClientRequest)Req;
        if( _LCardTeamChangeWebClientRequest.m_Result.Result == 1 )
        {
            OnShowBraveLobbyUI( EBraveLobbyModeStage.EM_BASE, false );
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox( Req, _LCardTeamChangeWebClientRequest.m_Result.Result );
        }
    }

    public void OnCardTeamChangeAPIFail(WebClientRequest Req)
    {
        Debug.LogError("BraveLobbyUI:OnCardTeamChangeAPIFail");

        Main.GetInstance().ShowLinkErrorMessageBox();
    }
    #endregion

    #region 播放成功FX
    /// <summary>
    /// The int is cast straight to SuccessFXPanel.EFxType.
    /// </summary>
    public void PlayResultFX(int nResult)
    {
        SuccessFXPanel.EFxType FxType = (SuccessFXPanel.EFxType)nResult;
        m_SuccessFXPanel.PlayResultFX(FxType);
    }
    #endregion
    #endregion

    /// <summary>
    /// Starts a batched full build; the First call returns false, which clears the flag so Update
    /// continues the build.
    /// </summary>
    private void ReflashUI()
    {
        const string LOG_TITLE = LOG_SCOPE + "ReflashUI:";
        if ( m_IsShowLog)
        {
            Debug.Log(LOG_TITLE);
        }

        m_CreateLoungeUpdateEnd = CreateUIGridByLounge( true, PER_PAGE_CARD_COUNT );
    }

    /// <summary>
    /// Runs the first incremental pass now; a false result leaves the flag clear for Update to
    /// finish the pass.
    /// </summary>
    private void UpdateUI()
    {
        m_ChangeLoungeUpdateEnd = ChangeUIGridByLounge( PER_PAGE_CARD_COUNT );
    }

    /// <summary>
    /// Switches the shared processing overlay and this screen's mask together.
    /// </summary>
    private void ShowLoadingMask( bool bActive )
    {
        WebRequestProcessingUI.GetInstance().m_ProcessingUI.ShowUI( bActive, false );

        m_LoadingMaskPanel.SetActive( bActive );
    }

    private bool LoadingMaskActive()
    {
        return m_LoadingMaskPanel.activeSelf;
    }

    #region 界面开关
    /// <summary>
    /// Opens the screen in a stage. It returns early when the object is inactive in the hierarchy
    /// or the checks fail, then records the stage without refreshing. With Reflash it clears grids
    /// and maps, refills the data and starts a full batched build. Otherwise it refills the data
    /// and reconciles the existing items. Either path ends, once its build completes, by
    /// reassigning BraveLobbyStage, which applies the stage.
    /// </summary>
    public void OnShowBraveLobbyUI(BraveLobbyUI.EBraveLobbyModeStage F_BraveLobbyMode, bool Reflash = false )
    {
        m_StarLimitMsgUI = LobbyStage.GetInstance().m_StarLimitMsgUI;

        if ( !gameObject.activeInHierarchy )
        {
            Debug.LogError( "gameObject.activeInHierarchy == false" );
            return;
        }
        if( !IsCheckSuccess() )
        {
            return;
        }

        ShowHideUI( true );

        // _UpdateStageUI runs later, when the build completes and reassigns the property.
        m_BraveLobbyStage = F_BraveLobbyMode;
        m_SuccessFXPanel.HideAnimator();
        // A full refresh clears grids and maps before TranslateMap, so no stale item or key
        // survives into the new build.
        if (Reflash)
        {
            DefaultUI();

            DefaultParameter();

            TranslateMap();

            ReflashUI();
        }
        else
        {
            // The incremental path only refills the data and lets ChangeUIGridByLounge reconcile
            // the existing objects against it.
            TranslateMap();

            UpdateUI();
        }
    }

    public void OnHideBraveLobbyUI()
    {
        const string LOG_TITLE = LOG_SCOPE + "OnHideBraveLobbyUI:";
        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }


        ShowHideUI( false );
    }
    #endregion

    /// <summary>
    /// NGUI reports a toggle both turning on and turning off; only the tab that turns on gets past
    /// this check. Switching tabs unticks everything and refreshes the buttons and team totals for
    /// the new team.
    /// </summary>
    public void OnChangeTab( UIToggle ToggleCard )
    {
        const string LOG_TITLE = LOG_SCOPE + "OnChangeTab:";
        if( ToggleCard == null )
        {
            Debug.LogError( LOG_TITLE + "ToggleCard == null" );
            return;
        }


        if( !ToggleCard.value )
        {
            return;
        }


        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE + ", F_Toggle.startsActive:" + ToggleCard.startsActive );
        }

        if( !IsCheckSuccess() )
        {
            return;
        }


        AllClearOnCheck();
        UpdateFunctionGroupUInBaseMode();
        UpdateTeamInfo();
    }

    public void OnClickSortUIButton()
    {
        const string LOG_TITLE = LOG_SCOPE + "OnClickSortUIButton:";
        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }
        
        if( !IsCheckSuccess() )
        {
            return;
        }

        m_BraveLobbySortUI.OnShowBraveLobbySortUI();
    }

    /// <summary>
    /// Re-sorts the whole lounge and shows page 1, because SortLounge resets the page to 0 before
    /// ShowLoungeUI steps forward.
    /// </summary>
    public void OnChangePopupList()
    {
        const string LOG_TITLE = LOG_SCOPE + "OnChangePopupList:";
        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }


        if( !IsCheckSuccess() )
        {
            return;
        }

        SortLounge( m_LoungeMap, m_AllLoungeUIGrid, m_LoungeTempUIGrid, m_LoungeItemMap );


        ShowLoungeUI( true );

    }
    /// <summary>
    /// Handles any checkbox change. In the base stage it reapplies the checkbox rules and, when a
    /// box was just ticked and team items are available, resolves the selection. An item-type
    /// lounge card ticked against a team slot is undone, two ticked team slots are swapped, and one
    /// lounge card with one slot places the card after the duplicate and star checks and sends the
    /// change. Other stages forward the change to their panel.
    /// </summary>
    public void OnClickCheck( UIToggle ToggleCard )
    {
        const string LOG_TITLE = LOG_SCOPE + "OnClickCheck:";
        if( ToggleCard == null )
        {
            Debug.LogError( LOG_TITLE + "ToggleCard == null" );
            return;
        }

        if( !IsCheckSuccess() )
        {
            return;
        }

        // After TranslateMap every team has m_TeamCount slots, so any other count, such as zero
        // after DefaultParameter, makes the click log an error and do nothing.
        int MemberCount = GetMap(GetNowTeam()).Count;
        if (MemberCount != m_TeamCount)
        {
            Debug.LogError(LOG_TITLE + "MemberCount:" + MemberCount);
            return;
        }

        List<LoungeItemTemplate> _LoungeCheckList = GetCheckCardsByLounge();
        List<TeamItemTemplate> _TeamCheckList = null;
        if( m_TeamGroup.activeSelf )
        {
            _TeamCheckList = GetCheckCardsByTeam( GetNowTeam() );
        }

        if (_LoungeCheckList == null)
        {
            Debug.LogError(LOG_TITLE + "_LoungeCheckList == null");
            return;
        }

        switch( BraveLobbyStage )
        {
            case EBraveLobbyModeStage.EM_BASE:
                SetActiveCheckboxAndTipByLounge();
                // _TeamCheckList is null when the team group is hidden or the team content is
                // inactive, so no team edit is attempted then.
                if( ToggleCard.value && (_TeamCheckList != null) )
                {
                    //switch tp change
                    if( _UpdateCheckState( ToggleCard, _LoungeCheckList, _TeamCheckList ) )
                    {
                        return;
                    }
                    else
                    if( _LoungeCheckList.Count == 0 && _TeamCheckList.Count == 2 )
                    {
                        _ExchangeTeamCard( ToggleCard, _TeamCheckList );
                    }
                    else
                    if( _LoungeCheckList.Count == 1 && _TeamCheckList.Count == 1 )
                    {
                        LoungeItemTemplate _LoungeCard = _LoungeCheckList[0];
                        TeamItemTemplate _TeamCard = _TeamCheckList[0];

                        // switch tp change
                        if( _HandleDuplicateCard( ToggleCard, _LoungeCard, _TeamCard ) )
                        {
                            return;
                        }

                        // check if star over limit + switch team map
                        Dictionary<int, APIResult.CardsData> _TeamMap = null;
                        if( _HandleCardStar( ToggleCard, _LoungeCard, _TeamCard, ref _TeamMap ) )
                        {
                            return;
                        }
                        else
                        {
                            // Unticks both boxes, writes the lounge card's current GameClient data
                            // into the slot under its key, then sends all three teams.
                            _LoungeCard.SetCheckBoxValue( false );
                            _TeamCard.SetCheckBoxValue( false );

                            APIResult.CardsData _ChangeLoungeCardsData = GameClient.GetGameClient().FindCardsData( _LoungeCard.m_CardsData.Id );
                            if (_ChangeLoungeCardsData == null)
                            {
                                Debug.LogWarning("_CardsData is null" + _LoungeCard.m_CardsData.Id);
                            }
                            _TeamMap[_TeamCard.m_ServerSortIndex] = _ChangeLoungeCardsData;

                            OnCardTeamChangeAPI();
                        }
                    }
                    
                }
                SetActiveCheckboxAndTipByLounge();
                UpdateFunctionGroupUInBaseMode();
                UpdateTeamTabUInBaseMode();
                break;

            case EBraveLobbyModeStage.EM_FIRE:
                {
                    m_BraveLobbyFireUI.OnShowBraveLobbyFireUI();
                }
                break;
            case EBraveLobbyModeStage.EM_TRAINING:
                {
                    // Training accepts at most 8 material cards; a ninth tick shows an error and
                    // is reverted.
                    if( CheckSelectCountLoungeInRange( 8 ) )
                    {
                        m_BraveLobbyTrainingUI.OnShowBraveLobbyTrainingUI( false );
                    }
                    else
                        if( ToggleCard.value )
                        {
                            ToggleCard.value = false;
                        }
                }
                break;
            case EBraveLobbyModeStage.EM_EVOLUTION:
                {
                    m_BraveLobbyEvolutionUI.OnShowBraveLobbyEvolutionUI();
                }
                break;
            case EBraveLobbyModeStage.EM_SKILL_LEARNING:
                {
                    m_BraveLobbySkillLearningUI.OnShowBraveLobbySkillLearningUI();
                }
                break;
        }
    }
    
    #region 确认
    /// <summary>
    /// Deactivates the five stage panels; _UpdateStageUI then activates the one its stage needs.
    /// </summary>
    private void _HideAllFunctionUI()
    {
        m_BraveLobbyTrainingUI.gameObject.SetActive( false );
        m_BraveLobbyEvolutionUI.gameObject.SetActive( false );
        m_BraveLobbyFireUI.gameObject.SetActive( false );
        m_BraveLobbyEquipmentUI.gameObject.SetActive( false );
        m_BraveLobbySkillLearningUI.gameObject.SetActive( false );
    }

    /// <summary>
    /// Applies the current stage. It refreshes checkbox and tip rules, re-sorts and pages the
    /// lounge, puts the lounge toggles in LoungeToggleGroup, disables the function buttons and
    /// hides every panel, then configures the stage. The rules come before the re-sort because
    /// SortLounge's non-base filter reads each item's IsEnabledCheckBoxUI.
    /// </summary>
    private void _UpdateStageUI()
    {
        const string LOG_TITLE = LOG_SCOPE + "_UpdateStageUI:";

        SetActiveCheckboxAndTipByLounge();
        SetActiveCheckboxAndTipByTeam();

        OnChangePopupList();
        SetToggleGroupByItemTemplate( ETeamType.ET_LOUNGE, LoungeToggleGroup );

        m_FunctionGroup.SetActive( true );
        IsShowHideFunctionGroup( false );
        _HideAllFunctionUI();

        switch( m_BraveLobbyStage )
        {
            case EBraveLobbyModeStage.EM_BASE:
                {
                    // Returning to base clears the marked training, evolution and skill-learning
                    // targets and their labels, so later checkbox rules no longer exclude those
                    // cards.
                    if( m_BraveLobbyTrainingUI.m_TrainingServerCardID != 0 )
                    {
                        GetLoungeItemTemplate( m_BraveLobbyTrainingUI.m_TrainingServerCardID ).m_OtherNameUILabel.text = string.Empty;
                        m_BraveLobbyTrainingUI.m_TrainingServerCardID = 0;
                    }
                    if( m_BraveLobbyEvolutionUI.m_EvolutionServerCardID != 0 )
                    {
                        GetLoungeItemTemplate( m_BraveLobbyEvolutionUI.m_EvolutionServerCardID ).m_OtherNameUILabel.text = string.Empty;
                        m_BraveLobbyEvolutionUI.m_EvolutionServerCardID = 0;
                    }
                    if( m_BraveLobbySkillLearningUI.m_SkillLearningServerCardID != 0 )
                    {
                        GetLoungeItemTemplate( m_BraveLobbySkillLearningUI.m_SkillLearningServerCardID ).m_OtherNameUILabel.text = string.Empty;
                        m_BraveLobbySkillLearningUI.m_SkillLearningServerCardID = 0;
                    }
                    AllClearOnCheck();
                    
                    m_TeamGroup.SetActive( true );
                    m_TeamMaskPanel.SetActive( false );

                    IsShowHideFunctionGroup( true );
                    UpdateFunctionGroupUInBaseMode();
                    UpdateTeamTabUInBaseMode();
                    
                }
                break;
            case EBraveLobbyModeStage.EM_FIRE:
                {
                    AllClearOnCheck();

                    m_TeamGroup.SetActive( true );
                    m_TeamMaskPanel.SetActive( true );
                    // Fire and training switch the lounge toggles to group 0 so several cards can
                    // be ticked; the other stages keep the single-choice group.
                    SetToggleGroupByItemTemplate( ETeamType.ET_LOUNGE, 0 );

                    m_FunctionGroup.SetActive( false );

                    m_BraveLobbyFireUI.gameObject.SetActive( true );

                    m_BraveLobbyFireUI.OnShowBraveLobbyFireUI();
                }
                break;
            case EBraveLobbyModeStage.EM_TRAINING:
                {
                    AllClearOnCheck();

                    m_TeamGroup.SetActive( false );
                    m_TeamMaskPanel.SetActive( false );
                    SetToggleGroupByItemTemplate( ETeamType.ET_LOUNGE, 0 );

                    m_BraveLobbyTrainingUI.gameObject.SetActive( true );

                    m_BraveLobbyTrainingUI.OnShowBraveLobbyTrainingUI( false );
                }
                break;
            case EBraveLobbyModeStage.EM_EVOLUTION:
                {
                    AllClearOnCheck();

                    m_TeamGroup.SetActive( false );
                    m_TeamMaskPanel.SetActive( false );

                    m_BraveLobbyEvolutionUI.gameObject.SetActive( true );

                    m_BraveLobbyEvolutionUI.OnShowBraveLobbyEvolutionUI();
                }
                break;
            case EBraveLobbyModeStage.EM_SKILL_LEARNING:
                {
                    AllClearOnCheck();

                    m_TeamGroup.SetActive( false );
                    m_TeamMaskPanel.SetActive( false );

                    m_BraveLobbySkillLearningUI.gameObject.SetActive( true );

                    m_BraveLobbySkillLearningUI.OnShowBraveLobbySkillLearningUI();
                }
                break;
            case EBraveLobbyModeStage.EM_EQUIPMENT:
                {
                    AllClearOnCheck();

                    m_TeamGroup.SetActive( false );
                    m_TeamMaskPanel.SetActive(false);

                    m_BraveLobbyEquipmentUI.gameObject.SetActive( true );

                    // The equipment target comes from LobbyStage.m_EquipmentServerCardID, set by
                    // OnClickEquipmentUIButton. An unknown id logs an error and returns here, with
                    // the panel active but not filled.
                    APIResult.CardsData _CardsData = GameClient.GetGameClient().FindCardsData( LobbyStage.GetInstance().m_EquipmentServerCardID );
                    if( _CardsData == null )
                    {
                        Debug.LogError( LOG_TITLE + "_CardsData is null, id=" + LobbyStage.GetInstance().m_EquipmentServerCardID );
                        return;
                    }

                    uint _F_WeaponID = 0;
                    GameClient.GetGameClient().GetWeaponData( _CardsData, out _F_WeaponID );

                    m_BraveLobbyEquipmentUI.OnShowBraveLobbyEquipmentUI( _F_WeaponID, LobbyStage.GetInstance().m_NewWeaponID );
                    
                    // m_NewWeaponID is passed to the panel once and then reset.
                    LobbyStage.GetInstance().m_NewWeaponID = 0;
                }
                break;
            default: 
                {
                    Debug.LogError( "out of range" );
                }
                break;
        }
    }
    #endregion

    #region handle card
    /// <summary>
    /// Handles the case where at least one lounge card and one team card are ticked and the first
    /// lounge card is an item. It undoes the click: the lounge tick if that toggle was clicked,
    /// otherwise the team tick. It returns true when it acted, so OnClickCheck stops.
    /// </summary>
    private bool _UpdateCheckState( UIToggle ToggleCard, List<LoungeItemTemplate> LoungeCards, List<TeamItemTemplate> TeamCards )
    {
        if ( LoungeCards.Count > 0 && TeamCards.Count > 0 )
        {
            LoungeItemTemplate _LoungeCard = LoungeCards[0];
            TeamItemTemplate _TeamCard = TeamCards[0];

            if( _LoungeCard.m_CardNPCTemplate.Type == (uint) EBraveType.EBT_ITEM )
            {
                if( ToggleCard == _LoungeCard.m_CheckBoxUIToggle )
                {
                    _LoungeCard.SetCheckBoxValue( false );
                }
                else
                {
                    _TeamCard.SetCheckBoxValue( false );
                }

                SetActiveCheckboxAndTipByLounge();
                UpdateFunctionGroupUInBaseMode();
                UpdateTeamTabUInBaseMode();

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Two ticked slots of the team on screen. When both are empty only the clicked one stays
    /// ticked. Otherwise their data is exchanged in the team map by slot key, both checkboxes are
    /// disabled until the next refresh, and the change is sent.
    /// </summary>
    private void _ExchangeTeamCard( UIToggle ToggleCard, List<TeamItemTemplate> TeamCards )
    {
        TeamItemTemplate _ErrorTeamCard = TeamCards[0];
        TeamItemTemplate _NormalTeamCard = TeamCards[1];

        if( _NormalTeamCard.m_ServerCardID == 0 && _ErrorTeamCard.m_ServerCardID == 0 )
        {
            if( ToggleCard == _ErrorTeamCard.m_CheckBoxUIToggle )
            {
                _ErrorTeamCard.SetCheckBoxValue( true );
                _NormalTeamCard.SetCheckBoxValue( false );
            }
            else
            if( ToggleCard == _NormalTeamCard.m_CheckBoxUIToggle )
            {
                _ErrorTeamCard.SetCheckBoxValue( false );
                _NormalTeamCard.SetCheckBoxValue( true );
            }
        }
        else
        {
            // Each slot key receives the other slot's card, looked up again from GameClient by
            // server id.
            Dictionary<int, APIResult.CardsData> _TeamMap = GetMap( GetNowTeam() );
            _TeamMap[_ErrorTeamCard.m_ServerSortIndex] = GameClient.GetGameClient().FindCardsData( _NormalTeamCard.m_ServerCardID );
            _TeamMap[_NormalTeamCard.m_ServerSortIndex] = GameClient.GetGameClient().FindCardsData( _ErrorTeamCard.m_ServerCardID );

            _ErrorTeamCard.SetEnabledCheckBoxUI( false );
            _NormalTeamCard.SetEnabledCheckBoxUI( false );
            OnCardTeamChangeAPI();
        }
    }

    /// <summary>
    /// Rejects the placement when the lounge card is already in any team by server id, or when the
    /// target team already holds a card with the same CardId. Both cases show the same warning,
    /// untick the clicked box and refresh.
    /// </summary>
    private bool _HandleDuplicateCard( UIToggle ToggleCard, LoungeItemTemplate LoungeCard, TeamItemTemplate TeamCard )
    {
        if( IsServerIDRepeatInTeam( LoungeCard.m_CardsData.Id ) )
        {
            MessageBoxUIRequest _F_MessageBoxUIRequest = new MessageBoxUIRequest();
            _F_MessageBoxUIRequest.Content = StringTranslator.GetText("CARD_TEAM_WARNING4");
            Main.GetInstance().m_MessageBoxUI.OnShowMessageBoxUI( _F_MessageBoxUIRequest );
            ToggleCard.value = false;

            SetActiveCheckboxAndTipByLounge();
            UpdateFunctionGroupUInBaseMode();
            UpdateTeamTabUInBaseMode();
            return true;
        }

        if( IsCardIDRepeatInTeam( TeamCard.m_TeamType, LoungeCard.m_CardsData.CardId ) )
        {
            MessageBoxUIRequest _F_MessageBoxUIRequest = new MessageBoxUIRequest();
            _F_MessageBoxUIRequest.Content = StringTranslator.GetText("CARD_TEAM_WARNING4");
            Main.GetInstance().m_MessageBoxUI.OnShowMessageBoxUI( _F_MessageBoxUIRequest );
            ToggleCard.value = false;

            SetActiveCheckboxAndTipByLounge();
            UpdateFunctionGroupUInBaseMode();
            UpdateTeamTabUInBaseMode();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks the star limit for placing the lounge card into the slot, and hands the slot's team
    /// map back through TeamMap for the caller to write. An empty slot adds the card's stars, and
    /// an occupied slot trades the old card's stars for the new card's. For example, with a 20-star
    /// team and a limit of 22, a 5-star card replacing a 3-star card gives 20 - 3 + 5 = 22, which
    /// is allowed; into an empty slot it gives 25, which is rejected.
    /// </summary>
    private bool _HandleCardStar( UIToggle ToggleCard, LoungeItemTemplate LoungeCard, TeamItemTemplate TeamCard, ref Dictionary<int, APIResult.CardsData> TeamMap )
    {
        const string LOG_TITLE = LOG_SCOPE + "_HandleCardStar:";
        TeamMap = GetMap( TeamCard.m_TeamType );
        APIResult.CardsData _PreCardsData = TeamMap[TeamCard.m_ServerSortIndex];

        int _F_TotalStar = GetNowTeamCardCost();
        uint _F_OriStar = QuamezoHelper.GetCardStar( LoungeCard.m_CardsData.CardId, LoungeCard.m_CardsData.LvType );
        uint _F_PreStar = 0;

        int _F_MaxCost = GameClient.GetGameClient().CalcStarLimit();
        bool IsStarOver = false;

        if( _PreCardsData == null )
        {
            if( _F_TotalStar + _F_OriStar > _F_MaxCost )
            {
                IsStarOver = true;
            }
        }
        else
        {
            if (m_IsShowLog)
            {
                Debug.Log( LOG_TITLE + "is team" );
            }

            _F_PreStar = QuamezoHelper.GetCardStar( _PreCardsData.CardId, _PreCardsData.LvType );
            if( _F_TotalStar - _F_PreStar + _F_OriStar > _F_MaxCost )
            {
                IsStarOver = true;
            }
        }

        if (m_IsShowLog)
        {
            Debug.Log( LOG_TITLE + ", Current=" + _F_TotalStar + ", lim=" + _F_MaxCost + ", Team=" + _F_PreStar + ", Lounge=" + _F_OriStar );
        }

        if( IsStarOver )
        {
            MessageBoxUIRequest _F_MessageBoxUIRequest = new MessageBoxUIRequest();
            _F_MessageBoxUIRequest.Content = StringTranslator.GetText("CARD_TEAM_WARNING3");
            Main.GetInstance().m_MessageBoxUI.OnShowMessageBoxUI( _F_MessageBoxUIRequest );
            ToggleCard.value = false;

            SetActiveCheckboxAndTipByLounge();
            UpdateFunctionGroupUInBaseMode();
            UpdateTeamTabUInBaseMode();
            return true;
        }

        return false;
    }
    #endregion


    /// <summary>
    /// A zero server id is ignored; otherwise the card-info panel opens with GameClient's data for
    /// that id.
    /// </summary>
    public void OnCardInfoTip( int ServerCardID )
    {
        const string LOG_TITLE = LOG_SCOPE + "OnCardInfoTip:";
        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }
        
        if( !IsCheckSuccess() )
        {
            return;
        }


        if( ServerCardID != 0 )
        {
            LobbyStage.GetInstance().m_CardInfoUI.OnShowCardInfoUI( GameClient.GetGameClient().FindCardsData( ServerCardID ) );
        }
    }

    /// <summary>
    /// Shows info for the first item on the current page.
    /// </summary>
    public void OnCardInfoTipByTrain()
    {
        const string LOG_TITLE = LOG_SCOPE + "OnCardInfoTipByTrain:";

        GameObject _GameObject = m_RealShowLoungeUIGrid.GetChild( 0 ).gameObject;
        if( !_GameObject )
        {
            Debug.LogError( LOG_TITLE + "!_GameObject" );
            return;
        }
        LoungeItemTemplate _LoungeItemTemplate = _GameObject.GetComponent<LoungeItemTemplate>();
        if( !_LoungeItemTemplate )
        {
            Debug.LogError( LOG_TITLE + "!_LoungeItemTemplate" );
            return;
        }
        OnCardInfoTip( _LoungeItemTemplate.m_ServerCardID );
    }

    /// <summary>
    /// Unticks every mapped item that holds the id and runs OnClickCheck for it, so the stage rules
    /// and panels update.
    /// </summary>
    public void OnClickLoungeCancelUIButton( int ServerCardID )
    {
        const string LOG_TITLE = LOG_SCOPE + "OnClickLoungeCancelUIButton:";
        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }
        
        if( !IsCheckSuccess() )
        {
            return;
        }

        foreach( KeyValuePair<int, LoungeItemTemplate> Pair in m_LoungeItemMap )
        {
            LoungeItemTemplate _LoungeItemTemplate = Pair.Value;

            if( _LoungeItemTemplate.m_ServerCardID == ServerCardID )
            {
                _LoungeItemTemplate.SetCheckBoxValue( false );
                OnClickCheck( _LoungeItemTemplate.m_CheckBoxUIToggle );
            }
        }
    }
    /// <summary>
    /// Does nothing when the star limit is already reached or the cost item is short; the helper
    /// shows its own error for the latter. Otherwise it opens the confirmation with the cost item
    /// and amount.
    /// </summary>
    public void OnClickExpansionUIButton()
    {
        const string LOG_TITLE = LOG_SCOPE + "OnClickExpansionUIButton:";
        if ( m_IsShowLog)
        {

            Debug.Log(LOG_TITLE);
        }

        if( !IsCheckSuccess() )
        {
            return;
        }

        if( QuamezoHelper.IsStarLimit() )
        {
            return;
        }

        // The cost item and amount come from the parameter table; the same values are passed to
        // the confirmation panel below.
        uint ItemID = (uint) EntityLibrary.TableManager.GetParameterData().BuyTeamCostItem;
        int ItemCount = EntityLibrary.TableManager.GetParameterData().BuyTeamCostItemNum;
        if ( !QuamezoHelper.CheckItemIsEnoughAndShowErrorMsg( ItemID, ItemCount ) )
        {
            return;
        }

        m_StarLimitMsgUI.OnShowStarLimitMsgUI( ( uint ) EntityLibrary.TableManager.GetParameterData().BuyTeamCostItem, EntityLibrary.TableManager.GetParameterData().BuyTeamCostItemNum );        
    }

    public void OnCkickRightArrowUIButton()
    {
        ShowLoungeUI( true );
    }
    public void OnCkickLeftArrowUIButton()
    {
        ShowLoungeUI( false );
    }
    /// <summary>
    /// Removes one card from its team. A single ticked slot of the team on screen is used if there
    /// is one, with errors suppressed. Otherwise the first ticked lounge card is located in
    /// whichever team holds it, and nothing happens if no team holds it.
    /// </summary>
    public void OnClickLeaveTeamUIButton()
    {
        const string LOG_TITLE = LOG_SCOPE + "OnClickLeaveTeamUIButton:";
        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }
        
        if( !IsCheckSuccess() )
        {
            return;
        }

        TeamItemTemplate _TeamItemTemplate = null;
        if( CheckSelectOnlyOneCardByNowTeam( out _TeamItemTemplate, false ) )
        {
            RemoveCardByMap( GetNowTeam(), _TeamItemTemplate.m_ServerSortIndex);
        }
        else
        {
            // Fallback: IsServerIDRepeatInTeam gives the team and slot key of the first ticked
            // lounge card.
            int _F_Index = 0;
            ETeamType _F_TeamType = ETeamType.ET_LOUNGE;
            if ( IsServerIDRepeatInTeam( GetCheckCardsByLounge()[0].m_ServerCardID, out _F_TeamType, out _F_Index ) )
            {
                RemoveCardByMap( _F_TeamType, _F_Index );
            }
            else
            {
                return;
            }
        }


        // The id strings are built from the edited maps before OnShowBraveLobbyUI rereads the maps
        // from GameClient.
        OnCardTeamChangeAPI();
        OnShowBraveLobbyUI( EBraveLobbyModeStage.EM_BASE, false );
    }

    public void OnClickFireUIButton()
    {
        const string LOG_TITLE = LOG_SCOPE + "OnClickFireUIButton:";
        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }
        
        if( !IsCheckSuccess() )
        {
            return;
        }

        // Assigning the stage runs _UpdateStageUI, which opens the fire panel.
        BraveLobbyStage = EBraveLobbyModeStage.EM_FIRE;
    }

    public void OnClickTrainingUIButton()
    {
        const string LOG_TITLE = LOG_SCOPE + "OnClickTrainingUIButton:";
        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }
        
        if( !IsCheckSuccess() )
        {
            return;
        }

        // The target id is stored before the stage switch because _UpdateStageUI reapplies the
        // checkbox rules, and IsEnabledCheckBoxByTraining excludes this card. The target's item is
        // then faded.
        int trainingServerCardID = 0;
        if ( CheckSelectOnlyOneCard( out trainingServerCardID) )
        {
            m_BraveLobbyTrainingUI.m_TrainingServerCardID = trainingServerCardID;
            BraveLobbyStage = EBraveLobbyModeStage.EM_TRAINING;


            // fade sprite
            LoungeItemTemplate F_Slot = GetLoungeItemTemplate( trainingServerCardID );

            if( F_Slot == null )
            {
                Debug.LogError( LOG_TITLE + "_Slot is null, id=" + trainingServerCardID );
                return;
            }
            F_Slot.SetFadeUISpriteColor();
        }
    }
    public void OnClickEvolutionUIButton()
    {
        const string LOG_TITLE = LOG_SCOPE + "OnClickEvolutionUIButton:";
        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }

        if( !IsCheckSuccess() )
        {
            return;
        }

        int ServerCardID = 0;
        if ( CheckSelectOnlyOneCard( out ServerCardID) )
        {

            // As with training, the id must be set first: IsEnabledCheckBoxByEvolution reads it to
            // find the evolving card's CardId.
            m_BraveLobbyEvolutionUI.m_EvolutionServerCardID = ServerCardID;
            BraveLobbyStage = EBraveLobbyModeStage.EM_EVOLUTION;

            LoungeItemTemplate F_Slot = GetLoungeItemTemplate( ServerCardID );

            if( F_Slot == null )
            {
                Debug.LogError( LOG_TITLE + "_Slot is null, id=" + ServerCardID );
                return;
            }
            F_Slot.SetFadeUISpriteColor();
        }
    }

    public void OnClickSkillLearningUIButton()
    {
        const string LOG_TITLE = LOG_SCOPE + "OnClickSkillLearningUIButton:";
        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }
        
        if( !IsCheckSuccess() )
        {
            return;
        }

        int ServerCardID = 0;
        if ( !CheckSelectOnlyOneCard( out ServerCardID) )
        {
            return;
        }

        APIResult.CardsData _CardsData = GameClient.GetGameClient().FindCardsData( ServerCardID );
        if ( _CardsData == null )
        {
            Debug.LogError( "_CardsData == null" );
            return;
        }

        // A card at LvType 1 or lower can't learn skills, so a message is shown and the stage is
        // not entered.
        if( _CardsData.LvType <= 1 )
        {
           Main.GetInstance().ShowStringTableMessageBox("CARD_SKILLCHANGE_WARNING6");
           return;
        }


        // Stored before the stage switch so that IsEnabledCheckBoxBySkillLearning excludes this
        // card.
        m_BraveLobbySkillLearningUI.m_SkillLearningServerCardID = ServerCardID;
        BraveLobbyStage = EBraveLobbyModeStage.EM_SKILL_LEARNING;

        LoungeItemTemplate F_Slot = GetLoungeItemTemplate( ServerCardID );

        if( F_Slot == null )
        {
            Debug.LogError( LOG_TITLE + "_Slot is null, id=" + ServerCardID );
            return;
        }
        F_Slot.SetFadeUISpriteColor();
    }

    public void OnClickEquipmentUIButton()
    {

		const string LOG_TITLE = LOG_SCOPE + "OnClickEquipmentUIButton:";

        if( m_IsShowLog )
        {
            Debug.Log( LOG_TITLE );
        }

        if( !IsCheckSuccess() )
        {
            return;
        }

        // The selection writes straight into LobbyStage.m_EquipmentServerCardID, which SortLounge
        // and _UpdateStageUI read. When the selection fails, the method sets it to 0 and the stage
        // stays as it was.
        if ( CheckSelectOnlyOneCard( out LobbyStage.GetInstance().m_EquipmentServerCardID) )
        {
            BraveLobbyStage = EBraveLobbyModeStage.EM_EQUIPMENT;
        }
        

        LoungeItemTemplate F_Slot = GetLoungeItemTemplate( LobbyStage.GetInstance().m_EquipmentServerCardID );
        if (F_Slot == null)
        {
            Debug.LogError(LOG_TITLE + "_Slot is null, id=" + LobbyStage.GetInstance().m_EquipmentServerCardID );
            return;
        }

        F_Slot.SetFadeUISpriteColor();
    }
}
