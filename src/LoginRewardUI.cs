/*
 * Shows the daily login reward panel and hands out its rewards one message box at a time.
 * ReflashUI reads the player's login count, fills up to three slots from that day's table row,
 * spaces them by how many items exist, and sets a tip counting down to day 28. Claiming sends a
 * web request. On success, _ShowGetRewardMsgbox shows the item at m_nAutoGetRewardIndex; that
 * box's callback advances the index, waits one second through the waiting UI, then shows the next.
 * The chain stops at the first empty item. Callbacks are found by method-name strings on this
 * gameObject, so those names must match the methods below.
 */
using UnityEngine;
using System.Collections.Generic;

using EntityLibrary;

public class LoginRewardUI : QuamezoRootUI
{
	static bool m_IsShowLog = false;
	public const string LOG_SCOPE = "LoginRewardUI:";
    /// <summary>
    /// These strings must equal the method names below exactly; the request and message box classes
    /// call back by name.
    /// </summary>
    const string LoginRewardWebAPISuccessFunctionName = "OnLoginRewardWebAPISuccess";
    const string LoginRewardWebAPIFailFunctionName = "OnLoginRewardWebAPIFail";
    const string GetRewardMsgboxCallbackFunctionName = "OnGetRewardMsgboxCallback";
    const string WaitMsgboxCallbackFunctionName = "OnWaitMsgboxCallback";
    /// <summary>
    /// The table day whose first item the tip advertises.
    /// </summary>
    const int BIG_REWARD_DAY_COUNT = 28;
    const float WAIT_MESSAGE_BOX_SEC = 1.0f;

    public UILabel m_DayCountLabel;
    public List<LoginRewardSlot> m_ItemList;

    public UILabel m_TipLabel;

    /// <summary>
    /// Which of the day's three reward entries the message box chain shows next; reset to 0 on
    /// claim.
    /// </summary>
    int m_nAutoGetRewardIndex;

    // Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public override void InitByAwake()
    {
        m_IsEnableBackgroundUI=false;
    }

    public override bool CheckGameObject()
    {
        string sFunName = LOG_SCOPE;

        if (m_IsShowLog)
        {
            Debug.Log(sFunName);
        }

        // Requires at least one slot; ReflashUI reads slots 0 to 2.
        if (!m_DayCountLabel
            || m_ItemList.Count == 0
            || !m_TipLabel)
        {
            Debug.LogError(sFunName + "GameObject UIButton Or UISprite Or UILabel is null");

            return false;
        }
        return true;
    }

    public override bool CheckData()
    {
        string sFunName = LOG_SCOPE;

        if (m_IsShowLog)
        {
            Debug.Log(sFunName);
        }
        
        
        return true;
    }

    public override void DefaultUI()
    {
        string sFunName = LOG_SCOPE;
        if (m_IsShowLog)
        {
            Debug.Log(sFunName);
        }
        if (!CheckGameObject())
        {
            return;
        }
    }

    public override void DefaultParameter()
    {

    }

    public void OnShowUI()
    {
        if (!IsCheckSuccess(true))
        {
            return;
        }
        ShowHideUI(true);
        ReflashUI();
    }

    public void OnHideUI()
    {
        ShowHideUI(false);
    }

    public void OnClickCloseBtn()
    {
        string sFunName = LOG_SCOPE + "OnClickCloseBtn:";
        if (m_IsShowLog)
        {
            Debug.Log(sFunName);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        OnHideUI();
    }

    public void OnClickGetRewardBtn()
    {
        string sFunName = LOG_SCOPE + "OnClickGetRewardBtn:";
        if (m_IsShowLog)
        {
            Debug.Log(sFunName);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        // Marked as seen before the request so the intro popup will not show again.
        LoginRewardBeginUI.m_bIsShowedUI = true;
        
        // The reward chain restarts from the first item each time rewards are claimed.
        m_nAutoGetRewardIndex = 0;

        OnLoginRewardWebAPI();
        OnHideUI();
    }

    void ReflashUI()
    {
        string sFunName = LOG_SCOPE;
        if (m_IsShowLog)
        {
            Debug.Log(sFunName);
        }

        // The login count is used directly as the reward table's day key.
        int nDay = m_PlayerInfo.LoginRewardCount;
        m_DayCountLabel.text = nDay.ToString();

        _HideAllItem();
        // nIndex ends as the number of shown items. It stays 3 if all three ids are nonzero; a
        // zero id at slot 1, for example, stops the loop with nIndex = 1.
        int nIndex = 3;
        for(int jj = 0; jj < 3; ++jj)
        {
            LoginRewardSlot theSlot = m_ItemList[jj] as LoginRewardSlot;
            // A null slot ends the refresh early, skipping the layout and tip.
            if (theSlot == null)
            {
                return;
            }

            uint unItemID = GetRewardItemID(nDay, jj);
            if (unItemID == 0)
            {
                nIndex = jj;
                break;
            }
            theSlot.OnShow(true);
            theSlot.RefreshIcon(unItemID);

            uint unItemCount = GetRewardItemCount(nDay, jj);
            theSlot.RefreshCount(unItemCount);
        }

        // 調整物品位置
        switch(nIndex)
        {
            case 1:
                UIHelper.SetUIPositionX(m_ItemList[0].gameObject, 0);
                break;
            case 2:
                UIHelper.SetUIPositionX(m_ItemList[0].gameObject, -61);
                UIHelper.SetUIPositionX(m_ItemList[1].gameObject, 61);
                break;
            case 3:
                UIHelper.SetUIPositionX(m_ItemList[0].gameObject, -122);
                UIHelper.SetUIPositionX(m_ItemList[1].gameObject, 0);
                UIHelper.SetUIPositionX(m_ItemList[2].gameObject, 122);
                break;
        }

        // 距離下個獎勵
        _RefreshTip();
    }

    void _HideAllItem()
    {
        foreach(LoginRewardSlot theSlot in m_ItemList)
        {
            theSlot.OnShow(false);
        }
    }

    void _RefreshTip()
    {
        string sFunName = LOG_SCOPE + "_RefreshTip:";
        // 距離「好東西」還有X天
        int nDay = m_PlayerInfo.LoginRewardCount;
        // E.g. day 25 → 3 days left; on day 28 or later the tip is cleared.
        int nRemainDay = BIG_REWARD_DAY_COUNT - nDay;
        if (nRemainDay <= 0)
        {
            m_TipLabel.text = string.Empty;
            return;
        }

        // 比較珍貴的獎勵，第一個固定，數量固定
        LoginRewardInfo theRewardTable = TableManager.GetLoginRewardInfo((uint)BIG_REWARD_DAY_COUNT);
        if (theRewardTable == null)
        {
            Debug.LogError(sFunName + "RewardTable is null, day=" + BIG_REWARD_DAY_COUNT);
            return;
        }

        if (theRewardTable.GetItem1 == 0)
        {
            Debug.LogError(sFunName + "id=0");
            return;
        }

        ItemTemplate theItem = TableManager.GetItemTemplate(theRewardTable.GetItem1);
        if (theItem == null)
        {
            Debug.LogError(sFunName + "!_Item, unItemID=" + theRewardTable.GetItem1);
            return;
        }

        // The format arguments are the item name, its count and the days left.
        m_TipLabel.text = StringTranslator.GetText("LOGIN_REWARD_TIP",
            theItem.Name,
            theRewardTable.GetNum1.ToString(),
            nRemainDay.ToString());
    }

    public void OnLoginRewardWebAPI()
    {
        string sFunName = LOG_SCOPE + "OnLoginRewardWebAPI:";
        if (m_IsShowLog)
        {
            Debug.Log(sFunName);
        }

        // Results come back as calls, by name, to methods on this gameObject.
        LoginRewardWebClientRequest theReq = new LoginRewardWebClientRequest();
        theReq.TargetGameObject = gameObject;
        theReq.SuccessCallback = LoginRewardWebAPISuccessFunctionName;
        theReq.FailCallback = LoginRewardWebAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(theReq);
    }

    public void OnLoginRewardWebAPISuccess(WebClientRequest Req)
    {
        string sFunName = LOG_SCOPE + "OnLoginRewardWebAPISuccess:";
        if (m_IsShowLog)
        {
            Debug.Log(sFunName);
        }

        LoginRewardWebClientRequest req = (LoginRewardWebClientRequest)Req;

        //判断通信是否成功，失败则直接返回失败弹框
        if (req.m_Result.Result != 1)//非1的均为错误情况
        {
            Main.GetInstance().ShowErrorMessageBox(Req, req.m_Result.Result);
            return;
        }

        // 成功
        if (m_IsShowLog)
        {
            Debug.Log("LoginRewardUI:" + "res=" + req.m_Result);
        }
        _ShowGetRewardMsgbox();
    }
    
    public void OnLoginRewardWebAPIFail(WebClientRequest Req)
    {
        string sFunName = LOG_SCOPE + "OnLoginRewardWebAPIFail:";
        Debug.LogError(sFunName);

        // 请求连接出错弹框
        Main.GetInstance().ShowLinkErrorMessageBox();
    }

    /// <summary>
    /// Returns 0 when the day row is missing or the index is 3 or more. Callers also read 0 as an
    /// empty slot, which ends both the slot loop and the reward chain.
    /// </summary>
    public static uint GetRewardItemID(int nDay, int nRewardIndex)
    {
        string sFunName = LOG_SCOPE + "GetRewardItemID:";
        LoginRewardInfo theRewardTable = TableManager.GetLoginRewardInfo((uint)nDay);
        if (theRewardTable == null)
        {
            Debug.LogError(sFunName + "RewardTable is null, day=" + nDay);
            return 0;
        }

        List<uint> RewardTableIDArray = new List<uint>();
        RewardTableIDArray.Add(theRewardTable.GetItem1);
        RewardTableIDArray.Add(theRewardTable.GetItem2);
        RewardTableIDArray.Add(theRewardTable.GetItem3);

        if (nRewardIndex >= RewardTableIDArray.Count)
        {
            Debug.LogError(sFunName + "out of range, RewardIndex=" + nRewardIndex);
            return 0;
        }

        return RewardTableIDArray[nRewardIndex];
    }

    /// <summary>
    /// Same lookup as GetRewardItemID but over the row's counts, with 0 returned on a missing row
    /// or bad index.
    /// </summary>
    public static uint GetRewardItemCount(int nDay, int nRewardIndex)
    {
        string sFunName = LOG_SCOPE + "GetRewardItemCount:";
        LoginRewardInfo theRewardTable = TableManager.GetLoginRewardInfo((uint)nDay);
        if (theRewardTable == null)
        {
            Debug.LogError(sFunName + "RewardTable is null, day=" + nDay);
            return 0;
        }

        List<uint> RewardTableCountArray = new List<uint>();
        RewardTableCountArray.Add(theRewardTable.GetNum1);
        RewardTableCountArray.Add(theRewardTable.GetNum2);
        RewardTableCountArray.Add(theRewardTable.GetNum3);

        if (nRewardIndex >= RewardTableCountArray.Count)
        {
            Debug.LogError(sFunName + "out of range, RewardIndex=" + nRewardIndex);
            return 0;
        }

        return RewardTableCountArray[nRewardIndex];
    }

    /// <summary>
    /// One step of the reward chain. It shows the entry at m_nAutoGetRewardIndex for the current
    /// login count, or stops when that entry's id is 0.
    /// </summary>
    void _ShowGetRewardMsgbox()
    {
        string sFunName = LOG_SCOPE + "_ShowGetRewardMsgbox:";
        if (m_IsShowLog)
        {
            Debug.Log(sFunName);
        }

        int nDay = m_PlayerInfo.LoginRewardCount;
        int nRewardIndex = m_nAutoGetRewardIndex;
        // 取出獎勵物品
        uint unItemId = GetRewardItemID(nDay, nRewardIndex);

        if (unItemId == 0)
        {
            if (m_IsShowLog)
            {
                Debug.Log(sFunName + "finish");
            }
            return;
        }

        uint unItemCount = GetRewardItemCount(nDay, nRewardIndex);

        GetInviteRewardMsgBoxRequest Req = new GetInviteRewardMsgBoxRequest();
        Req.m_eType = InviteFriendUI.ERewardType.ERT_Login;
        Req.m_nPostID = 0;
        Req.m_unRewardID = unItemId;
        Req.m_nRewardCount = (int)unItemCount;
        Req.m_CallBackGameObject = gameObject;
        Req.m_CallbackFunctionName = GetRewardMsgboxCallbackFunctionName;
        Req.m_CallbackArgu = null;

        Main.GetInstance().m_GetInviteRewardMessageBoxUI.OnShowMessageBoxUI(Req);
    }

    void OnGetRewardMsgboxCallback()
    {
        string sFunName = LOG_SCOPE + "OnGetRewardMsgboxCallback:";
        if (m_IsShowLog)
        {
            Debug.Log(sFunName);
        }

        // 只能取得3次
        if (m_nAutoGetRewardIndex >= 3)
        {
            return;
        }
        ++m_nAutoGetRewardIndex;

        WaitingUIRequest Req = new WaitingUIRequest();
        Req.m_CallBackGameObject = gameObject;
        Req.m_CallbackFunctionName = WaitMsgboxCallbackFunctionName;
        Req.m_CallbackArgu = null;

        // Waits WAIT_MESSAGE_BOX_SEC (1 s) before the waiting UI calls OnWaitMsgboxCallback, which
        // shows the next reward.
        Main.GetInstance().m_WaitingUI.ShowUIAndCallback(WAIT_MESSAGE_BOX_SEC, Req);
    }

    void OnWaitMsgboxCallback()
    {
        string sFunName = LOG_SCOPE + "OnWaitMsgboxCallback:";
        if (m_IsShowLog)
        {
            Debug.Log(sFunName);
        }

        _ShowGetRewardMsgbox();
    }
}
