/// <summary>
/// Values 0 to 6 in declaration order; inserting a member shifts the later ones.
/// </summary>
public enum EBraveTalkType
{
    EBT_ORDER_TALK = 0,	// 選擇指揮前
    EBT_ORDER_REFUSE,	// 拒絕指揮
    EBT_ORDER_END_HAPPY,// 結束勇者樂
    EBT_ORDER_END_SIMLE,// 結束勇者一般
    EBT_ORDER_END_ANGRY,// 結束勇者火大
    EBT_ADV_SUCESS,		// 出征完成
    EBT_ADV_FAIL		// 出征失敗
}
