/*
 * Holds the battle scene's UI references and drives their display: win markers, result icons, wave
 * intro text, card and card-frame slide tweens, and the two BattleInfoFrame panels. Each frame,
 * Update sends an accepted back key to the fast-finish action. The Facebook button runs a chain:
 * OnClickFBPostBtn checks login, post limit and config, then posts a feed and subscribes
 * SendFacebookFeedResult. On success, that handler sends a reward request whose success or fail
 * method is found by name on this GameObject. Once the feed result arrives, every path ends in
 * OnClickCancelBtn, which leaves the battle through Quit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleUI : MonoBehaviour
{
    private const string LOG_SCOPE = "BattleUI:";
    private const string FBPostRewardAPIFunctionName = "OnFBPostRewardAPI";
    /// <summary>
    /// The reward request is given this GameObject and these method names as strings, so they must
    /// match OnFBPostRewardAPISuccess and OnFBPostRewardAPIFail exactly; renaming either method
    /// breaks the callback.
    /// </summary>
    private const string FBPostRewardAPISuccessFunctionName = "OnFBPostRewardAPISuccess";
    private const string FBPostRewardAPIFailFunctionName = "OnFBPostRewardAPIFail";


    /// <summary>
    /// Gates this class's debug logs and starts false.
    /// </summary>
    static bool m_IsShowLog = false;
    // Myside
    public GameObject MyCardRoot;
    public GameObject EnemyCardRoot;

    public List<GameObject> MyCardList;
    public List<CardMaskUI> MyCardMaskList;
    /// <summary>
    /// InitUI appends each card's TeamItemTemplate here in MyCardList order, so calling it twice
    /// duplicates entries.
    /// </summary>
    public List<TeamItemTemplate> MyCardComponentList;
    public List<ImgBraveUnit> MyBraveUint;

    public List<GameObject> EnemyCardList;
    public List<CardMaskUI> EnemyCardMaskList;
    public List<TeamItemTemplate> EnemyComponentList;
    public List<ImgBraveUnit> EnemyBraveUint;

    public List<ABSpriteRenderer> MyBraveWeapons;
    public List<ABSpriteRenderer> EnemyBraveWeapons;
    public GameObject MyCardFrame;
    public GameObject EnemyCardFrame;


    public GameObject PlayerBravePosition;
    public GameObject EnemyBravePosition;


    public GameObject MySkillFrame;
    public GameObject EnemySkillFrame;

    public UILabel MySkillNameLabel;
    public UILabel MySkillInfoLabel;
    public UILabel EnemySkillNameLabel;
    public UILabel EnemySkillInfoLabel;

    public List<BraveEye> MyBraveEyeList;
    public List<BraveEye> EnemyBraveEyeList;


    public BattleInfoFrame MyBattleInfoFrame;
    public BattleInfoFrame EnemyBattleInfoFrame;


    public GameObject ReadyTweener;
    public GameObject GoTweener;
    public GameObject FightTweener;
    public GameObject Win;
    public GameObject Lose;

    public GameObject BattleWaveMainUI;
    public GameObject BattleWaveUI;
    public List<GameObject> BattleWaveText;
    public GameObject BattleFinish;

    public List<GameObject> WinMarkerList;


    public List<LoungeItemTemplate> LoungeItemList;

    public List<UISprite> CardSkillStateList;

    public List<GameObject> BattleResultIconList;


    public FastBattleFinishDialog FastBattleFinishDialog;
    public void HideBattleResultIcons()
    {
        for (int i = 0; i < BattleResultIconList.Count; i++)
        {

            BattleResultIconList[i].SetActive(false);
        }
    }

    public void ShowBattleResultIcon(int Index)
    {
        // All icons are hidden first so exactly one stays visible; Index must be a valid list
        // index.
        HideBattleResultIcons();
        BattleResultIconList[Index].SetActive(true);
    }


    public void ShowWinMarker(bool PlayerWin)
    {
        // The player's markers are entries 0 and 1 and the enemy's are 2 and 3, so the list needs
        // at least four. Each is snapped to local origin before showing, and no other marker is
        // hidden here.
        if(PlayerWin)
        {
            WinMarkerList[0].transform.localPosition = new Vector3(0, 0, 0);
            WinMarkerList[1].transform.localPosition = new Vector3(0, 0, 0);
            WinMarkerList[0].SetActive(true);
            WinMarkerList[1].SetActive(true);
        }
        else
        {
            WinMarkerList[2].transform.localPosition = new Vector3(0, 0, 0);
            WinMarkerList[3].transform.localPosition = new Vector3(0, 0, 0);
            WinMarkerList[2].SetActive(true);
            WinMarkerList[3].SetActive(true);
        }
    }

    public void HideWinMarker()
    {
        for(int i =0;i<WinMarkerList.Count;i++)
        {
            WinMarkerList[i].SetActive(false);
        }
    }

    public void HideBattleWaveIntro()
    {

        BattleStage.ShowObjectWithPosition(BattleWaveMainUI, false);

    }

    public void ShowBattleWaveIntro(int Index)
    {

        BattleStage.ShowObjectWithPosition(BattleWaveMainUI, true);
        for (int i = 0; i < BattleWaveText.Count; i++)
        {
            // Only the text at Index is active; for example, Index 1 shows the second label. The
            // tween is then rewound and replayed so the intro slides in every time.
            BattleWaveText[i].SetActive(i == Index);
        }
        BattleWaveUI.GetComponent<TweenPosition>().ResetToBeginning();
        BattleWaveUI.GetComponent<TweenPosition>().PlayForward();
    }


    public BattleInfoFrame GetBattleInfoFrame(bool MyFrame)
    {
        if (MyFrame)
        {
            return MyBattleInfoFrame;
        }
        else
        {
            return EnemyBattleInfoFrame;
        }
    }

    public void PlayCardFrameUITweener(bool Value)
    {
        if(Value)
        {
            // Showing snaps both frames to local origin, takes the tween duration from BattleStage
            // and replays the slide from its start. Hiding only moves them to y 2000 and leaves
            // the tweens alone.
            MyCardFrame.transform.localPosition = new Vector3(0, 0, 0);
            EnemyCardFrame.transform.localPosition = new Vector3(0, 0, 0);

            MyCardFrame.GetComponent<TweenPosition>().duration = BattleStage.GetInstance().CardFrameSlideInOutDuration;
            EnemyCardFrame.GetComponent<TweenPosition>().duration = BattleStage.GetInstance().CardFrameSlideInOutDuration;
            MyCardFrame.GetComponent<TweenPosition>().ResetToBeginning();
            EnemyCardFrame.GetComponent<TweenPosition>().ResetToBeginning();
            MyCardFrame.GetComponent<TweenPosition>().PlayForward();
            EnemyCardFrame.GetComponent<TweenPosition>().PlayForward();
        }
        else
        {
            MyCardFrame.transform.localPosition = new Vector3(0, 2000, 0);
            EnemyCardFrame.transform.localPosition = new Vector3(0, 2000, 0);
        }

      
    }

    public void PlayAllCradUITweener(bool Value)
    {
        if (Value)
        {
            MyCardRoot.transform.localPosition = new Vector3(0, 0, 0);
            EnemyCardRoot.transform.localPosition = new Vector3(0, 0, 0);
        }

        else
        {
            MyCardRoot.transform.localPosition = new Vector3(0, 2000, 0);
            EnemyCardRoot.transform.localPosition = new Vector3(0, 2000, 0);
        }


        // When showing, every card tween is restarted with BattleStage's CardSlideInOutDuration;
        // when hiding, each tween is disabled so it stops where it is.
        for (int i = 0; i < MyCardList.Count; i++)
        {
            if (Value)
            {
                MyCardList[i].GetComponent<TweenPosition>().duration = BattleStage.GetInstance().CardSlideInOutDuration;
                MyCardList[i].GetComponent<TweenPosition>().ResetToBeginning();
                MyCardList[i].GetComponent<TweenPosition>().PlayForward();
            }
            else
            {
                MyCardList[i].GetComponent<TweenPosition>().enabled = false;
            }
        }

        for (int i = 0; i < EnemyCardList.Count; i++)
        {
            if (Value)
            {
                EnemyCardList[i].GetComponent<TweenPosition>().duration = BattleStage.GetInstance().CardSlideInOutDuration;
                EnemyCardList[i].GetComponent<TweenPosition>().ResetToBeginning();
                EnemyCardList[i].GetComponent<TweenPosition>().PlayForward();
            }
            else
            {
                EnemyCardList[i].GetComponent<TweenPosition>().enabled = false;
            }
        }
    }

    public BraveEye GetBraveEye(bool MyBrave, int Index)
    {
        // Only indices 0 to 4 are served, so both eye lists need at least five entries; any other
        // index returns null.
        if (Index < 0 || Index >= 5)
        {
            return null;
        }

        if (MyBrave)
        {
            return MyBraveEyeList[Index];
        }

        else
        {
            return EnemyBraveEyeList[Index];
        }
    }

    // call this until everything is set done
    public void InitUI()
    {
        for (int i = 0; i < MyCardList.Count; i++)
        {
            MyCardComponentList.Add(MyCardList[i].GetComponent<TeamItemTemplate>());
        }

        for (int i = 0; i < EnemyCardList.Count; i++)
        {
            EnemyComponentList.Add(EnemyCardList[i].GetComponent<TeamItemTemplate>());
        }
    }



    // Use this for initialization
    void Start()
    {
        // 檢參考的UI是否有問題
        if (!CheckGameObject())
        {
            return;
        }


    }

    // 参考的UI是否有问题
    // begin

    bool CheckGameObject()
    {
        string kLogName = LOG_SCOPE;
        if (m_IsShowLog)
        {
            Debug.Log(kLogName);
        }
        // The check only logs, and Start does nothing more either way. Every list must be
        // non-empty here, including MyCardComponentList and EnemyComponentList, which must already
        // hold entries when Start runs.
        if (!MyCardRoot ||
            !EnemyCardRoot ||
            MyCardList.Count == 0 ||
            MyCardMaskList.Count == 0 ||
            MyCardComponentList.Count == 0 ||
            MyBraveUint.Count == 0 ||
            EnemyCardList.Count == 0 ||
            EnemyCardMaskList.Count == 0 ||
            EnemyComponentList.Count == 0 ||
            EnemyBraveUint.Count == 0 ||
            MyBraveWeapons.Count == 0 ||
            EnemyBraveWeapons.Count == 0 ||
            !MyCardFrame ||
            !EnemyCardFrame ||
            !PlayerBravePosition ||
            !EnemyBravePosition ||
            !MySkillFrame ||
            !EnemySkillFrame ||
            !MySkillNameLabel ||
            !MySkillInfoLabel ||
            !EnemySkillNameLabel ||
            !EnemySkillInfoLabel ||
            MyBraveEyeList.Count == 0 ||
            EnemyBraveEyeList.Count == 0 ||
            !MyBattleInfoFrame ||
            !EnemyBattleInfoFrame ||
            !ReadyTweener ||
            !GoTweener ||
            !FightTweener ||
            !Win ||
            !Lose ||
            !BattleWaveMainUI ||
            !BattleWaveUI ||
            BattleWaveText.Count == 0 ||
            !BattleFinish ||
            WinMarkerList.Count == 0 ||
            LoungeItemList.Count == 0 ||
            CardSkillStateList.Count == 0 ||
            BattleResultIconList.Count == 0 || 
            !FastBattleFinishDialog

            )
        {
            Debug.LogError(kLogName + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    // 参考的UI是否有问题
    // end
    public void OnDestroy()
    {
        // Removing the handler on destroy keeps a late feed result from calling into this object;
        // removing a handler that is not subscribed does nothing.
        FacebookPlugin.Instance.m_SendFacebookFeedResult -= SendFacebookFeedResult;
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame; the back key acts only when the shared helper says this UI accepts
        // it.
        _HandleVirtualBackKey();
    }

    // =======================
    // facebook feed
    // =======================

    public void OnClickFBPostBtn()
    {
        // When CheckButtonCD returns true, the click is dropped.
        if (GameClient.GetGameClient().CheckButtonCD())
        {
            return;
        }

        string kLogName = LOG_SCOPE + "OnClickFBPostBtn:";
        if (m_IsShowLog)
        {
            Debug.Log(kLogName);
        }

        // Posting requires a Facebook-bound login; otherwise a string-table message box is shown
        // and nothing is posted.
        if (!LoginUIEvent.IsConfigLoginByFacebook())
        {
            Main.GetInstance().ShowStringTableMessageBox("SOCIAL_NOT_BIND_FB");
            return;
        }

        int nFeedID = 0;

        // A win posts the EFBPT_PK_FIGHT_WIN feed and a loss the EFBPT_PK_FIGHT_LOSE feed; that ID selects both the
        // config row and the reward.
        if (BattleStage.GetInstance().IsWinBattle())
        {
            nFeedID = (int)EFBPostType.EFBPT_PK_FIGHT_WIN;
        }
        else
        {
            nFeedID = (int)EFBPostType.EFBPT_PK_FIGHT_LOSE;
        }

        // The post limit for this feed ID is checked here and again in SendFacebookFeedResult
        // before any reward request.
        if (!GameClient.GetGameClient().CheckFBPostTimes(nFeedID))
        {
            Main.GetInstance().ShowStringTableMessageBox("SOCIAL_FB_POST_MAX_TIME");
            return;
        }

        // A missing config row ends the click without any message.
        EntityLibrary.FacebookPostConfig Config = EntityLibrary.TableManager.GetFacebookPostConfig((uint)nFeedID);
        if (Config == null)
        {
            return;
        }
        // The feed ID is stored on the plugin because SendFacebookFeedResult reads it back from
        // there.
        FacebookPlugin.Instance.FeedID = nFeedID;
        // Any earlier copy of the handler is removed before it is added, so at most one copy is
        // subscribed; SendFacebookFeedResult removes it when the result arrives.
        FacebookPlugin.Instance.m_SendFacebookFeedResult -= SendFacebookFeedResult;
        FacebookPlugin.Instance.m_SendFacebookFeedResult += SendFacebookFeedResult;
        // The post carries the store link, the config row's name, caption and description, and a
        // picture chosen by feed ID.
        FacebookPlugin.Feed(UICommonConst.GetStoreLink(), Config.Name, Config.Caption, Config.Description,QuamezoHelper.GetFBFeedRewardPic(nFeedID));
    }

    public void OnClickCancelBtn()
    {

        string kLogName = LOG_SCOPE + "OnClickCancelBtn:";
        if (m_IsShowLog)
        {
            Debug.Log(kLogName);
        }
        Quit();
        

    }

    public void Quit()
    {
        string kLogName = LOG_SCOPE + "Quit:";
        if (m_IsShowLog)
        {
            Debug.Log(kLogName);
        }

        // BattleStage.Exit runs first, and then the static ArenaUI.SwitchToForgeArena flag is
        // cleared.
        BattleStage.GetInstance().Exit();
        ArenaUI.SwitchToForgeArena = false;
    }

    private void SendFacebookFeedResult(FacebookPlugin.EFacebookFeedResult eResult)
    {
        string kLogName = LOG_SCOPE + "SendFacebookFeedResult:";
        if (m_IsShowLog)
        {
            Debug.Log(kLogName + "eResult=" + eResult);
        }

        // The handler unsubscribes itself first, so one post gets at most one result handling.
        FacebookPlugin.Instance.m_SendFacebookFeedResult -= SendFacebookFeedResult;

        // The helper gets the result before the branch below, so it runs for success and failure
        // alike.
        QuamezoHelper.HandleFBFeedRewardResult(eResult);

        // Any result other than EFFR_SUCCESS skips the reward and leaves the battle.
        if (eResult != FacebookPlugin.EFacebookFeedResult.EFFR_SUCCESS)
        {
            if (m_IsShowLog)
            {
                Debug.Log(kLogName + "eResult=" + eResult);
            }
            OnClickCancelBtn();
            return;
        }

        int nFeedID = FacebookPlugin.Instance.FeedID;


       

        // An exhausted limit also leaves the battle without sending a reward request.
        if (!GameClient.GetGameClient().CheckFBPostTimes(nFeedID))
        {
            if (m_IsShowLog)
            {
                Debug.Log(kLogName + "out of times, _nFeedID=" + nFeedID);
            }
            OnClickCancelBtn();
            return;
        }

        // The feed ID is sent as the reward ID.
        OnFBPostRewardAPI(nFeedID);
    }

    public void OnClickFastFinishBtn()
    {
        BattleStage.GetInstance().FastFinish();
    }


    void _HandleVirtualBackKey()
    {
        string kLogName = LOG_SCOPE + "_HandleVirtualBackKey:";
        if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
        {
            return;
        }

        if (m_IsShowLog)
        {
            Debug.Log(kLogName + "press");
        }

        // The back key acts exactly like the fast-finish button.
        OnClickFastFinishBtn();
    }

    void OnFBPostRewardAPI(int nRewardID)
    {

        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE + "OnFBPostRewardAPI");
        }
     
        // The request is handed to GameClient, and the reply comes back through the success or
        // fail method named above on this GameObject.
        FBPostRewardWebClientRequest Request = new FBPostRewardWebClientRequest(nRewardID);
        Request.TargetGameObject = this.gameObject;
        Request.SuccessCallback = FBPostRewardAPISuccessFunctionName;
        Request.FailCallback = FBPostRewardAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(Request);

    }

    public void OnFBPostRewardAPISuccess(WebClientRequest Req)
    {
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE + "OnFBPostRewardAPISuccess");
        }

        // Req must be the FBPostRewardWebClientRequest built in OnFBPostRewardAPI, or the cast
        // throws.
        FBPostRewardWebClientRequest curReq = (FBPostRewardWebClientRequest)Req;
        // Result 1 counts as granted: a reward box of type ERT_FB_PUSH carrying the post ID is
        // handled and shown. Any other code shows the error box for that code.
        if (curReq.m_Result.Result == 1)
        {
            {
                GetInviteRewardMsgBoxRequest Request = new GetInviteRewardMsgBoxRequest();
                Request.m_eType = InviteFriendUI.ERewardType.ERT_FB_PUSH;
                Request.m_nPostID = curReq.m_nPostID;
                Main.GetInstance().m_GetInviteRewardMessageBoxUI.HandleGetReward(Request);
                Main.GetInstance().m_GetInviteRewardMessageBoxUI.OnShowMessageBoxUI(Request);
            }
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, curReq.m_Result.Result);
        }


        // On either outcome the battle is left afterwards.
        OnClickCancelBtn();
    }

    public void OnFBPostRewardAPIFail(WebClientRequest Req)
    {
        Debug.LogError(LOG_SCOPE + "OnFBPostRewardAPIFail");
        // A request failure shows the link error box and also leaves the battle.
        Main.GetInstance().ShowLinkErrorMessageBox();

        OnClickCancelBtn();
    }
}
