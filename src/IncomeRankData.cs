/*
 * Drives one row of a rank list. At start it checks that all six UI references are set and picks
 * the row background, cup sprite and rank color from RankID and MyRank. It then fills the labels
 * and refreshes them through a timer ticked in Update. The row data comes from one of four lists
 * chosen by IncomeRank and MyRank, and a missing entry blanks the labels.
 */
using UnityEngine;
using UI;

public class IncomeRankData : MonoBehaviour
{
    private const string LOG_SCOPE = "IncomeRankData:";
    private const string MY_RANK_BG_SPRITE_NAME = "Athletics_79";
    private const float UPDATE_INTERVAL = 1.0f;

    private bool m_IsShowLog = false;

    public UISprite m_LineBG;
    public UISprite m_CupBG;
    public UILabel Rank;
    public UILabel ShopName;
    public UILabel Score;
    public UILabel LastRank;

    /// <summary>
    /// Selects the list family GetRank reads: true uses the income lists, false the asset lists.
    /// </summary>
    public bool IncomeRank = true;  // 收入提示 or 資產排行
    /// <summary>
    /// Index into the chosen list; its parity also picks the striped background for ordinary rows.
    /// </summary>
    public int RankID = 0;
    public bool MyRank = false;

    private UITimer m_UpdateTimer = new UITimer();

    #region static UI change

    void Start()
    {
        // Returning here skips both refreshes and leaves the timer never enabled, so the row keeps
        // its scene layout.
        if (!CheckGameObject())
        {
            return;
        }

        _UpdateStaticUI();
        _UpdateDynamicUI();
        // Enabled only after the first refresh above, so all later refreshes come from
        // OnTickUpdateTimer.
        m_UpdateTimer.EnableTimer(true, UPDATE_INTERVAL, true);   
    }

    bool CheckGameObject()
    {
        string functionName = LOG_SCOPE + "CheckGameObject";
        if (m_IsShowLog){Debug.Log(functionName);}

        // Unity's bool conversion on these components also treats destroyed objects as missing,
        // not only null references.
        if (!m_LineBG ||
            !m_CupBG ||
            !Rank ||
            !ShopName ||
            !Score ||
            !LastRank)
        {
            Debug.LogError(functionName + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    void Update()
    {
        OnTickUpdateTimer();
    }

    void OnTickUpdateTimer()
    {
        if (m_UpdateTimer.TickTimer())
        {
            _UpdateDynamicUI();
        }
    }

    void _UpdateStaticUI()
    {
        // Rows for the player's own rank always get plain stripes and no cup, and the rank label
        // keeps its color. Even RankID gets Athletics_09, odd gets Athletics_80.
        if (MyRank)
        {
            if (RankID % 2 == 0)
            {
                m_LineBG.spriteName = "Athletics_09";
                m_CupBG.spriteName = string.Empty;
            }
            else
            {
                m_LineBG.spriteName = "Athletics_80";
                m_CupBG.spriteName = string.Empty;
            }
        }
        else
        {
            // The top three rows get their own background, a cup and white rank text. From RankID
            // 3 on, rows alternate by parity (3 gives Athletics_80, 4 gives Athletics_09) with no
            // cup.
            switch (RankID)
            {
                case 0:
                    m_LineBG.spriteName = "Athletics_84";
                    m_CupBG.spriteName =  "Athletics_63";
                    UIHelper.ChangeColor(Rank, Color.white);
                    break;
                case 1:
                    m_LineBG.spriteName = "Athletics_83";
                    m_CupBG.spriteName =  "Athletics_64";
                    UIHelper.ChangeColor(Rank, Color.white);
                    break;
                case 2:
                    m_LineBG.spriteName = "Athletics_82";
                    m_CupBG.spriteName =  "Athletics_65";
                    UIHelper.ChangeColor(Rank, Color.white);
                    break;
                default:
                    if (RankID % 2 == 0)
                    {
                        m_LineBG.spriteName = "Athletics_09";
                        m_CupBG.spriteName = string.Empty;
                    }
                    else
                    {
                        m_LineBG.spriteName = "Athletics_80";
                        m_CupBG.spriteName = string.Empty;
                    }
                    // Ordinary rows use this fixed custom color instead of the white used for the
                    // top three.
                    UIHelper.ChangeColor(Rank, 106, 57, 6, 255);
                    break;
            }
        }
    }

    void _UpdateDynamicUI()
    {

        // Runs at start and on each timer tick, so the labels follow changes in the data bridge
        // without rebuilding the row.
        Rank rank = GetRank();
        if (rank == null)
        {
            Rank.text = string.Empty;
            ShopName.text = string.Empty;
            Score.text = string.Empty;
            LastRank.text = string.Empty;
        }
        else
        {

            // _UpdateStaticUI runs only at start, so once this highlight is applied it stays for
            // the life of the row.
            if (MyRank && rank.IsMyRank)
            {
                m_LineBG.spriteName = MY_RANK_BG_SPRITE_NAME;
            }

            Rank.text = rank.RankID;
            ShopName.text = rank.ShopName;
            Score.text = rank.Score;
            LastRank.text = rank.LastRank;
        }
    }
    #endregion

    #region get rank
    /// <summary>
    /// 取得個自所用的名次資料
    /// </summary>
    /// <returns>Null 代表沒有名次資料</returns>
    public Rank GetRank()
    {
        // IncomeRank chooses income or asset lists, and MyRank chooses the player's own list or
        // the top-ten list. RankID indexes the chosen list. Null means no entry, which
        // _UpdateDynamicUI shows as blank labels.
        Rank tmpRank = null;
        if (IncomeRank)
        {
            if (MyRank)
            {
                tmpRank = ArenaDataBridge.GetInstance().GetIncomeRankMyRank(RankID);
            }
            else
            {
                tmpRank = ArenaDataBridge.GetInstance().GetIncomeRankTop10(RankID);
            }
        }
        else
        {
            if (MyRank)
            {
                tmpRank = ArenaDataBridge.GetInstance().GetAssetRankMyRank(RankID);
            }
            else
            {
                tmpRank = ArenaDataBridge.GetInstance().GetAssetRankTop10(RankID);
            }
        }
        return tmpRank;
    }

    public string GetFBUID()
    {
        // The rank is re-read on each call rather than cached, so it reflects the bridge's current
        // data.
        Rank tmpRank = GetRank();
        if (tmpRank == null)
        {
            // An empty string rather than null is returned when the row has no entry.
            return string.Empty;
        }
        else
        {
            return tmpRank.GetFBUID();
        }
    }
    #endregion
}
