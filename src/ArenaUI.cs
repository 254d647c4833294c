/*
 * Main arena screen controller, reached through the static Instance set in Start. It hands battle
 * start, reward claim and close to ArenaUISystem. It sends web requests to buy attempts, refresh
 * the forge race and reload battle reports, and gets the replies through public methods named by
 * string. Static flags carry state between openings: SwitchToForgeArena delays a page toggle on
 * the next Start, ShowReview makes Close turn fast battle off, and QuickBattle records whether the
 * last battle start kept this screen open.
 */
using UnityEngine;

/// <summary>
/// Arena UI.
/// </summary>
public class ArenaUI : MonoBehaviour 
{
    private const string	LOG_SCOPE						= "ArenaUI:";						// for log
    public  static bool		m_IsShowLog						= false;							// for Debug
    /// <summary>
    /// Delay before m_Toggle2Click is toggled when the screen opens with SwitchToForgeArena set.
    /// </summary>
    private const float		SWITCH_PAGE_TIMER_INTERVAL		= 0.5f;								// 首次生成时切页签的间隔

    /// <summary>
    /// Card race record list API.
    /// </summary>
    private const string CardRaceRecordListAPIFunctionName = "OnCardRaceRecordListAPI";
    private const string CardRaceRecordListAPISuccessFunctionName = "OnCardRaceRecordListAPISuccess";
    private const string CardRaceRecordListAPIFailFunctionName = "OnCardRaceRecordListAPIFail";

    public static ArenaUI Instance = null;					// 本对象
    public string	ForgeRaceWeapon			= "";		
    public string	ForgeRaceWeaponAttribute= ""; 
    public UIToggle FastBattleToggle				= null;
    /// <summary>
    /// Toggle stored between a record list request and its reply; when it is set, a successful
    /// reply redraws the report grid.
    /// </summary>
    private ForgeToggle m_CardRaceRecordListForgeToggle		= null;

    /// <summary>
    /// These flags are static, so they outlive this component and are read by the next instance.
    /// </summary>
    private static bool m_bSwitchToForgeArena					= false;						// 是否从领奖页面切换到锻造排位赛页
    private static bool m_bShowReview							= false;						// 是否复盘
    private static bool m_bQuickBattle							= false;						// 是否快速战斗
    public static bool SwitchToForgeArena{get{return m_bSwitchToForgeArena; }set{m_bSwitchToForgeArena = value;}}
    public static bool ShowReview		 { get {return m_bShowReview;}	set {m_bShowReview = value; }}
    public static bool QuickBattle		 { get {return m_bQuickBattle;}	set {m_bQuickBattle = value; }}

	public ArenaBattleReportGrid	m_ArenaBattleReportGrid			= null;

    public ForgeToggle				m_Toggle2Click					= null;
    private UI.UITimer				m_SwitchPageTimer				= new UI.UITimer();

    void Start()
    {
        Instance = this;
        // The toggle starts from BattleStage's current fast battle setting.
        FastBattleToggle.value = BattleStage.GetInstance().FastBattle;

        //For Forge
        ForgeRaceWeapon = ArenaDataBridge.GetInstance().GetForgeTargetWeapon().WeaponName;
        ForgeRaceWeaponAttribute = ArenaDataBridge.GetInstance().GetForgeTargetWeapon().Requirement;

        m_CardRaceRecordListForgeToggle = null;

        if(m_bSwitchToForgeArena)
        {
            // Cleared on use, so only the first opening after the flag is set switches the page.
            m_bSwitchToForgeArena = false;
            m_SwitchPageTimer.EnableTimer(true, SWITCH_PAGE_TIMER_INTERVAL);
        }
    }
    void Update()
    {
        _OnTickSwitchPageTimer();
		_HandleVirtualBackKey();
    }

    /// <summary>
    /// 判断模式转换计时器
    /// </summary>
    private void _OnTickSwitchPageTimer()
    {
        if (m_SwitchPageTimer.TickTimer())
        {
            m_Toggle2Click.Toggle();
        }
    }

    /// <summary>
    /// Determines whether the arena is showing UI.
    /// </summary>
    /// <returns><c>true</c> if this instance is showing UI; otherwise, <c>false</c>.</returns>
    public static bool IsShowUI()
    {
        // False when no instance has started or when its object is inactive in the hierarchy.
        if (Instance == null)
            return false;
        if (Instance.gameObject.activeInHierarchy == true)
            return true;

        return false;
    }

    public void OnClickCloseBtn()
    {
        Close();
    }

    public void Close()
    {
        // In review mode fast battle is forced off and the review flag is cleared; otherwise the
        // toggle's value is kept for the next battle.
        if (m_bShowReview == true)
        {
            BattleStage.GetInstance().FastBattle = false;
            m_bShowReview = false;
        }
        else
        {
            BattleStage.GetInstance().FastBattle = this.FastBattleToggle.value;
        }
        ArenaUISystem.GetInstance().HideArenaUI();
    }

    public void OnClickFightOrRewardBtn()
    {
		ChangeToBattleStage();
    }

    public void ChangeToBattleStage()
    {
		// A finished race skips battle entirely: the screen closes and the reward is claimed.
		if(GameClient.GetGameClient().IsCardRaceFinish() == true)
		{
			Close();
			ArenaUISystem.GetInstance().GetCardRaceReward();
			return;
		}

        // True means no attempts are left and a purchase prompt or error has taken over.
        if (_HandlePKTimes())
            return;

        BattleStage.GetInstance().FastBattle = this.FastBattleToggle.value;

		m_bQuickBattle = this.FastBattleToggle.value;

		// A quick battle leaves this screen open; a normal one closes it before BattleFight.
		if(m_bQuickBattle == false)
		{
			Close();
		}

        ArenaUISystem.GetInstance().BattleFight();
    }

    //增加竞技场次数时调用
    public void OnClickArenaCountAddButton()
    {
        Close();
		MarketStage.GetInstance().m_MarketChildUI = MarketUI.EMarketChildUI.EMC_EXPANSION_UI;
        Main.GetInstance().ChangeStage(MarketStage.GetInstance());
    }

	private void _HandleVirtualBackKey()
	{
		const string sLogHead = LOG_SCOPE + "_HandleVirtualBackKey:";

		// Runs only when the helper says this UI accepts the virtual back button, and then acts
		// like the close button.
		if(QuamezoHelper.IsUIAcceptVirtualBackBtn(this) == false)
			return;

		if(m_IsShowLog == true)
		{
			Debug.Log(sLogHead + "press");
		}

		OnClickCloseBtn();

	}

    bool _HandlePKTimes()
    {
        // Any attempt left returns false, so ChangeToBattleStage goes on to the battle.
        if (GameClient.GetGameClient().GetCardRaceCountByArena() > 0)
            return false;

        //获取竞技场pk 购买次数和价格
        uint bum_buycradrace = (uint)(GameClient.GetGameClient().PlayerInfoData.BuyCardRace+1);

        EntityLibrary.CardRaceAddTimesTemplate cartimes = EntityLibrary.TableManager.GetCardRaceAddTimesTemplate(bum_buycradrace);
        if (cartimes == null)
        {
            Main.GetInstance().ShowStringTableMessageBox("CARD_ARENA_PKLIMITE");
            return true;
        }

        //检查消耗货币是否足够
        if (!QuamezoHelper.CheckItemIsEnoughAndShowErrorMsg(cartimes.PayID, (int)cartimes.PayNum))
        {
            return true;
        }

        // Yes calls BuyCardRaceCountAPI by name on this object; the template ID goes in YesMsg and
        // the price goes into the message text.
        MessageBoxYesNoUIRequest MsgRequest = new MessageBoxYesNoUIRequest();
        MsgRequest.YesCallBackGameObject = gameObject;
        MsgRequest.YesCallbackFunctionName = "BuyCardRaceCountAPI";
        MsgRequest.YesMsg = cartimes.ID;
        MsgRequest.Content = StringTranslator.GetText("CARD_ARENA_NOPK", cartimes.PayNum.ToString());
        Main.GetInstance().m_MessageBoxYesNoUI.OnShowMessageBoxYesNoUI(MsgRequest);

        return true;
    }

    public void BuyCardRaceCountAPI(uint ItemID)
    {
        BuyCardRaceCountWebClientRequest MyRequest = new BuyCardRaceCountWebClientRequest(ItemID);
        MyRequest.TargetGameObject = gameObject;
        // Success and failure go to the OnMarketExpansion methods below, named by string.
        MyRequest.SuccessCallback = "OnMarketExpansionAPISuccess";
        MyRequest.FailCallback = "OnMarketExpansionAPIFail";

        GameClient.GetGameClient().HandleRequest(MyRequest);

    }

    public void OnMarketExpansionAPISuccess(WebClientRequest Req)
    {
        // After an attempt is bought, the battle starts the same way as at the end of
        // ChangeToBattleStage.
        BattleStage.GetInstance().FastBattle = this.FastBattleToggle.value;

		m_bQuickBattle = this.FastBattleToggle.value;

		if(m_bQuickBattle == false)
		{
			Close();
		}

        ArenaUISystem.GetInstance().BattleFight();
    }

    public void OnMarketExpansionAPIFail(WebClientRequest Req)
    {
        Main.GetInstance().ShowLinkErrorMessageBox();
    }

    //锻造竞技场

    public int GetForgeRefreshCount()
    {
        // Today's refresh count plus one, capped at 22: 0 refreshes gives 1 and 30 gives 22. The
        // result selects the ForgeRaceReplayTemplate row.
        int DailyForgeIndex = GameClient.GetGameClient().GetForgeRefreshCount(GameClient.GetGameClient().GetDayIndex());
        DailyForgeIndex++;	//从第2次开始刷新

        if (DailyForgeIndex >= 22)
        {
            DailyForgeIndex = 22;
        }

        return DailyForgeIndex;
    }

    public void ShowRefreshForgeMessagBox()
    {
        int DailyForgeIndex = GetForgeRefreshCount();

        EntityLibrary.ForgeRaceReplayTemplate _export = EntityLibrary.TableManager.GetForgeRaceReplayTemplate((uint)DailyForgeIndex);
        EntityLibrary.ItemTemplate _item = (_export == null) ? null : EntityLibrary.TableManager.GetItemTemplate(_export.PayID);

        // Without a cost template or its item, a failure message replaces the prompt.
        if (_export == null || _item == null)
        {
            Main.GetInstance().ShowStringTableMessageBox("FORGE_ARENA_REFRESH_TEMPLATE_FAIL");
            return;
        }

        MessageBoxYesNoUIRequest MsgRequest = new MessageBoxYesNoUIRequest();
        MsgRequest.YesCallBackGameObject = gameObject;
        // Yes calls RefreshForgeRace by name, which checks the cost again before sending.
        MsgRequest.YesCallbackFunctionName = "RefreshForgeRace";
        MsgRequest.Content = StringTranslator.GetText("FORGE_ARENA_COINREFRESH", _export.PayNum.ToString(), _item.Name);
        Main.GetInstance().m_MessageBoxYesNoUI.OnShowMessageBoxYesNoUI(MsgRequest);
    }

    public void RefreshForgeRace()
    {
        int DailyForgeIndex = GetForgeRefreshCount();

        //Get cost
        EntityLibrary.ForgeRaceReplayTemplate _export = EntityLibrary.TableManager.GetForgeRaceReplayTemplate((uint)DailyForgeIndex);
        EntityLibrary.ItemTemplate _item = EntityLibrary.TableManager.GetItemTemplate(_export.PayID);

        // Stops with a warning naming the item when the player holds fewer than PayNum.
        if (GameClient.GetGameClient().FindItemCountByItemID(_export.PayID) < _export.PayNum)
        {
            Main.GetInstance().ShowStringTableMessageBox("WARNING_NO_ENOUGH", _item.Name);
            return;
        }

        ForgeRaceRefreshWebClientRequest MyRequest = new ForgeRaceRefreshWebClientRequest();
        MyRequest.SuccessCallback = "OnRefreshForgeRaceSuccess";
        MyRequest.TargetGameObject = gameObject;

        GameClient.GetGameClient().HandleRequest(MyRequest);
    }

    public void OnRefreshForgeRaceSuccess(WebClientRequest Req)
    {
        ForgeRaceRefreshWebClientRequest _Request = (ForgeRaceRefreshWebClientRequest)Req;
        // On result 1, today's forge score is reset, the begin UI is reopened, the forge frame is
        // marked to reload, and today's forge round score is blanked.
        if (_Request.m_Result.Result == 1)
        {
            //Clear the played forge score
            GameClient.GetGameClient().ForgeRace.PlayerForgeRace.DailyForge = 0;

            OnShowArenaForgeBeginUI();

            //Get new list by API
            ArenaForgeFrame.NeedAPIByPK();

            //写入一个空的战报，否则无法读取琢磨
            int FilterNowDayIndex = GameClient.GetGameClient().GetDayIndex();
            if (m_IsShowLog == true)
                Debug.Log("Index:" + FilterNowDayIndex + ", Score:" + ArenaDataBridge.GetInstance().GetForgeRound(FilterNowDayIndex).Score);

            ArenaDataBridge.GetInstance().GetForgeRound(FilterNowDayIndex).Score = string.Empty;

            if (m_IsShowLog == true)
                Debug.Log("Index:" + FilterNowDayIndex + ", Score:" + ArenaDataBridge.GetInstance().GetForgeRound(FilterNowDayIndex).Score);

        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(_Request, _Request.m_Result.Result);
        }
    }

    public void OnRefreshForgeRace()
    {
    }
	
    //Forge Victory Or Fail UI, Prepare State
	public void OnShowArenaForgeBeginUI()
	{
        // Checks run in order. If the whole forge race is finished, this screen is destroyed and
        // the reward screen starts. If today is finished, a paid refresh is offered. A level below
        // 3 shows the unlock message. Only after these is the begin UI created.
        if (GameClient.GetGameClient().IsForgeRaceFinish())
        {
            UIHelper.DestroyObject(gameObject);
            ArenaUISystem.GetInstance().StartForgeReward();
            return;
        }

		if (GameClient.GetGameClient().IsTodayForgeRaceFinish())
		{
			ShowRefreshForgeMessagBox();
			return;
		}

		if (GameClient.GetGameClient().PlayerInfoData.Lv < 3)
		{
			Main.GetInstance().ShowStringTableMessageBox("FORGE_ARENA_UNLOCK");
			return;
		}

        // RaceID is set before the begin UI is created, and the begin UI gets this object as
        // ArenaUIObject.
        ForgeStage.GetInstance().RaceID = (int)(ArenaDataBridge.GetInstance().GetForgeRaceTopicID());

        GameObject OBeginGO = UIHelper.CreatePrefabInCamera("ArenaForgeBeginUI");

        if(OBeginGO == null)
        {
            Debug.LogError("ArenaUI.OnShowArenaForgeBeginUI fail, can not found ArenaForgeBeginUI! ");
            return;
        }

        ArenaForgeBeginUI ArenaForgeBeginUIControl = OBeginGO.GetComponent<ArenaForgeBeginUI>();
        ArenaForgeBeginUIControl.ArenaUIObject = gameObject;
	}

    //Close ArenaForgeBeginUI
	public void OnHideArenaForgeBeginUI() 
	{
        // GameObject.Find matches by name and returns only active objects, so an inactive panel is
        // logged as missing.
        GameObject Obj = GameObject.Find("ArenaForgeBeginUI");
		if(!Obj)
		{
			Debug.LogError("_Group is null ");
			return;
		}

        UIHelper.DestroyObject(Obj);
    }

    //Close ArenaForgeFinishUI
    public void OnHideArenaForgeFinishUI()
    {
        GameObject Obj = GameObject.Find("ArenaForgeFinishUI");
        if (!Obj)
        {
            Debug.LogError("_Group is null ");
            return;
        }

        UIHelper.DestroyObject(Obj);
    }

    //Close ArenaForgeRewardUI
    public void OnHideArenaForgeRewardUI()
    {
        GameObject Obj = GameObject.Find("ArenaForgeRewardUI");
        if (!Obj)
        {
            Debug.LogError("_Group is null ");
            return;
        }

        UIHelper.DestroyObject(Obj);
    }

    //刷新战报
    public void UpdateCardRaceRecordList()
    {
        // The toggle comes from UICamera.currentTouch, so this reads the object under the touch
        // being handled.
        ForgeToggle _ForgeToggle = UICamera.currentTouch.current.GetComponent<ForgeToggle>();
        OnCardRaceRecordListAPI(_ForgeToggle);
    }

    public void OnCardRaceRecordListAPI(ForgeToggle F_ForgeToggle)
    {
        m_CardRaceRecordListForgeToggle = F_ForgeToggle;

        CardRaceRecordListWebClientRequest MyRequest = new CardRaceRecordListWebClientRequest();
        MyRequest.TargetGameObject = gameObject;
        MyRequest.SuccessCallback = CardRaceRecordListAPISuccessFunctionName;
        MyRequest.FailCallback = CardRaceRecordListAPIFailFunctionName;

        GameClient.GetGameClient().HandleRequest(MyRequest);
    }

    public void OnCardRaceRecordListAPISuccess(WebClientRequest Req)
    {
        CardRaceRecordListWebClientRequest _Request = (CardRaceRecordListWebClientRequest)Req;
        // Result 1 stores the new records; the grid is redrawn only when a toggle started the
        // request, and the stored toggle is then cleared.
        if (_Request.m_Result.Result == 1)
        {
            ArenaDataBridge.GetInstance().UpdateCardRaceRecords();

            if (m_CardRaceRecordListForgeToggle)
            {
				m_ArenaBattleReportGrid.ShowAll();
            }

            m_CardRaceRecordListForgeToggle = null;
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, _Request.m_Result.Result);
        }
    }

    public void OnCardRaceRecordListAPIFail(WebClientRequest Req)
    {
        // The stored toggle is cleared on failure too.
        m_CardRaceRecordListForgeToggle = null;

        Main.GetInstance().ShowLinkErrorMessageBox();
    }
}
