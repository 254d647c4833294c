/// <summary>
/// Background music played through SoundManager.PlayMusic; QuamezoHelper.GetMusicFileName turns
/// a member into the name of its BGM bundle (the member name itself).
/// </summary>
public static partial class QuamezoHelper
{
    public enum EMusicType
    {
        EMT_BG_TOWN,        // 城鎮
        EMT_BG_FORGE        // 鍛造
    };
}
