/// <summary>
///   物品ID
/// </summary>
public enum EItemID : uint
{
    EIID_COIN = 1,                   // コイン
    EIID_GOLD = 2,                   // ゴールド
    EIID_EXP = 3,                    // 経験値
    EIID_GUILD_PERMIT = 4,           // ギルド許可証
    EIID_TIME_HOURGLASS = 5,         // 時の砂時計
    EIID_HP = 6,                     // HP
    EIID_SILVER_SUMMONED = 11,       // 招神の宝珠(銀)
    EIID_GOLD_SUMMONED = 12,         // 招神の宝珠(金)
    EIID_CASH = 16,                  // 現金
    EIID_MyCard = 18                 // マイカード
}
