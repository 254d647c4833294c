/// <summary>
/// Expansion shop codes 1 to 3 for race, card and friend additions.
/// </summary>
public enum EExpansionShopType
{
    EEST_RACE_ADD = 1,
    EEST_CARD_ADD,
    EEST_FRIEND_ADD
};
