/// <summary>
/// Buff states: -2 can be on, -1 null, 0 off, 1 on.
/// </summary>
public enum EBuffFlag
{
    EBF_CAN_BE_ON = -2,
    EBF_NULL = -1,
    EBF_OFF = 0,
    EBF_ON,
}
