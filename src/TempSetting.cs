/// <summary>
/// Working copy of the settings screen: SystemSettingsUI fills it from GameClient and the sound
/// manager when the screen opens, edits it, and copies it back on apply.
/// </summary>
public static class TempSetting
{
	public static float m_fSoundVolume = 1.0f;
	public static float m_fMusicVolume = 1.0f;
	public static bool m_bIsShowMessage = true;
	public static ELanguageType m_eLanguageType = ELanguageType.ELT_CHINESE_TRADITIONAL;
	public static bool m_bIsMobileVibrate = true;
	public static bool m_bIsShowDialogue = true;

	public static string GetLogString()
	{
		return "SoundVolume=" + m_fSoundVolume
			+ ", MusicVolume=" + m_fMusicVolume
			+ ", IsShowMessage=" + m_bIsShowMessage
			+ ", LanguageType=" + m_eLanguageType
			+ ", IsMobileVibrate=" + m_bIsMobileVibrate
			+ ", IsShowDialogue=" + m_bIsShowDialogue;
	}
}
