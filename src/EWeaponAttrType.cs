public enum EWeaponAttrType
{
    /// <summary>
    /// One-based mirror of EForgeQualityType, with 0 meaning other.
    /// </summary>
    EAAT_OTHER = 0,					// 其他
    EAAT_HARDNESS = 1,				// 硬度
    EAAT_KEEN = 2,					// 鋭利
    EAAT_DESTRUCTIVE = 3,			// 破壊
    EAAT_MAG = 4,					// 魔力
    EAAT_GOOD = 5,					// 善
    EAAT_EVIL = 6,					// 邪
    EAAT_LUXURY = 7,				// 豪華
    EAAT_LEGENDRY = 8				// 伝説
};
