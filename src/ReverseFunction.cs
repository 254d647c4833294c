/*
 * Handles the reverse mode of MaterialEnhanceUI by rearranging the parent's shared widgets,
 * previewing the material one level step lower, checking the request and sending it to the game
 * server. The parent calls UpdateCommon, UpdateAfterMaterial and UpdateAllPayInfo in that order on
 * refresh, HandleCheckFunction on OK and HandleFunction after confirmation. The server reply
 * arrives on the parent's game object and is forwarded back to the Success or Fail method here.
 * m_ParentUI must be set before any of these is called.
 */
using UnityEngine;

public class ReverseFunction
{
	public const string LOG_SCOPE = "ReverseFunction:";

	private static bool m_IsShowLog = false;

	// ============================================

	// 會和 MaterialEnhanceUI 共用的名稱，此為 Callback 的名稱
	private const string MaterialReverseWebAPISuccessName = "OnMaterialReverseWebAPISuccess";
	private const string MaterialReverseWebAPIFailName	= "OnMaterialReverseWebAPIFail";

	public MaterialEnhanceUI m_ParentUI;

	public void UpdateCommon()
	{
		// A material that is not enhanced has nothing to reverse: the second background is shown,
		// the close button, target slot and pay group are hidden, and the bottom buttons move up.
		if( MaterialManager.IsEnhanced(m_ParentUI.MaterialID) == false )
		{
			m_ParentUI.m_BG.SetActive(false);
			m_ParentUI.m_BG2.SetActive(true);
			m_ParentUI.m_CloseBtn.gameObject.SetActive(false);

			UIHelper.SetUIPosition(m_ParentUI.m_TargetMaterial.gameObject, 0.0f, MaterialEnhanceUI.LEFT_MATERIAL_POS_DOWN);
			m_ParentUI.m_TargetMaterial.gameObject.SetActive(false);
			m_ParentUI.m_PayGroup.SetActive(false);
			UIHelper.SetUIPositionY(m_ParentUI.m_BottomBtnGroup, MaterialEnhanceUI.BOTTOM_GROUP_POS_UP);
		}
		else
		{
			m_ParentUI.m_BG.SetActive(true);
			m_ParentUI.m_BG2.SetActive(false);
			m_ParentUI.m_CloseBtn.gameObject.SetActive(true);

			UIHelper.SetUIPosition(m_ParentUI.m_TargetMaterial.gameObject, MaterialEnhanceUI.LEFT_MATERIAL_POS_LEFT, MaterialEnhanceUI.LEFT_MATERIAL_POS_UP);
			m_ParentUI.m_TargetMaterial.gameObject.SetActive(true);
			m_ParentUI.m_PayGroup.SetActive(true);
			m_ParentUI.m_PayLabel.text = StringTranslator.GetText("MaterialReversePay");
			// Reverse uses a single pay slot, so the third is hidden here and the second in
			// UpdateAllPayInfo.
			m_ParentUI.m_PaySlot3.gameObject.SetActive(false);
			UIHelper.SetUIPositionY(m_ParentUI.m_BottomBtnGroup, MaterialEnhanceUI.BOTTOM_GROUP_POS_DOWN);
		}
	}

	public void UpdateAfterMaterial()
	{
		string kLogString  = LOG_SCOPE + "UpdateAfterMaterial:";
		if( m_IsShowLog )
		{
			Debug.Log(kLogString);
		}

		int nStar  = MaterialManager.Instance.GetMaterialStar(m_ParentUI.MaterialID);
		int nLv    = MaterialManager.Instance.GetMaterialLv(m_ParentUI.MaterialID);
		int nLvMax = MaterialManager.GetMaterialMaxLv(m_ParentUI.MaterialID);

		if( MaterialManager.IsEnhanced(m_ParentUI.MaterialID) == false )
		{
			m_ParentUI.m_AfterMaterial.OnHideUI();
			return;
		}

		// Steps one level down, taking a star when the level goes below zero: star 2 level 0 with
		// max level 5 becomes star 1 level 4, while star 2 level 3 becomes star 2 level 2.
		nLv-=1;
		if( nLv < 0 )
		{
			nStar  -= 1;
			nLv     = nLvMax - 1;
		}
		m_ParentUI.m_AfterMaterial.OnShowUI(m_ParentUI.eType, m_ParentUI.MaterialID, nStar, nLv);
	}

	public void UpdateAllPayInfo()
	{
		if( MaterialManager.IsEnhanced(m_ParentUI.MaterialID) == false )
		{
			return;
		}

		// The single cost slot is moved to the second X position before its cost is filled in.
		UIHelper.SetUIPositionX(m_ParentUI.m_PaySlot1.gameObject, MaterialEnhanceUI.PAY_SLOT_POS_LEFT2);
		m_ParentUI.m_PaySlot1.UpdatePayInfoByReverse();
		m_ParentUI.m_PaySlot2.OnHideUI();
		m_ParentUI.m_PaySlot3.OnHideUI();
	}

	// ============================

	public bool HandleCheckFunction()
	{
		string kLogString  = LOG_SCOPE + "HandleCheckFunction:";

		// Unlike the info view, here PayNotEnough blocks with a message; only Success returns
		// true, and Lock blocks silently.
		ECheckMaterialReverseResult eRsult = MaterialManager.CheckReverse(m_ParentUI.MaterialID);
		switch( eRsult )
		{
		case ECheckMaterialReverseResult.ECMRR_Success:
			break;
		case ECheckMaterialReverseResult.ECMRR_Lock:
			return false;
		case ECheckMaterialReverseResult.ECMRR_Disable:
			{
				Main.GetInstance().ShowStringTableMessageBox("MaterialEnhanceFailByNoEnableItem");
				return false;
			}
		case ECheckMaterialReverseResult.ECMRR_NoData:
			{
				Main.GetInstance().ShowStringTableMessageBox("MaterialReverseFailByNoData");
				return false;
			}
		case ECheckMaterialReverseResult.ECMRR_PayNotEnough:
			{
				Main.GetInstance().ShowStringTableMessageBox("MaterialReverseFailByPayNotEnough");
				return false;
			}
		default:
			return false;
		}
		if( m_IsShowLog )
		{
			Debug.Log(kLogString + "_eRsult=" + eRsult);
		}
		return true;
	}

	public void HandleFunction()
	{
		string kLogString  = LOG_SCOPE + "HandleFunction:";

		// Checked again at confirmation time; anything but Success only logs an error.
		ECheckMaterialReverseResult eRsult = MaterialManager.CheckReverse(m_ParentUI.MaterialID);
		if( eRsult != ECheckMaterialReverseResult.ECMRR_Success )
		{
			Debug.LogError(kLogString + "_eRsult=" + eRsult);
			return;
		}

		// ============================

		// Local
		if( MaterialManager.m_bDebugLocalEnhance == true )
		{
			// Local debug path applies the reverse directly, then closes this screen and returns
			// to the list.
			MaterialManager.Instance.DoReverse(m_ParentUI.MaterialID);
			// 關閉
			m_ParentUI.OnHideUI();
			TownStage.GetInstance().m_MaterialListUI.OnShowUIAndSelectPrev();
		}

		// ============================

		// WebAPI
		OnMaterialReverseWebAPI(m_ParentUI.MaterialID);
	}

	public void OnMaterialReverseWebAPI(uint unID)
	{
		string kLogString  = LOG_SCOPE + "OnMaterialReverseWebAPI:";
		if( m_IsShowLog )
		{
			Debug.Log(kLogString);
		}

		// Connect to GameServer
		MaterialReverseWebClientRequest Req = new MaterialReverseWebClientRequest(unID);
		// Callbacks are resolved by name on the parent's game object; the names match
		// MaterialEnhanceUI's forwarding methods, so renaming either side breaks the reply.
		Req.TargetGameObject = m_ParentUI.gameObject;
		Req.SuccessCallback  =  MaterialReverseWebAPISuccessName;
		Req.FailCallback     =  MaterialReverseWebAPIFailName;
		GameClient.GetGameClient().HandleRequest(Req);
	}

	public void OnMaterialReverseWebAPISuccess(WebClientRequest Req)
	{
		string kLogString  = LOG_SCOPE + "OnMaterialReverseWebAPISuccess:";
		if( m_IsShowLog )
		{
			Debug.Log(kLogString);
		}

		MaterialReverseWebClientRequest Request = (MaterialReverseWebClientRequest)Req;

		// ============================
		// Success
		if( Request.m_Result.Result == WebClientRequest.RESULT_SUCCESS )
		{
			// Local data changes only after the server reports success; the refresh then shows the
			// new state, switching to the not-enhanced layout once nothing is left to reverse.
			MaterialManager.Instance.DoReverse(m_ParentUI.MaterialID);

			// Reflash UI
			m_ParentUI.ReflashUI();
		}
		else
		{
			// A server error code is shown to the user and no local change is made.
			Main.GetInstance().ShowErrorMessageBox(Req, Request.m_Result.Result);
		}
	}

	public void OnMaterialReverseWebAPIFail(WebClientRequest Req)
	{
		Debug.LogError(LOG_SCOPE + "OnMaterialReverseWebAPIFail");

		// Called when the request itself fails rather than when the server returns an error code;
		// shows the link error box.
		Main.GetInstance().ShowLinkErrorMessageBox();
	}
}
