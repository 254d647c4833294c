/*
 * Shows one row of the friend-request list and sends the player's confirm or delete choice for it
 * to the server. The owning list sets m_nSlot and then calls OnShowFriendSlotTemplateUI with a
 * mail id. That call clears the row and fills it with placeholder text in local-data mode, or
 * otherwise from the client's social-mail map entry for that id. Both buttons lead to
 * OnSocialMailActionWebAPI, which sends a mail-action request. Its success handler removes the
 * mail from the client's map, redraws the whole request list and shows a message picked by the
 * returned state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AskFriendItemTemplate: QuamezoItemUI
{
    public const string LOG_SCOPE = ("AskFriendItemTemplate:");

    private const string DeleteFriendFunctionName = "OnDeleteFriend";

    // API
    private const string SocialMailActionWebAPIFunctionName = "OnSocialMailActionWebAPI";
    /// <summary>
    /// The handler names are passed to the request as strings, and each equals the name of a public
    /// method below, so renaming a handler means changing its constant too.
    /// </summary>
    private const string SocialMailActionWebAPISuccessFunctionName = "OnSocialMailActionWebAPISuccess";
    private const string SocialMailActionWebAPIFailFunctionName = "OnSocialMailActionWebAPIFail";

    #region Member Variable
    [HideInInspector]
    public int m_nSlot;
    /// <summary>
    /// Mail id this row shows, set by OnShowFriendSlotTemplateUI and sent with every confirm or
    /// delete request; in local-data mode the list passes 0.
    /// </summary>
    private int m_nMailID;

    public UISprite m_DefaultHeadIcon;
    public DownoadFBHeadIcon m_FBHeadPic;
    public UILabel m_FriendNameLabel;
    #endregion // Member Variable

    private static bool m_IsShowLog = false;

    // Use this to initialize
    void Start()
    {
    }

    // Use this to aware
    public override void InitByAwake()
    {
    }

    // Check UI is rady
    public override bool CheckGameObject()
    {
        string LOG_SCOPE = ("AskFriendItemTemplate:");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE);
        // Unity's bool test on objects treats a destroyed or unassigned reference as missing, and
        // any one missing reference fails the whole check.
        if (!m_DefaultHeadIcon ||
            !m_FBHeadPic ||
            !m_FriendNameLabel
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
        string LOG_SCOPE = ("AskFriendItemTemplate:");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE);
        return true;
    }

    public override void DefaultUI()
    {
        string LOG_SCOPE = ("AskFriendItemTemplate:");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE);
        // Without its references the row stays untouched; otherwise both pictures are hidden and
        // the name cleared, so a row never shows stale data before a refresh turns one picture
        // back on.
        if (!CheckGameObject()) return;
        m_DefaultHeadIcon.gameObject.SetActive(false);
        m_FBHeadPic.gameObject.SetActive(false);
        m_FriendNameLabel.text = string.Empty;
    }

    public override void DefaultParameter()
    {
    }

    #region UI CallBack
    // UI
    public void OnShowFriendSlotTemplateUI(int nMailID)
    {
        if (!IsCheckSuccess(true)) return;

        DefaultUI();
        // Must be stored before either refresh runs, because ReflashUI looks the mail up by this
        // id.
        m_nMailID = nMailID;
        if (SocialUI.LocalData)
        {
            ReflashUIByLocal();
        }
        else
        {
            ReflashUI();
        }
    }

    public void OnClickDeleteBtn()
    {
        string LOG_SCOPE = ("AskFriendItemTemplate:OnClickDeleteBtn:");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE);
        if (!IsCheckSuccess(true)) return;

        OnDeleteFriend();
    }

    public void OnDeleteFriend()
    {
        string LOG_SCOPE = ("AskFriendItemTemplate:OnDeleteFriend:");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE + " idx=" + m_nSlot);
        if (!IsCheckSuccess(true)) return;

        // Delete and confirm differ only in the action type; both act on the current m_nMailID.
        OnSocialMailActionWebAPI(SocialMailActionWebClientRequest.EActionType.EAT_DELETE);
    }

    public void OnClickConfirmBtn()
    {
        string LOG_SCOPE = ("AskFriendItemTemplate:OnClickConfirmBtn:");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE + " idx=" + m_nSlot);
        if (!IsCheckSuccess(true)) return;

        OnSocialMailActionWebAPI(SocialMailActionWebClientRequest.EActionType.EAT_CONFIRM);
    }
    #endregion // UI CallBack

    #region API CallBack
    // API
    public void OnSocialMailActionWebAPI(SocialMailActionWebClientRequest.EActionType eActionType)
    {
        if (m_IsShowLog) Debug.Log("AskFriendItemTemplate:OnSocialMailActionWebAPI: slot=" + m_nSlot + ", MailID=" + m_nMailID + ", type=" + eActionType);
        // The row's own GameObject and handler names go with the request so the response is
        // delivered back to this row.
        SocialMailActionWebClientRequest Req = new SocialMailActionWebClientRequest(m_nMailID, eActionType);
        Req.TargetGameObject = gameObject;
        Req.SuccessCallback = SocialMailActionWebAPISuccessFunctionName;
        Req.FailCallback = SocialMailActionWebAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(Req);
    }

    public void OnSocialMailActionWebAPISuccess(WebClientRequest Req)
    {
        if (m_IsShowLog) Debug.Log("AskFriendItemTemplate:OnSocialMailActionWebAPISuccess");
        SocialMailActionWebClientRequest Request = (SocialMailActionWebClientRequest)Req;

        // The mail is removed and the list redrawn before the result code is read, so the row
        // leaves the list whether the server accepted the action or not.
        GameClient.GetGameClient().DelSocialMailInfo(m_nMailID);

        SocialStage.GetInstance().m_AskFriendListUI.ReflashUI();

        // Result 1 is treated as success and anything else goes, with the request, to the shared
        // error box; on success EST_NOT_FRIEND and unlisted states show no message, the other
        // three show their translated text.
        if (Request.m_Result.Result == 1)
        {
            switch ((SocialMailActionWebClientRequest.EStateType)Request.m_Result.State)
            {
                case SocialMailActionWebClientRequest.EStateType.EST_NOT_FRIEND:
                    break;
                case SocialMailActionWebClientRequest.EStateType.EST_FRIEND:
                    Main.GetInstance().ShowMessageBox(StringTranslator.GetText("SOCIAL_ASK_FRIEND_SUCCESS"));
                    break;
                case SocialMailActionWebClientRequest.EStateType.EST_MY_FULL:
                    Main.GetInstance().ShowMessageBox(StringTranslator.GetText("SOCIAL_ASK_FRIEND_MY_FULL"));
                    break;
                case SocialMailActionWebClientRequest.EStateType.EST_TARGET_FULL:
                    Main.GetInstance().ShowMessageBox(StringTranslator.GetText("SOCIAL_ASK_FRIEND_TARGET_FULL"));
                    break;
            }
            // Runs for every successful result whatever the state; FriendListUI polls
            // SocialUI.CheckSocialListAPIFlag each frame to decide when to request the friend
            // list.
            SocialUI.NeedSocialListAPI();
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, Request.m_Result.Result);
        }
    }

    public void OnSocialMailActionWebAPIFail(WebClientRequest Req)
    {
        // A transport failure only shows the link-error box; the mail stays in the map and the row
        // is unchanged.
        Debug.LogError("AskFriendItemTemplate:OnSocialMailActionWebAPIFail");
        Main.GetInstance().ShowLinkErrorMessageBox();
    }
    #endregion // API CallBack

    // private
    private void ReflashUIByLocal()
    {
        string LOG_SCOPE = ("AskFriendItemTemplate:");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE);

        // Local-data mode shows the default icon and a name built from the slot, e.g. slot 3 gives
        // test3, without reading the mail map.
        m_DefaultHeadIcon.gameObject.SetActive(true);
        m_FriendNameLabel.text = "test" + m_nSlot.ToString();
    }

    IEnumerator GetFBHeadIcon(string sUserUID, Renderer RenderObj)
    {
        WWW www = new WWW("https://graph.facebook.com/" + sUserUID + "/picture?type=large");
        yield return www;
        RenderObj.material.mainTexture = www.texture;
    }

    private void ReflashUI()
    {
        string LOG_SCOPE = ("AskFriendItemTemplate:");
        if (m_IsShowLog) Debug.Log(LOG_SCOPE);

        APIResult.SocialMailData MailData;
        // An unknown mail id leaves the row as DefaultUI left it: both pictures hidden and the
        // name empty.
        if (!GameClient.GetGameClient().SocialMailInfoMap.TryGetValue(m_nMailID, out MailData))
        {
            Debug.LogError(LOG_SCOPE + "not found, Slot=" + m_nSlot + ", MailID=" + m_nMailID);
            return;
        }

        // With the dummy-picture setting on, every row downloads the same fixed id instead of its
        // mail's ConnectId.
        if (SocialUI.IsFriendFBUseDummyPic)
        {
            m_DefaultHeadIcon.gameObject.SetActive(false);
            m_FBHeadPic.gameObject.SetActive(true);
            m_FBHeadPic.StartDownload("100000000000001");
        }
        else
        {
            // A ConnectId of "-1" means there is no picture to fetch, so the default icon is
            // shown; any other value is passed to StartDownload.
            if (MailData.ConnectId == "-1")
            {
                m_FBHeadPic.gameObject.SetActive(false);
                m_DefaultHeadIcon.gameObject.SetActive(true);
            }
            else
            {
                m_DefaultHeadIcon.gameObject.SetActive(false);
                m_FBHeadPic.gameObject.SetActive(true);
                m_FBHeadPic.StartDownload(MailData.ConnectId);
            }
        }

        // The label is the translated level text with Lv filled in, followed directly by ShopName
        // with no separator.
        m_FriendNameLabel.text = StringTranslator.GetText("SOCIAL_FRIEND_LIST_LV", MailData.Lv.ToString()) + MailData.ShopName;
    }
}
