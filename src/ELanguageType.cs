/// -----------------------------------------------------------------------------------------------
/// <summary>
/// 語言類型
/// </summary>
/// -----------------------------------------------------------------------------------------------
public enum ELanguageType
{
    /// <summary>
    /// Being 0, traditional Chinese is what an unset ELanguageType field holds; English follows as
    /// 1.
    /// </summary>
    ELT_CHINESE_TRADITIONAL = 0,
    ELT_ENGLISH,
};
