/// <summary>
/// Reward kinds numbered 0 to 3: arena, forge, income, rich.
/// </summary>
public enum ERewardType
{
    ERT_ARENA_REWARD = 0,
    ERT_FORGE_REWARD,
    ERT_INCOME_REWARD,
    ERT_RICH_REWARD
};
