/// <summary>
///	道具種類
/// </summary>
public enum EItemType
{
    /// <summary>
    /// Item categories start at 1.
    /// </summary>
    EIT_SPECIAL_ITEM = 1,  // 特殊アイテム
    EIT_GENERAL_ITEM,      // 一般アイテム
    EIT_MATERIAL_ITEM      // 材料アイテム
};
