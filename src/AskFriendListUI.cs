/*
 * Window that lists pending friend requests as a grid of AskFriendItemTemplate rows. Showing it
 * runs the base check, makes it visible and rebuilds the count label and the grid from the
 * client's social-mail map, or from ten placeholder rows in local-data mode. A row calls ReflashUI
 * after its confirm or delete succeeds, and OnRefreshAfterDelete removes a single row in place.
 * Closing, by the button or by the virtual back key polled in Update, hides this window and shows
 * the main social window.
 */
using UnityEngine;
using System.Collections.Generic;

public class AskFriendListUI : QuamezoRootUI
{
    public const string LOG_SCOPE = ("AskFriendListUI:");

    // API
    private const string GetSocialListWebAPIFunctionName = "OnGetSocialListWebAPI";
    private const string GetSocialListWebAPISuccessFunctionName = "OnGetSocialListWebAPISuccess";
    private const string GetSocialListWebAPIFailFunctionName = "OnGetSocialListWebAPIFail";

    #region Member Variable
    /// <summary>
    /// Prefab cloned for every grid entry; each clone's AskFriendItemTemplate is read with
    /// GetComponent and used without a null check, so the prefab must carry that component.
    /// </summary>
    public AskFriendItemTemplate m_SlotTemplate;
    public UILabel m_FriendCountLabel;
    public UIGrid m_FriendGrid;
    #endregion // Member Variable

    private static bool m_IsShowLog = false;

    // Use this to initialize
    void Start()
    {
    }

    void Update()
    {
        // Runs every frame but returns at once unless the helper says this UI currently accepts
        // the back button.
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
        string LOG_SCOPE = ("AskFriendListUI:");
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
        string LOG_SCOPE = ("AskFriendListUI:");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE);
        return true;
    }

    public override void DefaultUI()
    {
        string LOG_SCOPE = ("AskFriendListUI:");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE);
        // Only validates the serialized references; this window has no widget state of its own to
        // reset.
        if (!CheckGameObject()) return;
    }

    public override void DefaultParameter()
    {
    }

    #region UI CallBack
    // UI
    public void OnShowFriendUI()
    {
        string LOG_SCOPE = ("AskFriendListUI:OnShowFriendUI, ");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE);
        if (!IsCheckSuccess(true)) return;
        ShowHideUI(true);
        // The rows are rebuilt from whatever the mail map already holds; showing this window does
        // not request fresh data.
        ReflashUI();
    }

    public void OnHideFriendUI()
    {
        string LOG_SCOPE = ("AskFriendListUI:OnHideFriendUI, ");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE);
        ShowHideUI(false);
    }

    public void OnClickCloseWindowUIButton()
    {
        string LOG_SCOPE = ("AskFriendListUI:OnClickCloseWindowUIButton, ");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE);
        if (!IsCheckSuccess(true)) return;
        OnHideFriendUI();
        // Closing always brings the main social window back, not only hides this one.
        SocialStage.GetInstance().m_SocialUI.OnShowSocialUI();
    }

    public void OnRefreshAfterDelete(int nSlot, GameObject SlotObj)
    {
        string LOG_SCOPE = ("AskFriendListUI:OnRefreshAfterDelete: ");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE + "nSlot=" + nSlot);
        if (!IsCheckSuccess(true)) return;
        // Only the one row is removed; the grid is then repositioned and the scroll view on the
        // grid's parent is reset, which needs that parent to carry a UIScrollView.
        DeleteGridChild(nSlot, SlotObj);

        m_FriendGrid.Reposition();
        m_FriendGrid.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
    }
    #endregion // UI CallBack

    public void ReflashUI()
    {
        string LOG_SCOPE = ("AskFriendListUI:");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE);

        // Count first, then the grid; both read the same mail map, so the number shown matches the
        // rows built.
        UpdateCount();
        ReflashGridUI();
    }

    #region API CallBack
    private void _HandleVirtualBackKey()
    {
        string LOG_SCOPE = "AskFriendListUI:_HandleVirtualBackKey:";
        if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this)) return;
        if (m_IsShowLog) Debug.Log(LOG_SCOPE + "press");
        OnClickCloseWindowUIButton();
    }

    public void OnGetSocialListWebAPI()
    {
        if (m_IsShowLog) Debug.Log("AskFriendListUI:OnGetSocialListWebAPI");
        SociaListWebClientRequest Req = new SociaListWebClientRequest();
        Req.TargetGameObject = gameObject;
        Req.SuccessCallback = GetSocialListWebAPISuccessFunctionName;
        Req.FailCallback = GetSocialListWebAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(Req);
    }

    public void OnGetSocialListWebAPISuccess(WebClientRequest Req)
    {
        if (m_IsShowLog) Debug.Log("AskFriendListUI:OnGetSocialListWebAPISuccess");
        SociaListWebClientRequest Request = (SociaListWebClientRequest)Req;

        // Result 1 counts as success and nothing more is done here; other codes go to the shared
        // error box.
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
        Debug.LogError("AskFriendListUI:OnGetSocialListWebAPIFail");
        Main.GetInstance().ShowLinkErrorMessageBox();
    }
    #endregion // API CallBack

    // private
    private void UpdateCount()
    {
        if (SocialUI.LocalData)
        {
            // In local-data mode the count is a fixed 0 appended straight to the label text.
            m_FriendCountLabel.text = (StringTranslator.GetText("SOCIAL_ASK_FRIEND_COUNT") + "0");
        }
        else
        {
            // The count is the number of entries in the mail map, e.g. 4 mails give the label text
            // plus " 4".
            int Count = GameClient.GetGameClient().SocialMailInfoMap.Count;
            m_FriendCountLabel.text = (StringTranslator.GetText("SOCIAL_ASK_FRIEND_COUNT") + " " + Count);
        }
    }

    private void ReflashGridUI()
    {
        string LOG_SCOPE = ("AskFriendListUI:ReflashGridUI, ");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE);

        // Existing rows are destroyed first so each rebuild starts from an empty grid.
        UIHelper.DestoryChilds(m_FriendGrid.gameObject);
        if (SocialUI.LocalData)
        {
            // Ten rows named and slotted 0 to 9, all given mail id 0; each row takes its own
            // local-data path while filling itself.
            for (int i = 0; i < 10; ++i)
            {
                GameObject SlotObj = NGUITools.AddChild(m_FriendGrid.gameObject, m_SlotTemplate.gameObject);
                SlotObj.name = i.ToString();
                AskFriendItemTemplate Template = SlotObj.GetComponent<AskFriendItemTemplate>();
                // m_nSlot is set before OnShowFriendSlotTemplateUI because the row reads it while
                // filling itself.
                Template.m_nSlot = i;
                Template.OnShowFriendSlotTemplateUI(0);
            }
        }
        else
        {
            // Slots follow the map's enumeration order, not mail id; the third mail enumerated
            // becomes child "2" with m_nSlot 2.
            int Count = 0;
            foreach (KeyValuePair<int, APIResult.SocialMailData> kvp in GameClient.GetGameClient().SocialMailInfoMap)
            {
                APIResult.SocialMailData MailData = kvp.Value;

                GameObject SlotObj = NGUITools.AddChild(m_FriendGrid.gameObject, m_SlotTemplate.gameObject);
                SlotObj.name = Count.ToString();
                AskFriendItemTemplate Template = SlotObj.GetComponent<AskFriendItemTemplate>();
                Template.m_nSlot = Count;
                Template.OnShowFriendSlotTemplateUI(MailData.Id);

                ++Count;
            }
        }
        m_FriendGrid.Reposition();
        m_FriendGrid.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
    }
    private void DeleteGridChild(int nSlot, GameObject SlotObj)
    {
        string LOG_SCOPE = ("AskFriendListUI:DeleteGridChild, ");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE);
        // When SlotObj exists, the passed index is replaced by that object's position in the
        // grid's child list, which is -1 if it is not a child and is then rejected below.
        if (SlotObj) nSlot = m_FriendGrid.GetChildList().IndexOf(SlotObj.transform);
        if (nSlot < 0 || nSlot >= m_FriendGrid.GetChildList().size)
        {
            Debug.LogError(LOG_SCOPE + "out of range, nSlot=" + nSlot);
            return;
        }
        // A null SlotObj keeps the given index but still stops here, so removal always needs the
        // row object.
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
