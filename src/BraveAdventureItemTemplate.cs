/*
 * Shows one brave adventure, either the player's own or a friend's, as a route of up to eight
 * nodes, and sends the speed-up, cancel and finish requests for it. ReflashUI resolves the NPC.
 * _UpdateAllNode then decodes the server's per-slot flag, need and forge strings into m_UINodeMap
 * and builds the reward list in m_RewardReq. After that, UpdateBraveTraveledUI runs every frame
 * and moves the brave icon along the nodes by elapsed time. The button handlers read that shared
 * map and reward request, so OnShowBraveAdventureItemTemplateUI must run first. Server calls go
 * through GameClient, which reports back by invoking the success or fail method whose name is
 * stored on the request.
 */
using System;
using System.Collections.Generic;
using EntityLibrary;
using UnityEngine;

/// <summary>
/// One adventure row. CheckGameObject requires all of its public UI references before any data is
/// drawn, and the node sprites are reached only through the two index switches further down.
/// </summary>
public class BraveAdventureItemTemplate : QuamezoItemUI
{
    /// <summary>
    /// Prefix for log lines. Most methods append their own name to it, so an error message shows
    /// which step produced it.
    /// </summary>
    public const string LOG_SCOPE = "BraveAdventureItemTemplate:";
    #region 內部類別
    /// <summary>
    /// State of one shown route node: the attribute slot it came from, its four server flags, the
    /// two sprites it drives and, for non-boss nodes, the reward row looked up for it.
    /// </summary>
    public class UINodeData
    {
        /// <summary>
        /// The order matches each entry's position in the server's Node, NpcNeed and ForgeAttr
        /// lists, because _UpdateAllNode casts the list index straight to this type. ET_BOSS is
        /// slot 7, which the node handlers treat specially.
        /// </summary>
        public enum EAttrNode
        {
            ET_HARDNESS,
            ET_KEEN,
            ET_DESTRUCTIVE,
            ET_MAG,
            ET_GOOD,
            ET_EVIL,
            ET_LUXURY,
            ET_BOSS
        }

        /// <summary>
        /// Each value is both an index into NodeState and the bit number in the node's flag word.
        /// Open is mask 1, success 2, reward 4 and pass 8.
        /// </summary>
        public enum EState
        {
            ES_OPEN,
            ES_SUCCESS,
            ES_REWARD,
            ES_PASS
        }

        public EAttrNode AttrNodeType;
        /// <summary>
        /// Indexed by EState and filled by _UpdateNodeState from the node's flag word. It holds
        /// four entries to match the four states.
        /// </summary>
        public bool[] NodeState = new bool[4];
        public UISprite m_NodeStateUISprite;
        public UISprite m_RewardUISprite;
        /// <summary>
        /// Stays null for the boss slot, which takes its reward from the NPC row instead of a node
        /// reward row.
        /// </summary>
        public NodeRewardTemplate m_NodeRewardTemplate;
    }
    #endregion
    #region Member

    /// <summary>
    /// Set by OnShowBraveAdventureItemTemplateUI. Update draws nothing while it is null.
    /// </summary>
    private BraveAdventureItemTemplateRequest m_BraveReq;
    /// <summary>
    /// NPC row resolved in ReflashUI from the adventure's NpcId. The name, level, reward item, boss
    /// text and talk lines all come from it.
    /// </summary>
    private NPCTemplate m_NPCTemplate;
    /// <summary>
    /// Rebuilt on every refresh by _InitRewardReq. It collects the items the finished adventure
    /// will grant and is sent both with the finish request and to the reward dialogue.
    /// </summary>
    private AdvRewardUIRequest m_RewardReq;
    
    /// <summary>
    /// UI node number, 1-based, that the brave is currently travelling toward.
    /// UpdateBraveTraveledUI sets it and SpeedUp uses it to price the speed-up.
    /// </summary>
    private int m_NowUINodeIdx;
    /// <summary>
    /// Count of open nodes from the last _UpdateAllNode. It sets the route width, and the tooltip
    /// handler treats the node with this number as the boss node.
    /// </summary>
    private int m_AttributeCount;
    /// <summary>
    /// True only when the last node has been passed with both the success and the reward flags. It
    /// selects the win text on the boss icon.
    /// </summary>
    private bool m_IsSuccessFinish;

    /// <summary>
    /// Seconds since the adventure started. Each counter is seeded from the server start time while
    /// it is zero and then advanced by Time.deltaTime each frame. Own and friend adventures keep
    /// separate counters.
    /// </summary>
    private double m_MyElapsedSeconds;
    private double m_FriElapsedSeconds;

    #region Unity UI Member
    public UILabel m_BraveNameUILabel;
    public ABAtlasRenderer m_BraveIconABAtlasRenderer;
    public UILabel m_RemainingTimeUILabel;
    public UISprite m_RewardIconUISprite;
    public UILabel m_RewardCountUILabel;

    /// <summary>
    /// Moved onto the last open node's state sprite by _HandleAdventureSuccess.
    /// </summary>
    public UISprite m_BossUISprite;
    /// <summary>
    /// Route bar. UpdateRouteUI sets its width from the open node count.
    /// </summary>
    public UISprite m_LevelUISprite;
    /// <summary>
    /// Nine route points. Index 0 is the start position and 1 to 8 are node positions, all reached
    /// through GetLevelUISprite.
    /// </summary>
    public UISprite m_Level00UISprite;
    public UISprite m_Level01UISprite;
    public UISprite m_Level02UISprite;
    public UISprite m_Level03UISprite;
    public UISprite m_Level04UISprite;
    public UISprite m_Level05UISprite;
    public UISprite m_Level06UISprite;
    public UISprite m_Level07UISprite;
    public UISprite m_Level08UISprite;
    /// <summary>
    /// Reward markers paired by index with the route points, reached through
    /// GetLevelRewardUISprite.
    /// </summary>
    public UISprite m_LevelReward00UISprite;
    public UISprite m_LevelReward01UISprite;
    public UISprite m_LevelReward02UISprite;
    public UISprite m_LevelReward03UISprite;
    public UISprite m_LevelReward04UISprite;
    public UISprite m_LevelReward05UISprite;
    public UISprite m_LevelReward06UISprite;
    public UISprite m_LevelReward07UISprite;
    public UISprite m_LevelReward08UISprite;
    /// <summary>
    /// Shown in place of m_NoFinishGameObject once the route has finished or has stopped at a
    /// failed node.
    /// </summary>
    public GameObject m_FinishGameObject;
    public GameObject m_NoFinishGameObject;
    #endregion

    /// <summary>
    /// Keyed by UI node number 1..n, assigned in slot order. _UpdateAllNode clears and refills it
    /// on every refresh.
    /// </summary>
    private Dictionary<int, UINodeData> m_UINodeMap = new Dictionary<int, UINodeData>();
    /// <summary>
    /// Node currently being built in _UpdateAllNode. The _Handle... methods read and write it, so
    /// it must be assigned before _UpdateNodeState runs.
    /// </summary>
    private UINodeData m_NodeUITmp;

    /// <summary>
    /// Tooltip offset passed with every TipUIRequest this item shows.
    /// </summary>
    private Vector3 m_Offset = new Vector3(150f, 100f, 0f);
    /// <summary>
    /// Added to the brave icon's local position when the icon is parked on the final node.
    /// </summary>
    private Vector3 m_HeadIconOffset = new Vector3(20f, 0, 0f);
    
    /// <summary>
    /// Cleared when any open node lacks the success flag. It selects the sound and talk line after
    /// finishing, and decides whether the boss icon shows a tip.
    /// </summary>
    private bool m_IsAdvSuccess = true;
    /// <summary>
    /// Reward item and base count of the last non-boss node that has the reward flag, kept so
    /// _HandleAdventureSuccess can take that reward back out.
    /// </summary>
    private uint m_unFinalRewardID;
    private uint m_unFinalRewardNum;
    /// <summary>
    /// State sprite of the last open node. The boss sprite is placed there.
    /// </summary>
    private GameObject m_FinalNode;
    /// <summary>
    /// Set when the boss slot carries the reward flag. In that case the last node reward is not
    /// subtracted.
    /// </summary>
    private bool m_bIsNode8Reward;

    #region 與伺服器對接
    /// <summary>
    /// These names are invoked by string, through GameClient and the yes/no box, so each one must
    /// match a public method name below.
    /// </summary>
    private const string AdvBookSpeedUpAPIFunctionName = "OnAdvBookSpeedUpAPI";
    private const string AdvBookSpeedUpAPISuccessFunctionName = "OnAdvBookSpeedUpAPISuccess";
    private const string AdvBookSpeedUpAPIFailFunctionName = "OnAdvBookSpeedUpAPIFail";

    //YesMsg
    private const string AdvBookDelAPIFunctionName = "OnAdvBookDelAPI";
    private const string AdvBookDelAPISuccessFunctionName = "OnAdvBookDelAPISuccess";
    private const string AdvBookDelAPIFailFunctionName = "OnAdvBookDelAPIFail";

    private const string AdvBookFinishAPIFunctionName = "OnAdvBookFinishAPI";
    private const string AdvBookFinishAPISuccessFunctionName = "OnAdvBookFinishAPISuccess";
    private const string AdvBookFinishAPIFailFunctionName = "OnAdvBookAPIFinishFail";
    #endregion

    /// <summary>
    /// Static switch for the verbose Debug.Log output. Error logs are written regardless of it.
    /// </summary>
    private static Boolean m_IsShowLog = false;
    #endregion

    void Start()
    {
    }

    /// <summary>
    /// Runs every frame once data has arrived, so the remaining time and the icon position keep
    /// moving between server refreshes.
    /// </summary>
    void Update()
    {
        if (m_IsCheckGameObjectSuccess)
        {
            if (m_BraveReq != null)
            {
                if (m_NPCTemplate != null)
                {
                    UpdateBraveTraveledUI();
                }
            }
        }
    }

    public override void InitByAwake()
    {
    }

    /// <summary>
    /// Every listed reference is required. A single missing one makes the item refuse to draw and
    /// logs one error.
    /// </summary>
    public override bool CheckGameObject()
    {
        var LOG_POST = LOG_SCOPE + "CheckGameObject:";
        if (m_Level00UISprite == null || m_Level01UISprite == null || m_Level02UISprite == null ||
            m_Level03UISprite == null || m_Level04UISprite == null || m_Level05UISprite == null ||
            m_Level06UISprite == null || m_Level07UISprite == null || m_Level08UISprite == null ||
            m_LevelReward00UISprite == null || m_LevelReward01UISprite == null || m_LevelReward02UISprite == null ||
            null == m_LevelReward03UISprite || null == m_LevelReward04UISprite ||
            null == m_LevelReward05UISprite || null == m_LevelReward06UISprite ||
            null == m_LevelReward07UISprite || null == m_LevelReward08UISprite ||
            null == m_FinishGameObject || null == m_NoFinishGameObject ||
            m_BraveNameUILabel == null ||
            m_BraveIconABAtlasRenderer == null ||
            m_RemainingTimeUILabel == null ||
            m_LevelUISprite == null ||
            m_RewardIconUISprite == null || m_RewardCountUILabel == null)
        {
            Debug.LogError(LOG_POST + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    public override bool CheckData()
    {
        var LOG_POST = LOG_SCOPE + "CheckData:";

        // Without a request there is nothing to draw. The object name in the log identifies which
        // row failed.
        if (m_BraveReq == null)
        {
            Debug.LogError(LOG_POST + "Data == null, ObjectName:" + this.gameObject.name);
            return false;
        }

        return true;
    }

    /// <summary>遊戲啟動第一次的初始顯示, 請勿複製其他地方</summary>
    public override void DefaultUI()
    {
        // Without its references it cannot clear anything, so it leaves the row as it is.
        if (!CheckGameObject())
        {
            return;
        }

        m_BraveNameUILabel.text = string.Empty;
        m_BraveIconABAtlasRenderer.SpriteName = string.Empty;
        m_RemainingTimeUILabel.text = string.Empty;
        m_RewardIconUISprite.gameObject.SetActive(false);
        m_RewardCountUILabel.text = string.Empty;
    }

    /// <summary>每次Update不會被清掉的初始化, 防止錯誤</summary>
    public override void DefaultParameter()
    {
    }

    #region 顯示UI區
    /// <summary>
    /// Entry point for a new adventure. The request is stored before it is checked, so a request
    /// that fails the check still replaces the previous data.
    /// </summary>
    public void OnShowBraveAdventureItemTemplateUI(BraveAdventureItemTemplateRequest Msg)
    {
        var LOG_POST = LOG_SCOPE + "OnShowBraveAdventureItemTemplateUI, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_POST);
        }

        m_BraveReq = Msg;

        if (m_BraveReq == null)
        {
            Debug.LogError(LOG_POST + "m_BraveReq == null");
            return;
        }

        // The request carries its own check flag, and drawing stops when that flag is false.
        if (m_BraveReq.m_IsCheckGameObjectSuccess == false)
        {
            Debug.LogError(LOG_POST + "m_BraveReq.m_IsCheckGameObjectSuccess == false");
            return;
        }

        OnShowBraveAdventureItemTemplateUI();
    }

    public void OnShowBraveAdventureItemTemplateUI()
    {
        if (!IsCheckSuccess(true))
        {
            return;
        }

        // Zeroing both counters makes the next UpdateBraveTraveledUI reseed them from the server
        // start times instead of adding frame time to values left from earlier data.
        m_MyElapsedSeconds = 0;
        m_FriElapsedSeconds = 0;
        ReflashUI();
    }
    #endregion

    #region 忽略
    /// <summary>
    /// Shows a tooltip for a pressed route point. The node number is taken from the two-digit
    /// number in the pressed object's name.
    /// </summary>
    public void OnPressStartLevelIconButton(GameObject TouchObj)
    {
        var LOG_POST = LOG_SCOPE + "OnPressStartLevelIconButton:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_POST + "TouchObj:" + TouchObj.name);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        string _nText = String.Empty;

        var _nNodeIdx = GetUINodeIndex(TouchObj.name);
        // Index 0 is the start point, or any name without a two-digit number, and shows the
        // on-the-road text with the NPC name.
        if (_nNodeIdx == 0)
        {
            _nText = StringTranslator.GetText("NPC_ADVENTURE_ONROAD", m_NPCTemplate.Name);
        }
        else
        {
            UINodeData UINode = m_UINodeMap[_nNodeIdx];
            // Nodes without the open flag show no tooltip at all.
            if (UINode.NodeState[(int)UINodeData.EState.ES_OPEN] == true)
            {
                string _sMonsName = string.Empty;
                UInt32 _unRewardIdx = 0;
                UInt32 _unRewardNum = 0;
                UInt32 _unMoraleRewardNum = 0;
                UInt32 _unResultNum = 0;
                Int32 _nNowMorale = 0;

                // Friend adventures keep morale 0, which GetMoraleRewardNum turns into no bonus.
                if (m_BraveReq.AdvType == EAdvType.EAT_MY_BRAVE_ADV)
                {
                    _nNowMorale = m_BraveReq.MyBraveAdvData.Morale;
                }

                //頭目節點是8 指到最後一個獎勵節點
                if (_nNodeIdx != m_AttributeCount)
                {
                    // For regular nodes the shown count is the base reward plus the morale bonus.
                    // For example, a base of 3 with a bonus of 1 gives 4.
                    GetUINodeData(
                        m_NPCTemplate, UINode.m_NodeRewardTemplate, _nNowMorale, out _sMonsName,
                        out _unRewardIdx, out _unRewardNum, out _unMoraleRewardNum);

                    _unResultNum = _unRewardNum + _unMoraleRewardNum;
                    // A successful node names the monster and, when it was rewarded, the item and
                    // count. An unsuccessful node shows the lose text against that monster.
                    if (UINode.NodeState[(int)UINodeData.EState.ES_SUCCESS] == true) //成功
                    {
                        var _ItemRow = TableManager.GetItemTemplate(_unRewardIdx);
                        if (UINode.NodeState[(int)UINodeData.EState.ES_REWARD] == true) //有獎勵
                        {
                            _nText = StringTranslator.GetText("NPC_ADVENTURE_WIN",
                                                              m_NPCTemplate.Name, _sMonsName, _ItemRow.Name,
                                                              _unResultNum.ToString());
                        }
                        else //無獎勵
                        {
                            _nText = StringTranslator.GetText("NPC_ADVENTURE_WIN_NOREWARD", m_NPCTemplate.Name,
                                                              _sMonsName);
                        }
                    }
                    else //失敗
                    {
                        _nText = StringTranslator.GetText("NPC_ADVENTURE_LOSE",
                                                          m_NPCTemplate.Name, _sMonsName);
                    }
                }
            }
            else
            {
                return;
            }
        }

        // The tip appears at the pressed object's world position, shifted by m_Offset.
        TipUIRequest Req = new TipUIRequest();
        Req.F_Position = TouchObj.transform.position;
        Req.F_Offset = m_Offset;
        Req.F_Content = _nText;
        Main.GetInstance().m_TipUI.OnShowTipUI(Req);
    }

    public void OnPressEndLevelIconButton()
    {
        var LOG_POST = LOG_SCOPE + "OnPressEndLevelIconButton:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_POST);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        // Releasing a route point hides whatever tip is shown.
        Main.GetInstance().m_TipUI.OnHideTipUI();
    }

    /// <summary>
    /// 領獎頭目Icon的按下時處理
    /// </summary>
    public void OnPressStartBossIconButton(GameObject TouchObj)
    {
        if (!IsCheckSuccess(true))
        {
            return;
        }

        // Boss tips exist only once the route is finished and the finish marker is active.
        if (m_FinishGameObject.activeSelf == false)
        {
            return;
        }

        string _nText = String.Empty;
        // A finished success shows the NPC's own reward item, with its count plus the current
        // morale bonus, against the target boss.
        if (m_IsSuccessFinish == true)
        {
            var _ItemRow = TableManager.GetItemTemplate(m_NPCTemplate.RewardIdx);
            Int32 _nNowMorale = 0;
            if (m_BraveReq.AdvType == EAdvType.EAT_MY_BRAVE_ADV)
            {
                _nNowMorale = m_BraveReq.MyBraveAdvData.Morale;
            }

            uint _unMoraleRewardNum = GetMoraleRewardNum(_nNowMorale);

            UInt32 _unResultNum = m_NPCTemplate.RewardNum + _unMoraleRewardNum;
            _nText = StringTranslator.GetText("NPC_ADVENTURE_WIN", m_NPCTemplate.Name, m_NPCTemplate.TargetBoss,
                                              _ItemRow.Name, _unResultNum.ToString());
        }
        else if (m_IsAdvSuccess == true)
        {
            // Reached when every node succeeded but the success finish was not set, and shows the
            // lose text against the target boss. Routes with a failed node show no tip.
            _nText = StringTranslator.GetText("NPC_ADVENTURE_LOSE", m_NPCTemplate.Name, m_NPCTemplate.TargetBoss);
        }
        else
        {
            return;
        }

        TipUIRequest Req = new TipUIRequest();
        Req.F_Position = TouchObj.transform.position;
        Req.F_Offset = m_Offset;
        Req.F_Content = _nText;
        Main.GetInstance().m_TipUI.OnShowTipUI(Req);
    } //OnPressStartBossIconButton

    public void OnPressEndBossIconButton()
    {
        var LOG_POST = LOG_SCOPE + "OnPressEndLevelIconButton, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_POST);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        Main.GetInstance().m_TipUI.OnHideTipUI();
    } //OnPressEndBossIconButton

    public void OnPressStartLevelRewardIconButton(GameObject TouchObj)
    {
        var LOG_POST = LOG_SCOPE + "OnPressStartLevelRewardIconButton, ";
        Debug.LogError(LOG_POST + "TouchObj:" + TouchObj.name);

        if (!IsCheckSuccess(true))
        {
            return;
        }

        // Shows a tip with fixed content at the pressed reward marker, independent of node data.
        TipUIRequest Req = new TipUIRequest();
        Req.F_Position = TouchObj.transform.position;
        Req.F_Offset = m_Offset;
        Req.F_Content = "236666";
        Main.GetInstance().m_TipUI.OnShowTipUI(Req);
    }

    public void OnPressEndLevelRewardIconButton()
    {
        var LOG_POST = LOG_SCOPE + "OnPressEndLevelRewardIconButton, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_POST);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        Main.GetInstance().m_TipUI.OnHideTipUI();
    }

    /// <summary>
    /// 魔王Icon的按下時處理
    /// </summary>
    public void OnPressStartBraveIconIconButton(GameObject TouchObj)
    {
        var LOG_POST = LOG_SCOPE + "OnPressStartBraveIconIconButton, ";
        Debug.LogError(LOG_POST + "TouchObj:" + TouchObj.name);

        if (!IsCheckSuccess(true))
        {
            return;
        }

        // Like the reward marker handler, this shows a tip with fixed content at the pressed
        // object.
        TipUIRequest Req = new TipUIRequest();
        Req.F_Position = TouchObj.transform.position;
        Req.F_Offset = m_Offset;
        Req.F_Content = "236666";
        Main.GetInstance().m_TipUI.OnShowTipUI(Req);
    }

    public void OnPressEndBraveIconIconButton()
    {
        var LOG_POST = LOG_SCOPE + "OnPressEndBraveIconIconButton, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_POST);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        Main.GetInstance().m_TipUI.OnHideTipUI();
    }
    #endregion


    /// <summary>
    /// Asks for confirmation before deleting. The delete request rides along as YesMsg and is sent
    /// only when the player confirms, through OnAdvBookDelAPI.
    /// </summary>
    public void OnClickCancelButton()
    {
        var LOG_POST = LOG_SCOPE + "OnClickCancelButton, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_POST);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        if (m_BraveReq == null)
        {
            Debug.LogError(LOG_POST + "m_BraveReq is null");
            return;
        }

        var _nIdx = m_BraveReq.GetBraveIndex();
        // -1 means no brave index was found, and no dialog is shown.
        if (_nIdx == -1)
        {
            return;
        }

        AdvBookDelWebClientRequest AdvBookDelWebReq = new AdvBookDelWebClientRequest(_nIdx,
                                                                                     (Int32)m_BraveReq.AdvType);

        MessageBoxYesNoUIRequest Req = new MessageBoxYesNoUIRequest();

        //YesCallback
        Req.YesCallBackGameObject = this.gameObject;
        Req.YesCallbackFunctionName = AdvBookDelAPIFunctionName;
        Req.YesMsg = AdvBookDelWebReq;

        //content
        Req.Content = StringTranslator.GetText("NPC_ADVENTURE_CANCEL");

        Main.GetInstance().m_MessageBoxYesNoUI.OnShowMessageBoxYesNoUI(Req);
    }

    /// <summary>
    /// Sends the adventure index, type and accumulated items from m_RewardReq straight to the
    /// server without confirmation. The list comes from the last refresh.
    /// </summary>
    public void OnClickFinishButton()
    {
        var LOG_POST = LOG_SCOPE + "OnClickFinishButton, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_POST);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        AdvBookFinishWebClientRequest AdvBookFinishWebReq =
            new AdvBookFinishWebClientRequest(m_RewardReq.m_AdvIdx, (Int32)m_RewardReq.m_AdvType, m_RewardReq.m_ItemList);
        OnAdvBookFinishAPI(AdvBookFinishWebReq);
    }

    public void OnClickBraveIconButton()
    {
        var LOG_POST = LOG_SCOPE + "OnClickBraveIconButton, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_POST);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }
    }

    public void OnClickUseHPButton()
    {
        var LOG_POST = LOG_SCOPE + "OnClickUseHPButton, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_POST);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        // Both speed-up buttons share SpeedUp and differ only in which item cost is read and
        // checked.
        SpeedUp(true);
    }

    public void OnClickUseTimeHourglassButton()
    {
        var LOG_POST = LOG_SCOPE + "OnClickUseTimeHourglassButton, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_POST);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        SpeedUp(false);
    }

    #region 與伺服器對接

    //MyMsg
    public void OnAdvBookSpeedUpAPI(AdvBookSpeedUpWebClientRequest Request)
    {
        // Called by name from the yes/no box. The callback names make GameClient report back to
        // this object's matching methods.
        if (m_IsShowLog)
        {
            Debug.Log("BraveAdventureItemTemplate:OnAdvBookSpeedUpAPI");
        }
        
        Request.TargetGameObject = this.gameObject;
        Request.SuccessCallback = AdvBookSpeedUpAPISuccessFunctionName;
        Request.FailCallback = AdvBookSpeedUpAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(Request);
    }

    //target method
    public void OnAdvBookSpeedUpAPISuccess(WebClientRequest Req)
    {
        if (m_IsShowLog)
        {
            Debug.Log("BraveAdventureItemTemplate:OnAdvBookSpeedUpAPISuccess");
        }

        AdvBookSpeedUpWebClientRequest Request = (AdvBookSpeedUpWebClientRequest)Req;

        // Result 1 means success and reloads the adventure page. Any other code goes to the shared
        // error box and the page is not reloaded.
        if (Request.m_Result.Result == 1)
        {
            //show page
            BraveAdventureStage.GetInstance().m_BraveAdventureUI.OnShowBraveAdventureUI();
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, Request.m_Result.Result);
        }
    }
    
    public void OnAdvBookSpeedUpAPIFail(WebClientRequest Req)
    {
        // This path handles a request that never produced a result code, so a link error is shown
        // instead of a result error.
        Debug.LogError("BraveAdventureItemTemplate:OnAdvBookSpeedUpAPIFail");
        Main.GetInstance().ShowLinkErrorMessageBox();
    }

    //MyMsg
    public void OnAdvBookDelAPI(AdvBookDelWebClientRequest Request)
    {
        if (m_IsShowLog)
        {
            Debug.Log("BraveAdventureItemTemplate:OnAdvBookDelAPI");
        }

        Request.TargetGameObject = this.gameObject;
        Request.SuccessCallback = AdvBookDelAPISuccessFunctionName;
        Request.FailCallback = AdvBookDelAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(Request);
    }

    //target method
    public void OnAdvBookDelAPISuccess(WebClientRequest Req)
    {
        if (m_IsShowLog)
        {
            Debug.Log("BraveAdventureItemTemplate:OnAdvBookDelAPISuccess");
        }

        AdvBookDelWebClientRequest Request = (AdvBookDelWebClientRequest)Req;

        // Same result handling as the speed-up: 1 reloads the page and any other code goes to the
        // error box.
        if (Request.m_Result.Result == 1)
        {
            //show page
            BraveAdventureStage.GetInstance().m_BraveAdventureUI.OnShowBraveAdventureUI();
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, Request.m_Result.Result);
        }
    }
    
    public void OnAdvBookDelAPIFail(WebClientRequest Req)
    {
        Debug.LogError("BraveAdventureItemTemplate:OnAdvBookDelAPIFail");
        Main.GetInstance().ShowLinkErrorMessageBox();
    }

    //MyMsg
    public void OnAdvBookFinishAPI(AdvBookFinishWebClientRequest Request)
    {
        if (m_IsShowLog)
        {
            Debug.Log("BraveAdventureItemTemplate:OnAdvBookFinishAPI");
        }

        Request.TargetGameObject = this.gameObject;
        Request.SuccessCallback = AdvBookFinishAPISuccessFunctionName;
        Request.FailCallback = AdvBookFinishAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(Request);
    }

    //target method
    public void OnAdvBookFinishAPISuccess(WebClientRequest Req)
    {
        var LOG_POST = LOG_SCOPE + "OnAdvBookFinishAPISuccess:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_POST);
        }

        AdvBookFinishWebClientRequest Request = (AdvBookFinishWebClientRequest)Req;
        // A result other than 1 shows the error and leaves m_RewardReq and the dialogue untouched.
        if (Request.m_Result.Result != 1)
        {
            Main.GetInstance().ShowErrorMessageBox(Req, Request.m_Result.Result);
            return;
        }

        // The list page is reloaded before the reward flow below continues.
        BraveAdventureStage.GetInstance().m_BraveAdventureUI.OnShowBraveAdventureUI();

        // Bonus 1 marks the request and adds the NPC's bonus item to the reward list at its base
        // count, with no morale bonus.
        if (Request.m_Result.Bonus == 1)
        {
            m_RewardReq.m_bBonus = true;
            NPCTemplate _NpcTable = TableManager.GetNPCTemplate((uint)m_RewardReq.m_NPCID);
            // Without the NPC row, the sound, the talk line and the dialogue are all skipped as
            // well.
            if (_NpcTable == null)
            {
                Debug.LogError(LOG_POST + "_NpcTable is null");
                return;
            }

            if (m_IsShowLog)
            {
                Debug.Log("(獲得特殊道具)BonusItemID:" + _NpcTable.BonusItemID + ", BonusItemNum:" + _NpcTable.BonusItemNum);
            }

            AddReward(_NpcTable.BonusItemID, _NpcTable.BonusItemNum, false);
        }
        else
        {
            m_RewardReq.m_bBonus = false;
        }

        EHead ButtonClickType = EHead.EH_SMILE;
        string ContentDialog = string.Empty;

        // m_IsAdvSuccess from the last node decode picks both the sound and the talk line type.
        if (m_IsAdvSuccess == true)
        {
           SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BTN_SUCCESS);
           BraveSystem.GetInstance().GetBraveTalk( m_NPCTemplate.ID,
                                                  EBraveTalkType.EBT_ADV_SUCESS,
                                                  out ButtonClickType,
                                                  out ContentDialog);
        }
        else
        {
           SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BTN_FAIL);
           BraveSystem.GetInstance().GetBraveTalk(m_NPCTemplate.ID,
                                                 EBraveTalkType.EBT_ADV_FAIL,
                                                 out ButtonClickType,
                                                 out ContentDialog);
        }

        bool _bHasReward = false;
        // Only an entry with a positive count makes the dialogue open the reward UI. A list whose
        // counts were all subtracted to zero shows the dialogue alone.
        if (m_RewardReq.m_ItemList.Count > 0)
        {
            for (int i = 0; i < m_RewardReq.m_ItemList.Count; ++i)
            {
                RewardItemData _Reward = (RewardItemData)m_RewardReq.m_ItemList[i];
                if (_Reward.Count > 0)
                {
                    _bHasReward = true;
                    break;
                }
            }
        }

        BraveDialogueUIRequest DialogueUIRequest  = new BraveDialogueUIRequest(m_NPCTemplate.ID,
                                                                  ButtonClickType,
                                                                  ContentDialog);

        if (_bHasReward == true)
        {
            // After the dialogue, the reward UI is opened by method name, with m_RewardReq as its
            // message.
            DialogueUIRequest.CallBackGameObject = Main.GetInstance().m_RewardUI.gameObject;
            DialogueUIRequest.CallbackFunctionName = "OnShowRewardUIByAdv";
            DialogueUIRequest.Msg = m_RewardReq;
        }

        Main.GetInstance().m_BraveDialogueUI.OnShowBraveDialogueUI(DialogueUIRequest);
    }

    public void OnAdvBookAPIFinishFail(WebClientRequest Req)
    {
        // Unlike the other fail handlers, this one shows a maintenance warning box instead of a
        // link error.
        Debug.LogError(LOG_SCOPE + "OnAdvBookAPIFinishFail");

        MessageBoxUIRequest Msg = new MessageBoxUIRequest();
        Msg.Content = StringTranslator.GetText("WARNING_MAINTAIN");
        Main.GetInstance().m_MessageBoxUI.OnShowMessageBoxUI(Msg);
    }

    #endregion

    #region Private Function

    /// <summary>
    /// 初始化所有節點UI部分
    /// </summary>
    private void InitAllNodeUI()
    {
        // Clears the state and reward sprites of points 1 to 8. Point 0, the start, is left as it
        // is.
        for (int i = 1; i < 9; ++i)
        {
            UISprite _LevelUISprite = GetLevelUISprite(i);
            UIHelper.ChangePicAndMakePixelPerfect(_LevelUISprite, string.Empty);

            UISprite _LevelRewardUISprite = GetLevelRewardUISprite(i);
            UIHelper.ChangePicAndMakePixelPerfect(_LevelRewardUISprite, string.Empty);
        }
    }

    /// <summary>
    /// Full redraw from m_BraveReq. It picks the NPC, draws the morale reward for own adventures,
    /// rebuilds nodes and rewards, then sizes the route and places the icon.
    /// </summary>
    private void ReflashUI()
    {
        var LOG_POST = LOG_SCOPE;

        if (m_BraveReq.AdvType == EAdvType.EAT_MY_BRAVE_ADV)
        {
            APIResult.MyBraveAdv _MyBraveAdvData = m_BraveReq.MyBraveAdvData;
            m_NPCTemplate = EntityLibrary.TableManager.GetNPCTemplate((uint)_MyBraveAdvData.NpcId);

            if (m_IsShowLog)
            {
                Debug.Log(LOG_POST + "NpcId:" + _MyBraveAdvData.NpcId);
            }

            // The morale type comes from the NPC id together with the adventure's stored morale
            // value.
            EMoraleType _eType = BraveSystem.GetInstance().GetBraveMoraleType((uint) _MyBraveAdvData.NpcId, (uint)_MyBraveAdvData.Morale);

            ReflashMorale(_eType);
        }
        else
        {
             APIResult.FriBraveAdv _FriBraveAdvData = m_BraveReq.FriBraveAdvData;
             m_NPCTemplate = EntityLibrary.TableManager.GetNPCTemplate((uint)_FriBraveAdvData.NpcId);

             if (m_IsShowLog)
             {
                 Debug.Log(LOG_POST + "NpcId:" + _FriBraveAdvData.NpcId);
             }

             //好友不需要畫獎勵, 應該是邏輯那邊已經決定好好友要不要有獎勵了
             m_RewardIconUISprite.gameObject.SetActive(false);
             m_RewardCountUILabel.gameObject.SetActive(false);
        }

        m_BraveNameUILabel.text = QuamezoHelper.GetBraveNameAndLvString(m_NPCTemplate.Name, m_NPCTemplate.Lv);

        // In morale test mode the name label also shows the adventure's morale and the NPC's
        // current morale taken from the client list.
        if (Main.ENABLE_MORALE_TEST_MODE &&
            m_BraveReq.AdvType == EAdvType.EAT_MY_BRAVE_ADV)
        {
            APIResult.MyBraveAdv _MyData = m_BraveReq.MyBraveAdvData;
            APIResult.NpcMorale _nNpcMorale = GameClient.GetGameClient().FindNpcMoraleByList((uint)_MyData.NpcId);
            if (_nNpcMorale != null)
            {
                m_BraveNameUILabel.text += "(冒士=" + _MyData.Morale + ",現士" + _nNpcMorale.Num + ")";
            }
        }

        string _sNewIconName = QuamezoHelper.GetIconBraveName(m_NPCTemplate.ID);
        string _sNewAtlasCharacterIcon = Main.GetInstance().m_ABAtlasData.GetAtlasName(_sNewIconName);

        m_BraveIconABAtlasRenderer.AtlasName = _sNewAtlasCharacterIcon;
        m_BraveIconABAtlasRenderer.SpriteName = _sNewIconName;

        // Must run before UpdateRouteUI and UpdateBraveTraveledUI, which use the count and the
        // node map it produces.
        _UpdateAllNode(out m_AttributeCount);

        UpdateRouteUI(m_AttributeCount);
        UpdateBraveTraveledUI();
    }

    private void UpdateBraveTraveledUI()
    {
        double _nElapsedSeconds = 0.0f;

        if (m_BraveReq.AdvType == EAdvType.EAT_MY_BRAVE_ADV)
        {
            // Zero means unseeded: the counter takes the seconds since StartTime from the server,
            // and later calls only add frame time.
            if (m_MyElapsedSeconds == 0)
            {
                APIResult.MyBraveAdv MyData = m_BraveReq.MyBraveAdvData;
                m_MyElapsedSeconds = GetTimeSpanSeconds(MyData.StartTime);
            }
            else
            {
                m_MyElapsedSeconds += Time.deltaTime;
            }

            _nElapsedSeconds = m_MyElapsedSeconds;
        }
        else
        {
            if (m_FriElapsedSeconds == 0)
            {
                APIResult.FriBraveAdv FriData = m_BraveReq.FriBraveAdvData;
                m_FriElapsedSeconds = GetTimeSpanSeconds(FriData.StartTime);
            }
            else
            {
                m_FriElapsedSeconds += Time.deltaTime;
            }

            _nElapsedSeconds = m_FriElapsedSeconds;
        }

        bool _bIsFinish = false;
        bool _bIsSuccessFinish = false;
        double _nNodeTime = 0;

        //遍歷後利用 需求時間的和來決定現在小人的路程是到哪個節點之下
        foreach (var _unUINode in m_UINodeMap)
        {
            bool _bHasFinish = false;
            // Nodes with the pass flag count as done and add no time to the running sum.
            if (_unUINode.Value.NodeState[(int)UINodeData.EState.ES_PASS] == true)
            {
                _bHasFinish = true;
            }
            else
            {
                // Unpassed node times add up, and the first node whose running total exceeds the
                // elapsed time becomes current. For example, needs of 3600 and 7200 s with 5000 s
                // elapsed finish node 1 at 3600, stop at node 2 at 10800 and show 5800 s left.
                _nNodeTime += GetNodeNeedSeconds(_unUINode.Key);

                if (_nElapsedSeconds >= _nNodeTime)
                {
                    _bHasFinish = true;
                }
                else
                {              
                    m_NowUINodeIdx = _unUINode.Key;

                    // The icon sits on the route point before the current node. For node 1 that is
                    // point 0, the start.
                    m_BraveIconABAtlasRenderer.transform.position
                        = GetLevelUISprite(_unUINode.Key - 1).gameObject.transform.position;

                    int _nTime = (int)(_nNodeTime - _nElapsedSeconds);
                    m_RemainingTimeUILabel.text = QuamezoHelper.GetTimeFormat(_nTime);

                    break;
                }
            }

            if (_bHasFinish == true)
            {
                // Reaching the last key marks the route finished.
                if (_unUINode.Key == m_UINodeMap.Count)
                {
                    _bIsFinish = true;
                }

                _unUINode.Value.m_NodeStateUISprite.gameObject.SetActive(true);

                //獎勵有沒有顯示
                if (_unUINode.Value.NodeState[(int)UINodeData.EState.ES_SUCCESS] == true)
                {             
                    if (_unUINode.Value.NodeState[(int)UINodeData.EState.ES_REWARD] == true)
                    {
                        _unUINode.Value.m_RewardUISprite.gameObject.SetActive(true);

                        if (_bIsFinish == true)
                        {
                            _bIsSuccessFinish = true;
                        }
                    }
                }
                else
                {
                    // A reached node without the success flag ends the route there, and later
                    // nodes stay hidden.
                    _bIsFinish = true;
                    break;
                }
            }
        }

        // A finished route hides the timer and parks the finish marker and the icon on the last
        // node's state sprite. The icon is then nudged by m_HeadIconOffset in local space.
        if (_bIsFinish == true || _bIsSuccessFinish == true)
        {
            m_RemainingTimeUILabel.gameObject.SetActive(false);
            m_NoFinishGameObject.SetActive(false);
            m_FinishGameObject.SetActive(true);
            m_FinishGameObject.transform.position = m_UINodeMap[m_UINodeMap.Count].m_NodeStateUISprite.gameObject.transform.position;
            m_BraveIconABAtlasRenderer.transform.position =
                m_UINodeMap[m_UINodeMap.Count].m_NodeStateUISprite.gameObject.transform.position;

            m_BraveIconABAtlasRenderer.transform.localPosition += m_HeadIconOffset;
        }
        else
        {
            m_RemainingTimeUILabel.gameObject.SetActive(true);
            m_NoFinishGameObject.SetActive(true);
            m_FinishGameObject.SetActive(false);
        }

        // Stored for OnPressStartBossIconButton, which shows the win text only when this is true.
        m_IsSuccessFinish = _bIsSuccessFinish;
    }

    private void ReflashMorale(EMoraleType eMoraleType)
    {
        var LOG_POST = LOG_SCOPE + "ReflashMorale:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_POST + "MoraleType=" + eMoraleType);
        }

        // Shows the morale bonus count and icon for own adventures. Each of the five morale types
        // has its own parameter count and sprite name.
        m_RewardIconUISprite.gameObject.SetActive(true);
        m_RewardCountUILabel.gameObject.SetActive(true);

        string _sCountString;
        string _sIconName;
        switch (eMoraleType)
        {
            case EMoraleType.EMT_MORALE_TYPE_ANXIETY:
                _sCountString = QuamezoHelper.GetNumString(TableManager.GetParameterData().AdvRewardMorale1);
                _sIconName = "menu036";
                break;
            case EMoraleType.EMT_MORALE_TYPE_GENERAL:
                _sCountString = QuamezoHelper.GetNumString(TableManager.GetParameterData().AdvRewardMorale2);
                _sIconName = "menu035";
                break;
            case EMoraleType.EMT_MORALE_TYPE_HAPPY:
                _sCountString = QuamezoHelper.GetNumString(TableManager.GetParameterData().AdvRewardMorale3);
                _sIconName = "menu034";
                break;
            case EMoraleType.EMT_MORALE_TYPE_EXCITED:
                _sCountString = QuamezoHelper.GetNumString(TableManager.GetParameterData().AdvRewardMorale4);
                _sIconName = "menu033";
                break;
            case EMoraleType.EMT_MORALE_TYPE_ECSTASY:
                _sCountString = QuamezoHelper.GetNumString(TableManager.GetParameterData().AdvRewardMorale5);
                _sIconName = "menu032";
                break;
            // An unknown type logs and returns, leaving the icon and label active with whatever
            // they showed before.
            default:
                Debug.LogError("out of range, MoraleType:" + eMoraleType);
                return;
        }

        if (m_IsShowLog)
        {
            Debug.Log(LOG_POST + "MoraleType=" + eMoraleType + ", count=" + _sCountString + ", icon=" + _sIconName);
        }

        m_RewardCountUILabel.text = _sCountString;
        UIHelper.ChangePicAndMakePixelPerfect(m_RewardIconUISprite, _sIconName);
    }

    /// <summary>
    /// 計算1x 2x 3x的總長度決定路程數
    /// </summary>
    /// <param name="AttributeCount"></param>
    private void UpdateRouteUI(int AttributeCount)
    {
        var LOG_POST = LOG_SCOPE + "UpdateRouteUI:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_POST);
        }

        int _nWidth = 0;
        // Each open node adds 90 to a fixed 57. For example, 4 nodes give 4 * 90 + 57 = 417.
        _nWidth = AttributeCount * 90 + 57;

        if (m_IsShowLog)
        {
            Debug.Log(LOG_POST + "AttributeCount:" + AttributeCount + ", _nWidth:" + _nWidth);
        }

        // Only the width changes; the bar keeps its current height.
        m_LevelUISprite.SetDimensions(_nWidth, m_LevelUISprite.height);
    }

    /// <summary>
    /// 冒險路程節點
    /// </summary>
    private UISprite GetLevelUISprite(int UINodeIndex)
    {
        // Point 0 is the start and 1 to 8 are node positions. Any other index logs and returns
        // null.
        switch (UINodeIndex)
        {
            case 0: return m_Level00UISprite;
            case 1: return m_Level01UISprite;
            case 2: return m_Level02UISprite;
            case 3: return m_Level03UISprite;
            case 4: return m_Level04UISprite;
            case 5: return m_Level05UISprite;
            case 6: return m_Level06UISprite;
            case 7: return m_Level07UISprite;
            case 8: return m_Level08UISprite;
            default:
                Debug.LogError("BraveAdventureItemTemplate:GetLevelUISprite , Out of Range Num:" + UINodeIndex);
                return null;
        }
    }

    /// <summary>
    /// 獎勵
    /// </summary>
    /// <param name="UINodeIndex"></param>
    /// <returns></returns>
    private UISprite GetLevelRewardUISprite(int UINodeIndex)
    {
        // Same index range as the route points, so node n's reward marker pairs with its route
        // point.
        switch (UINodeIndex)
        {
            case 0: return m_LevelReward00UISprite;
            case 1: return m_LevelReward01UISprite;
            case 2: return m_LevelReward02UISprite;
            case 3: return m_LevelReward03UISprite;
            case 4: return m_LevelReward04UISprite;
            case 5: return m_LevelReward05UISprite;
            case 6: return m_LevelReward06UISprite;
            case 7: return m_LevelReward07UISprite;
            case 8: return m_LevelReward08UISprite;
            default:
                Debug.LogError("BraveAdventureItemTemplate:GetLevelRewardUISprite , Out of Range Num:" + UINodeIndex);
                return null;
        }
    }

    private Int32 GetUINodeIndex(string Name)
    {
        // Returns the first i from 0 to 9 whose two-digit form appears in the name, so Level03 and
        // LevelReward03 both give 3. No match logs and gives 0.
        for (int i = 0; i < 10; ++i)
        {
            if (Name.Contains(i.ToString("D2")))
            {
                return i;
            }
        }

        Debug.LogError("out of range, Name:" + Name);
        return 0;
    }

    private void _InitRewardReq()
    {
        // A fresh request carries the adventure index, type and NPC id for the finish call and the
        // bonus lookup.
        m_RewardReq = new AdvRewardUIRequest();
        if (m_BraveReq.AdvType == EAdvType.EAT_MY_BRAVE_ADV)
        {
            m_RewardReq.m_AdvIdx = m_BraveReq.MyBraveAdvData.Idx;
            m_RewardReq.m_AdvType = EAdvType.EAT_MY_BRAVE_ADV;
            m_RewardReq.m_NPCID = m_BraveReq.MyBraveAdvData.NpcId;
        }
        else
        {
            m_RewardReq.m_AdvIdx = m_BraveReq.FriBraveAdvData.Idx;
            m_RewardReq.m_AdvType = EAdvType.EAT_FIR_BRAVE_ADV;
            m_RewardReq.m_NPCID = m_BraveReq.FriBraveAdvData.NpcId;
        }
    }

    private Int32 _GetNowMorale()
    {
        var LOG_POST = LOG_SCOPE + "_GetNowMorale:";
        Int32 _nNowMorale = 0;
        // Friend adventures return 0, so every morale bonus is 0 for them.
        if (m_BraveReq.AdvType == EAdvType.EAT_MY_BRAVE_ADV)
        {
            APIResult.MyBraveAdv MyData = m_BraveReq.MyBraveAdvData;
            _nNowMorale = MyData.Morale;
        }

        if (m_IsShowLog)
        {
            Debug.Log(LOG_POST + "NowMorale=" + _nNowMorale);
        }

        return _nNowMorale;
    }

    private void _UpdateAllNode(out Int32 onNodeCount)
    {
        var LOG_POST = LOG_SCOPE + "_UpdateAllNode:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_POST);
        }

        // Zero until the decode loop completes.
        onNodeCount = 0;
        // The reward request and the node sprites are reset before any node can add to them.
        _InitRewardReq();

        InitAllNodeUI();
        
        //NodeStateList用法 每次有旗標時會<<
        List<Int32> NodeStateList = null;

        //H L L L, 用法目前不太清楚, 但每個都差了5倍
        List<Int32> AttrNeedList = null;

        //每個都差了1
        List<Int32> AttrForgeList = null;

        // Each list holds one entry per attribute slot, indexed alike. A slot becomes a UI node
        // when mask 1 of its flag word is set, and UI numbers run 1..n in slot order. For example,
        // flags [3, 0, 7] make slot 0 node 1 and slot 2 node 2.
        if (m_BraveReq.AdvType == EAdvType.EAT_MY_BRAVE_ADV)
        {
            APIResult.MyBraveAdv MyData = m_BraveReq.MyBraveAdvData;
            NodeStateList = GameClient.GetGameClient().GetStrConvertToList(MyData.Node);
            AttrNeedList = GameClient.GetGameClient().GetStrConvertToList(MyData.NpcNeed);
            AttrForgeList = GameClient.GetGameClient().GetStrConvertToList(MyData.ForgeAttr);
        }
        else
        {
            APIResult.FriBraveAdv FriData = m_BraveReq.FriBraveAdvData;
            NodeStateList = GameClient.GetGameClient().GetStrConvertToList(FriData.Node);
            AttrNeedList = GameClient.GetGameClient().GetStrConvertToList(FriData.NpcNeed);
            AttrForgeList = GameClient.GetGameClient().GetStrConvertToList(FriData.ForgeAttr);
        }

        //初始化, 防止錯誤
        m_UINodeMap.Clear();
        // The flags start optimistic and are cleared or set by the node handlers.
        m_IsAdvSuccess = true;
        m_FinalNode = null;
        m_bIsNode8Reward = false;
        m_unFinalRewardID = 0;
        m_unFinalRewardNum = 0;

        int _nIndex = 0;

        // The three lists are read by the same index, so the need and forge lists must have at
        // least as many entries as the flag list.
        for (int i = 0; i < NodeStateList.Count; ++i)
        {
            Int32 _nNodeState = NodeStateList[i];
            Int32 _nAttrNeed = AttrNeedList[i];
            Int32 _nAttrForge = AttrForgeList[i];

            if ((_nNodeState & 1) != 0) //飛的機關有開開
            {
                ++_nIndex;

                m_NodeUITmp = new UINodeData();
                // Added before the handlers run, so the map holds the node even if decoding
                // returns early.
                m_UINodeMap.Add(_nIndex, m_NodeUITmp);

                // The slot index, not the UI number, names the attribute.
                m_NodeUITmp.AttrNodeType = (UINodeData.EAttrNode)i;
                m_NodeUITmp.m_NodeStateUISprite = GetLevelUISprite(_nIndex);
                UIHelper.ChangePicAndMakePixelPerfect(m_NodeUITmp.m_NodeStateUISprite, string.Empty);

                m_NodeUITmp.m_RewardUISprite = GetLevelRewardUISprite(_nIndex);
                UIHelper.ChangePicAndMakePixelPerfect(m_NodeUITmp.m_RewardUISprite, string.Empty);

                if (m_IsShowLog)
                {
                    Debug.Log(LOG_POST + "AttrNodeIndex=" + i + ", UINodeNumber=" + _nIndex + ", NodeState=" + _nNodeState +
                              ", AttrNeed=" + _nAttrNeed + ", AttrForge=" + _nAttrForge);
                }

                // Fills flags, sprites and rewards on m_NodeUITmp.
                bool _bSkipNode = _UpdateNodeState(i, _nNodeState, _nAttrNeed, _nAttrForge);

                if (_bSkipNode == true)
                {
                    return;
                }

                // State sprites start hidden. UpdateBraveTraveledUI shows the ones the brave has
                // reached.
                m_NodeUITmp.m_NodeStateUISprite.gameObject.SetActive(false);
            }
        }

        // 目前有幾個節點開啟
        onNodeCount = _nIndex;

        //最後一個節點有沒有成功,給獎勵
        _HandleAdventureSuccess();
    }

    /// <summary>
    /// 更新節點狀態
    /// </summary>
    /// <param name="nAttr"></param>
    /// <param name="nNodeState"></param>
    /// <param name="nNeed"></param>
    /// <param name="nForge"></param>
    /// <returns></returns>
    private bool _UpdateNodeState(int nAttr, int nNodeState, int nNeed, int nForge)
    {
        var LOG_POST = LOG_SCOPE + "_UpdateNodeState:";

        // NodeState_Beek is the same array as m_NodeUITmp.NodeState, so each _bLastState below
        // reads the bit just written in the same pass.
        bool[] NodeState_Beek = m_NodeUITmp.NodeState;

        // 這個看起來像是用來確認是什麼狀態
        //_nState 是用來switch的
        for (int _nState = 0; _nState < 4; ++_nState)
        {
            // Mask for bit _nState: 1, 2, 4 and 8. For example, flag word 7 sets open, success and
            // reward, but not pass.
            int _nTemp = (int)Math.Pow(2D, _nState);
            m_NodeUITmp.NodeState[_nState] = ((nNodeState & _nTemp) == 0) ? false : true;

            // Rewritten for every open node, so after the decode loop it holds the last open
            // node's sprite.
            m_FinalNode = m_NodeUITmp.m_NodeStateUISprite.gameObject;

            bool _bLastState = NodeState_Beek[_nState];

            // The order matters: open (0) sets the reward row before reward (2) reads it through
            // GetUINodeData.
            switch ((UINodeData.EState)_nState)
            {
                case UINodeData.EState.ES_OPEN:
                    _HandleNodeOpenState(nAttr, _bLastState, nNeed, nForge);
                    break;

                case UINodeData.EState.ES_SUCCESS:
                    _HandleNodeSuccessState(_bLastState);
                    break;

                case UINodeData.EState.ES_REWARD:
                    _HandleNodeRewardState(nAttr, _bLastState);
                    break;

                // The pass flag is only read later, by UpdateBraveTraveledUI.
                case UINodeData.EState.ES_PASS:
                    break;

                default:
                    Debug.LogError(LOG_POST + "out of range, _nState=" + _nState);
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// For open non-boss nodes, looks up the node reward row from forge, need and slot.
    /// </summary>
    private bool _HandleNodeOpenState(int nAttr, bool _bEnableFlag, int nNeed, int nForge)
    {
        var LOG_POST = LOG_SCOPE + "_HandleNodeOpenState:";

        if (_bEnableFlag == true) //開啟
        {
            if (m_IsShowLog)
            {
                Debug.Log(LOG_POST + "開啟旗標on");
            }

            //目前最後一個index = 7, 就是頭目, 直接略過
            if (nAttr == 7)
            {
                if (m_IsShowLog)
                {
                    Debug.Log(LOG_POST + "skip by boss reward");
                }

                // Boss rewards come from the NPC row, so no node row is kept for this slot.
                m_NodeUITmp.m_NodeRewardTemplate = null;
                return true;
            }

            int _nNodeRewardID = GetAttrNodeRewardID(nForge, nNeed, nAttr);
            NodeRewardTemplate _RewardTable =
                EntityLibrary.TableManager.GetNodeRewardTemplate((uint)_nNodeRewardID);

            // A missing row leaves the node's reward row unset, which is null for a new node.
            if (_RewardTable == null)
            {
                Debug.LogError(LOG_POST + "_RewardTable is null, _nNodeRewardID=" + _nNodeRewardID);
                return true;
            }

            m_NodeUITmp.m_NodeRewardTemplate = _RewardTable;
            if (m_IsShowLog)
            {
                Debug.Log(LOG_POST + "NodeRewardID=" + _nNodeRewardID);
            }
        }

        return false;
    }

    /// <summary>
    /// Picks the node's state sprite. Any node without the success flag marks the whole adventure
    /// as failed.
    /// </summary>
    private void _HandleNodeSuccessState(bool _bEnableFlag)
    {
        var LOG_POST = LOG_SCOPE + "_HandleNodeSuccessState:";

        if (_bEnableFlag == true) //成功
        {
            if (m_IsShowLog)
            {
                Debug.Log(LOG_POST + "成功旗標on");
            }

            UIHelper.ChangePicAndMakePixelPerfect(m_NodeUITmp.m_NodeStateUISprite, "Adventure021");
        }
        else //失敗
        {
            m_IsAdvSuccess = false;
            UIHelper.ChangePicAndMakePixelPerfect(m_NodeUITmp.m_NodeStateUISprite, "Adventure020");
        }
    }

    /// <summary>
    /// For a rewarded regular node, adds the node's base reward plus the morale bonus to the list
    /// and remembers it as the final node reward. The boss slot only sets m_bIsNode8Reward.
    /// </summary>
    private bool _HandleNodeRewardState(int nAttr, bool _bEnableFlag)
    {
        var LOG_POST = LOG_SCOPE + "_HandleNodeRewardState:";

        if (_bEnableFlag == true) //領獎
        {
            if (m_IsShowLog)
            {
                Debug.Log(LOG_POST + "領獎旗標on");
            }

            Int32 _nNowMorale = _GetNowMorale();
            UIHelper.ChangePicAndMakePixelPerfect(m_NodeUITmp.m_RewardUISprite, "Adventure032");

            //目前最後一個index = 7, 就是頭目, 直接略過
            if (nAttr == 7)
            {
                if (m_IsShowLog)
                {
                    Debug.Log(LOG_POST + "skip by boss reward");
                }

                m_bIsNode8Reward = true;
                return true;
            }

            string _sMonsName = string.Empty;
            UInt32 _unRewardIdx = 0;
            UInt32 _unRewardNum = 0;
            UInt32 _unMoraleRewardNum = 0;
            
            // Only the item and the base count are used from here. AddReward works out the morale
            // bonus again by itself.
            GetUINodeData(m_NPCTemplate, m_NodeUITmp.m_NodeRewardTemplate, _nNowMorale, out _sMonsName,
                          out _unRewardIdx, out _unRewardNum, out _unMoraleRewardNum);

            if (m_IsShowLog)
            {
                Debug.Log(LOG_POST + "加入 獎勵素材");
            }

            AddReward(_unRewardIdx, _unRewardNum, true); 

            // Overwritten by each later rewarded node, so _HandleAdventureSuccess sees the last
            // one.
            m_unFinalRewardID = _unRewardIdx;
            m_unFinalRewardNum = _unRewardNum; 

            if (m_IsShowLog)
            {
                Debug.Log(LOG_POST + "領獎旗標on, MonsName = " + _sMonsName +
                          ", RewardIdx=" + _unRewardIdx + ", RewardNum=" + _unRewardNum +
                          ", MoraleRewardNum=" + _unMoraleRewardNum);
            }
        }
        else //不領獎
        {
            // Without the reward flag the marker is blank.
            UIHelper.ChangePicAndMakePixelPerfect(m_NodeUITmp.m_RewardUISprite, string.Empty);
        }

        return false;
    }

    /// <summary>
    /// When every open node succeeded, swaps the last regular node reward for the NPC's own reward
    /// item. For example, a final node item with base 3 and a morale bonus of 1 was added as 4 and
    /// is reduced by 4 here, then the NPC reward is added with its own bonus.
    /// </summary>
    private void _HandleAdventureSuccess()
    {
        var LOG_POST = LOG_SCOPE + "_HandleAdventureSuccess:";

        //更新旗標畫面(最後一個頭目)
        m_BossUISprite.transform.position = m_FinalNode.transform.position;

        if (m_IsAdvSuccess == true)
        {
            if (m_IsShowLog)
            {
                Debug.Log(LOG_POST + "冒險成功");
            }

            // If the boss slot carried the reward flag, the last node reward stays in the list.
            if (m_bIsNode8Reward == true)
            {
                if (m_IsShowLog)
                {
                    Debug.Log(LOG_POST + "第8個節點成功, 因為沒有獎勵, 故不刪除");
                }
            }
            else
            {
                if (m_IsShowLog)
                {
                    Debug.Log(LOG_POST + "減掉 最後一個節點獎勵");
                }

                // Subtracts using a freshly computed morale bonus, which matches what AddReward
                // added as long as morale has not changed in between.
                SubtractReward(m_unFinalRewardID, m_unFinalRewardNum);
            }

            if (m_IsShowLog)
            {
                Debug.Log(LOG_POST + "加入 頭目掉落物獎勵");
            }

            //加到reward Msg裡面
            AddReward(m_NPCTemplate.RewardIdx, m_NPCTemplate.RewardNum, true);
        }
    }

    /// <summary>
    /// 取得UI的顯示資料
    /// </summary>
    private void GetUINodeData(NPCTemplate NpcTable, NodeRewardTemplate RewardTable, int nNowMorale,
                              out string osMonsName, out UInt32 ounRewardIdx, out UInt32 ounRewardNum,
                              out UInt32 ounMoraleRewardNum)
    {
        var LOG_POST = LOG_SCOPE + "GetUINodeData:";

        osMonsName = string.Empty;
        ounRewardIdx = 0;
        ounRewardNum = 0;
        ounMoraleRewardNum = 0;

        // Missing rows return an empty name and zero counts.
        if (NpcTable == null || RewardTable == null)
        {
            Debug.LogError(LOG_POST + "obj == null");
            return;
        }

        // NPC type 1 reads the Leg columns of the node row. Every other type reads the Norn
        // columns.
        if (NpcTable.Type == 1u)
        {
            osMonsName = RewardTable.LegMonsName;
            ounRewardIdx = RewardTable.LegRewardIdx;
            ounRewardNum = RewardTable.LegRewardNum;
        }
        else
        {
            osMonsName = RewardTable.NornMonsName;
            ounRewardIdx = RewardTable.NornRewardIdx;
            ounRewardNum = RewardTable.NornRewardNum;
        }

        // The morale bonus is returned separately, and callers add it when they show totals.
        ounMoraleRewardNum = GetMoraleRewardNum(nNowMorale);
    }

    /// <summary>
    /// Morale 0 gives no bonus without consulting the type. Otherwise the type picks one of five
    /// parameter counts, and an unknown type logs and gives 0.
    /// </summary>
    private uint GetMoraleRewardNum(int nNowMorale)
    {
        UInt32 _unMoraleRewardNum = 0;
        if (nNowMorale != 0)
        {
            EMoraleType _EMoraleType = BraveSystem.GetInstance().GetBraveMoraleType(m_NPCTemplate.ID, (UInt32)nNowMorale);
            switch (_EMoraleType)
            {
                case EMoraleType.EMT_MORALE_TYPE_ANXIETY:
                    _unMoraleRewardNum = (UInt32)TableManager.GetParameterData().AdvRewardMorale1;
                    break;
                case EMoraleType.EMT_MORALE_TYPE_GENERAL:
                    _unMoraleRewardNum = (UInt32)TableManager.GetParameterData().AdvRewardMorale2;
                    break;
                case EMoraleType.EMT_MORALE_TYPE_HAPPY:
                    _unMoraleRewardNum = (UInt32)TableManager.GetParameterData().AdvRewardMorale3;
                    break;
                case EMoraleType.EMT_MORALE_TYPE_EXCITED:
                    _unMoraleRewardNum = (UInt32)TableManager.GetParameterData().AdvRewardMorale4;
                    break;
                case EMoraleType.EMT_MORALE_TYPE_ECSTASY:
                    _unMoraleRewardNum = (UInt32)TableManager.GetParameterData().AdvRewardMorale5;
                    break;
                default:
                    Debug.LogError("out of range, _EMoraleType:" + (int)_EMoraleType + ", m_NPCTemplate.ID:" +
                                  m_NPCTemplate.ID);
                    break;
            }
        }

        return _unMoraleRewardNum;
    }

    /// <summary>
    /// Rounds forge up to the next multiple of 5, clamps it between 5 and the need, and adds it to
    /// a thousand block per slot. For example, forge 12, need 20 and slot 2 give level 15 and ID
    /// 3015, while forge 0 rises to level 5.
    /// </summary>
    private Int32 GetAttrNodeRewardID(Int32 nForge, Int32 nNeed, Int32 nAttr)
    {
        Int32 _nLevel = 0;
        if (nForge % 5 == 0)
        {
            _nLevel = (nForge / 5) * 5;
        }
        else
        {
            _nLevel = ((nForge / 5) + 1) * 5;
        }

        Int32 _nClampLevel = nNeed;
        Int32 _nRetLevel = Mathf.Clamp(_nLevel, 5, _nClampLevel);

        Int32 _nRewardID = (nAttr + 1) * 1000 + _nRetLevel;
        return _nRewardID;
    }

    /// <summary>
    /// 加或減一樣道具時要先減再加
    /// </summary>
    /// <param name="unRewardIdx"></param>
    /// <param name="unRewardNum"></param>
    /// <param name="bMoraleReward"></param>
    private void AddReward(UInt32 unRewardIdx, UInt32 unRewardNum, bool bMoraleReward = true)
    {
        var LOG_POST = LOG_SCOPE + "AddReward:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_POST + "RewardIdx:" + unRewardIdx + ", RewardNum:" + unRewardNum + ", bMoraleReward:" + bMoraleReward);
        }

        //沒有獎勵
        if (unRewardIdx <= 0)
        {
            return;
        }

        // A real item with a count of 0 logs an error and adds nothing.
        if (unRewardNum <= 0)
        {
            Debug.LogError(LOG_POST + "unRewardNum <= 0");
            return;
        }

        // With bMoraleReward set, the current morale bonus is added to the count. The bonus item
        // passes false and gets its base count only.
        UInt32 _unResultCount = unRewardNum;

        //有獎勵
        if (bMoraleReward)
        {
            //計算士氣獎勵
            Int32 _nNowMorale = _GetNowMorale();
            UInt32 _unMoraleRewardNum = GetMoraleRewardNum(_nNowMorale);
            _unResultCount = unRewardNum + _unMoraleRewardNum;
        }

        bool _bIsAddReward = true;
        // Rewards with the same item ID merge into one entry. For example, two nodes of the same
        // item at 3 each leave one entry of 6.
        for (int i = 0; i < m_RewardReq.m_ItemList.Count; ++i)
        {
            RewardItemData _Reward = (RewardItemData)m_RewardReq.m_ItemList[i];
            if (_Reward == null)
            {
                // A null entry stops the add entirely.
                Debug.LogError(LOG_POST + "_Reward is null");
                return;
            }

            //有相同ID獎勵
            if (_Reward.ItemTemp.ID == unRewardIdx)
            {
                _bIsAddReward = false;
                _Reward.Count += _unResultCount;
                if (m_IsShowLog)
                {
                    Debug.Log(LOG_POST + "ItemTemp.ID:" + _Reward.ItemTemp.ID + ", ResultCount:" +
                              _Reward.Count + ", Add_Count:" + _unResultCount);
                }

                break;
            }
        }

        //增加不同ID獎勵
        if (_bIsAddReward == true)
        {
            // A new item needs an item row, and without one nothing is added.
            ItemTemplate _ItemTable = EntityLibrary.TableManager.GetItemTemplate(unRewardIdx);
            if (_ItemTable == null)
            {
                Debug.LogError(LOG_POST + "_ItemTable is null");
                return;
            }

            RewardItemData _RewardItemData = new RewardItemData(_ItemTable, _unResultCount);
            m_RewardReq.m_ItemList.Add(_RewardItemData);
            if (m_IsShowLog)
            {
                Debug.Log(LOG_POST + "ItemTemp.ID:" + _RewardItemData.ItemTemp.ID + ", Count:" + _RewardItemData.Count);
            }
        }

        _LogReward();
    }

    private void SubtractReward(UInt32 unRewardIdx, UInt32 unRewardNum)
    {
        var LOG_POST = LOG_SCOPE + "SubtractReward:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_POST + "RewardIdx:" + unRewardIdx + ", RewardNum:" + unRewardNum);
        }

        // A zero id or count leaves the list unchanged.
        if (unRewardIdx <= 0 || unRewardNum <= 0)
        {
            return;
        }

        //計算士氣獎勵
        Int32 _nNowMorale = _GetNowMorale();
        UInt32 _unMoraleRewardNum = GetMoraleRewardNum(_nNowMorale);

        // Removes the base plus the current morale bonus from the first matching entry. An item
        // not in the list is left alone.
        UInt32 _unResultCount = unRewardNum + _unMoraleRewardNum;

        for (int i = 0; i < m_RewardReq.m_ItemList.Count; ++i)
        {
            RewardItemData _Reward = (RewardItemData)m_RewardReq.m_ItemList[i];
            if (_Reward == null)
            {
                Debug.LogError(LOG_POST + "_Reward is null");
                return;
            }

            if (_Reward.ItemTemp.ID == unRewardIdx)
            {
                _Reward.Count -= _unResultCount;
                if (m_IsShowLog)
                {
                    Debug.Log(LOG_POST + "ItemTemp.ID:" + _Reward.ItemTemp.ID + ", ResultCount:" +
                              _Reward.Count + ", Add_Count:" + _unResultCount);
                }

                break;
            }
        }

        _LogReward();
    }

    private void _LogReward()
    {
        var LOG_POST = LOG_SCOPE + "_LogReward:";
        // Writes only when verbose logging is on.
        if (m_IsShowLog == false)
        {
            return;
        }

        var _AllRewardList = m_RewardReq.m_ItemList;
        foreach (RewardItemData _Reward in _AllRewardList)
        {
            if (_Reward == null)
            {
                Debug.LogError(LOG_POST + "_Reward is null");
                return;
            }

            Debug.Log(LOG_POST + "reward, ID=" + _Reward.ItemTemp.ID + ", count=" + _Reward.Count);
        }
    }

    private double GetNodeNeedSeconds(int ID)
    {
        // Node times are looked up by UI node number, so node 1 uses row 1 whatever attribute it
        // shows. For example, 1 h 30 min gives 5400 s.
        Int32 _nHour = (Int32)EntityLibrary.TableManager.GetNodeTimeTemplate((UInt32)ID).NeedHour;
        Int32 _nMin = (Int32)EntityLibrary.TableManager.GetNodeTimeTemplate((UInt32)ID).NeedMin;
        double _nResTime = _nHour * 60 * 60 + _nMin * 60;
        return _nResTime;
    }

    private double GetTimeSpanSeconds(string StartTime)
    {
        // The int cast drops fractions of a second before the value is stored as a double.
        double _nTotalSeconds = (int)QuamezoHelper.GetTimeSpanByStartTime(StartTime).TotalSeconds;
        return _nTotalSeconds;
    }

    /// <summary>
    /// Prices a speed-up for the current node and, if the player holds enough of the item to spend,
    /// asks for confirmation. The request is sent by OnAdvBookSpeedUpAPI only after Yes.
    /// </summary>
    private void SpeedUp(Boolean HP_Use)
    {
        var _nNodeIdx = m_NowUINodeIdx;
        string _sText = String.Empty;

        var _nNodeConsume = 0;
        // The server gets the attribute slot plus one, while the cost rows are looked up by UI
        // node number.
        var _nAttr = (int)m_UINodeMap[_nNodeIdx].AttrNodeType + 1;
        var _nIdx = m_BraveReq.GetBraveIndex();
        if (_nIdx == -1)
        {
            return;
        }

        if (HP_Use == true)
        {
            _nNodeConsume = (int)EntityLibrary.TableManager.GetNodeTimeTemplate((UInt32)_nNodeIdx).SpendHP;
            _sText = StringTranslator.GetText("NPC_ADVENTURE_SPEEDUP_HP", _nNodeConsume.ToString());

            // When this check returns false, no confirmation dialog is opened.
            if (QuamezoHelper.CheckItemIsEnoughAndShowErrorMsg(6u, _nNodeConsume) == false)
            {
                return;
            }
        }
        else
        {
            _nNodeConsume =
                (int)EntityLibrary.TableManager.GetNodeTimeTemplate((UInt32)_nNodeIdx).SpendTimeGlass;
            _sText = StringTranslator.GetText("NPC_ADVENTURE_SPEEDUP", _nNodeConsume.ToString());
            // The same check runs against a different item ID with the hourglass cost; false again
            // opens no dialog.
            if (QuamezoHelper.CheckItemIsEnoughAndShowErrorMsg(5u, _nNodeConsume) ==
                false)
            {
                return;
            }
        }

        if (m_IsShowLog)
        {
            Debug.Log("BraveAdventureItemTemplate:SpeedUp, _Idx:" + _nIdx + ", _Node_Idx:" + _nNodeIdx +
                      ", HP_Use:" + HP_Use);
        }

        AdvBookSpeedUpWebClientRequest AdvBookSpeedUpWebReq = new AdvBookSpeedUpWebClientRequest(_nIdx,
                                                                                                 (Int32)
                                                                                                     m_BraveReq.AdvType,
                                                                                                 _nAttr, HP_Use,
                                                                                                 _nNodeConsume);

        MessageBoxYesNoUIRequest Req = new MessageBoxYesNoUIRequest();

        //YesCallback
        Req.YesCallBackGameObject = this.gameObject;
        Req.YesCallbackFunctionName = AdvBookSpeedUpAPIFunctionName;
        Req.YesMsg = AdvBookSpeedUpWebReq;

        //content
        Req.Content = _sText;

        Main.GetInstance().m_MessageBoxYesNoUI.OnShowMessageBoxYesNoUI(Req);
    }
    #endregion
}
