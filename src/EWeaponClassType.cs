/// <summary>
///   記錄武器種類;
/// </summary>
public enum EWeaponClassType
{
    /// <summary>
    /// Members are 1 and 2.
    /// </summary>
    ECT_BASIC = 1,	// 単一種武器 
    ETC_MIX			// 複合武器 
};
