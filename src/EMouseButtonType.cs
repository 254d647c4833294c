/// <summary>
/// Mouse button indexes: 0 left, 1 right, 2 middle.
/// </summary>
public enum EMouseButtonType
{
    EMBT_LEFT = 0,
    EMBT_RIGHT,
    EMBT_MIDDLE
};
