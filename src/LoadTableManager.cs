/// <summary>
/// Turns downloaded table data into the in-memory tables of EntityLibrary.TableManager and then
/// validates some of them, as one static pipeline entered through OnLoadTableAssetbundleSuccess.
/// That method first requires the table asset bundle loader from AssetBundleManager to exist and
/// report done. It then runs LoadTableToManager, InitOtherData and, when Main.ENABLE_CHECK_TABLE is
/// set, CheckTable, in that fixed order, stopping at the first stage that reports failure.
/// LoadTableToManager hands each named memory stream from TableLoader to its matching loader, and
/// the two check methods read the loaded MissionPath and SubMission rows back and look up every ID
/// they reference in other loaded tables. The only shared state is the static log switch and the
/// log prefix.
/// </summary>
public class LoadTableManager
{
    /// <summary>
    /// Gates only the informational Debug.Log entry lines of each method; every LogError call in
    /// this class runs regardless of this flag.
    /// </summary>
    private static bool m_IsShowLog = true;
    /// <summary>
    /// Prefix for every log line written here; each method appends its own name and a colon to it,
    /// so a message reads like "LoadTableManager:CheckTable:".
    /// </summary>
    public const string LOG_SCOPE = "LoadTableManager:";

    /// <summary>
    /// Created by the static field initializer, so Instance returns this same object on every call;
    /// the methods shown are all static and do not read it.
    /// </summary>
    private static LoadTableManager m_Instance = new LoadTableManager();    // singleton
    public static LoadTableManager Instance { get { return m_Instance; } }

    #region Load From OnDone
    /// <summary>
    /// Entry point for the table load; returns true only when every stage it runs succeeds. Each
    /// failing stage shows a message box and returns false at once, so later stages never run on a
    /// partial load. Three of the failure paths show the same "LoadTableManager fail" text, so that
    /// message alone does not tell which stage failed; the preceding error logs do.
    /// </summary>
    public static bool OnLoadTableAssetbundleSuccess()
    {
        // Built even when logging is off, since the flag is only checked below.
        string strLogText = LOG_SCOPE + "OnLoadTableAssetbundleSuccess:";
        if (m_IsShowLog)
        {
            UnityEngine.Debug.Log(strLogText);
        }

        // 檢查Asset Bundle下載完成
        if (!AssetBundleManager.GetInstance().GetTableAssetBundleLoader() ||
           !AssetBundleManager.GetInstance().GetTableAssetBundleLoader().IsDone())
        {
            // Reached when the table bundle loader is missing or has not finished; no stream is
            // read in that case. The loader getter is called up to twice in the condition above,
            // once for the existence test and once for IsDone.
            UnityEngine.Debug.LogError(LOG_SCOPE + "LoadTable , !AssetBundleManager.GetInstance().GetTableAssetBundleLoader() || !AssetBundleManager.GetInstance().GetTableAssetBundleLoader().IsDone()");
            // The box text only says the table load failed; the detail is in the LogError just
            // above.
            Main.GetInstance().ShowMessageBox("LoadTableManager fail");
            return false;
        }

        // 載入table到LoadTableManager的各map
        if (LoadTableToManager() == false)
        {
            // LoadTableToManager has already attempted every table and logged each failing one
            // before returning false, so this single message covers any number of bad tables.
            Main.GetInstance().ShowMessageBox("LoadTableManager fail");
            return false;
        }

        // 初始各個工具, 需在LoadTableToManager之後-----------------------
        if (InitOtherData() == false)
        {
            // InitOtherData must follow the table load because the tools it starts are initialized
            // after the tables are in place; this branch is the only one that shows a different
            // message text.
            Main.GetInstance().ShowMessageBox("InitOtherData fail");
            return false;
        }

        // 檢查table
        if (Main.ENABLE_CHECK_TABLE)
        {
            // Runs only when Main.ENABLE_CHECK_TABLE is true; when it is false the cross-table
            // references in mission data are not verified at load time and the method returns true
            // right after InitOtherData.
            if (CheckTable() == false)
            {
                Main.GetInstance().ShowMessageBox("LoadTableManager fail");
                return false;
            }
        }
        // True here means the bundle was ready, every table loaded, initialization finished and,
        // if enabled, all checks passed.
        return true;
    }

    // 將各Table Asset Bundle的檔案讀取到Table Manager
    static bool LoadTableToManager()
    {
        // Loads each table in turn by pairing a stream name with its EntityLibrary.TableManager
        // loader. Each call is independent: a failing loader is logged and marked, and loading
        // goes on with the next table, so one run reports every bad table instead of only the
        // first.
        string strLogText = LOG_SCOPE + "LoadTableToManager:";
        if (m_IsShowLog)
        {
            UnityEngine.Debug.Log(strLogText);
        }

        // Starts true and is only ever set to false; no line resets it, so any single failure
        // makes the whole method return false.
        bool bRetSuccess = true;

        // Pattern used by every line below: TableLoader.GetTableMemoryStream takes the table name,
        // the stream goes to the loader of the same name, and a false result logs the loader name
        // and clears bRetSuccess. To add a table, copy one line and change the stream name, the
        // loader and the log text together.
        if (EntityLibrary.TableManager.LoadParameterTable(TableLoader.GetTableMemoryStream("Parameter")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadParameterTable fail"); bRetSuccess = false; }
        // The stream name passed in and the loader called must refer to the same table; nothing
        // here cross-checks them, so a mismatched pair only shows up through whatever that loader
        // does with the wrong data.
        if (EntityLibrary.TableManager.LoadStaticStringTable(TableLoader.GetTableMemoryStream("StaticString")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadStaticStringTable fail"); bRetSuccess = false; }
        if (EntityLibrary.TableManager.LoadFilteringTable(TableLoader.GetTableMemoryStream("Filtering")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadFilteringTable fail"); bRetSuccess = false; }
        if (EntityLibrary.TableManager.LoadLevelTemplateTable(TableLoader.GetTableMemoryStream("LevelTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadLevelTemplateTable fail"); bRetSuccess = false; }
        // The weapon template table loaded here is what CheckSubMissionTable looks up for
        // EMCT_Weapon conditions.
        if (EntityLibrary.TableManager.LoadWeaponTemplateTable(TableLoader.GetTableMemoryStream("WeaponTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadWeaponTemplateTable fail"); bRetSuccess = false; }
        if (EntityLibrary.TableManager.LoadWeaponCollectRewardTemplateTable(TableLoader.GetTableMemoryStream("WeaponCollectRewardTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadWeaponCollectRewardTemplateTable fail"); bRetSuccess = false; }
        if (EntityLibrary.TableManager.LoadWeaponBuffTemplateTable(TableLoader.GetTableMemoryStream("WeaponBuffTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadWeaponBuffTemplateTable fail"); bRetSuccess = false; }
        if (EntityLibrary.TableManager.LoadMaterialTemplateTable(TableLoader.GetTableMemoryStream("MaterialTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadMaterialTemplateTable fail"); bRetSuccess = false; }
        if (EntityLibrary.TableManager.LoadMaterialUpgradeBuffTable(TableLoader.GetTableMemoryStream("MaterialUpgradeBuff")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadMaterialUpgradeBuffTable fail"); bRetSuccess = false; }
        if (EntityLibrary.TableManager.LoadMaterialUpgradeConfTable(TableLoader.GetTableMemoryStream("MaterialUpgradeConf")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadMaterialUpgradeConfTable fail"); bRetSuccess = false; }
        // BuildingTemplate, HammerTemplate, IronTemplate and WeaponRackTemplate, loaded here and
        // on the next lines, are the tables CheckSubMissionTable searches for the facility,
        // hammer, iron and weapon rack condition types.
        if (EntityLibrary.TableManager.LoadBuildingTemplateTable(TableLoader.GetTableMemoryStream("BuildingTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadBuildingTemplateTable fail"); bRetSuccess = false; }
        if (EntityLibrary.TableManager.LoadHammerTemplateTable(TableLoader.GetTableMemoryStream("HammerTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadHammerTemplateTable fail"); bRetSuccess = false; }
        if (EntityLibrary.TableManager.LoadIronTemplateTable(TableLoader.GetTableMemoryStream("IronTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadIronTemplateTable fail"); bRetSuccess = false; }
        if (EntityLibrary.TableManager.LoadWeaponRackTemplateTable(TableLoader.GetTableMemoryStream("WeaponRackTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadWeaponRackTemplateTable fail"); bRetSuccess = false; }
        // ItemTemplate is the table both checks use to resolve reward items and required
        // materials, so a failure here will also make those checks report missing items if they
        // run.
        if (EntityLibrary.TableManager.LoadItemTemplateTable(TableLoader.GetTableMemoryStream("ItemTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadItemTemplateTable fail"); bRetSuccess = false; }
        // NPC
        if (EntityLibrary.TableManager.LoadNPCTemplateTable(TableLoader.GetTableMemoryStream("NPCTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadNPCTemplateTable fail"); bRetSuccess = false; }
        // NPCTemplate, loaded on the line above, is what CheckSubMissionTable resolves for
        // EMCT_NpcForge conditions.
        if (EntityLibrary.TableManager.LoadNPCTalkTemplateTable(TableLoader.GetTableMemoryStream("NPCTalkTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadNPCTalkTemplateTable fail"); bRetSuccess = false; }
        // Morale
        if (EntityLibrary.TableManager.LoadNPCMoraleConfigTemplateTable(TableLoader.GetTableMemoryStream("NPCMoraleConfigTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadNPCMoraleConfigTemplateTable fail"); bRetSuccess = false; }
        // Card
        if (EntityLibrary.TableManager.LoadCardDrawTemplateTable(TableLoader.GetTableMemoryStream("CardDrawTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadCardDrawTemplateTable fail"); bRetSuccess = false; }
        // Node
        if (EntityLibrary.TableManager.LoadNodeRewardTemplateTable(TableLoader.GetTableMemoryStream("NodeRewardTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadNodeRewardTemplateTable fail"); bRetSuccess = false; }
        // Node Time
        if (EntityLibrary.TableManager.LoadNodeTimeTemplateTable(TableLoader.GetTableMemoryStream("NodeTimeTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadNodeTimeTemplateTable fail"); bRetSuccess = false; }
        // Forge Score
        if (EntityLibrary.TableManager.LoadForgeScoreTemplateTable(TableLoader.GetTableMemoryStream("ForgeScoreTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "ForgeScoreTemplate fail"); bRetSuccess = false; }
        // AdvBookNumAdd
        if (EntityLibrary.TableManager.LoadAdvBookNumAddTemplateTable(TableLoader.GetTableMemoryStream("AdvBookNumAddTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "AdvBookNumAddTemplate fail"); bRetSuccess = false; }

        // Card
        if (EntityLibrary.TableManager.LoadCardNPCTemplateTable(TableLoader.GetTableMemoryStream("CardNPCTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadCardNPCTemplateTable fail"); bRetSuccess = false; }
        // The card block continues on the following lines; each has its own stream and loader pair
        // and no shared state with its neighbours in this method.
        if (EntityLibrary.TableManager.LoadCardLVExpTemplateTable(TableLoader.GetTableMemoryStream("CardLVExpTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadCardLVExpTemplateTable fail"); bRetSuccess = false; }
        if (EntityLibrary.TableManager.LoadLVTypeTemplateTable(TableLoader.GetTableMemoryStream("LVTypeTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadLVTypeTemplateTable fail"); bRetSuccess = false; }
        if (EntityLibrary.TableManager.LoadLVTypeStarValTemplateTable(TableLoader.GetTableMemoryStream("LVTypeStarValTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadLVTypeStarValTemplateTable fail"); bRetSuccess = false; }
        if (EntityLibrary.TableManager.LoadCardBreakthroughTemplateTable(TableLoader.GetTableMemoryStream("CardBreakthroughTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadCardBreakthroughTemplateTable fail"); bRetSuccess = false; }
        // Shop
        if (EntityLibrary.TableManager.LoadShopTemplateTable(TableLoader.GetTableMemoryStream("ShopTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadShopTemplateTable fail"); bRetSuccess = false; }
        // Shop streams are loaded back to back; either failing is logged separately under its own
        // loader name.
        if (EntityLibrary.TableManager.LoadPacketShopTemplateTable(TableLoader.GetTableMemoryStream("PacketShopTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadPacketShopTemplateTable fail"); bRetSuccess = false; }
        // FriendNumAdd
        if (EntityLibrary.TableManager.LoadFriendNumAddTemplateTable(TableLoader.GetTableMemoryStream("FriendNumAddTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadFriendNumAddTemplateTable fail"); bRetSuccess = false; }
        // CardNumAdd
        if (EntityLibrary.TableManager.LoadCardNumAddTemplateTable(TableLoader.GetTableMemoryStream("CardNumAddTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadCardNumAddTemplateTable fail"); bRetSuccess = false; }
        // Expansion
        if (EntityLibrary.TableManager.LoadExpansionItemTable(TableLoader.GetTableMemoryStream("ExpansionItem")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadExpansionItemTable fail"); bRetSuccess = false; }
        // Loader and stream names are used exactly as they appear here; the log text repeats the
        // loader name so a failure can be matched to this line.
        if (EntityLibrary.TableManager.LoadGame_play_skuitemTable(TableLoader.GetTableMemoryStream("Game_play_skuitem")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadGame_play_skuitemTable fail"); bRetSuccess = false; }
        // Skill
        if (EntityLibrary.TableManager.LoadCardSkillTemplateTable(TableLoader.GetTableMemoryStream("CardSkillTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadCardSkillTemplateTable fail"); bRetSuccess = false; }
        // Skill tables load independently of the card skill template above them; any of the four
        // can fail without stopping the others.
        if (EntityLibrary.TableManager.LoadCardSkillExpTemplateTable(TableLoader.GetTableMemoryStream("CardSkillExpTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadCardSkillExpTemplateTable fail"); bRetSuccess = false; }
        if (EntityLibrary.TableManager.LoadSkillCondSingleTemplateTable(TableLoader.GetTableMemoryStream("SkillCondSingleTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadSkillCondSingleTemplateTable fail"); bRetSuccess = false; }
        if (EntityLibrary.TableManager.LoadSkillCondTeamTemplateTable(TableLoader.GetTableMemoryStream("SkillCondTeamTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadSkillCondTeamTemplateTable fail"); bRetSuccess = false; }
        // Race -----------------------------------------------------
        // CardRace
        if (EntityLibrary.TableManager.LoadCardRaceGroupTemplateTable(TableLoader.GetTableMemoryStream("CardRaceGroupTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadCardRaceGroupTemplateTable fail"); bRetSuccess = false; }
        // Each race family below has its own group and reward streams; a missing one logs its own
        // loader name and the load continues.
        if (EntityLibrary.TableManager.LoadCardRaceRewardTemplateTable(TableLoader.GetTableMemoryStream("CardRaceRewardTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadCardRaceRewardTemplateTable fail"); bRetSuccess = false; }
        if (EntityLibrary.TableManager.LoadCardRaceAddTimesTemplateTable(TableLoader.GetTableMemoryStream("CardRaceAddTimesTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadCardRaceAddTimesTemplateTable fail"); bRetSuccess = false; }
        if (EntityLibrary.TableManager.LoadCardRaceWinBonusTemplateTable(TableLoader.GetTableMemoryStream("CardRaceWinBonusTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadCardRaceWinBonusTemplateTable fail"); bRetSuccess = false; }
        // IncomeRace
        if (EntityLibrary.TableManager.LoadIncomeRaceGroupTemplateTable(TableLoader.GetTableMemoryStream("IncomeRaceGroupTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadIncomeRaceGroupTemplateTable fail"); bRetSuccess = false; }
        if (EntityLibrary.TableManager.LoadIncomeRaceRewardTemplateTable(TableLoader.GetTableMemoryStream("IncomeRaceRewardTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadIncomeRaceRewardTemplateTable fail"); bRetSuccess = false; }
        // AssetRace
        if (EntityLibrary.TableManager.LoadAssetRaceGroupTemplateTable(TableLoader.GetTableMemoryStream("AssetRaceGroupTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadAssetRaceGroupTemplateTable fail"); bRetSuccess = false; }
        if (EntityLibrary.TableManager.LoadAssetRaceRewardTemplateTable(TableLoader.GetTableMemoryStream("AssetRaceRewardTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadAssetRaceRewardTemplateTable fail"); bRetSuccess = false; }
        // ForgeRace
        if (EntityLibrary.TableManager.LoadForgeRaceGroupTemplateTable(TableLoader.GetTableMemoryStream("ForgeRaceGroupTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadForgeRaceGroupTemplateTable fail"); bRetSuccess = false; }
        // The forge race block has four streams, each checked on its own.
        if (EntityLibrary.TableManager.LoadForgeRaceScheduleTemplateTable(TableLoader.GetTableMemoryStream("ForgeRaceScheduleTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadForgeRaceScheduleTemplateTable fail"); bRetSuccess = false; }
        if (EntityLibrary.TableManager.LoadForgeRaceRewardTemplateTable(TableLoader.GetTableMemoryStream("ForgeRaceRewardTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadForgeRaceRewardTemplateTable fail"); bRetSuccess = false; }
        if (EntityLibrary.TableManager.LoadForgeRaceReplayTemplateTable(TableLoader.GetTableMemoryStream("ForgeRaceReplayTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadForgeRaceReplayTemplateTable fail"); bRetSuccess = false; }
        // RaceLVGroupTemplate is loaded after the race families but is a separate stream with its
        // own loader.
        if (EntityLibrary.TableManager.LoadRaceLVGroupTemplateTable(TableLoader.GetTableMemoryStream("RaceLVGroupTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadRaceLVGroupTemplateTable fail"); bRetSuccess = false; }
        // Login ---------------------------------------------------
        if (EntityLibrary.TableManager.LoadLoginRewardInfoTable(TableLoader.GetTableMemoryStream("LoginRewardInfo")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadLoginRewardInfoTable fail"); bRetSuccess = false; }
        // Mail ----------------------------------------------------
        if (EntityLibrary.TableManager.LoadSystemMailTemplateTable(TableLoader.GetTableMemoryStream("SystemMailTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadSystemMailTemplateTable fail"); bRetSuccess = false; }
        // Mission -------------------------------------------------
        if (EntityLibrary.TableManager.LoadMissionPathTemplateTable(TableLoader.GetTableMemoryStream("MissionPathTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadMissionPathTemplateTable fail"); bRetSuccess = false; }
        // MissionPathTemplate on the line above and SubMissionTemplate here are the two tables
        // CheckTable later scans row by row; if either fails to load, the whole method already
        // returns false and CheckTable is never reached.
        if (EntityLibrary.TableManager.LoadSubMissionTemplateTable(TableLoader.GetTableMemoryStream("SubMissionTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadSubMissionTemplateTable fail"); bRetSuccess = false; }
        // Conn ----------------------------------------------------
        if (EntityLibrary.TableManager.LoadAnnouncementTemplateTable(TableLoader.GetTableMemoryStream("AnnouncementTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadAnnouncementTemplateTable fail"); bRetSuccess = false; }
        // Announcement, QA, terms and privacy streams are loaded one per line; their names are
        // used exactly as written.
        if (EntityLibrary.TableManager.LoadQATemplateTable(TableLoader.GetTableMemoryStream("QATemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadQATemplateTable fail"); bRetSuccess = false; }
        if (EntityLibrary.TableManager.LoadTernsOfServicesTemplateTable(TableLoader.GetTableMemoryStream("TernsOfServicesTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadTernsOfServicesTemplateTable fail"); bRetSuccess = false; }
        if (EntityLibrary.TableManager.LoadPrivacyTemplateTable(TableLoader.GetTableMemoryStream("PrivacyTemplate")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadPrivacyTemplateTable fail"); bRetSuccess = false; }
        // Train ---------------------------------------------------
        if (EntityLibrary.TableManager.LoadTrainTable(TableLoader.GetTableMemoryStream("Train")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadTrainTable fail"); bRetSuccess = false; }
        // Invite --------------------------------------------------
        if (EntityLibrary.TableManager.LoadInviteAccumulationTable(TableLoader.GetTableMemoryStream("InviteAccumulation")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadInviteAccumulationTable fail"); bRetSuccess = false; }
        // PoseShare ---------------------------------------------------
        if (EntityLibrary.TableManager.LoadFacebookPostConfigTable(TableLoader.GetTableMemoryStream("FacebookPostConfig")) == false) { UnityEngine.Debug.LogError(strLogText + "LoadFacebookPostConfigTable fail"); bRetSuccess = false; }

        // False if at least one loader returned false; every table has been attempted either way.
        return bRetSuccess;
    }

    // 初始各個工具
    static bool InitOtherData()
    {
        // StringTranslator
        StringTranslator.OnInit();

        // 市場升級幾率
        MaterialManager.Instance.InitPredictEnhanceBuffMap();

        // Returns true after both calls; no result from them is checked, and an exception from
        // either propagates to OnLoadTableAssetbundleSuccess instead of becoming false.
        return true;
    }

    // 檢查table欄位是否有誤
    static bool CheckTable()
    {
        // Runs both table checks and combines their results.
        string strLogText = LOG_SCOPE + "CheckTable:";
        if (m_IsShowLog)
        {
            UnityEngine.Debug.Log(strLogText);
        }

        // Both checks always run, even if the first fails, so one pass logs every bad mission and
        // sub-mission row.
        bool bRetSuccess = true;
        // MissionPath
        if (CheckMissionPathTable() == false) { bRetSuccess = false; }
        // SubMission
        if (CheckSubMissionTable() == false) { bRetSuccess = false; }

        // False when either check found at least one problem.
        return bRetSuccess;
    }

    // 檢查MissionPathTable
    static bool CheckMissionPathTable()
    {
        // Checks each mission path row for dangling references: its next mission, up to four
        // sub-mission IDs and up to three reward items with their counts. A bad row is logged with
        // its own ID and scanning continues, so the result is false if any row had any problem.
        string strLogText = LOG_SCOPE + "CheckMissionPathTable:";
        if (m_IsShowLog)
        {
            UnityEngine.Debug.Log(strLogText);
        }

        bool bRetSuccess = true;
        // Iterates the loaded container directly; the row key is not used, only the template in
        // Value.
        foreach (System.Collections.Generic.KeyValuePair<Peldevio.TableKey, EntityLibrary.MissionPathTemplate> row in EntityLibrary.TableManager.GetMissionPathTemplateTable().m_Container)
        {
            EntityLibrary.MissionPathTemplate pDB_MissionPathTemplate = row.Value;
            // The row's own ID, used only to label error messages.
            uint nID = pDB_MissionPathTemplate.ID;
            // --NextMission
            uint nNextMission = pDB_MissionPathTemplate.NextMission;
            // A NextMission of 0 means the path ends here, so no lookup is made; any other value
            // must exist in the same MissionPath table.
            if (nNextMission > 0)
            {
                // A null result means the referenced row is absent from the loaded table.
                EntityLibrary.MissionPathTemplate pTMPNextMission = EntityLibrary.TableManager.GetMissionPathTemplate(nNextMission);
                if (pTMPNextMission == null)
                {
                    UnityEngine.Debug.LogError(strLogText + "找不到 下一關, id=" + nID + ", NextID=" + nNextMission);
                    bRetSuccess = false;
                }
            }
            // --任務需求編號
            System.Collections.Generic.List<uint> csvSubMissionIDs = new System.Collections.Generic.List<uint>();
            // The four fixed fields are gathered into a list so one loop can check them; the list
            // order gives the index printed in the error.
            csvSubMissionIDs.Add(pDB_MissionPathTemplate.MissionIdx1);
            csvSubMissionIDs.Add(pDB_MissionPathTemplate.MissionIdx2);
            csvSubMissionIDs.Add(pDB_MissionPathTemplate.MissionIdx3);
            csvSubMissionIDs.Add(pDB_MissionPathTemplate.MissionIdx4);
            // Index i is zero-based in messages: a bad MissionIdx1 is reported as idx=0 and a bad
            // MissionIdx4 as idx=3.
            for (int i = 0; i < csvSubMissionIDs.Count; i++)
            {
                uint nSubID = csvSubMissionIDs[i];
                // A zero sub-mission ID is skipped without a lookup, so any of the four slots may
                // be left empty.
                if (nSubID == 0) // 0表示無此物
                {
                    continue;
                }
                // The ID must exist in the loaded SubMission table.
                EntityLibrary.SubMissionTemplate pTMPSubMission = EntityLibrary.TableManager.GetSubMissionTemplate(nSubID);
                if (pTMPSubMission == null)
                {
                    // Example: row 12 with MissionIdx3 = 405 that is not in the SubMission table
                    // logs "id=12, idx=2, SubID=405".
                    UnityEngine.Debug.LogError(strLogText + "找不到 任務需求編號, id=" + nID + ", idx=" + i + ", SubID=" + nSubID);
                    bRetSuccess = false;
                }
            }
            // 回饋道具編號
            System.Collections.Generic.List<uint> csvRewardItems = new System.Collections.Generic.List<uint>();
            // RewardItemN and RewardNumN are added in the same order to two parallel lists, so
            // index i pairs an item with its count.
            csvRewardItems.Add(pDB_MissionPathTemplate.RewardItem1);
            csvRewardItems.Add(pDB_MissionPathTemplate.RewardItem2);
            csvRewardItems.Add(pDB_MissionPathTemplate.RewardItem3);
            // 回饋道具數量
            System.Collections.Generic.List<uint> csvRewardNums = new System.Collections.Generic.List<uint>();
            csvRewardNums.Add(pDB_MissionPathTemplate.RewardNum1);
            csvRewardNums.Add(pDB_MissionPathTemplate.RewardNum2);
            csvRewardNums.Add(pDB_MissionPathTemplate.RewardNum3);
            // Both lists always hold three entries, so reading csvRewardNums[i] with the item
            // list's count stays in range.
            for (int i = 0; i < csvRewardItems.Count; i++)
            {
                uint nItemID = csvRewardItems[i];
                uint nItemNum = csvRewardNums[i];
                // A zero item ID skips the slot entirely, including the count test, so item 0 with
                // count 5 passes.
                if (nItemID == 0) // 0表示無此物
                {
                    continue;
                }
                // The reward item must exist in ItemTemplate.
                EntityLibrary.ItemTemplate pTMPItemTemplate = EntityLibrary.TableManager.GetItemTemplate(nItemID);
                if (pTMPItemTemplate == null)
                {
                    UnityEngine.Debug.LogError(strLogText + "找不到 回饋道具編號, id=" + nID + ", idx=" + i + ", ItemID=" + nItemID);
                    bRetSuccess = false;
                }
                // The count is tested even when the item lookup failed, so one slot can log two
                // errors. Example: RewardItem2 = 500 missing with RewardNum2 = 0 logs both
                // messages with idx=1.
                if (nItemNum == 0)
                {
                    UnityEngine.Debug.LogError(strLogText + "回饋道具數量 = 0, id=" + nID + ", idx=" + i + ", ItemID=" + nItemID);
                    bRetSuccess = false;
                }
            }
        }

        // False if any row produced at least one error above.
        return bRetSuccess;
    }

    // 檢查SubMissionTable
    static bool CheckSubMissionTable()
    {
        // Checks every sub-mission row by its condition type: for types that name another entity,
        // RequireItem must exist in the matching table. Card condition types are accepted without
        // any lookup, and any type not listed in the switch is logged and fails the check.
        string strLogText = LOG_SCOPE + "CheckSubMissionTable:";
        if (m_IsShowLog)
        {
            UnityEngine.Debug.Log(strLogText);
        }

        bool bRetSuccess = true;
        // Iterates the loaded container; only the template value of each pair is read.
        foreach (System.Collections.Generic.KeyValuePair<Peldevio.TableKey, EntityLibrary.SubMissionTemplate> row in EntityLibrary.TableManager.GetSubMissionTemplateTable().m_Container)
        {
            EntityLibrary.SubMissionTemplate pDB_SubMissionTemplate = row.Value;
            // The raw Type field is cast through int to the enum; a value with no matching case
            // below, including one that is not a defined enum member, lands in default and fails
            // the check.
            EMissionConditionType eConType = (EMissionConditionType)(int)pDB_SubMissionTemplate.Type;
            // RequireItem means a different kind of ID for each condition type; the switch decides
            // which table it is looked up in.
            uint nRequireItem = pDB_SubMissionTemplate.RequireItem;

            switch (eConType)
            {
                // Both material condition types resolve RequireItem in the ItemTemplate table.
                case EMissionConditionType.EMCT_Material:   // 材料-素材
                case EMissionConditionType.EMCT_MaterialCost: // 材料-消耗品
                    {
                        EntityLibrary.ItemTemplate pTMPItemTemplate = EntityLibrary.TableManager.GetItemTemplate(nRequireItem);
                        if (pTMPItemTemplate == null)
                        {
                            // Messages in this method print the required ID but not the
                            // sub-mission row's own ID.
                            UnityEngine.Debug.LogError(strLogText + "找不到 道具, id=" + nRequireItem);
                            bRetSuccess = false;
                        }
                    }
                    break;
                // RequireItem must be a BuildingTemplate ID.
                case EMissionConditionType.EMCT_Facility: // 建造建築物
                    {
                        EntityLibrary.BuildingTemplate pTMPBuildingTemplate = EntityLibrary.TableManager.GetBuildingTemplate(nRequireItem);
                        if (pTMPBuildingTemplate == null)
                        {
                            UnityEngine.Debug.LogError(strLogText + "找不到 建築物, id=" + nRequireItem);
                            bRetSuccess = false;
                        }
                    }
                    break;
                // RequireItem must be an IronTemplate ID.
                case EMissionConditionType.EMCT_Iron: // 養出的鐵鉆
                    {
                        EntityLibrary.IronTemplate pTMPIronTemplate = EntityLibrary.TableManager.GetIronTemplate(nRequireItem);
                        if (pTMPIronTemplate == null)
                        {
                            UnityEngine.Debug.LogError(strLogText + "找不到 鐵鉆, id=" + nRequireItem);
                            bRetSuccess = false;
                        }
                    }
                    break;
                // RequireItem must be a HammerTemplate ID.
                case EMissionConditionType.EMCT_Hammer: // 養出的鎚子
                    {
                        EntityLibrary.HammerTemplate pTMPHammerTemplate = EntityLibrary.TableManager.GetHammerTemplate(nRequireItem);
                        if (pTMPHammerTemplate == null)
                        {
                            UnityEngine.Debug.LogError(strLogText + "找不到 槌子, id=" + nRequireItem);
                            bRetSuccess = false;
                        }
                    }
                    break;
                // RequireItem must be a WeaponRackTemplate ID.
                case EMissionConditionType.EMCT_WeaponRock: // 武器架
                    {
                        EntityLibrary.WeaponRackTemplate pTMPWeaponRackTemplate = EntityLibrary.TableManager.GetWeaponRackTemplate(nRequireItem);
                        if (pTMPWeaponRackTemplate == null)
                        {
                            UnityEngine.Debug.LogError(strLogText + "找不到 武器架, id=" + nRequireItem);
                            bRetSuccess = false;
                        }
                    }
                    break;
                // RequireItem is resolved in NPCTemplate for this condition type.
                case EMissionConditionType.EMCT_NpcForge: // 武器架-所有npc
                    {
                        EntityLibrary.NPCTemplate pTMPNPCTemplate = EntityLibrary.TableManager.GetNPCTemplate(nRequireItem);
                        if (pTMPNPCTemplate == null)
                        {
                            UnityEngine.Debug.LogError(strLogText + "找不到 NPC, id=" + nRequireItem);
                            bRetSuccess = false;
                        }
                    }
                    break;
                case EMissionConditionType.EMCT_Weapon: // 武器
                    {
                        // Starts from RequireItem and scales it up if it is small.
                        uint nWeaponID = nRequireItem;
                        // Values below 1000000 are multiplied by 1000 before the lookup and larger
                        // ones are used as is. Example: 1234 becomes 1234000, while 2000001 stays
                        // 2000001; 0 becomes 0 and is still looked up.
                        if (nRequireItem < 1000000) nWeaponID = nRequireItem * 1000;
                        EntityLibrary.WeaponTemplate pTMPWeaponTemplate = EntityLibrary.TableManager.GetWeaponTemplate(nWeaponID);
                        if (pTMPWeaponTemplate == null)
                        {
                            // Both the raw value and the scaled lookup ID are logged, so a row can
                            // be traced either way.
                            UnityEngine.Debug.LogError(strLogText + "找不到 武器, id=" + nRequireItem + ", WeaponID=" + nWeaponID);
                            bRetSuccess = false;
                        }
                    }
                    break;

                // 卡片
                case EMissionConditionType.EMCT_CardTrain:   // 卡片-修練
                    // Card condition types do no lookup, so any RequireItem value passes for them.
                    break;
                case EMissionConditionType.EMCT_CardEvolution: // 卡片-進化
                    break;
                case EMissionConditionType.EMCT_CardLearnSkill: // 卡片-學技能
                    break;
                case EMissionConditionType.EMCT_CardArena: // 卡片-終端競賽場
                    break;

                // Catches every condition type not named above; adding a new enum member without a
                // case here makes every row of that type fail the check.
                default:
                    UnityEngine.Debug.LogError(strLogText + "undefine, CondType=" + eConType);
                    bRetSuccess = false;
                    break;
            }
        }

        // False if any row had an unresolved reference or an unhandled condition type.
        return bRetSuccess;
    }
    #endregion
}
