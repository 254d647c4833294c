/// <summary>
/// Five morale levels numbered 0 to 4, anxiety lowest by value.
/// </summary>
public enum EMoraleType
{
    EMT_MORALE_TYPE_ANXIETY = 0,
    EMT_MORALE_TYPE_GENERAL,
    EMT_MORALE_TYPE_HAPPY,
    EMT_MORALE_TYPE_EXCITED,
    EMT_MORALE_TYPE_ECSTASY
};
