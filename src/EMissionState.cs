/// <summary>
/// 任務狀態
/// </summary>
public enum EMissionState
{
    /// <summary>
    /// Zero means no state.
    /// </summary>
    EMS_NONE = 0,	// No mission state
    EMS_NEW,		// Brand new mission
    EMS_COMPLETE,   //Mission completed
}
