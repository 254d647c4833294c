/// <summary> 
///  Record the weapon kind that listing in the soul item table.
/// </summary>
public enum EWeaponType
{
    /// <summary>
    /// The values are the weapon kinds from the soul item table; 0 means other.
    /// </summary>
    EWT_OTHER = 0,					// 其他
    EWT_AXE = 1,                    // 斧
    EWT_SWORD = 2,                  // 剣
    EWT_HAMMER = 3,                 // 鎚
    EWT_STAFF = 4,                  // 杖
    EWT_GLOVE = 5,                  // 拳
    EWT_CLAW = 6,                   // 爪 
    EWT_SCEPTER = 7,                // 錫杖
    EWT_DOUBLE_EDGED_SWORD = 8,     // 双剣
    EWT_BOW = 9,                    // 弓
    EWT_GIANT_SWORD = 10,           // 大剣
};
