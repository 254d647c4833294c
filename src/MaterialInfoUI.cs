/*
 * Shows one material's current star and level and offers three entry points, enhance, reverse and
 * reset, each asking MaterialManager whether the action is possible. A locked result stops
 * silently, a disabled or no-data result shows a message, and both success and not-enough-payment
 * close this view and the material list and open MaterialEnhanceUI in the matching mode. Closing
 * this view also closes the list.
 */
using UnityEngine;

public class MaterialInfoUI : QuamezoRootUI
{
	public const string LOG_SCOPE = "MaterialInfoUI:";

	private static bool m_IsShowLog = false;

	// ============================
	// Variable
	// ============================
	// Data
	private uint       m_unID;
	public uint unID {get{return m_unID;}}

	// GameObject
	public MaterialInfoSlot m_TargetMaterial;

	private void Start()
	{
	}

	private void Update()
	{
		_HandleVirtualBackKey();
	}

	public override void InitByAwake()
	{
		m_IsEnableBackgroundUI = true;
	}

	public override bool CheckGameObject()
	{
		string kLogString  = LOG_SCOPE;
		if( m_IsShowLog )
		{
			Debug.Log(kLogString);
		}

		if( !m_TargetMaterial )
		{
			Debug.LogError(kLogString + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		return true;
	}

	public override bool CheckData()
	{
		return true;
	}

	public override void DefaultUI()
	{
		string kLogString  = LOG_SCOPE;
		if( m_IsShowLog )
		{
			Debug.Log(kLogString);
		}

		if( !CheckGameObject() )
		{
			return;
		}
	}

	public override void DefaultParameter()
	{
	}

	// ============================================================
	// OnClick
	// ============================================================
	public void OnShowUI(uint unMaterialID)
	{
		// Stored before the check so ReflashUI reads the new ID.
		m_unID = unMaterialID;

		// ============================================

		if( !IsCheckSuccess() )
		{
			return;
		}

		ShowHideUI(true);
		ReflashUI();
	}

	public void OnHideUI()
	{
		ShowHideUI(false);
	}

	public void OnClickCloseBtn()
	{
		string kLogString  = @"MaterialInfoUI:OnClickCloseBtn:";
		if( m_IsShowLog )
		{
			Debug.Log(kLogString);
		}

		if( !IsCheckSuccess() )
		{
			return;
		}

		// ============================
		OnHideUI();
		// Closing from the info view leaves the whole material flow, so the list behind it is
		// hidden as well.
		TownStage.GetInstance().m_MaterialListUI.OnHideUI(); // 強制關閉
	}

	public void OnClickEnhanceBtn()
	{
		string kLogString  = @"MaterialInfoUI:OnClickEnhanceBtn:";
		if( m_IsShowLog )
		{
			Debug.Log(kLogString+"id="+m_unID);
		}

		if( !IsCheckSuccess() )
		{
			return;
		}

		// Success and PayNotEnough both go on to the enhance screen; any result not listed stops
		// without a message.
		ECheckMaterialEnhanceResult eRsult = MaterialManager.CheckEnhance(m_unID, false);
		switch( eRsult )
		{
		case ECheckMaterialEnhanceResult.ECMER_Success:
			break;
		case ECheckMaterialEnhanceResult.ECMER_Lock://不提示
			return;
		case ECheckMaterialEnhanceResult.ECMER_Disable:
			{
				Main.GetInstance().ShowStringTableMessageBox("MaterialEnhanceFailByNoEnableItem");
				return;
			}
		case ECheckMaterialEnhanceResult.ECMER_ReachMax:
			{
				Main.GetInstance().ShowStringTableMessageBox("MaterialEnhanceFailByReachMax");
				return;
			}
		case ECheckMaterialEnhanceResult.ECMER_PayNotEnough:
			break;
		default:
			return;
		}
		if( m_IsShowLog )
		{
			Debug.Log(kLogString+"_eRsult="+eRsult);
		}

		// ============================
		OnHideUI();
		TownStage.GetInstance().m_MaterialListUI.OnHideUI(); // 強制關閉
		// The enhance screen is opened with this ID; its close button later reopens the list at
		// the material recorded in m_unPrevEnhanceMaterialID.
		TownStage.GetInstance().m_MaterialEnhanceUI.OnShowUI(m_unID, EMaterialFunctionType.EMFT_Enhance);
	}

	public void OnClickReverseBtn()
	{
		string kLogString  = @"MaterialInfoUI:OnClickReverseBtn:";
		if( m_IsShowLog )
		{
			Debug.Log(kLogString+"id="+m_unID);
		}

		if( !IsCheckSuccess() )
		{
			return;
		}

		ECheckMaterialReverseResult eRsult = MaterialManager.CheckReverse(m_unID);
		switch( eRsult )
		{
		case ECheckMaterialReverseResult.ECMRR_Success:
			break;
			case ECheckMaterialReverseResult.ECMRR_Lock://不提示
				return;
		case ECheckMaterialReverseResult.ECMRR_Disable:
			{
				Main.GetInstance().ShowStringTableMessageBox("MaterialEnhanceFailByNoEnableItem");
				return;
			}
		case ECheckMaterialReverseResult.ECMRR_NoData:
			{
				Main.GetInstance().ShowStringTableMessageBox("MaterialReverseFailByNoData");
				return;
			}
		// An unaffordable reverse still opens the screen; ReverseFunction.HandleCheckFunction
		// shows the not-enough message when OK is pressed there.
		case ECheckMaterialReverseResult.ECMRR_PayNotEnough:
			break;
		default:
			return;
		}
		if( m_IsShowLog )
		{
			Debug.Log(kLogString+"_eRsult="+eRsult);
		}

		// ============================
		OnHideUI();
		TownStage.GetInstance().m_MaterialListUI.OnHideUI(); // 強制關閉
		TownStage.GetInstance().m_MaterialEnhanceUI.OnShowUI(m_unID, EMaterialFunctionType.EMFT_Reverse);
	}

	public void OnClickInitialBtn()
	{
		string kLogString  = @"MaterialInfoUI:OnClickInitialBtn:";
		if( m_IsShowLog )
		{
			Debug.Log(kLogString+"id="+m_unID);
		}

		if( !IsCheckSuccess() )
		{
			return;
		}

		// Same flow as reverse, with the reset check and reset mode.
		ECheckMaterialInitialResult eRsult = MaterialManager.CheckInitial(m_unID);
		switch( eRsult )
		{
		case ECheckMaterialInitialResult.ECMIR_Success:
			break;
		case ECheckMaterialInitialResult.ECMIR_Lock://不提示
			return;
		case ECheckMaterialInitialResult.ECMIR_Disable:
			{
				Main.GetInstance().ShowStringTableMessageBox("MaterialEnhanceFailByNoEnableItem");
				return;
			}
		case ECheckMaterialInitialResult.ECMIR_NoData:
			{
				Main.GetInstance().ShowStringTableMessageBox("MaterialInitialFailByNoData");
				return;
			}
		case ECheckMaterialInitialResult.ECMIR_PayNotEnough:
			break;
		default:
			return;
		}
		if( m_IsShowLog )
		{
			Debug.Log(kLogString+"_eRsult="+eRsult);
		}

		// ============================
		OnHideUI();
		TownStage.GetInstance().m_MaterialListUI.OnHideUI(); // 強制關閉
		TownStage.GetInstance().m_MaterialEnhanceUI.OnShowUI(m_unID, EMaterialFunctionType.EMFT_Initial);
	}

	private void _HandleVirtualBackKey()
	{
		string kLogString = @"MaterialInfoUI:_HandleVirtualBackKey:";
		// Polled every frame from Update; a virtual back press acts as the close button.
		if( !QuamezoHelper.IsUIAcceptVirtualBackBtn(this) )
		{
			return;
		}
		if( m_IsShowLog )
		{
			Debug.Log(kLogString+"press");
		}

		// 右上角關閉按鈕
		OnClickCloseBtn();
	}


	// ============================
	// ReflashUI
	// ============================
	private void ReflashUI()
	{
		_UpdateTargetMaterial();
	}

	private void _UpdateTargetMaterial()
	{
		// An ID of 0 is skipped, leaving the slot as it was.
		if( m_unID == 0 )
		{
			return;
		}

		// Info mode with the current values, matching the target slot on MaterialEnhanceUI.
		int nLv    = MaterialManager.Instance.GetMaterialLv(m_unID);
		int nStar  = MaterialManager.Instance.GetMaterialStar(m_unID);
		m_TargetMaterial.OnShowUI(EMaterialFunctionType.EMFT_Info, m_unID, nStar, nLv);
	}
}
