/*
 * Drives a search-friend panel that shows the player's own ID and takes a typed numeric player ID.
 * It sends either a search request, whose result fills a group with the found player's head icon,
 * level and name, or an invite request for that same ID. Each request carries this GameObject and
 * the names of this class's success and fail handlers, and the matching handler receives the
 * finished request. Showing the panel refreshes the own-ID label, hides any earlier result and
 * rebuilds the recommended-player grid. Closing it, by button or by the back key polled in Update,
 * hides the panel and reopens the social UI.
 */
using UnityEngine;

/// <summary>
/// SearchFriendUI
/// </summary>

public class SearchFriendUI : QuamezoRootUI
{
    public const string LOG_SCOPE = "SearchFriendUI:";
    private static bool m_IsShowLog = false;

    /// <summary>
    /// These strings equal the names of the handler methods below and are handed to requests as
    /// text, so renaming a handler means changing its constant too.
    /// </summary>
    private const string SocialSearchFriendWebAPIFunctionName = "OnSocialSearchFriendWebAPI";
    private const string SocialSearchFriendWebAPISuccessFunctionName = "OnSocialSearchFriendWebAPISuccess";
    private const string SocialSearchFriendWebAPIFailFunctionName = "OnSocialSearchFriendWebAPIFail";
    private const string SocialMailSendWebAPIFunctionName = "OnSocialMailSendWebAPI";
    private const string SocialMailSendWebAPISuccessFunctionName = "OnSocialMailSendWebAPISuccess";
    private const string SocialMailSendWebAPIFailFunctionName = "OnSocialMailSendWebAPIFail";

    public UILabel m_MyIDLabel;
    public UIInput m_TargetIDInput;

    public GameObject m_ResultDataGroup;
    public UISprite m_DefaultHeadIcon;
    public DownoadFBHeadIcon m_FBHeadPic;
    public UILabel m_FriendLvLabel;
    public UILabel m_FriendNameLabel;
    /// <summary>
    /// Prefab cloned once per grid slot in ReflashGridUI; its RecommandFriendItemTemplate component
    /// is read from each clone.
    /// </summary>
    public RecommandFriendItemTemplate m_SlotTemplate = null;
    public UIGrid m_FriendGrid;

    void Start()
    {
    }

    void Update()
    {
        // Polled every frame; it acts only when QuamezoHelper accepts a back press for this UI.
        _HandleVirtualBackKey();
    }

    public override void InitByAwake()
    {
        m_IsEnableBackgroundUI = true;
    }

    public override bool CheckGameObject()
    {
        string log = LOG_SCOPE;
        if(m_IsShowLog)
        {
            Debug.Log(log);
        }

        // Unity's object truth test is false for a null or destroyed reference, so any single
        // missing link fails the whole check and makes DefaultUI skip its resets.
        if(!m_MyIDLabel
        || !m_TargetIDInput
        || !m_ResultDataGroup
        || !m_DefaultHeadIcon
        || !m_FBHeadPic
        || !m_FriendLvLabel
        || !m_FriendNameLabel
        || !m_SlotTemplate
        || !m_FriendGrid)
        {
            Debug.LogError(log + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    public override bool CheckData()
    {
        string log = LOG_SCOPE;
        if(m_IsShowLog)
        {
            Debug.Log(log);
        }

        return true;
    }

    public override void DefaultUI()
    {
        string log = LOG_SCOPE;
        if(m_IsShowLog)
        {
            Debug.Log(log);
        }

        if(!CheckGameObject())
        {
            return;
        }

        // Both fields start at "0", and the result group stays hidden until a search returns a
        // found player.
        m_MyIDLabel.text = "0";
        m_TargetIDInput.value = "0";
        m_ResultDataGroup.gameObject.SetActive(false);
        m_DefaultHeadIcon.gameObject.SetActive(false);
        m_FBHeadPic.gameObject.SetActive(false);
        m_FriendLvLabel.text = string.Empty;
        m_FriendNameLabel.text = string.Empty;
    }

    public override void DefaultParameter()
    {
    }

    public void OnShowFriendUI()
    {
        string log = "SearchFriendUI:OnShowFriendUI, ";
        if(m_IsShowLog)
        {
            Debug.Log(log);
        }

        // If the base check fails, the panel stays hidden and nothing is refreshed.
        if(!IsCheckSuccess(true))
        {
            return;
        }

        ShowHideUI(true);

        ReflashUI();
    }

    public void OnHideFriendUI()
    {
        string log = "SearchFriendUI:OnHideFriendUI, ";
        if(m_IsShowLog)
        {
            Debug.Log(log);
        }

        ShowHideUI(false);
    }

    public void OnClickCloseWindowUIButton()
    {
        string log = "SearchFriendUI:OnClickCloseWindowUIButton, ";
        if(m_IsShowLog)
        {
            Debug.Log(log);
        }

        if(!IsCheckSuccess(true))
        {
            return;
        }

        OnHideFriendUI();
        // Closing always hands control back to the social UI through the SocialStage singleton.
        SocialStage.GetInstance().m_SocialUI.OnShowSocialUI();
    }

    public void OnClickSearchFriendBtn()
    {
        string log = "SearchFriendUI:OnClickSearchFriendBtn: ";
        if(m_IsShowLog)
        {
            Debug.Log(log);
        }

        if(!IsCheckSuccess(true))
        {
            return;
        }

        // Sends the search only; the panel is refreshed later in the success handler.
        OnSocialSearchFriendWebAPI();
    }

    public void OnClickInviteSearchFriendBtn()
    {
        string log = "SearchFriendUI:OnClickInviteSearchFriendBtn: ";
        if(m_IsShowLog)
        {
            Debug.Log(log);
        }

        if(!IsCheckSuccess(true))
        {
            return;
        }

        OnSocialMailSendWebAPI();
        // The shown result is hidden as soon as the invite is sent, without waiting for the reply,
        // while the typed ID stays in the input.
        HideSearchResultUI();
    }

    // 物理的戻るボタン入力処理.
    private void _HandleVirtualBackKey()
    {
        string log = "SearchFriendUI:_HandleVirtualBackKey:";
        if( ! QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
        {
            return;
        }

        if(m_IsShowLog)
        {
            Debug.Log(log + "press");
        }

        // A back press takes the same path as the close button, including its check.
        OnClickCloseWindowUIButton();
    }

    // search friend api
    public void OnSocialSearchFriendWebAPI()
    {
        if(m_IsShowLog)
        {
            Debug.Log("SearchFriendUI:OnSocialSearchFriendWebAPI");
        }

        // An empty input returns silently, with no message shown.
        string _sUID = m_TargetIDInput.value;
        if(_sUID == string.Empty)
        {
            return;
        }

        if(m_IsShowLog)
        {
            Debug.Log("SearchFriendUI:OnSocialSearchFriendWebAPI: _sUID=" + _sUID);
        }

        // uint parse
        uint _nFriendID = 0;
        // The parse only validates the text: negatives, non-digits and values above 4294967295
        // fail (e.g. "4294967296"). The original string, not the parsed number, is what gets
        // compared and sent.
        if(uint.TryParse(_sUID, out _nFriendID) == false)
        {
            Debug.LogError("SearchFriendUI:uint.TryParse fail, _sUID=" + _sUID);
            return;
        }
        // This is a plain text comparison with the player's own Uid string, so only an exact match
        // of that text is stopped here.
        if(_sUID == m_PlayerInfo.Uid)
        {
            // 自分検索は止める
            Main.GetInstance().ShowMessageBox(StringTranslator.GetText("SOCIAL_SEARCH_ADD_MYSELF"));
            return;
        }

        // The request keeps this GameObject plus the handler names, which is how the reply gets
        // back to OnSocialSearchFriendWebAPISuccess or OnSocialSearchFriendWebAPIFail.
        SocialSearchFriendWebClientRequest webRequest = new SocialSearchFriendWebClientRequest(_sUID);
        webRequest.TargetGameObject = this.gameObject;
        webRequest.SuccessCallback = SocialSearchFriendWebAPISuccessFunctionName;
        webRequest.FailCallback = SocialSearchFriendWebAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(webRequest);
    }

    public void OnSocialSearchFriendWebAPISuccess(WebClientRequest Req)
    {
        if(m_IsShowLog)
        {
            Debug.Log("SearchFriendUI:OnSocialSearchFriendWebAPISuccess");
        }

        // The cast assumes this handler is only registered on search requests.
        SocialSearchFriendWebClientRequest webReq = (SocialSearchFriendWebClientRequest)Req;
        // A Result of 1 is treated as a server-side success. Any other code goes to the shared
        // error box together with the request.
        if(webReq.m_Result.Result == 1)
        {
            // FindRes 0 shows a not-found message and 1 fills the result panel. Any other value is
            // only logged, so the user sees nothing.
            switch(webReq.m_Result.FindRes)
            {
                default:
                Debug.LogError("SearchFriendUI:OnSocialSearchFriendWebAPISuccess: res=" + webReq.m_Result.FindRes);
                break;

                case 0:
                Main.GetInstance().ShowMessageBox(StringTranslator.GetText("SOCIAL_SEARCH_NOT_FOUND"));
                break;

                case 1:
                ReflashSearchResultUI(webReq.m_Result.FindData);
                break;
            }
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, webReq.m_Result.Result);
        }
    }

    public void OnSocialSearchFriendWebAPIFail(WebClientRequest Req)
    {
        Debug.LogError("SearchFriendUI:OnSocialSearchFriendWebAPIFail");
        // This fail handler covers requests that never produced a server result; it shows the
        // link-error box rather than a result code.
        Main.GetInstance().ShowLinkErrorMessageBox();
    }

    // send friend request api
    public void OnSocialMailSendWebAPI()
    {
        if(m_IsShowLog)
        {
            Debug.Log("SearchFriendUI:OnSocialMailSendWebAPI");
        }

        string _sUID = m_TargetIDInput.value;
        if(_sUID == string.Empty)
        {
            return;
        }

        if(m_IsShowLog)
        {
            Debug.Log("SearchFriendUI:OnSocialMailSendWebAPI: _sUID=" + _sUID);
        }

        // 数値チェック
        uint _nFriendID = 0;
        if(uint.TryParse(_sUID, out _nFriendID) == false)
        {
            Debug.LogError("SearchFriendUI:uint.TryParse fail, _sUID=" + _sUID);
            return;
        }
        // Same text-equality self check as in the search path, so the two rules stay aligned.
        if(_sUID == m_PlayerInfo.Uid)
        {
            // 自分検索は止める
            Main.GetInstance().ShowMessageBox(StringTranslator.GetText("SOCIAL_SEARCH_ADD_MYSELF"));
            return;
        }

        // The client's own full-list check stops the invite before any request is sent.
        if(GameClient.GetGameClient().IsSocialListFull())
        {
            // max of friends
            Main.GetInstance().ShowMessageBox(StringTranslator.GetText("SOCIAL_INVITE_FRIEND_MY_FULL"));
            return;
        }

        // Built exactly like the search request; only the request type and the handler names
        // differ.
        SocialMailSendWebClientRequest webRequest = new SocialMailSendWebClientRequest(_sUID);
        webRequest.TargetGameObject = this.gameObject;
        webRequest.SuccessCallback = SocialMailSendWebAPISuccessFunctionName;
        webRequest.FailCallback = SocialMailSendWebAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(webRequest);
    }

    public void OnSocialMailSendWebAPISuccess(WebClientRequest Req)
    {
        if(m_IsShowLog)
        {
            Debug.Log("SearchFriendUI:OnSocialMailSendWebAPISuccess");
        }

        SocialMailSendWebClientRequest webReq = (SocialMailSendWebClientRequest)Req;
        if(webReq.m_Result.Result == 1)
        {
            Main.GetInstance().ShowErrorMessageBox(Req, webReq.m_Result.Result);
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, webReq.m_Result.Result);
        }
    }

    public void OnSocialMailSendWebAPIFail(WebClientRequest Req)
    {
        Debug.LogError("SearchFriendUI:OnSocialMailSendWebAPIFail");
        Main.GetInstance().ShowLinkErrorMessageBox();
    }

    /// <summary>
    /// Order per show: own ID label, then hide the stale result, then rebuild the grid from current
    /// data.
    /// </summary>
    private void ReflashUI()
    {
        string log = LOG_SCOPE;
        if(m_IsShowLog)
        {
            Debug.Log(log);
        }

        ReflashSearchUI();

        HideSearchResultUI();

        ReflashGridUI();
    }

    // search UI
    private void ReflashSearchUI()
    {
        string log = "SearchFriendUI:ReflashSearchUI: ";
        if(m_IsShowLog)
        {
            Debug.Log(log);
        }

        // The label is rewritten on every show, so it follows the current m_PlayerInfo.
        m_MyIDLabel.text = m_PlayerInfo.Uid.ToString();
    }

    // search result UI
    private void HideSearchResultUI()
    {
        m_ResultDataGroup.gameObject.SetActive(false);
    }

    private void ReflashSearchResultUI(APIResult.FindData ResultData)
    {
        string log = "SearchFriendUI:ReflashSearchResultUI: ";
        if(m_IsShowLog)
        {
            Debug.Log(log);
        }

        m_ResultDataGroup.gameObject.SetActive(true);

        // Exactly one of the two icon objects ends up active. The dummy flag overrides the real ID
        // with a fixed social ID, a ConnectId of "-1" gets the default sprite, and any other value
        // is downloaded as given.
        if(SocialUI.IsFriendFBUseDummyPic)
        {
            // Dummy SocialID
            m_DefaultHeadIcon.gameObject.SetActive(false);
            m_FBHeadPic.gameObject.SetActive(true);
            m_FBHeadPic.StartDownload("100000000000001");
        }
        else if(ResultData.ConnectId == "-1")
        {
            // 仮設定状態 default sprite
            m_FBHeadPic.gameObject.SetActive(false);
            m_DefaultHeadIcon.gameObject.SetActive(true);
        }
        else
        {
            // exist fb id
            m_DefaultHeadIcon.gameObject.SetActive(false);
            m_FBHeadPic.gameObject.SetActive(true);
            m_FBHeadPic.StartDownload(ResultData.ConnectId);
        }

        // The level is inserted as an argument into the translated format text, while the name is
        // shown as returned.
        m_FriendLvLabel.text = StringTranslator.GetText("SOCIAL_SEARCH_FRIEND_LV", ResultData.Lv.ToString());
        m_FriendNameLabel.text = ResultData.ShopName;
    }

    // recommand friend UI
    private void ReflashGridUI()
    {
        string log = "SearchFriendUI:ReflashGridUI: ";
        if(m_IsShowLog)
        {
            Debug.Log(log);
        }

        // Old slots are destroyed first, so repeated shows rebuild the grid instead of stacking
        // new slots under the old ones.
        UIHelper.DestoryChilds(m_FriendGrid.gameObject);
        if(SocialUI.LocalData)
        {
            // In local-data mode, six placeholder slots are made, named and numbered 0 to 5, each
            // shown with friend ID 0.
            for(int index = 0; index < 6; index++)
            {
                // null data
                GameObject obj = NGUITools.AddChild(m_FriendGrid.gameObject, m_SlotTemplate.gameObject);
                obj.name = index.ToString();
                RecommandFriendItemTemplate item = obj.GetComponent<RecommandFriendItemTemplate>();
                item.m_nSlot = index;
                item.OnShowFriendSlotTemplateUI(0);
            }
        }
        else
        {
            // server data
            int nIndex = 0;
            // One slot is made per stranger entry, in the map's enumeration order, with names and
            // slot numbers running from 0. An empty map leaves the grid empty.
            foreach(System.Collections.Generic.KeyValuePair<uint, APIResult.SocialStranger> pairs in GameClient.GetGameClient().SocialStrangerListMap)
            {
                uint _nFriendID = pairs.Key;

                // there is data
                GameObject obj = NGUITools.AddChild(m_FriendGrid.gameObject, m_SlotTemplate.gameObject);
                obj.name = nIndex.ToString();
                RecommandFriendItemTemplate item = obj.GetComponent<RecommandFriendItemTemplate>();
                item.m_nSlot = nIndex;
                item.OnShowFriendSlotTemplateUI(_nFriendID);
                nIndex++;
            }
        }

        // Reposition lays out the new children. The scroll view is taken from the grid's parent
        // and reset so the list starts at its beginning.
        m_FriendGrid.Reposition();
        m_FriendGrid.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
    }

}
