/// <summary>
///  鑽石商店ID
/// </summary>
public enum EGoldShopType : uint
{
    /// <summary>
    /// Shop IDs 1 to 5, stored on an unsigned uint base.
    /// </summary>
    EGST_GOLD_SUMMONED = 1,
    EGST_GOLD = 2,
    EGST_COIN = 3,
    EGST_TIME_HOURGLASS = 4,
    EGST_GUILD_PERMIT = 5,
};
