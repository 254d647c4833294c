/*
 * Start button that switches between a start label and a reward label every frame. Both labels are
 * hidden until the card race data has loaded. After that, the reward label shows once the race is
 * finished and the start label shows before that. A click enters battle only when the data is
 * loaded and the race-count check passes.
 */
using UnityEngine;
using EntityLibrary;

public class ArenaStartButton : MonoBehaviour
{
    public const string LOG_SCOPE = "ArenaStartButton:";
    public GameObject StartLabel;
    public GameObject RewardLabel;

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
        // Both labels are required; a missing one is logged and Start skips the initial hide.
        if (StartLabel == null || RewardLabel == null)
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

    public void OnClickBtn()
    {
        if (!GameClient.GetGameClient().IsLoadAPIByCardRace())
            return;

        if (! GameClient.GetGameClient().DebugCheckCardRaceCount() )
            return;

        ArenaUI.Instance.ChangeToBattleStage();
    }

    private void _HideUI()
    {
        StartLabel.SetActive(false);
        RewardLabel.SetActive(false);
    }

    private void UpdateUI()
    {
        if (!GameClient.GetGameClient().IsLoadAPIByCardRace())
        {
            _HideUI();
            return;
        }

        bool bIsArenaUIFinish = GameClient.GetGameClient().IsCardRaceFinish();

        if (bIsArenaUIFinish)
        {
            StartLabel.SetActive(false);
            RewardLabel.SetActive(true);
        }
        else
        {
            StartLabel.SetActive(true);
            RewardLabel.SetActive(false);
        }
    }
}
