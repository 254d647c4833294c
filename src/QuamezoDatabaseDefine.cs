/// <summary>
/// Bits of the Flags columns of the card tables.
/// </summary>
public static class QuamezoDatabaseDefine
{
    /// <summary>
    /// CardNPCTemplate.Flags: the stat an item card (Type 999) leads with.
    /// </summary>
    [System.Flags]
    public enum QuamezoDatabaseCardFlagType : uint
    {
        ECFT_LEADER_STR = 0x01,
        ECFT_LEADER_INT = 0x02,
        ECFT_LEADER_AGI = 0x04,
    };

    /// <summary>
    /// CardSkillTemplate.Flags: launch conditions; a clear bit shows the condition's text.
    /// </summary>
    [System.Flags]
    public enum QuamezoDatabaseCardSkillFlagType : uint
    {
        ECSFT_CONDITION_DEAD = 0x01,
        ECSFT_CONDITION_HP_MIN = 0x02,
    };
}
