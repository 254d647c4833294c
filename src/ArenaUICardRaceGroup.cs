/*
 * Label showing the player's card race group name, rewritten every frame. It stays cleared until
 * the card race data has loaded, then is set from the translated text key that ArenaDataBridge
 * gives for the group.
 */
using UnityEngine;
using EntityLibrary;

public class ArenaUICardRaceGroup : MonoBehaviour
{
    public const string LOG_SCOPE = "ArenaUICardRaceGroup:";

    public UILabel m_GroupLabel;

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
        if (m_GroupLabel == null)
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
        m_GroupLabel.text = string.Empty;
    }

    private void UpdateUI()
    {
        if (!GameClient.GetGameClient().IsLoadAPIByCardRace())
        {
            _HideUI();
            return;
        }

        int GroupID = ArenaDataBridge.GetInstance().GetCardGroupID();
        // Group ID 0 leaves the label as it was, and an empty text key below does the same.
        if (GroupID == 0)
            return;

        string GroupTextSprite = ArenaDataBridge.GetInstance().GetArenaCardGroupTextSprite();
        if (GroupTextSprite != string.Empty)
        {
            m_GroupLabel.text = StringTranslator.GetText(GroupTextSprite);
        }

    }
}
