/*
 * Shows the material list and opens the info view for a picked material, recording that pick in
 * MaterialManager.m_unPrevEnhanceMaterialID so other screens can return to it. The show entry
 * points differ only in which material is opened afterwards: none, ID 1, or the recorded one. Only
 * unlocked materials open the info view, and clicks on materials that cannot be enhanced show a
 * message instead.
 */
using UnityEngine;

public class MaterialListUI : QuamezoRootUI
{
	public const string LOG_SCOPE = "MaterialListUI:";

	private static bool m_IsShowLog = false;

	public MaterialListUI() {}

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
		return true;
	}

	public override bool CheckData()
	{
		string kLogString  = LOG_SCOPE;
		if( m_IsShowLog )
		{
			Debug.Log(kLogString);
		}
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
	public void OnShowUI(bool bSelectFirst, bool bSelectPrev)
	{
		string kLogString  = @"MaterialListUI:OnShowUI:";
		if( m_IsShowLog )
		{
			Debug.Log(kLogString);
		}

		if( !IsCheckSuccess() )
		{
			return;
		}

		ShowHideUI(true);
		ReflashUI();
	}

	public void OnShowUIAndSelectFirst()
	{
		string kLogString  = @"MaterialListUI:OnShowUIAndSelectFirst:";
		if( m_IsShowLog )
		{
			Debug.Log(kLogString);
		}

		if( !IsCheckSuccess() )
		{
			return;
		}

		ShowHideUI(true);
		ReflashUI();
		// Opens the info view for material ID 1, provided ForgeStage reports it unlocked.
		ShowMaterialInfo(1u);
	}

	public void OnShowUIAndSelectPrev()
	{
		string kLogString  = @"MaterialListUI:OnShowUIAndSelectPrev:";
		if( m_IsShowLog )
		{
			Debug.Log(kLogString);
		}

		if( !IsCheckSuccess() )
		{
			return;
		}

		ShowHideUI(true);
		ReflashUI();
		// Reopens the material recorded by the last ShowMaterialInfo call, which is how
		// MaterialEnhanceUI's close button returns to the same material.
		ShowMaterialInfo(MaterialManager.Instance.m_unPrevEnhanceMaterialID);
	}

	public void OnHideUI()
	{
		string kLogString  = @"MaterialListUI:OnHideUI:";
		if( m_IsShowLog )
		{
			Debug.Log(kLogString);
		}

		ShowHideUI(false);
	}

	public void OnClickCloseBtn()
	{
		string kLogString  = @"MaterialListUI:OnClickCloseBtn:";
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
		// Also hides the info view, which may be open over the list.
		TownStage.GetInstance().m_MaterialInfoUI.OnHideUI(); // 強制關閉
	}

	public void OnClickSlotBtn()
	{
		string kLogString  = @"MaterialListUI:OnClickSlotBtn:";
		if( m_IsShowLog )
		{
			Debug.Log(kLogString);
		}

		// The clicked slot comes from the NGUI touch currently being handled rather than from an
		// argument, so this must run inside a click event.
		GameObject obj = UICamera.currentTouch.current;
		if( obj == null )
		{
			Debug.LogError(kLogString + "obj is null");
			return;
		}

		ForgeMaterial _ForgeMaterial = obj.GetComponent<ForgeMaterial>();
		if( _ForgeMaterial == null )
		{
			Debug.LogError(kLogString + "_ForgeMaterial is null");
			return;
		}

		// The slot component's MaterialID is cast to uint for the checks below.
		uint unId = (uint)_ForgeMaterial.MaterialID;

		// ============================
		// 提示
		if( MaterialManager.IsEnableEnhance(unId) == false )
		{
			Main.GetInstance().ShowStringTableMessageBox("MaterialEnhanceFailByNoEnableItem");
			return;
		}

		// ============================
		ShowMaterialInfo(unId);
	}

	private void _HandleVirtualBackKey()
	{
		string kLogString = @"MaterialListUI:_HandleVirtualBackKey:";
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

	// ============================================================
	// ReflashUI
	// ============================================================
	private void ReflashUI()
	{
		string kLogString  = LOG_SCOPE;
		if( m_IsShowLog )
		{
			Debug.Log(kLogString);
		}
	}

	public void ShowMaterialInfo(uint unMaterialID)
	{
		string kLogString  = @"MaterialListUI:ShowMaterialInfo:";
		if( m_IsShowLog )
		{
			Debug.Log(kLogString);
		}

		// A locked material is ignored silently: neither the recorded ID nor the info view
		// changes.
		if( !ForgeStage.GetInstance().IsMaterialUnlock((int)unMaterialID) )
		{
			return;
		}

		// Recorded before opening so OnShowUIAndSelectPrev can return here later.
		MaterialManager.Instance.m_unPrevEnhanceMaterialID = unMaterialID;
		TownStage.GetInstance().m_MaterialInfoUI.OnShowUI(unMaterialID);
	}
}
