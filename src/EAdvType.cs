/// <summary>
/// Adventure source codes start at 1: the player's own hero or a friend's lent hero.
/// </summary>
public enum EAdvType
{
    EAT_MY_BRAVE_ADV = 1,  // 自己主勇者出征(修練)
    EAT_FIR_BRAVE_ADV,     // 貸與好友第一勇者出征(修練)
};
