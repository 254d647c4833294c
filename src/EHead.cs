/// <summary>
/// Face expressions 1 to 3; EH_MAX follows as 4, one past the last.
/// </summary>
public enum EHead
{
    EH_SMILE = 1,
    EH_HURT = 2,
    EH_ANGRY = 3,
    EH_MAX
};
