/*
 * Keeps one keyed table per row type inside a single shared TableManager object and exposes every
 * table only through static methods. Each row type gets the same set of calls: a lookup of one row
 * by uint key, access to the whole table, and two loaders that fill the table from a MemoryStream
 * or from a string. Each loader passes a freshly built row object of that type to
 * GenericTable.Load and returns Load's bool unchanged. All state lives in the private static
 * Instance, which is created with the class, so every caller reads the same tables and a load made
 * by one caller is seen by all later lookups. Lookups see only what the matching loader has placed
 * in the table, so callers must load a table before they read from it. The Parameter table has no
 * keyed or whole-table accessor; GetParameterData reads its row 1 once and caches it.
 */
using System;
using System.IO;
using Peldevio;

namespace EntityLibrary
{
    /// <summary>
    /// No constructor is declared, so the default public one exists. Every member here is static
    /// and reads through Instance, so tables inside any other TableManager object are never reached
    /// by these methods.
    /// </summary>
    public class TableManager
    {
        /// <summary>
        /// Each table field below is built by its initializer when Instance is constructed, so
        /// every table object exists before any static accessor runs. None of these fields is
        /// assigned anywhere else, so the loaders fill these same objects and do not replace them.
        /// </summary>
        private GenericTable<StaticString> m_StaticStringTable = new GenericTable<StaticString>();
        /// <summary>
        /// This table is kept apart from m_StaticStringTable, so the same key can resolve to
        /// different rows in the two string tables, and each table has its own pair of loaders.
        /// </summary>
        private GenericTable<StaticStringByLoading> m_StaticStringByLoadingTable = new GenericTable<StaticStringByLoading>();
        private GenericTable<Filtering> m_FilteringTable = new GenericTable<Filtering>();
        private GenericTable<CardBraveAtlasTemplate> m_CardBraveAtlasTemplateTable = new GenericTable<CardBraveAtlasTemplate>();
        private GenericTable<NPCTemplate> m_NPCTemplateTable = new GenericTable<NPCTemplate>();
        private GenericTable<NPCTalkTemplate> m_NPCTalkTemplateTable = new GenericTable<NPCTalkTemplate>();
        private GenericTable<NPCMoraleConfigTemplate> m_NPCMoraleConfigTemplateTable = new GenericTable<NPCMoraleConfigTemplate>();
        private GenericTable<LevelTemplate> m_LevelTemplateTable = new GenericTable<LevelTemplate>();
        private GenericTable<WeaponTemplate> m_WeaponTemplateTable = new GenericTable<WeaponTemplate>();
        private GenericTable<WeaponCollectRewardTemplate> m_WeaponCollectRewardTemplateTable = new GenericTable<WeaponCollectRewardTemplate>();
        private GenericTable<WeaponBuffTemplate> m_WeaponBuffTemplateTable = new GenericTable<WeaponBuffTemplate>();
        private GenericTable<NodeRewardTemplate> m_NodeRewardTemplateTable = new GenericTable<NodeRewardTemplate>();
        private GenericTable<NodeTimeTemplate> m_NodeTimeTemplateTable = new GenericTable<NodeTimeTemplate>();
        private GenericTable<ForgeScoreTemplate> m_ForgeScoreTemplateTable = new GenericTable<ForgeScoreTemplate>();
        private GenericTable<MaterialTemplate> m_MaterialTemplateTable = new GenericTable<MaterialTemplate>();
        private GenericTable<MaterialUpgradeConf> m_MaterialUpgradeConfTable = new GenericTable<MaterialUpgradeConf>();
        private GenericTable<MaterialUpgradeBuff> m_MaterialUpgradeBuffTable = new GenericTable<MaterialUpgradeBuff>();
        private GenericTable<BuildingTemplate> m_BuildingTemplateTable = new GenericTable<BuildingTemplate>();
        private GenericTable<IronTemplate> m_IronTemplateTable = new GenericTable<IronTemplate>();
        private GenericTable<HammerTemplate> m_HammerTemplateTable = new GenericTable<HammerTemplate>();
        private GenericTable<WeaponRackTemplate> m_WeaponRackTemplateTable = new GenericTable<WeaponRackTemplate>();
        private GenericTable<ItemTemplate> m_ItemTemplateTable = new GenericTable<ItemTemplate>();
        private GenericTable<AdvBookNumAddTemplate> m_AdvBookNumAddTemplateTable = new GenericTable<AdvBookNumAddTemplate>();
        private GenericTable<CardNPCTemplate> m_CardNPCTemplateTable = new GenericTable<CardNPCTemplate>();
        private GenericTable<CardLVExpTemplate> m_CardLVExpTemplateTable = new GenericTable<CardLVExpTemplate>();
        private GenericTable<LVTypeTemplate> m_LVTypeTemplateTable = new GenericTable<LVTypeTemplate>();
        private GenericTable<LVTypeStarValTemplate> m_LVTypeStarValTemplateTable = new GenericTable<LVTypeStarValTemplate>();
        private GenericTable<CardBreakthroughTemplate> m_CardBreakthroughTemplateTable = new GenericTable<CardBreakthroughTemplate>();
        /// <summary>
        /// Game_play_skuitem and the two other Game_play_ types keep their names as given. Their
        /// accessors follow the same Get, GetTable and Load pattern as every other row type.
        /// </summary>
        private GenericTable<Game_play_skuitem> m_Game_play_skuitemTable = new GenericTable<Game_play_skuitem>();
        private GenericTable<ShopTemplate> m_ShopTemplateTable = new GenericTable<ShopTemplate>();
        private GenericTable<PacketShopTemplate> m_PacketShopTemplateTable = new GenericTable<PacketShopTemplate>();
        private GenericTable<ExpansionItem> m_ExpansionItemTable = new GenericTable<ExpansionItem>();
        private GenericTable<FriendNumAddTemplate> m_FriendNumAddTemplateTable = new GenericTable<FriendNumAddTemplate>();
        private GenericTable<CardNumAddTemplate> m_CardNumAddTemplateTable = new GenericTable<CardNumAddTemplate>();
        private GenericTable<CardSkillTemplate> m_CardSkillTemplateTable = new GenericTable<CardSkillTemplate>();
        private GenericTable<CardSkillExpTemplate> m_CardSkillExpTemplateTable = new GenericTable<CardSkillExpTemplate>();
        private GenericTable<SkillCondSingleTemplate> m_SkillCondSingleTemplateTable = new GenericTable<SkillCondSingleTemplate>();
        private GenericTable<SkillCondTeamTemplate> m_SkillCondTeamTemplateTable = new GenericTable<SkillCondTeamTemplate>();
        private GenericTable<CardRaceGroupTemplate> m_CardRaceGroupTemplateTable = new GenericTable<CardRaceGroupTemplate>();
        private GenericTable<CardRaceRewardTemplate> m_CardRaceRewardTemplateTable = new GenericTable<CardRaceRewardTemplate>();
        private GenericTable<CardRaceAddTimesTemplate> m_CardRaceAddTimesTemplateTable = new GenericTable<CardRaceAddTimesTemplate>();
        private GenericTable<CardRaceWinBonusTemplate> m_CardRaceWinBonusTemplateTable = new GenericTable<CardRaceWinBonusTemplate>();
        private GenericTable<IncomeRaceGroupTemplate> m_IncomeRaceGroupTemplateTable = new GenericTable<IncomeRaceGroupTemplate>();
        private GenericTable<IncomeRaceRewardTemplate> m_IncomeRaceRewardTemplateTable = new GenericTable<IncomeRaceRewardTemplate>();
        private GenericTable<AssetRaceGroupTemplate> m_AssetRaceGroupTemplateTable = new GenericTable<AssetRaceGroupTemplate>();
        private GenericTable<AssetRaceRewardTemplate> m_AssetRaceRewardTemplateTable = new GenericTable<AssetRaceRewardTemplate>();
        private GenericTable<ForgeRaceGroupTemplate> m_ForgeRaceGroupTemplateTable = new GenericTable<ForgeRaceGroupTemplate>();
        private GenericTable<ForgeRaceScheduleTemplate> m_ForgeRaceScheduleTemplateTable = new GenericTable<ForgeRaceScheduleTemplate>();
        private GenericTable<ForgeRaceRewardTemplate> m_ForgeRaceRewardTemplateTable = new GenericTable<ForgeRaceRewardTemplate>();
        private GenericTable<ForgeRaceReplayTemplate> m_ForgeRaceReplayTemplateTable = new GenericTable<ForgeRaceReplayTemplate>();
        private GenericTable<RaceLVGroupTemplate> m_RaceLVGroupTemplateTable = new GenericTable<RaceLVGroupTemplate>();
        private GenericTable<CardDrawTemplate> m_CardDrawTemplateTable = new GenericTable<CardDrawTemplate>();
        private GenericTable<Game_play_card_star_weight> m_Game_play_card_star_weightTable = new GenericTable<Game_play_card_star_weight>();
        private GenericTable<Game_play_appear_weight> m_Game_play_appear_weightTable = new GenericTable<Game_play_appear_weight>();
        private GenericTable<SystemMailTemplate> m_SystemMailTemplateTable = new GenericTable<SystemMailTemplate>();
        private GenericTable<MissionPathTemplate> m_MissionPathTemplateTable = new GenericTable<MissionPathTemplate>();
        private GenericTable<SubMissionTemplate> m_SubMissionTemplateTable = new GenericTable<SubMissionTemplate>();
        private GenericTable<AnnouncementTemplate> m_AnnouncementTemplateTable = new GenericTable<AnnouncementTemplate>();
        private GenericTable<QATemplate> m_QATemplateTable = new GenericTable<QATemplate>();
        /// <summary>
        /// The type and its accessor names use the spelling TernsOfServices. Callers must match
        /// that exact spelling to reach this table.
        /// </summary>
        private GenericTable<TernsOfServicesTemplate> m_TernsOfServicesTemplateTable = new GenericTable<TernsOfServicesTemplate>();
        private GenericTable<PrivacyTemplate> m_PrivacyTemplateTable = new GenericTable<PrivacyTemplate>();
        private GenericTable<Train> m_TrainTable = new GenericTable<Train>();
        private GenericTable<InviteAccumulation> m_InviteAccumulationTable = new GenericTable<InviteAccumulation>();
        private GenericTable<FacebookPostConfig> m_FacebookPostConfigTable = new GenericTable<FacebookPostConfig>();
        private GenericTable<LoginRewardInfo> m_LoginRewardInfoTable = new GenericTable<LoginRewardInfo>();
        /// <summary>
        /// No public keyed lookup or whole-table accessor exists for this table. GetParameterData
        /// is its only reader, and that method only ever asks for key 1.
        /// </summary>
        private GenericTable<Parameter> m_ParameterTable = new GenericTable<Parameter>();
        /// <summary>
        /// This is the single object behind every static method. The table fields are instance
        /// fields, so they are initialized while this object is constructed. Static initializers
        /// run in textual order, so Instance is set before the initializer of s_Parameter further
        /// down.
        /// </summary>
        static private TableManager Instance = new TableManager();
        
        #region Object
        /// <summary>
        /// Returns the row stored under Key in the shared StaticString table. For example,
        /// GetStaticString(12) becomes m_StaticStringTable.GetData(12). For a key that was never
        /// loaded, the caller gets whatever GetData yields for a miss, because this method adds no
        /// check or fallback.
        /// </summary>
        public static StaticString GetStaticString(uint Key)
        {
            return TableManager.Instance.m_StaticStringTable.GetData(Key);
        }
        
        /// <summary>
        /// Exposes the whole StaticString table to callers that need more than one keyed row. It is
        /// the same field that the keyed lookup and both loaders use, so what callers see reflects
        /// every load done so far.
        /// </summary>
        public static GenericTable<StaticString> GetStaticStringTable()
        {
            return TableManager.Instance.m_StaticStringTable;
        }
        
        /// <summary>
        /// Fills the StaticString table from the stream's contents. The stream is passed on
        /// unchecked, and the bool from GenericTable.Load is returned as is, so callers must test
        /// it to know whether the load succeeded.
        /// </summary>
        public static bool LoadStaticStringTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_StaticStringTable.Load(InStream, new StaticString());
        }
        
        /// <summary>
        /// This is the text counterpart of the stream loader. It uses the same table, passes the
        /// same kind of fresh StaticString as the second argument, and returns Load's bool
        /// unaltered. Which overload to call depends only on the form in which the caller holds the
        /// data.
        /// </summary>
        public static bool LoadStaticStringTable(string Text)
        {
            return TableManager.Instance.m_StaticStringTable.Load(Text, new StaticString());
        }
        
        /// <summary>
        /// Looks up the key in m_StaticStringByLoadingTable only. A key loaded into the
        /// StaticString table is not found here, because the two tables are filled by different
        /// loaders.
        /// </summary>
        public static StaticStringByLoading GetStaticStringByLoading(uint Key)
        {
            return TableManager.Instance.m_StaticStringByLoadingTable.GetData(Key);
        }
        
        /// <summary>
        /// Hands back the StaticStringByLoading table itself, the same object its two loaders fill.
        /// </summary>
        public static GenericTable<StaticStringByLoading> GetStaticStringByLoadingTable()
        {
            return TableManager.Instance.m_StaticStringByLoadingTable;
        }
        
        /// <summary>
        /// A new StaticStringByLoading is built on every call and handed to Load along with the
        /// stream. Nothing is kept between calls.
        /// </summary>
        public static bool LoadStaticStringByLoadingTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_StaticStringByLoadingTable.Load(InStream, new StaticStringByLoading());
        }
        
        /// <summary>
        /// This overload targets the same table as the stream overload. Calling both fills one
        /// table twice, and how a second Load treats rows already present is decided inside
        /// GenericTable, not here.
        /// </summary>
        public static bool LoadStaticStringByLoadingTable(string Text)
        {
            return TableManager.Instance.m_StaticStringByLoadingTable.Load(Text, new StaticStringByLoading());
        }
        
        /// <summary>
        /// The key is a uint, so it cannot be negative; any value from 0 to 4294967295 is forwarded
        /// to GetData without a range check.
        /// </summary>
        public static Filtering GetFiltering(uint Key)
        {
            return TableManager.Instance.m_FilteringTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the whole Filtering table for callers that go through its rows instead of asking
        /// for one key.
        /// </summary>
        public static GenericTable<Filtering> GetFilteringTable()
        {
            return TableManager.Instance.m_FilteringTable;
        }
        
        /// <summary>
        /// No exception handling surrounds the Load call, so anything thrown while GenericTable
        /// reads the stream reaches the caller. A false return is the only failure signal this
        /// method itself produces.
        /// </summary>
        public static bool LoadFilteringTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_FilteringTable.Load(InStream, new Filtering());
        }
        
        /// <summary>
        /// The string form of the Filtering loader. A null Text is forwarded to Load unchanged.
        /// </summary>
        public static bool LoadFilteringTable(string Text)
        {
            return TableManager.Instance.m_FilteringTable.Load(Text, new Filtering());
        }
        
        /// <summary>
        /// Reads one CardBraveAtlasTemplate row by key. Like every keyed Get method in this class,
        /// it caches nothing, so each call goes to GetData again.
        /// </summary>
        public static CardBraveAtlasTemplate GetCardBraveAtlasTemplate(uint Key)
        {
            return TableManager.Instance.m_CardBraveAtlasTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Gives the caller the CardBraveAtlasTemplate table held by Instance.
        /// </summary>
        public static GenericTable<CardBraveAtlasTemplate> GetCardBraveAtlasTemplateTable()
        {
            return TableManager.Instance.m_CardBraveAtlasTemplateTable;
        }
        
        /// <summary>
        /// Loads CardBraveAtlasTemplate rows from the stream into the shared table. Later calls to
        /// GetCardBraveAtlasTemplate see the result.
        /// </summary>
        public static bool LoadCardBraveAtlasTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_CardBraveAtlasTemplateTable.Load(InStream, new CardBraveAtlasTemplate());
        }
        
        public static bool LoadCardBraveAtlasTemplateTable(string Text)
        {
            return TableManager.Instance.m_CardBraveAtlasTemplateTable.Load(Text, new CardBraveAtlasTemplate());
        }
        
        /// <summary>
        /// Looks up an NPCTemplate by key in the shared table. NPCTalkTemplate and
        /// NPCMoraleConfigTemplate rows live in separate tables and are not reached through this
        /// method.
        /// </summary>
        public static NPCTemplate GetNPCTemplate(uint Key)
        {
            return TableManager.Instance.m_NPCTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the NPCTemplate table object kept by Instance.
        /// </summary>
        public static GenericTable<NPCTemplate> GetNPCTemplateTable()
        {
            return TableManager.Instance.m_NPCTemplateTable;
        }
        
        /// <summary>
        /// The stream loader for NPCTemplate. The bool it returns is the only success signal this
        /// class passes on.
        /// </summary>
        public static bool LoadNPCTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_NPCTemplateTable.Load(InStream, new NPCTemplate());
        }
        
        public static bool LoadNPCTemplateTable(string Text)
        {
            return TableManager.Instance.m_NPCTemplateTable.Load(Text, new NPCTemplate());
        }
        
        /// <summary>
        /// Forwards the key lookup unchanged to GetData on m_NPCTalkTemplateTable.
        /// </summary>
        public static NPCTalkTemplate GetNPCTalkTemplate(uint Key)
        {
            return TableManager.Instance.m_NPCTalkTemplateTable.GetData(Key);
        }
        
        public static GenericTable<NPCTalkTemplate> GetNPCTalkTemplateTable()
        {
            return TableManager.Instance.m_NPCTalkTemplateTable;
        }
        
        /// <summary>
        /// Fills the NPCTalkTemplate table from the stream, passing a new NPCTalkTemplate alongside
        /// it.
        /// </summary>
        public static bool LoadNPCTalkTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_NPCTalkTemplateTable.Load(InStream, new NPCTalkTemplate());
        }
        
        /// <summary>
        /// The text variant for NPCTalkTemplate, with the same target table and the same result.
        /// </summary>
        public static bool LoadNPCTalkTemplateTable(string Text)
        {
            return TableManager.Instance.m_NPCTalkTemplateTable.Load(Text, new NPCTalkTemplate());
        }
        
        /// <summary>
        /// Returns the NPCMoraleConfigTemplate row stored under Key, or whatever GetData produces
        /// when no such row exists.
        /// </summary>
        public static NPCMoraleConfigTemplate GetNPCMoraleConfigTemplate(uint Key)
        {
            return TableManager.Instance.m_NPCMoraleConfigTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the whole NPCMoraleConfigTemplate table, which every caller shares through
        /// Instance.
        /// </summary>
        public static GenericTable<NPCMoraleConfigTemplate> GetNPCMoraleConfigTemplateTable()
        {
            return TableManager.Instance.m_NPCMoraleConfigTemplateTable;
        }
        
        /// <summary>
        /// Loads NPCMoraleConfigTemplate rows. A lookup made before this call returns sees only
        /// what the table held beforehand.
        /// </summary>
        public static bool LoadNPCMoraleConfigTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_NPCMoraleConfigTemplateTable.Load(InStream, new NPCMoraleConfigTemplate());
        }
        
        public static bool LoadNPCMoraleConfigTemplateTable(string Text)
        {
            return TableManager.Instance.m_NPCMoraleConfigTemplateTable.Load(Text, new NPCMoraleConfigTemplate());
        }
        
        /// <summary>
        /// Looks up a LevelTemplate by uint key. For example, key 3 becomes
        /// m_LevelTemplateTable.GetData(3).
        /// </summary>
        public static LevelTemplate GetLevelTemplate(uint Key)
        {
            return TableManager.Instance.m_LevelTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the whole LevelTemplate table for callers that need more than one keyed row.
        /// </summary>
        public static GenericTable<LevelTemplate> GetLevelTemplateTable()
        {
            return TableManager.Instance.m_LevelTemplateTable;
        }
        
        /// <summary>
        /// Both LevelTemplate loaders write into the same field. This one reads from a MemoryStream
        /// and passes a fresh LevelTemplate with it.
        /// </summary>
        public static bool LoadLevelTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_LevelTemplateTable.Load(InStream, new LevelTemplate());
        }
        
        /// <summary>
        /// The string-based LevelTemplate loader. Its bool comes straight from GenericTable.Load.
        /// </summary>
        public static bool LoadLevelTemplateTable(string Text)
        {
            return TableManager.Instance.m_LevelTemplateTable.Load(Text, new LevelTemplate());
        }
        
        /// <summary>
        /// Looks up a WeaponTemplate by key. WeaponCollectRewardTemplate, WeaponBuffTemplate and
        /// WeaponRackTemplate rows sit in their own tables and need their own Get calls.
        /// </summary>
        public static WeaponTemplate GetWeaponTemplate(uint Key)
        {
            return TableManager.Instance.m_WeaponTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the WeaponTemplate table held by the shared instance.
        /// </summary>
        public static GenericTable<WeaponTemplate> GetWeaponTemplateTable()
        {
            return TableManager.Instance.m_WeaponTemplateTable;
        }
        
        /// <summary>
        /// Loads WeaponTemplate rows from the stream. Until this returns true, GetWeaponTemplate
        /// has no loaded rows to find.
        /// </summary>
        public static bool LoadWeaponTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_WeaponTemplateTable.Load(InStream, new WeaponTemplate());
        }
        
        /// <summary>
        /// The text overload of the WeaponTemplate loader.
        /// </summary>
        public static bool LoadWeaponTemplateTable(string Text)
        {
            return TableManager.Instance.m_WeaponTemplateTable.Load(Text, new WeaponTemplate());
        }
        
        /// <summary>
        /// Returns the WeaponCollectRewardTemplate row under Key, taken directly from GetData.
        /// </summary>
        public static WeaponCollectRewardTemplate GetWeaponCollectRewardTemplate(uint Key)
        {
            return TableManager.Instance.m_WeaponCollectRewardTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the whole WeaponCollectRewardTemplate table.
        /// </summary>
        public static GenericTable<WeaponCollectRewardTemplate> GetWeaponCollectRewardTemplateTable()
        {
            return TableManager.Instance.m_WeaponCollectRewardTemplateTable;
        }
        
        /// <summary>
        /// Fills m_WeaponCollectRewardTemplateTable from the stream and returns Load's result.
        /// </summary>
        public static bool LoadWeaponCollectRewardTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_WeaponCollectRewardTemplateTable.Load(InStream, new WeaponCollectRewardTemplate());
        }
        
        public static bool LoadWeaponCollectRewardTemplateTable(string Text)
        {
            return TableManager.Instance.m_WeaponCollectRewardTemplateTable.Load(Text, new WeaponCollectRewardTemplate());
        }
        
        /// <summary>
        /// Looks up a WeaponBuffTemplate by key, with no null check on the result.
        /// </summary>
        public static WeaponBuffTemplate GetWeaponBuffTemplate(uint Key)
        {
            return TableManager.Instance.m_WeaponBuffTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the WeaponBuffTemplate table object.
        /// </summary>
        public static GenericTable<WeaponBuffTemplate> GetWeaponBuffTemplateTable()
        {
            return TableManager.Instance.m_WeaponBuffTemplateTable;
        }
        
        /// <summary>
        /// Stream loader for WeaponBuffTemplate. A new row object is created for each call.
        /// </summary>
        public static bool LoadWeaponBuffTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_WeaponBuffTemplateTable.Load(InStream, new WeaponBuffTemplate());
        }
        
        /// <summary>
        /// Text loader for WeaponBuffTemplate. It targets the same table as the stream form.
        /// </summary>
        public static bool LoadWeaponBuffTemplateTable(string Text)
        {
            return TableManager.Instance.m_WeaponBuffTemplateTable.Load(Text, new WeaponBuffTemplate());
        }
        
        /// <summary>
        /// Looks up a NodeRewardTemplate by key. NodeTimeTemplate rows are held separately, so the
        /// two are fetched with different methods even when they share a key value.
        /// </summary>
        public static NodeRewardTemplate GetNodeRewardTemplate(uint Key)
        {
            return TableManager.Instance.m_NodeRewardTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the NodeRewardTemplate table.
        /// </summary>
        public static GenericTable<NodeRewardTemplate> GetNodeRewardTemplateTable()
        {
            return TableManager.Instance.m_NodeRewardTemplateTable;
        }
        
        /// <summary>
        /// Loads NodeRewardTemplate rows from the stream. The stream argument is not checked here.
        /// </summary>
        public static bool LoadNodeRewardTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_NodeRewardTemplateTable.Load(InStream, new NodeRewardTemplate());
        }
        
        public static bool LoadNodeRewardTemplateTable(string Text)
        {
            return TableManager.Instance.m_NodeRewardTemplateTable.Load(Text, new NodeRewardTemplate());
        }
        
        /// <summary>
        /// Returns the NodeTimeTemplate row under Key, as GetData reports it.
        /// </summary>
        public static NodeTimeTemplate GetNodeTimeTemplate(uint Key)
        {
            return TableManager.Instance.m_NodeTimeTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the whole NodeTimeTemplate table held by Instance.
        /// </summary>
        public static GenericTable<NodeTimeTemplate> GetNodeTimeTemplateTable()
        {
            return TableManager.Instance.m_NodeTimeTemplateTable;
        }
        
        /// <summary>
        /// Fills the NodeTimeTemplate table from a stream.
        /// </summary>
        public static bool LoadNodeTimeTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_NodeTimeTemplateTable.Load(InStream, new NodeTimeTemplate());
        }
        
        /// <summary>
        /// Fills the same NodeTimeTemplate table from a string instead.
        /// </summary>
        public static bool LoadNodeTimeTemplateTable(string Text)
        {
            return TableManager.Instance.m_NodeTimeTemplateTable.Load(Text, new NodeTimeTemplate());
        }
        
        /// <summary>
        /// Looks up a ForgeScoreTemplate by key. The ForgeRace tables further down are separate and
        /// are not consulted here.
        /// </summary>
        public static ForgeScoreTemplate GetForgeScoreTemplate(uint Key)
        {
            return TableManager.Instance.m_ForgeScoreTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the ForgeScoreTemplate table.
        /// </summary>
        public static GenericTable<ForgeScoreTemplate> GetForgeScoreTemplateTable()
        {
            return TableManager.Instance.m_ForgeScoreTemplateTable;
        }
        
        /// <summary>
        /// Stream loader for ForgeScoreTemplate. It returns false when GenericTable.Load does.
        /// </summary>
        public static bool LoadForgeScoreTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_ForgeScoreTemplateTable.Load(InStream, new ForgeScoreTemplate());
        }
        
        public static bool LoadForgeScoreTemplateTable(string Text)
        {
            return TableManager.Instance.m_ForgeScoreTemplateTable.Load(Text, new ForgeScoreTemplate());
        }
        
        /// <summary>
        /// Looks up a MaterialTemplate by key. The MaterialUpgradeConf and MaterialUpgradeBuff
        /// tables are reached only through their own methods.
        /// </summary>
        public static MaterialTemplate GetMaterialTemplate(uint Key)
        {
            return TableManager.Instance.m_MaterialTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the MaterialTemplate table.
        /// </summary>
        public static GenericTable<MaterialTemplate> GetMaterialTemplateTable()
        {
            return TableManager.Instance.m_MaterialTemplateTable;
        }
        
        /// <summary>
        /// Loads MaterialTemplate rows from the stream into the shared table.
        /// </summary>
        public static bool LoadMaterialTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_MaterialTemplateTable.Load(InStream, new MaterialTemplate());
        }
        
        public static bool LoadMaterialTemplateTable(string Text)
        {
            return TableManager.Instance.m_MaterialTemplateTable.Load(Text, new MaterialTemplate());
        }
        
        /// <summary>
        /// Returns the MaterialUpgradeConf row stored under Key.
        /// </summary>
        public static MaterialUpgradeConf GetMaterialUpgradeConf(uint Key)
        {
            return TableManager.Instance.m_MaterialUpgradeConfTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the MaterialUpgradeConf table object.
        /// </summary>
        public static GenericTable<MaterialUpgradeConf> GetMaterialUpgradeConfTable()
        {
            return TableManager.Instance.m_MaterialUpgradeConfTable;
        }
        
        /// <summary>
        /// Stream loader for MaterialUpgradeConf. A fresh MaterialUpgradeConf is passed with the
        /// stream on each call.
        /// </summary>
        public static bool LoadMaterialUpgradeConfTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_MaterialUpgradeConfTable.Load(InStream, new MaterialUpgradeConf());
        }
        
        /// <summary>
        /// Text loader for MaterialUpgradeConf, with the same table and the same bool.
        /// </summary>
        public static bool LoadMaterialUpgradeConfTable(string Text)
        {
            return TableManager.Instance.m_MaterialUpgradeConfTable.Load(Text, new MaterialUpgradeConf());
        }
        
        /// <summary>
        /// Looks up a MaterialUpgradeBuff by key.
        /// </summary>
        public static MaterialUpgradeBuff GetMaterialUpgradeBuff(uint Key)
        {
            return TableManager.Instance.m_MaterialUpgradeBuffTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the MaterialUpgradeBuff table held by Instance.
        /// </summary>
        public static GenericTable<MaterialUpgradeBuff> GetMaterialUpgradeBuffTable()
        {
            return TableManager.Instance.m_MaterialUpgradeBuffTable;
        }
        
        /// <summary>
        /// Fills the MaterialUpgradeBuff table from the stream. Exceptions from Load are not caught
        /// here.
        /// </summary>
        public static bool LoadMaterialUpgradeBuffTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_MaterialUpgradeBuffTable.Load(InStream, new MaterialUpgradeBuff());
        }
        
        public static bool LoadMaterialUpgradeBuffTable(string Text)
        {
            return TableManager.Instance.m_MaterialUpgradeBuffTable.Load(Text, new MaterialUpgradeBuff());
        }
        
        /// <summary>
        /// Looks up a BuildingTemplate by key, forwarded as is to GetData.
        /// </summary>
        public static BuildingTemplate GetBuildingTemplate(uint Key)
        {
            return TableManager.Instance.m_BuildingTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the BuildingTemplate table.
        /// </summary>
        public static GenericTable<BuildingTemplate> GetBuildingTemplateTable()
        {
            return TableManager.Instance.m_BuildingTemplateTable;
        }
        
        /// <summary>
        /// Loads BuildingTemplate rows from a stream.
        /// </summary>
        public static bool LoadBuildingTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_BuildingTemplateTable.Load(InStream, new BuildingTemplate());
        }
        
        /// <summary>
        /// Loads BuildingTemplate rows from text into the same table as the stream form.
        /// </summary>
        public static bool LoadBuildingTemplateTable(string Text)
        {
            return TableManager.Instance.m_BuildingTemplateTable.Load(Text, new BuildingTemplate());
        }
        
        /// <summary>
        /// Returns the IronTemplate row under Key, with no fallback for a missing key.
        /// </summary>
        public static IronTemplate GetIronTemplate(uint Key)
        {
            return TableManager.Instance.m_IronTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the IronTemplate table.
        /// </summary>
        public static GenericTable<IronTemplate> GetIronTemplateTable()
        {
            return TableManager.Instance.m_IronTemplateTable;
        }
        
        /// <summary>
        /// Stream loader for IronTemplate. It returns the result of Load directly.
        /// </summary>
        public static bool LoadIronTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_IronTemplateTable.Load(InStream, new IronTemplate());
        }
        
        public static bool LoadIronTemplateTable(string Text)
        {
            return TableManager.Instance.m_IronTemplateTable.Load(Text, new IronTemplate());
        }
        
        /// <summary>
        /// Looks up a HammerTemplate by key.
        /// </summary>
        public static HammerTemplate GetHammerTemplate(uint Key)
        {
            return TableManager.Instance.m_HammerTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the HammerTemplate table object shared by all callers.
        /// </summary>
        public static GenericTable<HammerTemplate> GetHammerTemplateTable()
        {
            return TableManager.Instance.m_HammerTemplateTable;
        }
        
        /// <summary>
        /// Fills m_HammerTemplateTable from the stream.
        /// </summary>
        public static bool LoadHammerTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_HammerTemplateTable.Load(InStream, new HammerTemplate());
        }
        
        /// <summary>
        /// Fills m_HammerTemplateTable from a string.
        /// </summary>
        public static bool LoadHammerTemplateTable(string Text)
        {
            return TableManager.Instance.m_HammerTemplateTable.Load(Text, new HammerTemplate());
        }
        
        /// <summary>
        /// Looks up a WeaponRackTemplate by key. The table is independent of m_WeaponTemplateTable.
        /// </summary>
        public static WeaponRackTemplate GetWeaponRackTemplate(uint Key)
        {
            return TableManager.Instance.m_WeaponRackTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the WeaponRackTemplate table.
        /// </summary>
        public static GenericTable<WeaponRackTemplate> GetWeaponRackTemplateTable()
        {
            return TableManager.Instance.m_WeaponRackTemplateTable;
        }
        
        /// <summary>
        /// Stream loader for WeaponRackTemplate, passing a new WeaponRackTemplate to Load.
        /// </summary>
        public static bool LoadWeaponRackTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_WeaponRackTemplateTable.Load(InStream, new WeaponRackTemplate());
        }
        
        public static bool LoadWeaponRackTemplateTable(string Text)
        {
            return TableManager.Instance.m_WeaponRackTemplateTable.Load(Text, new WeaponRackTemplate());
        }
        
        /// <summary>
        /// Looks up an ItemTemplate by key. Because the call goes straight to GetData, the cost and
        /// behavior of each lookup are those of GenericTable.
        /// </summary>
        public static ItemTemplate GetItemTemplate(uint Key)
        {
            return TableManager.Instance.m_ItemTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the ItemTemplate table.
        /// </summary>
        public static GenericTable<ItemTemplate> GetItemTemplateTable()
        {
            return TableManager.Instance.m_ItemTemplateTable;
        }
        
        /// <summary>
        /// Loads ItemTemplate rows from a stream and returns Load's bool for the caller to check.
        /// </summary>
        public static bool LoadItemTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_ItemTemplateTable.Load(InStream, new ItemTemplate());
        }
        
        /// <summary>
        /// Text loader for ItemTemplate.
        /// </summary>
        public static bool LoadItemTemplateTable(string Text)
        {
            return TableManager.Instance.m_ItemTemplateTable.Load(Text, new ItemTemplate());
        }
        
        /// <summary>
        /// Returns the AdvBookNumAddTemplate row under Key.
        /// </summary>
        public static AdvBookNumAddTemplate GetAdvBookNumAddTemplate(uint Key)
        {
            return TableManager.Instance.m_AdvBookNumAddTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the AdvBookNumAddTemplate table.
        /// </summary>
        public static GenericTable<AdvBookNumAddTemplate> GetAdvBookNumAddTemplateTable()
        {
            return TableManager.Instance.m_AdvBookNumAddTemplateTable;
        }
        
        /// <summary>
        /// Fills the AdvBookNumAddTemplate table from a stream.
        /// </summary>
        public static bool LoadAdvBookNumAddTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_AdvBookNumAddTemplateTable.Load(InStream, new AdvBookNumAddTemplate());
        }
        
        public static bool LoadAdvBookNumAddTemplateTable(string Text)
        {
            return TableManager.Instance.m_AdvBookNumAddTemplateTable.Load(Text, new AdvBookNumAddTemplate());
        }
        
        /// <summary>
        /// Looks up a CardNPCTemplate by key. It is unrelated to m_NPCTemplateTable, so
        /// GetNPCTemplate with the same key reads a different table.
        /// </summary>
        public static CardNPCTemplate GetCardNPCTemplate(uint Key)
        {
            return TableManager.Instance.m_CardNPCTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the CardNPCTemplate table.
        /// </summary>
        public static GenericTable<CardNPCTemplate> GetCardNPCTemplateTable()
        {
            return TableManager.Instance.m_CardNPCTemplateTable;
        }
        
        /// <summary>
        /// Stream loader for CardNPCTemplate.
        /// </summary>
        public static bool LoadCardNPCTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_CardNPCTemplateTable.Load(InStream, new CardNPCTemplate());
        }
        
        /// <summary>
        /// Text loader for CardNPCTemplate. It writes into the same field as the stream loader.
        /// </summary>
        public static bool LoadCardNPCTemplateTable(string Text)
        {
            return TableManager.Instance.m_CardNPCTemplateTable.Load(Text, new CardNPCTemplate());
        }
        
        /// <summary>
        /// Looks up a CardLVExpTemplate by key.
        /// </summary>
        public static CardLVExpTemplate GetCardLVExpTemplate(uint Key)
        {
            return TableManager.Instance.m_CardLVExpTemplateTable.GetData(Key);
        }

        /// <summary>
        /// Returns the CardLVExpTemplate table held by Instance.
        /// </summary>
        public static GenericTable<CardLVExpTemplate> GetCardLVExpTemplateTable()
        {
            return TableManager.Instance.m_CardLVExpTemplateTable;
        }

        /// <summary>
        /// Loads CardLVExpTemplate rows from the stream.
        /// </summary>
        public static bool LoadCardLVExpTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_CardLVExpTemplateTable.Load(InStream, new CardLVExpTemplate());
        }

        public static bool LoadCardLVExpTemplateTable(string Text)
        {
            return TableManager.Instance.m_CardLVExpTemplateTable.Load(Text, new CardLVExpTemplate());
        }

        /// <summary>
        /// Returns the LVTypeTemplate row under Key. LVTypeStarValTemplate rows are kept in the
        /// next table and are not reached here.
        /// </summary>
        public static LVTypeTemplate GetLVTypeTemplate(uint Key)
        {
            return TableManager.Instance.m_LVTypeTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the LVTypeTemplate table.
        /// </summary>
        public static GenericTable<LVTypeTemplate> GetLVTypeTemplateTable()
        {
            return TableManager.Instance.m_LVTypeTemplateTable;
        }
        
        /// <summary>
        /// Stream loader for LVTypeTemplate. Its bool is passed through unchanged.
        /// </summary>
        public static bool LoadLVTypeTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_LVTypeTemplateTable.Load(InStream, new LVTypeTemplate());
        }
        
        public static bool LoadLVTypeTemplateTable(string Text)
        {
            return TableManager.Instance.m_LVTypeTemplateTable.Load(Text, new LVTypeTemplate());
        }
        
        /// <summary>
        /// Looks up an LVTypeStarValTemplate by key.
        /// </summary>
        public static LVTypeStarValTemplate GetLVTypeStarValTemplate(uint Key)
        {
            return TableManager.Instance.m_LVTypeStarValTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the LVTypeStarValTemplate table.
        /// </summary>
        public static GenericTable<LVTypeStarValTemplate> GetLVTypeStarValTemplateTable()
        {
            return TableManager.Instance.m_LVTypeStarValTemplateTable;
        }
        
        /// <summary>
        /// Fills the LVTypeStarValTemplate table from a stream.
        /// </summary>
        public static bool LoadLVTypeStarValTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_LVTypeStarValTemplateTable.Load(InStream, new LVTypeStarValTemplate());
        }
        
        /// <summary>
        /// Fills the LVTypeStarValTemplate table from text.
        /// </summary>
        public static bool LoadLVTypeStarValTemplateTable(string Text)
        {
            return TableManager.Instance.m_LVTypeStarValTemplateTable.Load(Text, new LVTypeStarValTemplate());
        }
        
        /// <summary>
        /// Looks up a CardBreakthroughTemplate by key.
        /// </summary>
        public static CardBreakthroughTemplate GetCardBreakthroughTemplate(uint Key)
        {
            return TableManager.Instance.m_CardBreakthroughTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the CardBreakthroughTemplate table.
        /// </summary>
        public static GenericTable<CardBreakthroughTemplate> GetCardBreakthroughTemplateTable()
        {
            return TableManager.Instance.m_CardBreakthroughTemplateTable;
        }
        
        /// <summary>
        /// Stream loader for CardBreakthroughTemplate, creating a new CardBreakthroughTemplate per
        /// call.
        /// </summary>
        public static bool LoadCardBreakthroughTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_CardBreakthroughTemplateTable.Load(InStream, new CardBreakthroughTemplate());
        }
        
        public static bool LoadCardBreakthroughTemplateTable(string Text)
        {
            return TableManager.Instance.m_CardBreakthroughTemplateTable.Load(Text, new CardBreakthroughTemplate());
        }

        /// <summary>
        /// Looks up a Game_play_skuitem by key, returning GetData's result unchanged.
        /// </summary>
        public static Game_play_skuitem GetGame_play_skuitem(uint Key)
        {
            return TableManager.Instance.m_Game_play_skuitemTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the Game_play_skuitem table.
        /// </summary>
        public static GenericTable<Game_play_skuitem> GetGame_play_skuitemTable()
        {
            return TableManager.Instance.m_Game_play_skuitemTable;
        }
        
        /// <summary>
        /// Loads Game_play_skuitem rows from a stream.
        /// </summary>
        public static bool LoadGame_play_skuitemTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_Game_play_skuitemTable.Load(InStream, new Game_play_skuitem());
        }
        
        /// <summary>
        /// Loads Game_play_skuitem rows from a string into the same table.
        /// </summary>
        public static bool LoadGame_play_skuitemTable(string Text)
        {
            return TableManager.Instance.m_Game_play_skuitemTable.Load(Text, new Game_play_skuitem());
        }

        /// <summary>
        /// Looks up a ShopTemplate by key. PacketShopTemplate rows are in a separate table and need
        /// GetPacketShopTemplate.
        /// </summary>
        public static ShopTemplate GetShopTemplate(uint Key)
        {
            return TableManager.Instance.m_ShopTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the ShopTemplate table.
        /// </summary>
        public static GenericTable<ShopTemplate> GetShopTemplateTable()
        {
            return TableManager.Instance.m_ShopTemplateTable;
        }
        
        /// <summary>
        /// Stream loader for ShopTemplate.
        /// </summary>
        public static bool LoadShopTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_ShopTemplateTable.Load(InStream, new ShopTemplate());
        }
        
        public static bool LoadShopTemplateTable(string Text)
        {
            return TableManager.Instance.m_ShopTemplateTable.Load(Text, new ShopTemplate());
        }
        
        /// <summary>
        /// Returns the PacketShopTemplate row under Key.
        /// </summary>
        public static PacketShopTemplate GetPacketShopTemplate(uint Key)
        {
            return TableManager.Instance.m_PacketShopTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the PacketShopTemplate table held by Instance.
        /// </summary>
        public static GenericTable<PacketShopTemplate> GetPacketShopTemplateTable()
        {
            return TableManager.Instance.m_PacketShopTemplateTable;
        }
        
        /// <summary>
        /// Fills the PacketShopTemplate table from the stream and returns Load's bool.
        /// </summary>
        public static bool LoadPacketShopTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_PacketShopTemplateTable.Load(InStream, new PacketShopTemplate());
        }
        
        public static bool LoadPacketShopTemplateTable(string Text)
        {
            return TableManager.Instance.m_PacketShopTemplateTable.Load(Text, new PacketShopTemplate());
        }
        
        /// <summary>
        /// Looks up an ExpansionItem by key.
        /// </summary>
        public static ExpansionItem GetExpansionItem(uint Key)
        {
            return TableManager.Instance.m_ExpansionItemTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the ExpansionItem table.
        /// </summary>
        public static GenericTable<ExpansionItem> GetExpansionItemTable()
        {
            return TableManager.Instance.m_ExpansionItemTable;
        }
        
        /// <summary>
        /// Stream loader for ExpansionItem.
        /// </summary>
        public static bool LoadExpansionItemTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_ExpansionItemTable.Load(InStream, new ExpansionItem());
        }
        
        /// <summary>
        /// Text loader for ExpansionItem. Both loaders share one table.
        /// </summary>
        public static bool LoadExpansionItemTable(string Text)
        {
            return TableManager.Instance.m_ExpansionItemTable.Load(Text, new ExpansionItem());
        }
        
        /// <summary>
        /// Looks up a FriendNumAddTemplate by key.
        /// </summary>
        public static FriendNumAddTemplate GetFriendNumAddTemplate(uint Key)
        {
            return TableManager.Instance.m_FriendNumAddTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the FriendNumAddTemplate table.
        /// </summary>
        public static GenericTable<FriendNumAddTemplate> GetFriendNumAddTemplateTable()
        {
            return TableManager.Instance.m_FriendNumAddTemplateTable;
        }
        
        /// <summary>
        /// Fills the FriendNumAddTemplate table from a stream.
        /// </summary>
        public static bool LoadFriendNumAddTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_FriendNumAddTemplateTable.Load(InStream, new FriendNumAddTemplate());
        }
        
        public static bool LoadFriendNumAddTemplateTable(string Text)
        {
            return TableManager.Instance.m_FriendNumAddTemplateTable.Load(Text, new FriendNumAddTemplate());
        }

        /// <summary>
        /// Looks up a CardNumAddTemplate by key. It is kept apart from FriendNumAddTemplate and
        /// AdvBookNumAddTemplate, each of which has its own table.
        /// </summary>
        public static CardNumAddTemplate GetCardNumAddTemplate(uint Key)
        {
            return TableManager.Instance.m_CardNumAddTemplateTable.GetData(Key);
        }

        /// <summary>
        /// Returns the CardNumAddTemplate table.
        /// </summary>
        public static GenericTable<CardNumAddTemplate> GetCardNumAddTemplateTable()
        {
            return TableManager.Instance.m_CardNumAddTemplateTable;
        }

        /// <summary>
        /// Stream loader for CardNumAddTemplate.
        /// </summary>
        public static bool LoadCardNumAddTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_CardNumAddTemplateTable.Load(InStream, new CardNumAddTemplate());
        }

        public static bool LoadCardNumAddTemplateTable(string Text)
        {
            return TableManager.Instance.m_CardNumAddTemplateTable.Load(Text, new CardNumAddTemplate());
        }

        /// <summary>
        /// Looks up a CardSkillTemplate by key. CardSkillExpTemplate rows are held in the next
        /// table.
        /// </summary>
        public static CardSkillTemplate GetCardSkillTemplate(uint Key)
        {
            return TableManager.Instance.m_CardSkillTemplateTable.GetData(Key);
        }

        /// <summary>
        /// Returns the CardSkillTemplate table.
        /// </summary>
        public static GenericTable<CardSkillTemplate> GetCardSkillTemplateTable()
        {
            return TableManager.Instance.m_CardSkillTemplateTable;
        }

        /// <summary>
        /// Loads CardSkillTemplate rows from a stream.
        /// </summary>
        public static bool LoadCardSkillTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_CardSkillTemplateTable.Load(InStream, new CardSkillTemplate());
        }

        /// <summary>
        /// Loads CardSkillTemplate rows from text.
        /// </summary>
        public static bool LoadCardSkillTemplateTable(string Text)
        {
            return TableManager.Instance.m_CardSkillTemplateTable.Load(Text, new CardSkillTemplate());
        }

        /// <summary>
        /// Returns the CardSkillExpTemplate row under Key.
        /// </summary>
        public static CardSkillExpTemplate GetCardSkillExpTemplate(uint Key)
        {
            return TableManager.Instance.m_CardSkillExpTemplateTable.GetData(Key);
        }

        /// <summary>
        /// Returns the CardSkillExpTemplate table.
        /// </summary>
        public static GenericTable<CardSkillExpTemplate> GetCardSkillExpTemplateTable()
        {
            return TableManager.Instance.m_CardSkillExpTemplateTable;
        }

        /// <summary>
        /// Stream loader for CardSkillExpTemplate. It returns Load's bool without change.
        /// </summary>
        public static bool LoadCardSkillExpTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_CardSkillExpTemplateTable.Load(InStream, new CardSkillExpTemplate());
        }

        public static bool LoadCardSkillExpTemplateTable(string Text)
        {
            return TableManager.Instance.m_CardSkillExpTemplateTable.Load(Text, new CardSkillExpTemplate());
        }

        /// <summary>
        /// Looks up a SkillCondSingleTemplate by key. SkillCondTeamTemplate rows are held
        /// separately.
        /// </summary>
        public static SkillCondSingleTemplate GetSkillCondSingleTemplate(uint Key)
        {
            return TableManager.Instance.m_SkillCondSingleTemplateTable.GetData(Key);
        }

        /// <summary>
        /// Returns the SkillCondSingleTemplate table.
        /// </summary>
        public static GenericTable<SkillCondSingleTemplate> GetSkillCondSingleTemplateTable()
        {
            return TableManager.Instance.m_SkillCondSingleTemplateTable;
        }

        /// <summary>
        /// Fills the SkillCondSingleTemplate table from a stream.
        /// </summary>
        public static bool LoadSkillCondSingleTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_SkillCondSingleTemplateTable.Load(InStream, new SkillCondSingleTemplate());
        }

        public static bool LoadSkillCondSingleTemplateTable(string Text)
        {
            return TableManager.Instance.m_SkillCondSingleTemplateTable.Load(Text, new SkillCondSingleTemplate());
        }

        /// <summary>
        /// Looks up a SkillCondTeamTemplate by key.
        /// </summary>
        public static SkillCondTeamTemplate GetSkillCondTeamTemplate(uint Key)
        {
            return TableManager.Instance.m_SkillCondTeamTemplateTable.GetData(Key);
        }

        /// <summary>
        /// Returns the SkillCondTeamTemplate table.
        /// </summary>
        public static GenericTable<SkillCondTeamTemplate> GetSkillCondTeamTemplateTable()
        {
            return TableManager.Instance.m_SkillCondTeamTemplateTable;
        }

        /// <summary>
        /// Stream loader for SkillCondTeamTemplate.
        /// </summary>
        public static bool LoadSkillCondTeamTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_SkillCondTeamTemplateTable.Load(InStream, new SkillCondTeamTemplate());
        }

        /// <summary>
        /// Text loader for SkillCondTeamTemplate.
        /// </summary>
        public static bool LoadSkillCondTeamTemplateTable(string Text)
        {
            return TableManager.Instance.m_SkillCondTeamTemplateTable.Load(Text, new SkillCondTeamTemplate());
        }

        /// <summary>
        /// Looks up a CardRaceGroupTemplate by key. The CardRace reward, add-times and win-bonus
        /// rows each live in their own table and need their own lookups.
        /// </summary>
        public static CardRaceGroupTemplate GetCardRaceGroupTemplate(uint Key)
        {
            return TableManager.Instance.m_CardRaceGroupTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the CardRaceGroupTemplate table.
        /// </summary>
        public static GenericTable<CardRaceGroupTemplate> GetCardRaceGroupTemplateTable()
        {
            return TableManager.Instance.m_CardRaceGroupTemplateTable;
        }
        
        /// <summary>
        /// Loads CardRaceGroupTemplate rows from a stream.
        /// </summary>
        public static bool LoadCardRaceGroupTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_CardRaceGroupTemplateTable.Load(InStream, new CardRaceGroupTemplate());
        }
        
        public static bool LoadCardRaceGroupTemplateTable(string Text)
        {
            return TableManager.Instance.m_CardRaceGroupTemplateTable.Load(Text, new CardRaceGroupTemplate());
        }
        
        /// <summary>
        /// Returns the CardRaceRewardTemplate row under Key.
        /// </summary>
        public static CardRaceRewardTemplate GetCardRaceRewardTemplate(uint Key)
        {
            return TableManager.Instance.m_CardRaceRewardTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the CardRaceRewardTemplate table.
        /// </summary>
        public static GenericTable<CardRaceRewardTemplate> GetCardRaceRewardTemplateTable()
        {
            return TableManager.Instance.m_CardRaceRewardTemplateTable;
        }
        
        /// <summary>
        /// Fills the CardRaceRewardTemplate table from the stream.
        /// </summary>
        public static bool LoadCardRaceRewardTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_CardRaceRewardTemplateTable.Load(InStream, new CardRaceRewardTemplate());
        }
        
        public static bool LoadCardRaceRewardTemplateTable(string Text)
        {
            return TableManager.Instance.m_CardRaceRewardTemplateTable.Load(Text, new CardRaceRewardTemplate());
        }
        
        /// <summary>
        /// Looks up a CardRaceAddTimesTemplate by key.
        /// </summary>
        public static CardRaceAddTimesTemplate GetCardRaceAddTimesTemplate(uint Key)
        {
            return TableManager.Instance.m_CardRaceAddTimesTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the CardRaceAddTimesTemplate table.
        /// </summary>
        public static GenericTable<CardRaceAddTimesTemplate> GetCardRaceAddTimesTemplateTable()
        {
            return TableManager.Instance.m_CardRaceAddTimesTemplateTable;
        }
        
        /// <summary>
        /// Stream loader for CardRaceAddTimesTemplate.
        /// </summary>
        public static bool LoadCardRaceAddTimesTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_CardRaceAddTimesTemplateTable.Load(InStream, new CardRaceAddTimesTemplate());
        }
        
        /// <summary>
        /// Text loader for CardRaceAddTimesTemplate.
        /// </summary>
        public static bool LoadCardRaceAddTimesTemplateTable(string Text)
        {
            return TableManager.Instance.m_CardRaceAddTimesTemplateTable.Load(Text, new CardRaceAddTimesTemplate());
        }
        
        /// <summary>
        /// Looks up a CardRaceWinBonusTemplate by key.
        /// </summary>
        public static CardRaceWinBonusTemplate GetCardRaceWinBonusTemplate(uint Key)
        {
            return TableManager.Instance.m_CardRaceWinBonusTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the CardRaceWinBonusTemplate table.
        /// </summary>
        public static GenericTable<CardRaceWinBonusTemplate> GetCardRaceWinBonusTemplateTable()
        {
            return TableManager.Instance.m_CardRaceWinBonusTemplateTable;
        }
        
        /// <summary>
        /// Loads CardRaceWinBonusTemplate rows from a stream and returns Load's result.
        /// </summary>
        public static bool LoadCardRaceWinBonusTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_CardRaceWinBonusTemplateTable.Load(InStream, new CardRaceWinBonusTemplate());
        }
        
        public static bool LoadCardRaceWinBonusTemplateTable(string Text)
        {
            return TableManager.Instance.m_CardRaceWinBonusTemplateTable.Load(Text, new CardRaceWinBonusTemplate());
        }
        
        /// <summary>
        /// Looks up an IncomeRaceGroupTemplate by key. IncomeRaceRewardTemplate rows sit in the
        /// next table.
        /// </summary>
        public static IncomeRaceGroupTemplate GetIncomeRaceGroupTemplate(uint Key)
        {
            return TableManager.Instance.m_IncomeRaceGroupTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the IncomeRaceGroupTemplate table.
        /// </summary>
        public static GenericTable<IncomeRaceGroupTemplate> GetIncomeRaceGroupTemplateTable()
        {
            return TableManager.Instance.m_IncomeRaceGroupTemplateTable;
        }
        
        /// <summary>
        /// Stream loader for IncomeRaceGroupTemplate.
        /// </summary>
        public static bool LoadIncomeRaceGroupTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_IncomeRaceGroupTemplateTable.Load(InStream, new IncomeRaceGroupTemplate());
        }
        
        public static bool LoadIncomeRaceGroupTemplateTable(string Text)
        {
            return TableManager.Instance.m_IncomeRaceGroupTemplateTable.Load(Text, new IncomeRaceGroupTemplate());
        }
        
        /// <summary>
        /// Returns the IncomeRaceRewardTemplate row under Key.
        /// </summary>
        public static IncomeRaceRewardTemplate GetIncomeRaceRewardTemplate(uint Key)
        {
            return TableManager.Instance.m_IncomeRaceRewardTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the IncomeRaceRewardTemplate table.
        /// </summary>
        public static GenericTable<IncomeRaceRewardTemplate> GetIncomeRaceRewardTemplateTable()
        {
            return TableManager.Instance.m_IncomeRaceRewardTemplateTable;
        }
        
        /// <summary>
        /// Fills the IncomeRaceRewardTemplate table from a stream.
        /// </summary>
        public static bool LoadIncomeRaceRewardTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_IncomeRaceRewardTemplateTable.Load(InStream, new IncomeRaceRewardTemplate());
        }
        
        /// <summary>
        /// Fills the IncomeRaceRewardTemplate table from text.
        /// </summary>
        public static bool LoadIncomeRaceRewardTemplateTable(string Text)
        {
            return TableManager.Instance.m_IncomeRaceRewardTemplateTable.Load(Text, new IncomeRaceRewardTemplate());
        }
        
        /// <summary>
        /// Looks up an AssetRaceGroupTemplate by key. Its reward rows are in
        /// m_AssetRaceRewardTemplateTable.
        /// </summary>
        public static AssetRaceGroupTemplate GetAssetRaceGroupTemplate(uint Key)
        {
            return TableManager.Instance.m_AssetRaceGroupTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the AssetRaceGroupTemplate table.
        /// </summary>
        public static GenericTable<AssetRaceGroupTemplate> GetAssetRaceGroupTemplateTable()
        {
            return TableManager.Instance.m_AssetRaceGroupTemplateTable;
        }
        
        /// <summary>
        /// Stream loader for AssetRaceGroupTemplate.
        /// </summary>
        public static bool LoadAssetRaceGroupTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_AssetRaceGroupTemplateTable.Load(InStream, new AssetRaceGroupTemplate());
        }
        
        public static bool LoadAssetRaceGroupTemplateTable(string Text)
        {
            return TableManager.Instance.m_AssetRaceGroupTemplateTable.Load(Text, new AssetRaceGroupTemplate());
        }
        
        /// <summary>
        /// Returns the AssetRaceRewardTemplate row under Key.
        /// </summary>
        public static AssetRaceRewardTemplate GetAssetRaceRewardTemplate(uint Key)
        {
            return TableManager.Instance.m_AssetRaceRewardTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the AssetRaceRewardTemplate table.
        /// </summary>
        public static GenericTable<AssetRaceRewardTemplate> GetAssetRaceRewardTemplateTable()
        {
            return TableManager.Instance.m_AssetRaceRewardTemplateTable;
        }
        
        /// <summary>
        /// Loads AssetRaceRewardTemplate rows from a stream.
        /// </summary>
        public static bool LoadAssetRaceRewardTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_AssetRaceRewardTemplateTable.Load(InStream, new AssetRaceRewardTemplate());
        }
        
        public static bool LoadAssetRaceRewardTemplateTable(string Text)
        {
            return TableManager.Instance.m_AssetRaceRewardTemplateTable.Load(Text, new AssetRaceRewardTemplate());
        }
        
        /// <summary>
        /// Looks up a ForgeRaceGroupTemplate by key. The schedule, reward and replay rows for
        /// ForgeRace are spread over three more tables, each with its own accessors.
        /// </summary>
        public static ForgeRaceGroupTemplate GetForgeRaceGroupTemplate(uint Key)
        {
            return TableManager.Instance.m_ForgeRaceGroupTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the ForgeRaceGroupTemplate table.
        /// </summary>
        public static GenericTable<ForgeRaceGroupTemplate> GetForgeRaceGroupTemplateTable()
        {
            return TableManager.Instance.m_ForgeRaceGroupTemplateTable;
        }
        
        /// <summary>
        /// Stream loader for ForgeRaceGroupTemplate.
        /// </summary>
        public static bool LoadForgeRaceGroupTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_ForgeRaceGroupTemplateTable.Load(InStream, new ForgeRaceGroupTemplate());
        }
        
        /// <summary>
        /// Text loader for ForgeRaceGroupTemplate.
        /// </summary>
        public static bool LoadForgeRaceGroupTemplateTable(string Text)
        {
            return TableManager.Instance.m_ForgeRaceGroupTemplateTable.Load(Text, new ForgeRaceGroupTemplate());
        }

        /// <summary>
        /// Returns the ForgeRaceScheduleTemplate row under Key.
        /// </summary>
        public static ForgeRaceScheduleTemplate GetForgeRaceScheduleTemplate(uint Key)
        {
            return TableManager.Instance.m_ForgeRaceScheduleTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the ForgeRaceScheduleTemplate table.
        /// </summary>
        public static GenericTable<ForgeRaceScheduleTemplate> GetForgeRaceScheduleTemplateTable()
        {
            return TableManager.Instance.m_ForgeRaceScheduleTemplateTable;
        }
        
        /// <summary>
        /// Fills the ForgeRaceScheduleTemplate table from a stream.
        /// </summary>
        public static bool LoadForgeRaceScheduleTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_ForgeRaceScheduleTemplateTable.Load(InStream, new ForgeRaceScheduleTemplate());
        }
        
        public static bool LoadForgeRaceScheduleTemplateTable(string Text)
        {
            return TableManager.Instance.m_ForgeRaceScheduleTemplateTable.Load(Text, new ForgeRaceScheduleTemplate());
        }
        
        /// <summary>
        /// Looks up a ForgeRaceRewardTemplate by key.
        /// </summary>
        public static ForgeRaceRewardTemplate GetForgeRaceRewardTemplate(uint Key)
        {
            return TableManager.Instance.m_ForgeRaceRewardTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the ForgeRaceRewardTemplate table.
        /// </summary>
        public static GenericTable<ForgeRaceRewardTemplate> GetForgeRaceRewardTemplateTable()
        {
            return TableManager.Instance.m_ForgeRaceRewardTemplateTable;
        }
        
        /// <summary>
        /// Stream loader for ForgeRaceRewardTemplate. It returns Load's bool unchanged.
        /// </summary>
        public static bool LoadForgeRaceRewardTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_ForgeRaceRewardTemplateTable.Load(InStream, new ForgeRaceRewardTemplate());
        }
        
        public static bool LoadForgeRaceRewardTemplateTable(string Text)
        {
            return TableManager.Instance.m_ForgeRaceRewardTemplateTable.Load(Text, new ForgeRaceRewardTemplate());
        }
        
        /// <summary>
        /// Looks up a ForgeRaceReplayTemplate by key.
        /// </summary>
        public static ForgeRaceReplayTemplate GetForgeRaceReplayTemplate(uint Key)
        {
            return TableManager.Instance.m_ForgeRaceReplayTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the ForgeRaceReplayTemplate table.
        /// </summary>
        public static GenericTable<ForgeRaceReplayTemplate> GetForgeRaceReplayTemplateTable()
        {
            return TableManager.Instance.m_ForgeRaceReplayTemplateTable;
        }
        
        /// <summary>
        /// Loads ForgeRaceReplayTemplate rows from a stream.
        /// </summary>
        public static bool LoadForgeRaceReplayTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_ForgeRaceReplayTemplateTable.Load(InStream, new ForgeRaceReplayTemplate());
        }
        
        /// <summary>
        /// Loads ForgeRaceReplayTemplate rows from text.
        /// </summary>
        public static bool LoadForgeRaceReplayTemplateTable(string Text)
        {
            return TableManager.Instance.m_ForgeRaceReplayTemplateTable.Load(Text, new ForgeRaceReplayTemplate());
        }
        
        /// <summary>
        /// Looks up a RaceLVGroupTemplate by key. This table is separate from all of the per-race
        /// group tables above.
        /// </summary>
        public static RaceLVGroupTemplate GetRaceLVGroupTemplate(uint Key)
        {
            return TableManager.Instance.m_RaceLVGroupTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the RaceLVGroupTemplate table.
        /// </summary>
        public static GenericTable<RaceLVGroupTemplate> GetRaceLVGroupTemplateTable()
        {
            return TableManager.Instance.m_RaceLVGroupTemplateTable;
        }
        
        /// <summary>
        /// Stream loader for RaceLVGroupTemplate.
        /// </summary>
        public static bool LoadRaceLVGroupTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_RaceLVGroupTemplateTable.Load(InStream, new RaceLVGroupTemplate());
        }
        
        public static bool LoadRaceLVGroupTemplateTable(string Text)
        {
            return TableManager.Instance.m_RaceLVGroupTemplateTable.Load(Text, new RaceLVGroupTemplate());
        }
        
        /// <summary>
        /// Looks up a CardDrawTemplate by key.
        /// </summary>
        public static CardDrawTemplate GetCardDrawTemplate(uint Key)
        {
            return TableManager.Instance.m_CardDrawTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the CardDrawTemplate table.
        /// </summary>
        public static GenericTable<CardDrawTemplate> GetCardDrawTemplateTable()
        {
            return TableManager.Instance.m_CardDrawTemplateTable;
        }
        
        /// <summary>
        /// Fills the CardDrawTemplate table from a stream.
        /// </summary>
        public static bool LoadCardDrawTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_CardDrawTemplateTable.Load(InStream, new CardDrawTemplate());
        }
        
        public static bool LoadCardDrawTemplateTable(string Text)
        {
            return TableManager.Instance.m_CardDrawTemplateTable.Load(Text, new CardDrawTemplate());
        }
        
        /// <summary>
        /// Looks up a Game_play_card_star_weight row by key.
        /// </summary>
        public static Game_play_card_star_weight GetGame_play_card_star_weight(uint Key)
        {
            return TableManager.Instance.m_Game_play_card_star_weightTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the Game_play_card_star_weight table.
        /// </summary>
        public static GenericTable<Game_play_card_star_weight> GetGame_play_card_star_weightTable()
        {
            return TableManager.Instance.m_Game_play_card_star_weightTable;
        }
        
        /// <summary>
        /// Stream loader for Game_play_card_star_weight.
        /// </summary>
        public static bool LoadGame_play_card_star_weightTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_Game_play_card_star_weightTable.Load(InStream, new Game_play_card_star_weight());
        }
        
        /// <summary>
        /// Text loader for Game_play_card_star_weight.
        /// </summary>
        public static bool LoadGame_play_card_star_weightTable(string Text)
        {
            return TableManager.Instance.m_Game_play_card_star_weightTable.Load(Text, new Game_play_card_star_weight());
        }
        
        /// <summary>
        /// Looks up a Game_play_appear_weight row by key.
        /// </summary>
        public static Game_play_appear_weight GetGame_play_appear_weight(uint Key)
        {
            return TableManager.Instance.m_Game_play_appear_weightTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the Game_play_appear_weight table.
        /// </summary>
        public static GenericTable<Game_play_appear_weight> GetGame_play_appear_weightTable()
        {
            return TableManager.Instance.m_Game_play_appear_weightTable;
        }
        
        /// <summary>
        /// Loads Game_play_appear_weight rows from a stream.
        /// </summary>
        public static bool LoadGame_play_appear_weightTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_Game_play_appear_weightTable.Load(InStream, new Game_play_appear_weight());
        }
        
        public static bool LoadGame_play_appear_weightTable(string Text)
        {
            return TableManager.Instance.m_Game_play_appear_weightTable.Load(Text, new Game_play_appear_weight());
        }
        
        /// <summary>
        /// Looks up a SystemMailTemplate by key.
        /// </summary>
        public static SystemMailTemplate GetSystemMailTemplate(uint Key)
        {
            return TableManager.Instance.m_SystemMailTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the SystemMailTemplate table.
        /// </summary>
        public static GenericTable<SystemMailTemplate> GetSystemMailTemplateTable()
        {
            return TableManager.Instance.m_SystemMailTemplateTable;
        }
        
        /// <summary>
        /// Stream loader for SystemMailTemplate. It passes a new SystemMailTemplate with the
        /// stream.
        /// </summary>
        public static bool LoadSystemMailTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_SystemMailTemplateTable.Load(InStream, new SystemMailTemplate());
        }
        
        public static bool LoadSystemMailTemplateTable(string Text)
        {
            return TableManager.Instance.m_SystemMailTemplateTable.Load(Text, new SystemMailTemplate());
        }

        /// <summary>
        /// Looks up a MissionPathTemplate by key. SubMissionTemplate rows are in the next table.
        /// </summary>
        public static MissionPathTemplate GetMissionPathTemplate(uint Key)
        {
            return TableManager.Instance.m_MissionPathTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the MissionPathTemplate table.
        /// </summary>
        public static GenericTable<MissionPathTemplate> GetMissionPathTemplateTable()
        {
            return TableManager.Instance.m_MissionPathTemplateTable;
        }
        
        /// <summary>
        /// Fills the MissionPathTemplate table from a stream.
        /// </summary>
        public static bool LoadMissionPathTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_MissionPathTemplateTable.Load(InStream, new MissionPathTemplate());
        }
        
        /// <summary>
        /// Fills the MissionPathTemplate table from text.
        /// </summary>
        public static bool LoadMissionPathTemplateTable(string Text)
        {
            return TableManager.Instance.m_MissionPathTemplateTable.Load(Text, new MissionPathTemplate());
        }

        /// <summary>
        /// Returns the SubMissionTemplate row under Key.
        /// </summary>
        public static SubMissionTemplate GetSubMissionTemplate(uint Key)
        {
            return TableManager.Instance.m_SubMissionTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the SubMissionTemplate table.
        /// </summary>
        public static GenericTable<SubMissionTemplate> GetSubMissionTemplateTable()
        {
            return TableManager.Instance.m_SubMissionTemplateTable;
        }
        
        /// <summary>
        /// Stream loader for SubMissionTemplate.
        /// </summary>
        public static bool LoadSubMissionTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_SubMissionTemplateTable.Load(InStream, new SubMissionTemplate());
        }
        
        public static bool LoadSubMissionTemplateTable(string Text)
        {
            return TableManager.Instance.m_SubMissionTemplateTable.Load(Text, new SubMissionTemplate());
        }

        /// <summary>
        /// Looks up an AnnouncementTemplate by key.
        /// </summary>
        public static AnnouncementTemplate GetAnnouncementTemplate(uint Key)
        {
            return TableManager.Instance.m_AnnouncementTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the AnnouncementTemplate table.
        /// </summary>
        public static GenericTable<AnnouncementTemplate> GetAnnouncementTemplateTable()
        {
            return TableManager.Instance.m_AnnouncementTemplateTable;
        }
        
        /// <summary>
        /// Loads AnnouncementTemplate rows from a stream.
        /// </summary>
        public static bool LoadAnnouncementTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_AnnouncementTemplateTable.Load(InStream, new AnnouncementTemplate());
        }
        
        /// <summary>
        /// Loads AnnouncementTemplate rows from text.
        /// </summary>
        public static bool LoadAnnouncementTemplateTable(string Text)
        {
            return TableManager.Instance.m_AnnouncementTemplateTable.Load(Text, new AnnouncementTemplate());
        }
        
        /// <summary>
        /// Looks up a QATemplate by key.
        /// </summary>
        public static QATemplate GetQATemplate(uint Key)
        {
            return TableManager.Instance.m_QATemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the QATemplate table.
        /// </summary>
        public static GenericTable<QATemplate> GetQATemplateTable()
        {
            return TableManager.Instance.m_QATemplateTable;
        }
        
        /// <summary>
        /// Stream loader for QATemplate.
        /// </summary>
        public static bool LoadQATemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_QATemplateTable.Load(InStream, new QATemplate());
        }
        
        public static bool LoadQATemplateTable(string Text)
        {
            return TableManager.Instance.m_QATemplateTable.Load(Text, new QATemplate());
        }
        
        /// <summary>
        /// Looks up a TernsOfServicesTemplate by key.
        /// </summary>
        public static TernsOfServicesTemplate GetTernsOfServicesTemplate(uint Key)
        {
            return TableManager.Instance.m_TernsOfServicesTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the TernsOfServicesTemplate table.
        /// </summary>
        public static GenericTable<TernsOfServicesTemplate> GetTernsOfServicesTemplateTable()
        {
            return TableManager.Instance.m_TernsOfServicesTemplateTable;
        }
        
        /// <summary>
        /// Fills the TernsOfServicesTemplate table from a stream.
        /// </summary>
        public static bool LoadTernsOfServicesTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_TernsOfServicesTemplateTable.Load(InStream, new TernsOfServicesTemplate());
        }
        
        public static bool LoadTernsOfServicesTemplateTable(string Text)
        {
            return TableManager.Instance.m_TernsOfServicesTemplateTable.Load(Text, new TernsOfServicesTemplate());
        }
        
        /// <summary>
        /// Looks up a PrivacyTemplate by key.
        /// </summary>
        public static PrivacyTemplate GetPrivacyTemplate(uint Key)
        {
            return TableManager.Instance.m_PrivacyTemplateTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the PrivacyTemplate table.
        /// </summary>
        public static GenericTable<PrivacyTemplate> GetPrivacyTemplateTable()
        {
            return TableManager.Instance.m_PrivacyTemplateTable;
        }
        
        /// <summary>
        /// Stream loader for PrivacyTemplate.
        /// </summary>
        public static bool LoadPrivacyTemplateTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_PrivacyTemplateTable.Load(InStream, new PrivacyTemplate());
        }
        
        /// <summary>
        /// Text loader for PrivacyTemplate.
        /// </summary>
        public static bool LoadPrivacyTemplateTable(string Text)
        {
            return TableManager.Instance.m_PrivacyTemplateTable.Load(Text, new PrivacyTemplate());
        }

        /// <summary>
        /// Looks up a Train row by key.
        /// </summary>
        public static Train GetTrain(uint Key)
        {
            return TableManager.Instance.m_TrainTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the Train table.
        /// </summary>
        public static GenericTable<Train> GetTrainTable()
        {
            return TableManager.Instance.m_TrainTable;
        }
        
        /// <summary>
        /// Loads Train rows from a stream and returns Load's bool.
        /// </summary>
        public static bool LoadTrainTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_TrainTable.Load(InStream, new Train());
        }
        
        public static bool LoadTrainTable(string Text)
        {
            return TableManager.Instance.m_TrainTable.Load(Text, new Train());
        }
        
        /// <summary>
        /// Looks up an InviteAccumulation row by key.
        /// </summary>
        public static InviteAccumulation GetInviteAccumulation(uint Key)
        {
            return TableManager.Instance.m_InviteAccumulationTable.GetData(Key);
        }

        /// <summary>
        /// Returns the InviteAccumulation table.
        /// </summary>
        public static GenericTable<InviteAccumulation> GetInviteAccumulationTable()
        {
            return TableManager.Instance.m_InviteAccumulationTable;
        }
        
        /// <summary>
        /// Stream loader for InviteAccumulation.
        /// </summary>
        public static bool LoadInviteAccumulationTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_InviteAccumulationTable.Load(InStream, new InviteAccumulation());
        }

        /// <summary>
        /// Text loader for InviteAccumulation.
        /// </summary>
        public static bool LoadInviteAccumulationTable(string Text)
        {
            return TableManager.Instance.m_InviteAccumulationTable.Load(Text, new InviteAccumulation());
        }

        /// <summary>
        /// Looks up a FacebookPostConfig row by key.
        /// </summary>
        public static FacebookPostConfig GetFacebookPostConfig(uint Key)
        {
            return TableManager.Instance.m_FacebookPostConfigTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the FacebookPostConfig table.
        /// </summary>
        public static GenericTable<FacebookPostConfig> GetFacebookPostConfigTable()
        {
            return TableManager.Instance.m_FacebookPostConfigTable;
        }
        
        /// <summary>
        /// Fills the FacebookPostConfig table from a stream.
        /// </summary>
        public static bool LoadFacebookPostConfigTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_FacebookPostConfigTable.Load(InStream, new FacebookPostConfig());
        }
        
        public static bool LoadFacebookPostConfigTable(string Text)
        {
            return TableManager.Instance.m_FacebookPostConfigTable.Load(Text, new FacebookPostConfig());
        }
        
        /// <summary>
        /// Looks up a LoginRewardInfo row by key, the last table that has a keyed Get method.
        /// </summary>
        public static LoginRewardInfo GetLoginRewardInfo(uint Key)
        {
            return TableManager.Instance.m_LoginRewardInfoTable.GetData(Key);
        }
        
        /// <summary>
        /// Returns the LoginRewardInfo table.
        /// </summary>
        public static GenericTable<LoginRewardInfo> GetLoginRewardInfoTable()
        {
            return TableManager.Instance.m_LoginRewardInfoTable;
        }
        
        /// <summary>
        /// Stream loader for LoginRewardInfo.
        /// </summary>
        public static bool LoadLoginRewardInfoTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_LoginRewardInfoTable.Load(InStream, new LoginRewardInfo());
        }
        
        /// <summary>
        /// Text loader for LoginRewardInfo.
        /// </summary>
        public static bool LoadLoginRewardInfoTable(string Text)
        {
            return TableManager.Instance.m_LoginRewardInfoTable.Load(Text, new LoginRewardInfo());
        }
        
        /// <summary>
        /// Holds the cached Parameter row. It starts as null and is set only by GetParameterData;
        /// neither Parameter loader touches it.
        /// </summary>
        static Parameter s_Parameter = null;
        /// <summary>
        /// Returns the Parameter row under key 1 and keeps it in s_Parameter. Once a non-null row
        /// is stored, later calls return that same cached object without asking the table again,
        /// even if a Parameter loader runs afterwards. If GetData yields null for key 1, nothing
        /// useful is stored and the next call asks again, so the Parameter table should be loaded
        /// before this is relied on.
        /// </summary>
        public static Parameter GetParameterData()
        {
            if (TableManager.s_Parameter == null)
            {
                // The key is fixed at 1, so only the row stored under 1 is ever returned. Any
                // other rows in the Parameter table are not reachable through this class.
                TableManager.s_Parameter = TableManager.Instance.m_ParameterTable.GetData(1U);
            }
            return TableManager.s_Parameter;
        }

        /// <summary>
        /// Fills m_ParameterTable from a stream. Calling it before the first GetParameterData call
        /// lets that first call find row 1.
        /// </summary>
        public static bool LoadParameterTable(MemoryStream InStream)
        {
            return TableManager.Instance.m_ParameterTable.Load(InStream, new Parameter());
        }
        
        /// <summary>
        /// The text form of the Parameter loader. Like the stream form, it leaves s_Parameter as it
        /// is.
        /// </summary>
        public static bool LoadParameterTable(string Text)
        {
            return TableManager.Instance.m_ParameterTable.Load(Text, new Parameter());
        }
        #endregion
    }
}
