/*
 * Shows a card's detail popup and passes the card to its child panels: the team slot, three skill
 * slots, combat stats and weapon. OnShowCardInfoUI records the card and the brave lobby UI, runs
 * the checks, shows the popup and refreshes it. Closing by button, or by the virtual back key
 * polled every frame in Update, hides the popup and returns the brave lobby to its base mode.
 */
using UnityEngine;

public class CardInfoUI : QuamezoRootUI {

	public const string LOG_SCOPE = "CardInfoUI:";
	
	private static bool m_IsShowLog = false;
	
	/// <summary>
	/// Taken from LobbyStage on each show; the close path uses it to restore the lobby.
	/// </summary>
	private BraveLobbyUI m_BraveLobbyUI = null;
	private APIResult.CardsData m_CardsData = null;
	
	public TeamItemTemplate m_TeamItemTemplate = null;
	public SkillInfoItemTemplate m_SkillInfoItemTemplate01 = null;
	public SkillInfoItemTemplate m_SkillInfoItemTemplate02 = null;
	public SkillInfoItemTemplate m_SkillInfoItemTemplate03 = null;
	public CardFightInfoItemTemplate m_CardFightInfoItemTemplate = null;
	public CardWeaponItemTemplate m_CardWeaponItemTemplate = null;
	
	public int LoungeToggleGroup = 59;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
      	// Runs every frame, and QuamezoHelper.IsUIAcceptVirtualBackBtn decides whether this popup
      	// reacts.
      	_HandleVirtualBackKey();
	}
	
	public override void InitByAwake()
	{
		
	}
	
	public override bool CheckGameObject()
	{
		string LogStr = "CardInfoUI:CheckGameObject:";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		if (!m_SkillInfoItemTemplate01 || !m_SkillInfoItemTemplate02 || !m_SkillInfoItemTemplate03 || !m_TeamItemTemplate 
		    || !m_CardFightInfoItemTemplate || !m_CardWeaponItemTemplate)
		{
			Debug.LogError(LogStr + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		
		
		
		return true;
		
	}
	
	public override bool CheckData()
	{
		string LogStr = "CardInfoUI:CheckData:";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		// Both references are assigned in OnShowCardInfoUI just before its check, so a failure
		// here means the lobby UI or the card was null.
		if (m_BraveLobbyUI == null || m_CardsData == null)
		{
			Debug.LogError(LogStr + "Data == null");
			return false;
		}
		
		return true;
	}
	
	public override void DefaultUI()
	{
		string LogStr = "CardInfoUI:DefaultUI:";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		if (!CheckGameObject())
		{
			return;
		}
		
	}
	
	public override void DefaultParameter()
	{
		
	}
	
	/**  @顯示Card資訊的UI **/
	public void OnShowCardInfoUI(APIResult.CardsData F_CardsData) {
		
		string LogStr = "CardInfoUI:OnShowCardInfoUI, ";
		if (m_IsShowLog) { Debug.Log(LogStr); }

		m_BraveLobbyUI = LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI;
		m_CardsData = F_CardsData;
		
		if (!IsCheckSuccess())
		{
			return;
		}
		
		ShowHideUI(true);
		ReflashUI();
	}

	/**  @關閉Card資訊的UI **/
	public void OnHideCardInfoUI() {
		
		string LogStr = "CardInfoUI:OnHideCardInfoUI, ";
		if (m_IsShowLog) Debug.Log(LogStr);
		
		if (!IsCheckSuccess())
		{
			return;
		}
		
		ShowHideUI(false);
	}
	
	public void OnClickCloseWindowUIButton()
	{
		string LogStr = "CardInfoUI:OnClickCloseWindowUIButton, ";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		if (!IsCheckSuccess()) 
		{
			return;
		}
		
		OnHideCardInfoUI();
		m_BraveLobbyUI.OnShowBraveLobbyUI(BraveLobbyUI.EBraveLobbyModeStage.EM_BASE, false);
	}
	
	private void _HandleVirtualBackKey()
	{
		string LogStr = "CardInfoUI:_HandleVirtualBackKey:";
		// Returns unless the helper accepts a back press for this UI; an accepted press follows
		// the same path as the close button.
		if(!QuamezoHelper.IsUIAcceptVirtualBackBtn(this))return;
		if (m_IsShowLog) { Debug.Log(LogStr + "press"); }
		OnClickCloseWindowUIButton();
	}

	private void ReflashUI() {
		string LogStr = "CardInfoUI:ReflashUI:";
		if (m_IsShowLog) { Debug.Log(LogStr); }

		// The skill slots receive indices 0, 1 and 2. The team slot is shown in card-info mode
		// with the lounge team type and index 0.
		m_TeamItemTemplate.OnShowTeamItemTemplateUI(TeamItemTemplate.EType.ET_CRAD_INFO, m_CardsData, BraveLobbyUI.ETeamType.ET_LOUNGE, 0);
		m_SkillInfoItemTemplate01.OnShowSkillInfoItemTemplateUI(m_CardsData, 0);
		m_SkillInfoItemTemplate02.OnShowSkillInfoItemTemplateUI(m_CardsData, 1);
		m_SkillInfoItemTemplate03.OnShowSkillInfoItemTemplateUI(m_CardsData, 2);
		m_CardFightInfoItemTemplate.OnShowCardFightInfoItemTemplateUI(m_CardsData);
		m_CardWeaponItemTemplate.OnShowCardWeaponItemTemplateUI(m_CardsData);
		
	}


}
