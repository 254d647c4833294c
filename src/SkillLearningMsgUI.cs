/*
 * Shows a confirmation popup for moving a skill from one card onto another, and sends the transfer
 * request to the server when the player agrees. OnShowSkillLearningMsgUI stores the card IDs,
 * skill IDs and indexes, success percent, protect flag and gold cost in fields, then shows the
 * popup and fills its labels. The Yes and No buttons and the back key all work from those stored
 * fields. A successful reply plays the result effects and starts a three-second countdown, driven
 * by Update, which then clears the fade overlay and returns the lobby to its base mode.
 */
using UnityEngine;
using EntityLibrary;
using APIResult;

//SkillLearningMsgUI
public class SkillLearningMsgUI : QuamezoRootUI
{
	/// <summary>
	/// Prefix for every log line from this class. The verbose logs print only while m_IsShowLog is
	/// true, but LogError calls run unconditionally.
	/// </summary>
	public const string LOG_SCOPE = "SkillLearningMsgUI:";
	private static bool m_IsShowLog = false;
	
	private const string CardSkillTransferAPIFunctionName = "OnCardSkillTransferAPI";
	/// <summary>
	/// Method names handed to the server request as callback strings; they must match
	/// OnCardSkillTransferAPISuccess and OnCardSkillTransferAPIFail exactly.
	/// </summary>
	private const string CardSkillTransferAPISuccessFunctionName = "OnCardSkillTransferAPISuccess";
	private const string CardSkillTransferAPIFailFunctionName = "OnCardSkillTransferAPIFail";
	
	/// <summary>
	/// Seconds the end effect stays on screen before the lobby returns to base mode. m_FXEndTimer
	/// counts up toward it only while m_FXEndReciprocal is true.
	/// </summary>
	private const float m_FXEndTime = 3f;
	private float m_FXEndTimer = 0;
	private bool m_FXEndReciprocal = false;
	
	private BraveLobbyUI m_BraveLobbyUI;
	
	/// <summary>
	/// Snapshot of the pending transfer taken by OnShowSkillLearningMsgUI. Pressing Yes sends these
	/// values, and a later show call replaces them.
	/// </summary>
	private int m_NowServerCardID;
	private int m_NowSkillID;
	private int m_NowSkillIndex;
	private int m_NewServerCardID;
	private int m_NewSkillID;
	private int m_NewSkillIndex;
	private int m_SuccessPercent;
	private int m_ProtectFlag;
	private int m_PayGold;
	
	//---//

	// UI GameObject
	public UILabel m_NowSkillNameUILabel;
	public UILabel m_NewSkillNameUILabel;
	public UILabel m_LVNameUILabel;
	public UILabel m_SuccessUILabel;

	// MONO FUNCTION
	private void Start()
	{
	}
	
	private void Update()
	{
		// Runs every frame: it advances the end-effect countdown, then checks the back key, which
		// behaves like pressing No.
		EndFXReciprocalUpdate();
		_HandleVirtualBackKey();
	}
	
	/// <summary>
	/// Plays the glow effect and skill sound on the first child of the lobby's skill-learning
	/// target, raises the fade overlay, and arms the countdown that EndFXReciprocalUpdate finishes.
	/// </summary>
	private void PlayEndFX()
	{
		TeamItemTemplate _Select = m_BraveLobbyUI.m_BraveLobbySkillLearningUI.m_Target.transform.GetChild(0).GetComponent<TeamItemTemplate>();
		
		if(_Select == null)
			UnityEngine.Debug.LogError("_Select == null");
		if(_Select.m_FX == null)
			UnityEngine.Debug.LogError("_Select.m_FX == null");
		QuamezoHelper.PlayFX(_Select.m_FX, "CardSkillGlowPopUp");
		SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_CARD_SKILL);
	
		Main.GetInstance().m_FadeUI.SetActive(true);
		
		m_FXEndReciprocal = true;
	}
	
	private void EndFXReciprocalUpdate()
	{
		if(m_FXEndReciprocal == true)
		{
			m_FXEndTimer += Time.deltaTime;
			// The test is strictly greater than. At 60 frames a second, deltaTime is about 0.0167,
			// so the timer passes 3 after roughly 181 frames. It is then reset to 0 so the next
			// transfer starts a fresh count.
			if(m_FXEndTimer > SkillLearningMsgUI.m_FXEndTime)
			{
				m_FXEndReciprocal = false;
				m_FXEndTimer = 0;
		
				Main.GetInstance().m_FadeUI.SetActive(false);
				
				// Returns the lobby to its base mode only after the effect has had its full time
				// on screen.
				m_BraveLobbyUI.OnShowBraveLobbyUI(BraveLobbyUI.EBraveLobbyModeStage.EM_BASE, false);
			}
		}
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

		
		// Only the four labels are checked; a missing one makes this return false.
		if(	(!m_NowSkillNameUILabel)	||
			(!m_NewSkillNameUILabel)	||
			(!m_LVNameUILabel)	||
			(!m_SuccessUILabel))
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
		
		// The lobby reference is set only by OnShowSkillLearningMsgUI, so this fails until the
		// popup has been shown once.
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
	/// Entry point from the lobby: stores the transfer details, then shows and fills the popup. If
	/// the check fails, the popup is not shown, but the fields still hold the new values.
	/// </summary>
	public void OnShowSkillLearningMsgUI(int NowServerCardID, int NowSkillID, int NowSkillIndex, int NewServerCardID, int NewSkillName, int NewSkillID, int SuccessPercent, int ProtectFlag, int PayGold)
	{
		//***
		string _Log = LOG_SCOPE + "OnShowSkillLearningMsgUI:";
		if(m_IsShowLog)
			UnityEngine.Debug.Log(_Log);
		//***
		
		m_BraveLobbyUI = LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI;
		
		m_NowServerCardID = NowServerCardID;
		m_NowSkillID = NowSkillID;
		m_NowSkillIndex = NowSkillIndex;
		
		m_NewServerCardID = NewServerCardID;
		m_NewSkillID = NewSkillName;
		m_NewSkillIndex = NewSkillID;

		m_SuccessPercent = SuccessPercent;
		m_ProtectFlag = ProtectFlag;
		m_PayGold = PayGold;
		
		if(IsCheckSuccess(true) == false)
			return;
		
		ShowHideUI(true);

		ReflashUI();
	}
		
	public void OnHideSkillLearningMsgUI()
	{
		//***
		string _Log = LOG_SCOPE + "OnHideSkillLearningMsgUI:";
		if(m_IsShowLog)
			UnityEngine.Debug.Log(_Log);
		//***
		
		ShowHideUI(false);
	}
		
	/// <summary>
	/// Sends the transfer and hides the popup at once. The result arrives later through the named
	/// callbacks on this object, not here.
	/// </summary>
	public void OnClickYesUIButton()
	{
		//***
		string _Log = LOG_SCOPE + "OnClickYesUIButton:";
		if(m_IsShowLog)
			UnityEngine.Debug.Log(_Log);
		//***
		
		if(IsCheckSuccess(true) == false)
			return;
		
		OnCardSkillTransferAPI();
		
		OnHideSkillLearningMsgUI();
	}
		
	public void OnClickNoUIButton()
	{
		//***
		string _Log = LOG_SCOPE + "OnClickNoUIButton:";
		if(m_IsShowLog)
			UnityEngine.Debug.Log(_Log);
		//***
		
		if(IsCheckSuccess(true) == false)
			return;
		
		OnHideSkillLearningMsgUI();
	}

	/// <summary>
	/// When the helper reports that this UI accepts the virtual back button, the key acts as the No
	/// button, so the popup closes without sending anything.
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
	public void OnCardSkillTransferAPI()
	{
		//***
		string _Log = LOG_SCOPE + "OnCardSkillTransferAPI:";
		if(m_IsShowLog)
			UnityEngine.Debug.Log(_Log);
		//***
		
		// API
		CardSkillTransferWebClientRequest _Req = new CardSkillTransferWebClientRequest(m_NowServerCardID, m_NowSkillIndex + 1, m_NewServerCardID, m_NewSkillIndex + 1, m_ProtectFlag, m_PayGold);
			
		// WebClientRequest
		_Req.TargetGameObject = this.gameObject;
		_Req.SuccessCallback = SkillLearningMsgUI.CardSkillTransferAPISuccessFunctionName;
		_Req.FailCallback = SkillLearningMsgUI.CardSkillTransferAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest(_Req);
	}
		
	public void OnCardSkillTransferAPISuccess(WebClientRequest Req)
	{
		//***
		string _Log = LOG_SCOPE + "OnCardSkillTransferAPISuccess:";
		if(m_IsShowLog)
			UnityEngine.Debug.Log(_Log);
		//***
		
		CardSkillTransferWebClientRequest _Req = ((CardSkillTransferWebClientRequest)Req);
		
		// A result of 1 means the transfer was applied. Any other value is passed, together with
		// the request, to the shared error box.
		if(_Req.m_Result.Result == 1)
		{
			//***
			LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI.PlayResultFX(_Req.m_Result.TransferRes);
			
			PlayEndFX();
			//***
		}
		else
		{
			Main.GetInstance().ShowErrorMessageBox(Req, _Req.m_Result.Result);
		}
	}
	
	/// <summary>
	/// Connection-level failure: logs unconditionally and shows the link error box. Unlike the
	/// success path, it does not move the lobby back to base mode.
	/// </summary>
	public void OnCardSkillTransferAPIFail(WebClientRequest Req)
	{
		//***
		string _Log = LOG_SCOPE + "OnCardSkillTransferAPIFail";

		UnityEngine.Debug.LogError(_Log);
		//***
		
		Main.GetInstance().ShowLinkErrorMessageBox();
	}
	#endregion

	/// <summary>
	/// Fills the labels in order: current skill name, the current card's name and level, new skill
	/// name, then success percent. Any lookup that returns null logs and stops, leaving the
	/// remaining labels with their previous text.
	/// </summary>
	private void ReflashUI()
	{
		//***
		string _Log = LOG_SCOPE + "ReflashUI:";
		if(m_IsShowLog)
			UnityEngine.Debug.Log(_Log);
		//***
		
		CardSkillTemplate _SkillTable = TableManager.GetCardSkillTemplate((uint)m_NowSkillID);
		if(_SkillTable == null)
		{
			UnityEngine.Debug.LogError(_Log + "_SkillTable is null, id=" + m_NowSkillID);
			return;
		}
		
		m_NowSkillNameUILabel.text = _SkillTable.Name;
		
		//***
		CardsData _CardsData = GameClient.GetGameClient().FindCardsData(m_NowServerCardID);
		if(_CardsData == null)
		{
			UnityEngine.Debug.LogError(_Log + "_CardsData is null, id=" + m_NowServerCardID);
			return;
		}

		// The template ID comes from the client-side card data found by server card ID, not from
		// the server card ID itself.
		CardNPCTemplate _CardNPCTable = TableManager.GetCardNPCTemplate((uint)_CardsData.CardId);
		if(_CardNPCTable == null)
		{
			UnityEngine.Debug.LogError(_Log + "_CardNPCTemplate is null, id=" + _CardsData.CardId);
			return;
		}
		
		m_LVNameUILabel.text = QuamezoHelper.GetBraveNameAndLvString(_CardNPCTable.Name, (uint)_CardsData.CardLv);
		
		//***
		_SkillTable = TableManager.GetCardSkillTemplate((uint)m_NewSkillID);
		if(_SkillTable == null)
		{
			UnityEngine.Debug.LogError(_Log + "_SkillTable is null, id=" + m_NewSkillID);
			return;
		}
		
		m_NewSkillNameUILabel.text = _SkillTable.Name;
		
		m_SuccessUILabel.text = QuamezoHelper.GetPaString(m_SuccessPercent);
	}
}
