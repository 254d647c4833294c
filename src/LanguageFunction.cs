/*
 * Keeps the game's current language in one static field and saves it in PlayerPrefs as an integer
 * under SETTING_LANGUAGE. LoadPlayerPref reads that value, or picks a default from the device
 * language when no value exists. Only SavePlayerPref writes the value back.
 */
using LitJson;
using UnityEngine;

public class LanguageFunction {

    private const string LOG_SCOPE = "LanguageFunction ";
    private static ELanguageType m_LanguageType;
    public static ELanguageType LangType
    {
        get
        {
            return m_LanguageType;
        }
        set
        {
            m_LanguageType = value;
        }
    }

    private static bool m_ShowLog = true;

    public static void LoadPlayerPref()
    {
        if (!PlayerPrefs.HasKey("SETTING_LANGUAGE"))
        {
            // When Main.FROCE_TW_LANG is true, traditional Chinese is used whatever the device
            // language is, and this default is kept only for the session until it is saved.
            if (Main.FROCE_TW_LANG)
                LangType = ELanguageType.ELT_CHINESE_TRADITIONAL;
            else
            LangType = GetMobileLanguage();

            if (m_ShowLog)
            {
                Debug.Log(LOG_SCOPE + "LoadPlayerPref:not found, default mobile lang=" + LangType);
            }
            return;
        }

        int _IntLang = PlayerPrefs.GetInt("SETTING_LANGUAGE");
        // The stored number is cast straight to the enum, so reordering or renumbering
        // ELanguageType changes what saved settings mean.
        LangType = (ELanguageType)_IntLang;

        if (m_ShowLog)
        {
            Debug.Log(LOG_SCOPE + "LoadPlayerPref:LangType:" + LangType.ToString());
        }
    }

    public static void SavePlayerPref()
    {
        if (m_ShowLog)
        {
            Debug.Log(LOG_SCOPE + "SavePlayerPref:LangType:" + LangType.ToString());
        }
        int _IntLang = (int)LangType;
        PlayerPrefs.SetInt("SETTING_LANGUAGE", _IntLang);
    }

    /// <summary>
    /// 取得手機語系
    /// </summary>
    /// <returns></returns>
    public static ELanguageType GetMobileLanguage()
    {
        SystemLanguage _CurLanguage = QuamezoPlugin.GetMobileLanguage();


        // Only English and Chinese are recognized. Chinese maps to traditional Chinese, and any
        // other system language falls back to English.
        switch (_CurLanguage)
        {
            case SystemLanguage.English:
                return ELanguageType.ELT_ENGLISH;
            case SystemLanguage.Chinese:
                return ELanguageType.ELT_CHINESE_TRADITIONAL;
            default:
                return ELanguageType.ELT_ENGLISH;
        }
    }
}
