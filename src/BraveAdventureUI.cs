/*
 * Shows the adventure window with two tabs: the player's own adventures and companions'
 * adventures. Each tab is a grid of item templates, padded with background slots up to three.
 * OnAdvBookGetAPI requests the data, and its success handler opens the window, which copies
 * GameClient's MyBraveMap and FriBraveMap into local maps before drawing. When the static
 * m_bShowBraveByTrain flag is set, three fixed own entries are used instead. The add buttons open
 * a yes/no box whose Yes leads into OnAdvBookNumAddWebAPI, and a successful reply redraws the
 * window. Update recomputes arrow visibility every frame and sends the back key to the close
 * handler, which returns to the town stage.
 */
using System.Collections.Generic;
using UnityEngine;
using EntityLibrary;

public class BraveAdventureUI : QuamezoRootUI
{
	/// <summary>
	/// Prefix for every log line written by this class, followed by the method name.
	/// </summary>
	public const string LOG_SCOPE = "BraveAdventureUI:";

	public BraveAdventureItemTemplate m_BraveAdventureItemTemplate;
	public GameObject m_BraveAdventureItemTemplateBG;
	public UILabel m_MyBraveUILabel;
	public UILabel m_BraveCompanoinUILabel;
	public UILabel m_HourglassUILabel;
	public UILabel m_GuildPermitTimeUILabel;
	public GameObject m_LeftArrow;
	public GameObject m_Rightrrow;
	public UIGrid m_MyBraveUIGrid;
	public UIGrid m_BraveCompanoinUIGrid;
	public UIToggle m_MyBraveUIToggle;
	public UIToggle m_BraveCompanoinUIToggle;

	private UIScrollView m_MyBraveUIScrollView;
	private UIScrollView m_BraveCompanoinUIScrollView;
	/// <summary>
	/// Local copies of the adventure lists, keyed by entry index. The grids and count labels read
	/// only these, not GameClient's maps, so they change only when _CopyAPIData or
	/// OnShowBraveByTrain refills them.
	/// </summary>
	private Dictionary<int, APIResult.MyBraveAdv> m_MyBraveMap = new Dictionary<int, APIResult.MyBraveAdv>();
	private Dictionary<int, APIResult.FriBraveAdv> m_FriBraveMap = new Dictionary<int, APIResult.FriBraveAdv>();
	/// <summary>
	/// Static and false, so the Debug.Log calls guarded by it stay silent; the LogError calls are
	/// not guarded.
	/// </summary>
	private static bool m_IsShowLog = false;
	
	void Start()
	{
		// The scroll views are found on the grids' parents, so each grid must sit directly under
		// its scroll view object. The arrow buttons use these cached values.
		m_MyBraveUIScrollView = m_MyBraveUIGrid.transform.parent.GetComponent<UIScrollView>();
		m_BraveCompanoinUIScrollView = m_BraveCompanoinUIGrid.transform.parent.GetComponent<UIScrollView>();
	}

	void Update()
	{
		// Runs every frame so the arrows follow tab switches and grid changes; for example, with
		// the own tab on and four entries, the grid has four children and the arrows show.
		ReflashPageBtn();
		_HandleVirtualBackKey();
	}

	public override void InitByAwake()
	{
		// Sets the inherited flag that enables the background UI for this window.
		m_IsEnableBackgroundUI = true;
	}

	public override bool CheckGameObject()
	{
		string log = LOG_SCOPE + "CheckGameObject:";
		if (null == m_BraveAdventureItemTemplate
			|| null == m_MyBraveUILabel
			|| null == m_BraveCompanoinUILabel
			|| null == m_GuildPermitTimeUILabel
			|| null == m_HourglassUILabel
			|| null == m_MyBraveUIGrid
			|| null == m_BraveCompanoinUIGrid)
		{
			// Any one missing reference fails the check with a single error line.
			Debug.LogError(log + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		return true;
	}

	public override bool CheckData()
	{
		string log = LOG_SCOPE + "CheckData:";
		if (null == m_MyBraveMap || null == m_FriBraveMap)
		{
			Debug.LogError(log + "Data == null");
			return false;
		}
		return true;
	}

	public override void DefaultUI()
	{
		if (false == CheckGameObject())
		{
			return;
		}
		// Clears both grids but leaves the local maps as they are, so the next ReflashUI rebuilds
		// from whatever they hold.
		UIHelper.DestoryChilds(m_MyBraveUIGrid.gameObject);
		UIHelper.DestoryChilds(m_BraveCompanoinUIGrid.gameObject);
	}

	public override void DefaultParameter()
	{

	}

	public void OnShowBraveAdventureUI()
	{
		string log = LOG_SCOPE + "OnShowBraveAdventureUI:";

		if(m_IsShowLog)
			Debug.Log(log);

		// The flag path returns true even when its own check fails, so in that mode the normal
		// copy-and-show path never runs.
		if (true == OnShowBraveByTrain())
		{
			return;
		}
		// The copy must come first: CheckData and ReflashUI work on the local maps, and drawing
		// before the copy would show their previous contents.
		_CopyAPIData();
		if( false == IsCheckSuccess(true) )
		{
			return;
		}
		ShowHideUI(true);
		ReflashUI();
	}

	/// <summary>
	/// Static, so the mode applies to every instance. It picks the fixed-entry path on open and
	/// makes the close handler call CalcBraveAdventureCount.
	/// </summary>
	public static bool m_bShowBraveByTrain{get;set;}

	public bool OnShowBraveByTrain()
	{
		if (!m_bShowBraveByTrain)
		{
			return false;
		}
		// Replaces the own list with three fixed entries with Idx 1, 2 and 3. Idx is also the key,
		// so a repeated Idx would make Add throw.
		m_MyBraveMap.Clear();
		APIResult.MyBraveAdv mybrave = new APIResult.MyBraveAdv();
		mybrave.Idx = 1;
		mybrave.NpcId = 1;
		mybrave.NpcNeed = "5,0,0,0,0,0,0,0,";
		mybrave.ForgeAttr = "5,0,0,0,0,0,0,0,";
		mybrave.Node = "7,3,0,0,0,0,0,0";
		mybrave.Morale = 0;
		mybrave.StartTime = "1138614504";
		m_MyBraveMap.Add(mybrave.Idx , mybrave);

		mybrave = new APIResult.MyBraveAdv();
		mybrave.Idx = 2;
		mybrave.NpcId = 2;
		mybrave.NpcNeed = "5,0,0,0,0,0,0,0,";
		mybrave.ForgeAttr = "5,0,0,0,0,0,0,0,";
		mybrave.Node = "1,0,0,0,0,0,0,0";
		mybrave.Morale = 800;
		// Unlike the other two fixed start times, this one is computed from the current time with
		// an offset of -60.
		mybrave.StartTime = QuamezoHelper.GetNowTimeString(-60);
		m_MyBraveMap.Add(mybrave.Idx , mybrave);

		mybrave = new APIResult.MyBraveAdv();
		mybrave.Idx = 3;
		mybrave.NpcId = 3;
		mybrave.NpcNeed = "5,0,0,0,0,0,0,0,";
		mybrave.ForgeAttr = "5,0,0,0,0,0,0,0,";
		mybrave.Node = "1,1,0,0,0,0,0,0";
		mybrave.Morale = 1101;
		mybrave.StartTime = "1138614504";
		m_MyBraveMap.Add(mybrave.Idx , mybrave);

		// This copies the client's dictionary, so a later _CopyAPIData clears and refills only
		// the local map.
		m_FriBraveMap = new Dictionary<int, APIResult.FriBraveAdv>(GameClient.GetGameClient().FriBraveMap);

		// Returns true on a failed check too, so the caller stops either way.
		if (!IsCheckSuccess(true))
		{
			return true;
		}
		ShowHideUI(true);
		ReflashUI();

		return true;
	}

	public void OnHideBraveAdventureUI()
	{
		string log = LOG_SCOPE + "OnHideBraveAdventureUI, ";

		if(m_IsShowLog)
			Debug.Log(log);

		ShowHideUI(false);
	}

	public void OnClickAdvertureMapUIButton()
	{
		string log = LOG_SCOPE + "OnClickAdvertureMapUIButton, ";

		if(m_IsShowLog)
			Debug.Log(log);

		if( false == IsCheckSuccess(true) )
		{
			return;
		}
	}

	public void OnClickCloseWindowUIButton()
	{
		string log = LOG_SCOPE + "OnClickCloseWindowUIButton, ";

		if(m_IsShowLog)
			Debug.Log(log);

		if( false == IsCheckSuccess(true) )
		{
			return;
		}

		// In the fixed-entry mode, the client recomputes its adventure count before the window
		// closes.
		if (m_bShowBraveByTrain)
		{
			GameClient.GetGameClient().CalcBraveAdventureCount();
		}

		OnHideBraveAdventureUI();
		// Once the check passes, closing hides the window and switches to the town stage; the
		// virtual back key also goes through here.
		Main.GetInstance().ChangeStage(TownStage.GetInstance());
	}

	public void OnClickAddMyBraveUIButton()
	{
		string log = LOG_SCOPE + "OnClickAddMyBraveUIButton, ";

		if(m_IsShowLog)
			Debug.Log(log);

		if (false == IsCheckSuccess(true))
		{
			return;
		}

		// Looks up the table row one above the current MyBrave value; for example, MyBrave 3 reads
		// row 4. That row's RequestNum is both the cost shown in the box and the item amount
		// checked later.
		AdvBookNumAddTemplate add = TableManager.GetAdvBookNumAddTemplate((uint)(GameClient.GetGameClient().PlayerInfoData.MyBrave + 1));
		// Type 1 marks the own list; OnAdvBookNumAddWebAPI branches on this value, and the
		// companion button uses 2.
		AdvBookNumAddWebClientRequest webClientRequest = new AdvBookNumAddWebClientRequest(1 , (int)add.RequestNum);
		MessageBoxYesNoUIRequest messageBoxYesNoUIRequest = new MessageBoxYesNoUIRequest();
		// The yes/no box gets this object, the method name and the prepared request, so pressing
		// Yes leads into OnAdvBookNumAddWebAPI with that request.
		messageBoxYesNoUIRequest.YesCallBackGameObject = gameObject;
		messageBoxYesNoUIRequest.YesCallbackFunctionName = AdvBookNumAddWebAPIFunctionName;
		messageBoxYesNoUIRequest.YesMsg = webClientRequest;
		messageBoxYesNoUIRequest.Content = StringTranslator.GetText("NPC_ADVENTURE_MYBRAVELIMITED" , add.RequestNum.ToString());
		Main.GetInstance().m_MessageBoxYesNoUI.OnShowMessageBoxYesNoUI(messageBoxYesNoUIRequest);

		// Applies the same more-than-three rule that ReflashPageBtn applies every frame.
		if (m_MyBraveUIGrid.GetChildList().size > 3)
		{
			m_LeftArrow.SetActive(true);
			m_Rightrrow.SetActive(true);
		}
		else
		{
			m_LeftArrow.SetActive(false);
			m_Rightrrow.SetActive(false);
		}
	}

	public void OnClickAddFriBraveUIButton()
	{
		string log = LOG_SCOPE + "OnClickAddFriBraveUIButton, ";

		if(m_IsShowLog)
			Debug.Log(log);

		if (false == IsCheckSuccess(true))
		{
			return;
		}

		// Same flow as the own-list button, but reads FriBrave and sends type 2.
		AdvBookNumAddTemplate add = TableManager.GetAdvBookNumAddTemplate((uint)(GameClient.GetGameClient().PlayerInfoData.FriBrave + 1));
		AdvBookNumAddWebClientRequest webClientRequest = new AdvBookNumAddWebClientRequest(2 , (int)add.RequestNum);
		MessageBoxYesNoUIRequest messageBoxYesNoUIRequest = new MessageBoxYesNoUIRequest();
		messageBoxYesNoUIRequest.YesCallBackGameObject = gameObject;
		messageBoxYesNoUIRequest.YesCallbackFunctionName = AdvBookNumAddWebAPIFunctionName;
		messageBoxYesNoUIRequest.YesMsg = webClientRequest;
		messageBoxYesNoUIRequest.Content = StringTranslator.GetText("NPC_ADVENTURE_FBRAVELIMITED" , add.RequestNum.ToString());
		Main.GetInstance().m_MessageBoxYesNoUI.OnShowMessageBoxYesNoUI(messageBoxYesNoUIRequest);

		if (m_BraveCompanoinUIGrid.GetChildList().size > 3)
		{
			m_LeftArrow.SetActive(true);
			m_Rightrrow.SetActive(true);
		}
		else
		{
			m_LeftArrow.SetActive(false);
			m_Rightrrow.SetActive(false);
		}
	}

	public void OnClickRightArrowUIButton()
	{
		if (false == IsCheckSuccess(true))
		{
			return;
		}

		// The positive step scrolls one way and the left arrow's -2 the other; the active tab
		// decides which scroll view moves.
		float s = 2f;
		UIHelper.UIScrollViewScroll(GetActiveingUIScrollView(), s);
	}

	public void OnClickLeftArrowUIButton()
	{
		if (false == IsCheckSuccess(true))
		{
			return;
		}

		float s = -2f;
		UIHelper.UIScrollViewScroll(GetActiveingUIScrollView(), s);
	}

	private void _HandleVirtualBackKey()
	{
		string log = LOG_SCOPE + "_HandleVirtualBackKey:";
		if (false == QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
		{
			return;
		}
		if(m_IsShowLog)
			Debug.Log(log + "press");

		OnClickCloseWindowUIButton();
	}

	public void OnAdvBookGetAPI()
	{

		if(m_IsShowLog)
			Debug.Log("BraveAdventureUI:OnAdvBookGetAPI");

		// The request names this object and the callback methods as strings, so renaming those
		// methods means changing the constants at the end of the class.
		AdvBookGetWebClientRequest webClientRequest = new AdvBookGetWebClientRequest();
		webClientRequest.TargetGameObject = gameObject;
		webClientRequest.SuccessCallback = AdvBookGetAPISuccessFunctionName;
		webClientRequest.FailCallback = AdvBookGetAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest(webClientRequest);
	}

	public void OnAdvBookGetAPISuccess(WebClientRequest Req)
	{

		if(m_IsShowLog)
			Debug.Log("BraveAdventureUI:OnAdvBookGetAPISuccess");

		AdvBookGetWebClientRequest req = (AdvBookGetWebClientRequest)Req;
		// A Result of 1 means success; any other code goes to the shared error box together with
		// the request.
		if (1 == req.m_Result.Result)
		{
			OnShowBraveAdventureUI();
		}
		else
		{
			Main.GetInstance().ShowErrorMessageBox(Req, req.m_Result.Result);
		}
	}

	public void OnAdvBookGetAPIFail(WebClientRequest Req)
	{		
		// Reached when the request itself fails rather than returning a code, so the connection
		// error box is shown.
		Debug.LogError("BraveAdventureUI:OnAdvBookGetAPIFail");
		Main.GetInstance().ShowLinkErrorMessageBox();
	}

	public void OnAdvBookNumAddWebAPI(AdvBookNumAddWebClientRequest Request)
	{

		if(m_IsShowLog)
			Debug.Log("BraveAdventureUI:OnAdvBookNumAddWebAPI");

		// addnum is the RequestNum set by the add button handler, so the amount checked equals the
		// cost shown in the box.
		int addnum = Request.m_RequestNum;
		// Type 1 is the own list; any other type, including 2, is treated as the companion list.
		if( Request.m_type == 1 )
		{
			// At or above the table maximum (for example, MyBrave 5 with MyBraveMax 5), the limit
			// message shows and no request is sent.
			if (m_PlayerInfo.MyBrave >= TableManager.GetParameterData().MyBraveMax)
			{
				MessageBoxUIRequest mr = new MessageBoxUIRequest();
				mr.Content = StringTranslator.GetText("NPC_ADVENTURE_BRAVELIMITED");
				Main.GetInstance().m_MessageBoxUI.OnShowMessageBoxUI(mr);
				return;
			}
		}
		else
		{
			if (m_PlayerInfo.FriBrave >= TableManager.GetParameterData().FriBraveMax)
			{
				MessageBoxUIRequest mr = new MessageBoxUIRequest();
				mr.Content = StringTranslator.GetText("NPC_ADVENTURE_BRAVELIMITED");
				Main.GetInstance().m_MessageBoxUI.OnShowMessageBoxUI(mr);
				return;
			}
		}

		// Item 4 is the same item counted in m_GuildPermitTimeUILabel. The request goes out only
		// when the helper reports at least addnum of it.
		if (QuamezoHelper.CheckItemIsEnoughAndShowErrorMsg(4, addnum))
		{
			Request.TargetGameObject = gameObject;
			Request.SuccessCallback = AdvBookNumAddWebAPISuccessFunctionName;
			Request.FailCallback = AdvBookNumAddWebAPIFailFunctionName;
			GameClient.GetGameClient().HandleRequest(Request);
		}
	}

	public void OnAdvBookNumAddWebAPISuccess(WebClientRequest Req)
	{

		if(m_IsShowLog)
			Debug.Log("BraveAdventureUI:OnAdvBookNumAddWebAPISuccess");

		AdvBookNumAddWebClientRequest req = (AdvBookNumAddWebClientRequest)Req;
		if (1 == req.m_Result.Result)
		{
			// Redraws from the current local maps and player info; the maps are not recopied from
			// GameClient here.
			ReflashUI();
		}
		else
		{
			Main.GetInstance().ShowErrorMessageBox(Req, req.m_Result.Result);
		}
	}

	public void OnAdvBookNumAddWebAPIFail(WebClientRequest Req)
	{

		Debug.LogError("BraveAdventureUI:OnAdvBookNumAddWebAPIFail");
		Main.GetInstance().ShowLinkErrorMessageBox();
	}

	void _CopyAPIData()
	{
		// Each map is cleared before adding, because Dictionary.Add throws on a key that is
		// already present.
		m_MyBraveMap.Clear();
		foreach (KeyValuePair<int, APIResult.MyBraveAdv> pair in GameClient.GetGameClient().MyBraveMap)
		{
			m_MyBraveMap.Add(pair.Key, pair.Value);
		}

		m_FriBraveMap.Clear();
		foreach (KeyValuePair<int, APIResult.FriBraveAdv> pair in GameClient.GetGameClient().FriBraveMap)
		{
			m_FriBraveMap.Add(pair.Key, pair.Value);
		}
	}
	private void ReflashUI()
	{
		ReflashMyGridUI();
		ReflashFriendGridUI();
		// The arrows are hidden here; the next Update shows them again if the active grid has more
		// than three children.
		ShowPageBtn(false);
		//MyBrave
		m_MyBraveUILabel.text = m_MyBraveMap.Count.ToString() + "/" + m_PlayerInfo.MyBrave.ToString();
		//companion
		m_BraveCompanoinUILabel.text = m_FriBraveMap.Count.ToString() + "/" + m_PlayerInfo.FriBrave.ToString();
		//hourglass
		APIResult.GeneralItemStr item = GameClient.GetGameClient().FindGeneralItemStrByList(5);
		// The count labels above show local entries over the player's MyBrave or FriBrave value,
		// such as "2/3". The item labels show the Num of general items 5 and 4, cast to uint and
		// formatted by GetCountString.
		m_HourglassUILabel.text = QuamezoHelper.GetCountString((uint)item.Num);
		//guildPermitTime
		APIResult.GeneralItemStr item2 = GameClient.GetGameClient().FindGeneralItemStrByList(4);
		m_GuildPermitTimeUILabel.text = QuamezoHelper.GetCountString((uint)item2.Num);
	}

	private void ReflashMyGridUI()
	{
		string log = LOG_SCOPE + "ReflashMyGridUI:";
		if (m_IsShowLog)
			Debug.Log(log);

		UIHelper.DestoryChilds(m_MyBraveUIGrid.gameObject);

		// Pads with background slots up to three. With one entry the loop adds 3 - 1 = 2 slots;
		// with three or more it adds none.
		if(m_MyBraveMap.Count != 3)
		{
			for(int i = 0; i < 3 - m_MyBraveMap.Count; i ++)
			{
				GameObject go = NGUITools.AddChild(m_MyBraveUIGrid.gameObject , m_BraveAdventureItemTemplateBG);
				go.transform.localPosition = Vector3.zero;
			}
		}

		foreach (KeyValuePair<int , APIResult.MyBraveAdv> pair in m_MyBraveMap)
		{
			GameObject go = NGUITools.AddChild(m_MyBraveUIGrid.gameObject , m_BraveAdventureItemTemplate.gameObject);
			// Zero-padded names such as "007" and "012" compare in the same order as their
			// numbers.
			go.name = pair.Value.Idx.ToString("D3");
			BraveAdventureItemTemplate _Slot = go.GetComponent<BraveAdventureItemTemplate>();
			if(null == _Slot)
			{
				Debug.LogError(log + "_Slot is null");
				// A template without the component stops the whole redraw here, leaving later
				// entries unbuilt and the grid not repositioned.
				return;
			}
			// Own-list slots get the own entry and null for the companion entry; the companion
			// grid does the reverse.
			BraveAdventureItemTemplateRequest Req = new BraveAdventureItemTemplateRequest(EAdvType.EAT_MY_BRAVE_ADV , pair.Value, null);
			_Slot.OnShowBraveAdventureItemTemplateUI(Req);
		}

		UIHelper.UIGridRePosition(m_MyBraveUIGrid);
	}

	private void ReflashFriendGridUI()
	{
		string log = LOG_SCOPE + "ReflashFriendGridUI:";
		if (m_IsShowLog)
			Debug.Log(log);

		UIHelper.DestoryChilds(m_BraveCompanoinUIGrid.gameObject);

		// Same padding rule as the own grid: at least three children.
		if(m_FriBraveMap.Count != 3)
		{
			for(int i = 0; i < 3 - m_FriBraveMap.Count; i ++)
			{
				GameObject go = NGUITools.AddChild(m_BraveCompanoinUIGrid.gameObject , m_BraveAdventureItemTemplateBG);
				go.transform.localPosition = Vector3.zero;
			}
		}

		foreach (KeyValuePair<int , APIResult.FriBraveAdv> pair in m_FriBraveMap)
		{
			GameObject go = NGUITools.AddChild(m_BraveCompanoinUIGrid.gameObject , m_BraveAdventureItemTemplate.gameObject);
			go.name = pair.Value.Idx.ToString("D3");
			BraveAdventureItemTemplate _Slot = go.GetComponent<BraveAdventureItemTemplate>();
			if(null == _Slot)
			{
				Debug.LogError(log + "_Slot is null");
				return;
			}
			BraveAdventureItemTemplateRequest Req = new BraveAdventureItemTemplateRequest(EAdvType.EAT_FIR_BRAVE_ADV , null , pair.Value);
			_Slot.OnShowBraveAdventureItemTemplateUI(Req);
		}

		UIHelper.UIGridRePosition(m_BraveCompanoinUIGrid);
	}

	private void ReflashPageBtn()
	{
		// Only the own toggle is read, and when it is off the companion grid decides. Background
		// slots count as children, so the arrows appear only with four or more entries.
		if (m_MyBraveUIToggle.value == true)
		{
			bool bShow = m_MyBraveUIGrid.GetChildList().size > 3 ? true : false;
			ShowPageBtn(bShow);
		}
		else
		{
			bool bShow = m_BraveCompanoinUIGrid.GetChildList().size > 3 ? true : false;
			ShowPageBtn(bShow);
		}
	}
	private void ShowPageBtn(bool bShow)
	{
		m_LeftArrow.SetActive(bShow);
		m_Rightrrow.SetActive(bShow);
	}

	private UIScrollView GetActiveingUIScrollView()
	{
		UIScrollView _UIScrollView = null;
		// The own toggle wins if both are on; with neither on, an error is logged and null goes to
		// the scroll helper.
		if (true == m_MyBraveUIToggle.value)
		{
			_UIScrollView = m_MyBraveUIScrollView;
		}
		else if (true == m_BraveCompanoinUIToggle.value)
		{
			_UIScrollView = m_BraveCompanoinUIScrollView;
		}
		if (null == _UIScrollView)
		{
			Debug.LogError("_UIScrollView = null;");
		}
		return _UIScrollView;
	}

	
	/// <summary>
	/// These strings must match the callback method names exactly, because they are passed by name
	/// to the message box and web requests.
	/// </summary>
	private const string AdvBookNumAddWebAPIFunctionName = "OnAdvBookNumAddWebAPI";
	private const string AdvBookNumAddWebAPISuccessFunctionName = "OnAdvBookNumAddWebAPISuccess";
	private const string AdvBookNumAddWebAPIFailFunctionName = "OnAdvBookNumAddWebAPIFail";
	
	private const string AdvBookGetAPIFunctionName = "OnAdvBookGetAPI";
	private const string AdvBookGetAPISuccessFunctionName = "OnAdvBookGetAPISuccess";
	private const string AdvBookGetAPIFailFunctionName = "OnAdvBookGetAPIFail";
}
