/*
 * Runs the town stage as a lazily created singleton driven through the IStage calls. Entering
 * resets a five-slot weapon rack and creates nineteen stored UI prefab instances, and it skips
 * arena and brave setup if any instance or component is missing. The first OnUpdate after entering
 * either consumes a train-forge flag or reads the forge outcome left in ForgeResultPrefs, sends it
 * to the server as a friend-visit, order-verify or race-verify request, and clears it. Later
 * frames show the town UI once m_ShowUI is set and the UI is ready, then tick the rack and HP
 * regeneration outside fade-in. Leaving drops any pending verify request and deactivates or
 * destroys the UI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// 城鎮技巧:更新武器架邏輯請放於 "public void UpdateWeaponRack()"
/// </summary>
class TownStage : IStage
{
    /// <summary>
    /// Prefix placed before the method name in most log lines here.
    /// </summary>
    private const string LOG_SCOPE = "TownStage:";
	
    /// <summary>
    /// Rack slots indexed by position. InitWeaponRack refills it with five entries on each OnEnter,
    /// and UpdateWeaponRack ticks them every frame outside fade-in.
    /// </summary>
    public List<WeaponRackItem> WeaponRackItemList = new List<WeaponRackItem>();

    /// <summary>
    /// Shared switch for the Debug.Log tracing in this class. The error logs for missing prefabs,
    /// missing components or a null race request are written regardless of it.
    /// </summary>
    public static bool m_IsShowLog = false;
    /// <summary>
    /// Latch that lets the forge-result handling in OnUpdate run once per entry. OnEnter resets it
    /// to false and the first OnUpdate sets it true.
    /// </summary>
    private bool CheckSendResult = false;
    /// <summary>
    /// Pending order-verify result that RefreshUI hands to TownUI and then clears. OnLeave also
    /// clears it, so a value cannot carry over into a later entry.
    /// </summary>
    public VerifyOrderWebClientRequest m_VerifyOrderWebClientRequest = null;
    /// <summary>
    /// While true, OnUpdate calls RefreshUI each frame until it succeeds, then plays town music and
    /// clears the flag. SendForgeResult sets it true for race and no-result cases and false for NPC
    /// results.
    /// </summary>
    public bool m_ShowUI = false;

    #region WeaponRack

    /// <summary>
    /// Treats ID as a list index. Values from 0 to Count-1 return that slot and anything else
    /// returns null, so with the five slots from InitWeaponRack an ID of 5 or -1 yields null.
    /// </summary>
    public WeaponRackItem GetWeaponRackItem(int ID)
    {
        if (0 <= ID && ID < this.WeaponRackItemList.Count)
        {
            return this.WeaponRackItemList[ID];
        }
        return null;
    }
	
    #endregion WeaponRack	
	
	#region UI Prefab
    /// <summary>
    /// Scene instances created by CreateUIPrefab. In ENABLE_APP_SPPED_UP mode they are only
    /// deactivated on leave and keep their references; otherwise they are destroyed and set to
    /// null.
    /// </summary>
    public GameObject m_TownUIPrefab { get; set; }       
    public GameObject m_BuffUIPrefab { get; set; }
    public GameObject m_BraveOrderUIPrefab { get; set; }
    public GameObject m_BraveWalkUIPrefab { get; set; }
    public GameObject m_ShopNameInputUIPrefab { get; set; }
    public GameObject m_OptionUIPrefab { get; set; }
    public GameObject m_AnnouncementUIPrefab { get; set; }
    public GameObject m_AnnouncementContentUIPrefab { get; set; }
    public GameObject m_QAUIPrefab { get; set; }
    public GameObject m_SystemSettingsUIPrefab { get; set; }
    public GameObject m_TreatyUIPrefab { get; set; }
    public GameObject m_MissionHeadIconUIPrefab { get; set; }
    public GameObject m_MissionUIPrefab { get; set; }
    public GameObject m_MissionDialoguUIPrefab { get; set; }
    public GameObject m_LoginRewardBeginUIPrefab { get; set; }
    public GameObject m_LoginRewardUIPrefab { get; set; }
    public GameObject m_MaterialListUIPrefab { get; set; }
    public GameObject m_MaterialInfoUIPrefab { get; set; }
    public GameObject m_MaterialEnhanceUIPrefab { get; set; }
    #endregion UI Prefab

    #region UI

    /// <summary>
    /// Component handles taken from the matching prefab instances. DestoryUIPrefab nulls them all
    /// in either mode, so they are only usable between OnEnter and OnLeave.
    /// </summary>
    public TownUI m_TownUI { get; set; }                                        
    public BuffUI m_BuffUI { get; set; }
    public BraveOrderUI m_BraveOrderUI { get; set; }
    public BraveWalkUI m_BraveWalkUI { get; set; }
    public ShopNameInputUI m_ShopNameInputUI { get; set; }
    public OptionUI m_OptionUI { get; set; }
    public AnnouncementUI m_AnnouncementUI { get; set; }
    public AnnouncementContentUI m_AnnouncementContentUI { get; set; }
    public QAUI m_QAUI { get; set; }
    public SystemSettingsUI m_SystemSettingsUI { get; set; }
    public TreatyUI m_TreatyUI { get; set; }
    public MissionHeadIconUI m_MissionHeadIconUI { get; set; }
    public MissionUI m_MissionUI { get; set; }    
    public MissionDialogueUI m_MissionDialogueUI { get; set; }
    public LoginRewardBeginUI m_LoginRewardBeginUI { get; set; }
    public LoginRewardUI m_LoginRewardUI { get; set; }
    public MaterialListUI m_MaterialListUI { get; set; }
    public MaterialInfoUI m_MaterialInfoUI { get; set; }
    public MaterialEnhanceUI m_MaterialEnhanceUI { get; set; }
	#endregion UI

    #region implement singleton
    private static TownStage s_Instance;
    /// <summary>
    /// Created on first request and never replaced, so IsCurrentStage and UpdateHpRegen compare
    /// against or read this same object.
    /// </summary>
    public static TownStage GetInstance()
    {
        if (s_Instance == null)
        {
            s_Instance = new TownStage();
        }
        return s_Instance;
    }
    #endregion
    
	private void InitWeaponRack()
    {
        // Clearing first keeps the rack at exactly five slots on repeated entries instead of
        // growing by five each time.
        this.WeaponRackItemList.Clear();
        for (int i = 0; i < 5; i++)
        {
            WeaponRackItem item = new WeaponRackItem();
            item.State = WeaponRackItem.EState.ES_NORMAL;
            // Index matches the list position, which is what GetWeaponRackItem relies on when it
            // looks items up by ID.
            item.Index = i;
            this.WeaponRackItemList.Add(item);
        }
    }
	
	    #region IStage 
		
    public void OnEnter()
    {
        // Resetting the latch before anything else makes the next OnUpdate process the stored
        // forge result for this entry.
        this.CheckSendResult = false;
		this.InitWeaponRack();

        string Log = LOG_SCOPE + "OnEnter, ";
        if (m_IsShowLog)
            Debug.Log(Log);

        // If any prefab or component is missing, arena and brave initialization is skipped
        // entirely. The rack has already been reset at this point.
        if (!this.CreateUIPrefab())
            return;

        ArenaUISystem.Init();

        BraveSystem.GetInstance().Init();
        return;
    }

    void SendForgeResult()
    {
        string Log = LOG_SCOPE + "SendForgeResult:";
        if (m_IsShowLog)
            Debug.Log(Log);

        // A result stored while IsSaveFileByEncode reports false is wiped rather than sent. The
        // flag is then set, so this wipe is skipped while it reports true.
        if (!ForgeResultPrefs.GetInstance().IsSaveFileByEncode())
        {
            ForgeResultPrefs.GetInstance().ClearResult();
            ForgeResultPrefs.GetInstance().SetIsSaveFileByEncode();
        }

        // A visit-mode NPC result is discarded when ForgeStage.EVER_EXEC is false, before any
        // request is built.
        if (ForgeResultPrefs.GetInstance().HasNpcResult())
        {
            ForgeResultPrefs sfr = ForgeResultPrefs.GetInstance();
            if ((sfr.IsVisit()) && (ForgeStage.EVER_EXEC == false))
            {
                ForgeResultPrefs.GetInstance().ClearResult();
            }
        }

        // Re-queries instead of reusing the earlier answer, so the clearing just above can move
        // control to the race branch or the fallback branch.
        if (ForgeResultPrefs.GetInstance().HasNpcResult())
        {
            if (m_IsShowLog)
                Debug.Log(Log + "NPC結果");
            // NPC results leave m_ShowUI false, so OnUpdate does not refresh the town UI on its
            // own after sending.
            this.m_ShowUI = false;

            ForgeResultPrefs sfr = ForgeResultPrefs.GetInstance();

            if (m_IsShowLog)
            {
                Debug.Log("Get ForgeResult!");
                Debug.Log("===== NpcID " + ForgeResultPrefs.GetInstance().GetNpcID());
                Debug.Log("===== MaterialArr " + ForgeResultPrefs.GetInstance().GetMaterialArr());
                Debug.Log("===== Weapon " + ForgeResultPrefs.GetInstance().GetWeaponID());
                Debug.Log("===== Forge " + ForgeResultPrefs.GetInstance().GetForgeAttr());
                if (!sfr.IsVisit())
                    Debug.Log("===== Morale " + ForgeResultPrefs.GetInstance().GetMorale());
            }
                        

            // Visit results go out as a friend forge request; other NPC results go out as an order
            // verification.
            if (sfr.IsVisit())
            {
                if (m_IsShowLog)
                    Debug.Log(Log + "NPC結果, 拜訪");
                _SendForgeResultByVisit();
            }
            else
            {
                if (m_IsShowLog)
                    Debug.Log(Log + "NPC結果, 一般");
                _SendForgeResultByNormal();
            }
        }        
        else if (ForgeResultPrefs.GetInstance().HasRaceResult())
        {
            if (m_IsShowLog)
                Debug.Log(Log + "PK結果");
            // Race results set m_ShowUI so the town UI is refreshed once ready, while the verify
            // request itself reports to the arena UI object.
            this.m_ShowUI = true;

            if (m_IsShowLog)
                Debug.Log("Get Race Result!");


            if (m_IsShowLog)
            {
                Debug.Log("===== RaceID " + ForgeResultPrefs.GetInstance().GetRaceID());
            }
            if (m_IsShowLog)
            {
                Debug.Log("===== MaterialArr " + ForgeResultPrefs.GetInstance().GetMaterialArr());
            }
            if (m_IsShowLog)
            {
                Debug.Log("===== Weapon " + ForgeResultPrefs.GetInstance().GetWeaponID());
            }
            if (m_IsShowLog)
                Debug.Log("===== Forge " + ForgeResultPrefs.GetInstance().GetForgeAttr());

            _SendForgeResultByPK();
        }
        else
        {
            if (m_IsShowLog)
                Debug.Log(Log + "其他結果");
            // With no forge result, a stored friend visit may still open the brave dialogue before
            // the town UI refresh runs.
            VisitBeginDialog();
            this.m_ShowUI = true;
            if (m_IsShowLog)
                Debug.Log(Log + "No ForgeResult!");
        }
        // Runs after every branch, so each stored result is dispatched at most once. The send
        // methods also reset their IDs to -1.
        ForgeResultPrefs.GetInstance().ClearResult();
        return;
    }

    void _SendForgeResultByVisit()
    {
        string Log = LOG_SCOPE + "_SendForgeResultByVisit:";
        ForgeResultPrefs sfr = ForgeResultPrefs.GetInstance();
        // Morale is looked up by the stored NPC ID before that ID is reset at the end of this
        // method.
        APIResult.NpcMorale NpcMoraleData = GameClient.GetGameClient().FindNpcMoraleByList((uint)sfr.GetNpcID());

        if (m_IsShowLog)
            Debug.Log(Log + "NPC結果, 拜訪");
        FriendForgeWebClientRequest Request = null;
        // A weapon ID of 0 takes the failure path: the request still goes out, but with eight zero
        // attributes and grade D instead of the forge stage's grade.
        if (sfr.GetWeaponID() == 0 /*INVALID_WEAPON_ID*/)
        {
            if (m_IsShowLog)
                Debug.Log(Log + "NPC結果, 拜訪, 失敗");
            Request = new FriendForgeWebClientRequest();
            Request.m_nNpcID = sfr.GetNpcID();
            // D9 left-pads the UID with zeros to nine digits, so 12345 becomes 000012345.
            Request.m_sFriendUID = sfr.GetVisitFriendUID().ToString("D9");
            Request.m_sForgeAttr = "0,0,0,0,0,0,0,0";
            Request.m_ForgeGrade = EForgeGrade.EFG_D;
            Request.m_BraveMorale = NpcMoraleData.Num;
            Request.InitData();
        }
        else
        {
            if (m_IsShowLog)
                Debug.Log(Log + "NPC結果, 拜訪, 成功");
            Request = new FriendForgeWebClientRequest();
            Request.m_nNpcID = sfr.GetNpcID();
            Request.m_sFriendUID = sfr.GetVisitFriendUID().ToString("D9");
            Request.m_sForgeAttr = sfr.GetForgeAttr();
            Request.m_ForgeGrade = ForgeStage.GetInstance().GetGrade();
            Request.m_BraveMorale = NpcMoraleData.Num;
            Request.InitData();
        }
        // Callbacks are method-name strings paired with TargetGameObject, so the compiler does not
        // check them. Renaming the handlers requires updating these literals.
        Request.SuccessCallback = "OnFriendForgeSuccess";
        Request.FailCallback = "OnFriendForgeFail";
        Request.TargetGameObject = m_TownUIPrefab;
        // After the request is handed to the client, both the prefs copy and the ForgeStage copy
        // of the NPC ID are set to -1.
        GameClient.GetGameClient().HandleRequest(Request);
        //重置傳送訊息
        sfr.SetNpcID(-1);
        ForgeStage.GetInstance().NpcID = -1;        
    }

    void _SendForgeResultByNormal()
    {
        string Log = LOG_SCOPE + "_SendForgeResultByNormal:";
        ForgeResultPrefs sfr = ForgeResultPrefs.GetInstance();
        APIResult.NpcMorale NpcMoraleData = GameClient.GetGameClient().FindNpcMoraleByList((uint)sfr.GetNpcID());
        
        if (m_IsShowLog)
            Debug.Log(Log + "NPC結果, 一般");
        VerifyOrderWebClientRequest Request = null;
        // On the failure path a fresh weapon ID is generated, morale gain is zero, and the perfect
        // array is derived from the material string by GetPerfectArrayByForgeFail.
        if (sfr.GetWeaponID() == 0 /*INVALID_WEAPON_ID*/)
        {
            if (m_IsShowLog)
                Debug.Log(Log + "NPC結果, 一般, 失敗");
            Forger forger = new Forger();
            Request = new VerifyOrderWebClientRequest();
            Request.m_NpcID = sfr.GetNpcID();
            Request.m_MaterialArr = sfr.GetMaterialArr();
            Request.m_WeaponID = forger.GenerateWeaponID().GetHashValue();
            Request.m_AddMorale = 0;
            Request.m_ForgeAttr = "0,0,0,0,0,0,0,0";
            Request.m_PerfectArray = sfr.GetPerfectArrayByForgeFail(Request.m_MaterialArr);
            Request.m_ForgeGrade = EForgeGrade.EFG_D;
            Request.m_BraveMorale = NpcMoraleData.Num;
            // When ForgeStage.EVER_EXEC is false the request is flagged with m_MinusItemByRestart.
            // The same rule applies to failed race forges below.
            if (ForgeStage.EVER_EXEC == false)
            {
                Request.m_MinusItemByRestart = true;
            }            
            Request.InitData();
        }
        else
        {
            if (m_IsShowLog)
                Debug.Log(Log + "NPC結果, 一般, 成功");
            // Success path copies the stored weapon ID, morale, attributes and perfect array, and
            // takes the grade from ForgeStage.
            Request = new VerifyOrderWebClientRequest();
            Request.m_NpcID = sfr.GetNpcID();
            Request.m_MaterialArr = sfr.GetMaterialArr();
            Request.m_WeaponID = (uint)sfr.GetWeaponID();
            Request.m_AddMorale = sfr.GetMorale();
            Request.m_ForgeAttr = sfr.GetForgeAttr();
            Request.m_PerfectArray = sfr.GetPerfectArray();
            Request.m_ForgeGrade = ForgeStage.GetInstance().GetGrade();
            Request.m_BraveMorale = NpcMoraleData.Num;
            Request.InitData();
        }
        Request.SuccessCallback = "OnVerifyOrderSuccess";
        Request.FailCallback = "OnVerifyOrderFail";
        // Unlike the race request, this one reports back to the town UI object.
        Request.TargetGameObject = this.m_TownUIPrefab;
        GameClient.GetGameClient().HandleRequest(Request);
        //重置傳送訊息
        sfr.SetNpcID(-1);
        ForgeStage.GetInstance().NpcID = -1;        
    }

    void _SendForgeResultByPK()
    {
        string Log = LOG_SCOPE + "_SendForgeResultByPK:";

        ForgeResultPrefs sfr = ForgeResultPrefs.GetInstance();
        ForgeRaceVerifyWebClientRequest Request = null;
        // Only non-visit race results build a request. In visit mode Request stays null, so the
        // method logs an error and returns before the race IDs are reset.
        if (!ForgeStage.GetInstance().m_IsVisit)
        {
            if (m_IsShowLog)
                Debug.Log(Log + "PK結果, 一般");

            // Failed race forge mirrors the failed NPC order: a generated weapon ID, eight zero
            // attributes and a perfect array derived from the materials.
            if (sfr.GetWeaponID() == 0 /*INVALID_WEAPON_ID*/)
            {
                if (m_IsShowLog)
                    Debug.Log(Log + "PK結果, 一般, 失敗");
                Forger forger = new Forger();
                Request = new ForgeRaceVerifyWebClientRequest();
                Request.m_unWeaponID = forger.GenerateWeaponID().GetHashValue();
                Request.m_sMaterialArr = sfr.GetMaterialArr();
                Request.m_sForgeAttr = "0,0,0,0,0,0,0,0";
                Request.m_PerfectArray = sfr.GetPerfectArrayByForgeFail(Request.m_sMaterialArr);
                if (ForgeStage.EVER_EXEC == false)
                {
                    Request.m_MinusItemByRestart = true;
                }                
                Request.InitData();
            }
            else
            {
                if (m_IsShowLog)
                    Debug.Log(Log + "PK結果, 一般, 成功");
                Request = new ForgeRaceVerifyWebClientRequest();
                Request.m_unWeaponID = (uint)sfr.GetWeaponID();
                Request.m_sMaterialArr = sfr.GetMaterialArr();
                Request.m_sForgeAttr = sfr.GetForgeAttr();
                Request.m_PerfectArray = sfr.GetPerfectArray();
                Request.InitData();
            }
        }
        else
        {
            if (m_IsShowLog)
                Debug.Log(Log + "PK結果, 拜訪");
        }

        if (Request == null)
        {
            Debug.LogError(Log + "_Request is null");
            return;
        }

        // Every race verification sent from town sets m_SkipShowPKUI, and its results go to the
        // arena UI object.
        Request.m_SkipShowPKUI = true;
        Request.SuccessCallback = "OnVerifyForgeRaceSuccess";
        Request.FailCallback = "OnVerifyForgeRaceFail";
        Request.TargetGameObject = ArenaUISystem.GetObject();
        // After dispatch, both the prefs copy and the ForgeStage copy of the race ID are set to
        // -1.
        GameClient.GetGameClient().HandleRequest(Request);
        //重置傳送訊息
        sfr.SetRaceID(-1);
        ForgeStage.GetInstance().RaceID = -1;
    }

    /// <summary>
    /// Acts only when FriendVisitResultPrefs reports a visit, opening the brave dialogue for the
    /// stored friend brave. Requires m_TownUI, which CreateUIPrefab sets up during OnEnter.
    /// </summary>
    void VisitBeginDialog()
    {
        string Log = LOG_SCOPE + "VisitResult, ";
        if (m_IsShowLog)
            Debug.Log(Log);

        FriendVisitResultPrefs fvr = FriendVisitResultPrefs.GetInstance();
        if (fvr.IsVisit)
        {
            this.m_TownUI.OnShowOrderBraveDialogueUI(fvr.SocialFriendBraveID, true);
        }
    }

    /// <summary>
    /// The first frame after OnEnter only handles forge results and returns. Later frames retry the
    /// UI refresh, then stop before rack and HP work while Main reports a fade-in.
    /// </summary>
    public void OnUpdate()
    {
        if (!CheckSendResult)
        {
            CheckSendResult = true;

            // A train-forge flag takes priority: the stored result is discarded without sending.
            // Training is enabled only if ForgeStage.StartTrainForge was set, and that flag is
            // then consumed.
            if (ForgeResultPrefs.GetInstance().GetForgeTrain())
            {
                if (m_IsShowLog)
                    Debug.Log("ForgeResult: train");
                ForgeResultPrefs.GetInstance().SetForgeTrain(false);
                ForgeResultPrefs.GetInstance().ClearResult();
                if (ForgeStage.StartTrainForge)
                {
					ForgeStage.StartTrainForge = false;
                    TrainManager.Instance.EnableTrain(true, 5);
					this.m_TownUI.OnShowTownUI();
                }
            }
            else
            {
                SendForgeResult();
            }
            return;
        }
        
        if(m_ShowUI)
        {
            // RefreshUI returns false until TownUI reports its objects checked, so this retries
            // every frame. Music starts and the flag clears only on success.
            if(this.RefreshUI())
            {
                SoundManager.GetInstance().PlayMusic(QuamezoHelper.EMusicType.EMT_BG_TOWN, true, false);
                m_ShowUI = false;
            }
        }

        // While fading in, the weapon rack and HP regeneration are not ticked.
        if (Main.GetInstance().IsFadeIn()) {
            return;
        }

		UpdateWeaponRack();
        UpdateHpRegen();
    }

	public void UpdateWeaponRack()
    {
        // Ticks each slot in list order.
        for (int i = 0; i < this.WeaponRackItemList.Count; i++)
        {
            this.WeaponRackItemList[i].Update();
        }
    }

    /// <summary>
    /// Drops any pending verify request first, so RefreshUI on a later entry cannot show an old
    /// order result, then releases the UI.
    /// </summary>
    public void OnLeave()
    {
        if (m_IsShowLog)
            Debug.Log("TownStage:OnLeave");

        m_VerifyOrderWebClientRequest = null;

        DestoryUIPrefab();
    }

    public void OnGUI()
    {
        
    }

    public void OnLevelLoaded()
    {
        if (m_IsShowLog)
            Debug.LogError("TownStage:OnLevelLoaded");

    }
    #endregion    
	
   
    
    /// <summary>
    /// Creates the instances, then checks them in two passes, first the GameObjects and then their
    /// components, returning false at the first failed pass. LevelUpUI is created but neither
    /// stored nor checked.
    /// </summary>
    bool CreateUIPrefab()
    {
        string Log = LOG_SCOPE + "CreateUIPrefab, ";
        if (m_IsShowLog)
            Debug.Log(Log);
        m_TownUIPrefab = UIHelper.AutoCreatePrefabInCamera("TownUIPrefab");
        m_BuffUIPrefab = UIHelper.AutoCreatePrefabInCamera("BuffUIPrefab");
        m_BraveOrderUIPrefab = UIHelper.AutoCreatePrefabInCamera("BraveOrderUIPrefab");
        m_BraveWalkUIPrefab = UIHelper.AutoCreatePrefabInCamera("BraveWalkUIPrefab");
        m_ShopNameInputUIPrefab = UIHelper.AutoCreatePrefabInCamera("ShopNameInputUIPrefab");
        m_OptionUIPrefab = UIHelper.AutoCreatePrefabInCamera("OptionUIPrefab");
        m_AnnouncementUIPrefab = UIHelper.AutoCreatePrefabInCamera("AnnouncementUIPrefab");
        m_AnnouncementContentUIPrefab = UIHelper.AutoCreatePrefabInCamera("AnnouncementContentUIPrefab");
        m_QAUIPrefab = UIHelper.AutoCreatePrefabInCamera("QAUIPrefab");
        m_SystemSettingsUIPrefab = UIHelper.AutoCreatePrefabInCamera("SystemSettingsUIPrefab");
        m_TreatyUIPrefab = UIHelper.AutoCreatePrefabInCamera("TreatyUIPrefab");
        m_MissionHeadIconUIPrefab = UIHelper.AutoCreatePrefabInCamera("MissionHeadIconUIPrefab");
        m_MissionUIPrefab = UIHelper.AutoCreatePrefabInCamera("MissionUIPrefab");
        m_MissionDialoguUIPrefab = UIHelper.AutoCreatePrefabInCamera("MissionDialogueUIPrefab");
        m_LoginRewardBeginUIPrefab = UIHelper.AutoCreatePrefabInCamera("LoginRewardBeginUIPrefab");
        m_LoginRewardUIPrefab = UIHelper.AutoCreatePrefabInCamera("LoginRewardUIPrefab");
        m_MaterialListUIPrefab = UIHelper.AutoCreatePrefabInCamera("MaterialListUIPrefab");
        m_MaterialInfoUIPrefab = UIHelper.AutoCreatePrefabInCamera("MaterialInfoUIPrefab");
        m_MaterialEnhanceUIPrefab = UIHelper.AutoCreatePrefabInCamera("MaterialEnhanceUIPrefab");
        UIHelper.AutoCreatePrefabInCamera("LevelUpUI");
        // Any single missing instance aborts the whole stage entry with one error log. Instances
        // already created are left in place.
        if (m_TownUIPrefab == null ||
            m_BuffUIPrefab == null ||
            m_BraveOrderUIPrefab == null ||
            m_BraveWalkUIPrefab == null ||
            m_ShopNameInputUIPrefab == null ||
            m_OptionUIPrefab == null ||
            m_AnnouncementUIPrefab == null ||
            m_AnnouncementContentUIPrefab == null ||
            m_QAUIPrefab == null ||
            m_SystemSettingsUIPrefab == null ||
            m_TreatyUIPrefab == null ||
            m_MissionHeadIconUIPrefab == null ||
            m_MissionUIPrefab == null ||
            m_MissionDialoguUIPrefab == null ||
            m_LoginRewardBeginUIPrefab == null ||
            m_LoginRewardUIPrefab == null ||
            m_MaterialListUIPrefab == null ||
            m_MaterialInfoUIPrefab == null ||
            m_MaterialEnhanceUIPrefab == null)
        {
            Debug.LogError("TownStage:OnEnter , UIPrefab is null");
            return false;
        }

        // In ENABLE_APP_SPPED_UP mode the instances are explicitly activated, matching
        // DestoryUIPrefab, which only deactivates them in that mode.
        if(Main.ENABLE_APP_SPPED_UP)
        {
            m_TownUIPrefab.SetActive(true);
            m_BuffUIPrefab.SetActive(true);
            m_BraveOrderUIPrefab.SetActive(true);
            m_BraveWalkUIPrefab.SetActive(true);
            m_ShopNameInputUIPrefab.SetActive(true);
            m_OptionUIPrefab.SetActive(true);
            m_AnnouncementUIPrefab.SetActive(true);
            m_AnnouncementContentUIPrefab.SetActive(true);
            m_QAUIPrefab.SetActive(true);
            m_SystemSettingsUIPrefab.SetActive(true);
            m_TreatyUIPrefab.SetActive(true);
            m_MissionHeadIconUIPrefab.SetActive(true);
            m_MissionUIPrefab.SetActive(true);
            m_MissionDialoguUIPrefab.SetActive(true);
            m_LoginRewardBeginUIPrefab.SetActive(true);
            m_LoginRewardUIPrefab.SetActive(true);
            m_MaterialListUIPrefab.SetActive(true);
            m_MaterialInfoUIPrefab.SetActive(true);
            m_MaterialEnhanceUIPrefab.SetActive(true);
        }
        // GetComponent returns null when the component is absent, which the check below catches.
        m_TownUI = m_TownUIPrefab.GetComponent<TownUI>();
        m_BuffUI = m_BuffUIPrefab.GetComponent<BuffUI>();
        m_BraveOrderUI = m_BraveOrderUIPrefab.GetComponent<BraveOrderUI>();
        m_BraveWalkUI = m_BraveWalkUIPrefab.GetComponent<BraveWalkUI>();
        m_ShopNameInputUI = m_ShopNameInputUIPrefab.GetComponent<ShopNameInputUI>();
        m_OptionUI = m_OptionUIPrefab.GetComponent<OptionUI>();
        m_AnnouncementUI = m_AnnouncementUIPrefab.GetComponent<AnnouncementUI>();
        m_AnnouncementContentUI = m_AnnouncementContentUIPrefab.GetComponent<AnnouncementContentUI>();
        m_QAUI = m_QAUIPrefab.GetComponent<QAUI>();
        m_SystemSettingsUI = m_SystemSettingsUIPrefab.GetComponent<SystemSettingsUI>();
        m_TreatyUI = m_TreatyUIPrefab.GetComponent<TreatyUI>();
        m_MissionHeadIconUI = m_MissionHeadIconUIPrefab.GetComponent<MissionHeadIconUI>();
        m_MissionUI = m_MissionUIPrefab.GetComponent<MissionUI>();
        m_MissionDialogueUI = m_MissionDialoguUIPrefab.GetComponent<MissionDialogueUI>();
        m_LoginRewardBeginUI = m_LoginRewardBeginUIPrefab.GetComponent<LoginRewardBeginUI>();
        m_LoginRewardUI = m_LoginRewardUIPrefab.GetComponent<LoginRewardUI>();
        m_MaterialListUI = m_MaterialListUIPrefab.GetComponent<MaterialListUI>();
        m_MaterialInfoUI = m_MaterialInfoUIPrefab.GetComponent<MaterialInfoUI>();
        m_MaterialEnhanceUI = m_MaterialEnhanceUIPrefab.GetComponent<MaterialEnhanceUI>();
        if (m_TownUI == null ||
            m_BuffUI == null ||
            m_BraveOrderUI == null ||
            m_BraveWalkUI == null ||
            m_ShopNameInputUI == null ||
            m_OptionUI == null ||
            m_AnnouncementUI == null ||
            m_AnnouncementContentUI == null ||
            m_QAUI == null ||
            m_SystemSettingsUI == null ||
            m_TreatyUI == null ||
            m_MissionHeadIconUI == null ||
            m_MissionUI == null ||
            m_MissionDialogueUI == null ||
            m_LoginRewardBeginUI == null ||
            m_LoginRewardUI == null ||
            m_MaterialListUI == null ||
            m_MaterialInfoUI == null ||
            m_MaterialEnhanceUI == null)
        {
            Debug.LogError("TownStage:OnEnter , UI Component is null");
            return false;
        }

        // In the same mode the brave order panel is hidden right after activation.
        if(Main.ENABLE_APP_SPPED_UP)
        {
            m_BraveOrderUI.OnHideBraveOrderUI();
        }
        return true;        
    }

    /// <summary>
    /// Component references are cleared in both modes. Prefab references survive only in
    /// ENABLE_APP_SPPED_UP mode, where the objects are deactivated rather than destroyed.
    /// </summary>
    void DestoryUIPrefab()
    {
        if (Main.ENABLE_APP_SPPED_UP)
        {
            m_TownUIPrefab.SetActive(false);
            m_BuffUIPrefab.SetActive(false);
            m_BraveOrderUIPrefab.SetActive(false);
            m_BraveWalkUIPrefab.SetActive(false);
            m_ShopNameInputUIPrefab.SetActive(false);
            m_OptionUIPrefab.SetActive(false);
            m_AnnouncementUIPrefab.SetActive(false);
            m_AnnouncementContentUIPrefab.SetActive(false);
            m_QAUIPrefab.SetActive(false);
            m_SystemSettingsUIPrefab.SetActive(false);
            m_TreatyUIPrefab.SetActive(false);
            m_MissionHeadIconUIPrefab.SetActive(false);
            m_MissionUIPrefab.SetActive(false);
            m_MissionDialoguUIPrefab.SetActive(false);
            m_LoginRewardBeginUIPrefab.SetActive(false);
            m_LoginRewardUIPrefab.SetActive(false);
            m_MaterialListUIPrefab.SetActive(false);
            m_MaterialInfoUIPrefab.SetActive(false);
            m_MaterialEnhanceUIPrefab.SetActive(false);
        }
        else
        {
            UIHelper.DestroyObject(m_TownUIPrefab);
            UIHelper.DestroyObject(m_BuffUIPrefab);
            UIHelper.DestroyObject(m_BraveOrderUIPrefab);
            UIHelper.DestroyObject(m_BraveWalkUIPrefab);
            UIHelper.DestroyObject(m_ShopNameInputUIPrefab);
            UIHelper.DestroyObject(m_OptionUIPrefab);
            UIHelper.DestroyObject(m_AnnouncementUIPrefab);
            UIHelper.DestroyObject(m_AnnouncementContentUIPrefab);
            UIHelper.DestroyObject(m_QAUIPrefab);
            UIHelper.DestroyObject(m_SystemSettingsUIPrefab);
            UIHelper.DestroyObject(m_TreatyUIPrefab);
            UIHelper.DestroyObject(m_MissionHeadIconUIPrefab);
            UIHelper.DestroyObject(m_MissionUIPrefab);
            UIHelper.DestroyObject(m_MissionDialoguUIPrefab);
            UIHelper.DestroyObject(m_LoginRewardBeginUIPrefab);
            UIHelper.DestroyObject(m_LoginRewardUIPrefab);
            UIHelper.DestroyObject(m_MaterialListUIPrefab);
            UIHelper.DestroyObject(m_MaterialInfoUIPrefab);
            UIHelper.DestroyObject(m_MaterialEnhanceUIPrefab);
            m_TownUIPrefab = null;
            m_BuffUIPrefab = null;
            m_BraveOrderUIPrefab = null;
            m_BraveWalkUIPrefab = null;
            m_ShopNameInputUIPrefab = null;
            m_OptionUIPrefab = null;
            m_AnnouncementUIPrefab = null;
            m_AnnouncementContentUIPrefab = null;
            m_QAUIPrefab = null;
            m_SystemSettingsUIPrefab = null;
            m_TreatyUIPrefab = null;
            m_MissionHeadIconUIPrefab = null;
            m_MissionUIPrefab = null;
            m_MissionDialoguUIPrefab = null;
            m_LoginRewardBeginUIPrefab = null;
            m_LoginRewardUIPrefab = null;
            m_MaterialListUIPrefab = null;
            m_MaterialInfoUIPrefab = null;
            m_MaterialEnhanceUIPrefab = null;
        }
        m_TownUI = null;
        m_BuffUI = null;
        m_BraveOrderUI = null;
        m_BraveWalkUI = null;
        m_ShopNameInputUI = null;
        m_OptionUI = null;
        m_AnnouncementUI = null;
        m_AnnouncementContentUI = null;
        m_QAUI = null;
        m_SystemSettingsUI = null;
        m_TreatyUI = null;
        m_MissionHeadIconUI = null;
        m_MissionUI = null;
        m_MissionDialogueUI = null;
        m_LoginRewardBeginUI = null;
        m_LoginRewardUI = null;
        m_MaterialListUI = null;
        m_MaterialInfoUI = null;
        m_MaterialEnhanceUI = null;
    }

    /// <summary>
    /// Builds a list of panels in this order: global message boxes, the arena screens that
    /// currently exist, then the town's own panels with m_TownUI last. It returns the helper's
    /// answer for CurrentMono against that list.
    /// </summary>
    public bool IsTopUIByVBack(MonoBehaviour CurrentMono)
    {
        List<MonoBehaviour> IsOpenUIList = new List<MonoBehaviour>();
        IsOpenUIList.Add(Main.GetInstance().m_SystemMsgBox);
        IsOpenUIList.Add(Main.GetInstance().m_TrainEffectUI);
        IsOpenUIList.Add(Main.GetInstance().m_MessageBoxYesNoUI);
        IsOpenUIList.Add(Main.GetInstance().m_MessageBoxUI);
        IsOpenUIList.Add(Main.GetInstance().m_MessageBoxInputUI);
        IsOpenUIList.Add(Main.GetInstance().m_RewardUI);
        IsOpenUIList.Add(Main.GetInstance().m_GetInviteRewardMessageBoxUI);
        IsOpenUIList.Add(m_ShopNameInputUI);
        IsOpenUIList.Add(Main.GetInstance().m_FastBattleFinishUI);
        // Arena singletons are added only when an instance exists; the other entries are added as
        // they are, even if null.
        ArenaCardGroupUI ArenaCardGroupUIScript = ArenaCardGroupUI.GetInstance();
        if (ArenaCardGroupUIScript != null)
        {
            IsOpenUIList.Add(ArenaCardGroupUIScript);
        }
        CardRaceSelectGroupUI cardRaceSelectGroupUIScript = CardRaceSelectGroupUI.GetInstance();
        if(cardRaceSelectGroupUIScript != null)
        {
            IsOpenUIList.Add(cardRaceSelectGroupUIScript);
        }
        ArenaCardRewardUI ArenaCardRewardUIScript = ArenaCardRewardUI.GetInstance();
        if (ArenaCardRewardUIScript != null)
        {
            IsOpenUIList.Add(ArenaCardRewardUIScript);
        }
        ArenaForgeBeginUI arenaForgeBeginUIScript = ArenaForgeBeginUI.GetInstance();
        if(arenaForgeBeginUIScript != null)
        {
            IsOpenUIList.Add(arenaForgeBeginUIScript);
        }
        ArenaFinishUI arenaFinishUIScript = ArenaFinishUI.GetInstance();
        if(arenaFinishUIScript != null)
        {
            IsOpenUIList.Add(arenaFinishUIScript);
        }
        ArenaForgeRewardUI arenaForgeRewardUIScript = ArenaForgeRewardUI.GetInstance();
        if (arenaForgeRewardUIScript != null)
        {
            IsOpenUIList.Add(arenaForgeRewardUIScript);
        }
        IsOpenUIList.Add(Main.GetInstance().m_BraveDialogueUI);
        IsOpenUIList.Add(m_MissionDialogueUI);
        IsOpenUIList.Add(m_AnnouncementContentUI);
        IsOpenUIList.Add(ArenaUI.Instance);
        IsOpenUIList.Add(m_MissionUI);
        IsOpenUIList.Add(m_TreatyUI);
        IsOpenUIList.Add(m_SystemSettingsUI);
        IsOpenUIList.Add(m_QAUI);
        IsOpenUIList.Add(m_AnnouncementUI);
        IsOpenUIList.Add(m_LoginRewardUI);
        IsOpenUIList.Add(m_LoginRewardBeginUI);
        IsOpenUIList.Add(m_OptionUI);
        IsOpenUIList.Add(m_BraveOrderUI);
        IsOpenUIList.Add(m_BuffUI);
        IsOpenUIList.Add(m_MaterialListUI);
        IsOpenUIList.Add(m_MaterialInfoUI);
        IsOpenUIList.Add(m_MaterialEnhanceUI);
        IsOpenUIList.Add(m_TownUI);
        bool IfCanBack = QuamezoHelper.IsTopUIOfStageByVBack(CurrentMono, IsOpenUIList);

        return IfCanBack;
    }
    
    
    //刷新UI
    public bool RefreshUI()
    {
        // Returns true only once m_TownUI exists and reports m_IsCheckGameObjectSuccess. A pending
        // verify result is shown instead of the plain town UI and then consumed, so it appears
        // once.
        if (m_TownUI != null )
        {
            if (m_TownUI.m_IsCheckGameObjectSuccess)
            {
                if (this.m_VerifyOrderWebClientRequest != null)
                {
                    m_TownUI.OnVerifyOrderSuccess(this.m_VerifyOrderWebClientRequest);
                    this.m_VerifyOrderWebClientRequest = null;
                }
                else
                {
                    m_TownUI.OnShowTownUI();
                }
                return true;
            }
        }
        return false;
    }

    public void RefreshHPUI()
    {
        // No-op once the town UI has been released by DestoryUIPrefab.
        if (m_TownUI != null)
        {
            m_TownUI.ReflashHPUI();
        }
    }

    public static bool IsCurrentStage()
    {
        // Reference comparison of the singleton against Main's current stage.
        if (GetInstance() == Main.GetInstance().GetCurrentStage())
            return true;
        else
            return false;
    }
        
    void UpdateHpRegen()
    {
        // Refreshes the HP display only when the client reports regeneration and the town UI root
        // is active in the hierarchy. The Unity object check also fails for a destroyed component.
        if (GameClient.GetGameClient().HandleHpRegenerate())
        {
            if (TownStage.GetInstance().m_TownUI && TownStage.GetInstance().m_TownUI.m_RootGameObject.activeInHierarchy)
                RefreshHPUI();
        }
    }
}
