/// <summary>
///  <para>EICNT_Undefined</para>
///  <para>EICNT_Adventure = 冒険</para>
///  <para>EICNT_Bonus = 奨励</para>
///  <para>EICNT_Legend = 伝説</para>
/// </summary>
public enum EItemCardNpcType
{
    EICNT_Undefined = 0,
    EICNT_Adventure = 1,
    EICNT_Bonus = 4,
    EICNT_Legend = 16
};
