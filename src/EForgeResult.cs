/// <summary>
///  這裡的漢字概念混合日本和臺灣的概念。
/// </summary>
public enum EForgeResult
{
    /// <summary>
    /// Explicit values 0 to 7 fix each result's code regardless of order.
    /// </summary>
    EFR_PERFECT = 0,
    EFR_EXCELLENT = 1,
    EFR_GREAT = 2,
    EFR_GOOD = 3,
    EFR_BAD = 4,
    EFR_MISS = 5,
    EFR_ABORT = 6,
    EFR_FREE = 7
};
