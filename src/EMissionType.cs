/// <summary>
/// 任務類型
/// </summary>
public enum EMissionType
{
    /// <summary>
    /// Values start at 1.
    /// </summary>
    EMT_GUILD = 1, // Guild
    ECG_DAILY, // Daily cycle
    ECG_KINGDOM, // 王国
    ECG_APPRENTICE, // 修行
};
