/// <summary>
/// Undefined is -1 so that 0 can mean adventure; 999 marks items.
/// </summary>
public enum ECardNpcType
{
    ECNT_Undefined = -1,    // 未定義
    ECNT_Adventure = 0,     // 冒険
    ECNT_Legend = 1,        // 伝説
    ECNT_Bonus = 2,         // 奨励
    ECNT_Item = 999         // 道具
};
