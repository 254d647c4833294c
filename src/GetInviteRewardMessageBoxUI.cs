/*
 * Shows a message box announcing a reward and, in a separate call, grants reward items.
 * GetInviteRewardMsgBoxRequest carries the reward kind, a post ID, an explicit item ID and count,
 * and an optional callback for closing. OnShowMessageBoxUI stores the request, shows the box, and
 * ReflashUI fills the text, icon and count for that kind, from parameter tables or from the
 * request itself. OnClickCloseUIButton fires the stored callback and then hides the box.
 * HandleGetReward adds items to GameClient from the same table sources, but it is never called
 * when the box is shown, so callers must invoke it themselves. For mail and login rewards it
 * grants nothing.
 */
using UnityEngine;
using EntityLibrary;

/// <summary>
/// Only some fields apply to each reward kind. m_nPostID is read only for ERT_FB_PUSH, and
/// m_unRewardID with m_nRewardCount only for ERT_MAIL and ERT_Login. The default ERT_MAX matches no
/// case, so the box text stays as DefaultUI left it and nothing is granted.
/// </summary>
public class GetInviteRewardMsgBoxRequest
{
    public int m_nPostID = 0;
    public uint m_unRewardID = 0;
    public int m_nRewardCount = 0;
    public InviteFriendUI.ERewardType m_eType = InviteFriendUI.ERewardType.ERT_MAX;
    /// <summary>
    /// When a GameObject and function name are both set, the close button sends that message with
    /// m_CallbackArgu before the box hides.
    /// </summary>
    public GameObject m_CallBackGameObject = null;
    public string m_CallbackFunctionName = string.Empty;
    public System.Object m_CallbackArgu = null;
}




public class GetInviteRewardMessageBoxUI : QuamezoRootUI
{
    #region define
    public const string LOG_SCOPE = "GetInviteRewardMessageBoxUI:";
    #endregion

    #region function

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame for the virtual back key.
        _HandleVirtualBackKey();
    }

    #region 虛擬返回鍵

    /// <summary>
    /// The back key press is only logged; it does not close this box.
    /// </summary>
    private void _HandleVirtualBackKey()
    {
        string _sTag = "GetInviteRewardMessageBoxUI:_HandleVirtualBackKey:";
        if (QuamezoHelper.IsUIAcceptVirtualBackBtn(this) == false)
        {
            return;
        }

        if (true == m_IsShowLog)
        {
            Debug.Log(_sTag + "press");
        }
    }
    #endregion

    #endregion




    #region variable

    private static bool m_IsShowLog = false;
	#endregion




    #region UI
    /// <summary>
    /// 訊息
    /// </summary>
    public UILabel m_ContentUILabel;

    /// <summary>
    /// 獎勵道具
    /// </summary>
    public UISprite m_ItemIcon;

    /// <summary>
    /// 獎勵數量
    /// </summary>
    public UILabel m_ItemCountLabel;
    #endregion




    /// <summary>
    /// Kept after showing so OnClickCloseUIButton can fire the caller's callback.
    /// </summary>
    private GetInviteRewardMsgBoxRequest m_Request;
    #region UI Main function
    public override void InitByAwake()
    {
        m_IsEnableBackgroundUI = false;
    }
	/// <summary>
	/// 用來檢查物件是否完整(放在UI Awake 就好)
	/// </summary>
	public override bool CheckGameObject()
	{	
		string _sTag = LOG_SCOPE;

		if (true == m_IsShowLog)
		{
			Debug.Log(_sTag);
		}

		// All three serialized references must be assigned; DefaultUI stops early when this fails.
		if(m_ContentUILabel == null || m_ItemIcon == null || m_ItemCountLabel == null )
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

		if(!CheckGameObject())
		{
			return;
		}

        m_ContentUILabel.text = string.Empty;
        // The icon starts hidden and only reappears when _RefreshItemIcon finds the item.
        m_ItemIcon.gameObject.SetActive(false);
        m_ItemCountLabel.text = string.Empty;

    }


	/// <summary>
	/// 預設參數
	/// </summary>
	public override void DefaultParameter()
	{
		   
	}
	#endregion



    #region function

    /// <summary>
    /// 顯示訊息盒
    /// </summary>
    public void OnShowMessageBoxUI(GetInviteRewardMsgBoxRequest Req)
    {
        string _sTag = "GetInviteRewardMessageBoxUI:OnShowMessageBoxUI:";
        if (true == m_IsShowLog)
        {
            Debug.Log(_sTag);
        }

        // Stored before the check, so the close button uses this request even if showing fails.
        m_Request = Req;

        if (false == IsCheckSuccess(true)) return;

        ShowHideUI(true);
        ReflashUI(Req);
    }

    /// <summary>
    /// 隱藏訊息盒
    /// </summary>
    public void OnHideMessageBoxUI()
    {
        string _sTag = "GetInviteRewardMessageBoxUI:OnHideMessageBoxUI:";
        if (true == m_IsShowLog)
        {
            Debug.Log(_sTag);
        }

        ShowHideUI(false);
    }


    #region Click
    /// <summary>
    /// 按下訊息盒Close按鈕
    /// </summary>
    public void OnClickCloseUIButton()
    {
        string _sTag = LOG_SCOPE;

        if (true == m_IsShowLog)
        {
            Debug.Log(_sTag);
        }

        if (false==IsCheckSuccess(true)) return;

        //Close訊息盒的時候通知別人
        if (m_Request != null && m_Request.m_CallBackGameObject != null && m_Request.m_CallbackFunctionName != string.Empty)
        {
            m_Request.m_CallBackGameObject.SendMessage(m_Request.m_CallbackFunctionName, m_Request.m_CallbackArgu);
        }

        // Hiding comes after the callback, so the receiver runs while the box is still shown.
        OnHideMessageBoxUI();
    }

    /// <summary>
    /// 給予獎勵
    /// </summary>
    public void HandleGetReward(GetInviteRewardMsgBoxRequest Req)
    {
        string _sTag = "GetInviteRewardMessageBoxUI:HandleGetReward:";

        if (m_IsShowLog)
        {
            Debug.Log(_sTag + "type=" + Req.m_eType);
        }

        // Each reward kind takes its item and count from the same source that ReflashUI displays,
        // so the shown and granted rewards agree.
        switch (Req.m_eType)
        {
            case InviteFriendUI.ERewardType.ERT_ENTERTAIN:
                {
                    // Entertain and Facebook-bind rewards both use the invited-reward item and
                    // count from ParameterData.
                    EItemID eType = (EItemID)TableManager.GetParameterData().InvitedRewardItem;
                    int nCount = TableManager.GetParameterData().InvitedRewardNum;
                    HandleGetReward(eType, nCount);
                }
                break;
            case InviteFriendUI.ERewardType.ERT_FRIEND_5:
            case InviteFriendUI.ERewardType.ERT_FRIEND_15:
            case InviteFriendUI.ERewardType.ERT_FRIEND_30:
            case InviteFriendUI.ERewardType.ERT_FRIEND_50:
                {
                    // The enum value of a friend tier (1 to 4) is the InviteAccumulation key;
                    // ERT_FRIEND_15, for example, reads row 2. Only GetItem1 and GetNum1 are
                    // granted.
                    InviteAccumulation Info = TableManager.GetInviteAccumulation((uint)Req.m_eType);
                    if (Info == null)
                    {
                        Debug.LogError(_sTag + "!_Info");
                        return;
                    }
                    EItemID eType = (EItemID)Info.GetItem1;
                    int nCount = (int)Info.GetNum1;
                    HandleGetReward(eType, nCount);
                }
                break;
            case InviteFriendUI.ERewardType.ERT_FB_PUSH:
                {
                    // Keyed by the request's post ID; a missing row logs and grants nothing.
                    FacebookPostConfig Info = TableManager.GetFacebookPostConfig((uint)Req.m_nPostID);
                    if (Info == null)
                    {
                        Debug.Log(LOG_SCOPE + "!_Info, PostID=" + Req.m_nPostID);
                        return;
                    }
                    EItemID eType = (EItemID)Info.GetItem;
                    int nCount = (int)Info.GetNum;
                    HandleGetReward(eType, nCount);
                }
                break;
            case InviteFriendUI.ERewardType.ERT_FB_BIND:
                {
                    EItemID eType = (EItemID)TableManager.GetParameterData().InvitedRewardItem;
                    int nCount = TableManager.GetParameterData().InvitedRewardNum;
                    HandleGetReward(eType, nCount);
                }
                break;
            // Mail and login rewards are only displayed here; this method grants them nothing.
            case InviteFriendUI.ERewardType.ERT_MAIL:
            case InviteFriendUI.ERewardType.ERT_Login:
                break;
        }
    }


    /// <summary>
    /// Adds nCount of the item, using the enum value as the item ID.
    /// </summary>
    private void HandleGetReward(EItemID eType, int nCount)
    {
        GameClient.GetGameClient().AddItemByItemID((uint)eType, nCount);
    }
    #endregion



    private void ReflashUI(GetInviteRewardMsgBoxRequest Req)
    {
        string _sTag = LOG_SCOPE;

        if (true == m_IsShowLog)
        {
            Debug.Log(_sTag);
        }

        // Uses the same per-kind sources as HandleGetReward; any kind not listed leaves the labels
        // unchanged.
        switch (Req.m_eType)
        {
            case InviteFriendUI.ERewardType.ERT_ENTERTAIN:
                {
                    string sCondition = StringTranslator.GetText("SOCIAL_INVITE_ENTERTAIN_CONDITION");
                    // The condition text is localized first and inserted into the shared
                    // reward-content text.
                    m_ContentUILabel.text = StringTranslator.GetText("SOCIAL_INVITE_GET_REWARD_CONTENT", sCondition);

                    _RefreshItemIcon((uint)TableManager.GetParameterData().InvitedRewardItem);

                    string strCount = TableManager.GetParameterData().InvitedRewardNum.ToString();
                    m_ItemCountLabel.text = "x" + strCount;

                }
                break;
            case InviteFriendUI.ERewardType.ERT_FRIEND_5:
            case InviteFriendUI.ERewardType.ERT_FRIEND_15:
            case InviteFriendUI.ERewardType.ERT_FRIEND_30:
            case InviteFriendUI.ERewardType.ERT_FRIEND_50:
                {
                    InviteAccumulation Info = TableManager.GetInviteAccumulation((uint)Req.m_eType);
                    if (Info == null)
                    {
                        Debug.LogError(_sTag + "!_Info");
                        return;
                    }
                    // The tier's required invite count is shown in the condition text.
                    m_ContentUILabel.text = StringTranslator.GetText("SOCIAL_INVITE_REWARD_CONDITION", Info.RequireInvite.ToString());

                    _RefreshItemIcon(TableManager.GetInviteAccumulation((uint)Req.m_eType).GetItem1);

                    string strCount = TableManager.GetInviteAccumulation((uint)Req.m_eType).GetNum1.ToString();
                    m_ItemCountLabel.text = "x" + strCount;
                }
                break;
            case InviteFriendUI.ERewardType.ERT_FB_PUSH:
                {
                    FacebookPostConfig Info = TableManager.GetFacebookPostConfig((uint)Req.m_nPostID);
                    if (Info == null)
                    {
                        Debug.Log(_sTag + "!_Info, PostID=" + Req.m_nPostID);
                        return;
                    }
                    // The Facebook post reward shows a fixed condition text; only the item and
                    // count come from the post's row.
                    m_ContentUILabel.text = StringTranslator.GetText("SOCIAL_FB_POST_REWARD_CONDITION");
                    _RefreshItemIcon(Info.GetItem);

                    string strCount = Info.GetNum.ToString();
                    m_ItemCountLabel.text = "x" + strCount;
                }
                break;
            case InviteFriendUI.ERewardType.ERT_FB_BIND:
                {
                    string sCondition = StringTranslator.GetText("SOCIAL_FB_BIND_REWARD_CONDITION");
                    m_ContentUILabel.text = StringTranslator.GetText("SOCIAL_INVITE_GET_REWARD_CONTENT", sCondition);

                    _RefreshItemIcon((uint)TableManager.GetParameterData().InvitedRewardItem);

                    string strCount = TableManager.GetParameterData().InvitedRewardNum.ToString();
                    m_ItemCountLabel.text = "x" + strCount;
                }
                break;
            case InviteFriendUI.ERewardType.ERT_MAIL:
                {
                    m_ContentUILabel.text = StringTranslator.GetText("MAIL_GET_ITEM_PROMPT");

                    // Mail and login rewards show the item and count carried in the request
                    // itself.
                    _RefreshItemIcon(Req.m_unRewardID);

                    string strCount = Req.m_nRewardCount.ToString();
                    
                    m_ItemCountLabel.text = "x" + strCount;
                }
                break;
            case InviteFriendUI.ERewardType.ERT_Login:
                {
                    m_ContentUILabel.text = StringTranslator.GetText("LOGIN_REWARD_GET_ITEM_PROMPT");

                    _RefreshItemIcon(Req.m_unRewardID);

                    string strCount = Req.m_nRewardCount.ToString();

                    m_ItemCountLabel.text = "x" + strCount;

                }
                break;
        }


    }


    private void _RefreshItemIcon(uint unItemID)
    {
        string _sTag = "GetInviteRewardMessageBoxUI:_RefreshItemIcon:";

        // Hidden first, so an unknown item ID leaves the icon hidden with only an error logged.
        m_ItemIcon.gameObject.SetActive(false);

        ItemTemplate ItemInfo = TableManager.GetItemTemplate(unItemID);
        if (ItemInfo == null)
        {
            Debug.LogError(_sTag + "!_Item, unItemID=" + unItemID);
            return;
        }

        m_ItemIcon.gameObject.SetActive(true);

        // Swaps in the item's picture and resizes the sprite to its pixel size.
        UIHelper.ChangePicAndMakePixelPerfect(m_ItemIcon, ItemInfo.Pic, true);
    }

    #endregion
}
