/// <summary>
/// The values match the same items in EItemID, such as 4 and 5.
/// </summary>
public enum EGeneralItemID
{
    EGIT_GUILD_PERMIT = 4,          //ギルド許可証
    EGIT_TIME_HOURGLASS = 5,        //時の砂時計
    EGIT_SILVER_SUMMONED = 11,      //招神の宝珠(銀)
    EGIT_GOLD_SUMMONED = 12,        //招神の宝珠(金)
    EGIT_FRI_FLAG = 13,             //急募依頼書
    EGIT_BRAVE_FLAG = 14,           //緊急勇者募集の旗印
    EGIT_REFINING_STONE = 15,       //精煉の砥石
};
