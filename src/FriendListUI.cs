/*
 * Window listing the player's friends as FriendSlotTemplate rows, with the friend count against
 * the player's FriendNum and today's visits against the daily limit. Update polls three things
 * each frame: a SocialUI flag that triggers a social-list request, a refresh signal from
 * SociaListWebClientRequest that rebuilds the window while it is shown, and the virtual back key.
 * The list request's success handler only reports errors; redrawing happens in _HandleRefreshByAPI
 * when the request class says a refresh is needed. Rows come from the client's social-list map,
 * keyed by user account.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendListUI: QuamezoRootUI
{
    public const string LOG_SCOPE = ("FriendListUI:");

    // API
    private const string GetSocialListWebAPIFunctionName = "OnGetSocialListWebAPI";
    private const string GetSocialListWebAPISuccessFunctionName = "OnGetSocialListWebAPISuccess";
    private const string GetSocialListWebAPIFailFunctionName = "OnGetSocialListWebAPIFail";

    #region Member Variable
    public FriendSlotTemplate m_SlotTemplate;
    public UILabel m_FriendCountLabel;
    public UIGrid m_FriendGrid;
    /// <summary>
    /// Shows VisitNum over the table's DailyVistNum; CheckGameObject does not test it, so it must
    /// still be assigned in the scene.
    /// </summary>
    public UILabel m_VisitCountLabel;
    #endregion // Member Variable

    private static bool m_IsShowLog = false;

    // Use this to initialize
    void Start()
    {
    }

    void Update()
    {
        // Within one frame a new list request is sent first, then any pending refresh is drawn,
        // then the back key may close the window.
        _HandleGetSocialListAPI();
        _HandleRefreshByAPI();
        _HandleVirtualBackKey();
    }

    // Use this to aware
    public override void InitByAwake()
    {
        m_IsEnableBackgroundUI = true;
    }

    // Check UI is rady
    public override bool CheckGameObject()
    {
        string LOG_SCOPE = ("FriendListUI:");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE);
        if (!m_SlotTemplate ||
            !m_FriendCountLabel ||
            !m_FriendGrid
            )
        {
            Debug.LogError(LOG_SCOPE + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
        return true;
    }

    // Check Parameter
    public override bool CheckData()
    {
        string LOG_SCOPE = ("FriendListUI:");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE);
        return true;
    }

    public override void DefaultUI()
    {
        string LOG_SCOPE = ("FriendListUI:");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE);
        if (!CheckGameObject()) return;
    }

    public override void DefaultParameter()
    {
    }

    #region UI CallBack
    // UI
    public void OnShowFriendUI()
    {
        string LOG_SCOPE = ("FriendListUI:OnShowFriendUI, ");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE);
        if (!IsCheckSuccess(true)) return;
        ShowHideUI(true);
        ReflashUI();
    }

    public void OnHideFriendUI()
    {
        string LOG_SCOPE = ("FriendListUI:OnHideFriendUI, ");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE);
        ShowHideUI(false);
    }

    public void OnClickCloseWindowUIButton()
    {
        string LOG_SCOPE = ("FriendListUI:OnClickCloseWindowUIButton, ");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE);
        if (!IsCheckSuccess(true)) return;
        OnHideFriendUI();
        // Closing always brings the main social window back, not only hides this one.
        SocialStage.GetInstance().m_SocialUI.OnShowSocialUI();
    }
    #endregion // UI CallBack

    #region API CallBack
    private void _HandleVirtualBackKey()
    {
        string LOG_SCOPE = "FriendListUI:_HandleVirtualBackKey:";
        if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this)) return;
        if (m_IsShowLog) Debug.Log(LOG_SCOPE + "press");
        OnClickCloseWindowUIButton();
    }

    private void _HandleGetSocialListAPI()
    {
        // The request is sent whenever the flag check returns true, whether or not this window is
        // shown.
        if (SocialUI.CheckSocialListAPIFlag())
        {
            OnGetSocialListWebAPI();
        }
    }

    public void OnGetSocialListWebAPI()
    {
        if (m_IsShowLog) Debug.Log("FriendListUI:OnGetSocialListWebAPI");
        SociaListWebClientRequest Req = new SociaListWebClientRequest();
        Req.TargetGameObject = gameObject;
        Req.SuccessCallback = GetSocialListWebAPISuccessFunctionName;
        Req.FailCallback = GetSocialListWebAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(Req);
    }

    public void OnGetSocialListWebAPISuccess(WebClientRequest Req)
    {
        if (m_IsShowLog) Debug.Log("FriendListUI:OnGetSocialListWebAPISuccess");
        SociaListWebClientRequest Request = (SociaListWebClientRequest)Req;

        if (Request.m_Result.Result == 1)
        {
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, Request.m_Result.Result);
        }
    }

    public void OnGetSocialListWebAPIFail(WebClientRequest Req)
    {
        Debug.LogError("FriendListUI:OnGetSocialListWebAPIFail");
        Main.GetInstance().ShowLinkErrorMessageBox();
    }
    #endregion // API CallBack

    // private
    private void _HandleRefreshByAPI()
    {
        // While hidden, NeedRefreshUI is not consulted at all.
        if (!IsShowUI()) return;
        if (SociaListWebClientRequest.NeedRefreshUI())
        {
            ReflashUI();
        }
    }

    /// <summary>
    /// Removes one row without a rebuild; the friend and visit counts are not updated here.
    /// </summary>
    public void OnRefreshAfterDelete(int nSlot, GameObject SlotObj)
    {
        string LOG_SCOPE = ("FriendListUI:OnRefreshAfterDelete: ");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE + "nSlot=" + nSlot);
        if (!IsCheckSuccess(true)) return;
        DeleteGridChild(nSlot, SlotObj);

        m_FriendGrid.Reposition();
        m_FriendGrid.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
    }

    public void ReflashUI()
    {
        string LOG_SCOPE = ("FriendListUI:");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE);

        UpdateCount();

        // e.g. VisitNum 2 and DailyVistNum 5 give the translated text plus " 2/5".
        m_VisitCountLabel.text = StringTranslator.GetText("SOCIAL_TODAY_VISIT") + " " + GameClient.GetGameClient().VisitNum + "/" + EntityLibrary.TableManager.GetParameterData().DailyVistNum;
        ReflashGridUI();
    }

    private void UpdateCount()
    {
        if (SocialUI.LocalData)
        {
            // Local-data mode shows a fixed current count of 10, the same as its ten placeholder
            // rows, over FriendNum.
            m_FriendCountLabel.text = (StringTranslator.GetText("SOCIAL_FRIEND_LIST_CURRENT_COUNT") + "10/" + GameClient.GetGameClient().PlayerInfoData.FriendNum);
        }
        else
        {
            // The current count is the social-list map size, e.g. 7 friends and FriendNum 30
            // append " 7/30".
            m_FriendCountLabel.text = (StringTranslator.GetText("SOCIAL_FRIEND_LIST_CURRENT_COUNT") + " " + GameClient.GetGameClient().SocialListMap.Count + "/" + GameClient.GetGameClient().PlayerInfoData.FriendNum);
        }
    }

    private void ReflashGridUI()
    {
        string LOG_SCOPE = ("FriendListUI:ReflashGridUI, ");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE);

        UIHelper.DestoryChilds(m_FriendGrid.gameObject);
        if (SocialUI.LocalData)
        {
            // Ten rows named and slotted 0 to 9, each given account 0.
            for (int i = 0; i < 10; ++i)
            {
                GameObject SlotObj = NGUITools.AddChild(m_FriendGrid.gameObject, m_SlotTemplate.gameObject);
                SlotObj.name = i.ToString();
                FriendSlotTemplate Template = SlotObj.GetComponent<FriendSlotTemplate>();
                Template.m_nSlot = i;
                Template.OnShowFriendSlotTemplateUI(0);
            }
        }
        else
        {
            int Count = 0;
            // Rows follow the map's enumeration order, and each row receives the uint account key,
            // not an index.
            foreach (KeyValuePair<uint, APIResult.SocialListInfo> kvp in GameClient.GetGameClient().SocialListMap)
            {
                uint UserAccount = kvp.Key;

                GameObject SlotObj = NGUITools.AddChild(m_FriendGrid.gameObject, m_SlotTemplate.gameObject);
                SlotObj.name = Count.ToString();
                FriendSlotTemplate Template = SlotObj.GetComponent<FriendSlotTemplate>();
                Template.m_nSlot = Count;
                Template.OnShowFriendSlotTemplateUI(UserAccount);

                ++Count;
            }
        }
        // Layout here goes through UIHelper.UIGridRePosition, while OnRefreshAfterDelete
        // repositions the grid and resets the scroll view directly.
        UIHelper.UIGridRePosition(m_FriendGrid);
    }
    private void DeleteGridChild(int nSlot, GameObject SlotObj)
    {
        string LOG_SCOPE = ("FriendListUI:DeleteGridChild, ");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE);
        // When SlotObj exists, the passed index is replaced by its position in the grid's child
        // list, which is -1 if it is not a child and is then rejected below.
        if (SlotObj) nSlot = m_FriendGrid.GetChildList().IndexOf(SlotObj.transform);
        if (nSlot < 0 || nSlot >= m_FriendGrid.GetChildList().size)
        {
            Debug.LogError(LOG_SCOPE + "out of range, nSlot=" + nSlot);
            return;
        }
        if (!SlotObj)
        {
            Debug.LogError(LOG_SCOPE + "!SlotObj");
            return;
        }
        // The child leaves the grid's list before its GameObject is destroyed.
        m_FriendGrid.RemoveChild(nSlot);
        NGUITools.Destroy(SlotObj);
    }
}
