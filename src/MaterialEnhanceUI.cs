/*
 * Drives the screen that enhances, reverses or resets one material, keeping the material ID and
 * the chosen function type and routing every refresh, check and action to one of three helper
 * objects picked by that type. OnShowUI stores both values, gives each helper a back-reference to
 * this screen, binds the three pay slots to the material, then shows and refreshes. The OK button
 * runs the helper's check, asks for confirmation in a yes/no box that calls back into this object
 * by method name, and only then runs the helper's action. Server replies come back through the
 * public WebAPI methods at the end, which forward to the matching helper.
 */
using UnityEngine;

public class MaterialEnhanceUI : QuamezoRootUI
{
	public const string LOG_SCOPE = "MaterialEnhanceUI:";

	private static bool m_IsShowLog = false;

	private const string CONFIRM_MSGBOX_OK_BTN_FUNCTION_NAME = "OnConfirmMsgboxOkBtn";

	/// <summary>
	/// Layout coordinates read by the function helpers when they rearrange the shared widgets;
	/// ReverseFunction, for example, puts the target slot at LEFT and UP when the material is
	/// enhanced, and at X 0 and DOWN when it is not.
	/// </summary>
	public  const float LEFT_MATERIAL_POS_LEFT = -236.8f;
	public  const float LEFT_MATERIAL_POS_CENTER = 0f;
	public  const float LEFT_MATERIAL_POS_UP = 117.5f;
	public  const float LEFT_MATERIAL_POS_DOWN = 78.9f;

	/// <summary>
	/// Y positions for the bottom button row; ReverseFunction moves it up when the pay group is
	/// hidden and down when it is shown.
	/// </summary>
	public  const float BOTTOM_GROUP_POS_UP = -216f;
	public  const float BOTTOM_GROUP_POS_DOWN = -271.8f;

	/// <summary>
	/// X positions for the pay slots; ReverseFunction places its single pay slot at LEFT2.
	/// </summary>
	public  const float PAY_SLOT_POS_LEFT1 = -358.9f;
	public  const float PAY_SLOT_POS_LEFT2 = -240.8f;
	public  const float PAY_SLOT_POS_LEFT3 = -126.3f;

	// ============================
	// Variable
	// ============================
	// Data
	private uint       m_unID;
	/// <summary>
	/// Selects the helper used by every dispatch switch below; a type other than Enhance, Reverse
	/// or Initial matches no case, so refreshes do nothing and the OK button stops at the check.
	/// </summary>
	private EMaterialFunctionType m_eType;
    public uint MaterialID {get{return m_unID;}}
	public EMaterialFunctionType eType {get{return m_eType;}}

	// GameObject
	public GameObject m_BG;
	public GameObject m_BG2;
	public UIButton   m_CloseBtn;
	public MaterialInfoSlot m_TargetMaterial;
	public MaterialInfoSlot m_AfterMaterial;
	public UILabel    m_PayLabel;
	public GameObject m_PayGroup;
	public MaterialPaySlot m_PaySlot1;
	public MaterialPaySlot m_PaySlot2;
	public MaterialPaySlot m_PaySlot3;
	public UIToggle m_UseGemCheckbox;
	public GameObject m_BottomBtnGroup;

	public SuccessFXPanel m_SuccessFXPanel;

	// ============================================================
	// 作用
	// ============================================================
	private EnhanceFunction m_Enhance = new EnhanceFunction();
	private ReverseFunction m_Reverse = new ReverseFunction();
	private InitialFunction m_Initial = new InitialFunction();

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

		// Every widget a helper may touch must be assigned; one missing reference fails the check
		// and logs an error.
		if( !m_BG || !m_BG2 || !m_CloseBtn || !m_PayLabel || !m_TargetMaterial || !m_AfterMaterial || !m_PayGroup ||
			!m_PaySlot1 || !m_PaySlot2 || !m_PaySlot3 || !m_UseGemCheckbox || !m_BottomBtnGroup || !m_SuccessFXPanel )
		{
			Debug.LogError(kLogString + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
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

	public void OnShowUI(uint unMaterialID, EMaterialFunctionType eType)
	{
		string kLogString  = @"MaterialEnhanceUI:OnShowUI:";
		if( m_IsShowLog )
		{
			Debug.Log(kLogString);
		}

		// Both are stored first because InitPaySlot copies the ID into the slots and the dispatch
		// switches read the type; they stay stored even if the check below fails and the screen is
		// not shown.
		m_unID = unMaterialID;
		m_eType = eType;

		// ============================================
		// 初始化函數成員
		InitFunctionMember();

		// ============================================
		// ============================================

		InitPaySlot();

		// ============================================
		// ============================================

		if( !IsCheckSuccess() )
		{
			return;
		}

		// Hides any success effect left from a previous action before the screen reappears.
		m_SuccessFXPanel.HideAnimator();

		ShowHideUI(true);
		ReflashUI();
	}

	public void OnHideUI()
	{
		string kLogString  = @"MaterialEnhanceUI:OnHideUI:";
		if( m_IsShowLog )
		{
			Debug.Log(kLogString);
		}

		ShowHideUI(false);
	}

	public void OnClickCloseBtn()
	{
		string kLogString  = @"MaterialEnhanceUI:OnClickCloseBtn:";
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
		// Closing returns to the material list, which reopens the info view of the material last
		// recorded in MaterialManager.m_unPrevEnhanceMaterialID.
		TownStage.GetInstance().m_MaterialListUI.OnShowUIAndSelectPrev();
	}

	public void OnClickOKBtn()
	{
		string kLogString  = @"MaterialEnhanceUI:OnClickOKBtn:";
		if( m_IsShowLog )
		{
			Debug.Log(kLogString);
		}

		if( !IsCheckSuccess() )
		{
			return;
		}

		if( !_HandleCheckFunction() )
		{
			return;
		}

		// ============================
		string strHint = string.Empty;
		switch(m_eType)
		{
		case EMaterialFunctionType.EMFT_Enhance:
			strHint = StringTranslator.GetText("MaterialEnhanceConfirm");
			break;
		case EMaterialFunctionType.EMFT_Reverse:
			strHint = StringTranslator.GetText("MaterialReverseConfirm");
			break;
		case EMaterialFunctionType.EMFT_Initial:
			strHint = StringTranslator.GetText("MaterialInitialConfirm");
			break;
		}

		MessageBoxYesNoUIRequest yesNoRequest = new MessageBoxYesNoUIRequest();
		// The box gets this game object and the name of the private OnConfirmMsgboxOkBtn rather
		// than a delegate, so renaming that method breaks the confirmation.
		yesNoRequest.YesCallBackGameObject   = this.gameObject;
		yesNoRequest.YesCallbackFunctionName = CONFIRM_MSGBOX_OK_BTN_FUNCTION_NAME;
		yesNoRequest.Content = strHint;
		Main.GetInstance().m_MessageBoxYesNoUI.OnShowMessageBoxYesNoUI(yesNoRequest);
	}

	public void OnClickCancelBtn()
	{
		OnClickCloseBtn();
	}

	private void _HandleVirtualBackKey()
	{
		string kLogString = @"MaterialEnhanceUI:_HandleVirtualBackKey:";
		// Polled every frame from Update; when the helper reports the virtual back button for this
		// screen, it is handled like the close button.
		if( !QuamezoHelper.IsUIAcceptVirtualBackBtn(this) )
		{
			return;
		}
		if( m_IsShowLog )
		{
			Debug.Log(kLogString+"press");
		}

		OnClickCloseBtn();
	}

	private void InitFunctionMember()
	{
		// Reassigned on every OnShowUI, so each helper's m_ParentUI is set before any refresh or
		// action reaches it.
		m_Enhance.m_ParentUI = this;
		m_Reverse.m_ParentUI = this;
		m_Initial.m_ParentUI = this;
	}

	private void InitPaySlot()
	{
		// Slots get IDs 0, 1 and 2 and the current material ID; this must run after m_unID is set
		// in OnShowUI.
		m_PaySlot1.MaterialID = m_unID;
		m_PaySlot1.SlotID = 0;

		m_PaySlot2.MaterialID = m_unID;
		m_PaySlot2.SlotID = 1;

		m_PaySlot3.MaterialID = m_unID;
		m_PaySlot3.SlotID = 2;
	}

	public void ReflashUI()
	{
		string kLogString  = LOG_SCOPE;
		if( m_IsShowLog )
		{
			Debug.Log(kLogString);
		}

		// Order matters: the helper's UpdateCommon first decides which widgets are visible and
		// where, then the target, the result preview and the costs are filled in. Helpers also
		// call this after a server success to show the new state.
		_UpdateCommon();
		_UpdateTargetMaterial();
		_UpdateAfterMaterial();
		_UpdateAllPayInfo();
	}

	private void _UpdateCommon()
	{
		switch(m_eType)
		{
		case EMaterialFunctionType.EMFT_Enhance:
			m_Enhance.UpdateCommon();
			break;
		case EMaterialFunctionType.EMFT_Reverse:
			m_Reverse.UpdateCommon();
			break;
		case EMaterialFunctionType.EMFT_Initial:
			m_Initial.UpdateCommon();
			break;
		}
	}

	private void _UpdateTargetMaterial()
	{
		string kLogString = @"MaterialEnhanceUI:_UpdateTargetMaterial:";
		if( m_IsShowLog )
		{
			Debug.Log(kLogString);
		}

		// The target slot always shows the current star and level in Info mode, whatever function
		// is chosen.
		int nLv    = MaterialManager.Instance.GetMaterialLv(m_unID);
		int nStar  = MaterialManager.Instance.GetMaterialStar(m_unID);
		m_TargetMaterial.OnShowUI(EMaterialFunctionType.EMFT_Info, m_unID, nStar, nLv);
	}

	private void _UpdateAfterMaterial()
	{
		switch(m_eType)
		{
		case EMaterialFunctionType.EMFT_Enhance:
			m_Enhance.UpdateAfterMaterial();
			break;
		case EMaterialFunctionType.EMFT_Reverse:
			m_Reverse.UpdateAfterMaterial();
			break;
		case EMaterialFunctionType.EMFT_Initial:
			m_Initial.UpdateAfterMaterial();
			break;
		}
	}

	private void _UpdateAllPayInfo()
	{
		switch(m_eType)
		{
		case EMaterialFunctionType.EMFT_Enhance:
			m_Enhance.UpdateAllPayInfo();
			break;
		case EMaterialFunctionType.EMFT_Reverse:
			m_Reverse.UpdateAllPayInfo();
			break;
		case EMaterialFunctionType.EMFT_Initial:
			m_Initial.UpdateAllPayInfo();
			break;
		}
	}


	// ============================================================
	// Callback
	// ============================================================
	private bool _HandleCheckFunction()
	{
		switch(m_eType)
		{
		case EMaterialFunctionType.EMFT_Enhance:
			return m_Enhance.HandleCheckFunction();
		case EMaterialFunctionType.EMFT_Reverse:
			return m_Reverse.HandleCheckFunction();
		case EMaterialFunctionType.EMFT_Initial:
			return m_Initial.HandleCheckFunction();
		}
		// Unknown types fail the check, which stops OnClickOKBtn before any confirmation box.
		return false;
	}

	// ============================================================
	// Callback
	// ============================================================
	private void OnConfirmMsgboxOkBtn()
	{
		// Reached only through the confirmation box's name-based callback set in OnClickOKBtn.
		_HandleFunction();
	}

	private void _HandleFunction()
	{
		switch(m_eType)
		{
		case EMaterialFunctionType.EMFT_Enhance:
			m_Enhance.HandleFunction();
			break;
		case EMaterialFunctionType.EMFT_Reverse:
			m_Reverse.HandleFunction();
			break;
		case EMaterialFunctionType.EMFT_Initial:
			m_Initial.HandleFunction();
			break;
		}
	}

	/// <summary>
	/// ReverseFunction names OnMaterialReverseWebAPISuccess and OnMaterialReverseWebAPIFail as its
	/// request callbacks on this game object; each of these methods forwards the reply to the
	/// helper that owns that mode.
	/// </summary>
	public void OnMaterialStrengthenWebAPISuccess(WebClientRequest Req)
	{
		m_Enhance.OnMaterialStrengthenWebAPISuccess(Req);
	}

	public void OnMaterialStrengthenWebAPIFail(WebClientRequest Req)
	{
		m_Enhance.OnMaterialStrengthenWebAPIFail(Req);
	}

	public void OnMaterialReverseWebAPISuccess(WebClientRequest Req)
	{
		m_Reverse.OnMaterialReverseWebAPISuccess(Req);
	}

	public void OnMaterialReverseWebAPIFail(WebClientRequest Req)
	{
		m_Reverse.OnMaterialReverseWebAPIFail(Req);
	}

	public void OnMaterialInitialWebAPISuccess(WebClientRequest Req)
	{
		m_Initial.OnMaterialInitialWebAPISuccess(Req);
	}

	public void OnMaterialInitialWebAPIFail(WebClientRequest Req)
	{
		m_Initial.OnMaterialInitialWebAPIFail(Req);
	}
}
