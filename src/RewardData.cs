/*
 * Fills one reward row at start. It looks up the reward entry for its type and Index from the data
 * bridge, then shows the rank text and three reward icons with their counts.
 * ArenaRewardDataFactory sets Index before activating the object, and this Start reads that value.
 */
using UnityEngine;

public class RewardData : MonoBehaviour
{
    public ERewardType RewardType;
    public int Index;

    public UILabel  RankText;
    public UISprite RewardIcon1;
    public UILabel  RewardCountLabel1;
    public UISprite RewardIcon2;
    public UILabel  RewardCountLabel2;
    public UISprite RewardIcon3;
    public UILabel  RewardCountLabel3;

    // Use this for initialization
    void Start()
    {
        // A type not listed below leaves reward null, as does a lookup that finds no entry. The
        // row then keeps whatever the template already showed.
        ArenaReward reward = null;
        if (RewardType == ERewardType.ERT_INCOME_REWARD)
        {
            reward = ArenaDataBridge.GetInstance().GetIncomeReward(Index);
        }
        else if (RewardType == ERewardType.ERT_RICH_REWARD)
        {
            reward = ArenaDataBridge.GetInstance().GetAssetReward(Index);
        }
        else if (RewardType == ERewardType.ERT_ARENA_REWARD)
        {
            reward = ArenaDataBridge.GetInstance().GetCardReward(Index);
        }
        else if (RewardType == ERewardType.ERT_FORGE_REWARD)
        {
            reward = ArenaDataBridge.GetInstance().GetForgeReward(Index);
        }

        if (reward != null)
        {
            RankText.text = reward.Rank;

            // Each of the three slots is filled the same way from its own sprite name and count;
            // how a slot with no reward appears is decided by UpdateRewardSprite.
            ArenaDataBridge.UpdateRewardSprite(RewardIcon1, RewardCountLabel1, reward.Reward1Sprite, reward.Reward1Count);
            ArenaDataBridge.UpdateRewardSprite(RewardIcon2, RewardCountLabel2, reward.Reward2Sprite, reward.Reward2Count);
            ArenaDataBridge.UpdateRewardSprite(RewardIcon3, RewardCountLabel3, reward.Reward3Sprite, reward.Reward3Count);
        }

    }
}
