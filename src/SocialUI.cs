/*
 * Runs the social menu, whose buttons open the friend list, friend requests, friend search or
 * invitation screens of SocialStage, and whose close button returns to the town stage. Each Update
 * polls a static flag pair, so the social-list web request goes out on the first poll and once
 * more after each NeedSocialListAPI call. Requests name their success and fail handlers by string
 * on this GameObject. A success result opens the matching SocialStage screen, other result codes
 * show Main's error box, and a failed connection shows a link error. A static debug flag lets two
 * buttons use local data instead of web requests.
 */
using UnityEngine;
using EntityLibrary;
using LitJson;

public class SocialUI : QuamezoRootUI
{
    public const string LOG_SCOPE = "SocialUI:";

    /// <summary>
    /// 获取好友訇息Web API - 函数名称,
    /// ＜param name="WebClientResponse" Value="WebClientResponse" />
    /// </summary>
    private const string GetSocialListWebAPIFunctionName = "OnGetSocialListWebAPI";

    /// <summary>
    /// 获取好友訇息Web API - 请求成功 函数名称,
    /// ＜param name="WebClientResponse" Value="WebClientResponse" />
    /// </summary>
    private const string GetSocialListWebAPISuccessFunctionName = "OnGetSocialListWebAPISuccess";

    /// <summary>
    /// 获取好友訇息Web API - 请求失败 函数名称,
    /// ＜param name="WebClientResponse" Value="WebClientResponse" />
    /// </summary>
    private const string GetSocialListWebAPIFailFunctionName = "OnGetSocialListWebAPIFail";

    /// <summary>
    /// 获取社交诉求訇息Web API - 函数名称,
    /// ＜param name="WebClientResponse" Value="WebClientResponse" />
    /// </summary> 
    private const string GetSocialMailInfoWebAPIFunctionName = "OnGetSocialMailInfoWebAPI";
    /// <summary>
    /// 获取社交诉求訇息Web API - 请求成功 函数名称,
    /// ＜param name="WebClientResponse" Value="WebClientResponse" />
    /// </summary>
    private const string GetSocialMailInfoWebAPISuccessFunctionName = "OnGetSocialMailInfoWebAPISuccess";
    /// <summary>
    /// 获取社交诉求訇息Web API - 请求失败 函数名称,
    /// ＜param name="WebClientResponse" Value="WebClientResponse" />
    /// </summary>
    private const string GetSocialMailInfoWebAPIFailFunctionName = "OnGetSocialMailInfoWebAPIFail";

    /// <summary>
    /// 好友搜寻
    /// </summary>
    private const string GetSocialStrangerListWebAPIFunctionName = "OnGetSocialStrangerListWebAPI";
    /// <summary>
    /// Success and fail handler names for the stranger search; each string equals a method name
    /// below and must change with it.
    /// </summary>
    private const string GetSocialStrangerListWebAPISuccessFunctionName = "OnGetSocialStrangerListWebAPISuccess";
    private const string GetSocialStrangerListWebAPIFailFunctionName = "OnGetSocialStrangerListWebAPIFail";
    /// <summary>
    /// 邀请好友分享连结
    /// </summary>
    private const string GetInviteLinkWebAPIFunctionName = "OnGetInviteLinkWebAPI";
    /// <summary>
    /// Handler names for the invite link request, matched to methods the same way.
    /// </summary>
    private const string GetInviteLinkWebAPISuccessFunctionName = "OnGetInviteLinkWebAPISuccess";
    private const string GetInviteLinkWebAPIFailFunctionName = "OnGetInviteLinkWebAPIFail";
    /// <summary>
    /// 邀请好友奖励
    /// </summary>
    private const string InvitedRewardWebAPIFunctionName = "OnInvitedRewardWebAPI";
    /// <summary>
    /// Handler names for the invitation reward request.
    /// </summary>
    private const string InvitedRewardWebAPISuccessFunctionName = "OnInvitedRewardWebAPISuccess";
    private const string InvitedRewardWebAPIFailFunctionName = "OnInvitedRewardWebAPIFail";

    /// <summary>
    /// Layout values, in GUI pixels, for the debug box drawn from OnGUI.
    /// </summary>
    private const float m_fDebugPosX = 100f;
    private const float m_fDebugPosY = 180f;
    private const float m_fDebugSizeX = 300f;
    private const float m_fDebugSizeY = 60f;
    private const float m_fDebugBoxPosX = 0f;
    private const float m_fDebugBoxPosY = 0f;
    private const float m_fDebugBoxSizeX = 400f;
    private const float m_fDebugBoxSizeY = 600f;
    private const float m_fDebugButtonPosY = 150f;
    private const float m_fDebugPageButtonWidth = 200f;
    private const float m_fDebugButtonWidth = 80f;
    private const float m_fDebugButtonHeight = 20f;
    private const float _fDebugStepY = 20f;

    /// <summary>
    /// Instance switches for the debug key handler and the debug box; both start off and no code
    /// here turns them on.
    /// </summary>
    private bool m_bDebugEnableKeyControl = false;
    private bool m_bDebugShowInfo = false;

    /// <summary>
    /// Static debug switches, all false by default. With m_bLocalData on, the request and search
    /// buttons open their lists without a web request.
    /// </summary>
    private static bool m_bLocalData = false;//sample data
    private static bool m_bDebugInfo = false;
    private static bool m_bIsAllVisited = false;//for debug use
    private static bool m_bIsFriendNpcUseDummyPic = false;//for debug use
    private static bool m_bIsFriendFBUseDummyPic = false;//for debug use
    /// <summary>
    /// Gates the verbose Debug.Log calls; error logs are written regardless.
    /// </summary>
    private static bool m_IsShowLog = false;
    /// <summary>
    /// Read-only views of the static debug flags for other classes. There are no setters, and
    /// nothing in this class assigns the fields, so they keep their initial values.
    /// </summary>
    public static bool LocalData
    {
        get
        {
            return m_bLocalData;
        }
    }

    public static bool DebugInfo
    {
        get
        {
            return m_bDebugInfo;
        }
    }

    public static bool IsAllVisited
    {
        get
        {
            return m_bIsAllVisited;
        }
    }

    public static bool IsFriendNpcUseDummyPic
    {
        get
        {
            return m_bIsFriendNpcUseDummyPic;
        }
    }

    public static bool IsFriendFBUseDummyPic
    {
        get
        {
            return m_bIsFriendFBUseDummyPic;
        }
    }

    void Start()
    {

    }

    void Update()
    {
        // Runs each frame while the component is enabled: debug keys first, then the pending
        // social-list request check, then the back key.
        DebugKeyControl();
        // Through CheckSocialListAPIFlag, the first frame this runs sends the list request.
        _HandleGetSocialListAPI();
        _HandleVirtualBackKey();
    }

    void OnGUI()
    {
        // Unity may call OnGUI several times per frame, once per GUI event; the debug box draws
        // only while m_bDebugShowInfo is on.
        _ShowDebugInfo();
    }

    private void _ShowDebugInfo()
    {
        if (!m_bDebugShowInfo)
        {
            return;
        }

        GUIStyle gs = new GUIStyle();

        gs.alignment = TextAnchor.MiddleLeft;
        // The box is drawn at the top-left corner, 300 wide (from m_fDebugSizeX) and 600 high.
        GUI.Box(new Rect(m_fDebugBoxPosX, m_fDebugBoxPosY, m_fDebugSizeX, m_fDebugBoxSizeY), string.Empty);

        _HandleDebugButton();
    }

    private void _HandleDebugButton()
    {
        // Draws one blank layout button 200 wide and 150 high; whether it was clicked is not read.
        GUILayout.Button("  ", GUILayout.Width(m_fDebugPageButtonWidth), GUILayout.Height(m_fDebugButtonPosY));
    }

    private void DebugKeyControl()
    {
        // Key control is off by default, so this returns at once; the F1 release branch also only
        // returns.
        if (!m_bDebugEnableKeyControl)
        {
            return;
        }

        if (Input.GetKeyUp(KeyCode.F1))
        {
            return;
        }
    }

    public override void InitByAwake()
    {
        m_IsEnableBackgroundUI = true;
    }
    #region implemented abstract members of QuamezoUI

    /// <summary>
    /// 检查游戏物件訚息
    /// </summary>
    public override bool CheckGameObject()
    {
        string _LOG_SCOPE = LOG_SCOPE;
        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE);

        // No scene references are required, so the object check always passes.
        return true;
    }

    /// <summary>
    /// 检查数据
    /// </summary>
    public override bool CheckData()
    {
        string _LOG_SCOPE = LOG_SCOPE;
        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE);

        // No data is needed before showing, so this always passes.
        return true;
    }

    /// <summary>
    /// 介面的默认状态
    /// </summary>
    public override void DefaultUI()
    {
        string _LOG_SCOPE = LOG_SCOPE;
        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE);
        if (!CheckGameObject())
        {
            return;
        }
    }

    /// <summary>
    /// 重置参数为预设值
    /// </summary>
    public override void DefaultParameter()
    {

    }
    #endregion

    /// <summary>
    /// 显示UI
    /// </summary>
    public void OnShowSocialUI()
    {
        string _LOG_SCOPE = LOG_SCOPE + "OnShowSocialUI, ";
        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE);

        if (m_IsShowLog)
        {
            // Logs the player's UID from GameClient when logging is on.
            Debug.Log(_LOG_SCOPE + "player uid=" + GameClient.GetGameClient().PlayerInfoData.Uid);
        }

        if (!this.IsCheckSuccess(true))
        {
            return;
        }

        // The menu is shown first; after a recorded friend visit, the branch below hides it again
        // by opening the friend list.
        this.ShowHideUI(true);
        ReflashUI();

        //check is visited for friend
        if (FriendVisitResultPrefs.GetInstance().IsVisit)
        {
            // When FriendVisitResultPrefs records a visit, the waiting UI is closed and the friend
            // list opens, which hides this menu.
            Main.GetInstance().m_WaitingUI.ShowUI(false);
            this.OnClickFriendListUIButton();
        }
        // Cleared on every show, whether or not it was set, so the jump to the friend list happens
        // once per recorded visit.
        FriendVisitResultPrefs.GetInstance().ClearResult();

    }

    /// <summary>
    /// 隐藏UI
    /// </summary>
    public void OnHideSocialUI()
    {
        string _LOG_SCOPE = LOG_SCOPE + "OnHideSocialUI, ";
        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE);
        ShowHideUI(false);

    }

    /// <summary>
    /// 点选 关闭按钮
    /// </summary>
    public void OnClickCloseUIButton()
    {
        string _LOG_SCOPE = LOG_SCOPE + "OnClickCloseUIButton";
        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE);
        if (!this.IsCheckSuccess(true))
        {
            return;
        }
        // Leaves the social scene for the town stage; this menu is not hidden first.
        Main.GetInstance().ChangeStage((IStage)TownStage.GetInstance());

    }

    /// <summary>
    /// 好友列表按钮
    /// </summary>
    public void OnClickFriendListUIButton()
    {
        string _LOG_SCOPE = LOG_SCOPE + "OnClickFriendListUIButton";
        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE);

        if (!this.IsCheckSuccess(true))
        {
            return;
        }

        // Each menu button hides the menu before opening its sub-screen.
        this.OnHideSocialUI();
        SocialStage.GetInstance().m_FriendListUI.OnShowFriendUI();
    }

    /// <summary>
    /// 好友诉求按钮
    /// </summary>
    public void OnClickFriendAskUIButton()
    {
        string _LOG_SCOPE = LOG_SCOPE + "OnClickFriendAskUIButton";
        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE);

        if (!this.IsCheckSuccess(true))
        {
            return;
        }

        this.OnHideSocialUI();

        // With local sample data the list opens at once. Otherwise the mail info request is sent
        // and the list opens only in its success handler, so after a failed request the menu stays
        // hidden and only an error box shows.
        if (m_bLocalData)
        {
            SocialStage.GetInstance().m_AskFriendListUI.OnShowFriendUI();
        }
        else
        {
            this.OnGetSocialMailInfoWebAPI();//get external data
        }
    }

    /// <summary>
    /// 邀请好友通知
    /// </summary>
    public void OnClickInviteFriendUIButton()
    {
        string _LOG_SCOPE = LOG_SCOPE + "OnClickInviteFriendUIButton";
        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE);

        if (!this.IsCheckSuccess(true))
        {
            return;
        }

        this.OnHideSocialUI();
        // When SocialNoticeUI says its message box is to be skipped, the invite screen opens
        // directly; otherwise the notice is shown first.
        if (SocialNoticeUI.IsIgnoreMsgbox() == true)
        {
            SocialStage.GetInstance().m_InviteFriendUI.OnShowInviteFriendUI();
        }
        else
        {
            SocialStage.GetInstance().m_SocialNoticeUI.OnShowSocialNoticeUI();
        }
    }

    /// <summary>
    /// 搜寻好友按钮
    /// </summary>
    public void OnClickSearchFriendUIButton()
    {
        string _LOG_SCOPE = LOG_SCOPE + "OnClickSearchFriendUIButton";
        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE);
        if (!this.IsCheckSuccess(true))
        {
            return;
        }

        this.OnHideSocialUI();

        // Same split as the request button: local data opens the search list at once, and
        // otherwise the stranger list request opens it on success.
        if (m_bLocalData)
        {
            SocialStage.GetInstance().m_SearchFriendUI.OnShowFriendUI();
        }
        else
        {
            this.OnGetSocialStrangerListWebAPI();//get external data
        }
    }

    /// <summary>
    /// 实现虚拟Back键
    /// </summary>
    private void _HandleVirtualBackKey()
    {
        string _LOG_SCOPE = "SocialUI:_HandleVirtualBackKey:";
        // Acts only when the helper lets this UI take the virtual back key.
        if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
        {
            return;
        }
        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE + "press");

        // Back behaves like the close button and loads the town stage.
        this.OnClickCloseUIButton();
    }

    /// <summary>
    /// Static, so both flags are shared by all SocialUI instances and outlive stage changes.
    /// m_bSendAPI marks that the first list request has gone out, and m_bNeedSocialListAPI asks for
    /// another one.
    /// </summary>
    private static bool m_bSendAPI = false;
    private static bool m_bNeedSocialListAPI = false;

    /// <summary>
    /// Can be called from anywhere; the request is sent on the next SocialUI Update that runs.
    /// Several calls before then collapse into one request, since the flag is a single bool.
    /// </summary>
    public static void NeedSocialListAPI()
    {
        m_bNeedSocialListAPI = true;        
    }

    /// <summary>
    /// Returns true once for the very first call, then once after each NeedSocialListAPI. For
    /// example, the first frame returns true, the second false, and after NeedSocialListAPI the
    /// third returns true and the fourth false.
    /// </summary>
    public static  bool CheckSocialListAPIFlag()
    {        
        if (!m_bSendAPI)
        {
            m_bSendAPI = true;
            // A request made before the first send is covered by that send, so its flag is
            // cleared.
            m_bNeedSocialListAPI = false;
            return true;
        }

        if (m_bNeedSocialListAPI)
        {
            m_bNeedSocialListAPI = false;
            return true;
        }        
        return false;
    }

    private void _HandleGetSocialListAPI()
    {
        if (CheckSocialListAPIFlag())
        {
            // Sends the social list request only when the flag check says one is due.
            this.OnGetSocialListWebAPI();
        }
    }

    #region 获取社交好友列表 -Web API-
    /// <summary>
    /// 获取社交列表訊息 -WebAPI-
    /// </summary>
    public void OnGetSocialListWebAPI()
    {
        if (m_IsShowLog)
            Debug.Log("SocialUI:OnGetSocialListWebAPI");

        SociaListWebClientRequest _Request = new SociaListWebClientRequest();
        // Handlers are found on this GameObject by the method names in the constants.
        _Request.TargetGameObject = base.gameObject;
        _Request.SuccessCallback = GetSocialListWebAPISuccessFunctionName;
        _Request.FailCallback = GetSocialListWebAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(_Request);
    }
    #endregion /*获取社交好友列表 --Web API*/

    /// <summary>
    /// 初始化社交好有列表
    /// </summary>
    public void OnGetSocialListWebAPISuccess(WebClientRequest Req)
    {
        if (m_IsShowLog)
            Debug.Log("SocialUI:OnGetSocialListWebAPISuccess");

        SociaListWebClientRequest _Request = (SociaListWebClientRequest)Req;
        // A success result leads to no further step here; any other result code shows Main's error
        // box for this request.
        if (_Request.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, _Request.m_Result.Result);
        }
    }

    /// <summary>
    /// 处理 初始化社交好友列表 - Web API - 请求失败
    /// </summary>
    public void OnGetSocialListWebAPIFail(WebClientRequest Req)
    {
        Debug.LogError("SocialUI:OnGetSocialListWebAPIFail");
        // A failure to reach the server shows the link error box rather than a result-code
        // message.
        Main.GetInstance().ShowLinkErrorMessageBox();
    }

    #region 社交诉求訇息 -Web API-
    /// <summary>
    /// 获取社交诉求訇息 - WebAPI-
    /// </summary>
    public void OnGetSocialMailInfoWebAPI()
    {
        if (m_IsShowLog)
            Debug.Log("SocialUI:OnGetSocialMailInfoWebAPI");

        SocialMailInfoWebClientRequest _Request = new SocialMailInfoWebClientRequest();
        _Request.TargetGameObject = base.gameObject;
        _Request.SuccessCallback = GetSocialMailInfoWebAPISuccessFunctionName;
        _Request.FailCallback = GetSocialMailInfoWebAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(_Request);
    }
    #endregion  /* 请求好友信箱訊息 -Web API- */

    /// <summary>
    /// 处理 获取社交诉求信箱訇息 - Web API - 请求成功
    /// </summary>
    /// <param name="Req"></param>
    public void OnGetSocialMailInfoWebAPISuccess(WebClientRequest Req)
    {
        if (m_IsShowLog)
            Debug.Log("SocialUI:OnGetSocialMailInfoWebAPISuccess");

        SocialMailInfoWebClientRequest _Request = (SocialMailInfoWebClientRequest)Req;
        if (_Request.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            // The friend request list opens only after the mail info arrives with a success
            // result.
            SocialStage.GetInstance().m_AskFriendListUI.OnShowFriendUI();
        }
        else
        {
            // The menu was hidden before sending, so on this path only the error box is visible.
            Main.GetInstance().ShowErrorMessageBox(Req, _Request.m_Result.Result);
        }

    }


    /// <summary>
    /// 处理 初始化社交诉求信箱訇息 - Web API - 请求失败
    /// </summary>
    public void OnGetSocialMailInfoWebAPIFail(WebClientRequest Req)
    {
        Debug.LogError("SocialUI:OnGetSocialMailInfoWebAPIFail");
        Main.GetInstance().ShowLinkErrorMessageBox();
    }


    #region 搜寻陌生人 -Web API-
    /// <summary>
    /// 搜寻陌生人
    /// </summary>
    public void OnGetSocialStrangerListWebAPI()
    {
        string _LOG_SCOPE = LOG_SCOPE + "OnGetSocialStrangerListWebAPI:";
        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE);

        // Takes no parameters; handlers are named by the stranger-list constants.
        SocialStrangerListWebClientRequest _Request = new SocialStrangerListWebClientRequest();
        _Request.TargetGameObject = base.gameObject;
        _Request.SuccessCallback = GetSocialStrangerListWebAPISuccessFunctionName;
        _Request.FailCallback = GetSocialStrangerListWebAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(_Request);
    }
    #endregion /*搜寻陌生人 -Web API-*/

    /// <summary>
    /// 初始化搜寻陌生人列表
    /// </summary>
    public void OnGetSocialStrangerListWebAPISuccess(WebClientRequest Req)
    {
        string _LOG_SCOPE = LOG_SCOPE + "OnGetSocialStrangerListWebAPISuccess:";
        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE);
        SocialStrangerListWebClientRequest _Request = (SocialStrangerListWebClientRequest)Req;
        if (_Request.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            // The search screen opens only on a success result.
            SocialStage.GetInstance().m_SearchFriendUI.OnShowFriendUI();
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, _Request.m_Result.Result);
        }
    }

    /// <summary>
    /// 处理 初始化搜寻陌生人列表 - Web API - 请求失败
    /// </summary>
    public void OnGetSocialStrangerListWebAPIFail(WebClientRequest Req)
    {
        string _LOG_SCOPE = LOG_SCOPE + "OnGetSocialStrangerListWebAPIFail:";
        Debug.LogError(_LOG_SCOPE);
        // Link failure: the menu stays hidden and the link error box shows.
        Main.GetInstance().ShowLinkErrorMessageBox();
    }

    #region 邀请好友分享 -Web API- (OnGetInviteLinkWebAPI , OnGetInviteLinkWebAPISuccess , OnGetInviteLinkWebAPIFail)

    /// <summary>
    /// 邀请好友分享连结
    /// </summary>
    public void OnGetInviteLinkWebAPI(InviteLinkWebClientRequest.EInviteType eType)
    {
        string _LOG_SCOPE = LOG_SCOPE + "OnGetInviteLinkWebAPI:";
        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE);

        // The invite type is passed to the request; its result is handled by the invite link
        // handlers.
        InviteLinkWebClientRequest _Request = new InviteLinkWebClientRequest(eType);
        _Request.TargetGameObject = base.gameObject;
        _Request.SuccessCallback = GetInviteLinkWebAPISuccessFunctionName;
        _Request.FailCallback = GetInviteLinkWebAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(_Request);
    }

    /// <summary>
    /// 邀请好友分享连结
    /// </summary>
    public void OnGetInviteLinkWebAPISuccess(WebClientRequest Req)
    {
        string _LOG_SCOPE = LOG_SCOPE + "OnGetInviteLinkWebAPISuccess:";
        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE);

        InviteLinkWebClientRequest _Request = (InviteLinkWebClientRequest)Req;
        if (_Request.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            if (m_IsShowLog)
                Debug.Log(LOG_SCOPE + "OnGetInviteLinkWebAPISuccess, res=" + _Request.m_Result.ToString());
            // The returned Url goes into the mail body wrapped as url=[...]. Subject and body both
            // pass through SMSPlugin.ReplaceURLSpaceString before being handed to
            // SMSPlugin.SendEMail.
            SMSPlugin.SendEMail(SMSPlugin.ReplaceURLSpaceString("test install"), SMSPlugin.ReplaceURLSpaceString("url=[" + _Request.m_Result.Url + "]"));
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, _Request.m_Result.Result);
        }
    }

    /// <summary>
    /// 邀请好友分享连结
    /// </summary>
    public void OnGetInviteLinkWebAPIFail(WebClientRequest Req)
    {
        string _LOG_SCOPE = LOG_SCOPE + "OnGetInviteLinkWebAPIFail:";
        Debug.LogError(_LOG_SCOPE);
        Main.GetInstance().ShowLinkErrorMessageBox();
    }

    public void SendInviteCode()
    {
        // Sends the install argument held by InstallArgumentPlugin as the UID for the invitation
        // reward request.
        this.OnInvitedRewardWebAPI(InstallArgumentPlugin.GetInstance().m_sArgu);
    }


    #endregion /*邀请好友分享 -Web API-*/


    #region 邀请好友奖励 -Web API- (OnInvitedRewardWebAPI , OnInvitedRewardWebAPISuccess , OnInvitedRewardWebAPIFail)
    /// <summary>
    /// 邀请好友奖励
    /// </summary>
    public void OnInvitedRewardWebAPI(string sUID)
    {
        string _LOG_SCOPE = LOG_SCOPE + "OnInvitedRewardWebAPI:";
        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE + "sUID=" + sUID);

        // The UID string goes into the request exactly as given.
        InvitedRewardWebClientRequest _Request = new InvitedRewardWebClientRequest(sUID);
        _Request.TargetGameObject = base.gameObject;
        _Request.SuccessCallback = InvitedRewardWebAPISuccessFunctionName;
        _Request.FailCallback = InvitedRewardWebAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(_Request);
    }

    /// <summary>
    /// 邀请好友奖励
    /// </summary>
    public void OnInvitedRewardWebAPISuccess(WebClientRequest Req)
    {
        string _LOG_SCOPE = LOG_SCOPE + "OnInvitedRewardWebAPISuccess:";
        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE);

        InvitedRewardWebClientRequest _Request = (InvitedRewardWebClientRequest)Req;
        // A success result is only logged, and only when logging is on; other result codes show
        // the error box.
        if (_Request.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            if (m_IsShowLog)
                Debug.Log(LOG_SCOPE + "res=" + _Request.m_Result.ToString());
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, _Request.m_Result.Result);
        }
    }

    /// <summary>
    /// 邀请好友奖励
    /// </summary>
    public void OnInvitedRewardWebAPIFail(WebClientRequest Req)
    {
        string _LOG_SCOPE = LOG_SCOPE + "OnInvitedRewardWebAPIFail:";
        Debug.LogError(_LOG_SCOPE);
        // Link failure shows the shared link error box.
        Main.GetInstance().ShowLinkErrorMessageBox();
    }
    #endregion /*邀请好友奖励 -Web API-*/

    /// <summary>
    /// 刷新游戏介面和数据(UI)
    /// </summary>
    private void ReflashUI()
    {
        // This menu has no fields to fill, so refreshing only logs when logging is on.
        string _LOG_SCOPE = LOG_SCOPE;
        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE);

    }

}
