/*
 * Panel that shows the card group count and the assigned group sprite. It fills both once when
 * started and again whenever its timer ticks. Closing it destroys the panel, clears the group-UI
 * flag on ArenaUISystem and recreates the ArenaUI prefab.
 */
using UnityEngine;

public class ArenaCardGroupUI : MonoBehaviour
{
    private const float UPDATE_INTERVAL = 1f;    // 刷新时间间隔

    public UILabel GroupCountLabel;
    public ABUI2DSpriteRenderer AssignedGroup;

    private UI.UITimer m_UpdateTimer = new UI.UITimer();

    void Start()
    {
        // Timer with the 1-second interval; UpdateUI runs right after so the labels are filled
        // before the first tick.
        m_UpdateTimer.EnableTimer(true, 1f, true);
        UpdateUI();
    }

    void Update()
    {
        OnTickUpdateTimer();
    }

    private void OnTickUpdateTimer()
    {
        if (m_UpdateTimer.TickTimer())
        {
            UpdateUI();
        }
    }

    /// <summary>
    /// 取得ArenaCardGroupUI控件
    /// </summary>
    public static ArenaCardGroupUI GetInstance()
    {
        GameObject obj = UIHelper.GetPrefabInCamera("ArenaCardGroupUI");

        if (obj == null)
        {
            return null;
        }

        ArenaCardGroupUI UI = obj.GetComponent<ArenaCardGroupUI>();
        return UI;
    }

    public void OnClose()
    {
        UIHelper.DestroyObject(gameObject);

        ArenaUISystem.GetInstance().m_bShowGroupUI = false;

        UIHelper.AutoCreatePrefabInCamera("ArenaUI");
    }

    private void UpdateUI()
    {
        GroupCountLabel.text = ArenaDataBridge.GetInstance().GetArenaCardGroupCount().ToString();

        string GroupSprite = ArenaUISystem.GetInstance().GetArenaCardGroupSprite();
        AssignedGroup.SpriteName = GroupSprite;

    }

}
