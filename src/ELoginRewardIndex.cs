/// <summary>
/// Zero-based index of the three items of a login reward day (LoginRewardUI.GetRewardItemID).
/// </summary>
public enum ELoginRewardIndex
{
    ELRI_1 = 0,
    ELRI_2,
    ELRI_3,
};
