/// <summary>
/// Starts at 1, unlike EFacilityAPIState, which starts at 0.
/// </summary>
public enum EFacilityState
{
    ECG_LOCK = 1,           // 未解鎖
    ECG_CAN_UNLOCK,         // 可解鎖
    ECG_CAN_BUY,            // 可購買
    ECG_CAN_CHANGE,         // 讀裝替換
    ECG_USING,              // 讀裝中
};
