/*
 * Holds shared UI constants: object and button names, sound and effect prefab names, scene paths,
 * z-order depths, debug help text and page labels, plus one static lookup for the store link.
 */
using UnityEngine;

public class UICommonConst
{
	/// <summary>
	/// Same string as m_sButtonID, so either constant matches the same object name.
	/// </summary>
	public const string m_sCommonBtnID = "Button";
	public const string m_sBackBtnID = "BackButton";
	public const string m_sOKBtnID = "OKButton";
	public const string m_sCancelBtnID = "CancelButton";
	public const string m_sYesBtnID = "YesButton";
	public const string m_sNoBtnID = "NoButton";
	public const string m_sBuyBtnID = "BuyButton";
	public const string m_sSellBtnID = "SellButton";

	public const string m_sFieldLabel1ID = "Label";
	public const string m_sFieldLabel2ID = "Label2";
	public const string m_sFieldSpriteID = "BG";
	public const string m_sFieldSprite2ID = "BG2";

	public const string m_sTextureID = "Texture";
	public const string m_sAnchorID = "Anchor";
	public const string m_sSpriteID = "Sprite";
	public const string m_sButtonID = "Button";
	public const string m_sColiderID = "Colider";
	public const string m_sGroupID = "Group";

	/// <summary>
	/// A char rather than a string, suited to char-based calls such as splitting text into lines.
	/// </summary>
	public const char m_cNewLineChar = '\n';
	public const string m_sStoreReplaceKey = "<UseTemp>";

	public const string m_sEquipSoundPrefab			= "a06SoundPrefab";
	public const string m_sPopupMenuSoundPrefab		= "a05SoundPrefab";
	public const string m_sRewardSoundPrefab		= "UI_MESSAGESoundPrefab";
	public const string m_sMsgboxFXPrefab			= "UI_MESSAGEFXPrefab";

	/// <summary>
	/// Written as slash-separated paths rather than single names.
	/// </summary>
	public const string m_sCommonUIAttachName		= "Main/UI";
	public const string m_sCommonUISoundAttachName	= "Main/UISound";
	public const string m_sUICameraName				= "UICamera";

	/// <summary>
	/// Negative sentinel, outside any zero-based index range.
	/// </summary>
	public const int INVALID_INDEX = -1;

	/// <summary>
	/// The top value is the more negative of the two: -1600 versus -1000.
	/// </summary>
	public const float m_fTopZOrder					= -1600.0f;
	public const float m_fSecondZOrder				= -1000.0f;

	/// <summary>
	/// Help text pairing keys F2, F3, F5, F11 and F12 with debug actions.
	/// </summary>
	public const string m_sDebugInfoLine1			= "F2 : 設定下一個命令";
	public const string m_sDebugInfoLine2			= "F3 : 設定FLAG到3-1";
	public const string m_sDebugInfoLine3			= "F5 : 顯示測試資訊";
	public const string m_sDebugInfoLine4			= "F11 : 結束進行新手教學";
	public const string m_sDebugInfoLine5			= "F12 : 開始進行新手教學";
	public const string m_sDebugInfoLine6			= "";
	public const string m_sDebugInfoLine7			= "";
	public const string m_sDebugInfoLine8			= "";

	public const string m_sDebugPageBtn0			= "基本命令";
	public const string m_sDebugPageBtn1			= "Flag測試";
	public const string m_sDebugPageBtn2			= "正式SCRIPT";
	public const string m_sDebugPageBtn3			= "dummy";

	#region CLASS_FUNCTION
	//Class function.
	public static string GetStoreLink ()
	{
		// Fetched by key through StringTranslatorByLoading instead of being stored as a constant
		// here.
		return StringTranslatorByLoading.GetText("GooglePlayStoreLink");
	}
	#endregion
}
