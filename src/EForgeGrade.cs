/// <summary>
///   Record the detail kind of final product.
///   We should know the final product what type <see cref="EForgeGrade"/> before user interactive the font end.
/// <remarks>
///   請注意EForgeGrade與EWeaponQuality是兩種"不同"的類別;
///   EWeaponQuality是武器的性能,是發生武器是順便決定發生什麼道具;
///   相對於EWeaponQuality,EForgeGrade會是鍛造初始結果。
/// </remarks>
/// </summary>
public enum EForgeGrade
{
    /// <summary>
    /// Values 1 to 5; this enum stops at S, while ECardGrade goes on to SSS.
    /// </summary>
    EFG_D = 1,  // 普通
    EFG_C,      // 稀少
    EFG_B,      // 珍しい
    EFG_A,      // 希少
    EFG_S       // プラチナ
};
