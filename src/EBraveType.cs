/// <summary>
/// Card types are 0 to 3; items use 999, far outside that range.
/// </summary>
public enum EBraveType
{
    EBT_ADVENTURE = 0,  // 冒険
    EBT_LEGEND = 1,     // 伝説
    EBT_RARE = 2,       // 幻
    EBT_MONSTER = 3,    // 魔勇者
    EBT_ITEM = 999      // 道具
};
