/*
 * Reward screen shown after a forge race, holding the reward frames and two actions. Accept
 * destroys the screen and reopens the arena UI. Share to Facebook goes through a button cooldown,
 * a Facebook login check, a post count check and a config lookup, then subscribes to the plugin's
 * feed result event and posts the feed. The result handler unsubscribes, passes the result to
 * QuamezoHelper, and then either closes the screen or sends a reward request. The outcome of that
 * request is shown in a message box, and the screen closes after it.
 */
using UnityEngine;
using System.Collections.Generic;
using EntityLibrary;

public class ArenaForgeRewardUI : MonoBehaviour
{
    private string LOG_SCOPE = "ArenaForgeRewardUI:";
    private bool m_IsShowLog    = false;
    /// <summary>
    /// These names are passed as callback strings, so the success and fail values must match the
    /// public methods below.
    /// </summary>
    private const string FBPostRewardAPIFunctionName = "OnFBPostRewardAPI";
    private const string FBPostRewardAPISuccessFunctionName = "OnFBPostRewardAPISuccess";
    private const string FBPostRewardAPIFailFunctionName = "OnFBPostRewardAPIFail";

    public List<ArenaForgeRewardFrame> RewardFrameList;

    void Start()
    {
    }

    public void OnDestroy()
    {
        // Unsubscribes so the plugin does not call back into a destroyed component. Removing a
        // handler that is not subscribed does nothing.
        FacebookPlugin.Instance.m_SendFacebookFeedResult -= new FacebookPlugin.SendFacebookFeedResult(SendFacebookFeedResult);
    }

    static public ArenaForgeRewardUI GetInstance()
    {
        GameObject prefab = UIHelper.GetPrefabInCamera("ArenaForgeRewardUI");
        if (prefab == null)
        {
            return null;
        }

        ArenaForgeRewardUI ArenaForgeRewardUI = prefab.GetComponent<ArenaForgeRewardUI>();

        return ArenaForgeRewardUI;
    }

    /// <summary>
    /// Returns null outside the list. With three frames, indexes 0 to 2 are valid and 3 gives null.
    /// </summary>
    public ArenaForgeRewardFrame GetRewardFrame(int i)
    {
        if (i >= 0 && i < RewardFrameList.Count)
        {
            return RewardFrameList[i];
        }

        return null;
    }

    public void OnClickShareToFacebookUIButton()
    {
        if (GameClient.GetGameClient().CheckButtonCD())
            return;

        string sScope = LOG_SCOPE + "OnClickShareToFacebookUIButton, ";
        if (m_IsShowLog)
        {
            Debug.Log(sScope);
        }

        if (!LoginUIEvent.IsConfigLoginByFacebook())
        {
            Main.GetInstance().ShowStringTableMessageBox("SOCIAL_NOT_BIND_FB");
            return;
        }

        // One feed ID selects the post limit, the post config, the reward picture and, later, the
        // reward request.
        int nFeedID = 5;
        if (!GameClient.GetGameClient().CheckFBPostTimes(nFeedID))
        {
            Main.GetInstance().ShowStringTableMessageBox("SOCIAL_FB_POST_MAX_TIME");
            return;
        }

        FacebookPostConfig pFacebookPostConfig = TableManager.GetFacebookPostConfig((uint)nFeedID);
        if (pFacebookPostConfig == null)
        {
            return;
        }

        FacebookPlugin.Instance.FeedID = nFeedID;
        // Removing before adding keeps the handler subscribed only once, even when the button is
        // pressed again before a result arrives.
        FacebookPlugin.Instance.m_SendFacebookFeedResult -= new FacebookPlugin.SendFacebookFeedResult(SendFacebookFeedResult);
        FacebookPlugin.Instance.m_SendFacebookFeedResult += new FacebookPlugin.SendFacebookFeedResult(SendFacebookFeedResult);
        FacebookPlugin.Feed(UICommonConst.GetStoreLink(),
                            pFacebookPostConfig.Name,
                            pFacebookPostConfig.Caption,
                            pFacebookPostConfig.Description,
                            QuamezoHelper.GetFBFeedRewardPic(nFeedID));
    }

    public void OnClickAcceptUIButton()
    {        
        string sScope = LOG_SCOPE + "OnClickAcceptUIButton, ";
        if (m_IsShowLog)
        {
            Debug.Log(sScope);
        }

        UIHelper.DestroyObject(gameObject);
        ArenaUISystem.GetInstance().OpenArenaUI();  
    }

    private void SendFacebookFeedResult(FacebookPlugin.EFacebookFeedResult eResult)
    {
        string sScope = LOG_SCOPE + "SendFacebookFeedResult:";

        if (m_IsShowLog)
        {
            Debug.Log(sScope + "eResult=" + eResult);
        }

        // Unsubscribes first, so one feed result is handled once.
        FacebookPlugin.Instance.m_SendFacebookFeedResult -= new FacebookPlugin.SendFacebookFeedResult(SendFacebookFeedResult);
        QuamezoHelper.HandleFBFeedRewardResult(eResult);

        if (eResult != FacebookPlugin.EFacebookFeedResult.EFFR_SUCCESS)
        {
            if (m_IsShowLog)
            {
                Debug.Log(sScope + "eResult=" + eResult);
            }
            // A failed or cancelled feed closes the screen without asking for a reward.
            OnClickAcceptUIButton();
            return;
        }

        // The feed ID is read back from the plugin, so the post limit is checked again for the ID
        // that was actually posted.
        int nFeedID = FacebookPlugin.Instance.FeedID;
        if (!GameClient.GetGameClient().CheckFBPostTimes(nFeedID))
        {
            if (m_IsShowLog)
            {
                Debug.Log(sScope + "out of times, _nFeedID=" + nFeedID);
            }
            OnClickAcceptUIButton();
            return;
        }

        OnFBPostRewardAPI(nFeedID);
    }

    private void OnFBPostRewardAPI(int nRewardID)
    {
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE + FBPostRewardAPIFunctionName);
        }

        FBPostRewardWebClientRequest Req = new FBPostRewardWebClientRequest(nRewardID);
        Req.TargetGameObject = gameObject;
        Req.SuccessCallback = FBPostRewardAPISuccessFunctionName;
        Req.FailCallback = FBPostRewardAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(Req);
    }

    public void OnFBPostRewardAPISuccess(WebClientRequest Req)
    {
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE + FBPostRewardAPISuccessFunctionName);
        }

        FBPostRewardWebClientRequest req = Req as FBPostRewardWebClientRequest;
        if (req.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            GetInviteRewardMsgBoxRequest Request = new GetInviteRewardMsgBoxRequest();
            Request.m_eType = InviteFriendUI.ERewardType.ERT_FB_PUSH;
            // The post ID is taken from the response and passed to the reward message box request.
            Request.m_nPostID = req.m_nPostID;

            Main.GetInstance().m_GetInviteRewardMessageBoxUI.HandleGetReward(Request);
            Main.GetInstance().m_GetInviteRewardMessageBoxUI.OnShowMessageBoxUI(Request);
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, req.m_Result.Result);
        }

        // The screen closes after the reward request whatever its result.
        OnClickAcceptUIButton();
    }

    public void OnFBPostRewardAPIFail(WebClientRequest Req)
    {
        Debug.LogError(LOG_SCOPE + FBPostRewardAPIFailFunctionName);
        // A request that fails to complete shows the link error box and then closes the screen.
        Main.GetInstance().ShowLinkErrorMessageBox();
        OnClickAcceptUIButton();
    }
}
