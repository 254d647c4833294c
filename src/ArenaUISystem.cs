/*
 * Runs the arena screens as a singleton MonoBehaviour. It sends web requests through GameClient,
 * names each reply handler by string so replies come back to methods on this component's
 * GameObject, and reacts to each reply with a UI prefab or an error box. Fight, revenge and record
 * replies are copied into the shared BattleDataBridge.Environment, with member-indexed arrays
 * mirrored through InverseIndex, before the battle stage is entered. Forge, income and asset
 * rewards form a chain in which each request is sent only after the previous reply succeeds,
 * ending in the reward UI. Init must run before GetInstance returns anything but null.
 */
using UnityEngine;
using System;
using EntityLibrary;

/// <summary>
/// ArenaUI系統。
/// </summary>
public class ArenaUISystem : MonoBehaviour
{
    #region Log function
    /// <summary>
    /// 是否顯示Log訊息
    /// </summary>
    public static bool m_IsShowLog = false;
    /// <summary>
    /// Prefix for the log header built in GetArenaCardGroupSprite; the other methods build their
    /// own literal headers.
    /// </summary>
    private const string LOG_SCOPE = "ArenaUISystem:";
    #endregion

    /// <summary>
    /// Member個數
    /// </summary>
    public const int MEMBER_COUNT = 5;

    /// <summary>
    /// 測試結果修改用的flag
    /// </summary>
    private static bool m_bEnableAppSppedUp = false;

    /// <summary>
    /// Read-only static view of m_bEnableAppSppedUp, checked by both _CreateUIPrefab and
    /// HideArenaUI so that showing and hiding use the same mode.
    /// </summary>
    public static bool ENABLE_APP_SPPED_UP
    {
        get { return m_bEnableAppSppedUp; }
    }

    #region Public Attributes
    /// <summary>
    /// Chooses which prefab _CreateUIPrefab builds: ArenaCardGroupUI when true, ArenaUI when false.
    /// </summary>
    public bool m_bShowGroupUI = false;
    #endregion

    #region Private Attributes

    /// <summary>
    /// Holds the ArenaUI instance only; the ArenaCardGroupUI created on the other branch is not
    /// stored here. HideArenaUI falls back to a lookup by name when this is null.
    /// </summary>
    private GameObject m_ArenaUIPrefab = null;
    
    #endregion
    
    /// <summary>
    /// Child GameObject that carries the component. It is set together with s_System in Init, and
    /// its non-null value is what makes a second Init do nothing.
    /// </summary>
    private static GameObject s_Instance = null;
    /// <summary>
    /// The ArenaUISystem component added to s_Instance, returned by GetInstance.
    /// </summary>
    private static ArenaUISystem s_System = null;

    /// <summary>
    /// Creates the "_ArenaUISystem" child under Main and attaches this component, once only. Later
    /// calls see s_Instance set and return without creating a second object.
    /// </summary>
    public static void Init()
    {
        if (s_Instance == null)
        {
            s_Instance = Main.GetInstance().CreateChildObject("_ArenaUISystem");
            s_System = s_Instance.AddComponent<ArenaUISystem>();
        }
    }

    /// <summary>
    /// Returns null until Init has run.
    /// </summary>
    public static ArenaUISystem GetInstance()
    {
        return s_System;
    }
    
    /// <summary>
    /// Returns the host GameObject, which is also the TargetGameObject that every request in this
    /// class names for its reply.
    /// </summary>
    public static GameObject GetObject()
    {
        return s_Instance;
    }
    
    // Use this for initialization
    void Start()
    { }
	
    // Update is called once per frame
    void Update()
    { }

    #region Methods
    /// <summary>
    /// 開啟ArenaUI
    /// </summary>
    public void OpenArenaUI()
    {
        // No UI is built here. The server is first asked for the group-selection state, and
        // OnCardRaceGroupStateSuccess decides whether to build the arena UI, show the
        // group-selection UI or resubmit a choice.
        GetCardRaceGroupState();
    }

    /// <summary>
    /// The final step of the open flow, reached from OnCardRaceGroupStateSuccess when a group is
    /// already chosen, or from OnCardRaceGroupSuccess after a selection succeeds.
    /// </summary>
    private void _CreateUIPrefab()
    {
        if (m_bShowGroupUI)
        {
            // The returned object is not kept, so a later HideArenaUI looks for "ArenaUI" by name
            // rather than acting on this group UI.
            UIHelper.AutoCreatePrefabInCamera("ArenaCardGroupUI");
        }
        else
        {
            m_ArenaUIPrefab = UIHelper.AutoCreatePrefabInCamera("ArenaUI");

            // HideArenaUI only deactivates the object in this mode, so the object is explicitly
            // set active here to undo an earlier hide.
            if (ENABLE_APP_SPPED_UP)
            {
                m_ArenaUIPrefab.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 關閉ArenaUI
    /// </summary>
    public void HideArenaUI()
    {
        // The field is empty after the group-UI branch, after a previous destroy-mode hide, or
        // before any create, so the prefab is found by name under the camera.
        if (m_ArenaUIPrefab == null)
        {
            m_ArenaUIPrefab = UIHelper.GetPrefabInCamera("ArenaUI");
        }

        // Must match the mode used in _CreateUIPrefab: deactivate in speed-up mode, otherwise
        // destroy.
        if (ENABLE_APP_SPPED_UP)
        {
            m_ArenaUIPrefab.SetActive(false);
        }
        else
        {
            UIHelper.DestroyObject(m_ArenaUIPrefab);
            // Clearing the reference means the next hide looks the object up again instead of
            // reusing a destroyed one.
            m_ArenaUIPrefab = null;
        }
    }

    /// <summary>
    /// Template id that GetArenaCardGroupSprite looks up; it is set from outside through GroupType.
    /// </summary>
    private int m_nGroupType;
    public int GroupType
    {
        set { m_nGroupType = value; }
        get { return m_nGroupType; }
    }

    #region GroupID
    /// <summary>
    /// 取得Group對應資料
    /// </summary>
    public string GetArenaCardGroupSprite()
    {
        // Returns an empty string in two different cases, a missing template (logged as an error)
        // and a default-team template, so callers cannot tell them apart.
        string sLogHeader = LOG_SCOPE + "GetArenaCardGroupSprite:";

        // The id is cast to uint, so a negative group type such as -1 is looked up as 4294967295.
        CardRaceGroupTemplate Table = TableManager.GetCardRaceGroupTemplate((uint)m_nGroupType);
        if (Table == null)
        {
            Debug.LogError(sLogHeader + "_Table is null, id=" + m_nGroupType);
            return string.Empty;
        }

        // 檢查是否為基礎隊伍
        if (Table.GroupType == (uint)ArenaDataBridge.eGroupType.DEFAULT_TEAM)
        {
            return string.Empty; // 不呈現重要訓息
        }

        // Reached only for an existing template whose GroupType is not DEFAULT_TEAM.
        return Table.BigPic1;
    }
    #endregion

    /// <summary>
    /// Asks the server whether a group is already selected. The handler is named by string rather
    /// than by reference, so renaming OnCardRaceGroupStateSuccess is not caught by the compiler and
    /// would leave the reply unhandled.
    /// </summary>
    public void GetCardRaceGroupState()
    {
        CardRaceSelectGroupStateWebClientRequest Req = new CardRaceSelectGroupStateWebClientRequest();

        Req.TargetGameObject = this.gameObject;
        Req.SuccessCallback = "OnCardRaceGroupStateSuccess";

        GameClient.GetGameClient().HandleRequest(Req);
    }

    /// <summary>
    /// Picks one of four outcomes in order: an error result shows a message box; SelectFlag 0
    /// builds the arena UI; NewFlag 1 opens the group-selection UI; anything else resubmits a
    /// selection.
    /// </summary>
    public void OnCardRaceGroupStateSuccess(WebClientRequest Req)
    {
        if (m_IsShowLog == true)
        {
            Debug.Log("ArenaUISystem.OnCardRaceGroupStateSuccess ");
        }

        CardRaceSelectGroupStateWebClientRequest r = Req as CardRaceSelectGroupStateWebClientRequest;

        // On failure nothing is built and the arena stays closed; the error box is the only
        // feedback.
        if (r.m_Result.Result != WebClientRequest.RESULT_SUCCESS)
        {
            Main.GetInstance().ShowErrorMessageBox(Req, r.m_Result.Result);
            return;
        }

        if (r.m_Result.SelectFlag == 0) // 表示已經作選擇
        {
            // Returning here means NewFlag is never examined once a selection exists.
            _CreateUIPrefab();
            return;
        }
        
        // The else branch calls CardRaceSelect with option 2. Its reply reaches
        // OnCardRaceGroupSuccess and then _CreateUIPrefab, so both non-first paths end at the same
        // UI build.
        if (r.m_Result.NewFlag == 1) // 初次選擇
        {
            UIHelper.AutoCreatePrefabInCamera("CardRaceSelectGroupUI");
        }
        else
        {
            // 如果不是新選擇，則選本來的選擇
            CardRaceSelect(2);
        }
    }

    /// <summary>
    /// Sends the chosen Option to the server. The UI is built only from the reply, in
    /// OnCardRaceGroupSuccess.
    /// </summary>
    public void CardRaceSelect(int Option)
    {
        CardRaceSelectGroupWebClientRequest Req = new CardRaceSelectGroupWebClientRequest(Option);

        Req.TargetGameObject = this.gameObject;
        Req.SuccessCallback = "OnCardRaceGroupSuccess";

        GameClient.GetGameClient().HandleRequest(Req);
    }

    /// <summary>
    /// Reply to CardRaceSelect; on success it builds the arena UI, or else it shows the error box
    /// and builds nothing.
    /// </summary>
    public void OnCardRaceGroupSuccess(WebClientRequest Req)
    {
        if (m_IsShowLog == true)
        {
            Debug.Log("ArenaUISystem.OnCardRaceGroupSuccess ");
        }

        CardRaceSelectGroupWebClientRequest r = Req as CardRaceSelectGroupWebClientRequest;

        if (r.m_Result.Result != WebClientRequest.RESULT_SUCCESS)
        {
            Main.GetInstance().ShowErrorMessageBox(Req, r.m_Result.Result);
            return;
        }

        _CreateUIPrefab();
    }

    /// <summary>
    /// Copies the five fields into a target slot that the caller has already allocated. Sort is
    /// copied unchanged here, and the caller then overwrites it with the mirrored value.
    /// </summary>
    private void CopyTeamSkillLunch(ref APIResult.TeamSkillLunch Tar, APIResult.TeamSkillLunch Src)
    {
        Tar.Skill = Src.Skill;
        Tar.Sort = Src.Sort;
        Tar.Luncher = Src.Luncher;
        Tar.MemberExtraCond = Src.MemberExtraCond;
        Tar.EnemyExtraCond = Src.EnemyExtraCond;
    }

    /// <summary>
    /// Same five-field copy as CopyTeamSkillLunch, but for the per-round SkillLunch type. Sort is
    /// mirrored afterwards by the caller.
    /// </summary>
    private void CopyRoundSkillLunch(ref APIResult.SkillLunch Tar, APIResult.SkillLunch Src)
    {
        Tar.Skill = Src.Skill;
        Tar.Sort = Src.Sort;
        Tar.Luncher = Src.Luncher;
        Tar.MemberExtraCond = Src.MemberExtraCond;
        Tar.EnemyExtraCond = Src.EnemyExtraCond;
    }

    /// <summary>
    /// Copies the seven card fields unchanged. Mirroring comes only from which Environment slot the
    /// caller passes as Tar.
    /// </summary>
    private void CopyAtkRaceTeam(ref APIResult.AtkRaceTeam Tar, APIResult.AtkRaceTeam Src)
    {
        Tar.CardId = Src.CardId;
        Tar.LvType = Src.LvType;
        Tar.CardLv = Src.CardLv;
        Tar.Skill1 = Src.Skill1;
        Tar.Skill2 = Src.Skill2;
        Tar.Skill3 = Src.Skill3;
        Tar.Weapon = Src.Weapon;
    }

    /// <summary>
    /// Defender counterpart of CopyAtkRaceTeam, with the same seven fields and the same rule that
    /// the caller picks the mirrored slot.
    /// </summary>
    private void CopyDefRaceTeam(ref APIResult.DefRaceTeam Tar, APIResult.DefRaceTeam Src)
    {
        Tar.CardId = Src.CardId;
        Tar.LvType = Src.LvType;
        Tar.CardLv = Src.CardLv;
        Tar.Skill1 = Src.Skill1;
        Tar.Skill2 = Src.Skill2;
        Tar.Skill3 = Src.Skill3;
        Tar.Weapon = Src.Weapon;
    }

    /// <summary>
    /// 作戰
    /// </summary>
    public void BattleFight()
    {
        // The reply goes to OnCardRaceFightSuccess, which fills the battle environment.
        CardRaceFightWebClientRequest req = new CardRaceFightWebClientRequest();

        req.TargetGameObject = gameObject;
        req.SuccessCallback = "OnCardRaceFightSuccess";
        GameClient.GetGameClient().HandleRequest(req);
    }

    /// <summary>
    /// _Result的內容與實際展示的狀況配合是相反的，因此需要調換Array內容的順序。
    /// </summary>
    /// <param name="nIndex"></param>
    /// <returns></returns>
    public static int InverseIndex(int nIndex)
    {
        // Mirrors a member index: with MEMBER_COUNT 5, 0 gives 4, 1 gives 3, 2 gives 2 and 4 gives
        // 0. Only 0 through 4 map back into range; 5 gives -1 and -1 gives 5.
        return MEMBER_COUNT - nIndex - 1;
    }

    /// <summary>
    /// Fills BattleDataBridge.Environment from the fight result, then either finishes a quick
    /// battle in place or switches to the battle stage.
    /// </summary>
    public void OnCardRaceFightSuccess(WebClientRequest Req)
    {
        if (m_IsShowLog == true)
        {
            Debug.Log("ArenaUISystem.OnCardRaceFightSuccess");
        }

        CardRaceFightWebClientRequest r = Req as CardRaceFightWebClientRequest;

        if (r.m_Result.Result != WebClientRequest.RESULT_SUCCESS)
        {
            Main.GetInstance().ShowErrorMessageBox(Req, r.m_Result.Result);
            return;
        }

        // Every Environment field is written before the stage change or InitBattleResult further
        // down, so that the battle stage never sees a half-filled environment.
        _InverseTeamSkillLunchArray(r.m_Result);
        _InverseRoundArray(r.m_Result);

        //no need to revert
        BattleDataBridge.Environment.BattleGet = r.m_Result.BattleGet;

        _InverseSkillStateArray(r.m_Result);
        _InverseAtkArray(r.m_Result);
        _InverseDefArray(r.m_Result);

        // Shop names come from the attacker and defender player info, so MyShopName is the
        // attacker's.
        BattleDataBridge.Environment.MyShopName = r.m_Result.AtkPlayerInfo.ShopName;
        BattleDataBridge.Environment.EnemyShopName = r.m_Result.DefPlayerInfo.ShopName;
        // For a quick battle the stage is never changed to. InitBattleResult is called on the
        // battle stage directly, and the finish UI then shows the outcome read back through
        // IsWinBattle.
        if (ArenaUI.QuickBattle == true)
        {
            // 如果是快速戰鬥的話，由這邊接手回應
            BattleStage.GetInstance().InitBattleResult();
            Main.GetInstance().m_FastBattleFinishUI.OnShowUI();
            Main.GetInstance().m_FastBattleFinishUI.CompetitorName.text = BattleDataBridge.GetShopName(false);
            Main.GetInstance().m_FastBattleFinishUI.ShowWin(BattleStage.GetInstance().IsWinBattle());
        
            // The quick-battle branch and the normal branch mark the same three refresh requests
            // after their battle-specific steps.
            ArenaCardFrame.NeedAPIByPK();
            TownUI.NeedMissionAPI();
            TownUI.NeedGetCardsInfo();
        }
        else
        {
            // Entering the stage is what starts the battle display from the Environment data
            // filled above.
            Main.GetInstance().ChangeStage(BattleStage.GetInstance());
            ArenaCardFrame.NeedAPIByPK();
            TownUI.NeedMissionAPI();
            TownUI.NeedGetCardsInfo();
        }
    }

    /// <summary>
    /// Unlike the member arrays, this keeps the server's order and length; only each entry's Sort
    /// value is mirrored. For example, an entry with Sort 1 is stored with Sort 3.
    /// </summary>
    private void _InverseTeamSkillLunchArray(APIResult.CardRaceFight _Result)
    {
        int nCount = _Result.TeamSkillLunch.Length;
        BattleDataBridge.Environment.TeamSkillLunch = new APIResult.TeamSkillLunch[nCount];


        int nSort = 0;

        for (int i = 0; i < nCount; i++)
        {
            // A fresh object is placed in each slot, so the Environment does not share entry
            // objects with the reply.
            BattleDataBridge.Environment.TeamSkillLunch[i] = new APIResult.TeamSkillLunch();
            CopyTeamSkillLunch(ref BattleDataBridge.Environment.TeamSkillLunch[i], _Result.TeamSkillLunch[i]);

            nSort = InverseIndex(_Result.TeamSkillLunch[i].Sort);
            BattleDataBridge.Environment.TeamSkillLunch[i].Sort = nSort;
        }
    }

    /// <summary>
    /// The target array always has MEMBER_COUNT slots and server round i lands in slot
    /// InverseIndex(i). Three rounds fill slots 4, 3 and 2 and leave 0 and 1 null, while a sixth
    /// round would map to -1 and throw.
    /// </summary>
    private void _InverseRoundArray(APIResult.CardRaceFight _Result)
    {
        BattleDataBridge.Environment.Round = new APIResult.Round[MEMBER_COUNT];

        int nCount = _Result.Round.Length;

        int nTarget = 0;
        for (int i = 0; i < nCount; ++i)
        {
            nTarget = InverseIndex(i);
            // The Round object must exist before _InverseRoundSkillLunchArray runs, because that
            // method writes into Round[nTarget].SkillLunch.
            BattleDataBridge.Environment.Round[nTarget] = new APIResult.Round();
            BattleDataBridge.Environment.Round[nTarget].Winner = _Result.Round[i].Winner;
            _InverseRoundSkillLunchArray(nTarget, _Result.Round[i]);
        }
    }

    /// <summary>
    /// Rebuilds one round's skill list in the server's order and length, mirroring only Sort, in
    /// the same way as the team list. nTarget is the already-mirrored slot.
    /// </summary>
    private void _InverseRoundSkillLunchArray(int nTarget, APIResult.Round _Result)
    {
        int nCount = _Result.SkillLunch.Length;

        BattleDataBridge.Environment.Round[nTarget].SkillLunch = new APIResult.SkillLunch[nCount];

        int nSort = 0;
        for (int i = 0; i < nCount; ++i)
        {
            BattleDataBridge.Environment.Round[nTarget].SkillLunch[i] = new APIResult.SkillLunch();
            CopyRoundSkillLunch(ref BattleDataBridge.Environment.Round[nTarget].SkillLunch[i], _Result.SkillLunch[i]);

            // Sort is read back from the copied target; the copy leaves it equal to the source
            // value, so the result is the same as reading the source.
            nSort = InverseIndex(BattleDataBridge.Environment.Round[nTarget].SkillLunch[i].Sort);
            BattleDataBridge.Environment.Round[nTarget].SkillLunch[i].Sort = nSort;
        }
    }

    /// <summary>
    /// Entries are ints, so slots the server does not send stay 0 rather than null. Two values fill
    /// slots 4 and 3 and leave 0 through 2 at 0.
    /// </summary>
    private void _InverseSkillStateArray(APIResult.CardRaceFight _Result)
    {
        BattleDataBridge.Environment.SkillState = new int[MEMBER_COUNT];

        int nCount = _Result.SkillState.Length;

        int nTarget = 0;
        for (int i = 0; i < nCount; ++i)
        {
            nTarget = InverseIndex(i);
            BattleDataBridge.Environment.SkillState[nTarget] = _Result.SkillState[i];
        }
    }

    /// <summary>
    /// Null source entries are skipped and leave their mirrored slot null. For example, a source of
    /// [a, null, c] gives slot 4 = a, slot 3 = null, slot 2 = c, and slots 1 and 0 are null.
    /// </summary>
    private void _InverseAtkArray(APIResult.CardRaceFight _Result)
    {
        BattleDataBridge.Environment.AtkRaceTeam = new APIResult.AtkRaceTeam[MEMBER_COUNT];

        int nCount = _Result.AtkRaceTeam.Length;

        int nTarget = 0;
        for (int i = 0; i < nCount; ++i)
        {
            nTarget = InverseIndex(i);

            if (_Result.AtkRaceTeam[i] != null)
            {
                BattleDataBridge.Environment.AtkRaceTeam[nTarget] = new APIResult.AtkRaceTeam();
                CopyAtkRaceTeam(ref BattleDataBridge.Environment.AtkRaceTeam[nTarget], _Result.AtkRaceTeam[i]);
            }
        }
    }

    /// <summary>
    /// Defender version of _InverseAtkArray, with the same slot mirroring and the same
    /// null-skipping.
    /// </summary>
    private void _InverseDefArray(APIResult.CardRaceFight _Result)
    {
        BattleDataBridge.Environment.DefRaceTeam = new APIResult.DefRaceTeam[MEMBER_COUNT];

        int nCount = _Result.DefRaceTeam.Length;

        int nTarget = 0;
        for (int i = 0; i < nCount; ++i)
        {
            nTarget = InverseIndex(i);

            if (_Result.DefRaceTeam[i] != null)
            {
                BattleDataBridge.Environment.DefRaceTeam[nTarget] = new APIResult.DefRaceTeam();
                CopyDefRaceTeam(ref BattleDataBridge.Environment.DefRaceTeam[nTarget], _Result.DefRaceTeam[i]);
            }
        }
    }
    /// <summary>
    /// 複仇
    /// </summary>
    public void BattleRevenge(int RevengeID)
    {
        // The RevengeID is passed to the request constructor, and the reply goes to
        // OnCardRaceRevengeSuccess.
        CardRaceRevengeWebClientRequest req = new CardRaceRevengeWebClientRequest(RevengeID);

        req.TargetGameObject = gameObject;
        req.SuccessCallback = "OnCardRaceRevengeSuccess";
        GameClient.GetGameClient().HandleRequest(req);
    }

    /// <summary>
    /// Fills the Environment in the same order as OnCardRaceFightSuccess, but on success it always
    /// enters the battle stage, with no quick-battle branch, and marks only ArenaCardFrame for
    /// refresh.
    /// </summary>
    public void OnCardRaceRevengeSuccess(WebClientRequest Req)
    {
        if (m_IsShowLog == true)
        {
            Debug.Log("ArenaUISystem.OnCardRaceRevengeSuccess ");
        }

        CardRaceRevengeWebClientRequest r = Req as CardRaceRevengeWebClientRequest;

        if (r.m_Result.Result != WebClientRequest.RESULT_SUCCESS)
        {
            Main.GetInstance().ShowErrorMessageBox(Req, r.m_Result.Result);
            return;
        }

        // Overload resolution picks the CardRaceRevenge versions from the static type of m_Result.
        // A change to the mirroring must be made in the fight, revenge and record versions alike.
        _InverseTeamSkillLunchArray(r.m_Result);
        _InverseRoundArray(r.m_Result);

        //no need to revert
        BattleDataBridge.Environment.BattleGet = r.m_Result.BattleGet;

        _InverseSkillStateArray(r.m_Result);
        _InverseAtkArray(r.m_Result);
        _InverseDefArray(r.m_Result);
        BattleDataBridge.Environment.MyShopName = r.m_Result.AtkPlayerInfo.ShopName;
        BattleDataBridge.Environment.EnemyShopName = r.m_Result.DefPlayerInfo.ShopName;

        Main.GetInstance().ChangeStage(BattleStage.GetInstance());
        ArenaCardFrame.NeedAPIByPK();
    }

    /// <summary>
    /// Same logic as the CardRaceFight overload: server order is kept, a new object is made per
    /// entry and Sort is mirrored through InverseIndex.
    /// </summary>
    private void _InverseTeamSkillLunchArray(APIResult.CardRaceRevenge _Result)
    {
        int nCount = _Result.TeamSkillLunch.Length;
        BattleDataBridge.Environment.TeamSkillLunch = new APIResult.TeamSkillLunch[nCount];


        int nSort = 0;

        for (int i = 0; i < nCount; ++i)
        {
            BattleDataBridge.Environment.TeamSkillLunch[i] = new APIResult.TeamSkillLunch();
            CopyTeamSkillLunch(ref BattleDataBridge.Environment.TeamSkillLunch[i], _Result.TeamSkillLunch[i]);

            nSort = InverseIndex(_Result.TeamSkillLunch[i].Sort);
            BattleDataBridge.Environment.TeamSkillLunch[i].Sort = nSort;
        }
    }

    /// <summary>
    /// Same fixed-size mirrored fill as the fight version; missing rounds leave low slots null.
    /// </summary>
    private void _InverseRoundArray(APIResult.CardRaceRevenge _Result)
    {
        BattleDataBridge.Environment.Round = new APIResult.Round[MEMBER_COUNT];

        int nCount = _Result.Round.Length;

        int nTarget = 0;
        for (int i = 0; i < nCount; ++i)
        {
            nTarget = InverseIndex(i);
            BattleDataBridge.Environment.Round[nTarget] = new APIResult.Round();
            BattleDataBridge.Environment.Round[nTarget].Winner = _Result.Round[i].Winner;
            _InverseRoundSkillLunchArrayByRevenge(nTarget, _Result.Round[i]);
        }
    }

    /// <summary>
    /// Same body as _InverseRoundSkillLunchArray under a separate name; it writes into the Round
    /// slot that _InverseRoundArray has just created.
    /// </summary>
    private void _InverseRoundSkillLunchArrayByRevenge(int nTarget, APIResult.Round _Result)
    {
        int nCount = _Result.SkillLunch.Length;

        BattleDataBridge.Environment.Round[nTarget].SkillLunch = new APIResult.SkillLunch[nCount];
        
        int nSort = 0;
        for (int i = 0; i < nCount; ++i)
        {
            BattleDataBridge.Environment.Round[nTarget].SkillLunch[i] = new APIResult.SkillLunch();
            CopyRoundSkillLunch(ref BattleDataBridge.Environment.Round[nTarget].SkillLunch[i], _Result.SkillLunch[i]);

            nSort = InverseIndex(BattleDataBridge.Environment.Round[nTarget].SkillLunch[i].Sort);
            BattleDataBridge.Environment.Round[nTarget].SkillLunch[i].Sort = nSort;
        }
    }

    /// <summary>
    /// Revenge version of the SkillState mirroring; unsent slots stay 0.
    /// </summary>
    private void _InverseSkillStateArray(APIResult.CardRaceRevenge _Result)
    {
        BattleDataBridge.Environment.SkillState = new int[MEMBER_COUNT];


        int nCount = _Result.SkillState.Length;

        int nTarget = 0;
        for (int i = 0; i < nCount; ++i)
        {
            nTarget = InverseIndex(i);
            BattleDataBridge.Environment.SkillState[nTarget] = _Result.SkillState[i];
        }
    }

    /// <summary>
    /// Revenge version of the attacker mirroring; null entries leave their mirrored slot null.
    /// </summary>
    private void _InverseAtkArray(APIResult.CardRaceRevenge _Result)
    {
        BattleDataBridge.Environment.AtkRaceTeam = new APIResult.AtkRaceTeam[MEMBER_COUNT];

        int nCount = _Result.AtkRaceTeam.Length;

        int nTarget = 0;
        for (int i = 0; i < nCount; ++i)
        {
            nTarget = InverseIndex(i);

            if (_Result.AtkRaceTeam[i] != null)
            {
                BattleDataBridge.Environment.AtkRaceTeam[nTarget] = new APIResult.AtkRaceTeam();
                CopyAtkRaceTeam(ref BattleDataBridge.Environment.AtkRaceTeam[nTarget], _Result.AtkRaceTeam[i]);
            }
        }
    }

    /// <summary>
    /// Revenge version of the defender mirroring, with the same null-skipping.
    /// </summary>
    private void _InverseDefArray(APIResult.CardRaceRevenge _Result)
    {
        BattleDataBridge.Environment.DefRaceTeam = new APIResult.DefRaceTeam[MEMBER_COUNT];

        int nCount = _Result.DefRaceTeam.Length;

        int nTarget = 0;
        for (int i = 0; i < nCount; ++i)
        {
            nTarget = InverseIndex(i);

            if (_Result.DefRaceTeam[i] != null)
            {
                BattleDataBridge.Environment.DefRaceTeam[nTarget] = new APIResult.DefRaceTeam();
                CopyDefRaceTeam(ref BattleDataBridge.Environment.DefRaceTeam[nTarget], _Result.DefRaceTeam[i]);
            }
        }
    }

    /// <summary>
    /// 作戰紀錄
    /// </summary>
    public void BattleRecord(int RecordID)
    {
        // Loads a stored battle by RecordID; the reply goes to OnCardRaceRecordSuccess.
        CardRaceRecordWebClientRequest req = new CardRaceRecordWebClientRequest(RecordID);

        req.TargetGameObject = gameObject;
        req.SuccessCallback = "OnCardRaceRecordSuccess";
        GameClient.GetGameClient().HandleRequest(req);
    }

    /// <summary>
    /// Rebuilds the Environment from a stored record and enters the battle stage. Unlike fight and
    /// revenge, it marks nothing for refresh.
    /// </summary>
    public void OnCardRaceRecordSuccess(WebClientRequest Req)
    {
        if (m_IsShowLog == true)
        {
            Debug.Log("ArenaUISystem.OnCardRaceRecordSuccess ");
        }
        
        CardRaceRecordWebClientRequest r = Req as CardRaceRecordWebClientRequest;

        if (r.m_Result.Result != WebClientRequest.RESULT_SUCCESS)
        {
            Main.GetInstance().ShowErrorMessageBox(Req, r.m_Result.Result);
            return;
        }

        _InverseTeamSkillLunchArray(r.m_Result);
        _InverseRoundArray(r.m_Result);

        BattleDataBridge.Environment.BattleGet = r.m_Result.BattleGet;

        _InverseSkillStateArray(r.m_Result);
        _InverseAtkArray(r.m_Result);
        _InverseDefArray(r.m_Result);
        BattleDataBridge.Environment.MyShopName = r.m_Result.AtkPlayerInfo.ShopName;
        BattleDataBridge.Environment.EnemyShopName = r.m_Result.DefPlayerInfo.ShopName;
        Main.GetInstance().ChangeStage(BattleStage.GetInstance());
    }

    /// <summary>
    /// Record version of the team-skill copy: order is kept and only Sort is mirrored.
    /// </summary>
    private void _InverseTeamSkillLunchArray(APIResult.CardRaceRecord _Result)
    {
        int nCount = _Result.TeamSkillLunch.Length;
        BattleDataBridge.Environment.TeamSkillLunch = new APIResult.TeamSkillLunch[nCount];


        int nSort = 0;

        for (int i = 0; i < nCount; ++i)
        {
            BattleDataBridge.Environment.TeamSkillLunch[i] = new APIResult.TeamSkillLunch();
            CopyTeamSkillLunch(ref BattleDataBridge.Environment.TeamSkillLunch[i], _Result.TeamSkillLunch[i]);

            nSort = InverseIndex(_Result.TeamSkillLunch[i].Sort);
            BattleDataBridge.Environment.TeamSkillLunch[i].Sort = nSort;
        }
    }

    /// <summary>
    /// Record version of the fixed-size mirrored round fill.
    /// </summary>
    private void _InverseRoundArray(APIResult.CardRaceRecord _Result)
    {
        BattleDataBridge.Environment.Round = new APIResult.Round[MEMBER_COUNT];

        int nCount = _Result.Round.Length;

        int nTarget = 0;
        for (int i = 0; i < nCount; ++i)
        {
            nTarget = InverseIndex(i);
            BattleDataBridge.Environment.Round[nTarget] = new APIResult.Round();
            BattleDataBridge.Environment.Round[nTarget].Winner = _Result.Round[i].Winner;
            _InverseRoundSkillLunchArrayByRecord(nTarget, _Result.Round[i]);
        }
    }

    /// <summary>
    /// Same body as the other round-skill methods, under a separate name for the record path.
    /// </summary>
    private void _InverseRoundSkillLunchArrayByRecord(int nTarget, APIResult.Round _Result)
    {
        int nCount = _Result.SkillLunch.Length;

        BattleDataBridge.Environment.Round[nTarget].SkillLunch = new APIResult.SkillLunch[nCount];

        int nSort = 0;
        for (int i = 0; i < nCount; ++i)
        {
            BattleDataBridge.Environment.Round[nTarget].SkillLunch[i] = new APIResult.SkillLunch();
            CopyRoundSkillLunch(ref BattleDataBridge.Environment.Round[nTarget].SkillLunch[i], _Result.SkillLunch[i]);

            nSort = InverseIndex(BattleDataBridge.Environment.Round[nTarget].SkillLunch[i].Sort);
            BattleDataBridge.Environment.Round[nTarget].SkillLunch[i].Sort = nSort;
        }
    }

    /// <summary>
    /// Record version of the SkillState mirroring.
    /// </summary>
    private void _InverseSkillStateArray(APIResult.CardRaceRecord _Result)
    {
        BattleDataBridge.Environment.SkillState = new int[MEMBER_COUNT];


        int nCount = _Result.SkillState.Length;

        int nTarget = 0;
        for (int i = 0; i < nCount; ++i)
        {
            nTarget = InverseIndex(i);
            BattleDataBridge.Environment.SkillState[nTarget] = _Result.SkillState[i];
        }
    }

    /// <summary>
    /// Record version of the attacker mirroring.
    /// </summary>
    private void _InverseAtkArray(APIResult.CardRaceRecord _Result)
    {
        BattleDataBridge.Environment.AtkRaceTeam = new APIResult.AtkRaceTeam[MEMBER_COUNT];

        int nCount = _Result.AtkRaceTeam.Length;

        int nTarget = 0;
        for (int i = 0; i < nCount; ++i)
        {
            nTarget = InverseIndex(i);

            if (_Result.AtkRaceTeam[i] != null)
            {
                BattleDataBridge.Environment.AtkRaceTeam[nTarget] = new APIResult.AtkRaceTeam();
                CopyAtkRaceTeam(ref BattleDataBridge.Environment.AtkRaceTeam[nTarget], _Result.AtkRaceTeam[i]);
            }
        }
    }

    /// <summary>
    /// Record version of the defender mirroring.
    /// </summary>
    private void _InverseDefArray(APIResult.CardRaceRecord _Result)
    {
        BattleDataBridge.Environment.DefRaceTeam = new APIResult.DefRaceTeam[MEMBER_COUNT];

        int nCount = _Result.DefRaceTeam.Length;

        int nTarget = 0;
        for (int i = 0; i < nCount; ++i)
        {
            nTarget = InverseIndex(i);

            if (_Result.DefRaceTeam[i] != null)
            {
                BattleDataBridge.Environment.DefRaceTeam[nTarget] = new APIResult.DefRaceTeam();
                CopyDefRaceTeam(ref BattleDataBridge.Environment.DefRaceTeam[nTarget], _Result.DefRaceTeam[i]);
            }
        }
    }

    /// <summary>
    /// Takes a ClientRequest rather than a WebClientRequest. On success it shows the finish UI with
    /// the forge scores and then marks the forge frame and missions for refresh; otherwise it shows
    /// the error box.
    /// </summary>
    public void OnVerifyForgeRaceSuccess(ClientRequest Req)
    {
        if (m_IsShowLog == true)
        {
            Debug.Log("ArenaUISystem.OnVerifyForgeRaceSuccess ");
        }
        
        ForgeRaceVerifyWebClientRequest r = Req as ForgeRaceVerifyWebClientRequest;

        if (r.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            ShowArenaFinishUI();
            ArenaForgeFrame.NeedAPIByPK();
            TownUI.NeedMissionAPI();
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, r.m_Result.Result);
        }
    }

    /// <summary>
    /// Only logs when m_IsShowLog is set; no message is shown to the player.
    /// </summary>
    public void OnVerifyForgeRaceFail(ClientRequest Req)
    {
        if (m_IsShowLog == true)
        {
            Debug.Log("ArenaUISystem.OnVerifyForgeRaceFail ");
        }
    }

    /// <summary>
    /// Uses CreatePrefabInCamera rather than AutoCreatePrefabInCamera, then fills the two score
    /// fields from GameClient's forge-race topic and attribute scores.
    /// </summary>
    public void ShowArenaFinishUI()
    {
        GameObject ArenaFinishUIObj = UIHelper.CreatePrefabInCamera("ArenaForgeFinishUI");
        ArenaFinishUI ui = ArenaFinishUIObj.GetComponent <ArenaFinishUI>();
        ui.Score1 = GameClient.GetGameClient().GetForgeRaceScoreTopic();
        ui.Score2 = GameClient.GetGameClient().GetForgeRaceScoreAttrib();
    }

    /// <summary>
    /// Attaches the current arena score from ArenaDataBridge to the request before sending;
    /// OnCardRaceRewardSuccess reads its rewards back from that score object.
    /// </summary>
    public void GetCardRaceReward()
    {
        CardRaceRewardWebClientRequest req = new CardRaceRewardWebClientRequest();

        req.CurrentScore = ArenaDataBridge.GetInstance().GetArenaCurrentScore();
        req.TargetGameObject = gameObject;
        req.SuccessCallback = "OnCardRaceRewardSuccess";

        GameClient.GetGameClient().HandleRequest(req);
    }

    /// <summary>
    /// The displayed rewards come from r.CurrentScore, the object attached when the request was
    /// built, not from m_Result. The reply only decides whether they are shown.
    /// </summary>
    public void OnCardRaceRewardSuccess(WebClientRequest Req)
    {
        if (m_IsShowLog == true)
        {
            Debug.Log("ArenaUISystem.OnCardRaceRewardSuccess");
        }

        CardRaceRewardWebClientRequest r = Req as CardRaceRewardWebClientRequest;

        if (r.m_Result.Result != WebClientRequest.RESULT_SUCCESS)
        {
            Main.GetInstance().ShowErrorMessageBox(Req, r.m_Result.Result);
            return;
        }

        GameObject obj = UIHelper.AutoCreatePrefabInCamera("ArenaCardRewardUI");
        ArenaCardRewardUI rewardui = obj.GetComponent<ArenaCardRewardUI>();
        rewardui.Rewards.Reward1Sprite = r.CurrentScore.Reward1Sprite;
        rewardui.Rewards.Reward1Count = r.CurrentScore.Reward1Count;
        rewardui.Rewards.Reward2Sprite = r.CurrentScore.Reward2Sprite;
        rewardui.Rewards.Reward2Count = r.CurrentScore.Reward2Count;
        rewardui.Rewards.Reward3Sprite = r.CurrentScore.Reward3Sprite;
        rewardui.Rewards.Reward3Count = r.CurrentScore.Reward3Count;

        ArenaCardFrame.NeedAPIByPK();
        TownUI.NeedGetCardsInfo();
    }

    /// <summary>
    /// 由ArenaForge首頁處理回應結果
    /// </summary>
    public void StartForgeReward()
    {
        // Starts the forge, income and asset reward chain.
        GetForgeReward();
    }

    public void GetForgeReward()
    {
        // When the forge race is not finished, nothing is sent and the chain never starts, with no
        // message shown.
        if (GameClient.GetGameClient().IsForgeRaceFinish())
        {
            ForgeRaceRewardWebClientRequest req = new ForgeRaceRewardWebClientRequest();

            req.SuccessCallback = "OnForgeRaceRewardSuccess";
            req.TargetGameObject = gameObject;

            GameClient.GetGameClient().HandleRequest(req);
        }
    }

    /// <summary>
    /// First link of the reward chain. Only a successful forge reply sends the income request; a
    /// failure stops the chain at the error box.
    /// </summary>
    public void OnForgeRaceRewardSuccess(WebClientRequest Req)
    {
        ForgeRaceRewardWebClientRequest r = Req as ForgeRaceRewardWebClientRequest;

        if (r.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            if (m_IsShowLog == true)
            {
                Debug.Log("TownUI.OnForgeRaceRewardSuccess!");
            }

            GetIncomeRaceReward();
            TownUI.NeedGetCardsInfo();
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, r.m_Result.Result);
        }
    }

    /// <summary>
    /// Second link, sent only from OnForgeRaceRewardSuccess.
    /// </summary>
    private void GetIncomeRaceReward()
    {
        IncomeRaceRewardWebClientRequest req = new IncomeRaceRewardWebClientRequest();

        req.SuccessCallback = "OnIncomeRaceRewardSuccess";
        req.TargetGameObject = gameObject;

        GameClient.GetGameClient().HandleRequest(req);
    }

    /// <summary>
    /// On success it continues to the asset reward request; a failure stops the chain before any
    /// reward UI opens.
    /// </summary>
    public void OnIncomeRaceRewardSuccess(WebClientRequest Req)
    {
        IncomeRaceRewardWebClientRequest r = Req as IncomeRaceRewardWebClientRequest;

        if (r.m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            if (m_IsShowLog == true)
            {
                Debug.Log("TownUI.OnIncomeRaceRewardSuccess!");
            }

            GetAssetRaceReward();
            TownUI.NeedGetCardsInfo();
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, r.m_Result.Result);
        }
    }

    /// <summary>
    /// Third link, sent only from OnIncomeRaceRewardSuccess.
    /// </summary>
    private void GetAssetRaceReward()
    {
        AssetRaceRewardWebClientRequest req = new AssetRaceRewardWebClientRequest();

        req.SuccessCallback = "OnAssetRaceRewardSuccess";
        req.TargetGameObject = gameObject;

        GameClient.GetGameClient().HandleRequest(req);
    }

    /// <summary>
    /// End of the chain: it opens the reward UI, which also adds the reward items locally, then
    /// marks the forge frame and cards for refresh.
    /// </summary>
    public void OnAssetRaceRewardSuccess(WebClientRequest Req)
    {
        AssetRaceRewardWebClientRequest r = Req as AssetRaceRewardWebClientRequest;

        if (r.m_Result.Result != WebClientRequest.RESULT_SUCCESS)
        {
            Main.GetInstance().ShowErrorMessageBox(Req, r.m_Result.Result);
            return;
        }

        if (m_IsShowLog == true)
        {
            Debug.Log("TownUI.OnAssetRaceRewardSuccess!");
        }

        OpenArenaRewardUI();

        ArenaForgeFrame.NeedAPIByPK();
        TownUI.NeedGetCardsInfo();
    }

    /// <summary>
    /// Fills frames 0, 1 and 2 with forge, income and asset rewards. Each frame's template is
    /// chosen from the race's NowRank and RankPercent, and its three items are added to GameClient
    /// as it is filled. A missing frame skips that race, items included, and each call adds the
    /// items again.
    /// </summary>
    private void OpenArenaRewardUI()
    {
        string sLogHeader = "ArenaUISystem:OpenArenaRewardUI:";

        GameObject obj = UIHelper.AutoCreatePrefabInCamera("ArenaForgeRewardUI");
        ArenaForgeRewardUI rewardui = obj.GetComponent<ArenaForgeRewardUI>();

        if (rewardui == null)
        {
            // Returning here means no reward items are added at all.
            Debug.LogError(sLogHeader + "_RewardUI is null");
            return;
        }

        // Forge Reward
        ArenaForgeRewardFrame Reward = rewardui.GetRewardFrame(0);
        if (Reward != null)
        {            
            // Rank and percent are read from GameClient's current forge data, so they must already
            // be up to date when this runs.
            int nRank = GameClient.GetGameClient().ForgeRace.PlayerForgeRace.NowRank;
            int nPercent = GameClient.GetGameClient().ForgeRace.PlayerForgeRace.RankPercent;
            ForgeRaceRewardTemplate template = ArenaDataBridge.GetInstance().GetMyForgeRaceReward(nRank, nPercent);

            // Items are added at display time rather than on the reward reply, so the same counts
            // the frame shows are the ones granted.
            GameClient.GetGameClient().AddItemByItemID(template.RewardID1, (int)template.RewardNUM1);
            GameClient.GetGameClient().AddItemByItemID(template.RewardID2, (int)template.RewardNUM2);
            GameClient.GetGameClient().AddItemByItemID(template.RewardID3, (int)template.RewardNUM3);

            Reward.RankString = GameClient.GetGameClient().GetNowRankString(nRank, nPercent);
            Reward.ItemID1 = (int)template.RewardID1;
            Reward.ItemCount1 = (int)template.RewardNUM1;
            Reward.ItemID2 = (int)template.RewardID2;
            Reward.ItemCount2 = (int)template.RewardNUM2;
            Reward.ItemID3 = (int)template.RewardID3;
            Reward.ItemCount3 = (int)template.RewardNUM3;
        }

        // Income Reward
        Reward = rewardui.GetRewardFrame(1);
        if (Reward != null)
        {            
            // Income rewards follow the same pattern, read from IncomeRace.PlayerIncomeRace.
            int nRank = GameClient.GetGameClient().IncomeRace.PlayerIncomeRace.NowRank;
            int nPercent = GameClient.GetGameClient().IncomeRace.PlayerIncomeRace.RankPercent;
            IncomeRaceRewardTemplate template = ArenaDataBridge.GetInstance().GetMyIncomeRaceReward(nRank, nPercent);

            GameClient.GetGameClient().AddItemByItemID(template.RewardID1, (int)template.RewardNUM1);
            GameClient.GetGameClient().AddItemByItemID(template.RewardID2, (int)template.RewardNUM2);
            GameClient.GetGameClient().AddItemByItemID(template.RewardID3, (int)template.RewardNUM3);

            Reward.RankString = GameClient.GetGameClient().GetNowRankString(nRank, nPercent);
            Reward.ItemID1 = (int)template.RewardID1;
            Reward.ItemCount1 = (int)template.RewardNUM1;
            Reward.ItemID2 = (int)template.RewardID2;
            Reward.ItemCount2 = (int)template.RewardNUM2;
            Reward.ItemID3 = (int)template.RewardID3;
            Reward.ItemCount3 = (int)template.RewardNUM3;
        }

        // Asset Reward
        Reward = rewardui.GetRewardFrame(2);
        if (Reward != null)
        {            
            // Asset rewards follow the same pattern, read from AssetRace.PlayerAssetRace.
            int nRank = GameClient.GetGameClient().AssetRace.PlayerAssetRace.NowRank;
            int nPercent = GameClient.GetGameClient().AssetRace.PlayerAssetRace.RankPercent;
            AssetRaceRewardTemplate template = ArenaDataBridge.GetInstance().GetMyAssetRaceReward(nRank, nPercent);

            GameClient.GetGameClient().AddItemByItemID(template.RewardID1, (int)template.RewardNUM1);
            GameClient.GetGameClient().AddItemByItemID(template.RewardID2, (int)template.RewardNUM2);
            GameClient.GetGameClient().AddItemByItemID(template.RewardID3, (int)template.RewardNUM3);

            Reward.RankString = GameClient.GetGameClient().GetNowRankString(nRank, nPercent);
            Reward.ItemID1 = (int)template.RewardID1;
            Reward.ItemCount1 = (int)template.RewardNUM1;
            Reward.ItemID2 = (int)template.RewardID2;
            Reward.ItemCount2 = (int)template.RewardNUM2;
            Reward.ItemID3 = (int)template.RewardID3;
            Reward.ItemCount3 = (int)template.RewardNUM3;
        }
    }

    //QA test output
    public void OpenArenaRewardUIByTrain()
    {
        // Display-only version with fixed ranks of 3, 2 and 1 and RankPercent -1 for forge, income
        // and asset. It never calls AddItemByItemID, so nothing is granted.
        GameObject obj = UIHelper.AutoCreatePrefabInCamera("ArenaForgeRewardUI");
        ArenaForgeRewardUI rewardui = obj.GetComponent<ArenaForgeRewardUI>();

        ArenaForgeRewardFrame Reward = rewardui.GetRewardFrame(0);
        int nRank = 3;
        int nPercent = -1;
        ForgeRaceRewardTemplate template = ArenaDataBridge.GetInstance().GetMyForgeRaceReward(nRank, nPercent);
        Reward.RankString = GameClient.GetGameClient().GetNowRankString(nRank, nPercent);
        Reward.ItemID1 = (int)template.RewardID1;
        Reward.ItemCount1 = (int)template.RewardNUM1;
        Reward.ItemID2 = (int)template.RewardID2;
        Reward.ItemCount2 = (int)template.RewardNUM2;
        Reward.ItemID3 = (int)template.RewardID3;
        Reward.ItemCount3 = (int)template.RewardNUM3;

        Reward = rewardui.GetRewardFrame(1);
        nRank = 2;
        nPercent = -1;
        IncomeRaceRewardTemplate template2 = ArenaDataBridge.GetInstance().GetMyIncomeRaceReward(nRank, nPercent);
        Reward.RankString = GameClient.GetGameClient().GetNowRankString(nRank, nPercent);
        Reward.ItemID1 = (int)template2.RewardID1;
        Reward.ItemCount1 = (int)template2.RewardNUM1;
        Reward.ItemID2 = (int)template2.RewardID2;
        Reward.ItemCount2 = (int)template2.RewardNUM2;
        Reward.ItemID3 = (int)template2.RewardID3;
        Reward.ItemCount3 = (int)template2.RewardNUM3;

        Reward = rewardui.GetRewardFrame(2);
        nRank = 1;
        nPercent = -1;
        AssetRaceRewardTemplate template3 = ArenaDataBridge.GetInstance().GetMyAssetRaceReward(nRank, nPercent);
        Reward.RankString = GameClient.GetGameClient().GetNowRankString(nRank, nPercent);
        Reward.ItemID1 = (int)template3.RewardID1;
        Reward.ItemCount1 = (int)template3.RewardNUM1;
        Reward.ItemID2 = (int)template3.RewardID2;
        Reward.ItemCount2 = (int)template3.RewardNUM2;
        Reward.ItemID3 = (int)template3.RewardID3;
        Reward.ItemCount3 = (int)template3.RewardNUM3;
    }

    public void DebugTestPKRankReward()
    {
        // Cycles the rank from 1 to 10: the first call gives 1, the tenth gives 10 and the
        // eleventh wraps back to 1. The range check also resets a value that was changed elsewhere
        // to outside 1 to 10.
        m_nDebugTestPKRankRewardFlag++;
        if (m_nDebugTestPKRankRewardFlag < 1 || m_nDebugTestPKRankRewardFlag > 10)
        {
            m_nDebugTestPKRankRewardFlag = 1;
        }

        // Writes over GameClient's real rank data for all three races, so the values stay changed
        // after this call returns.
        GameClient.GetGameClient().ForgeRace.PlayerForgeRace.NowRank = m_nDebugTestPKRankRewardFlag;
        GameClient.GetGameClient().ForgeRace.PlayerForgeRace.RankPercent = -1;

        GameClient.GetGameClient().IncomeRace.PlayerIncomeRace.NowRank = m_nDebugTestPKRankRewardFlag;
        GameClient.GetGameClient().IncomeRace.PlayerIncomeRace.RankPercent = -1;

        GameClient.GetGameClient().AssetRace.PlayerAssetRace.NowRank = m_nDebugTestPKRankRewardFlag;
        GameClient.GetGameClient().AssetRace.PlayerAssetRace.RankPercent = -1;

        // OpenArenaRewardUI adds the rewarded items, so each test press grants items as well as
        // showing them.
        OpenArenaRewardUI();
    }

    /// <summary>
    /// Static, so the cycle position is shared by all instances and carries over between calls.
    /// </summary>
    public static int m_nDebugTestPKRankRewardFlag = 0;

    public void DebugTestPKPercentReward()
    {
        // Cycles the percent from 1 to 100, setting the rank to the percent plus 10. The third
        // call, for example, gives percent 3 and rank 13.
        m_nDebugTestPKPercentRewardFlag++;
        if (m_nDebugTestPKPercentRewardFlag < 1 || m_nDebugTestPKPercentRewardFlag > 100)
        {
            m_nDebugTestPKPercentRewardFlag = 1;
        }

        GameClient.GetGameClient().ForgeRace.PlayerForgeRace.NowRank = m_nDebugTestPKPercentRewardFlag + 10;
        GameClient.GetGameClient().ForgeRace.PlayerForgeRace.RankPercent = m_nDebugTestPKPercentRewardFlag;

        GameClient.GetGameClient().IncomeRace.PlayerIncomeRace.NowRank = m_nDebugTestPKPercentRewardFlag + 10;
        GameClient.GetGameClient().IncomeRace.PlayerIncomeRace.RankPercent = m_nDebugTestPKPercentRewardFlag;

        GameClient.GetGameClient().AssetRace.PlayerAssetRace.NowRank = m_nDebugTestPKPercentRewardFlag + 10;
        GameClient.GetGameClient().AssetRace.PlayerAssetRace.RankPercent = m_nDebugTestPKPercentRewardFlag;

        OpenArenaRewardUI();
    }

    /// <summary>
    /// Static counter for the percent cycle, kept separate from the rank cycle.
    /// </summary>
    public static int m_nDebugTestPKPercentRewardFlag = 0;

    /// <summary>
    /// 取得當時排名是否重新和對手PK
    /// </summary>
    private void LoginIncomeRaceByReward()
    {
        // Starts a second chain: income login, then asset login, then the reward UI. Unlike the
        // reward requests, it sets a FailCallback as well.
        IncomeRaceLoginWebClientRequest req = new IncomeRaceLoginWebClientRequest();

        req.TargetGameObject = gameObject;
        req.SuccessCallback = "OnIncomeLoginSuccess";
        req.FailCallback = "OnIncomeRaceLoginFail";

        GameClient.GetGameClient().HandleRequest(req);
    }

    /// <summary>
    /// Syncs the income data into ArenaDataBridge before starting the asset login, so the income
    /// values are in place when OpenArenaRewardUI reads them.
    /// </summary>
    public void OnIncomeLoginSuccess(WebClientRequest Req)
    {
        string sLogHeader = "ArenaUISystem:OnIncomeLoginSuccess:";
        if (m_IsShowLog == true)
        {
            Debug.Log(sLogHeader);
        }

        IncomeRaceLoginWebClientRequest r = Req as IncomeRaceLoginWebClientRequest;

        if (r.m_Result.Result != WebClientRequest.RESULT_SUCCESS)
        {
            Main.GetInstance().ShowErrorMessageBox(Req, r.m_Result.Result);
            return;
        }

        ArenaDataBridge.GetInstance().SyncIncomeDataFromGameClient();
        LoginAssetRaceByReward();
    }

    /// <summary>
    /// Takes no parameters, unlike the success handlers, and shows the string-table message keyed
    /// "INCOME_RACE_LOGIN_FAIL".
    /// </summary>
    public void OnIncomeRaceLoginFail()
    {
        string sLogHeader = "ArenaUISystem:OnIncomeRaceLoginFail:";
        if (m_IsShowLog == true)
        {
            Debug.Log(sLogHeader);
        }

        Main.GetInstance().ShowStringTableMessageBox("INCOME_RACE_LOGIN_FAIL");
    }

    /// <summary>
    /// 取得當時排名是否重新和對手PK
    /// </summary>
    private void LoginAssetRaceByReward()
    {
        // Second login step, sent only after a successful income login.
        AssetRaceLoginWebClientRequest req = new AssetRaceLoginWebClientRequest();

        req.TargetGameObject = gameObject;
        req.SuccessCallback = "OnAssetLoginSuccess";
        req.FailCallback = "OnAssetRaceLoginFail";

        GameClient.GetGameClient().HandleRequest(req);
    }

    /// <summary>
    /// Syncs the asset data and then opens the reward UI. An error result stops the chain at the
    /// error box without opening it.
    /// </summary>
    public void OnAssetLoginSuccess(WebClientRequest Req)
    {
        string sLogHeader = "ArenaUISystem:OnAssetLoginSuccess:";
        if (m_IsShowLog == true)
        {
            Debug.Log(sLogHeader);
        }

        AssetRaceLoginWebClientRequest r = Req as AssetRaceLoginWebClientRequest;

        if (r.m_Result.Result != WebClientRequest.RESULT_SUCCESS)
        {
            Main.GetInstance().ShowErrorMessageBox(Req, r.m_Result.Result);
            return;
        }

        ArenaDataBridge.GetInstance().SyncAssetDataFromGameClient();
        OpenArenaRewardUI();
    }

    /// <summary>
    /// Shows the string-table message keyed "Asset_RACE_LOGIN_FAIL"; the reward UI is not opened.
    /// </summary>
    public void OnAssetRaceLoginFail()
    {
        string sLogHeader = "ArenaUISystem:OnAssetRaceLoginFail:";
        if (m_IsShowLog == true)
        {
            Debug.Log(sLogHeader);
        }

        Main.GetInstance().ShowStringTableMessageBox("Asset_RACE_LOGIN_FAIL");
    }

    #endregion
}
