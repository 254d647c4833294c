/*
 * Runs the enhance mode of MaterialEnhanceUI: it lays out the panel, previews the next star and
 * level, fills the cost slots, validates and sends the enhance. All state is read from m_ParentUI,
 * which must be assigned before any method is called. HandleCheckFunction shows a message for each
 * failed check. HandleFunction repeats the check and then either applies the enhance locally, when
 * MaterialManager.m_bDebugLocalEnhance is set, or sends a MaterialStrengthenWebClientRequest. On a
 * successful reply, the returned grade ID is applied as the buff, the result effect plays and the
 * parent UI refreshes.
 */
using UnityEngine;

using EntityLibrary;

public class EnhanceFunction
{
	public const string LOG_SCOPE = "EnhanceFunction:";
	
	/// <summary>
	/// The request carries callbacks as method-name strings, so these values must stay identical to
	/// the names of the two callback methods below.
	/// </summary>
	private const string MaterialStrengthenWebAPISuccessName = "OnMaterialStrengthenWebAPISuccess";
	private const string MaterialStrengthenWebAPIFailName = "OnMaterialStrengthenWebAPIFail";
	
	public MaterialEnhanceUI m_ParentUI;
	
	// [EnhanceFunction, bool]
	private static bool m_IsShowLog = false;

	public void UpdateCommon()
	{
		// At max enhance, the panel switches to the BG2 layout. The close button, target material
		// and pay group are hidden, and the bottom buttons move to a different Y position.
		if (MaterialManager.IsEnhanceMax(m_ParentUI.MaterialID))
		{
			m_ParentUI.m_BG.SetActive(false);
			m_ParentUI.m_BG2.SetActive(true);
			
			m_ParentUI.m_CloseBtn.gameObject.SetActive(false);
			
			UIHelper.SetUIPosition(m_ParentUI.m_TargetMaterial.gameObject, 0.0f, 78.9f);
			m_ParentUI.m_TargetMaterial.gameObject.SetActive(false);
			
			m_ParentUI.m_PayGroup.SetActive(false);
			UIHelper.SetUIPositionY(m_ParentUI.m_BottomBtnGroup, -216.0f);
		}
		else
		{
			m_ParentUI.m_BG.SetActive(true);
			m_ParentUI.m_BG2.SetActive(false);
			
			m_ParentUI.m_CloseBtn.gameObject.SetActive(true);
			
			UIHelper.SetUIPosition(m_ParentUI.m_TargetMaterial.gameObject, -236.8f, 117.5f);
			m_ParentUI.m_TargetMaterial.gameObject.SetActive(true);
			
			m_ParentUI.m_PayGroup.SetActive(true);
			m_ParentUI.m_PayLabel.text = StringTranslator.GetText("MaterialEnhancePay");
			m_ParentUI.m_PaySlot3.gameObject.SetActive(true);
			
			// The gem checkbox is unchecked on every layout refresh, so an earlier choice does not
			// carry over.
			m_ParentUI.m_UseGemCheckbox.value = false;
			UIHelper.SetUIPositionY(m_ParentUI.m_BottomBtnGroup, -271.8f);
		}
	}
	
	public void UpdateAfterMaterial()
	{
		string sScopeName = "EnhanceFunction:UpdateAfterMaterial:";
		
		if (m_IsShowLog)
		{
			Debug.Log(sScopeName);
		}
		
		int nStar = MaterialManager.Instance.GetMaterialStar(m_ParentUI.MaterialID);
		int nLv = MaterialManager.Instance.GetMaterialLv(m_ParentUI.MaterialID);
		int nMaxLv = MaterialManager.GetMaterialMaxLv(m_ParentUI.MaterialID);
		
		if (MaterialManager.IsEnhanceMax(m_ParentUI.MaterialID))
		{
			m_ParentUI.m_AfterMaterial.OnHideUI();
			return ;
		}
		
		// The preview adds one level and rolls over into the next star at max level. For example,
		// star 2, level 4 and max 5 gives level 5 ≥ 5, which becomes star 3, level 0.
		nLv = nLv + 1;
		if (nLv >= nMaxLv)
		{
			nStar = nStar + 1;
			nLv = 0;
		}
		
		m_ParentUI.m_AfterMaterial.OnShowUI(m_ParentUI.eType, m_ParentUI.MaterialID, nStar, nLv);
	}

	public void UpdateAllPayInfo()
	{
		if (MaterialManager.IsEnhanceMax(m_ParentUI.MaterialID))
		{
			return ;
		}
		
		uint unPayItemID = 0;
		uint unPayCount = 0;
		// Only slot 1's cost decides the layout. With no item (ID 0), slot 1 alone is placed;
		// otherwise slots 1 and 2 are positioned side by side. Each slot then reads its own cost
		// and hides itself when its item ID is 0.
		if (!MaterialManager.GetMaterialEnhanceCost(m_ParentUI.MaterialID, 1, out unPayItemID, out unPayCount))
		{
			return ;
		}
		
		if (unPayItemID == 0)
		{
			UIHelper.SetUIPositionX(m_ParentUI.m_PaySlot1.gameObject, -240.8f);
		}
		else
		{
			UIHelper.SetUIPositionX(m_ParentUI.m_PaySlot1.gameObject, -358.9f);
			UIHelper.SetUIPositionX(m_ParentUI.m_PaySlot2.gameObject, -126.3f);
		}
		
		m_ParentUI.m_PaySlot1.UpdatePayInfoByEnhance();
		m_ParentUI.m_PaySlot2.UpdatePayInfoByEnhance();
		m_ParentUI.m_PaySlot3.UpdatePayInfoByEnhance();
	}
	
	public void PlayResultFX(uint unBuffID)
	{
		int nCount = MaterialManager.GetBuffMaxAttrib(unBuffID);
		int nType = 0;
		// Clamps the count to 0..3 before the enum cast, so 5 becomes 3, -1 becomes 0 and 2 stays
		// 2.
		if (nCount > 3)
		{
			nType = 3;
		}
		else if (nCount < 0)
		{
			nType = 0;
		}
		else
		{
			nType = nCount;
		}
		
		SuccessFXPanel.EFxType eType = (SuccessFXPanel.EFxType)(nType);
		m_ParentUI.m_SuccessFXPanel.PlayResultFX(eType);
	}
	
	public bool HandleCheckFunction()
	{
		string sScopeName = "EnhanceFunction:HandleCheckFunction:";
		
		// The checkbox state is passed in so the check judges the same gem choice that
		// HandleFunction will send.
		bool bUseGem = m_ParentUI.m_UseGemCheckbox.value;
		ECheckMaterialEnhanceResult eResult = MaterialManager.CheckEnhance(m_ParentUI.MaterialID, bUseGem);
		switch (eResult)
		{
			case ECheckMaterialEnhanceResult.ECMER_Success:
				// nothing to do
				break;
			// Lock fails without any message, and so does any result the switch does not list.
			case ECheckMaterialEnhanceResult.ECMER_Lock:
				return false;
			case ECheckMaterialEnhanceResult.ECMER_Disable:
				Main.GetInstance().ShowStringTableMessageBox("MaterialEnhanceFailByNoEnableItem");
				return false;
			case ECheckMaterialEnhanceResult.ECMER_ReachMax:
				Main.GetInstance().ShowStringTableMessageBox("MaterialEnhanceFailByReachMax");
				return false;
			case ECheckMaterialEnhanceResult.ECMER_PayNotEnough:
				Main.GetInstance().ShowStringTableMessageBox("MaterialEnhanceFailByPayNotEnough");
				return false;
			default:
				return false;
		}
		
		if (m_IsShowLog)
		{
			Debug.Log(sScopeName + "_eRsult=" + eResult);
		}
		
		return true;
	}
	
	public void HandleFunction()
	{
		string sScopeName = "EnhanceFunction:HandleFunction:";
		
		bool bUseGem = m_ParentUI.m_UseGemCheckbox.value;
		// The check runs again right before acting. Here a non-success result only logs an error;
		// the user-facing messages are in HandleCheckFunction.
		ECheckMaterialEnhanceResult eResult = MaterialManager.CheckEnhance(m_ParentUI.MaterialID, bUseGem);
		switch (eResult)
		{
			case ECheckMaterialEnhanceResult.ECMER_Success:
				// nothing to do
				break;
			default:
				Debug.LogError(sScopeName + "_eRsult=" + eResult);
				return ;
		}

		if (MaterialManager.m_bDebugLocalEnhance)
		{
			// The local path passes buff ID 0, closes the panel and reopens the material list with
			// the previous selection. The server path instead keeps the panel open and refreshes
			// it.
			MaterialManager.Instance.DoEnhanace(m_ParentUI.MaterialID, bUseGem, 0);
			m_ParentUI.OnHideUI();
			
			TownStage.GetInstance().m_MaterialListUI.OnShowUIAndSelectPrev();
			return ;
		}

		OnMaterialStrengthenWebAPI(m_ParentUI.MaterialID, bUseGem);
	}
	
	public void OnMaterialStrengthenWebAPI(uint unID, bool bUseGem)
	{
		string sScopeName = "EnhanceFunction:OnMaterialStrengthenWebAPI:";
		
		if (m_IsShowLog)
		{
			Debug.Log(sScopeName);
		}
		
		MaterialStrengthenWebClientRequest req = new MaterialStrengthenWebClientRequest(unID, bUseGem);
		// The target object and the two callback names below tell the request where and how to
		// report its outcome.
		req.TargetGameObject = m_ParentUI.gameObject;
		req.SuccessCallback = EnhanceFunction.MaterialStrengthenWebAPISuccessName;
		req.FailCallback = EnhanceFunction.MaterialStrengthenWebAPIFailName;
		GameClient.GetGameClient().HandleRequest(req);
	}
	
	public void OnMaterialStrengthenWebAPISuccess(WebClientRequest Req)
	{
		string sScopeName = "EnhanceFunction:OnMaterialStrengthenWebAPISuccess:";
		
		if (m_IsShowLog)
		{
			Debug.Log(sScopeName);
		}
		
		MaterialStrengthenWebClientRequest req = (MaterialStrengthenWebClientRequest)Req;
		// Only Result 1 takes the success branch; any other value goes to ShowErrorMessageBox with
		// the request.
		if (req.m_Result.Result == 1)
		{
			// The server's GradeId is used as the buff ID, both for DoEnhanace and for choosing
			// the strength of the result effect.
			uint unBuffID = (uint)req.m_Result.GradeId;
			// Uses the gem flag stored on the request, not the current checkbox, so a click after
			// sending cannot change what gets applied.
			MaterialManager.Instance.DoEnhanace(m_ParentUI.MaterialID, req.m_bUseGem, unBuffID);
			
			PlayResultFX(unBuffID);
			m_ParentUI.ReflashUI();
		}
		else
		{
			Main.GetInstance().ShowErrorMessageBox(Req, req.m_Result.Result);
		}
	}
	
	public void OnMaterialStrengthenWebAPIFail(WebClientRequest Req)
	{
		Debug.LogError("EnhanceFunction:OnMaterialStrengthenWebAPIFail");	
		Main.GetInstance().ShowLinkErrorMessageBox();
	}
}
