/// <summary>
///   The actual quality of forged weapon
/// </summary>
public enum EForgeQualityType
{
    /// <summary>
    /// Zero-based; EWeaponAttrType lists the same qualities shifted up by one.
    /// </summary>
    EFQT_HARDNESS = 0,	// 硬度
    EFQT_KEEN = 1,		// 鋭利
    EFQT_DESTRUCTIVE = 2,	// 破壞
    EFQT_MAG = 3,		// 魔力
    EFQT_GOOD = 4,		// 善
    EFQT_EVIL = 5,		// 悪
    EFQT_LUXURY = 6,		// 豪華
    EFQT_LEGENDRY = 7,	// 伝説
    /// <summary>
    /// Equals 8, the number of qualities.
    /// </summary>
    EFQT_MAX		// 最大値
};
