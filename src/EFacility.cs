/// <summary>
/// Facilities are numbered from 1.
/// </summary>
public enum EFacility
{
    EF_BUILDING = 1,        // 建築物
    EF_ANVIL,               // 砧
    EF_HAMMER,              // 棰
    EF_WEAPONRACK,          // 武器架
};
