/*
 * Label showing the remaining card race attempts, refreshed every frame from GameClient and left
 * blank until the card race data has loaded.
 */
using UnityEngine;
using EntityLibrary;

public class CardRaceCount : MonoBehaviour
{
    public const string LOG_SCOPE = "CardRaceCount:";
    public UILabel m_CountLabel;

    void Start()
    {
        if (!CheckGameObject())
            return;

        _HideUI();
    }

    /// <summary>
    /// 确认组件是否为空
    /// </summary>
    /// <returns></returns>
    private bool CheckGameObject()
    {
        string LOG_HEAD = LOG_SCOPE;
        // A missing label is logged and Start skips the initial clear.
        if (m_CountLabel == null )
        {
            Debug.LogError(LOG_HEAD + "GameObject UIButton Or UISprite Or UILabel is null");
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
        m_CountLabel.text = string.Empty;
    }

    private void UpdateUI()
    {
        if (!GameClient.GetGameClient().IsLoadAPIByCardRace())
        {
            _HideUI();
            return;
        }

        // Same count that ArenaUI checks before offering to buy more attempts.
        int CardRaceCount = GameClient.GetGameClient().GetCardRaceCountByArena();

        m_CountLabel.text = CardRaceCount.ToString();
    }

}
