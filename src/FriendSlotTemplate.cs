/*
 * Renders one friend entry in the social friend list and handles its visit and delete actions.
 * OnShowFriendSlotTemplateUI stores the friend UID and fills the slot in one of two ways: from
 * fixed placeholder data when SocialUI.LocalData is set, or from the friend's entry in
 * GameClient.SocialListMap. The second path also caches the visit end time and starts the refresh
 * timer. Update ticks that timer, so UpdateVisitButton keeps the cooldown text and button state
 * current. Deleting passes through a yes/no message box and then a web request whose success
 * handler removes the friend locally and rebuilds the friend list. Visiting writes the friend and
 * NPC choice to FriendVisitResultPrefs and switches to the town stage.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using EntityLibrary;
using Peldevio;

/// <summary>
/// 好友UI 單格
/// </summary>
public class FriendSlotTemplate : QuamezoItemUI
{
    #region define

    /// <summary>
    /// Prefix for every log line this class writes, so messages from all friend slots can be
    /// filtered together.
    /// </summary>
    public const string LOG_SCOPE = "FriendSlotTemplate:";

	#region callback
	/// <summary>
	/// These names are handed over as strings together with this GameObject as the callback target,
	/// so each one must exactly match a public method below; renaming a method without updating its
	/// constant breaks that callback.
	/// </summary>
	private const string DeleteFriendFunctionName = "OnDeleteFriend";/// <summary>  /// 收到 刪除好友 => 轟炸機 => 調用下一個函數  /// </summary>
	private const string GetSocialDelFriendWebAPIFunctionName = "OnSocialDelFriendWebAPI";
	private const string GetSocialDelFriendWebAPISuccessFunctionName = "OnSocialDelFriendWebAPISuccess";
	private const string GetSocialDelFriendWebAPIFailFunctionName = "OnSocialDelFriendWebAPIFail";
	#endregion callback

	#region 計時器
	/// <summary>
	/// Drives UpdateVisitButton from Update. It starts switched off and is only enabled by
	/// ReflashUI, which also sets its interval to one second.
	/// </summary>
	private UI.UITimer m_RefreshTimeLabelTimer = new UI.UITimer();
	/// <summary>
	/// Passed to EnableTimer only when ReflashUI switches the timer off; the running interval set
	/// afterwards is 1f.
	/// </summary>
	private const float REFRESH_TIME_LABEL_INTERVAL = 10.0f;//10秒刷新一次

	/// <summary>
	/// Static, so one flag gates the debug logs of every slot at once.
	/// </summary>
	private static bool m_IsShowLog = false;
	#endregion
	#endregion

	#region variable
	/// <summary> /// 屬於第幾格 /// </summary>
	[HideInInspector]
	public int m_nSlot;

	/// <summary>
	/// Key into GameClient.SocialListMap, set by OnShowFriendSlotTemplateUI. The delete request
	/// sends it zero-padded to nine digits.
	/// </summary>
	private UInt32 m_unFriendUID;//好友UID

	/// <summary>
	/// Visit end time kept as the string form of the server's VisitTime, because that is what
	/// QuamezoHelper.GetTimeSpanByEndTime takes; it stays null until ReflashUI finds the friend.
	/// </summary>
	private string m_sVisitTimeTmp;//訪問時間 暫存
	#endregion


	#region UI
	public UISprite m_DefaultHeadIcon;
	public DownoadFBHeadIcon m_FBHeadPic;
	public UILabel m_FriendNameLabel;
	public ABAtlasRenderer m_BraveIconABAtlasRenderer;
	public UIButton m_VisitBtn;
	public UILabel m_VisitLabel;
	public UILabel m_RemainTimeLabel;
	#endregion

	#region UI Main function

	// Use this for initialization
	void Start () 
	{
		   
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Polled every frame; the timer decides whether any work is actually done.
		OnTickRefreshTimeLabelTimer();
	}

    /// <summary>
    /// Tick刷新時間計時器
    /// </summary>
    private void OnTickRefreshTimeLabelTimer()
    {
        // Returns until the timer reports a tick, which limits button refreshes to the timer
        // interval.
        if (false == m_RefreshTimeLabelTimer.TickTimer()) return;
        UpdateVisitButton();
    }

    /// <summary>
    /// 更新訪問按鈕
    /// </summary>
    private void UpdateVisitButton()
    {
        // Remaining cooldown until the cached visit end time; a positive span means the friend
        // cannot be visited yet. For example, 1 day 3 h 20 m 45 s left fills the text with "1",
        // "3" and "20", and the seconds are not shown.
        TimeSpan CDTimeSpan = QuamezoHelper.GetTimeSpanByEndTime(m_sVisitTimeTmp, 1);
        if (CDTimeSpan.TotalSeconds > 0)
        {
            m_RemainTimeLabel.gameObject.SetActive(true);
            string sRemainTime = CDTimeSpan.Days.ToString();
            string sRemainHour = CDTimeSpan.Hours.ToString();
            string sRemainMin = CDTimeSpan.Minutes.ToString();
            m_RemainTimeLabel.text = StringTranslator.GetText("SOCIAL_FRIEND_LIST_VISIT_REMAIN_TIME", sRemainTime, sRemainHour, sRemainMin);
            m_VisitLabel.gameObject.SetActive(false);
            UIHelper.EnableUIButtonAndColor(m_VisitBtn.gameObject, false);
        }
        else
        {
            // With no cooldown left, the daily cap is checked next. If DailyVistNum is 5 and
            // VisitNum is already 5, the button stays disabled and shows the full-for-today text
            // instead.
            if (GameClient.GetGameClient().VisitNum >= TableManager.GetParameterData().DailyVistNum)
            {
                m_RemainTimeLabel.gameObject.SetActive(true);
                m_RemainTimeLabel.text = StringTranslator.GetText("SOCIAL_TODAY_VISIT_FULL");
                m_VisitLabel.gameObject.SetActive(false);
                UIHelper.EnableUIButtonAndColor(m_VisitBtn.gameObject, false);
            }
            else
            {
                m_RemainTimeLabel.gameObject.SetActive(false);
                m_VisitLabel.gameObject.SetActive(true);
                UIHelper.EnableUIButtonAndColor(m_VisitBtn.gameObject, true);
            }
        }
    }
	#endregion



	#region override
	/// <summary>
	/// 初始化時被呼叫
	/// </summary>
	public override void InitByAwake()
	{
           		   
	}
		
	/// <summary>
	/// 用來檢查物件是否完整(放在UI Awake 就好)
	/// </summary>
	public override bool CheckGameObject()
	{	
		// Only the scope prefix is logged, and only when logging is on.
		string _sTag = LOG_SCOPE;

		if (true == m_IsShowLog)
		{
			Debug.Log(_sTag);
		}

		// All seven serialized references must be assigned; DefaultUI and the base class checks
		// stop when this returns false.
		if(m_DefaultHeadIcon == null || m_FBHeadPic == null || m_FriendNameLabel == null || m_BraveIconABAtlasRenderer == null
            || m_VisitBtn == null || m_VisitLabel == null || m_RemainTimeLabel == null )
		{
			Debug.LogError(_sTag + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}

		return true;
	}

	/// <summary>
	/// 用來檢查程式需求資料是否正確(放在UI ShowAndUpdate 就好)
	/// </summary>
	public override bool CheckData()
	{
		string _sTag = LOG_SCOPE;

		if (true == m_IsShowLog)
		{
			Debug.Log(_sTag);
		}

		// No data requirements are checked, so this always passes.
		return true;
	}


	/// <summary>
	/// 預設UI
	/// </summary>
	public override void DefaultUI()
	{
		string _sTag = LOG_SCOPE;

		if (true == m_IsShowLog)
		{
			Debug.Log(_sTag);
		}

		// Stops early so the resets below never touch an unassigned reference.
		if(!CheckGameObject())
		{
			return;
		}

        m_DefaultHeadIcon.gameObject.SetActive(false);
        m_FBHeadPic.gameObject.SetActive(false);
        m_FriendNameLabel.text = string.Empty;
        // An ID of 0 hides the NPC icon instead of loading a sprite.
        ReflashBraveSearchIconUI(0);
        m_VisitLabel.gameObject.SetActive(false);
        // Disables the parent object of the visit label, not m_VisitBtn.
        UIHelper.EnableUIButtonAndColor(m_VisitLabel.transform.parent.gameObject, false);
        m_RemainTimeLabel.text = string.Empty;
	}


	/// <summary>
	/// 預設參數
	/// </summary>
	public override void DefaultParameter()
	{
		   
	}
	#endregion


    #region function

    public void OnShowFriendSlotTemplateUI(UInt32 unFriendUID)
    {
        // Returns before the UID is stored, so a failed check leaves the slot showing its previous
        // friend.
        if (false == IsCheckSuccess (true)) return;

        m_unFriendUID = unFriendUID;

        // Chooses the placeholder fill over the server-data fill; only the server path starts the
        // cooldown timer.
        if (SocialUI.LocalData == true)
        {
            ReflashUIByLocal();
        }
        else
        {
            ReflashUI();
        }
    }

    #endregion


    #region 收到 刪除好友 => 轟炸機 => 調用下一個函數
    /// <summary>
    /// 按下 刪除好友按鈕
    /// </summary>
    public void OnClickDeleteBtn()
    {
        string _sTag = LOG_SCOPE + "OnClickDeleteBtn:";

        if (true == m_IsShowLog)
        {
            Debug.Log(_sTag);
        }

        if (false == IsCheckSuccess (true)) return;

        // Only the Yes callback is set, so declining does not reach any method of this slot.
        MessageBoxYesNoUIRequest request = new MessageBoxYesNoUIRequest();
        request.YesCallBackGameObject = this.gameObject;
        request.YesCallbackFunctionName = DeleteFriendFunctionName;
        request.Content = StringTranslator.GetText("SOCIAL_FRIEND_LIST_DELETE_CONFIRM");
        Main.GetInstance().m_MessageBoxYesNoUI.OnShowMessageBoxYesNoUI(request);
    }
    /// <summary>
    /// 轟炸機第一階段
    /// </summary>
    public void OnDeleteFriend()
    {
        if (true == m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE + "OnDeleteFriend: idx=" + this.m_nSlot);
        }
        // Reached by name from the message box's Yes button; it goes straight to the server
        // request.
        OnSocialDelFriendWebAPI ();
    }

    #region To Cmd
    /// <summary>
    /// 已按下拜訪
    /// </summary>
    public void OnClickVisitBtn()
    {
        string _sTag = "FriendSlotTemplate:OnClickVisitBtn:";

        if (true == m_IsShowLog)
        {
            Debug.Log(_sTag + " idx=" + this.m_nSlot);
        }

        if (false == IsCheckSuccess (true)) return;

        APIResult.SocialListInfo info;
        // The friend must still be in SocialListMap; otherwise the click only logs and does
        // nothing.
        if (GameClient.GetGameClient().SocialListMap.TryGetValue((uint)m_unFriendUID, out info)==false)
        {
            Debug.Log(_sTag+"not found, m_unFriendUID="+m_unFriendUID);
            return;
        }

        uint nBraveIcon = 0;
        // With no searched NPC set, the first NPC template whose Lv equals the friend's level is
        // taken, in table enumeration order. If none matches, nBraveIcon stays 0.
        if (info.SearchNpc == 0)
        {
            var table = TableManager.GetNPCTemplateTable().m_Container;
            foreach(KeyValuePair<TableKey, NPCTemplate> kvp in table)
            {
                var tmp = kvp.Value;
                if (tmp.Lv == info.Lv)
                {
                    nBraveIcon = tmp.ID;
                    break;
                }
            }
        }
        else
        {
            nBraveIcon = (uint)info.SearchNpc;
        }

        //總時間 - 目前時間 = 還差多久 
        TimeSpan CDTimeSpan = QuamezoHelper.GetTimeSpanByEndTime(m_sVisitTimeTmp, 1);
        if (CDTimeSpan.TotalSeconds > 0)
        {
            return;
        }

        // All three values are written before ChangeStage, so they are already set when the stage
        // switches.
        FriendVisitResultPrefs.GetInstance().IsVisit = true;
        FriendVisitResultPrefs.GetInstance().SocialFriendUID = m_unFriendUID;
        FriendVisitResultPrefs.GetInstance().SocialFriendBraveID = (uint)nBraveIcon;

        Main.GetInstance().ChangeStage(TownStage.GetInstance());
    }
    #endregion

    #region To Server
    /// <summary>
    /// WebAPI刪除好友
    /// </summary>
    public void OnSocialDelFriendWebAPI()
    {
        if (true == m_IsShowLog)
        {
            Debug.Log("FriendSlotTemplate:OnSocialDelFriendWebAPI");
        }

        // Custom format "000000000" pads to at least nine digits, for example UID 12345 becomes
        // "000012345". Longer values are kept whole, not cut.
        string _sUID = m_unFriendUID.ToString ("000000000");
        if (true == m_IsShowLog)
        {
            Debug.Log("FriendSlotTemplate:OnSocialDelFriendWebAPI: _sUID=" + _sUID);
        }

        SocialDelFriendWebClientRequest request = new SocialDelFriendWebClientRequest (_sUID);
        request.TargetGameObject = this.gameObject;
        request.SuccessCallback = GetSocialDelFriendWebAPISuccessFunctionName;
        request.FailCallback = GetSocialDelFriendWebAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(request);
    }

    public void OnSocialDelFriendWebAPISuccess(WebClientRequest Req)
    {
        if (true == m_IsShowLog)
        {
            Debug.Log("FriendSlotTemplate:OnSocialDelFriendWebAPISuccess");
        }

        SocialDelFriendWebClientRequest request = (SocialDelFriendWebClientRequest)Req;

        // Reaching the success callback only means a reply arrived; the result code still decides
        // between removing the friend and showing the error box for that code.
        if (request.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            // The local map is updated first, so the rebuilt list no longer contains this friend.
            GameClient.GetGameClient().DelSocialListMap(m_unFriendUID);
            SocialStage.GetInstance().m_FriendListUI.ReflashUI();
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, request.m_Result.Result);
        }
    }

    public void OnSocialDelFriendWebAPIFail(WebClientRequest Req)
    {
        // Called when the request did not complete, unlike a server reply that carries an error
        // code.
        Debug.LogError("FriendSlotTemplate:OnSocialDelFriendWebAPIFail");

        Main.GetInstance().ShowLinkErrorMessageBox();
    }
    #endregion
    #endregion function





	#region Facebook 公測版鬼擋牆用
	/// <summary>
	/// Fills the slot from fixed placeholder values and SocialUI flags only; SocialListMap is not
	/// read.
	/// </summary>
	private void ReflashUIByLocal()
	{
		string _sTag = "FriendSlotTemplate:ReflashUIByLocal:";

		if (true == m_IsShowLog)
		{
			Debug.Log(_sTag);
		}

        if (SocialUI.IsFriendFBUseDummyPic == true)
        {
            m_DefaultHeadIcon.gameObject.SetActive(false);
            m_FBHeadPic.gameObject.SetActive(true);
            // Slots 0, 1 and 2 each get their own placeholder picture ID; every higher slot shares
            // the fourth.
            switch (m_nSlot)
            {
                case 0:
                    m_FBHeadPic.StartDownload("100000000000001");
                    break;
                case 1:
                    m_FBHeadPic.StartDownload("100000000000002");
                    break;
                case 2:
                    m_FBHeadPic.StartDownload("100000000000003");
                    break;
                default:
                    m_FBHeadPic.StartDownload("100000000000004");
                    break;
            }
        }
        else
        {
            m_FBHeadPic.gameObject.SetActive(false);
            m_DefaultHeadIcon.gameObject.SetActive(true);
        }

        if (SocialUI.DebugInfo == true)
        {
            // Debug label of the form slot_UID_ShopName_lvLv, built from literal text rather than
            // server values.
            m_FriendNameLabel.text = m_nSlot.ToString() + "_" + m_unFriendUID + "_ShopName_lv" + "Lv";
        }
        else
        {
            m_FriendNameLabel.text = StringTranslator.GetText("SOCIAL_FRIEND_LIST_LV", "lv") + "ShopName";
        }


        // When IsAllVisited is set, the NPC icon and visit label are hidden and a fixed
        // remaining-time text is shown.
        if (SocialUI.IsAllVisited == true)//Friend完成[拜訪好友/自訂NPC的任務]時，所以ICON為空
        {
            ReflashBraveSearchIconUI(0);
            m_VisitLabel.gameObject.SetActive(false);
            m_RemainTimeLabel.text = "1h2m3s";
        }
        else
        {
            if (SocialUI.IsFriendNpcUseDummyPic == true)
            {
                ReflashBraveSearchIconUI(1);
            }
            else
            {
                // The slot index is passed as the level, so each slot matches a different NPC
                // template.
                AutoMatchBraveSearchIconUI(this.m_nSlot);
            }

            m_VisitLabel.gameObject.SetActive(true);
            m_RemainTimeLabel.text = string.Empty;
        }
	}
	#endregion


    #region 正式版讀取API

    void ReflashUI()
    {
        string _sTag = LOG_SCOPE;

        if (true == m_IsShowLog)
        {
            Debug.Log(_sTag);
        }

        // The timer is switched off first, so if the friend is missing it stays off and no
        // cooldown is recalculated from stale data.
        m_RefreshTimeLabelTimer.EnableTimer(false, REFRESH_TIME_LABEL_INTERVAL, false);

        APIResult.SocialListInfo info;
        if (GameClient.GetGameClient().SocialListMap.TryGetValue((uint)m_unFriendUID, out info) == false)
        {
            Debug.Log(_sTag + "not found, m_unFriendUID=" + m_unFriendUID);
            return;
        }

        // Enabled at a one-second interval; the cooldown label is refreshed at most once per
        // second.
        m_RefreshTimeLabelTimer.EnableTimer(true, 1f, true);
        // Stored as a string because UpdateVisitButton passes it to
        // QuamezoHelper.GetTimeSpanByEndTime.
        m_sVisitTimeTmp = info.VisitTime.ToString();

        if (SocialUI.IsFriendFBUseDummyPic == true)
        {
            m_DefaultHeadIcon.gameObject.SetActive(false);
            m_FBHeadPic.gameObject.SetActive(true);
            m_FBHeadPic.StartDownload("100000000000001");
        }
        else
        {
            // A ConnectId of "-1" shows the default head icon; any other value is downloaded as
            // the head picture.
            if (info.ConnectId == "-1")
            {
                m_FBHeadPic.gameObject.SetActive(false);
                m_DefaultHeadIcon.gameObject.SetActive(true);
            }
            else
            {
                m_DefaultHeadIcon.gameObject.SetActive(false);
                m_FBHeadPic.gameObject.SetActive(true);
                m_FBHeadPic.StartDownload(info.ConnectId);
            }
        }


        if (SocialUI.DebugInfo == true)
        {
            // Debug label of the form slot_UID_ShopName_lvLevel.
            m_FriendNameLabel.text = m_nSlot.ToString() + "_" + m_unFriendUID + "_" + info.ShopName + "_lv" + info.Lv;
        }
        else
        {
            m_FriendNameLabel.text = StringTranslator.GetText("SOCIAL_FRIEND_LIST_LV", info.Lv.ToString()) + info.ShopName;
        }

        // UpdateVisitButton still runs after this block, so its label and button choices override
        // what this block sets.
        if (SocialUI.IsAllVisited == true)
        {
            ReflashBraveSearchIconUI(0);
            m_VisitLabel.gameObject.SetActive(false);
            m_RemainTimeLabel.text = string.Empty;
        }
        else
        {
            if (SocialUI.IsFriendNpcUseDummyPic == true)
            {
                ReflashBraveSearchIconUI(1);
            }
            else
            {
                // A SearchNpc of 0 means no NPC was chosen, so one is matched by the friend's
                // level; otherwise the stored NPC ID is used directly.
                if (info.SearchNpc == 0)
                {
                    AutoMatchBraveSearchIconUI(info.Lv);
                }
                else
                {
                    ReflashBraveSearchIconUI((uint)info.SearchNpc);
                }
            }

            m_VisitLabel.gameObject.SetActive(true);
            m_RemainTimeLabel.text = string.Empty;
        }

        UpdateVisitButton();
    }


    /// <summary>
    /// 刷新正在尋找的NPC頭像
    /// </summary>
    private void ReflashBraveSearchIconUI(uint unBraveID)
    {
        if (true == m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE + "ReflashBraveSearchIconUI, unBraveID:" + unBraveID);
        }

        // 0 is the "no NPC" value and hides the icon.
        if (unBraveID == 0)
        {
            m_BraveIconABAtlasRenderer.gameObject.SetActive(false);
        }
        else
        {
            m_BraveIconABAtlasRenderer.gameObject.SetActive(true);
            // The sprite name comes from the NPC ID, and the atlas is looked up by that sprite
            // name, so both must be set together.
            string SpirtName = QuamezoHelper.GetIconBraveName(unBraveID);
            string AtlasName = Main.GetInstance().m_ABAtlasData.GetAtlasName(SpirtName);
            m_BraveIconABAtlasRenderer.AtlasName = AtlasName;
            m_BraveIconABAtlasRenderer.SpriteName = SpirtName;
        }
       
    }

    /// <summary>
    /// 刷新正在尋找的NPC頭像
    /// 自動配對
    /// </summary>
    private void AutoMatchBraveSearchIconUI(int nLv)
    {
        // Hidden first so it stays hidden when no template is found.
        m_BraveIconABAtlasRenderer.gameObject.SetActive(false);

        // The level is first tried as a template key; if that misses, the table is scanned for the
        // first template whose Lv field equals it. For example, level 7 with no template keyed 7
        // takes the first template with Lv 7.
        NPCTemplate tmpTemplate = TableManager.GetNPCTemplate((uint)nLv);
        if (tmpTemplate == null)
        {
            var table = TableManager.GetNPCTemplateTable().m_Container;
            foreach (KeyValuePair<TableKey, NPCTemplate> kvp in table)
            {
                if (kvp.Value.Lv == nLv)
                {
                    tmpTemplate = kvp.Value;
                    break;
                }
            }

            if (tmpTemplate == null)
            {
                // Nothing matched either lookup; the icon remains hidden.
                Debug.LogError("FriendSlotTemplate:Npc not found, lv=" + nLv);
                return;
            }
        }

        m_BraveIconABAtlasRenderer.gameObject.SetActive(true);

        string SpirtName = QuamezoHelper.GetIconBraveName(tmpTemplate.ID);
        string AtlasName = Main.GetInstance().m_ABAtlasData.GetAtlasName(SpirtName);
        m_BraveIconABAtlasRenderer.AtlasName = AtlasName;
        m_BraveIconABAtlasRenderer.SpriteName = SpirtName;
    }
    #endregion
}
