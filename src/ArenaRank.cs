/*
 * Builds the arena ranking lists. Each scroll group clones its slot template m_Count times under a
 * UIGrid, gives each clone its row index as RankID and the group's m_MyRank flag, and then
 * repositions the grid. Each row component reads those two values. At Start it sets the row's
 * background and cup sprites and the rank label color once. It then fills its labels from
 * ArenaDataBridge straight away and again about every second, leaving them blank when the bridge
 * has no entry for that row. MyRank switches a row from a top list to the player's own-rank list,
 * where the player's entry gets a highlight background.
 */
using UnityEngine;

using UI;
/// <summary>
/// Creates the ArenaRankData rows; the three scroll groups that follow repeat the same steps with
/// other row types.
/// </summary>
public class ArenaRankScrollGroup : MonoBehaviour
{
    const string LOG_SCOPE = "ArenaRankScrollGroup:";
    bool m_IsShowLog;

    // Public --------------------------------------------------------
    public UIGrid m_Grid;
    /// <summary>
    /// Template row; it must carry an ArenaRankData component, because each clone is searched for
    /// one.
    /// </summary>
    public ArenaRankData m_SlotTemplate;
    /// <summary>
    /// Number of rows to clone, which also fixes the RankID range at 0 to m_Count - 1.
    /// </summary>
    public int m_Count;

    /// <summary>
    /// Copied into every clone, so one group shows either the own-rank list or the top list, never
    /// a mix.
    /// </summary>
    public bool m_MyRank;
    // ----------------------------------------------------------------
    void Start()
    {
        if (!CheckGameObject())
        {
            return;
        }

        // Runs only after the reference check passes, because cloning dereferences m_Grid and
        // m_SlotTemplate.
        _CloneSlot();
    }

    // ----------------------------------------------------------------
    bool CheckGameObject()
    {

        string LOG_FUNCTION_NAME = LOG_SCOPE + "CheckGameObject";

        if (m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_NAME);
        }

        // A missing reference or a zero count stops Start before any cloning; a negative count
        // passes this check but the loop then makes no rows and only the grid reposition runs.
        if (
            m_Grid == null ||
            m_SlotTemplate == null ||
            m_Count == 0)
        {
            Debug.LogError(LOG_FUNCTION_NAME + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }
    // ----------------------------------------------------------------
    void _CloneSlot()
    {

        string LOG_FUNCTION_NAME = LOG_SCOPE + "_CloneSlot";

        for (int i = 0; i < m_Count; ++i)
        {
            // RankID and MyRank are set right after the copy is made. Unity runs the copy's own
            // Start later, so the row already sees the values assigned below when it styles and
            // fills itself.
            GameObject SlotObj = NGUITools.AddChild(m_Grid.gameObject, m_SlotTemplate.gameObject);
            // D3 pads the index to three digits: index 7 gives Slot_007 and index 42 gives
            // Slot_042; from 1000 on the name has four digits.
            SlotObj.name = "Slot_" + i.ToString("D3");
            // Activated whatever the template's own active state, so an inactive template still
            // yields visible rows.
            SlotObj.SetActive(true);

            ArenaRankData ItemData = SlotObj.GetComponent<ArenaRankData>();

            // A clone without the component stops the loop. Rows made earlier stay in place, this
            // clone keeps no RankID, and the grid is not repositioned.
            if (ItemData== null)
            {
                Debug.LogError(LOG_FUNCTION_NAME +
                    "GameObject UIButton Or UISprite Or UILabel is null");
                return;
            }

            ItemData.RankID = i;
            ItemData.MyRank = m_MyRank;
        }

        // Called once after all rows exist, so the layout accounts for every clone.
        UIHelper.UIGridRePosition(m_Grid);
    }
}

/// <summary>
/// Same cloning with AssetRankData rows. Only RankID and MyRank are assigned here, so each row's
/// IncomeRank keeps the value copied from the template.
/// </summary>
public class AssetRankScrollGroup : MonoBehaviour
{
    const string LOG_SCOPE = "AssetRankScrollGroup:";
    bool m_IsShowLog;

    // Public --------------------------------------------------------
    public UIGrid m_Grid;
    public AssetRankData m_SlotTemplate;
    public int m_Count;

    public bool m_MyRank;
    // ----------------------------------------------------------------
    void Start()
    {
        if (!CheckGameObject())
        {
            return;
        }

        _CloneSlot();
    }

    // ----------------------------------------------------------------
    bool CheckGameObject()
    {

        string LOG_FUNCTION_NAME = LOG_SCOPE + "CheckGameObject";

        if (m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_NAME);
        }

        if (
            m_Grid == null ||
            m_SlotTemplate == null ||
            m_Count == 0)
        {
            Debug.LogError(LOG_FUNCTION_NAME + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }
    // ----------------------------------------------------------------
    void _CloneSlot()
    {

        string LOG_FUNCTION_NAME = LOG_SCOPE + "_CloneSlot";

        for (int i = 0; i < m_Count; ++i)
        {
            GameObject SlotObj = NGUITools.AddChild(m_Grid.gameObject, m_SlotTemplate.gameObject);
            SlotObj.name = "Slot_" + i.ToString("D3");
            SlotObj.SetActive(true);

            AssetRankData ItemData = SlotObj.GetComponent<AssetRankData>();

            if (ItemData == null)
            {
                Debug.LogError(LOG_FUNCTION_NAME +
                    "GameObject UIButton Or UISprite Or UILabel is null");
                return;
            }

            ItemData.RankID = i;
            ItemData.MyRank = m_MyRank;
        }

        UIHelper.UIGridRePosition(m_Grid);
    }
}

/// <summary>
/// Same cloning with ForgeRankData rows; the template must carry that component.
/// </summary>
public class ForgeRankScrollGroup : MonoBehaviour
{
    const string LOG_SCOPE = "ForgeRankScrollGroup:";
    bool m_IsShowLog;

    // Public --------------------------------------------------------
    public UIGrid m_Grid;
    public ForgeRankData m_SlotTemplate;
    public int m_Count;

    public bool m_MyRank;
    // ----------------------------------------------------------------
    void Start()
    {
        if (!CheckGameObject())
        {
            return;
        }

        _CloneSlot();
    }

    // ----------------------------------------------------------------
    bool CheckGameObject()
    {

        string LOG_FUNCTION_NAME = LOG_SCOPE + "CheckGameObject";

        if (m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_NAME);
        }

        if (
            m_Grid == null ||
            m_SlotTemplate == null ||
            m_Count == 0)
        {
            Debug.LogError(LOG_FUNCTION_NAME + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }
    // ----------------------------------------------------------------
    void _CloneSlot()
    {

        string LOG_FUNCTION_NAME = LOG_SCOPE + "_CloneSlot";

        for (int i = 0; i < m_Count; ++i)
        {
            GameObject SlotObj = NGUITools.AddChild(m_Grid.gameObject, m_SlotTemplate.gameObject);
            SlotObj.name = "Slot_" + i.ToString("D3");
            SlotObj.SetActive(true);

            ForgeRankData ItemData = SlotObj.GetComponent<ForgeRankData>();

            if (ItemData == null)
            {
                Debug.LogError(LOG_FUNCTION_NAME +
                    "GameObject UIButton Or UISprite Or UILabel is null");
                return;
            }

            ItemData.RankID = i;
            ItemData.MyRank = m_MyRank;
        }

        UIHelper.UIGridRePosition(m_Grid);
    }
}


// Income
public class IncomeRankScrollGroup : MonoBehaviour
{
    const string LOG_SCOPE = "IncomeRankScrollGroup:";
    bool m_IsShowLog;

    // Public --------------------------------------------------------
    public UIGrid m_Grid;
    /// <summary>
    /// Template for the income list; it must carry an IncomeRankData component, and rows are built
    /// exactly as in the groups above.
    /// </summary>
    public IncomeRankData m_SlotTemplate;
    public int m_Count;

    public bool m_MyRank;
    // ----------------------------------------------------------------
    void Start()
    {
        if (!CheckGameObject())
        {
            return;
        }

        _CloneSlot();
    }

    // ----------------------------------------------------------------
    bool CheckGameObject()
    {

        string LOG_FUNCTION_NAME = LOG_SCOPE + "CheckGameObject";

        if (m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_NAME);
        }

        if (
            m_Grid == null ||
            m_SlotTemplate == null ||
            m_Count == 0)
        {
            Debug.LogError(LOG_FUNCTION_NAME + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }
    // ----------------------------------------------------------------
    void _CloneSlot()
    {

        string LOG_FUNCTION_NAME = LOG_SCOPE + "_CloneSlot";

        for (int i = 0; i < m_Count; ++i)
        {
            GameObject SlotObj = NGUITools.AddChild(m_Grid.gameObject, m_SlotTemplate.gameObject);
            SlotObj.name = "Slot_" + i.ToString("D3");
            SlotObj.SetActive(true);

            IncomeRankData ItemData = SlotObj.GetComponent<IncomeRankData>();

            if (ItemData == null)
            {
                Debug.LogError(LOG_FUNCTION_NAME +
                    "GameObject UIButton Or UISprite Or UILabel is null");
                return;
            }

            ItemData.RankID = i;
            ItemData.MyRank = m_MyRank;
        }

        UIHelper.UIGridRePosition(m_Grid);
    }
}

/// <summary>
/// One arena ranking row. RankID and MyRank, set by its scroll group before Start, choose which
/// bridge entry it shows and how it is styled.
/// </summary>
public class ArenaRankData: MonoBehaviour
{
    const string LOG_SCOPE = "ArenaRankData:";
    bool m_IsShowLog ;

    public UISprite m_LineBG;
    public UISprite m_CupBG;

    /// <summary>
    /// Background used for the player's own entry in the own-rank list; _UpdateDynamicUI swaps it
    /// in.
    /// </summary>
    const string MY_RANK_BG_SPRITE_NAME = "Athletics_79";

    // Public --------------------------------------------------------
    public int RankID;
    public bool MyRank;

    public UILabel RankLabel;
    public UILabel ShopNameLabel;
    public UILabel StraightLabel;
    public UILabel WinLabel;
    public UILabel LoseLabel;
    public UILabel ScoreLabel;

    // ----------------------------------------------------------------
    UI.UITimer m_UpdateTimer = new UITimer();
    const float UPDATE_INTERVAL = 1.0f;
    // ----------------------------------------------------------------
    void Start()
    {
        if (!CheckGameObject())
        {
            return;
        }

        // Styling comes first and the labels are filled at once, so the row is not blank for the
        // first interval; the timer then repeats only the fill.
        _UpdateStaticUI();
        _UpdateDynamicUI();
        
        m_UpdateTimer.EnableTimer(true, UPDATE_INTERVAL, true);
    }
    // ----------------------------------------------------------------
    bool CheckGameObject()
    {

        string LOG_FUNCTION_NAME = LOG_SCOPE + "CheckGameObject";

        if (m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_NAME);
        }

        // Every sprite and label listed here is used later without further null checks, so one
        // missing reference stops styling, filling and the timer.
        if (
            m_LineBG == null ||
            m_CupBG == null ||
            RankLabel == null ||
            ShopNameLabel == null ||
            StraightLabel == null ||
            WinLabel == null ||
            LoseLabel == null ||
            ScoreLabel == null 
            )
        {
            Debug.LogError(LOG_FUNCTION_NAME +
                "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true; 
    }
    // ----------------------------------------------------------------
    void Update()
    {
        OnTickUpdateTimer();
    }
    // ----------------------------------------------------------------
    void OnTickUpdateTimer()
    {
        // The labels are refreshed only when TickTimer reports the interval has passed, so the
        // bridge is read about once per UPDATE_INTERVAL rather than every frame.
        if (m_UpdateTimer.TickTimer())
        {
            _UpdateDynamicUI();
        }
    }
    // ----------------------------------------------------------------
    void _UpdateStaticUI()
    {
        // Own-rank rows alternate two line backgrounds by RankID parity and have no cup sprite;
        // the rank label keeps its authored color.
        if (MyRank)
        {
            if (RankID % 2 == 0)
            {
                m_LineBG.spriteName = "Athletics_09";
                m_CupBG.spriteName = "";
            }
            else
            {
                m_LineBG.spriteName = "Athletics_80";
                m_CupBG.spriteName = "";
            }
        }
        else
        {
            // Top-list rows 0, 1 and 2 each get their own line and cup sprites and a white rank
            // label. From row 3 on, rows alternate by parity like the own-rank list, and the rank
            // label gets a fixed color given as four numbers. Example: RankID 5 is odd, so it
            // takes the odd-row background, an empty cup and that fixed color.
            switch (RankID)
            {
                case 0:
                    m_LineBG.spriteName = "Athletics_84";
                    m_CupBG.spriteName = "Athletics_63";
                    // Rank
                    UIHelper.ChangeColor(RankLabel, Color.white);
                    break;
                case 1:
                    m_LineBG.spriteName = "Athletics_83";
                    m_CupBG.spriteName = "Athletics_64";
                    UIHelper.ChangeColor(RankLabel, Color.white);
                    break;
                case 2:
                    m_LineBG.spriteName = "Athletics_82";
                    m_CupBG.spriteName = "Athletics_65";
                    UIHelper.ChangeColor(RankLabel, Color.white);
                    break;
                default:
                    if (RankID % 2 == 0)
                    {
                        m_LineBG.spriteName = "Athletics_09";
                        m_CupBG.spriteName = "";
                    }
                    else
                    {
                        m_LineBG.spriteName = "Athletics_80";
                        m_CupBG.spriteName = "";
                    }

                    UIHelper.ChangeColor(RankLabel, 106, 57 ,6 , 255);
                    break;
            }
        }

    }
    // ----------------------------------------------------------------
    void _UpdateDynamicUI()
    {
        
        ArenaRank Rank = GetRank();

        // No entry at this index, for example when the list is shorter than m_Count, clears every
        // label, so the row shows blanks instead of stale text.
        if (Rank == null)
        {
            RankLabel.text = "";
            ShopNameLabel.text = "";
            StraightLabel.text = "";
            WinLabel.text = "";
            LoseLabel.text = "";
            ScoreLabel.text = "";
            return;
        }

        RankLabel.text = Rank.Rank;
        ShopNameLabel.text = Rank.ShopName;
        StraightLabel.text = Rank.Straight;
        WinLabel.text = Rank.Win;
        LoseLabel.text = Rank.Lose;
        // Score is converted with ToString, while the other fields are assigned as they are.
        ScoreLabel.text = Rank.Score.ToString();

        // Runs after the parity background from Start and again on each refresh. Static styling is
        // not re-run, so once this highlight is applied it stays on the row.
        if (MyRank && Rank.IsMyRank)
        {
            m_LineBG.spriteName = MY_RANK_BG_SPRITE_NAME;
        }
    }
    // ----------------------------------------------------------------
    public ArenaRank GetRank()
    {
        ArenaRank arenaRank = null;
        // Own-rank list or top list, both indexed by RankID; the result may be null, and callers
        // handle that.
        if (MyRank)
        {
           arenaRank = ArenaDataBridge.GetInstance().GetMyArenaRank(RankID);
        }
        else
        {
            arenaRank= ArenaDataBridge.GetInstance().GetArenaRankTop10(RankID);
        }

        return arenaRank;
    }

    // ----------------------------------------------------------------
    public string GetFBUID()
    {
        // Returns an empty string when the row has no entry, so callers need no null check of
        // their own.
        ArenaRank Rank = GetRank();
        if (Rank == null)
        {
            return "";
        }

        return Rank.GetFBUID();
    }
}

// 基础数值排行
public class AssetRankData : MonoBehaviour
{
    const string LOG_SCOPE = "AssetRankData:";
    bool m_IsShowLog;

    public UISprite m_LineBG;
    public UISprite m_CupBG;

    const string MY_RANK_BG_SPRITE_NAME = "Athletics_79";

    // Public --------------------------------------------------------
    public int RankID;
    public bool MyRank;

    /// <summary>
    /// This label shares its name with the Rank type; inside _UpdateDynamicUI a local of that type
    /// hides it, so the label is reached there as this.Rank.
    /// </summary>
    public UILabel Rank;
    public UILabel ShopName;
    public UILabel Score;
    public UILabel LastRank;

    /// <summary>
    /// Picks the data source: true, the default, reads the income rank lists and false reads the
    /// asset rank lists; MyRank then chooses between own-rank and top list within that source.
    /// </summary>
    public bool IncomeRank = true;
    // ----------------------------------------------------------------
    UI.UITimer m_UpdateTimer = new UITimer();
    const float UPDATE_INTERVAL = 1.0f;
    // ----------------------------------------------------------------
    void Start()
    {
        if (!CheckGameObject())
        {
            return;
        }

        _UpdateStaticUI();
        _UpdateDynamicUI();

        // Same start order as ArenaRankData: styling once, an immediate fill, then the repeating
        // timer.
        m_UpdateTimer.EnableTimer(true, UPDATE_INTERVAL, true);
    }
    // ----------------------------------------------------------------
    bool CheckGameObject()
    {

        string LOG_FUNCTION_NAME = LOG_SCOPE + "CheckGameObject";

        if (m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_NAME);
        }

        // Same rule as ArenaRankData: a missing sprite or label stops the row before styling and
        // the timer.
        if (
            m_LineBG == null ||
            m_CupBG == null ||
            Rank == null ||
            ShopName == null ||
            Score == null ||
            LastRank == null
            )
        {
            Debug.LogError(LOG_FUNCTION_NAME +
                "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }
    // ----------------------------------------------------------------
    void Update()
    {
        OnTickUpdateTimer();
    }
    // ----------------------------------------------------------------
    void OnTickUpdateTimer()
    {
        if (m_UpdateTimer.TickTimer())
        {
            _UpdateDynamicUI();
        }
    }
    // ----------------------------------------------------------------
    void _UpdateStaticUI()
    {
        if (MyRank)
        {
            if (RankID % 2 == 0)
            {
                m_LineBG.spriteName = "Athletics_09";
                m_CupBG.spriteName = "";
            }
            else
            {
                m_LineBG.spriteName = "Athletics_80";
                m_CupBG.spriteName = "";
            }
        }
        else
        {
            // Same top-three and parity styling as ArenaRankData, applied to the label field named
            // Rank.
            switch (RankID)
            {
                case 0:
                    m_LineBG.spriteName = "Athletics_84";
                    m_CupBG.spriteName = "Athletics_63";
                    // Rank
                    UIHelper.ChangeColor(Rank, Color.white);
                    break;
                case 1:
                    m_LineBG.spriteName = "Athletics_83";
                    m_CupBG.spriteName = "Athletics_64";
                    UIHelper.ChangeColor(Rank, Color.white);
                    break;
                case 2:
                    m_LineBG.spriteName = "Athletics_82";
                    m_CupBG.spriteName = "Athletics_65";
                    UIHelper.ChangeColor(Rank, Color.white);
                    break;
                default:
                    if (RankID % 2 == 0)
                    {
                        m_LineBG.spriteName = "Athletics_09";
                        m_CupBG.spriteName = "";
                    }
                    else
                    {
                        m_LineBG.spriteName = "Athletics_80";
                        m_CupBG.spriteName = "";
                    }

                    UIHelper.ChangeColor(Rank, 106, 57, 6, 255);
                    break;
            }
        }

    }
    // ----------------------------------------------------------------
    void _UpdateDynamicUI()
    {

        // This local hides the label field of the same name for the rest of the method; every
        // this.Rank below is the label.
        Rank Rank = GetRank();

        // A missing entry blanks all four labels and skips the highlight.
        if (Rank == null)
        {
            this.Rank.text = "";
            ShopName.text = "";
            Score.text = "";
            LastRank.text = "";
            return;
        }

        // Here the highlight is set before the labels are filled; the order does not matter
        // because they touch different objects.
        if (MyRank && Rank.IsMyRank)
        {
            m_LineBG.spriteName = MY_RANK_BG_SPRITE_NAME;
        }

        // The label shows the entry's own rank value from the bridge, not this row's RankID index.
        this.Rank.text = Rank.RankID;
        ShopName.text = Rank.ShopName;
        Score.text = Rank.Score;
        LastRank.text = Rank.LastRank;
    }
    // ----------------------------------------------------------------
    public Rank GetRank()
    {
        Rank Rank = null;
        // Four possible sources. Example: IncomeRank false, MyRank true and RankID 2 reads
        // GetAssetRankMyRank(2); with IncomeRank true instead, the same row reads
        // GetIncomeRankMyRank(2).
        if (IncomeRank)
        {
            if (MyRank)
            {
                Rank = ArenaDataBridge.GetInstance().GetIncomeRankMyRank(RankID);
            }
            else
            {
                Rank = ArenaDataBridge.GetInstance().GetIncomeRankTop10(RankID);
            }
        }
        else
        {
            if (MyRank)
            {
                Rank = ArenaDataBridge.GetInstance().GetAssetRankMyRank(RankID);
            }
            else
            {
                Rank = ArenaDataBridge.GetInstance().GetAssetRankTop10(RankID);
            }
        	
        }
        
        return Rank;
    }

    // ----------------------------------------------------------------
    public string GetFBUID()
    {
        // An empty string stands for no entry, matching ArenaRankData.GetFBUID.
        Rank Rank = GetRank();
        if (Rank == null)
        {
            return "";
        }

        return Rank.GetFBUID();
    }
}

// 锻造排行
public class ForgeRankData : MonoBehaviour
{
    const string LOG_SCOPE = "ForgeRankData:";
    bool m_IsShowLog;

    public UISprite m_LineBG;
    public UISprite m_CupBG;

    const string MY_RANK_BG_SPRITE_NAME = "Athletics_79";

    // Public --------------------------------------------------------
    public int RankID;
    public bool MyRank;

    /// <summary>
    /// This label also shares its name with the Rank type, so _UpdateDynamicUI reaches it through
    /// this.Rank.
    /// </summary>
    public UILabel Rank;
    public UILabel ShopName;
    public UILabel Score;
    public UILabel LastRank;

    // ----------------------------------------------------------------
    UI.UITimer m_UpdateTimer = new UITimer();
    const float UPDATE_INTERVAL = 1.0f;
    // ----------------------------------------------------------------
    void Start()
    {
        if (!CheckGameObject())
        {
            return;
        }

        _UpdateStaticUI();
        _UpdateDynamicUI();

        // Started only after the reference check and the first fill, as in the other row types.
        m_UpdateTimer.EnableTimer(true, UPDATE_INTERVAL, true);
    }
    // ----------------------------------------------------------------
    bool CheckGameObject()
    {

        string LOG_FUNCTION_NAME = LOG_SCOPE + "CheckGameObject";

        if (m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_NAME);
        }

        if (
            m_LineBG == null ||
            m_CupBG == null ||
            Rank == null ||
            ShopName == null ||
            Score == null ||
            LastRank == null
            )
        {
            Debug.LogError(LOG_FUNCTION_NAME +
                "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }
    // ----------------------------------------------------------------
    void Update()
    {
        OnTickUpdateTimer();
    }
    // ----------------------------------------------------------------
    void OnTickUpdateTimer()
    {
        // The forge lists are refreshed from the bridge at each elapsed interval, as in the other
        // rows.
        if (m_UpdateTimer.TickTimer())
        {
            _UpdateDynamicUI();
        }
    }
    // ----------------------------------------------------------------
    void _UpdateStaticUI()
    {
        if (MyRank)
        {
            if (RankID % 2 == 0)
            {
                m_LineBG.spriteName = "Athletics_09";
                m_CupBG.spriteName = "";
            }
            else
            {
                m_LineBG.spriteName = "Athletics_80";
                m_CupBG.spriteName = "";
            }
        }
        else
        {
            // Same top-three and parity styling as the other row types.
            switch (RankID)
            {
                case 0:
                    m_LineBG.spriteName = "Athletics_84";
                    m_CupBG.spriteName = "Athletics_63";
                    // Rank
                    UIHelper.ChangeColor(Rank, Color.white);
                    break;
                case 1:
                    m_LineBG.spriteName = "Athletics_83";
                    m_CupBG.spriteName = "Athletics_64";
                    UIHelper.ChangeColor(Rank, Color.white);
                    break;
                case 2:
                    m_LineBG.spriteName = "Athletics_82";
                    m_CupBG.spriteName = "Athletics_65";
                    UIHelper.ChangeColor(Rank, Color.white);
                    break;
                default:
                    if (RankID % 2 == 0)
                    {
                        m_LineBG.spriteName = "Athletics_09";
                        m_CupBG.spriteName = "";
                    }
                    else
                    {
                        m_LineBG.spriteName = "Athletics_80";
                        m_CupBG.spriteName = "";
                    }

                    UIHelper.ChangeColor(Rank, 106, 57, 6, 255);
                    break;
            }
        }

    }
    // ----------------------------------------------------------------
    void _UpdateDynamicUI()
    {

        Rank Rank = GetRank();

        // No entry at this index blanks all labels, so rows past the end of the forge list stay
        // empty.
        if (Rank == null)
        {
            this.Rank.text = "";
            ShopName.text = "";
            Score.text = "";
            LastRank.text = "";
            return;
        }

        this.Rank.text = Rank.RankID;
        ShopName.text = Rank.ShopName;
        Score.text = Rank.Score;
        LastRank.text = Rank.LastRank;

        // The highlight comes after the labels here; it stays for good once set, because static
        // styling is not re-run.
        if (MyRank && Rank.IsMyRank)
        {
            m_LineBG.spriteName = MY_RANK_BG_SPRITE_NAME;
        }
    }
    // ----------------------------------------------------------------
    public Rank GetRank()
    {
        Rank Rank = null;
        // Reads only the forge lists: the own-rank list when MyRank is set, otherwise the top
        // list, both indexed by RankID.
        if (MyRank)
        {
            Rank = ArenaDataBridge.GetInstance().GetForgeRankMyRank(RankID);
        }
        else
        {
            Rank = ArenaDataBridge.GetInstance().GetForgeRankTop10(RankID);
        }

        return Rank;
    }

    // ----------------------------------------------------------------
    public string GetFBUID()
    {
        // An empty string stands for no entry, matching the other row types.
        Rank Rank = GetRank();
        if (Rank == null)
        {
            return "";
        }

        return Rank.GetFBUID();
    }
}
