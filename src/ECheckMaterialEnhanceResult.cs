/// <summary>
/// 0 is success; any non-zero value is a reason enhancement is refused.
/// </summary>
public enum ECheckMaterialEnhanceResult
{
    ECMER_Success = 0,       // 可以鍛造強化
    ECMER_FatelFail,         // 鍛造過次數(基本為0次)
    ECMER_Lock,              // 素材未解鎖
    ECMER_Disable,           // 素材不可使用
    ECMER_ReachMax,          // 已鍛造過最強化(SSS)
    ECMER_PayNotEnough,      // 找不到可以使用的素材
};
