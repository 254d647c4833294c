/*
 * Shows a text field for entering a shop name and hands the result back to whoever opened it. The
 * caller passes a ShopNameInputUIRequest with the initial text, a character limit and a target
 * GameObject with a method name. Accept rejects empty input, sends the text to that method through
 * SendMessage, and hides the UI. Submit only rewrites the field through the shop-name filter.
 * Close, by button or back key, does nothing while the town UI's m_ChangeShopNameByTrain flag is
 * set.
 */
using UnityEngine;

/// <summary>
/// Everything the caller supplies to open the input; the text is delivered by SendMessage to
/// CallbackFunctionName on CallBackGameObject.
/// </summary>
public class ShopNameInputUIRequest
{
	public GameObject CallBackGameObject;
	public string Input = string.Empty;
	/// <summary>
	/// Copied into the input's characterLimit as an int on each refresh.
	/// </summary>
	public uint InputCharacterLimit = 16;
	
	public string CallbackFunctionName = string.Empty;
}

public class ShopNameInputUI : QuamezoRootUI
{
	//--------------------------------------------------------------7777777777--
	// Const Define

	public const string LOG_SCOPE					= "ShopNameInputUI:";
	
	//--------------------------------------------------------------7777777777--
	// Instance Define

	private ShopNameInputUIRequest m_ShopNameInputUIRequest;

	private static bool m_IsShowLog = false;
	
	//--------------------------------------------------------------7777777777--
	// Normal Variable
	
	public UIInput m_InputUIInput;

	//--------------------------------------------------------------7777777777--
	// QuamezoRootUI Virtual functions
	
	private void Start()
	{

	}

	private void Update()
	{
		_HandleVirtualBackKey();
	}

	public override void InitByAwake()
	{

	}

	public override bool CheckGameObject()
	{
		string strLog = "ShopNameInputUI:CheckGameObject:";
								
		if (m_IsShowLog)
			Debug.Log(strLog);
		
		if( m_InputUIInput == null)
		{						
			Debug.LogError(strLog + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
	
		return true;
	}
	
	public override bool CheckData()
	{
		string strLog = "ShopNameInputUI:CheckData:";
									
		if (m_IsShowLog)
			Debug.Log(strLog);
		
		// A show without a request fails this check.
		if( m_ShopNameInputUIRequest == null )
		{						
			Debug.LogError(strLog + "Data == null");
			return false;
		}
		
		return true;
	}
	
	public override void DefaultUI()
	{
		string strLog = "ShopNameInputUI:DefaultUI:";
	
		if (m_IsShowLog)
			Debug.Log(strLog);
	
		
		if(!CheckGameObject()) return;
	}
	
	public override void DefaultParameter()
	{
		// Drops the stored request, so a later CheckData fails until OnShowShopNameInputUI
		// supplies a new one.
		m_ShopNameInputUIRequest = null;
	}
	
	//--------------------------------------------------------------7777777777--
	// UI Event Functions
	


	public void OnShowShopNameInputUI(ShopNameInputUIRequest Msg)
	{
		string strLog = "ShopNameInputUI:OnShowShopNameInputUI, ";
								
		if (m_IsShowLog)
			Debug.Log(strLog);
		
		// Assigned before IsCheckSuccess runs, so any data check made there sees this request.
		m_ShopNameInputUIRequest = Msg;
		
		if(!IsCheckSuccess(true))
			return;
			
		ShowHideUI(true);
		ReflashUI(); 
	}

	public void OnHideShopNameInputUI()
	{
		string strLog = "ShopNameInputUI:OnHideShopNameInputUI, ";
		
		if (m_IsShowLog)
			Debug.Log(strLog);
		
		ShowHideUI(false);
	}

	public void OnClickCloseUIButton()
	{
		string strLog = "ShopNameInputUI:OnClickUIButton, ";
		
		if (m_IsShowLog)
			Debug.Log(strLog);
		
		if(!IsCheckSuccess(true))
			return;

		// While the town UI's m_ChangeShopNameByTrain is set, this UI cannot be closed without
		// accepting a name.
		if(TownStage.GetInstance().m_TownUI.m_ChangeShopNameByTrain)
			return;
		
		OnHideShopNameInputUI();
	}
	
	
	public void OnClickAcceptUIButton()
	{
		string strLog = "ShopNameInputUI:OnClickAcceptUIButton:";
		
		if (m_IsShowLog)
			Debug.Log(strLog);
		
		
		
		if(!IsCheckSuccess(true))
			return;
		
		string label = m_InputUIInput.value;
		
		// Only a completely empty string is rejected; text with only spaces passes.
		if( label == string.Empty)
		{
			Main.GetInstance().ShowMessageBox(StringTranslator.GetText("SET_NAME_ERROR_EMPTY"));
			return;
		}
		
		// The callback is skipped if any part of the request is missing, but the UI still hides.
		if(m_ShopNameInputUIRequest != null && m_ShopNameInputUIRequest.CallBackGameObject != null && m_ShopNameInputUIRequest.CallbackFunctionName != string.Empty)
		{
			m_ShopNameInputUIRequest.CallBackGameObject.SendMessage(m_ShopNameInputUIRequest.CallbackFunctionName, label);			
		}

		OnHideShopNameInputUI();
	}

	public void OnSubmitUIInput()
	{
		string strLog = "ShopNameInputUI:OnSubmitUIInput, ";
		
		if (m_IsShowLog)
			Debug.Log(strLog);
		
		if(!IsCheckSuccess(true))
			return;

		// The current text is replaced in place with its filtered form for the shop-name category.
		m_InputUIInput.value = FilteringSystem.ReplaceFilteringString(m_InputUIInput.value, FilteringSystem.Type.ET_SHOP_NAME);
		
	}
	

	//--------------------------------------------------------------7777777777--
	// normal functions

	private void ReflashUI()
	{
		string strLog = "ShopNameInputUI:ReflashUI:";
		
		if (m_IsShowLog)
			Debug.Log(strLog);

		
		//--------------------------------
		m_InputUIInput.characterLimit = (int)m_ShopNameInputUIRequest.InputCharacterLimit;
		
		m_InputUIInput.value = m_ShopNameInputUIRequest.Input;
	}
	
	//--------------------------------------------------------------7777777777--
	// key event functions
	private void _HandleVirtualBackKey()
	{
		string strLog = "ShopNameInputUI:_HandleVirtualBackKey:";
		
		if(QuamezoHelper.IsUIAcceptVirtualBackBtn(this) == false)
			return;
				
		if (m_IsShowLog)
			Debug.Log(strLog+"press");

		//--------------------------------------

		OnClickCloseUIButton();
	}
}
