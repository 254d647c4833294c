/*
 * Shows the reward for slot Index on the battle-finish screen. It reads the reward from
 * BattleDataBridge once at Start and again each time a UITimer, enabled with a one-second interval
 * and ticked in Update, fires. When no reward exists, it hides both the sprite and the count.
 */
using UnityEngine;

public class BattleFinishReward : MonoBehaviour
{
    private const float UPDATE_REWARD_INTERVAL = 1.0f;

    UI.UITimer m_UpdateRewardTimer = new UI.UITimer();

    public int Index = 0;

    public UISprite RewardSprite;

    public UILabel RewardCount;

    // Use this for initialization
    void Start()
    {
        _UpdateReward();
        m_UpdateRewardTimer.EnableTimer(true, UPDATE_REWARD_INTERVAL, true);
    }

    // Update is called once per frame
    void Update()
    {
        OnTickUpdateRewardTimer();
    }

    private void OnTickUpdateRewardTimer()
    {
        if (m_UpdateRewardTimer.TickTimer())
        {
            _UpdateReward();
        }
    }

    private void _UpdateReward()
    {
        BattleReward _Reward = BattleDataBridge.GetBattleReward(Index);
        if (_Reward == null)
        {
            RewardSprite.enabled = false;
            RewardCount.enabled = false;
        }
        else
        {
            RewardSprite.enabled = true;
            RewardCount.enabled = true;
            RewardSprite.spriteName = _Reward.SpriteName;
            // A count of 100 is shown as "x100".
            RewardCount.text = "x" + _Reward.Count.ToString();
        }
    }
}
