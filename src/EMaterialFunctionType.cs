public enum EMaterialFunctionType
{
    /// <summary>
    /// 0 marks no function.
    /// </summary>
    EMFT_Undefine = 0,
    EMFT_Info = 1,      // 素材情報
    EMFT_Enhance = 2,   // 素材強化
    EMFT_Reverse = 3,   // 素材反向鍛造
    EMFT_Initial = 4,   // 素材初期化
};
