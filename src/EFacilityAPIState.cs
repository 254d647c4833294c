/// <summary>
/// Zero-based, unlike EFacilityState, which starts at 1; the right-hand numbers are these values
/// plus one.
/// </summary>
public enum EFacilityAPIState
{
    ECG_LOCK = 0,           // 未實驗       1[x]
    ECG_UNLOCK,             // 已實驗       2[ ]
    ECG_HAVE,               // 開放中       3[x]  
    ECG_HAVE_UNLOCK         // 解鎖開放中    4[ ]
};
