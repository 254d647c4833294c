/// <summary>
/// 0 means undefined; the battle values start at 1.
/// </summary>
public enum EBattleTextType
{
    EBTT_Undefined = 0,
    EBTT_Attack = 1,	// 攻撃
    EBTT_Defence = 2,	// 防禦
    EBTT_Magic = 3,		// 魔攻
};
