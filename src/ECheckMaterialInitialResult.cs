/// <summary>
/// 0 is success; any non-zero value is a reason initialization is refused.
/// </summary>
public enum ECheckMaterialInitialResult
{
    ECMIR_Success = 0,       // 可以鍛造初期化
    ECMIR_FatelFail,         // 鍛造過次數(基本為0次)
    ECMIR_Lock,              // 素材未解鎖
    ECMIR_Disable,           // 素材不可使用(原始素材從表格轉化-1)
    ECMIR_NoData,            // 沒有素材(客戶端這邊是找不到素材)
    ECMIR_PayNotEnough,      // 品級是(SSS)(未控制此處無此情形)
};
