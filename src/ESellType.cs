// 購入のタイプ
public enum ESellType
{
    /// <summary>
    /// Values start at 1.
    /// </summary>
    EST_USE_GEM = 1,  // 宝石使用
    EST_USE_HP        // stamina(体力として表示)
};
