/*
 * Shows a two-tab panel of shop items whose rows are typed guild permit or time hourglass,
 * together with how many of the selected tab's item the player holds. Each show clears both grids
 * and clones the MarketOtherItemTemplate prefab once for each matching ShopTemplate row. It then
 * repositions both grids and replays the last selected tab, so the info icon and count are
 * refreshed. Tab toggles call OnValueChangeTab, which remembers the active toggle, and the arrow
 * buttons scroll the view that belongs to whichever toggle is on. Update polls the virtual back
 * button and closes the panel through the same path as the close button.
 */
using UnityEngine;
using EntityLibrary;

public class MarketOtherUI : QuamezoRootUI
{
	public const string LOG_SCOPE = "MarketOtherUI:";

	/// <summary>
	/// Last toggle seen turning on. It stays null until the first tab change, and in that case
	/// OnShowMarketOtherUI skips the info refresh.
	/// </summary>
	private UIToggle m_UIToggle;

	public MarketOtherItemTemplate m_MarketOtherItemTemplate;
	public UISprite m_InfoIconUISprite;
	public UILabel m_InfoCountUILabel;
	public UIGrid m_GuildPermitUIGrid;
	public UIGrid m_TimeHourglassUIGrid;
	public UIToggle m_GuildPermitUIToggle;
	public UIToggle m_TimeHourglassUIToggle;

	/// <summary>
	/// Looked up in Start on each grid's parent transform, so each grid must sit directly under its
	/// UIScrollView.
	/// </summary>
	private UIScrollView m_GuildPermitUIScrollView;
	private UIScrollView m_TimeHourglassUIScrollView;

	private Vector3 m_IconScale = new Vector3(0.7f,0.7f,0.7f);
	//*********************************************************
	private static bool m_IsShowLog = false;
	//********************************************************
	void Start()
	{
		m_GuildPermitUIScrollView = m_GuildPermitUIGrid.transform.parent.GetComponent<UIScrollView>();
		m_TimeHourglassUIScrollView = m_TimeHourglassUIGrid.transform.parent.GetComponent<UIScrollView>();
	}
	//*****************************************************
	void Update()
	{
		_HandleVirtualBackKey();
	}
	//*****************************************************
	public override void InitByAwake ()
	{
		
	}
	//*****************************************************
	public override bool CheckGameObject ()
	{
		string LOG_MSG = LOG_SCOPE;
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		if(m_MarketOtherItemTemplate == null || m_GuildPermitUIGrid == null || m_TimeHourglassUIGrid == null
			|| m_InfoIconUISprite == null || m_InfoCountUILabel == null )
		{
			Debug.LogError(LOG_MSG + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		
		return true;
	}
	//*****************************************************
	public override bool CheckData ()
	{
		string LOG_MSG = LOG_SCOPE;
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		return true;
	}
	//*****************************************************
	public override void DefaultUI ()
	{
		string LOG_MSG = LOG_SCOPE;
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		if(!CheckGameObject())
			return;
		
		// Removes any item clones left from an earlier show.
		UIHelper.DestoryChilds(m_GuildPermitUIGrid.gameObject);
		UIHelper.DestoryChilds(m_TimeHourglassUIGrid.gameObject);
		
	}
	//*****************************************************
	public override void DefaultParameter()
	{
		
	}
	//*****************************************************
	public void OnShowMarketOtherUI()
	{
		string LOG_MSG = LOG_SCOPE + "OnShowMarketOtherUI, ";
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		if(!IsCheckSuccess())
			return;
		ShowHideUI (true);

		ReflashUI ();

		// Replays the remembered tab so that a reopen, including the one MarketUI triggers after a
		// successful purchase, shows the updated held amount.
		if (m_UIToggle != null) {
			OnValueChangeTab(m_UIToggle);
		}
	}
	//*****************************************************
	public void OnHideMarketOtherUI()
	{
		string LOG_MSG = LOG_SCOPE + "OnHideMarketOtherUI, ";
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		ShowHideUI (false);
	}
	//*****************************************************
	public void OnClickCloseWindowUIButton()
	{
		string LOG_MSG = LOG_SCOPE + "OnClickCloseWindowUIButton, ";
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		if(!IsCheckSuccess())
			return;

		OnHideMarketOtherUI ();
	}
	//****************************************************
	public void OnValueChangeTab(UIToggle F_UIToggle)
	{
		string LOG_MSG = LOG_SCOPE + "OnValueChangeTab, ";
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		if(!IsCheckSuccess())
			return;
		
		// Only a toggle whose value is true is handled; a call for a toggle turning off changes
		// nothing.
		if(F_UIToggle.value)
		{
			m_UIToggle = F_UIToggle;
			uint ItemID = 0;
			// The tab is told apart by a substring of its GameObject name. A toggle whose name
			// contains neither word logs an error and leaves the info widgets as they were.
			if(F_UIToggle.name.Contains("GuildPermit"))
			{
				ItemID = (uint)QuamezoHelper.ESpecialID.ESID_GUILD_PERMIT;
			}else if(F_UIToggle.name.Contains("TimeHourglass"))
			{
				ItemID = (uint)QuamezoHelper.ESpecialID.ESID_TIME_HOURGLASS;
			}else
			{
				Debug.LogError("out of range");
				return;
			}
			
			// Looks up the player's held record for that item; its Id and Num fill the info icon
			// and count.
			APIResult.GeneralItemStr temp = GameClient.GetGameClient().FindGeneralItemStrByList(ItemID);
			
			UIHelper.ChangePicAndMakePixelPerfect(m_InfoIconUISprite,
			                                      TableManager.GetItemTemplate((uint)temp.Id).Pic);
			m_InfoIconUISprite.transform.localScale = m_IconScale;
			
			m_InfoCountUILabel.text = QuamezoHelper.GetCountString((uint)temp.Num);
		}
	}
	//***************************************************
	public void OnClickRightArrowUIButton()
	{
		if(!IsCheckSuccess())
			return;	

		// The sign of speed sets the direction, so the right arrow passes +2 and the left arrow
		// passes -2 to the same helper.
		float speed = 2;
		UIHelper.UIScrollViewScroll (GetActiveingUIScrollView (), speed);
	}
	//***************************************************
	public void OnClickLeftArrowUIButton()
	{
		if(!IsCheckSuccess())
			return;	

		float speed = -2;
		UIHelper.UIScrollViewScroll (GetActiveingUIScrollView (), speed);
	}
	//*******************************************
	void _HandleVirtualBackKey()
	{
		string LOG_MSG = LOG_SCOPE + "_HandleVirtualBackKey:";
		// Runs every frame from Update, but acts only when the helper accepts the back button for
		// this panel.
		if(!QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
			return;

		if(m_IsShowLog)
			Debug.Log(LOG_MSG + "press");
		OnClickCloseWindowUIButton();
	}
	//*********************************************
	private void ReflashUI()
	{
		string LOG_MSG = LOG_SCOPE;
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		ReflashGridUI ();
	}
	//*********************************************
	private void ReflashGridUI()
	{
		string LOG_MSG = LOG_SCOPE + "ReflashGridUI, ";
		if(m_IsShowLog)
			Debug.Log(LOG_MSG);
		
		// Both grids are emptied before the rebuild, so calling this again never duplicates
		// entries.
		UIHelper.DestoryChilds (m_GuildPermitUIGrid.gameObject);
		UIHelper.DestoryChilds (m_TimeHourglassUIGrid.gameObject);

		// Scans every row of the shop table; the switch routes each row to a grid by its
		// EGoldShopType, and rows of any other type hit the continue and are not shown.
		foreach (var pair in TableManager.GetShopTemplateTable().m_Container)
		{
			ShopTemplate TableTemp = pair.Value;

			UIGrid F_UIGrid;
			switch ((EGoldShopType)TableTemp.Type) {
			case EGoldShopType.EGST_GUILD_PERMIT:
				F_UIGrid = m_GuildPermitUIGrid;
				break;
			case EGoldShopType.EGST_TIME_HOURGLASS:
				F_UIGrid = m_TimeHourglassUIGrid;
				break;
			default:
				continue;
			}

			AddItemUI(F_UIGrid, TableTemp);
		}

		// Run once after all clones are added, so the layout is computed over the full set.
		UIHelper.UIGridRePosition (m_GuildPermitUIGrid);
		UIHelper.UIGridRePosition (m_TimeHourglassUIGrid);
	}
	//********************************************************
	private void AddItemUI(UIGrid F_UIGrid, ShopTemplate Data)
	{
		// Clones the template object under the grid. Only the clone receives row data; the
		// template itself is never filled.
		GameObject NewUIObj = NGUITools.AddChild(F_UIGrid.gameObject, 
		                                      m_MarketOtherItemTemplate.gameObject);
		// The name is the Sort value zero-padded to three digits, for example Sort 7 becomes 007,
		// so name order matches Sort order for values up to 999.
		NewUIObj.name = "" + Data.Sort.ToString("D3"); 
		MarketOtherItemTemplate NewUI = NewUIObj.GetComponent<MarketOtherItemTemplate>();
		NewUI.OnShowMarketOtherItemTemplateUI(Data);
	}
	//****************************************
	private UIScrollView GetActiveingUIScrollView()
	{
		UIScrollView _UIScrollView = null;
		// Guild permit wins if both toggles report on. If neither is on, an error is logged and
		// null is returned.
		if (m_GuildPermitUIToggle.value) {
			_UIScrollView = m_GuildPermitUIScrollView;
		} else if (m_TimeHourglassUIToggle.value) {
			_UIScrollView = m_TimeHourglassUIScrollView;
		}

		if (_UIScrollView == null) {
			Debug.LogError("_UIScrollView = null;");
		}

		return _UIScrollView;
	}

	//=============================================================
}
