using UnityEngine;

/// <summary>
/// Root screen of the lobby stage. It holds the two pages behind its tabs, the brave cards
/// (BraveLobbyUI) and the recruitment (BraveRecruitUI), and shows the page whose tab is on.
/// </summary>
public class LobbyUI : QuamezoRootUI {

	public const string LOG_SCOPE = "LobbyUI:";
	
	private static bool m_IsShowLog = false;

	/// <summary>
	/// Which page is showing, so a tab notification that changes nothing does not rebuild the
	/// page.
	/// </summary>
	private bool m_IsShowRecruit = false;

	/// <summary>
	/// The two tabs form one radio group, so turning one on turns the other off. The number only
	/// has to differ from the card page's groups (58 and 59).
	/// </summary>
	public int TabToggleGroup = 57;
	public UIToggle m_TabLobby = null;
	public UIToggle m_TabRecruit = null;

	public BraveLobbyUI m_BraveLobbyUI = null;
	public BraveRecruitUI m_BraveRecruitUI = null;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
      	_HandleVirtualBackKey();
	}
	
	public override void InitByAwake()
	{
		m_IsEnableBackgroundUI = true;

		if (m_TabLobby && m_TabRecruit)
		{
			m_TabLobby.group = TabToggleGroup;
			m_TabRecruit.group = TabToggleGroup;
			// Before the toggles' Start this only sets the tab that starts on.
			m_TabLobby.value = true;
			// Both tabs report to OnChangeTab, so a tab set from code (the tutorial sets
			// m_TabRecruit) changes the page the same way a touch does.
			UIHelper.AddEventDelegate(m_TabLobby.onChange, OnChangeTab);
			UIHelper.AddEventDelegate(m_TabRecruit.onChange, OnChangeTab);
		}
	}
	
	public override bool CheckGameObject()
	{
		string LogStr = "LobbyUI:CheckGameObject:";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		if (!m_TabLobby || !m_TabRecruit || !m_BraveLobbyUI || !m_BraveRecruitUI)
		{
			Debug.LogError(LogStr + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		
		return true;
	}
	
	public override bool CheckData()
	{
		string LogStr = "LobbyUI:CheckData:";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		return true;
	}
	
	public override void DefaultUI()
	{
		string LogStr = "LobbyUI:DefaultUI:";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		if (!CheckGameObject())
		{
			return;
		}
		
	}
	
	public override void DefaultParameter()
	{
		
	}
	
	/**  @顯示大廳 **/
	public void OnShowLobbyUI() {
		
		string LogStr = "LobbyUI:OnShowLobbyUI, ";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		if (!IsCheckSuccess())
		{
			return;
		}
		
		ShowHideUI(true);
		ReflashUI();
	}

	/**  @關閉大廳 **/
	public void OnHideLobbyUI() {
		
		string LogStr = "LobbyUI:OnHideLobbyUI, ";
		if (m_IsShowLog) Debug.Log(LogStr);
		
		if (!IsCheckSuccess())
		{
			return;
		}
		
		ShowHideUI(false);
	}
	
	/// <summary>
	/// Runs for the tab turning off as well as the one turning on; the page follows the
	/// recruit tab and is only switched when that changes.
	/// </summary>
	public void OnChangeTab()
	{
		string LogStr = "LobbyUI:OnChangeTab, ";
		if (m_IsShowLog) { Debug.Log(LogStr + "Recruit:" + m_TabRecruit.value); }
		
		if (!IsCheckSuccess()) 
		{
			return;
		}

		// Before the lobby is shown the tabs only settle; OnShowLobbyUI then shows the page.
		if (!IsShowUI())
		{
			return;
		}

		if (m_TabRecruit.value == m_IsShowRecruit)
		{
			return;
		}

		ShowTabUI(false);
	}
	
	public void OnClickCloseWindowUIButton()
	{
		string LogStr = "LobbyUI:OnClickCloseWindowUIButton, ";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		if (!IsCheckSuccess()) 
		{
			return;
		}
		
		OnHideLobbyUI();
		
		Main.GetInstance().ChangeStage(TownStage.GetInstance());
	}
	
	private void _HandleVirtualBackKey()
	{
		string LogStr = "LobbyUI:_HandleVirtualBackKey:";
		if(!QuamezoHelper.IsUIAcceptVirtualBackBtn(this))return;
		if (m_IsShowLog) { Debug.Log(LogStr + "press"); }
		OnClickCloseWindowUIButton();
	}

	private void ReflashUI() {
		string LogStr = "LobbyUI:ReflashUI:";
		if (m_IsShowLog) { Debug.Log(LogStr); }

		ShowTabUI(true);
	}

	/// <summary>
	/// First is set when the lobby opens: the card page is then built anew from the client's
	/// cards, since nothing else builds it when the cards info was already fetched in town.
	/// Later tab changes only refresh it.
	/// </summary>
	private void ShowTabUI(bool First) {
		string LogStr = "LobbyUI:ShowTabUI:";
		
		m_IsShowRecruit = m_TabRecruit.value;
		if (m_IsShowLog) { Debug.Log(LogStr + "Recruit:" + m_IsShowRecruit + ", First:" + First); }

		if (m_IsShowRecruit)
		{
			m_BraveLobbyUI.OnHideBraveLobbyUI();
			m_BraveRecruitUI.OnShowBraveRecruitUI();
		}
		else
		{
			m_BraveRecruitUI.OnHideBraveRecruitUI();
			// Opened again from the weapon collection while a card is being equipped: its equipment view.
			BraveLobbyUI.EBraveLobbyModeStage Mode = BraveLobbyUI.EBraveLobbyModeStage.EM_BASE;
			if (First && LobbyStage.GetInstance().m_EquipmentServerCardID != 0)
				Mode = BraveLobbyUI.EBraveLobbyModeStage.EM_EQUIPMENT;
			m_BraveLobbyUI.OnShowBraveLobbyUI(Mode, First);
		}
	}
}
