/*
 * Shows a confirmation popup asking the player to spend a number of one item, and sends a
 * buy-extra-card-cost request when they agree. OnShowStarLimitMsgUI records the item ID, the count
 * and the lobby reference, shows the popup, and fills the cost and owned-count labels. The Yes and
 * No buttons and the back key work from those fields. On success, the lobby's result effect plays
 * with 1 and the lobby returns to base mode. A failed connection also returns the lobby to base
 * mode before the link error appears.
 */
using UnityEngine;
using EntityLibrary;
using APIResult;

//StarLimitMsgUI
public class StarLimitMsgUI : QuamezoRootUI
{
	public const string LOG_SCOPE = "StarLimitMsgUI:";
	private static bool m_IsShowLog = false;
	
	/// <summary>
	/// Callback method names passed as strings to the request; they must match the public handlers
	/// below exactly.
	/// </summary>
	private const string BuyExtraCardCostPIFunctionName = "OnBuyExtraCardCostAPI";
	private const string BuyExtraCardCostPISuccessFunctionName = "OnBuyExtraCardCostAPISuccess";
	private const string BuyExtraCardCostPIFailFunctionName = "OnBuyExtraCardCostAPIFail";
	
	private BraveLobbyUI m_BraveLobbyUI;
	
	/// <summary>
	/// Item and count to pay, set by OnShowStarLimitMsgUI and read by both ReflashUI and the
	/// request.
	/// </summary>
	private uint m_PayItemID;
	private int m_PayItemCount;
	
	//---//

	// UI GameObject
	public UISprite m_PayIconUISprite;
	public UISprite m_NowIconUISprite;
	public UILabel m_PayCountUILabel;
	public UILabel m_NowCountUILabel;

	// MONO FUNCTION
	private void Start()
	{
	}
	
	private void Update()
	{
		_HandleVirtualBackKey();
	}

	// Override from UI.Root.cs
	public override void InitByAwake()
	{
	}
	
	// Override from QuamezoRootUI.cs
	public override bool CheckGameObject()
	{
		string _Log = LOG_SCOPE + "CheckGameObject:";
		if(m_IsShowLog)
			UnityEngine.Debug.Log(_Log);

		
		if(	(!m_PayCountUILabel)	||
			(!m_NowCountUILabel))
		{
			UnityEngine.Debug.LogError(_Log + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		
		return true;
	}
	
	public override bool CheckData()
	{
		string _Log = LOG_SCOPE + "CheckData:";
		if(m_IsShowLog)
			UnityEngine.Debug.Log(_Log);
		
		// Fails until OnShowStarLimitMsgUI has set the lobby reference.
		if(m_BraveLobbyUI == null)
		{
			UnityEngine.Debug.LogError(_Log + "Data == null");
			return false;
		}
		return true;
	}
	
	public override void DefaultUI()
	{
		string _Log = LOG_SCOPE + "DefaultUI:";
		if(m_IsShowLog)
			UnityEngine.Debug.Log(_Log);
		
		// CheckObject
		if(CheckGameObject() == false)
			return;
	}
	
	public override void DefaultParameter()
	{
	}

	/// <summary>
	/// The lobby reference is taken before the check so the callbacks can use it later. The item
	/// fields are stored even when the check then fails.
	/// </summary>
	public void OnShowStarLimitMsgUI(uint PayItemID, int PayCount)
	{
		//***
		string _Log = LOG_SCOPE + "OnShowStarLimitMsgUI, ";
		if(m_IsShowLog)
			UnityEngine.Debug.Log(_Log);
		//***
		
		m_BraveLobbyUI = LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI;
		
		m_PayItemCount = PayCount;
		m_PayItemID = PayItemID;
		
		if(IsCheckSuccess(true) == false)
			return;
		
		ShowHideUI(true);

		ReflashUI();
	}
		
	public void OnHideStarLimitMsgUI()
	{
		//***
		string _Log = LOG_SCOPE + "OnHideStarLimitMsgUI, ";
		if(m_IsShowLog)
			UnityEngine.Debug.Log(_Log);
		//***
		
		ShowHideUI(false);
	}
		
	/// <summary>
	/// Sends the purchase and hides the popup immediately; the outcome is handled only in the
	/// callbacks.
	/// </summary>
	public void OnClickYesUIButton()
	{
		//***
		string _Log = LOG_SCOPE + "OnClickYesUIButton, ";
		if(m_IsShowLog)
			UnityEngine.Debug.Log(_Log);
		//***
		
		if(IsCheckSuccess(true) == false)
			return;
		
		OnBuyExtraCardCostAPI();

		OnHideStarLimitMsgUI();
	}
		
	public void OnClickNoUIButton()
	{
		//***
		string _Log = LOG_SCOPE + "OnClickNoUIButton, ";
		if(m_IsShowLog)
			UnityEngine.Debug.Log(_Log);
		//***
		
		if(IsCheckSuccess(true) == false)
			return;
		
		OnHideStarLimitMsgUI();
	}

	/// <summary>
	/// When the helper accepts the virtual back button for this UI, it behaves as No and closes the
	/// popup without sending.
	/// </summary>
	private void _HandleVirtualBackKey()
	{
		//***
		string _Log = LOG_SCOPE + "_HandleVirtualBackKey:";
		if(QuamezoHelper.IsUIAcceptVirtualBackBtn(this) == false)
			return;
		if(m_IsShowLog)
			UnityEngine.Debug.Log(_Log + "press");
		//***
		
		OnClickNoUIButton();
	}
	
	#region API
	public void OnBuyExtraCardCostAPI()
	{
		//***
		if(m_IsShowLog)
			UnityEngine.Debug.Log(LOG_SCOPE);
		//***
		
		// API
		BuyExtraCardCostWebClientRequest _Req = new BuyExtraCardCostWebClientRequest(m_PayItemID, m_PayItemCount);
			
		// WebClientRequest
		_Req.TargetGameObject = this.gameObject;
		_Req.SuccessCallback = BuyExtraCardCostPISuccessFunctionName;
		_Req.FailCallback = BuyExtraCardCostPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest(_Req);
	}
		
	public void OnBuyExtraCardCostAPISuccess(WebClientRequest Req)
	{
		//***
		string _Log = LOG_SCOPE + "OnBuyExtraCardCostAPISuccess";
		if(m_IsShowLog)
			UnityEngine.Debug.Log(_Log);
		//***
		
		BuyExtraCardCostWebClientRequest _Req = ((BuyExtraCardCostWebClientRequest)Req);
		
		// A result of 1 is success. Other codes go to the shared error box with the request, and
		// the lobby stays in its current mode.
		if(_Req.m_Result.Result == 1)
		{
			LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI.PlayResultFX(1);

			// Unlike the skill transfer popup, the return to base mode happens at once, with no
			// timed effect.
			m_BraveLobbyUI.OnShowBraveLobbyUI(BraveLobbyUI.EBraveLobbyModeStage.EM_BASE, false);
			//***
		}
		else
		{
			Main.GetInstance().ShowErrorMessageBox(Req, _Req.m_Result.Result);
		}
	}
	
	/// <summary>
	/// Connection failure: the error is logged unconditionally, the lobby is returned to base mode,
	/// and then the link error box is shown.
	/// </summary>
	public void OnBuyExtraCardCostAPIFail(WebClientRequest Req)
	{
		//***
		string _Log = LOG_SCOPE + "OnBuyExtraCardCostAPIFail";
		UnityEngine.Debug.LogError(_Log);
		//***
		
		// BraveLobby
		m_BraveLobbyUI.OnShowBraveLobbyUI(BraveLobbyUI.EBraveLobbyModeStage.EM_BASE, false);
		
		Main.GetInstance().ShowLinkErrorMessageBox();
	}
	#endregion

	/// <summary>
	/// Both icons use the pay item's sprite, one beside the amount to pay and one beside the amount
	/// the client holds. The held amount is looked up afresh each time the popup is shown.
	/// </summary>
	private void ReflashUI()
	{
		//***
		string _Log = LOG_SCOPE + "ReflashUI:";
		if(m_IsShowLog)
			UnityEngine.Debug.Log(_Log);
		//***
		
		m_PayCountUILabel.text = m_PayItemCount.ToString();
		m_NowCountUILabel.text = GameClient.GetGameClient().FindItemCountByItemID(m_PayItemID).ToString();
		
		m_PayIconUISprite.spriteName = QuamezoHelper.GetItemSpriteName(m_PayItemID);
		m_NowIconUISprite.spriteName = QuamezoHelper.GetItemSpriteName(m_PayItemID);
	}
}
