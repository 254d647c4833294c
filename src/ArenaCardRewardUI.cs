/*
 * Reward popup for a card race result. On start it fills three icon and count slots from the
 * public Rewards object, and the player then either confirms or posts a feed through
 * FacebookPlugin to earn an extra reward. The post path checks the login binding and the remaining
 * post count, then subscribes to the feed result. On success it sends a reward request whose
 * server answer arrives through callback methods named by string. The finishing paths shown,
 * including failures and the max-posts box, end in OnClickConfirmBtn, which destroys the popup and
 * reopens the arena UI.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 卡牌奖励数据接口
/// </summary>
public class ArenaCardReward
{
    /// <summary>
    /// Three fixed reward slots; an empty sprite name marks an unused slot, which is then hidden.
    /// </summary>
    public string Rank = string.Empty;
    public string Reward1Sprite = string.Empty;
    public uint Reward1Count = 0;
    public string Reward2Sprite = string.Empty;
    public uint Reward2Count = 0;
    public string Reward3Sprite = string.Empty;
    public uint Reward3Count = 0;
}

/// <summary>
/// 卡牌奖励UI逻辑类
/// </summary>
public class ArenaCardRewardUI : MonoBehaviour
{
    private bool m_IsShowLog = false;
    private string LOG_SCOPE = "ArenaCardRewardUI:";
    /// <summary>
    /// Must match the public method name below, since the message box calls back by name.
    /// </summary>
    private const string FBPostMaxTimeMsgboxOkFunctionName = "OnClickFBPostMaxTimeMsgboxOKBtn";

    /// <summary>
    /// F.Reward Post.
    /// </summary>
    private const string FBPostRewardAPIFunctionName = "OnFBPostRewardAPI";
    /// <summary>
    /// These two strings name the public callbacks that the web request calls on this object, so
    /// renaming either method without its string breaks the reply.
    /// </summary>
    private const string FBPostRewardAPISuccessFunctionName = "OnFBPostRewardAPISuccess";
    private const string FBPostRewardAPIFailFunctionName = "OnFBPostRewardAPIFail";



    #region 变量

    public ArenaCardReward Rewards = new ArenaCardReward();

    /// <summary>
    /// 奖励图标
    /// </summary>
    public List<UISprite> RewardSpriteList;

    /// <summary>
    /// 奖励数量
    /// </summary>
    public List<UILabel> RewardLabelList;

    #endregion


    /// <summary>
    /// 初始化完成时调用，可用于获取引用
    /// </summary>
    void Start()
    {
        // Slots are matched by index, so each list needs at least three entries assigned in the
        // inspector.
        UpdateSprite(RewardSpriteList[0], RewardLabelList[0], Rewards.Reward1Sprite, Rewards.Reward1Count);
        UpdateSprite(RewardSpriteList[1], RewardLabelList[1], Rewards.Reward2Sprite, Rewards.Reward2Count);
        UpdateSprite(RewardSpriteList[2], RewardLabelList[2], Rewards.Reward3Sprite, Rewards.Reward3Count);
    }

    public void OnDestroy()
    {
        // Removes the feed handler in case the popup is destroyed while a post is still pending.
        FacebookPlugin.Instance.m_SendFacebookFeedResult -= SendFacebookFeedResult;
    }

    /// <summary>
    /// 循环调用
    /// </summary>
    void Update()
    {
    }

    /// <summary>
    /// 取得ArenaCardReward控件
    /// </summary>
    public static ArenaCardRewardUI GetInstance()
    {
        // Returns null when no ArenaCardRewardUI prefab is found in the camera.
        GameObject obj = UIHelper.GetPrefabInCamera("ArenaCardRewardUI");

        if (obj == null)
        {
            return null;
        }

        ArenaCardRewardUI UI = obj.GetComponent<ArenaCardRewardUI>();
        return UI;
    }

    //点击事件，传送出去
    public void OnClickFBPostBtn()
    {
        string LOG_HEAD = LOG_SCOPE + "OnClickFBPostBtn:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_HEAD);
        }

        // If the login is not configured for Facebook, a string-table message is shown and nothing
        // is posted.
        if (!LoginUIEvent.IsConfigLoginByFacebook())
        {
            Main.GetInstance().ShowStringTableMessageBox("SOCIAL_NOT_BIND_FB");
            return;
        }

        int FBFeedID = (int)EFBPostType.EFBPT_PK_FIGHT_REWARD;
        // When the post count for this feed type is used up, a box is shown whose OK button closes
        // the popup.
        if (!GameClient.GetGameClient().CheckFBPostTimes(FBFeedID))
        {
            _ShowFBPostMaxTimeMsgbox();
            return;
        }

        EntityLibrary.FacebookPostConfig fbFeedData = EntityLibrary.TableManager.GetFacebookPostConfig((uint)FBFeedID);
        // Without a post config for this feed ID, nothing is posted and the popup stays open.
        if (null == fbFeedData)
        {
            return;
        }

        // FeedID is stored on the plugin so the result handler can read it back after the post.
        FacebookPlugin.Instance.FeedID = FBFeedID;
        // Any earlier copy is removed before it is added, so repeated clicks before a result leave
        // one handler; the result handler removes it.
        FacebookPlugin.Instance.m_SendFacebookFeedResult -= SendFacebookFeedResult;
        FacebookPlugin.Instance.m_SendFacebookFeedResult += SendFacebookFeedResult;
        FacebookPlugin.Feed(UICommonConst.GetStoreLink(), fbFeedData.Name, fbFeedData.Caption, fbFeedData.Description, QuamezoHelper.GetFBFeedRewardPic(FBFeedID));
    }

    public void OnClickConfirmBtn()
    {
        string LOG_HEAD = LOG_SCOPE + "OnClickConfirmBtn:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_HEAD);
        }

        UIHelper.DestroyObject(gameObject);
        ArenaUISystem.GetInstance().OpenArenaUI();
    }

    private void _ShowFBPostMaxTimeMsgbox()
    {
        MessageBoxUIRequest MsgRequest; ;

        MsgRequest = new MessageBoxUIRequest();
        MsgRequest.Content = StringTranslator.GetText("SOCIAL_FB_POST_MAX_TIME");
        MsgRequest.CallBackGameObject = gameObject;
        MsgRequest.CallbackFunctionName = FBPostMaxTimeMsgboxOkFunctionName;

        Main.GetInstance().m_MessageBoxUI.OnShowMessageBoxUI(MsgRequest);
    }

    public void OnClickFBPostMaxTimeMsgboxOKBtn()
    {
        string LOG_HEAD = LOG_SCOPE + "OnClickFBPostMaxTimeMsgboxOKBtn:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_HEAD);
        }

        OnClickConfirmBtn();
    }

    //FB分享结束后的调用
    private void SendFacebookFeedResult(FacebookPlugin.EFacebookFeedResult eResult)
    {
        string LOG_HEAD = LOG_SCOPE + "SendFacebookFeedResult:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_HEAD + "eResult=" + eResult);
        }

        // Unsubscribed first so this handler runs once per post.
        FacebookPlugin.Instance.m_SendFacebookFeedResult -= SendFacebookFeedResult;

        // Every result, success or not, is passed to the helper before the branches below.
        QuamezoHelper.HandleFBFeedRewardResult(eResult);

        if (eResult != FacebookPlugin.EFacebookFeedResult.EFFR_SUCCESS)
        {
            if (m_IsShowLog)
            {
                Debug.Log(LOG_HEAD + "eResult=" + eResult);
            }
            OnClickConfirmBtn();
            return;
        }

        int _nFeedID = FacebookPlugin.Instance.FeedID;
        // The post count is checked again, so a post made after the limit is reached closes
        // without a reward request.
        if (!GameClient.GetGameClient().CheckFBPostTimes(_nFeedID))
        {
            if (m_IsShowLog)
            {
                Debug.Log(LOG_HEAD + "out of times, _nFeedID=" + _nFeedID);
            }

            OnClickConfirmBtn();
            return;
        }


        OnFBPostRewardAPI(_nFeedID);

    }

    private void OnFBPostRewardAPI(int nRewardID)
    {
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE + FBPostRewardAPIFunctionName);
        }

        FBPostRewardWebClientRequest MyRequest = new FBPostRewardWebClientRequest(nRewardID);
        MyRequest.TargetGameObject = gameObject;
        MyRequest.SuccessCallback = FBPostRewardAPISuccessFunctionName;
        MyRequest.FailCallback = FBPostRewardAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(MyRequest);
    }

    public void OnFBPostRewardAPISuccess(WebClientRequest Req)
    {
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE + FBPostRewardAPISuccessFunctionName);
        }

        FBPostRewardWebClientRequest _Request = (FBPostRewardWebClientRequest)Req;
        // Result 1 is the success code, and its reward box uses the post ID from the response; any
        // other code goes to the error box.
        if (_Request.m_Result.Result == 1)
        {
            GetInviteRewardMsgBoxRequest _MessageBoxUIRequest = new GetInviteRewardMsgBoxRequest();
            _MessageBoxUIRequest.m_eType = InviteFriendUI.ERewardType.ERT_FB_PUSH;
            _MessageBoxUIRequest.m_nPostID = _Request.m_nPostID;

            Main.GetInstance().m_GetInviteRewardMessageBoxUI.HandleGetReward(_MessageBoxUIRequest);
            Main.GetInstance().m_GetInviteRewardMessageBoxUI.OnShowMessageBoxUI(_MessageBoxUIRequest);
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, _Request.m_Result.Result);
        }

        OnClickConfirmBtn();
    }

    public void OnFBPostRewardAPIFail(WebClientRequest Req)
    {
        Debug.LogError(LOG_SCOPE + FBPostRewardAPIFailFunctionName);

        Main.GetInstance().ShowLinkErrorMessageBox();

        OnClickConfirmBtn();
    }

    /// <summary>
    /// 更新战斗结果页面的奖励
    /// </summary>
    /// <param name="RewardSprite">奖励图标</param>
    /// <param name="RewardLabel">奖励数量</param>
    /// <param name="SprintName">图片名称</param>
    /// <param name="Count">奖励数量</param>
    private void UpdateSprite(UISprite RewardSprite, UILabel RewardLabel, string SprintName, uint Count)
    {
        // An empty name hides both icon and count; a zero count keeps the icon with a blank label,
        // so ("coin", 0) shows the icon alone.
        if (SprintName != string.Empty)
        {
            RewardSprite.enabled = true;
            RewardLabel.enabled = true;
            RewardSprite.spriteName = SprintName;
            RewardSprite.MakePixelPerfect();
            RewardLabel.text = (Count > 0) ? Count.ToString() : string.Empty;
        }
        else
        {
            RewardSprite.enabled = false;
            RewardLabel.enabled = false;
        }
    }
}
