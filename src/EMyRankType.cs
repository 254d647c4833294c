/// <summary>
/// Own-rank kinds: 0 for income rank, 1 for asset reward.
/// </summary>
public enum EMyRankType
{
    EMRT_INCOME_RANK = 0,
    EMRT_ASSET_REWARD
};
