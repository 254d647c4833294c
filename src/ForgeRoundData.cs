/*
 * Shows the state of one forge round, chosen by RoundID. Everything starts hidden. Every frame it
 * stays hidden until the forge race API has loaded. After that, the round is fetched from
 * ArenaDataBridge and either the inactive object or the active object with its score is shown.
 */
using UnityEngine;
using EntityLibrary;

public class ForgeRoundData : MonoBehaviour
{
    public const string LOG_SCOPE = "ForgeRoundData:";
    /// <summary>
    /// RoundID must lie between 0 and 2; CheckGameObject rejects any other value.
    /// </summary>
    private const int MAX_ROUND = 3;

    public GameObject ActiveObject;
    public GameObject DeactiveObject;
    /// <summary>
    /// RefreshObject is only ever hidden in this class.
    /// </summary>
    public GameObject RefreshObject;
    public UILabel Score;
    public int RoundID;

    private ForgeRound m_ForgeRound;

    void Start()
    {
        if (!CheckGameObject())
            return;

        _HideUI();
    }

    private bool CheckGameObject()
    {
        string sScope = LOG_SCOPE;

        // A failed check only skips the initial hide in Start; Update still runs every frame.
        if (!ActiveObject || !DeactiveObject || !RefreshObject || !Score || RoundID < 0 || RoundID >= MAX_ROUND)
        {
            Debug.LogError(sScope + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
        return true;
    }

    void Update()
    {
        UpdateUI();
    }

    private void _HideUI()
    {
        ActiveObject.gameObject.SetActive(false);
        DeactiveObject.gameObject.SetActive(false);
        RefreshObject.gameObject.SetActive(false);
        Score.gameObject.SetActive(false);
    }

    private void UpdateUI()
    {
        if (!GameClient.GetGameClient().IsLoadAPIByForgeRace())
        {
            _HideUI();
            return;
        }

        m_ForgeRound = ArenaDataBridge.GetInstance().GetForgeRound(RoundID);
        if (m_ForgeRound == null)
        {
            // A missing round leaves the widgets as they were.
            return;
        }

        // Only an exactly empty string counts as having no score. A null score takes the branch
        // below.
        if (m_ForgeRound.Score == string.Empty)
        {
            ActiveObject.SetActive(false);
            DeactiveObject.SetActive(true);
            // The score label is not touched here, so it keeps its earlier state.
            return;
        }
        ActiveObject.SetActive(true);
        DeactiveObject.SetActive(false);

        Score.text = m_ForgeRound.Score;
        Score.gameObject.SetActive(true);          
    }
}
