/*
 * Shows a hero's work order panel, fills it from the NPC table and hands an accepted order to the
 * forge stage. OnShowBraveOrderUI stores the request and picks the hero ID. An ordinary order
 * shows at once. A social visit first asks the server for the friend's building, anvil and hammer
 * IDs, and the panel appears only in SocialVisitAPISuccess. Accepting either starts forging
 * directly for a visit or waits for a BeginForgeNpc web request, and both paths write the order
 * into the shared ForgeStage singleton through SetForgeData before switching stage.
 */
using UnityEngine;
using System;
using LitJson;
using EntityLibrary;

/// <summary>
/// 铁匠铺跟勇者订单介面的传入参数类 
/// <param name="BraveID" Value="对话者ID" />
/// </summary>
public class BraveOrderUIRequest
{
    /// <summary>
    /// 英雄ID
    /// </summary>
    public uint BraveID = 0;
    /// <summary> /* monster work orders add 20110422  */
    /// 是否是社交拜访, 1—拜访, 0—非拜访
    /// </summary>
    public bool SocialVisit = false;
    /// <summary>
    /// 拜访的好友UID
    /// </summary>
    public uint SocialFriendUID = 0;
    /// <summary>
    /// 拜访的英雄ID
    /// </summary>
    public uint SocialFriendBraveID = 0;
    /// <summary>
    /// 当前被拜访好友的建筑ID
    /// </summary>
    public int SocialFriendBulidingID = 0;
    /// <summary>
    /// 当前被拜访好友的铁砧ID
    /// </summary>
    public int SocialFriendIronID = 0;
    /// <summary>
    /// 当前被拜访好友的锤子ID
    /// </summary>
    public int SocialFriendHammerID = 0;
}

/// <summary>
/// Web requests here name their success and fail handlers by string, and each callback constant
/// holds a handler's method name, so renaming a handler means changing its constant too.
/// </summary>
public class BraveOrderUI : QuamezoRootUI
{
    /// <summary>
    /// Prefix that most log lines start with; several methods add their own name after it.
    /// </summary>
    public const string LOG_SCOPE = "BraveOrderUI:";
    /// <summary>
    /// 铁匠铺订单介面显示的函式名称 变数名
    /// </summary>

    public const string SHOW_BRAVE_ORDER_UI_FUNCTION_NAME = "OnShowBraveOrderUI";

    /// <summary> /* monster work orders add 20110422  */
    /// 请求社交拜访 Web API - 函数名称,
    /// ＜param name="WebClientResponse" Value="WebClientResponse" />
    /// </summary>
    public const string SocialVisitAPIFunctionName = "SocialVisitAPI";

    /// <summary>
    /// 请求社交拜访 Web API - 请求成功 函数名称,
    /// ＜param name="WebClientResponse" Value="WebClientResponse" />
    /// </summary>
    public const string SocialVisitAPISuccessFunctionName = "SocialVisitAPISuccess";

    /// <summary>
    /// 请求社交拜访 Web API - 请求失败 函数名称,
    /// ＜param name="WebClientResponse" Value="WebClientResponse" />
    /// </summary>
    public const string SocialVisitAPIFailFunctionName = "SocialVisitAPIFail";

    /// <summary>
    /// 开起打锻治请求 Web API － 函数名称
    /// </summary>
    public const string BeginForgeNpcAPISuccessFunctionName = "BeginForgeNpcAPISuccess";

    /// <summary>
    /// 开起打锻治请求 Web API － 請求失敗　函数名称
    /// </summary>
    public const string BeginForgeNpcAPIFailFunctionName = "BeginForgeNpcAPIFail";

    /// <summary>
    /// 订单介面的传入参数
    /// </summary>
    private BraveOrderUIRequest m_BraveOrderRequest = null;

    /// <summary>
    /// Hero ID the panel works on: the request's BraveID for an ordinary order, or
    /// SocialFriendBraveID for a visit. It keys the NPC template lookup, the refusal talk and
    /// ForgeStage.NpcID, and DefaultParameter leaves it unchanged.
    /// </summary>
    private uint m_BraveID = 0;

    /// <summary>
    /// 英雄名称和等级的标签 
    /// </summary>
    public UILabel m_HeroUILabel;
    /// <summary>
    /// 委托任务目标的标签
    /// </summary>
    public UILabel m_AimUILabel;
    /// <summary>
    /// 声望值的标签
    /// </summary>
    public UILabel m_CostHPUILabel;
    /// <summary>
    /// 金额数的标签
    /// </summary>
    public UILabel m_MaxRewardUILabel;
    /// <summary>
    /// 只做 OpenMaterialInfo
    /// </summary>
    public GameObject m_ShowMaterialInfoGameObject;
    /// <summary> /* attribute demandand to weapons add 20110323 */
    /// 属性温度的状态图
    /// </summary>
    public UISprite m_HeatIndecator;
    /// <summary>
    /// 武器属性打造模块
    /// </summary>
    private Forger m_Forger = new Forger();

    /// <summary>
    /// Static switch for the verbose Debug.Log calls; error logs are written regardless of it.
    /// </summary>
    private static bool m_IsShowLog = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame so the virtual back key acts as a refusal whenever this panel is the
        // one that accepts it.
        _HandleVirtualBackKey();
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

        // Only these four labels are required; if any is missing, the check fails with a single
        // error log.
        if (!m_HeroUILabel || !m_AimUILabel || !m_CostHPUILabel || !m_MaxRewardUILabel)
        {
            Debug.LogError(_LOG_SCOPE + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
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
        // The request arrives only through OnShowBraveOrderUI and DefaultParameter sets it back to
        // null, so this fails until a panel has been shown since the last reset.
        if (m_BraveOrderRequest == null)
        {
            Debug.LogError(_LOG_SCOPE + "Data == null");
            return false;
        }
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
        // Only runs the object check and resets nothing; the labels are rewritten by ReflashUI
        // when the panel is shown.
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
        // Only the request is cleared; m_BraveID and the values already written to ForgeStage stay
        // as they were.
        m_BraveOrderRequest = null;
    }
    #endregion

    /// <summary>
    /// 显示订单介面
    /// </summary>
    /// <param name="Msg">显示关于那个角色的英雄</param>
    public void OnShowBraveOrderUI(BraveOrderUIRequest Msg)
    {
        string _LOG_SCOPE = LOG_SCOPE + "OnShowBraveOrderUI, ";
        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE);

        // Stored before either branch because ReflashUI, SetForgeData and the accept handler read
        // it later; Msg must not be null, since its SocialVisit is read on the next line.
        m_BraveOrderRequest = Msg;

        if (m_BraveOrderRequest.SocialVisit)
        {
            // A visit works on the friend's hero, so the ID comes from SocialFriendBraveID rather
            // than BraveID.
            m_BraveID = m_BraveOrderRequest.SocialFriendBraveID;
            if (!this.IsCheckSuccess(true))
            {
                return;
            }

            // The panel is not shown here. SocialVisitAPISuccess copies the friend's building,
            // anvil and hammer IDs into the request first and only then shows and refreshes, so
            // the panel does not appear on a failed request.
            this.SocialVisitAPI(); /* 社交拜访，先抛socail api 留铁砧，建筑ID资訊作為产生小屋用 */
        }
        else
        {
            m_BraveID = m_BraveOrderRequest.BraveID;
            if (!this.IsCheckSuccess(true))
            {
                return;
            }
            // Ordinary orders need no server data, so showing and filling happen right away.
            this.ShowHideUI(true);
            ReflashUI();
        }

    }

    /// <summary>
    /// 隐藏订单介面
    /// </summary>
    public void OnHideBraveOrderUI()
    {
        string _LOG_SCOPE = LOG_SCOPE + "OnHideBraveOrderUI, ";
        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE);

        this.ShowHideUI(false);
    }

    /// <summary>
    /// 点选 接受委托按钮
    /// </summary>
    public void OnClickAcceptUIButton()
    {
        string _LOG_SCOPE = LOG_SCOPE + "OnClickAcceptUIButton, ";
        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE);

        if (!this.IsCheckSuccess(true))
        {
            return;
        }

        // A visit already has the friend's workshop data and starts forging with no further
        // request, while an ordinary order must first be accepted by the server.
        if (m_BraveOrderRequest.SocialVisit)
        {
            _StartForge();
        }
        else
        {
            // The uint ID is cast to int for the request; _StartForge runs only from the success
            // handler.
            this.BeginForgeNpcAPI((int)m_BraveID);
            
        }
    }

    /// <summary>
    /// 点选 拒绝委托按钮
    /// </summary>
    public void OnClickRefuseUIButton()
    {
        if (m_IsShowLog)
            Debug.Log(LOG_SCOPE + "OnClickRefuseUIButton");

        uint uiBraveID = m_BraveID;
        EHead _eHead = EHead.EH_SMILE;
        string _sDummyMessageID = string.Empty;
        // GetBraveTalk writes the face and message ID for the refusal talk type through out
        // parameters, replacing the starting values above.
        BraveSystem.GetInstance().GetBraveTalk(uiBraveID, EBraveTalkType.EBT_ORDER_REFUSE, out _eHead, out _sDummyMessageID);

        BraveDialogueUIRequest _BraveDialogue = new BraveDialogueUIRequest(uiBraveID, _eHead, _sDummyMessageID);
        // The refusal dialogue opens through Main's dialogue UI before this panel hides.
        Main.GetInstance().m_BraveDialogueUI.OnShowBraveDialogueUI(_BraveDialogue);
        ShowHideUI(false);
    }

    /// <summary>
    /// 點選材料說明按鈕
    /// </summary>
    public void OnClickMaterialUIButton()
    {
        if (m_IsShowLog)
            Debug.Log("OnClickMaterialUIButton");

        // The touched object comes from NGUI's current touch, so this runs from a tap on a
        // material button that is expected to carry a ForgeMaterial component.
        GameObject onclickObj = UICamera.currentTouch.current;
        ForgeMaterial fm = onclickObj.GetComponent<ForgeMaterial>();
        if (!ForgeStage.GetInstance().IsMaterialUnlock(fm.MaterialID))
        {
            // Locked materials show no info, and the panel is hidden in case it was open for
            // another material.
            m_ShowMaterialInfoGameObject.SetActive(false);
            return;
        }

        m_ShowMaterialInfoGameObject.SetActive(true);
        // The info panel moves to the world position of the tapped button.
        m_ShowMaterialInfoGameObject.transform.position = onclickObj.transform.position;
        UIWidget heatIndecator = UIHelper.GetChildComponentWithName<UIWidget>(m_ShowMaterialInfoGameObject, "HeatIndecator");
        // The child named HeatIndecator takes the alpha that ForgeStage returns for this material;
        // if that child is missing, this step is skipped.
        if (heatIndecator != null)
            heatIndecator.alpha = ForgeStage.GetInstance().GetMaterialBestDegreeAlphaValue(fm.MaterialID);
    }

    /// <summary>
    /// 點選材料說明按鈕
    /// </summary>
    public void OnDrageStartMaterialUIButton()
    {
        Debug.Log("OnDrageStartMaterialUIButton");
        // Starting a drag on a material closes any info panel opened by a tap.
        m_ShowMaterialInfoGameObject.SetActive(false);
    }

    #region /* monster work orders add 20110422  */
    /// <summary>
    /// 请求社交拜访API － Web API - 查询拜访之好友资料
    /// </summary>
    public void SocialVisitAPI()
    {

        if (m_IsShowLog)
            Debug.Log("BraveOrderUI:SocialVisitAPI");

        // The friend's UID is sent as its decimal string.
        String _sVisitUID = m_BraveOrderRequest.SocialFriendUID.ToString();
        SocialVisitWebClientRequest _Request = new SocialVisitWebClientRequest(_sVisitUID);
        // Results come back to this GameObject through the handlers named by the two constants
        // that follow.
        _Request.TargetGameObject = base.gameObject;
        _Request.SuccessCallback = SocialVisitAPISuccessFunctionName;
        _Request.FailCallback = SocialVisitAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(_Request);

    }

    /// <summary>
    /// 处理 请求社交拜访警卫编队 Web API - 请求成功
    /// </summary>
    /// <param name="Req"></param>
    public void SocialVisitAPISuccess(WebClientRequest Req)
    {
        if (m_IsShowLog)
            Debug.Log("BraveOrderUI:SocialVisitAPISuccess");

        SocialVisitWebClientRequest _Request = (SocialVisitWebClientRequest)Req;
        if (_Request.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            // assign buliding, iron, hammer
            m_BraveOrderRequest.SocialFriendBulidingID = _Request.m_Result.Buliding;
            // Only a success result reaches this point; the friend's building, hammer and anvil
            // (Iron) IDs are stored in the request, where SetForgeData reads them.
            m_BraveOrderRequest.SocialFriendHammerID = _Request.m_Result.Hammer;
            m_BraveOrderRequest.SocialFriendIronID = _Request.m_Result.Iron;
            // show social uanil here, after get api
            this.ShowHideUI(true);
            // Refreshing here rather than in OnShowBraveOrderUI lets SetForgeData push the fetched
            // IDs to ForgeStage.
            ReflashUI();
        }
        else
        {
            // Any other result code goes to Main's shared error box, and the panel is not shown.
            Main.GetInstance().ShowErrorMessageBox(Req, _Request.m_Result.Result);
        }
    }

    /// <summary>
    /// 处理 请求社交拜访警卫编队 Web API - 请求失败
    /// </summary>
    public void SocialVisitAPIFail(WebClientRequest Req)
    {
        Debug.LogError("BraveOrderUI:SocialVisitAPIFail");
        // A failure to reach the server shows the link error box instead of a result-code message.
        Main.GetInstance().ShowLinkErrorMessageBox();
    }

    /// <summary>
    /// 开始打造請求
    /// </summary>
    /// <param name="nNpcID"></param>
    private void BeginForgeNpcAPI(int nNpcID)
    {
        if (m_IsShowLog)
            Debug.Log("BraveOrderUI:BeginForgeNpcAPI");
        // Tells the server which NPC's order starts; the outcome returns by method name, the same
        // way as the visit request.
        BeginForgeNpcWebClientRequest _Request = new BeginForgeNpcWebClientRequest(nNpcID);
        _Request.TargetGameObject = base.gameObject;
        _Request.SuccessCallback = BeginForgeNpcAPISuccessFunctionName;
        _Request.FailCallback = BeginForgeNpcAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(_Request);
    }

    /// <summary>
    /// 開始打造請求成功
    /// </summary>
    /// <param name="Req"></param>
    private void BeginForgeNpcAPISuccess(WebClientRequest Req)
    {
        if (m_IsShowLog)
            Debug.Log("BraveOrderUI:BeginForgeNpcAPISuccess");
        BeginForgeNpcWebClientRequest _Request = (BeginForgeNpcWebClientRequest)Req;

        if (_Request.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            // Forging starts only after the server confirms the order.
            _StartForge();
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, _Request.m_Result.Result);
        }
    }

    /// <summary>
    /// 開始打造請求失敗
    /// </summary>
    /// <param name="Req"></param>
    private void BeginForgeNpcAPIFail(WebClientRequest Req)
    {
        // Only an error log is written; no stage change or message box follows.
        Debug.LogError("BraveOrderUI:BeginForgeNpcAPIFail");
    }
    #endregion /*monster work orders add 20110422*/

    /// <summary>
    /// 刷新游戏介面和数据(UI)
    /// </summary>
    private void ReflashUI()
    {
        string _LOG_SCOPE = LOG_SCOPE;
        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE);

        // Keyed by m_BraveID, so for a visit this is the friend's hero.
        NPCTemplate _NPCTemplate = TableManager.GetNPCTemplate(m_BraveID);
        if (_NPCTemplate == null)
        {
            // With no template nothing below runs: ForgeStage is not updated and the labels keep
            // what they showed before.
            Debug.LogError(_LOG_SCOPE + "_NPCTemplate == null, m_BraveID:" + m_BraveID);
            return;
        }

        // SetForgeData runs here and again in _StartForge, so ForgeStage holds this order's values
        // while the panel is up and once more just before the stage change.
        SetForgeData();
        // The labels show name with level, the target boss text, the HP cost and the money payout,
        // the last two as ToString text.
        m_HeroUILabel.text = QuamezoHelper.GetBraveNameAndLvString(_NPCTemplate.Name, _NPCTemplate.Lv);
        m_AimUILabel.text = _NPCTemplate.TargetBoss;
        m_CostHPUILabel.text = _NPCTemplate.NeedHP.ToString();
        m_MaxRewardUILabel.text = _NPCTemplate.FeedMoney.ToString();
        // Closes any material info left open from an earlier order.
        m_ShowMaterialInfoGameObject.SetActive(false);//reset
    }

    /// <summary>
    /// 显示 武器属性打造需求数量
    /// </summary>
    private void SetPropertyDemandUI(UISprite UISpr, EForgeQualityType ForgeQualityType, uint Length)
    {
        // Writes Length into the forger's quality of the given type, then reads back the weapon
        // star count for that quality.
        m_Forger.GetQuality(ForgeQualityType).Value = (int)Length;
        int _StateCount = m_Forger.GetQuality(ForgeQualityType).GetWeaponStar() - 1;

        // Width is 24 pixels per star beyond the first. For example, 3 stars gives _StateCount 2
        // and a width of 48, while 1 star gives a width of 0; the sprite height is kept.
        int _W = _StateCount * 24;
        if (m_IsShowLog)
            Debug.Log("BraveOrderUI:SetPropertyDemandUI , Length:" + Length + ", _StateCount:" + _StateCount + ", _W:" + _W);
        UISpr.SetDimensions(_W, UISpr.height);

    }


    /// <summary>
    /// 设置锻造資訊(NPC與小屋抛社交拜访API訊)
    /// </summary>
    private void SetForgeData()
    {
        string _LOG_SCOPE = LOG_SCOPE + "SetForgeData, ";
        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE);

        // The selected material is set to -1 each time order data is written, so a pick from an
        // earlier session is not carried over.
        ForgeStage.GetInstance().SetCurrentSelectMaterial(-1);

        // ForgeStage is a shared singleton; NpcID takes the uint hero ID cast to int.
        ForgeStage.GetInstance().NpcID = (int)m_BraveID;

        if (m_BraveOrderRequest.SocialVisit)
        {
            // For a visit, the forge uses the friend's anvil and hammer and the Pic2 sprite of the
            // friend's building template, and records the visit flag and the friend's UID.
            ForgeStage.GetInstance().AnvilID = m_BraveOrderRequest.SocialFriendIronID;
            ForgeStage.GetInstance().BuildingWorkshopSpriteName = TableManager.GetBuildingTemplate((uint)m_BraveOrderRequest.SocialFriendBulidingID).Pic2;
            ForgeStage.GetInstance().HammerID = m_BraveOrderRequest.SocialFriendHammerID;
            ForgeStage.GetInstance().m_IsVisit = true;
            ForgeStage.GetInstance().m_FriendUID = m_BraveOrderRequest.SocialFriendUID;
        }
        else
        {
            // Ordinary orders only clear the visit flag; AnvilID, HammerID, the workshop sprite
            // and m_FriendUID keep whatever ForgeStage already held.
            ForgeStage.GetInstance().m_IsVisit = false;
        }

        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE +
                      "AnvilSpriteName:" +
                      ForgeStage.GetInstance().AnvilSpriteName +
                      ", BuildingWorkshopSpriteName:" +
                      ForgeStage.GetInstance().BuildingWorkshopSpriteName +
                      ", HammerID:" +
                      ForgeStage.GetInstance().HammerID +
                      ", NpcID:" + ForgeStage.GetInstance().NpcID);
    }

    private void _StartForge()
    {
        // Re-applies the order right before the switch, which also clears the material selection
        // again for the session that starts.
        this.SetForgeData();
        // Main swaps the active stage to the forge singleton.
        Main.GetInstance().ChangeStage((IStage)ForgeStage.GetInstance());
        // The town side is flagged to request mission data again once forging has begun.
        TownUI.NeedMissionAPI();//because 开启打造 add missiion log 
    }
    private void _HandleVirtualBackKey()
    {
        string _LOG_SCOPE = "BraveOrderUI:_HandleVirtualBackKey:";
        // The helper decides whether this panel is the one the back key applies to; if not,
        // nothing happens.
        if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
        {
            return;
        }

        if (m_IsShowLog)
            Debug.Log(_LOG_SCOPE + "press");

        // Back behaves like refusing: the refusal talk shows and the panel hides.
        this.OnClickRefuseUIButton();
    }
}
