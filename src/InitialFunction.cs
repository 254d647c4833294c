/*
 * Runs the initial mode of MaterialEnhanceUI, following the same sequence as EnhanceFunction:
 * layout, preview, cost, check and request. The preview is always star 0 and level 0, and only pay
 * slot 1 is used. HandleCheckFunction reports each failed check to the user. HandleFunction checks
 * again and then either applies DoInitial locally under m_bDebugLocalEnhance or sends a
 * MaterialInitialWebClientRequest. Both the local path and a successful reply hide the panel and
 * reopen the material list with the previous selection.
 */
using UnityEngine;

using EntityLibrary;

public class InitialFunction
{
	public const string LOG_SCOPE = "InitialFunction:";
	
	/// <summary>
	/// These must match the callback method names below exactly, because the request refers to them
	/// only as strings.
	/// </summary>
	private const string MaterialInitialWebAPISuccessName = "OnMaterialInitialWebAPISuccess";
	private const string MaterialInitialWebAPIFailName = "OnMaterialInitialWebAPIFail";
	
	public MaterialEnhanceUI m_ParentUI;
	
	// [InitialFunction, bool]
	private static bool m_IsShowLog = false;

	public void UpdateCommon()
	{
		m_ParentUI.m_BG.SetActive(true);
		m_ParentUI.m_BG2.SetActive(false);
		
		m_ParentUI.m_CloseBtn.gameObject.SetActive(true);
		
		UIHelper.SetUIPosition(m_ParentUI.m_TargetMaterial.gameObject, -236.8f, 117.5f);
		m_ParentUI.m_TargetMaterial.gameObject.SetActive(true);
		
		m_ParentUI.m_PayGroup.SetActive(true);
		m_ParentUI.m_PayLabel.text = StringTranslator.GetText("MaterialInitialPay");
		// The third pay slot is hidden because this mode fills slot 1 only.
		m_ParentUI.m_PaySlot3.gameObject.SetActive(false);

		// The gem checkbox is reset even though CheckInitial takes no gem flag, so switching modes
		// never leaves it checked.
		m_ParentUI.m_UseGemCheckbox.value = false;
		UIHelper.SetUIPositionY(m_ParentUI.m_BottomBtnGroup, -271.8f);
	}
	
	public void UpdateAfterMaterial()
	{
		string sScopeName = "InitialFunction:UpdateAfterMaterial:";
		
		if (m_IsShowLog)
		{
			Debug.Log(sScopeName);
		}

		int nStar = MaterialManager.Instance.GetMaterialStar(m_ParentUI.MaterialID);
		int nLv = MaterialManager.Instance.GetMaterialLv(m_ParentUI.MaterialID);

		// The after-material preview is forced to star 0 and level 0, whatever the material
		// currently has.
		nStar = 0;
		nLv = 0;

		m_ParentUI.m_AfterMaterial.OnShowUI(m_ParentUI.eType, m_ParentUI.MaterialID, nStar, nLv);
	}
	
	public void UpdateAllPayInfo()
	{
		// Slot 1 goes to the single-slot X position, and slots 2 and 3 are hidden. Slot 1 still
		// hides itself if its cost item ID is 0.
		UIHelper.SetUIPositionX(m_ParentUI.m_PaySlot1.gameObject, -240.8f);
		
		m_ParentUI.m_PaySlot1.UpdatePayInfoByInitial();
		m_ParentUI.m_PaySlot2.OnHideUI();
		m_ParentUI.m_PaySlot3.OnHideUI();
	}
	
	public bool HandleCheckFunction()
	{
		string sScopeName = "InitialFunction:HandleCheckFunction:";
		
		// Unlike enhance, this check takes only the material ID.
		ECheckMaterialInitialResult eResult = MaterialManager.CheckInitial(m_ParentUI.MaterialID);
		switch (eResult)
		{
			case ECheckMaterialInitialResult.ECMIR_Success:
				// nothing to do
				break;
			case ECheckMaterialInitialResult.ECMIR_Lock:
				return false;
			case ECheckMaterialInitialResult.ECMIR_Disable:
				// Disable shows the same string key as the enhance flow.
				Main.GetInstance().ShowStringTableMessageBox("MaterialEnhanceFailByNoEnableItem");
				return false;
			case ECheckMaterialInitialResult.ECMIR_NoData:
				Main.GetInstance().ShowStringTableMessageBox("MaterialInitialFailByNoData");
				return false;
			case ECheckMaterialInitialResult.ECMIR_PayNotEnough:
				Main.GetInstance().ShowStringTableMessageBox("MaterialInitialFailByPayNotEnough");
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
		string sScopeName = "InitialFunction:HandleFunction:";
		
		// Checked again just before acting; a non-success result only logs, because the user
		// messages belong to HandleCheckFunction.
		ECheckMaterialInitialResult eResult = MaterialManager.CheckInitial(m_ParentUI.MaterialID);
		switch (eResult)
		{
			case ECheckMaterialInitialResult.ECMIR_Success:
				// nothing to do
				break;
			default:
				Debug.LogError(sScopeName + "_eRsult=" + eResult);
				return ;
		}
		
		if (MaterialManager.m_bDebugLocalEnhance)
		{
			// The local path does the same as a successful server reply: apply, hide and reopen
			// the list.
			MaterialManager.Instance.DoInitial(m_ParentUI.MaterialID);
			m_ParentUI.OnHideUI();
			
			TownStage.GetInstance().m_MaterialListUI.OnShowUIAndSelectPrev();
			return ;
		}
		
		OnMaterialInitialWebAPI(m_ParentUI.MaterialID);
	}
	
	public void OnMaterialInitialWebAPI(uint unID)
	{
		string sScopeName = "InitialFunction:OnMaterialInitialWebAPI:";
		
		if (m_IsShowLog)
		{
			Debug.Log(sScopeName);
		}
		
		MaterialInitialWebClientRequest req = new MaterialInitialWebClientRequest(unID);
		req.TargetGameObject = m_ParentUI.gameObject;
		req.SuccessCallback = InitialFunction.MaterialInitialWebAPISuccessName;
		req.FailCallback = InitialFunction.MaterialInitialWebAPIFailName;
		GameClient.GetGameClient().HandleRequest(req);
	}
	
	public void OnMaterialInitialWebAPISuccess(WebClientRequest Req)
	{
		string sScopeName = "InitialFunction:OnMaterialInitialWebAPISuccess:";
		
		if (m_IsShowLog)
		{
			Debug.Log(sScopeName);
		}
		
		MaterialInitialWebClientRequest req = (MaterialInitialWebClientRequest)Req;
		// Only Result 1 applies the reset; any other value is shown through ShowErrorMessageBox.
		if (req.m_Result.Result == 1)
		{
			MaterialManager.Instance.DoInitial(m_ParentUI.MaterialID);
			m_ParentUI.OnHideUI();
			
			TownStage.GetInstance().m_MaterialListUI.OnShowUIAndSelectPrev();
		}
		else
		{
			Main.GetInstance().ShowErrorMessageBox(Req, req.m_Result.Result);
		}
	}
	
	public void OnMaterialInitialWebAPIFail(WebClientRequest Req)
	{
		Debug.LogError("InitialFunction:OnMaterialInitialWebAPIFail");	
		Main.GetInstance().ShowLinkErrorMessageBox();
	}
}
