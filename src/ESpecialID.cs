/// <summary>
/// Item ids the market screens name by role; the values are the same items in EItemID.
/// </summary>
public static partial class QuamezoHelper
{
    public enum ESpecialID
    {
        ESID_MONEY = 2,             // ゴールド (EItemID.EIID_GOLD)
        ESID_GUILD_PERMIT = 4,      // ギルド許可証 (EItemID.EIID_GUILD_PERMIT)
        ESID_TIME_HOURGLASS = 5     // 時の砂時計 (EItemID.EIID_TIME_HOURGLASS)
    };
}
