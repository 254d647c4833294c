/*
 * Shows the buff state of ten weapon types and details for one chosen buff. On show, ReflashUI
 * asks WeaponSystem for each weapon's buff level and on/off flag. It writes that weapon's level
 * label and state sprite, and caches the level in a per-weapon field. A weapon click then builds
 * the detail panel from the cached level plus WeaponSystem's name, effect text and sprite name.
 * Closing, by button or by the virtual back key polled every frame, hides this UI and then shows
 * the town UI.
 */
using UnityEngine;

public class BuffUI : QuamezoRootUI
{
	//--------------------------------------------------------------7777777777--
	// Const Define

	public const string LOG_SCOPE					= "BuffUI:";

    /// <summary>
    /// Shared by every instance; when true, each handler writes its log scope to the console.
    /// </summary>
    private static bool m_IsShowLog = false;
	
	//--------------------------------------------------------------7777777777--
	// Instance Define
	
	// 武器buff 連打
	private int m_BuffLevelAxe;					// 斧
	private int m_BuffLevelSword;					// 剣
	private int m_BuffLevelHammer;					// 槌
	private int m_BuffLevelStaff;					// 杖
	private int m_BuffLevelGlove;					// 拳
	private int m_BuffLevelClaw;					// 爪
	private int m_BuffLevelScepter;				// 錫杖
	private int m_BuffLevelDoubleEdgedSword;		// 双剣
	private int m_BuffLevelBow;					// 弓
	private int m_BuffLevelGiantSword;				// 巨大剣

	/// <summary>
	/// Detail panel widgets, rewritten both by ReflashUI (axe by default) and by
	/// OnClickBuffUIButton.
	/// </summary>
	public UILabel m_DescriptionUILabel;				// 説明
	public UILabel m_SubjectDescriptionUILabel;			// 説明テーマ
	public UISprite m_SubjectBuffUISprite;				// テーマBUFFマーク

	/// <summary>
	/// Per-weapon buff icons; each set of ten is assigned in the inspector and passed to
	/// ReflashBuff in the same weapon order.
	/// </summary>
	public UISprite m_BuffAxeUISprite; 					// 斧(buff) 			
	public UISprite m_BuffSwordUISprite; 					// 剣(buff)
	public UISprite m_BuffHammerUISprite; 					// 槌(buff)
	public UISprite m_BuffStaffUISprite; 					// 杖(buff)	
	public UISprite m_BuffGloveUISprite; 					// 拳(buff)		
	public UISprite m_BuffClawUISprite; 					// 爪(buff)	
	public UISprite m_BuffScepterUISprite; 				// 錫杖(buff)		
	public UISprite m_BuffDoubleEdgedSwordUISprite;		// 双剣(buff)	
	public UISprite m_BuffBowUISprite; 					// 弓(buff)		
	public UISprite m_BuffGiantSwordUISprite; 			// 巨大剣(buff)		

	/// <summary>
	/// Per-weapon state marks whose sprite ReflashBuffUI swaps according to the buff flag.
	/// </summary>
	public UISprite m_BuffStateAxeUISprite; 				// 斧ON/OFFマーク
	public UISprite m_BuffStateSwordUISprite; 				// 剣ON/OFFマーク
	public UISprite m_BuffStateHammerUISprite; 			// 槌ON/OFFマーク
	public UISprite m_BuffStateStaffUISprite; 			// 杖ON/OFFマーク
	public UISprite m_BuffStateGloveUISprite; 			// 拳ON/OFFマーク
	public UISprite m_BuffStateClawUISprite; 				// 爪ON/OFFマーク
	public UISprite m_BuffStateScepterUISprite; 			// 錫杖ON/OFFマーク
	public UISprite m_BuffStateDoubleEdgedSwordUISprite; 	// 双剣ON/OFFマーク
	public UISprite m_BuffStateBowUISprite; 				// 弓ON/OFFマーク
	public UISprite m_BuffStateGiantSwordUISprite; 		// 巨大剣ON/OFFマーク

	/// <summary>
	/// Per-weapon level labels, filled with QuamezoHelper.GetBuffLvString of the level.
	/// </summary>
	public UILabel m_BuffLevelAxeUILabel;					// 斧LV
	public UILabel m_BuffLevelSwordUILabel;				// 剣LV
	public UILabel m_BuffLevelHammerUILabel;				// 槌LV
	public UILabel m_BuffLevelStaffUILabel;				// 杖LV
	public UILabel m_BuffLevelGloveUILabel;				// 拳LV
	public UILabel m_BuffLevelClawUILabel;					// 爪LV
	public UILabel m_BuffLevelScepterUILabel;				// 錫杖LV
	public UILabel m_BuffLevelDoubleEdgedSwordUILabel;		// 双剣LV
	public UILabel m_BuffLevelBowUILabel;					// 弓LV
	public UILabel m_BuffLevelGiantSwordUILabel;			// 巨大剣LV

	//--------------------------------------------------------------7777777777--
	// QuamezoRootUI Virtual functions
	
	private void Start()
	{

	}

	/// <summary>
	/// The back key is polled every frame; _HandleVirtualBackKey itself decides through
	/// QuamezoHelper whether this UI accepts it.
	/// </summary>
	private void Update()
	{
		_HandleVirtualBackKey();
	}

	public override void InitByAwake()
	{
		// Sets the base-class flag m_IsEnableBackgroundUI once at Awake time.
		m_IsEnableBackgroundUI = true;
	}

	public override bool CheckGameObject()
	{
		string strLog = LOG_SCOPE;
		
		if (m_IsShowLog)
			Debug.Log(strLog);
		
		// Every inspector-assigned widget is required; one missing reference makes the whole check
		// fail and logs a single error.
		if( m_DescriptionUILabel == null || m_SubjectDescriptionUILabel == null || m_SubjectBuffUISprite == null ||
			m_BuffAxeUISprite == null || m_BuffSwordUISprite == null || m_BuffHammerUISprite == null || m_BuffStaffUISprite == null ||
			m_BuffGloveUISprite == null || m_BuffClawUISprite == null || m_BuffScepterUISprite == null || m_BuffDoubleEdgedSwordUISprite == null ||
			m_BuffBowUISprite == null || m_BuffGiantSwordUISprite == null || m_BuffStateAxeUISprite == null || m_BuffStateSwordUISprite == null ||
			m_BuffStateHammerUISprite == null || m_BuffStateStaffUISprite == null || m_BuffStateGloveUISprite == null || m_BuffStateClawUISprite == null ||
			m_BuffStateScepterUISprite == null || m_BuffStateDoubleEdgedSwordUISprite == null || m_BuffStateBowUISprite == null || m_BuffStateGiantSwordUISprite == null ||
			m_BuffLevelAxeUILabel == null || m_BuffLevelSwordUILabel == null || m_BuffLevelHammerUILabel == null || m_BuffLevelStaffUILabel == null ||
			m_BuffLevelGloveUILabel == null || m_BuffLevelClawUILabel == null || m_BuffLevelScepterUILabel == null || m_BuffLevelDoubleEdgedSwordUILabel == null ||
			m_BuffLevelBowUILabel == null || m_BuffLevelGiantSwordUILabel == null )
		{						
			Debug.LogError(strLog + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
	
		return true;
	}
	
	public override bool CheckData()
	{
		string strLog = LOG_SCOPE;

		if (m_IsShowLog)
			Debug.Log(strLog);
		
		
		// There is no per-show data to validate, so the data check always passes.
		return true;
	}
	
	public override void DefaultUI()
	{
		string strLog = LOG_SCOPE;
	
		if (m_IsShowLog)
			Debug.Log(strLog);
	
		
		// Only validates the widget references; no default values are written.
		if(!CheckGameObject()) return;
	}
	
	public override void DefaultParameter()
	{


	}
	
	//--------------------------------------------------------------7777777777--
	// UI Event Functions

	public void OnShowBuffUI()
	{
		string strLog = "BuffUI:OnShowBuffUI, ";
		
		if (m_IsShowLog)
			Debug.Log(strLog);
		
		// Stops early when the base-class check reports failure, so the UI is neither shown nor
		// refreshed.
		if(!IsCheckSuccess(true))
			return;
			
		ShowHideUI(true);
		
		// Refreshing after showing fills the cached levels that GetLV later reads for button
		// clicks.
		ReflashUI();
	}

	public void OnHideBuffUI()
	{
		string strLog = "BuffUI:OnHideBuffUI, ";
		
		if (m_IsShowLog)
			Debug.Log(strLog);
		
		ShowHideUI(false);
	}

	public void OnClickCloseWindowUIButton()
	{
		string strLog = "BuffUI:OnClickCloseWindowUIButton, ";
		
		if (m_IsShowLog)
			Debug.Log(strLog);
		
		if(!IsCheckSuccess(true))
			return;
					
		OnHideBuffUI();

		// Hiding this UI comes first, then control returns to the town UI through the TownStage
		// singleton.
		TownStage.GetInstance().m_TownUI.OnShowTownUI();
	}

	public void OnClickBuffUIButton( EWeaponType EWeaponType )
	{
		string strLog = "BuffUI:OnClickCloseWindowUIButton, ";
		
		if (m_IsShowLog)
			Debug.Log(strLog);
		
		if(!IsCheckSuccess(true))
			return;

		string strBuffName = string.Empty;
		string strBuffEffect = string.Empty;
		string strBuffSpriteName = string.Empty;
		string strBuffTypeLv = string.Empty;

		// Uses the level cached by the last ReflashUI, not a fresh query, so the title matches the
		// level label shown in the grid.
		strBuffTypeLv =	QuamezoHelper.GetBuffLvString( GetLV(EWeaponType) );
		
		strBuffName = WeaponSystem.GetInstance().GetBuffName(EWeaponType);
				
		strBuffEffect = WeaponSystem.GetInstance().GetBuffEffectSting(EWeaponType);

		strBuffSpriteName = WeaponSystem.GetInstance().GetBuffSpriteName(EWeaponType);

		
		// Title is the level string, one space, then the buff name.
		m_SubjectDescriptionUILabel.text = 	strBuffTypeLv +" "+ strBuffName;

		m_DescriptionUILabel.text = strBuffEffect;

		m_SubjectBuffUISprite.spriteName = strBuffSpriteName;

	}

	//--------------------------------------------------------------7777777777--
	// normal functions
	
	// UIを再描画
	private void ReflashUI()
	{
		string strLog = LOG_SCOPE;
		
		if (m_IsShowLog)
			Debug.Log(strLog);

		// Each call refreshes one weapon's icon, state mark and label, and stores its level into
		// the matching cache field through the out parameter.
		ReflashBuff(EWeaponType.EWT_AXE, m_BuffAxeUISprite, m_BuffStateAxeUISprite, m_BuffLevelAxeUILabel, out m_BuffLevelAxe);
		ReflashBuff(EWeaponType.EWT_SWORD, m_BuffSwordUISprite, m_BuffStateSwordUISprite, m_BuffLevelSwordUILabel, out m_BuffLevelSword);
		ReflashBuff(EWeaponType.EWT_HAMMER, m_BuffHammerUISprite, m_BuffStateHammerUISprite, m_BuffLevelHammerUILabel, out m_BuffLevelHammer);
		ReflashBuff(EWeaponType.EWT_STAFF, m_BuffStaffUISprite, m_BuffStateStaffUISprite, m_BuffLevelStaffUILabel, out m_BuffLevelStaff);
		ReflashBuff(EWeaponType.EWT_GLOVE, m_BuffGloveUISprite, m_BuffStateGloveUISprite, m_BuffLevelGloveUILabel, out m_BuffLevelGlove);
		ReflashBuff(EWeaponType.EWT_CLAW, m_BuffClawUISprite, m_BuffStateClawUISprite, m_BuffLevelClawUILabel, out m_BuffLevelClaw);
		ReflashBuff(EWeaponType.EWT_SCEPTER, m_BuffScepterUISprite, m_BuffStateScepterUISprite, m_BuffLevelScepterUILabel, out m_BuffLevelScepter);
		ReflashBuff(EWeaponType.EWT_DOUBLE_EDGED_SWORD, m_BuffDoubleEdgedSwordUISprite, m_BuffStateDoubleEdgedSwordUISprite, m_BuffLevelDoubleEdgedSwordUILabel, out m_BuffLevelDoubleEdgedSword);
		ReflashBuff(EWeaponType.EWT_BOW, m_BuffBowUISprite, m_BuffStateBowUISprite, m_BuffLevelBowUILabel, out m_BuffLevelBow);
		ReflashBuff(EWeaponType.EWT_GIANT_SWORD, m_BuffGiantSwordUISprite, m_BuffStateGiantSwordUISprite, m_BuffLevelGiantSwordUILabel, out m_BuffLevelGiantSword);



		// After the grid is refreshed, the detail panel defaults to the axe buff, using the level
		// just cached for it.
		m_SubjectDescriptionUILabel.text = QuamezoHelper.GetBuffLvString( GetLV(EWeaponType.EWT_AXE) ) +" "+ WeaponSystem.GetInstance().GetBuffName(EWeaponType.EWT_AXE);
		m_DescriptionUILabel.text = WeaponSystem.GetInstance().GetBuffEffectSting(EWeaponType.EWT_AXE);
		m_SubjectBuffUISprite.spriteName = WeaponSystem.GetInstance().GetBuffSpriteName(EWeaponType.EWT_AXE);

	}


	/// <summary>
	/// Queries WeaponSystem for one weapon's level and flag, hands them to ReflashBuffUI, and
	/// returns the level through _Lv so the caller can cache it.
	/// </summary>
	private void ReflashBuff(EWeaponType WeaponType, UISprite BuffUISprite, UISprite BuffStateUISprite, UILabel BuffLevelUILabel, out int _Lv )
	{
		// Defaults stay in place if the query leaves them unchanged: level 0 and the EBF_NULL
		// flag.
		_Lv = 0;
		EBuffFlag eBuffFlag = EBuffFlag.EBF_NULL;

		WeaponSystem.GetInstance().GetBuffTypeState(WeaponType, out _Lv, out eBuffFlag);

		
		ReflashBuffUI( eBuffFlag, _Lv, BuffUISprite, BuffStateUISprite, BuffLevelUILabel);	

	}



	/// <summary>
	/// Writes the level label first, so it is updated even when the flag falls into the error
	/// branch below.
	/// </summary>
	private void ReflashBuffUI(EBuffFlag BuffFlag, int Lv, UISprite BuffUISprite, UISprite BuffStateUISprite, UILabel BuffLevelUILabel)
	{

		BuffLevelUILabel.text = QuamezoHelper.GetBuffLvString(Lv);

		// OFF and ON each map to their own sprite name, and NULL clears the sprite with an empty
		// name.
		switch(BuffFlag)
		{
		case EBuffFlag.EBF_OFF:
			UIHelper.ChangePicAndMakePixelPerfect(BuffStateUISprite, "Collect008", true);
			break;
		case EBuffFlag.EBF_ON:
			UIHelper.ChangePicAndMakePixelPerfect(BuffStateUISprite, "Collect006", true);
			break;
		case EBuffFlag.EBF_NULL:
			UIHelper.ChangePicAndMakePixelPerfect(BuffStateUISprite, string.Empty, true);
			break;
		default:
			// An unknown flag leaves the state sprite as it was and only logs the numeric value.
			Debug.LogError("out of range, BuffFlag:"+ (int)BuffFlag);
			break;
		}
	}

	/// <summary>
	/// Maps a weapon type to its cached level; an unknown type logs an error and yields 0.
	/// </summary>
	private int GetLV(EWeaponType WeaponType)
	{
		int _lv = 0;

		switch(WeaponType)
		{
		case EWeaponType.EWT_AXE:
			_lv = m_BuffLevelAxe;
			break;
		case EWeaponType.EWT_SWORD:
			_lv = m_BuffLevelSword;
			break;
		case EWeaponType.EWT_HAMMER:
			_lv = m_BuffLevelHammer;
			break;
		case EWeaponType.EWT_STAFF:
			_lv = m_BuffLevelStaff;
			break;
		case EWeaponType.EWT_GLOVE:
			_lv = m_BuffLevelGlove;
			break;
		case EWeaponType.EWT_CLAW:
			_lv = m_BuffLevelClaw;
			break;
		case EWeaponType.EWT_SCEPTER:
			_lv = m_BuffLevelScepter;
			break;
		case EWeaponType.EWT_DOUBLE_EDGED_SWORD:
			_lv = m_BuffLevelDoubleEdgedSword;
			break;
		case EWeaponType.EWT_BOW:
			_lv = m_BuffLevelBow;
			break;
		case EWeaponType.EWT_GIANT_SWORD:
			_lv = m_BuffLevelGiantSword;
			break;
		default:
			Debug.LogError("out of range, WeaponType:"+ (int)WeaponType);
			break;
		}

		return _lv;
	}


	//--------------------------------------------------------------7777777777--
	// key event functions
	private void _HandleVirtualBackKey()
	{
		string strLog = "BuffUI:_HandleVirtualBackKey:";
		
		// Returns without action unless QuamezoHelper reports that this UI currently accepts the
		// virtual back button.
		if(QuamezoHelper.IsUIAcceptVirtualBackBtn(this) == false)
			return;
				
		if (m_IsShowLog)
			Debug.Log(strLog+"press");

		//--------------------------------------

		OnClickCloseWindowUIButton();
	}
	

}
