/// <summary>
/// Hero sex codes from 0: male, female, then asexual as 2.
/// </summary>
public enum EBraveSex
{
    EBS_MALE = 0,
    EBS_FEMALE,
    EBS_ASEXUAL
};
