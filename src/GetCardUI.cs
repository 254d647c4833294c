using UnityEngine;

/// <summary>
/// Shows one card a draw gave. Closing it asks the recruit screen for the next card of the same
/// draw, so the cards of one draw are shown one after another.
/// </summary>
public class GetCardUI : QuamezoRootUI {

	public const string LOG_SCOPE = "GetCardUI:";
	
	private static bool m_IsShowLog = false;
	
	private BraveRecruitUI m_BraveRecruitUI = null;
	private APIResult.CardsData m_CardsData = null;
	/// <summary>
	/// The draw template the card came from; it is handed back to BraveRecruitUI.OnGetCardEnd.
	/// </summary>
	private uint m_DrawCardID = 0;
	
	public TeamItemTemplate m_TeamItemTemplate = null;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
      	_HandleVirtualBackKey();
	}
	
	public override void InitByAwake()
	{
		
	}
	
	public override bool CheckGameObject()
	{
		string LogStr = "GetCardUI:CheckGameObject:";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		if (!m_TeamItemTemplate)
		{
			Debug.LogError(LogStr + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		
		return true;
	}
	
	public override bool CheckData()
	{
		string LogStr = "GetCardUI:CheckData:";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		if (m_BraveRecruitUI == null || m_CardsData == null)
		{
			Debug.LogError(LogStr + "Data == null");
			return false;
		}
		
		return true;
	}
	
	public override void DefaultUI()
	{
		string LogStr = "GetCardUI:DefaultUI:";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		if (!CheckGameObject())
		{
			return;
		}
		
	}
	
	public override void DefaultParameter()
	{
		
	}
	
	/**  @顯示獲得的卡片 **/
	public void OnShowGetCardUI(APIResult.CardsData F_CardsData, uint DrawCardID) {
		
		string LogStr = "GetCardUI:OnShowGetCardUI, ";
		if (m_IsShowLog) { Debug.Log(LogStr + "DrawCardID:" + DrawCardID); }

		m_BraveRecruitUI = LobbyStage.GetInstance().m_LobbyUI.m_BraveRecruitUI;
		m_CardsData = F_CardsData;
		m_DrawCardID = DrawCardID;
		
		if (!IsCheckSuccess())
		{
			return;
		}
		
		ShowHideUI(true);
		ReflashUI();
	}

	/**  @關閉獲得卡片的UI **/
	public void OnHideGetCardUI() {
		
		string LogStr = "GetCardUI:OnHideGetCardUI, ";
		if (m_IsShowLog) Debug.Log(LogStr);
		
		if (!IsCheckSuccess())
		{
			return;
		}
		
		ShowHideUI(false);
	}
	
	public void OnClickCloseWindowUIButton()
	{
		string LogStr = "GetCardUI:OnClickCloseWindowUIButton, ";
		if (m_IsShowLog) { Debug.Log(LogStr); }
		
		// No card shown means the draw already moved on; the tutorial also closes this screen, and
		// a second close must not advance the draw again.
		if (m_CardsData == null)
		{
			return;
		}

		if (!IsCheckSuccess()) 
		{
			return;
		}
		
		OnHideGetCardUI();
		// Cleared before the recruit screen is told, because OnGetCardEnd may show the next card
		// here at once.
		m_CardsData = null;
		m_BraveRecruitUI.OnGetCardEnd(m_DrawCardID);
	}
	
	private void _HandleVirtualBackKey()
	{
		string LogStr = "GetCardUI:_HandleVirtualBackKey:";
		if(!QuamezoHelper.IsUIAcceptVirtualBackBtn(this))return;
		if (m_IsShowLog) { Debug.Log(LogStr + "press"); }
		OnClickCloseWindowUIButton();
	}

	private void ReflashUI() {
		string LogStr = "GetCardUI:ReflashUI:";
		if (m_IsShowLog) { Debug.Log(LogStr); }

		// The card is drawn the way the card info screen draws it.
		m_TeamItemTemplate.OnShowTeamItemTemplateUI(TeamItemTemplate.EType.ET_CRAD_INFO, m_CardsData, BraveLobbyUI.ETeamType.ET_LOUNGE, 0);
	}


}
