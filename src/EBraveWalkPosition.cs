/// <summary>
/// Four walk positions, numbered 0 to 3 in declaration order.
/// </summary>
public enum EBraveWalkPosition
{
    EPT_1 = 0,
    EPT_2,
    EPT_3,
    EPT_4
};
