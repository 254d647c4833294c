/// <summary>
/// 0 is success; any non-zero value is a reason reverse forging is refused.
/// </summary>
public enum ECheckMaterialReverseResult
{
    ECMRR_Success = 0,       // 可以鍛造反向鍛造
    ECMRR_FatelFail,         // 鍛造過次數(基本為0次)
    ECMRR_Lock,              // 素材未解鎖
    ECMRR_Disable,           // 素材不可使用(原始素材從表格轉化-1)
    ECMRR_NoData,            // 沒有素材(客戶端這邊是找不到素材)
    ECMRR_PayNotEnough,      // 品級是(SSS)(未控制此處無此情形)
};
