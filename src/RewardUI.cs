/*
 * Shows a grid of reward items from an adventure, a mission or a caller's list, and lets the
 * player accept or share a Facebook post. Each show method stores the item list and any callback
 * target, runs the base check, shows the root, and rebuilds the grid from scratch. Accepting sends
 * the stored callback message to its target, then hides the UI. Sharing checks the Facebook login
 * setting and post quota, subscribes SendFacebookFeedResult, and posts a feed. Each branch after
 * the feed result, including the web reward request's callbacks, ends in OnClickAcceptUIButton.
 */
using System;
using System.Collections;
using UnityEngine;
using EntityLibrary;

///////////////////////////////////////////////////////////////////////////////
//
// Mog UI
// RewardUI.cs
//
///////////////////////////////////////////////////////////////////////////////
public class RewardUI : QuamezoRootUI
{
    public const string LOG_SCOPE = "RewardUI:";

    /// <summary>
    /// ReflashUI casts every element to RewardItemData, so the list must hold only that type or
    /// nulls.
    /// </summary>
    private ArrayList m_ItemList;

    /// <summary>
    /// Target and method name for SendMessage on accept; the mission path clears both, so accepting
    /// there only hides.
    /// </summary>
    private GameObject m_CallBackObj;
    private string m_CallBackFunction;
    /// <summary>
    /// When non-null, passed as the callback message's argument; otherwise the message is sent with
    /// no argument.
    /// </summary>
    private object m_Msg;

    //e UI component
    public UIGrid m_RewardUIGrid;
    public RewardItemTemplate m_RewardItemTemplate;
    public GameObject m_AdvTitileUI;
    public GameObject m_MissionTitileUI;

    private static bool m_IsShowLog = false;

    /// <summary>
    /// The web request calls back by these method names on this GameObject, so they must match the
    /// two handler methods below.
    /// </summary>
    private const string FBPostRewardAPISuccessFunctionName = "OnFBPostRewardAPISuccess";
    private const string FBPostRewardAPIFailFunctionName = "OnFBPostRewardAPIFail";

    /// <summary>
    /// Set by the adventure and mission show methods and read when sharing; OnShowRewardUI leaves
    /// the value from the last typed show.
    /// </summary>
    private bool m_bIsShowByAdventure;

    void Start()
    {
        
    }

    public void OnDestroy()
    {
        // Unsubscribes on destroy so the plugin does not call back into a destroyed UI.
        if (FacebookPlugin.Instance)
            FacebookPlugin.Instance.m_SendFacebookFeedResult -= SendFacebookFeedResult;
    }

    void Update()
    {
        this._HandleVirtualBackKey();
    }

    /////////////////////////////////////////////////////////////////
    // Init
    /////////////////////////////////////////////////////////////////
    public override void InitByAwake()
    {

    }

    /////////////////////////////////////////////////////////////////
    // Check / Default
    /////////////////////////////////////////////////////////////////
    public override bool CheckGameObject()
    {
        string sFunctionHead = LOG_SCOPE;
        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead);

        if (  false == m_RewardUIGrid 
            || false == m_RewardItemTemplate
            || false == m_AdvTitileUI
            || false == m_MissionTitileUI)
        {
            Debug.LogError(sFunctionHead + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    public override bool CheckData()
    {
        string sFunctionHead = LOG_SCOPE;
        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead);

        if (null == m_ItemList)
        {
            Debug.LogError(sFunctionHead + "Data == null");
            return false;
        }
        
        return true;
    }

    public override void DefaultUI()
    {
        string sFunctionHead = LOG_SCOPE;
        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead);

        if (false == this.CheckGameObject())
            return;

        // Clears every item from the grid and hides both titles.
        UIHelper.DestoryChilds(this.m_RewardUIGrid.gameObject);

        this.m_AdvTitileUI.SetActive(false);
        this.m_MissionTitileUI.SetActive(false);
    }

    public override void DefaultParameter()
    {

    }

    public void OnShowRewardUIByAdv(AdvRewardUIRequest Req)
    {
        string sFunctionHead = "RewardUI:OnShowRewardUIByAdv";
        if( true == m_IsShowLog)
            Debug.Log(sFunctionHead + "m_ItemList.Count:" + Req.m_ItemList.Count);

        m_bIsShowByAdventure = true;

        // A null request resets the UI through DefaultUI and returns without showing.
        if( null == Req )
        {
            Debug.LogError(sFunctionHead + "Req == null");
            this.DefaultUI();
            return;
        }

        this.m_ItemList = Req.m_ItemList;
        this.m_CallBackObj = Req.m_CallBackObj;
        this.m_CallBackFunction = Req.m_CallBackFunction;

        this.m_AdvTitileUI.SetActive(true);
        this.m_MissionTitileUI.SetActive(false);

        if (false == this.IsCheckSuccess(true))
            return;

        this.ShowHideUI(true);
        this.ReflashUI();
    }

    public void OnShowRewardUIByMission(MissionRewardUIRequest Req)
    {
        string sFunctionHead = "RewardUI:OnShowRewardUIByMission";
        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead );

        m_bIsShowByAdventure = false;
        this.m_CallBackObj = null;
        this.m_CallBackFunction = null;

        // The request's list is kept by reference; the titles are set only after the check passes.
        this.m_ItemList = Req.ItemDataArrayList; 

        if (false == this.IsCheckSuccess(true))
            return;

        this.m_AdvTitileUI.SetActive(false);
        this.m_MissionTitileUI.SetActive(true);

        this.ShowHideUI(true);
        this.ReflashUI();
    }

    public void OnShowRewardUI(ArrayList ItemList, GameObject CallBackObj, string CallBackFunction)
    {
        string sFunctionHead = "RewardUI:OnShowRewardUI";
        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead);

        // A null list resets the UI and returns without showing.
        if( null == ItemList )
        {
            Debug.LogError(sFunctionHead + "ItemList == null");
            this.DefaultUI();
            return; 
        }
        
        this.m_ItemList = ItemList;
        this.m_CallBackObj = CallBackObj;
        this.m_CallBackFunction = CallBackFunction;

        if (false == this.IsCheckSuccess(true))
            return;

        this.ShowHideUI(true);
        this.ReflashUI();
    }

    public void OnHideRewardUI()
    {
        string sFunctionHead = "RewardUI:OnHideRewardUI, ";
        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead);

        this.ShowHideUI(false);
    }

    public void OnClickShareToFacebookUIButton()
    {
        // A click that arrives while the button cooldown is active is dropped.
        if (GameClient.GetGameClient().CheckButtonCD())
            return;

        string sFunctionHead = "RewardUI:OnClickShareToFacebookUIButton, ";
        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead);
        if (false == this.IsCheckSuccess(true))
            return;

        // Without a Facebook login configured, only a message is shown.
        if( false == LoginUIEvent.IsConfigLoginByFacebook() )
        {
            Main.GetInstance().ShowStringTableMessageBox("SOCIAL_NOT_BIND_FB");
            return;
        }

        int ConfigId = 0;
        // Adventure rewards post with config id 4 and all other shows with id 2.
        if(m_bIsShowByAdventure)
        {
            ConfigId = 4;
        }
        else
        {
            ConfigId = 2;
        }

        // The quota is checked per config id; it is checked again after the feed, using the id
        // stored on the plugin.
        if (false == GameClient.GetGameClient().CheckFBPostTimes(ConfigId))
        {
            Main.GetInstance().ShowStringTableMessageBox("SOCIAL_FB_POST_MAX_TIME");
            return;
        }

        EntityLibrary.FacebookPostConfig _ConfigTable = EntityLibrary.TableManager.GetFacebookPostConfig((UInt32)ConfigId);
        if (null == _ConfigTable)
            return;

        // The id is stored on the plugin so SendFacebookFeedResult can read which config was
        // posted. Removing the handler before adding it keeps a single subscription when the
        // button is pressed repeatedly.
        FacebookPlugin.Instance.FeedID = ConfigId;
        FacebookPlugin.Instance.m_SendFacebookFeedResult -= SendFacebookFeedResult;
        FacebookPlugin.Instance.m_SendFacebookFeedResult += SendFacebookFeedResult;

        FacebookPlugin.Feed(UICommonConst.GetStoreLink(), _ConfigTable.Name, _ConfigTable.Caption, _ConfigTable.Description, QuamezoHelper.GetFBFeedRewardPic(ConfigId));
    }

    public void OnClickAcceptUIButton()
    {
        string sFunctionHead = "RewardUI:OnClickAcceptUIButton, ";
        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead);

        if (false == this.IsCheckSuccess(true))
            return;

        // With no callback target, accepting only hides the UI.
        if( null != this.m_CallBackObj )
        {
            if( null == m_Msg )
                this.m_CallBackObj.SendMessage(this.m_CallBackFunction);
            else
                this.m_CallBackObj.SendMessage(this.m_CallBackFunction, m_Msg);
        }

        this.OnHideRewardUI();
    }

    private void SendFacebookFeedResult(FacebookPlugin.EFacebookFeedResult eResult)
    {
        string sFunctionHead = "RewardUI:SendFacebookFeedResult:";
        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead + "eResult=" + eResult);

        // Unsubscribing first means each feed result is handled once.
        FacebookPlugin.Instance.m_SendFacebookFeedResult -= SendFacebookFeedResult;

        QuamezoHelper.HandleFBFeedRewardResult(eResult);

        // Any non-success result skips the reward request and closes the UI as if accepted.
        if (FacebookPlugin.EFacebookFeedResult.EFFR_SUCCESS != eResult)
        {
            if (true == m_IsShowLog)
                Debug.Log(sFunctionHead + "eResult=" + eResult);

            this.OnClickAcceptUIButton();
            return;
        }

        int nFeedID = FacebookPlugin.Instance.FeedID;

        // The quota is rechecked after posting; with none left, no reward request is made.
        if (false == GameClient.GetGameClient().CheckFBPostTimes(nFeedID))
        {
            if (true == m_IsShowLog)
                Debug.Log(sFunctionHead + "out of times, _nFeedID=" + nFeedID);

            this.OnClickAcceptUIButton();
            return;
        }

        OnFBPostRewardAPI(nFeedID);
    }

   

    private void ReflashUI()
    {
        string sFunctionHead = LOG_SCOPE;
        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead);

        UIHelper.DestoryChilds(this.m_RewardUIGrid.gameObject);
        // Count starts at 1 and increases only for items shown, so children get names with no
        // gaps, padded by D2. For example, counts (5, 0, 3) produce children "01" and "02".
        int Count = 1;
        foreach( RewardItemData _ItemData in m_ItemList )
        {
            // Null entries are logged and skipped without stopping the loop.
            if( null == _ItemData )
            {
                Debug.LogError("_ItemData == null");
                continue;
            }

            // Count is unsigned, so only 0 is hidden.
            if (_ItemData.Count > 0)
            {
                GameObject GO = NGUITools.AddChild(this.m_RewardUIGrid.gameObject, this.m_RewardItemTemplate.gameObject);
                GO.name = Count.ToString("D2");
                RewardItemTemplate _RewardItem = GO.GetComponent<RewardItemTemplate>();

                _RewardItem.OnShowRewardItemTemplateUI(_ItemData);
                Count = Count + 1;
            }
            else
            { //count is 0, dont show it
            }
        }

        // Repositioning runs once, after all children are added.
        UIHelper.UIGridRePosition(this.m_RewardUIGrid);

        // The sound plays on every refresh, even when no item was shown.
        SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BTN_GET_GOLE);
    }

    private void OnFBPostRewardAPI(int nRewardID)
    {
        if (true == m_IsShowLog)
            Debug.Log("RewardUI:OnFBPostRewardAPI");

        FBPostRewardWebClientRequest Req = new FBPostRewardWebClientRequest( nRewardID );
        // Target and callback names let the request call this component back by method name.
        Req.TargetGameObject = (GameObject)this.gameObject;
        Req.SuccessCallback = FBPostRewardAPISuccessFunctionName;
        Req.FailCallback = FBPostRewardAPIFailFunctionName;

        GameClient.GetGameClient().HandleRequest(Req);
    }

    public void OnFBPostRewardAPISuccess(WebClientRequest Req)
    {
        if (true == m_IsShowLog)
            Debug.Log("RewardUI:OnFBPostRewardAPISuccess");

        FBPostRewardWebClientRequest _WebReq = (FBPostRewardWebClientRequest)Req;
        // A result code of 1 leads to the reward message box; any other value is passed to the
        // error message box.
        if (1 == _WebReq.m_Result.Result)
        {
            GetInviteRewardMsgBoxRequest _MsgReq = new GetInviteRewardMsgBoxRequest();

            _MsgReq.m_eType = InviteFriendUI.ERewardType.ERT_FB_PUSH;
            _MsgReq.m_nPostID = _WebReq.m_nPostID;
            // The same message request is handed to HandleGetReward first and then used to show
            // the box.
            Main.GetInstance().m_GetInviteRewardMessageBoxUI.HandleGetReward(_MsgReq);

            Main.GetInstance().m_GetInviteRewardMessageBoxUI.OnShowMessageBoxUI(_MsgReq);
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, _WebReq.m_Result.Result);
        }

        // The reward UI closes whatever the result code was.
        OnClickAcceptUIButton();
    }

    public void OnFBPostRewardAPIFail(WebClientRequest Req)
    {
        Debug.LogError("RewardUI:OnFBPostRewardAPIFail");

        // A request failure shows the link error and still closes the reward UI.
        Main.GetInstance().ShowLinkErrorMessageBox();
        OnClickAcceptUIButton();
    }


    private void _HandleVirtualBackKey()
    {
        string sFunctionHead = "RewardUI:_HandleVirtualBackKey:";

        if (false == QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
            return;

        if (true == m_IsShowLog)
            Debug.Log(sFunctionHead + "press");
    }
}
