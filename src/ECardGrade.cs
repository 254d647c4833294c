/// <summary>
/// Grades rise from D at 1 to SSS at 7, so a larger value means a higher grade.
/// </summary>
public enum ECardGrade
{
    ECG_D = 1,  // 普通
    ECG_C,      // 稀少
    ECG_B,      // 珍しい
    ECG_A,      // 希少
    ECG_S,      // プラチナ
    ECG_SS,     // 金
    ECG_SSS     // 紅玉
};
