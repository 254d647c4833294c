/// <summary>
/// EFBPT_MAX is 9, one past the last real post type, usable as a count bound.
/// </summary>
public enum EFBPostType
{
    EFBPT_FORGE = 1,        // 鍛造
    EFBPT_MISSION,          // 任務
    EFBPT_LEVEL_UP,         // 升級
    EFBPT_BRAVE_ADVENTURE,  // 冒險
    EFBPT_PK_FORGE_REWARD,  // 鍛造勝利排名獎勵
    EFBPT_PK_FIGHT_WIN,     // 套現勝利
    EFBPT_PK_FIGHT_LOSE,    // 套現敗北
    EFBPT_PK_FIGHT_REWARD,  // 套現勝利排名獎勵
    EFBPT_MAX,
};
