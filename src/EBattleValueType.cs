/// <summary>
/// Battle stat kinds numbered 1 to 3: attack, defence, magic.
/// </summary>
public enum EBattleValueType
{
    EBVT_ATT = 1,
    EBVT_DEF,
    EBVT_MAG
};
