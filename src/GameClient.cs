/*
 * Keeps the client-side copy of the player's game state and the helpers that read and change it. A
 * server `PlayerInfo` record is stored in `PlayerInfoData`, and `InitConvertArrayToList` splits
 * its pipe- and comma-encoded strings into typed lists. The `Find`, `Update`, `Add`, `New` and
 * `Remove` helpers then change those lists and fields locally so they mirror what the server did.
 * `VerifyClientData` compares them field by field against a fresh server record and logs every
 * difference. Race timers and HP regeneration are measured against server time, which is the local
 * clock shifted by `ServerDeltaTime`. `Start` must register the singleton, and `PlayerInfoData`
 * and the lists must be filled, before most helpers run, because they read through
 * `GetGameClient()` and dereference the lists without null checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using EntityLibrary;

public class GameClient : WebGameClient
{
    /// <summary>
    /// Prefix joined with a method name to build log prefixes such as "GameClient CalcStarLimit:",
    /// so every message from this class can be told apart in the console.
    /// </summary>
    private const string LOG_SCOPE = "GameClient ";

    /// <summary>
    /// Chosen in the inspector; `Start` reads it once to pick which gateway address goes to
    /// `SetAPIAddress`, so changing it after `Start` has no effect on the endpoint.
    /// </summary>
    public bool m_UseOfficialServer = false;

    /// <summary>
    /// Length of a forge race in days. `GetForgeEndTime` adds it to the race start time, and
    /// `_CalcRemainDay` and `GetDayIndex` use it to cap and map the day index into the range 0 to
    /// ForgeRaceDays-1.
    /// </summary>
    public const int ForgeRaceDays = 3;
    /// <summary>
    /// Length of a card race in days; `GetCardRaceEndTime` adds it to the card race start time to
    /// get the end moment.
    /// </summary>
    public const int CardRaceDays = 3;

    /// <summary>
    /// Shared click cooldown flag. `CheckButtonCD` sets it and `Update` clears it once
    /// `m_ButtonCDTimer` passes `m_ButtonCDTime`, so while it is true callers treat button presses
    /// as blocked.
    /// </summary>
    [HideInInspector]
    public bool m_ButtonCD = false;
    /// <summary>
    /// Cooldown length in seconds and the time gathered toward it; the timer is reset to zero
    /// whenever the cooldown ends.
    /// </summary>
    private float m_ButtonCDTime = 2.0f;
    private float m_ButtonCDTimer = 0.0f;

    /// <summary>
    /// Windows file-time value written by `UpdateTimeStamp`. It stays zero until that is called,
    /// and `TimeStamp` and `Sign` read it, so `UpdateTimeStamp` should run before a signature is
    /// built.
    /// </summary>
    protected long m_TimeStamp;

    [NonSerialized]
    [HideInInspector]
    public APIResult.PlayerInfo PlayerInfoData;

    [NonSerialized]
    [HideInInspector]
    public Dictionary<int, int> FBPostInfoMap = new Dictionary<int, int>();

    [NonSerialized]
    [HideInInspector]
    public List<APIResult.GeneralItemStr> GeneralItemStrList;

    [NonSerialized]
    [HideInInspector]
    public List<APIResult.BuildingStr> BuildingStrList;

    [NonSerialized]
    [HideInInspector]
    public List<APIResult.IronStr> IronStrList;

    [NonSerialized]
    [HideInInspector]
    public List<APIResult.HammerStr> HammerStrList;

    [NonSerialized]
    [HideInInspector]
    public List<APIResult.WeaponRankStr> WeaponRankStrList;

    [NonSerialized]
    [HideInInspector]
    public List<APIResult.MaterialStr> MaterialStrList = new List<APIResult.MaterialStr>();

    [NonSerialized]
    [HideInInspector]
    public List<APIResult.HangSellArm> HangSellArmList;

    [NonSerialized]
    [HideInInspector]
    public List<APIResult.ArmsBuff> ArmsBuffList;

    [NonSerialized]
    [HideInInspector]
    public List<APIResult.ArmCollect> ArmCollectList;

    [NonSerialized]
    [HideInInspector]
    public List<APIResult.NpcMorale> NpcMoraleList;

    [NonSerialized]
    [HideInInspector]
    public DateTime HpUpdateTime = System.DateTime.Now;

    [NonSerialized]
    [HideInInspector]
    public DateTime HangSellTime = System.DateTime.Now;

    [NonSerialized]
    [HideInInspector]
    public int HangSellMoney = 0;

    [NonSerialized]
    [HideInInspector]
    public int ServerDeltaTime;

    [NonSerialized]
    [HideInInspector]
    public List<int> AtkTeamList;

    [NonSerialized]
    [HideInInspector]
    public List<int> DefTeamList;

    [NonSerialized]
    [HideInInspector]
    public List<int> AdvTeamList;

    [NonSerialized]
    [HideInInspector]
    public List<APIResult.CardsData> CardsDataList;

    [NonSerialized]
    [HideInInspector]
    public Dictionary<int, APIResult.MyBraveAdv> MyBraveMap = new Dictionary<int, APIResult.MyBraveAdv>();

    [NonSerialized]
    [HideInInspector]
    public Dictionary<int, APIResult.FriBraveAdv> FriBraveMap = new Dictionary<int, APIResult.FriBraveAdv>();

    [NonSerialized]
    [HideInInspector]
    public List<APIResult.SystemMail> SystemMailList;

    [NonSerialized]
    [HideInInspector]
    public List<APIResult.MissionData> MissionDataList;

    [NonSerialized]
    [HideInInspector]
    public List<APIResult.PacketInfo> PacketInfoList;

    [NonSerialized]
    [HideInInspector]
    public Dictionary<uint, APIResult.SocialListInfo> SocialListMap = new Dictionary<uint, APIResult.SocialListInfo>();

    [NonSerialized]
    [HideInInspector]
    public Dictionary<int, APIResult.SocialMailData> SocialMailInfoMap = new Dictionary<int, APIResult.SocialMailData>();

    [NonSerialized]
    [HideInInspector]
    public Dictionary<uint, APIResult.SocialStranger> SocialStrangerListMap = new Dictionary<uint, APIResult.SocialStranger>();

    [NonSerialized]
    [HideInInspector]
    public int RewardFlag;

    [NonSerialized]
    [HideInInspector]
    public int InviteCount;

    [NonSerialized]
    [HideInInspector]
    public int CreatePlayerResult;

    [NonSerialized]
    [HideInInspector]
    public int CreatePlayerBindingRwdFlag;

    [NonSerialized]
    [HideInInspector]
    public BroadcastData m_BroadcastData = new BroadcastData();

    [NonSerialized]
    [HideInInspector]
    public List<uint> ReadAnnouncementIDList;

    [NonSerialized]
    [HideInInspector]
    public bool IsShowMessage = true;

    [NonSerialized]
    [HideInInspector]
    public bool IsShowDialogue = true;

    [NonSerialized]
    [HideInInspector]
    public bool m_bIsMobileVibrate;

    [NonSerialized]
    [HideInInspector]
    public List<int> ReadMissionIDList;

    [NonSerialized]
    [HideInInspector]
    public bool m_ShownFBPageByLoginReward = false;

    /// <summary>
    /// Last computed server time; `Update` refreshes it every frame and `GetServerNow` recomputes
    /// it on demand.
    /// </summary>
    private System.DateTime  m_ServerNow = System.DateTime.Now;

    /// <summary>
    /// Singleton slot filled by the first `GameClient` to run `Start`; later instances destroy
    /// their game object instead of replacing it.
    /// </summary>
    private static GameClient s_Instance = null;

    public void LogFlag()
    {
        UnityEngine.Debug.Log("GameClient LogFlag:start");
        UnityEngine.Debug.Log("m_UseOfficialServer=" + m_UseOfficialServer);
        UnityEngine.Debug.Log("GameClient LogFlag:end");
    }

    /// <summary>
    /// Returns the registered singleton, which is null until the first `Start`. Many instance
    /// methods here go through it, so they act on the singleton's lists rather than necessarily on
    /// `this`.
    /// </summary>
    public static GameClient GetGameClient()
    {
        return s_Instance;
    }

    public string AccountUID
    {
        get;
        set;
    }

    public string Key
    {
        get;
        set;
    }

    public string TimeStamp
    {
        get
        {
            return m_TimeStamp.ToString();
        }
    }

    /// <summary>
    /// Request signature made by hashing `AccountUID`, the current `TimeStamp` and `Key` joined in
    /// that order. A null `AccountUID` or `Key` joins as an empty string, and the result changes
    /// whenever `UpdateTimeStamp` runs.
    /// </summary>
    public string Sign
    {
        get
        {
            return MD5(AccountUID + TimeStamp + Key);
        }
    }

    public void UpdateTimeStamp()
    {
        // `ToFileTime` counts 100-nanosecond intervals since the start of 1601 UTC, so each call
        // normally gives a new, larger value and therefore a new `Sign`.
        m_TimeStamp = DateTime.Now.ToFileTime();
    }

    public DateTime GetServerNow()
    {
        // Recomputed from the local clock on every call rather than returning the cached value, so
        // callers between frames get the current moment.
        m_ServerNow = System.DateTime.Now;
        m_ServerNow = m_ServerNow.AddSeconds(ServerDeltaTime);
        return m_ServerNow;
    }

    void Start()
    {
        // Chooses the gateway before any request can be sent; `SetAPIAddress` is inherited from
        // `WebGameClient`.
        if (m_UseOfficialServer)
        {
            SetAPIAddress("http://api.weaponshop.example/weaponShopApp/GateWay.php");
        }
        else
        {
            SetAPIAddress("http://203.0.113.10/MWSAPPPrj/GateWay.php");
        }

        // Offline mode swaps in `OfflineWebRequestHandler` after the address is set, so requests
        // go through that handler instead.
        if (Main.ENABLE_OFFLINE_MODE)
        {
            if (m_IsShowLog)
            {
                UnityEngine.Debug.Log("Start Offine");
            }

            m_RequestHandler = new OfflineWebRequestHandler();
        }

        // The first instance is kept across scene loads and registered; a second instance logs an
        // error and destroys its own game object. The string table load below runs in both
        // branches.
        if (s_Instance == null)
        {
            GameObject.DontDestroyOnLoad(gameObject);
            s_Instance = this;
            if (m_IsShowLog)
            {
                UnityEngine.Debug.Log("GameClient start!");
            }
        }
        else
        {
            UnityEngine.Debug.LogError("You should only have one gameClient at the same time.");
            UnityEngine.Object.Destroy(this.gameObject);
        }

        // :state,init
        if (!EntityLibrary.TableManager.LoadStaticStringByLoadingTable(TableLoader.GetTableMemoryStreamByResourcesLoad("StaticStringByLoading")))
        {
            // A failed load is only logged; `StringTranslatorByLoading.OnInit` still runs next, so
            // startup continues without the table contents.
            UnityEngine.Debug.LogError("LoadStaticStringByLoading fail");
        }

        StringTranslatorByLoading.OnInit();
        // :state,init

    }

    void Update()
    {
        // Caches server time once per frame so readers of `m_ServerNow` see a value at most one
        // frame old.
        m_ServerNow = System.DateTime.Now;
        m_ServerNow = m_ServerNow.AddSeconds(ServerDeltaTime);

        // :state,button_cd
        if (m_ButtonCD)
        {
            // Adds frame time until the total strictly exceeds `m_ButtonCDTime`. At 60 frames per
            // second each frame adds about 0.0167, so the two-second cooldown clears after roughly
            // 121 frames.
            m_ButtonCDTimer += UnityEngine.Time.deltaTime;

            if (m_ButtonCDTimer > m_ButtonCDTime)
            {
                m_ButtonCD = false;
                m_ButtonCDTimer = 0;
            }
        }
        // :state,button_cd
    }

    // :state,GM
#region GM

    private bool InitOfflineTestData()
    {
        // Seeds fixed local test values, but only after `Main` reports the tables loaded, because
        // the morale and item helpers below look up table data; otherwise it returns false without
        // changing anything.
        if(!Main.GetInstance().IsLoadTableFinish)
        {
            return false;
        }

        // :State,spec_bonus,
        PlayerInfoData.NowFriBrave = 1;
        PlayerInfoData.NowMyBrave  = 1;
        PlayerInfoData.FriBrave    = 5;
        PlayerInfoData.MyBrave     = 6;
        // `UpdateGeneralItemStrCount` goes through `FindGeneralItemStrByList`, which adds a zero
        // entry for an unknown id, so these calls create items 4, 5, 11 and 12 if they are absent.
        UpdateGeneralItemStrCount(4u, 77);

        {
            UpdateGeneralItemStrCount(5u, 55);
            UpdateGeneralItemStrCount(11u, 11);
            UpdateGeneralItemStrCount(12u, 22);
        }

        // Adds hang-sell arms; the first one added to an empty list also stamps `HangSellTime`,
        // and an id already present is rejected with an error.
        NewHangSellArmByList(101020000, 5);
        NewHangSellArmByList(103020000, 7);
        // These updaters only change existing entries; an id missing from the list is logged as an
        // error and skipped, not created.
        UpdateArmsBuffFlag(1, 0);
        UpdateArmCollectCount(101020000, 0);
        UpdateArmCollectCount(103020000, 0);
        UpdateArmCollectCount(102020000, 0);

        // `UpdateNpcMoraleCount` uses `FindNpcMoraleByList`, which creates a default morale entry
        // from the level table for an NPC that has none, so these ids get entries before the
        // counts are set.
        UpdateNpcMoraleCount(1, 80);
        UpdateNpcMoraleCount(2, 300);
        UpdateNpcMoraleCount(3, 941);
        UpdateNpcMoraleCount(4, 800);
        UpdateNpcMoraleCount(5, 100);
        UpdateNpcMoraleCount(6, 600);

        return true;
    }
#endregion GM
    // :state,GM

    public void InitConvertArrayToList()
    {
        // Each parse builds a new list and replaces the field, so any reference taken earlier to
        // an old list stops seeing later updates.
        GeneralItemStrList = GetGeneralItemStrList(PlayerInfoData.GeneralItemStr);
        BuildingStrList = GetBuildingStrList(PlayerInfoData.BuildingStr);
        IronStrList = GetIronStrList(PlayerInfoData.IronStr);
        HammerStrList = GetHammerStrList(PlayerInfoData.HammerStr);
        WeaponRankStrList = GetWeaponRankStrList(PlayerInfoData.WeaponRankStr);
        MaterialStrList = GetMaterialStrList(PlayerInfoData.MaterialStr);
        HangSellArmList = GetHangSellArmList(PlayerInfoData.HangSellArm);
        ArmsBuffList = GetArmsBuffList(PlayerInfoData.ArmsBuff);
        ArmCollectList = GetArmCollectList(PlayerInfoData.ArmCollect);
        NpcMoraleList = GetNpcMoraleList(PlayerInfoData.NpcMorale);
        // Team strings use '|' between member ids; `QuamezoHelper.GetTempListInverse` turns them
        // into int lists in the order it returns.
        AtkTeamList = QuamezoHelper.GetTempListInverse<int>(PlayerInfoData.AtkTeam, '|');
        DefTeamList = QuamezoHelper.GetTempListInverse<int>(PlayerInfoData.DefTeam, '|');
        AdvTeamList = QuamezoHelper.GetTempListInverse<int>(PlayerInfoData.AdvTeam, '|');
        // Runs after `MaterialStrList` has been rebuilt, so `MaterialManager` sees the new
        // material counts.
        MaterialManager.Instance.GetMaterialUpgradeList();

        // :state,debug
        DebugCheckMaterialList();
        // :state,debug
    }

    public List<APIResult.CardsData> ArrayTransFormCardsDataList(APIResult.CardsData[] CardsInfoArray)
    {
        // `OfType` drops null elements and `ToList` builds a new list, so the result is never the
        // caller's array. A null array throws.
        return CardsInfoArray.OfType<APIResult.CardsData>().ToList();
    }

    public void SetCardsDataList(APIResult.CardsData[] CardsInfoArray)
    {
        CardsDataList = ArrayTransFormCardsDataList(CardsInfoArray);
        // Kept in step so `PlayerInfoData.NowCards` always equals the list count after this call.
        GetGameClient().PlayerInfoData.NowCards = CardsDataList.Count;
    }

    public void AddRangeCardsDataList(List<APIResult.CardsData> AddRangeCardsDataList)
    {
        // Needs `CardsDataList` already set by `SetCardsDataList`; it appends without checking for
        // ids already present.
        CardsDataList.AddRange(AddRangeCardsDataList);
        GetGameClient().PlayerInfoData.NowCards = CardsDataList.Count;
    }

    public APIResult.CardsData FindCardsData(int ID)
    {
        // A linear scan that returns the first card with a matching `Id`. A missing list is logged
        // as an error and gives null, the same result as an id that is not found.
        if (CardsDataList == null)
        {
            UnityEngine.Debug.LogError("CardsDataList == null");
            return null;
        }

        for (int i = 0; i < CardsDataList.Count; ++i)
        {
            if (CardsDataList[i].Id == ID)
            {
                return CardsDataList[i];
            }
        }

        return null;
    }

    public int GetCardsDataListCount()
    {
        // Returns zero when no card list has been loaded, so callers can count cards safely before
        // `SetCardsDataList`.
        if (CardsDataList == null)
        {
            return 0;
        }

        return CardsDataList.Count;
    }

    public void RemoveCardsData(int ID)
    {
        // `FindCardsData` does the lookup. An unknown id logs an error and leaves both the list
        // and `NowCards` unchanged.
        APIResult.CardsData _Temp = FindCardsData(ID);

        if (_Temp == null)
        {
            UnityEngine.Debug.LogError("GameClient RemoveCardsData, _Temp == null, ID:" + ID);
            return;
        }

        CardsDataList.Remove(_Temp);

        GetGameClient().PlayerInfoData.NowCards = CardsDataList.Count;
    }

    public void GetWeaponData(APIResult.CardsData F_CardsData, out uint WeaponID)
    {
        // `Weapon` is a comma-separated string whose first field is the weapon id; for example,
        // "1203,5" yields 1203. The output starts at 0 so every early return reports no weapon.
        WeaponID = 0;

        if (F_CardsData == null)
        {
            UnityEngine.Debug.LogError("F_CardsData == null");
            return;
        }

        // An empty `Weapon` string means no weapon and returns 0 without logging.
        if (F_CardsData.Weapon == string.Empty)
        {
            return;
        }

        string[] _Array = F_CardsData.Weapon.Split(',');

        if (_Array.Length == 0)
        {
            UnityEngine.Debug.LogError("_Array.Length == 0");
            return;
        }

        // If the parse fails, `TryParse` sets the output to 0, so callers see no weapon as well as
        // the logged error.
        if (!uint.TryParse(_Array[0], out WeaponID))
        {
            UnityEngine.Debug.LogError("!uint.TryParse(_Array[0], out WeaponID)");
            return;
        }
    }

    public void SetWeaponData(APIResult.CardsData F_CardsData, uint WeaponID)
    {
        // Replaces only the first comma field of `Weapon` and leaves the other fields as they
        // were.
        if (F_CardsData == null)
        {
            UnityEngine.Debug.LogError("F_CardsData == null");
            return;
        }

        // An empty `Weapon` string is left unchanged, so this method cannot give a weapon to a
        // card that has none recorded.
        if (F_CardsData.Weapon == string.Empty)
        {
            return;
        }

        string[] _Array = F_CardsData.Weapon.Split(',');

        if (_Array.Length == 0)
        {
            if (WebGameClient.m_IsShowLog)
            {
                UnityEngine.Debug.Log("F_CardsData.Weapon:" + F_CardsData.Weapon);
            }

            F_CardsData.Weapon = WeaponID.ToString();
            if (WebGameClient.m_IsShowLog)
            {
                UnityEngine.Debug.Log("F_CardsData.Weapon:" + F_CardsData.Weapon);
            }
            return;
        }

        // Writes the new id into the first field before the fields are joined back together.
        _Array[0] = WeaponID.ToString();

        string _TempString = string.Empty;

        // Joins every field with a trailing comma, unlike the skill strings; for example, "1203,5"
        // set to 77 becomes "77,5,".
        for (int i = 0; i < _Array.Length; i++)
        {
            _TempString += _Array[i] + ",";
        }

        F_CardsData.Weapon = _TempString;

        if (WebGameClient.m_IsShowLog)
        {
            UnityEngine.Debug.Log("F_CardsData.Weapon:" + F_CardsData.Weapon);
        }
    }

    // :state,skill

    public uint GetSkillData(APIResult.CardsData F_CardsData, int SkillIndex)
    {
        // Short form that returns only the template id, which is 0 whenever the full overload
        // could not parse the slot.
        uint CardSkillTemplateID;
        int SkillLV;
        int SkillExp;
        GetSkillData(F_CardsData, SkillIndex, out CardSkillTemplateID, out SkillLV, out SkillExp);
        return CardSkillTemplateID;
    }


    public bool GetSkillData(APIResult.CardsData F_CardsData, int SkillIndex, out uint CardSkillTemplateID, out int SkillLV, out int SkillExp)
    {
        // Outputs start at zero so callers get zeros on failure. A later failure can still leave
        // an earlier field parsed, so callers should check the return value rather than the
        // outputs.
        CardSkillTemplateID = 0;
        SkillLV = 0;
        SkillExp = 0;

        string _Data = string.Empty;

        // Each skill slot is a "template,level,exp" string; for example, "3001,2,150" gives 3001,
        // level 2 and 150 experience. A `SkillIndex` matching none of the three cases leaves
        // `_Data` empty.
        switch ((ECardSkillIndex)SkillIndex)
        {
            case ECardSkillIndex.ECSI_1:
                _Data = F_CardsData.Skill1;
                break;
            case ECardSkillIndex.ECSI_2:
                _Data = F_CardsData.Skill2;
                break;
            case ECardSkillIndex.ECSI_3:
                _Data = F_CardsData.Skill3;
                break;
        }

        // An empty string splits into one field, so an empty or unmatched slot fails the
        // three-field check below and returns false.
        string[] _Array = _Data.Split(',');

        if (_Array.Length != 3)
        {
            UnityEngine.Debug.LogError("_Array.Length != 3 ,_Data:" + _Data + " , SkillIndex:" + SkillIndex);
            return false;
        }

        if (!uint.TryParse(_Array[0], out CardSkillTemplateID))
        {
            UnityEngine.Debug.LogError("!uint.TryParse(_Array[0], out SkillID)");
            return false;
        }

        if (!int.TryParse(_Array[1], out SkillLV))
        {
            UnityEngine.Debug.LogError("!int.TryParse(_Array[1], out SkillLV)");
            return false;
        }

        if (!int.TryParse(_Array[2], out SkillExp))
        {
            UnityEngine.Debug.LogError("!int.TryParse(_Array[2], out SkillExp)");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Copies the skill triple found on the new card under `NewSkillID` into the slot of the
    /// current card that holds `NowSkillID`.
    /// </summary>
    public void SetSkillDataBySkillID(APIResult.CardsData F_NowCardsData, int NowSkillID, APIResult.CardsData F_NewCardsData, int NewSkillID)
    {
        // `GetSkillDataIndex` returns 0 when the id is not on the card, so a missing `NowSkillID`
        // makes this write into slot index 0.
        int NowSkillIndex = GetSkillDataIndex(F_NowCardsData, NowSkillID);
        string _Data = string.Empty;

        switch ((ECardSkillIndex)NowSkillIndex)
        {
            case ECardSkillIndex.ECSI_1:
                _Data = F_NowCardsData.Skill1;
                break;
            case ECardSkillIndex.ECSI_2:
                _Data = F_NowCardsData.Skill2;
                break;
            case ECardSkillIndex.ECSI_3:
                _Data = F_NowCardsData.Skill3;
                break;
        }

        string[] _OldArray = _Data.Split(',');

        // The target slot must already hold three fields; otherwise nothing is written and an
        // error is logged.
        if (_OldArray.Length != 3)
        {
            UnityEngine.Debug.LogError("_Array.Length != 3");
            return;
        }

        int _NewSkillIndex = GetSkillDataIndex(F_NewCardsData, NewSkillID);
        uint SkillID = 0;
        int SkillLV = 0;
        int SkillExp = 0;
        // The return value is ignored, so if the source slot fails to parse, the zeroed or partly
        // parsed values are written into the target slot.
        GetSkillData(F_NewCardsData, _NewSkillIndex, out SkillID, out SkillLV, out SkillExp);

        _OldArray[0] = SkillID.ToString();
        _OldArray[1] = SkillLV.ToString();
        _OldArray[2] = SkillExp.ToString();

        string _TempString = string.Empty;

        // Joins the three fields with no trailing comma, keeping the format that `GetSkillData`
        // expects.
        for (int i = 0; i < _OldArray.Length; i++)
        {
            if (i == _OldArray.Length - 1)
            {
                _TempString += _OldArray[i];
            }
            else
            {
                _TempString += _OldArray[i] + ",";
            }
        }

        switch ((ECardSkillIndex)NowSkillIndex)
        {
            case ECardSkillIndex.ECSI_1:
                F_NowCardsData.Skill1 = _TempString;
                break;
            case ECardSkillIndex.ECSI_2:
                F_NowCardsData.Skill2 = _TempString;
                break;
            case ECardSkillIndex.ECSI_3:
                F_NowCardsData.Skill3 = _TempString;
                break;
        }
    }

    /// <summary>
    /// Same copy as `SetSkillDataBySkillID`, but both slots are given directly as indexes instead
    /// of being found by template id.
    /// </summary>
    public void SetSkillDataBySkillIndex(APIResult.CardsData F_NowCardsData, int NowSkillIndex, APIResult.CardsData F_NewCardsData, int NewSkillIndex)
    {
        int _NowSkillIndex = NowSkillIndex;
        string _Data = string.Empty;

        switch ((ECardSkillIndex)_NowSkillIndex)
        {
            case ECardSkillIndex.ECSI_1:
                _Data = F_NowCardsData.Skill1;
                break;
            case ECardSkillIndex.ECSI_2:
                _Data = F_NowCardsData.Skill2;
                break;
            case ECardSkillIndex.ECSI_3:
                _Data = F_NowCardsData.Skill3;
                break;
        }

        string[] _OldArray = _Data.Split(',');

        if (_OldArray.Length != 3)
        {
            UnityEngine.Debug.LogError("_Array.Length != 3");
            return;
        }

        // A source index with no matching slot makes `GetSkillData` fail, so the target slot gets
        // zeros.
        int _NewSkillIndex = NewSkillIndex;
        uint SkillID = 0;
        int SkillLV = 0;
        int SkillExp = 0;
        GetSkillData(F_NewCardsData, _NewSkillIndex, out SkillID, out SkillLV, out SkillExp);

        _OldArray[0] = SkillID.ToString();
        _OldArray[1] = SkillLV.ToString();
        _OldArray[2] = SkillExp.ToString();

        string _TempString = string.Empty;

        for (int i = 0; i < _OldArray.Length; i++)
        {
            if (i == _OldArray.Length - 1)
            {
                _TempString += _OldArray[i];
            }
            else
            {
                _TempString += _OldArray[i] + ",";
            }
        }

        switch ((ECardSkillIndex)_NowSkillIndex)
        {
            case ECardSkillIndex.ECSI_1:
                F_NowCardsData.Skill1 = _TempString;
                break;
            case ECardSkillIndex.ECSI_2:
                F_NowCardsData.Skill2 = _TempString;
                break;
            case ECardSkillIndex.ECSI_3:
                F_NowCardsData.Skill3 = _TempString;
                break;
        }
    }

    public void SetSkillData(APIResult.CardsData F_CardsData, int SkillIndex, uint CardSkillTemplateID, int SkillLV, int SkillExp)
    {
        // Overwrites one slot with the given template, level and experience values. The slot must
        // already hold exactly three fields, so an empty slot cannot be filled this way.
        string _Data = string.Empty;

        switch ((ECardSkillIndex)SkillIndex)
        {
            case ECardSkillIndex.ECSI_1:
                _Data = F_CardsData.Skill1;
                break;
            case ECardSkillIndex.ECSI_2:
                _Data = F_CardsData.Skill2;
                break;
            case ECardSkillIndex.ECSI_3:
                _Data = F_CardsData.Skill3;
                break;
        }

        string[] _Array = _Data.Split(',');

        if (_Array.Length != 3)
        {
            UnityEngine.Debug.LogError("_Array.Length != 3");
            return;
        }

        _Array[0] = CardSkillTemplateID.ToString();
        _Array[1] = SkillLV.ToString();
        _Array[2] = SkillExp.ToString();

        string _TempString = string.Empty;

        // Joins the fields with commas and no trailing comma, giving for example "12,3,40".
        for (int i = 0; i < _Array.Length; i++)
        {
            if (i == _Array.Length - 1)
            {
                _TempString += _Array[i];
            }
            else
            {
                _TempString += _Array[i] + ",";
            }
        }

        switch ((ECardSkillIndex)SkillIndex)
        {
            case ECardSkillIndex.ECSI_1:
                F_CardsData.Skill1 = _TempString;
                break;
            case ECardSkillIndex.ECSI_2:
                F_CardsData.Skill2 = _TempString;
                break;
            case ECardSkillIndex.ECSI_3:
                F_CardsData.Skill3 = _TempString;
                break;
        }

        if (WebGameClient.m_IsShowLog)
        {
            // The message always shows `Skill1`, whatever slot was changed, alongside the old and
            // new strings of the changed slot.
            UnityEngine.Debug.Log("SkillIndex:" + SkillIndex + ", _OldString:" + _Data + ", NewString:" + _TempString + ", F_CardsData.Skill1:" + F_CardsData.Skill1);
        }
    }

    //true -> exeist, false -> not exict
    public bool CheckSkillDataIndex(APIResult.CardsData F_CardsData, int SkillIndex)
    {
        // A null card counts as having no skill. Otherwise a slot counts as filled when its
        // template id parses to a nonzero value; parse failures give 0 and so count as empty.
        if (F_CardsData == null)
        {
            return false;
        }

        uint CardSkillTemplateID = 0;
        int SkillLV = 0;
        int SkillExp = 0;
        GetGameClient().GetSkillData(F_CardsData, SkillIndex, out CardSkillTemplateID, out SkillLV, out SkillExp);
        if (CardSkillTemplateID == 0)
        {
            return false;
        }

        return true;
    }

    public int GetSkillDataIndex(APIResult.CardsData F_CardsData, int CardSkillTemplateID)
    {
        // Scans slots 0 to 2 and returns the first one whose template id equals
        // `CardSkillTemplateID`. The int and uint are compared after widening to long, so a
        // negative id never matches.
        uint SkillID = 0;
        int SkillLV = 0;
        int SkillExp = 0;

        for (int i = 0; i < 3; i++)
        {
            GetSkillData(F_CardsData, i, out SkillID, out SkillLV, out SkillExp);

            if (CardSkillTemplateID == SkillID)
            {
                return i;
            }
        }

        // Zero is returned both for a match in slot 0 and for no match at all, so callers cannot
        // tell these two cases apart from the result.
        return 0;
    }
    // :state,skill

    public int CalcStarLimit()
    {
        string LOG_FUNCTION_SCOPE = LOG_SCOPE + "CalcStarLimit:";

        // The limit is the table base, plus the amount the player has bought, plus one for every
        // `LvToExtraCost` levels; for example, base 10, buy 2, level 25 and 10 levels per step
        // give 10 + 2 + 2 = 14.
        int stBase = EntityLibrary.TableManager.GetParameterData().TeamBaseCost;
        int stBuy = PlayerInfoData.CardCostExtraBuy;
        int dLvPerExtra = EntityLibrary.TableManager.GetParameterData().LvToExtraCost;
        // When the levels-per-step value is reported as a zero divisor, the method returns 0
        // rather than dividing.
        if (NumberFunction.IsDivZero(dLvPerExtra))
        {
            return 0;
        }

        // Integer division drops the remainder, so levels 20 to 29 add 2 when the step is 10.
        int stLvUpper = PlayerInfoData.Lv / dLvPerExtra;
        int nResult = stBase + stBuy + stLvUpper;
        if (m_IsShowLog)
        {
            UnityEngine.Debug.Log(LOG_FUNCTION_SCOPE + "result=" + nResult +
                                  ", base=" + stBase + ", buy=" + stBuy + ", lvstar=" + stLvUpper);
        }

        return nResult;
    }

    public static bool CheckSameNpcType(CardNPCTemplate CardTable1, CardNPCTemplate CardTable2)
    {
        ECardNpcType nNpcType1 = ECardNpcType.ECNT_Undefined;
        // A `Type` of 999 means the NPC type is taken from the `Flags` bits through
        // `GetItemCardNpcType` instead of casting `Type` directly; the same rule is then applied
        // to the second card.
        if (CardTable1.Type == 999u)
        {
            nNpcType1 = GameClient.GetItemCardNpcType(CardTable1.Flags);
        }
        else
        {
            nNpcType1 = (ECardNpcType)CardTable1.Type;
        }

        ECardNpcType nNpcType2 = ECardNpcType.ECNT_Undefined;
        if (CardTable2.Type == 999u)
        {
            nNpcType2 = GameClient.GetItemCardNpcType(CardTable2.Flags);
        }
        else
        {
            nNpcType2 = (ECardNpcType)CardTable2.Type;
        }

        // Two cards match when their resolved types are equal, including when both resolve to
        // `ECNT_Undefined`.
        if (nNpcType1 == nNpcType2)
        {
            return true;
        }

        return false;
    }

    public static ECardNpcType GetItemCardNpcType(uint unFlag)
    {
        // The bits are tested in a fixed order, 1 then 4 then 16, and the first one set decides
        // the result; a flag value holding both 4 and 16 gives `ECNT_Bonus`.
        uint unFlagAdventure = 1;
        if (NumberFunction.ToBool(unFlag & unFlagAdventure))
        {
            return ECardNpcType.ECNT_Adventure;
        }

        uint unFlagBonus = 4;
        if (NumberFunction.ToBool(unFlag & unFlagBonus))
        {
            return ECardNpcType.ECNT_Bonus;
        }

        uint unFlagLegend = 16;
        if (NumberFunction.ToBool(unFlag & unFlagLegend))
        {
            return ECardNpcType.ECNT_Legend;
        }

        // Flags with none of the three tested bits, such as 2 or 8, give `ECNT_Undefined`.
        return ECardNpcType.ECNT_Undefined;
    }

    // :e,debug
    public bool VerifyClientData(APIResult.PlayerInfo APIData)
    {
        // Despite its name, `Error` holds "all matched": it starts true and turns false on each
        // mismatch. Checking continues after a mismatch so that every difference is logged in one
        // pass.
        bool Error = true;

        if (PlayerInfoData.ShopName != APIData.ShopName)
        {
            UnityEngine.Debug.LogError("ShopName not match, c=" + PlayerInfoData.ShopName + ", s=" + APIData.ShopName);
            Error = false;
        }

        if (PlayerInfoData.Lv != APIData.Lv)
        {
            UnityEngine.Debug.LogError("Lv not match, c=" + PlayerInfoData.Lv + ", s=" + APIData.Lv);
            Error = false;
        }

        if (PlayerInfoData.Exp != APIData.Exp)
        {
            UnityEngine.Debug.LogError("Exp not match, c=" + PlayerInfoData.Exp + ", s=" + APIData.Exp);
            Error = false;
        }

        if (PlayerInfoData.Coin != APIData.Coin)
        {
            UnityEngine.Debug.LogError("Coin not match, c=" + PlayerInfoData.Coin + ", s=" + APIData.Coin);
            Error = false;
        }

        if (PlayerInfoData.Gold != APIData.Gold)
        {
            UnityEngine.Debug.LogError("Gold not match, c=" + PlayerInfoData.Gold + ", s=" + APIData.Gold);
            Error = false;
        }

        if (PlayerInfoData.NowBuliding != APIData.NowBuliding)
        {
            UnityEngine.Debug.LogError("NowBuliding not match, c=" + PlayerInfoData.NowBuliding + ", s=" + APIData.NowBuliding);
            Error = false;
        }

        // For list fields, the server string is parsed with the same parser used at load time,
        // then compared by id against the client list through the matching `CompareList` overload.
        List<APIResult.BuildingStr> _BuildingStrList = GetBuildingStrList(APIData.BuildingStr);
        if (!CompareList(_BuildingStrList))
        {
            UnityEngine.Debug.LogError("BuildingStr not match");
            Error = false;
        }

        if (PlayerInfoData.NowIron != APIData.NowIron)
        {
            UnityEngine.Debug.LogError("NowIron not match, c=" + PlayerInfoData.NowIron + ", s=" + APIData.NowIron);
            Error = false;
        }

        List<APIResult.IronStr> _IronStrList = GetIronStrList(APIData.IronStr);
        if (!CompareList(_IronStrList))
        {
            UnityEngine.Debug.LogError("IronStr not match");
            Error = false;
        }

        if (PlayerInfoData.NowHammer != APIData.NowHammer)
        {
            UnityEngine.Debug.LogError("NowHammer not match, c=" + PlayerInfoData.NowHammer + ", s=" + APIData.NowHammer);
            Error = false;
        }

        List<APIResult.HammerStr> _HammerStrList = GetHammerStrList(APIData.HammerStr);
        if (!CompareList(_HammerStrList))
        {
            UnityEngine.Debug.LogError("HammerStr not match");
            Error = false;
        }

        if (PlayerInfoData.NowWeaponRank != APIData.NowWeaponRank)
        {
            UnityEngine.Debug.LogError("NowWeaponRank not match, c=" + PlayerInfoData.NowWeaponRank + ", s=" + APIData.NowWeaponRank);
            Error = false;
        }

        List<APIResult.WeaponRankStr> WeaponRankStrList = GetWeaponRankStrList(APIData.WeaponRankStr);
        if (!CompareList(WeaponRankStrList))
        {
            UnityEngine.Debug.LogError("WeaponRankStr not match");
            Error = false;
        }

        List<APIResult.MaterialStr> MaterialStrList = GetMaterialStrList(APIData.MaterialStr);
        if (!CompareList(MaterialStrList))
        {
            UnityEngine.Debug.LogError("MaterialStr not match");
            Error = false;
        }

        if (PlayerInfoData.SearchNpc != APIData.SearchNpc)
        {
            UnityEngine.Debug.LogError("SearchNpc not match, c=" + PlayerInfoData.SearchNpc + ", s=" + APIData.SearchNpc);
            Error = false;
        }

        Debug.LogWarning("todo 檢查掛賣");

        // Hang-sell time and coin are compared as plain scalar values.
        if (PlayerInfoData.HangSellTime != APIData.HangSellTime)
        {
            UnityEngine.Debug.LogError("HangSellTime not match, c=" + PlayerInfoData.HangSellTime + ", s=" + APIData.HangSellTime);
            Error = false;
        }

        if (PlayerInfoData.HangSellCoin != APIData.HangSellCoin)
        {
            UnityEngine.Debug.LogError("HangSellCoin not match, c=" + PlayerInfoData.HangSellCoin + ", s=" + APIData.HangSellCoin);
            Error = false;
        }

        List<APIResult.ArmsBuff> ArmsBuffList = GetArmsBuffList(APIData.ArmsBuff);
        if (!CompareList(ArmsBuffList))
        {
            UnityEngine.Debug.LogError("ArmsBuff not match");
            Error = false;
        }

        List<APIResult.ArmCollect> ArmCollectList = GetArmCollectList(APIData.ArmCollect);
        if (!CompareList(ArmCollectList))
        {
            UnityEngine.Debug.LogError("ArmCollect not match");
            Error = false;
        }

        Debug.LogWarning("todo 檢查士氣");
        // Morale uses a looser comparison that accepts extra client entries created locally as
        // defaults.
        List<APIResult.NpcMorale> NpcMoraleList = GetNpcMoraleList(APIData.NpcMorale);
        if (!CompareList(NpcMoraleList))
        {
            UnityEngine.Debug.LogError("NpcMorale not match");
            Error = false;
        }

        if (PlayerInfoData.MyBrave != APIData.MyBrave)
        {
            UnityEngine.Debug.LogError("MyBrave not match, c=" + PlayerInfoData.MyBrave + ", s=" + APIData.MyBrave);
            Error = false;
        }

        if (PlayerInfoData.FriBrave != APIData.FriBrave)
        {
            UnityEngine.Debug.LogError("FriBrave not match, c=" + PlayerInfoData.FriBrave + ", s=" + APIData.FriBrave);
            Error = false;
        }

        if (PlayerInfoData.NowMyBrave != APIData.NowMyBrave)
        {
            UnityEngine.Debug.LogError("NowMyBrave not match, c=" + PlayerInfoData.NowMyBrave + ", s=" + APIData.NowMyBrave);
            Error = false;
        }

        if (PlayerInfoData.NowFriBrave != APIData.NowFriBrave)
        {
            UnityEngine.Debug.LogError("NowFriBrave not match, c=" + PlayerInfoData.NowFriBrave + ", s=" + APIData.NowFriBrave);
            Error = false;
        }

        if (PlayerInfoData.FriendNum != APIData.FriendNum)
        {
            UnityEngine.Debug.LogError("FriendNum not match, c=" + PlayerInfoData.FriendNum + ", s=" + APIData.FriendNum);
            Error = false;
        }

        if (PlayerInfoData.CardNum != APIData.CardNum)
        {
            UnityEngine.Debug.LogError("CardNum not match, c=" + PlayerInfoData.CardNum + ", s=" + APIData.CardNum);
            Error = false;
        }

        if (PlayerInfoData.CardRaceCount != APIData.CardRaceCount)
        {
            UnityEngine.Debug.LogError("CardRaceCount not match, c=" + PlayerInfoData.CardRaceCount + ", s=" + APIData.CardRaceCount);
            Error = false;
        }

        if (PlayerInfoData.BuyCardRace != APIData.BuyCardRace)
        {
            UnityEngine.Debug.LogError("BuyCardRace not match, c=" + PlayerInfoData.BuyCardRace + ", s=" + APIData.BuyCardRace);
            Error = false;
        }

        if (PlayerInfoData.PkCountRefresh != APIData.PkCountRefresh)
        {
            UnityEngine.Debug.LogError("PkCountRefresh not match, c=" + PlayerInfoData.PkCountRefresh + ", s=" + APIData.PkCountRefresh);
            Error = false;
        }

        // Team lists are compared position by position, so the same members in a different order
        // count as a mismatch.
        List<int> AtkTeamList = QuamezoHelper.GetTempListInverse<int>(APIData.AtkTeam, '|');
        if (!CompareList(AtkTeamList, this.AtkTeamList))
        {
            UnityEngine.Debug.LogError("AtkTeam not match");
            Error = false;
        }

        List<int> DefTeamList = QuamezoHelper.GetTempListInverse<int>(APIData.DefTeam, '|');
        if (!CompareList(DefTeamList, this.DefTeamList))
        {
            UnityEngine.Debug.LogError("DefTeam not match");
            Error = false;
        }

        List<int> AdvTeamList = QuamezoHelper.GetTempListInverse<int>(APIData.AdvTeam, '|');
        if (!CompareList(AdvTeamList, this.AdvTeamList))
        {
            UnityEngine.Debug.LogError("AdvTeam not match");
            Error = false;
        }

        if (PlayerInfoData.CardCostExtraBuy != APIData.CardCostExtraBuy)
        {
            UnityEngine.Debug.LogError("CardCostExtraBuy not match, c=" + PlayerInfoData.CardCostExtraBuy + ", s=" + APIData.CardCostExtraBuy);
            Error = false;
        }

        if (PlayerInfoData.TeachFlag != APIData.TeachFlag)
        {
            UnityEngine.Debug.LogError("TeachFlag not match, c=" + PlayerInfoData.TeachFlag + ", s=" + APIData.TeachFlag);
            Error = false;
        }

        if (PlayerInfoData.NowCards != APIData.NowCards)
        {
            UnityEngine.Debug.LogError("NowCards not match, c=" + PlayerInfoData.NowCards + ", s=" + APIData.NowCards);
            Error = false;
        }

        if (PlayerInfoData.LoginReward != APIData.LoginReward)
        {
            UnityEngine.Debug.LogError("LoginReward not match, c=" + PlayerInfoData.LoginReward + ", s=" + APIData.LoginReward);
            Error = false;
        }

        if (PlayerInfoData.LoginRewardCount != APIData.LoginRewardCount)
        {
            UnityEngine.Debug.LogError("LoginRewardCount not match, c=" + PlayerInfoData.LoginRewardCount + ", s=" + APIData.LoginRewardCount);
            Error = false;
        }

        // Also checks that the player's card race counter and the arena's counter agree; a
        // mismatch there fails the whole check too.
        if (!DebugCheckCardRaceCount())
        {
            Error = false;
        }

        return Error;
    }

    private bool CompareList(List<APIResult.BuildingStr> APIList)
    {
        // Counts must be equal first. Then every server entry must be found by id in the client
        // list with the same `State`; the first failure stops the check.
        if (APIList.Count != BuildingStrList.Count)
        {
            UnityEngine.Debug.LogError("Count not match");
            return false;
        }

        foreach (APIResult.BuildingStr Slot in APIList)
        {
            // `Slot.Id` is cast to uint because the `Find` helpers take uint ids; the lookup goes
            // through the singleton's list.
            APIResult.BuildingStr Temp = FindBuildingStrByList((uint)Slot.Id);

            if (Temp == null)
            {
                UnityEngine.Debug.LogError("slot not match");
                return false;
            }

            if (Slot.State != Temp.State)
            {
                UnityEngine.Debug.LogError("State not match");
                return false;
            }
        }

        return true;
    }

    private bool CompareList(List<APIResult.IronStr> APIList)
    {
        // Same count-then-match check as the building list, on iron entries.
        if (APIList.Count != IronStrList.Count)
        {
            UnityEngine.Debug.LogError("Count not match");
            return false;
        }

        foreach (APIResult.IronStr Slot in APIList)
        {
            APIResult.IronStr Temp = FindIronStrByList((uint)Slot.Id);

            if (Temp == null)
            {
                UnityEngine.Debug.LogError("slot not match");
                return false;
            }

            if (Slot.State != Temp.State)
            {
                UnityEngine.Debug.LogError("State not match");
                return false;
            }
        }

        return true;
    }

    private bool CompareList(List<APIResult.HammerStr> APIList)
    {
        // Same count-then-match check, on hammer entries.
        if (APIList.Count != HammerStrList.Count)
        {
            UnityEngine.Debug.LogError("Count not match");
            return false;
        }

        foreach (APIResult.HammerStr Slot in APIList)
        {
            APIResult.HammerStr Temp = FindHammerStrByList((uint)Slot.Id);

            if (Temp == null)
            {
                UnityEngine.Debug.LogError("slot not match");
                return false;
            }

            if (Slot.State != Temp.State)
            {
                UnityEngine.Debug.LogError("State not match");
                return false;
            }
        }

        return true;
    }

    private bool CompareList(List<APIResult.WeaponRankStr> APIList)
    {
        // Same count-then-match check, on weapon rank entries.
        if (APIList.Count != WeaponRankStrList.Count)
        {
            UnityEngine.Debug.LogError("Count not match");
            return false;
        }

        foreach (APIResult.WeaponRankStr Slot in APIList)
        {
            APIResult.WeaponRankStr Temp = FindWeaponRankStrByList((uint)Slot.Id);

            if (Temp == null)
            {
                UnityEngine.Debug.LogError("slot not match");
                return false;
            }

            if (Slot.State != Temp.State)
            {
                UnityEngine.Debug.LogError("State not match");
                return false;
            }
        }

        return true;
    }

    private bool CompareList(List<APIResult.MaterialStr> APIList)
    {
        // Material entries are compared by `Num` instead of `State`.
        if (APIList.Count != MaterialStrList.Count)
        {
            UnityEngine.Debug.LogError("Count not match");
            return false;
        }

        foreach (APIResult.MaterialStr Slot in APIList)
        {
            APIResult.MaterialStr Temp = FindMaterialStrByList((uint)Slot.Id);

            if (Temp == null)
            {
                UnityEngine.Debug.LogError("slot not match");
                return false;
            }

            if (Slot.Num != Temp.Num)
            {
                UnityEngine.Debug.LogError("Num not match");
                return false;
            }
        }

        return true;
    }

    private bool CompareList(List<APIResult.HangSellArm> APIList)
    {
        // Hang-sell arm entries are compared by `Num`.
        if (APIList.Count != HangSellArmList.Count)
        {
            UnityEngine.Debug.LogError("Count not match");
            return false;
        }

        foreach (APIResult.HangSellArm Slot in APIList)
        {
            APIResult.HangSellArm Temp = FindHangSellArmByList((uint)Slot.Id);

            if (Temp == null)
            {
                UnityEngine.Debug.LogError("slot not match");
                return false;
            }

            if (Slot.Num != Temp.Num)
            {
                UnityEngine.Debug.LogError("Num not match");
                return false;
            }
        }

        return true;
    }

    private bool CompareList(List<APIResult.ArmsBuff> APIList)
    {
        // Buff entries are compared by `Flag`; the logged text says "Num" even though `Flag` is
        // what differs.
        if (APIList.Count != ArmsBuffList.Count)
        {
            UnityEngine.Debug.LogError("Count not match");
            return false;
        }

        foreach (APIResult.ArmsBuff Slot in APIList)
        {
            APIResult.ArmsBuff Temp = FindArmsBuffByList((uint)Slot.Id);

            if (Temp == null)
            {
                UnityEngine.Debug.LogError("slot not match");
                return false;
            }

            if (Slot.Flag != Temp.Flag)
            {
                UnityEngine.Debug.LogError("Num not match");
                return false;
            }
        }

        return true;
    }

    private bool CompareList(List<APIResult.ArmCollect> APIList)
    {
        // Collection entries are compared by `Num`.
        if (APIList.Count != ArmCollectList.Count)
        {
            UnityEngine.Debug.LogError("Count not match");
            return false;
        }

        foreach (APIResult.ArmCollect Slot in APIList)
        {
            APIResult.ArmCollect Temp = FindArmCollectByList((uint)Slot.Id);

            if (Temp == null)
            {
                UnityEngine.Debug.LogError("slot not match");
                return false;
            }

            if (Slot.Num != Temp.Num)
            {
                UnityEngine.Debug.LogError("Num not match");
                return false;
            }
        }

        return true;
    }

    private bool CompareList(List<APIResult.NpcMorale> APIList)
    {
        // Fewer server entries than client entries only logs a warning, because the client adds
        // default morale entries on lookup. More server entries than client entries fails at once.
        if (APIList.Count < NpcMoraleList.Count)
        {
            UnityEngine.Debug.LogWarning("client士氣包含假資料, 是正常的");
        }
        else if (APIList.Count > NpcMoraleList.Count)
        {
            UnityEngine.Debug.LogError("Count not match");
            return false;
        }

        foreach (APIResult.NpcMorale Slot in APIList)
        {
            // Uses the lookup that does not create entries, so checking cannot add morale records
            // to the client list.
            APIResult.NpcMorale Temp = FindNpcMoraleByListForVerify((uint)Slot.Id);

            if (Temp == null)
            {
                UnityEngine.Debug.LogError("slot not match");
                return false;
            }

            if (Slot.Num != Temp.Num)
            {
                UnityEngine.Debug.LogError("Num not match");
                return false;
            }
        }

        return true;
    }

    private APIResult.NpcMorale FindNpcMoraleByListForVerify(uint ID)
    {
        // A plain search of the singleton's morale list that returns null when the id is missing,
        // unlike `FindNpcMoraleByList`, which adds a default entry.
        List<APIResult.NpcMorale> _NpcMoraleList = GetGameClient().NpcMoraleList;

        APIResult.NpcMorale Temp = _NpcMoraleList.Find(delegate(APIResult.NpcMorale _i)
        {
            return (_i.Id == ID);
        });

        return Temp;
    }

    private bool CompareList(List<int> APIList, List<int> APIList2)
    {
        // Positional comparison of two int lists; the lists must have the same length and the same
        // value at each index.
        if (APIList.Count != APIList2.Count)
        {
            UnityEngine.Debug.LogError("Count not match");
            return false;
        }

        for (int i = 0; i < APIList.Count; i++)
        {
            // Casting both values to uint does not change whether they are equal; it only matches
            // the slot type used by the other overloads.
            uint Slot = (uint)APIList[i];

            uint Slot2 = (uint)APIList2[i];


            if (Slot != Slot2)
            {
                UnityEngine.Debug.LogError("slot not match");
                return false;
            }
        }

        return true;
    }

    public void DebugSavePlayerInfoLog(APIResult.PlayerInfo APIData)
    {
        // Builds a two-column report with the client value, a tab, then the server value on each
        // line, so the two sides can be compared by eye.
        string LogString = string.Empty;
        LogString += "client data\t";
        LogString += "server data" + StringFunction.m_sNewLineChar;

        LogString += "ShopName=" + PlayerInfoData.ShopName + "\t";
        LogString += APIData.ShopName + StringFunction.m_sNewLineChar;

        LogString += "Lv=" + PlayerInfoData.Lv + "\t";
        LogString += APIData.Lv + StringFunction.m_sNewLineChar;

        LogString += "Exp=" + PlayerInfoData.Exp + "\t";
        LogString += APIData.Exp + StringFunction.m_sNewLineChar;

        LogString += "HpUpdate=" + PlayerInfoData.HpUpdate + "\t";
        LogString += APIData.HpUpdate + StringFunction.m_sNewLineChar;

        LogString += "Coin=" + PlayerInfoData.Coin + "\t";
        LogString += APIData.Coin + StringFunction.m_sNewLineChar;

        LogString += "Gold=" + PlayerInfoData.Gold + "\t";
        LogString += APIData.Gold + StringFunction.m_sNewLineChar;

        LogString += "NowBuliding=" + PlayerInfoData.NowBuliding + "\t";
        LogString += APIData.NowBuliding + StringFunction.m_sNewLineChar;

        // Each list section has a header line, then a JSON line for the client list, then a JSON
        // line for the list parsed from the server string.
        LogString += "BuildingStrList=" + StringFunction.m_sNewLineChar;
        LogString += JsonHelper.SserializeObject<List<APIResult.BuildingStr>>(BuildingStrList) + StringFunction.m_sNewLineChar;
        List<APIResult.BuildingStr> _BuildingStrList = GetBuildingStrList(APIData.BuildingStr);
        LogString += JsonHelper.SserializeObject<List<APIResult.BuildingStr>>(_BuildingStrList) + StringFunction.m_sNewLineChar;

        LogString += "NowIron=" + PlayerInfoData.NowIron + "\t";
        LogString += APIData.NowIron + StringFunction.m_sNewLineChar;

        LogString += "IronStrList=" + StringFunction.m_sNewLineChar;
        LogString += JsonHelper.SserializeObject<List<APIResult.IronStr>>(IronStrList) + StringFunction.m_sNewLineChar;
        List<APIResult.IronStr> _IronStrList = GetIronStrList(APIData.IronStr);
        LogString += JsonHelper.SserializeObject<List<APIResult.IronStr>>(_IronStrList) + StringFunction.m_sNewLineChar;

        LogString += "NowHammer=" + PlayerInfoData.NowHammer + "\t";
        LogString += APIData.NowHammer + StringFunction.m_sNewLineChar;

        LogString += "HammerStrList=" + StringFunction.m_sNewLineChar;
        LogString += JsonHelper.SserializeObject<List<APIResult.HammerStr>>(HammerStrList) + StringFunction.m_sNewLineChar;
        List<APIResult.HammerStr> _HammerStrList = GetHammerStrList(APIData.HammerStr);
        LogString += JsonHelper.SserializeObject<List<APIResult.HammerStr>>(_HammerStrList) + StringFunction.m_sNewLineChar;

        LogString += "NowWeaponRank=" + PlayerInfoData.NowWeaponRank + "\t";
        LogString += APIData.NowWeaponRank + StringFunction.m_sNewLineChar;

        LogString += "WeaponRankStrList=" + StringFunction.m_sNewLineChar;
        LogString += JsonHelper.SserializeObject<List<APIResult.WeaponRankStr>>(WeaponRankStrList) + StringFunction.m_sNewLineChar;
        List<APIResult.WeaponRankStr> _WeaponRankStrList = GetWeaponRankStrList(APIData.WeaponRankStr);
        LogString += JsonHelper.SserializeObject<List<APIResult.WeaponRankStr>>(_WeaponRankStrList) + StringFunction.m_sNewLineChar;

        LogString += "MaterialStrList=" + StringFunction.m_sNewLineChar;
        LogString += JsonHelper.SserializeObject<List<APIResult.MaterialStr>>(MaterialStrList) + StringFunction.m_sNewLineChar;
        List<APIResult.MaterialStr> _MaterialStrList = GetMaterialStrList(APIData.MaterialStr);
        LogString += JsonHelper.SserializeObject<List<APIResult.MaterialStr>>(_MaterialStrList) + StringFunction.m_sNewLineChar;

        LogString += "SearchNpc=" + PlayerInfoData.SearchNpc + "\t";
        LogString += APIData.SearchNpc + StringFunction.m_sNewLineChar;

        LogString += "HangSellArmList=" + StringFunction.m_sNewLineChar;
        LogString += JsonHelper.SserializeObject<List<APIResult.HangSellArm>>(HangSellArmList) + StringFunction.m_sNewLineChar;
        List<APIResult.HangSellArm> _HangSellArmList = GetHangSellArmList(APIData.HangSellArm);
        LogString += JsonHelper.SserializeObject<List<APIResult.HangSellArm>>(_HangSellArmList) + StringFunction.m_sNewLineChar;

        LogString += "HangSellTime=" + PlayerInfoData.HangSellTime + "\t";
        LogString += APIData.HangSellTime + StringFunction.m_sNewLineChar;

        LogString += "HangSellCoin=" + PlayerInfoData.HangSellCoin + "\t";
        LogString += APIData.HangSellCoin + StringFunction.m_sNewLineChar;

        LogString += "ArmsBuffList=" + StringFunction.m_sNewLineChar;
        LogString += JsonHelper.SserializeObject<List<APIResult.ArmsBuff>>(ArmsBuffList) + StringFunction.m_sNewLineChar;
        List<APIResult.ArmsBuff> _ArmsBuffList = GetArmsBuffList(APIData.ArmsBuff);
        LogString += JsonHelper.SserializeObject<List<APIResult.ArmsBuff>>(_ArmsBuffList) + StringFunction.m_sNewLineChar;

        LogString += "ArmCollectList=" + StringFunction.m_sNewLineChar;
        LogString += JsonHelper.SserializeObject<List<APIResult.ArmCollect>>(ArmCollectList) + StringFunction.m_sNewLineChar;
        List<APIResult.ArmCollect> _ArmCollectList = GetArmCollectList(APIData.ArmCollect);
        LogString += JsonHelper.SserializeObject<List<APIResult.ArmCollect>>(_ArmCollectList) + StringFunction.m_sNewLineChar;

        LogString += "NpcMoraleList=" + StringFunction.m_sNewLineChar;
        LogString += JsonHelper.SserializeObject<List<APIResult.NpcMorale>>(NpcMoraleList) + StringFunction.m_sNewLineChar;
        List<APIResult.NpcMorale> _NpcMoraleList = GetNpcMoraleList(APIData.NpcMorale);
        LogString += JsonHelper.SserializeObject<List<APIResult.NpcMorale>>(_NpcMoraleList) + StringFunction.m_sNewLineChar;

        LogString += "MyBrave=" + PlayerInfoData.MyBrave + "\t";
        LogString += APIData.MyBrave + StringFunction.m_sNewLineChar;

        LogString += "FriBrave=" + PlayerInfoData.FriBrave + "\t";
        LogString += APIData.FriBrave + StringFunction.m_sNewLineChar;

        LogString += "NowMyBrave=" + PlayerInfoData.NowMyBrave + "\t";
        LogString += APIData.NowMyBrave + StringFunction.m_sNewLineChar;

        LogString += "NowFriBrave=" + PlayerInfoData.NowFriBrave + "\t";
        LogString += APIData.NowFriBrave + StringFunction.m_sNewLineChar;

        LogString += "FriendNum=" + PlayerInfoData.FriendNum + "\t";
        LogString += APIData.FriendNum + StringFunction.m_sNewLineChar;

        LogString += "CardNum=" + PlayerInfoData.CardNum + "\t";
        LogString += APIData.CardNum + StringFunction.m_sNewLineChar;

        LogString += "CardRaceCount=" + PlayerInfoData.CardRaceCount + "\t";
        LogString += APIData.CardRaceCount + StringFunction.m_sNewLineChar;

        LogString += "BuyCardRace=" + PlayerInfoData.BuyCardRace + "\t";
        LogString += APIData.BuyCardRace + StringFunction.m_sNewLineChar;

        LogString += "PkCountRefresh=" + PlayerInfoData.PkCountRefresh + "\t";
        LogString += APIData.PkCountRefresh + StringFunction.m_sNewLineChar;

        LogString += "AtkTeamList=" + StringFunction.m_sNewLineChar;
        LogString += JsonHelper.SserializeObject<List<int>>(AtkTeamList) + StringFunction.m_sNewLineChar;
        List<int> _AtkTeamList = QuamezoHelper.GetTempListInverse<int>(APIData.AtkTeam, '|');
        LogString += JsonHelper.SserializeObject<List<int>>(_AtkTeamList) + StringFunction.m_sNewLineChar;

        LogString += "DefTeamList=" + StringFunction.m_sNewLineChar;
        LogString += JsonHelper.SserializeObject<List<int>>(DefTeamList) + StringFunction.m_sNewLineChar;
        List<int> _DefTeamList = QuamezoHelper.GetTempListInverse<int>(APIData.DefTeam, '|');
        LogString += JsonHelper.SserializeObject<List<int>>(_DefTeamList) + StringFunction.m_sNewLineChar;

        LogString += "AdvTeamList=" + StringFunction.m_sNewLineChar;
        LogString += JsonHelper.SserializeObject<List<int>>(AdvTeamList) + StringFunction.m_sNewLineChar;
        List<int> _AdvTeamList = QuamezoHelper.GetTempListInverse<int>(APIData.AdvTeam, '|');
        LogString += JsonHelper.SserializeObject<List<int>>(_AdvTeamList) + StringFunction.m_sNewLineChar;

        LogString += "CardCostExtraBuy=" + PlayerInfoData.CardCostExtraBuy + "\t";
        LogString += APIData.CardCostExtraBuy + StringFunction.m_sNewLineChar;

        LogString += "TeachFlag=" + PlayerInfoData.TeachFlag + "\t";
        LogString += APIData.TeachFlag + StringFunction.m_sNewLineChar;

        LogString += "NowCards=" + PlayerInfoData.NowCards + "\t";
        LogString += APIData.NowCards + StringFunction.m_sNewLineChar;

        LogString += "LoginReward=" + PlayerInfoData.LoginReward + "\t";
        LogString += APIData.LoginReward + StringFunction.m_sNewLineChar;

        LogString += "LoginRewardCount=" + PlayerInfoData.LoginRewardCount + "\t";
        LogString += APIData.LoginRewardCount + StringFunction.m_sNewLineChar;

        // The same text is written to the console between start and end markers and then saved to
        // a file.
        UnityEngine.Debug.Log(" ================ PlayerInfoLog (start) ================ ");
        UnityEngine.Debug.Log(LogString);
        UnityEngine.Debug.Log(" ================ PlayerInfoLog (end) ================ ");

        // The file name includes `StringFunction.GetDateTime`, so each dump goes to its own file
        // through `StringFunction.SaveMobileFile`.
        string _SaveFileName = "/PlayerInfoLog" + StringFunction.GetDateTime + ".txt";
        StringFunction.SaveMobileFile(_SaveFileName, LogString);
    }

    // :f,mission,status
    public APIResult.MissionData GetMissionData(int MissionID)
    {
        // A linear search by `MissionId` that returns null when the mission is not present;
        // `MissionDataList` must already be set.
        for (int i = 0; i < MissionDataList.Count; i++)
        {
            APIResult.MissionData _MissionData = MissionDataList[i];

            if (MissionID == _MissionData.MissionId)
            {
                return _MissionData;
            }
        }

        return null;
    }
    public void GetMissionDataList(APIResult.MissionData[] MissionDataArray)
    {
        // Despite its name, this stores rather than returns: it replaces `MissionDataList` with a
        // new list that has the null elements removed.
        MissionDataList = MissionDataArray.OfType<APIResult.MissionData>().ToList();
    }

    // :state,pay
    public void SetPayStatusBySubMissionData(int MissionID, int SubMissionIndex, bool Pay)
    {
        // Only a true `Pay` changes anything; passing false leaves existing pay flags alone rather
        // than clearing them. The mission must exist in `MissionDataList`.
        APIResult.MissionData _MissionData = GetMissionData(MissionID);

        if (Pay)
        {
            _MissionData.SubMission[SubMissionIndex].Pay = 1;
        }
    }

    public void SetPayStatusByAllSubMissionData(int MissionID, bool Pay)
    {
        // Marks every sub-mission of the mission as paid when `Pay` is true.
        APIResult.MissionData _MissionData = GetMissionData(MissionID);

        if (Pay)
        {
            for (int i = 0; i < _MissionData.SubMission.Length; i++)
            {
                _MissionData.SubMission[i].Pay = 1;
            }
        }
    }
    // :state,pay

    public void CreateMissionData(uint NewMissionID)
    {
        // Mission data slots are positional by template type: type N uses `MissionDataList[N -
        // 1]`, so a type 2 mission overwrites entry 1. The slot is then reused with the new id and
        // its progress is reset.
        MissionPathTemplate _MissionPathTemplate = EntityLibrary.TableManager.GetMissionPathTemplate(NewMissionID);
        APIResult.MissionData _MissionData = (GetGameClient().MissionDataList[((int)_MissionPathTemplate.Type) - 1]);
        _MissionData.MissionId = (int)NewMissionID;

        // :state,default
        SetDefaultValueByAllSubMissionData(_MissionData);
    }

    public void SetDefaultMissionData(uint MissionID)
    {
        // Records the given mission as passed, clears the active `MissionId` to 0 and resets its
        // sub-mission progress in the slot chosen by type.
        MissionPathTemplate _MissionPathTemplate = EntityLibrary.TableManager.GetMissionPathTemplate(MissionID);
        APIResult.MissionData _MissionData = (GetGameClient().MissionDataList[((int)_MissionPathTemplate.Type) - 1]);
        _MissionData.PassMission = (int)MissionID;
        _MissionData.MissionId = 0;

        // :state,default
        SetDefaultValueByAllSubMissionData(_MissionData);
    }

    // :state,default
    private void SetDefaultValueByAllSubMissionData(APIResult.MissionData _MissionData)
    {
        // Clears both `Pay` and `Num` on every sub-mission, so a reused slot starts with no
        // payment and no progress.
        for (int i = 0; i < _MissionData.SubMission.Length; i++)
        {
            _MissionData.SubMission[i].Pay = 0;
            _MissionData.SubMission[i].Num = 0;
        }
    }
    // :state,default

    // :state,pass
    public bool IsMissionFinish(int MissionID)
    {
        // Checks the four template sub-mission ids against `SubMission[0]` to `SubMission[3]` in
        // order, so the mission record must hold at least four sub-missions.
        EntityLibrary.MissionPathTemplate _MissionPathTemplate = EntityLibrary.TableManager.GetMissionPathTemplate((uint)MissionID);
        APIResult.MissionData _MissionData = GetMissionData(MissionID);
        if (!IsSubMissionFinish(_MissionPathTemplate.MissionIdx1, _MissionData.SubMission[0])
           || !IsSubMissionFinish(_MissionPathTemplate.MissionIdx2, _MissionData.SubMission[1])
           || !IsSubMissionFinish(_MissionPathTemplate.MissionIdx3, _MissionData.SubMission[2])
           || !IsSubMissionFinish(_MissionPathTemplate.MissionIdx4, _MissionData.SubMission[3])
            )
        {
            return false;
        }

        return true;
    }

    private bool IsSubMissionFinish(uint SubMissionTemplateID, APIResult.SubMission SMission)
    {
        // A template id of 0 marks an unused sub-mission slot, which counts as finished.
        if (SubMissionTemplateID == 0)
        {
            return true;
        }

        EntityLibrary.SubMissionTemplate _SubMissionTemplate = EntityLibrary.TableManager.GetSubMissionTemplate(SubMissionTemplateID);
        if (_SubMissionTemplate == null)
        {
            // A missing template is logged and treated as finished, so a table gap does not block
            // the mission.
            UnityEngine.Debug.LogError("GameClient _SubMissionTemplate == null, SubMissionTemplateID:" + SubMissionTemplateID);
            return true;
        }

        // Paying skips the requirement. With `RequireNum` 10, `Num` 7 and `Pay` 0 the result is
        // false, while the same progress with `Pay` 1 is true.
        if ((SMission.Pay == 0) && (SMission.Num < _SubMissionTemplate.RequireNum))
        {
            return false;
        }

        return true;
    }
    // :state,pass

    // :b,payType
    public int GetMissionPayType(int MissionID, ESubMissionPayType SubMissionPayType)
    {
        EntityLibrary.MissionPathTemplate _MissionPathTemplate = EntityLibrary.TableManager.GetMissionPathTemplate((uint)MissionID);

        // Single-slot types return their own flag value. `ESMPT_ALL` adds up the flags of slots
        // whose template id is nonzero; for example, slots 1 and 3 in use give 1 + 4 = 5. The
        // `ESMPT_ALL` value itself is never added.
        int _PayType = 0;

        switch (SubMissionPayType)
        {
            case ESubMissionPayType.ESMPT_1:
                _PayType = (int)ESubMissionPayType.ESMPT_1;
                break;
            case ESubMissionPayType.ESMPT_2:
                _PayType = (int)ESubMissionPayType.ESMPT_2;
                break;
            case ESubMissionPayType.ESMPT_3:
                _PayType = (int)ESubMissionPayType.ESMPT_3;
                break;
            case ESubMissionPayType.ESMPT_4:
                _PayType = (int)ESubMissionPayType.ESMPT_4;
                break;
            case ESubMissionPayType.ESMPT_ALL:
                if (_MissionPathTemplate.MissionIdx1 != 0)
                {
                    _PayType += (int)ESubMissionPayType.ESMPT_1;
                }
                if (_MissionPathTemplate.MissionIdx2 != 0)
                {
                    _PayType += (int)ESubMissionPayType.ESMPT_2;
                }
                if (_MissionPathTemplate.MissionIdx3 != 0)
                {
                    _PayType += (int)ESubMissionPayType.ESMPT_3;
                }
                if (_MissionPathTemplate.MissionIdx4 != 0)
                {
                    _PayType += (int)ESubMissionPayType.ESMPT_4;
                }
                break;
        }

        return _PayType;
    }
    // :b,payType

    public int GetMissionPayCount(int MissionID, ESubMissionPayType SubMissionPayType)
    {
        EntityLibrary.MissionPathTemplate _MissionPathTemplate = EntityLibrary.TableManager.GetMissionPathTemplate((uint)MissionID);

        // Returns a single slot's `PayNum`, or for `ESMPT_ALL` the sum over slots with nonzero
        // template ids; the single-slot cases look the template up without checking for 0.
        int _PayCount = 0;

        switch (SubMissionPayType)
        {
            case ESubMissionPayType.ESMPT_1:
                _PayCount = (int)EntityLibrary.TableManager.GetSubMissionTemplate(_MissionPathTemplate.MissionIdx1).PayNum;
                break;
            case ESubMissionPayType.ESMPT_2:
                _PayCount = (int)EntityLibrary.TableManager.GetSubMissionTemplate(_MissionPathTemplate.MissionIdx2).PayNum;
                break;
            case ESubMissionPayType.ESMPT_3:
                _PayCount = (int)EntityLibrary.TableManager.GetSubMissionTemplate(_MissionPathTemplate.MissionIdx3).PayNum;
                break;
            case ESubMissionPayType.ESMPT_4:
                _PayCount = (int)EntityLibrary.TableManager.GetSubMissionTemplate(_MissionPathTemplate.MissionIdx4).PayNum;
                break;
            case ESubMissionPayType.ESMPT_ALL:
                if (_MissionPathTemplate.MissionIdx1 != 0)
                {
                    _PayCount += (int)EntityLibrary.TableManager.GetSubMissionTemplate(_MissionPathTemplate.MissionIdx1).PayNum;
                }
                if (_MissionPathTemplate.MissionIdx2 != 0)
                {
                    _PayCount += (int)EntityLibrary.TableManager.GetSubMissionTemplate(_MissionPathTemplate.MissionIdx2).PayNum;
                }
                if (_MissionPathTemplate.MissionIdx3 != 0)
                {
                    _PayCount += (int)EntityLibrary.TableManager.GetSubMissionTemplate(_MissionPathTemplate.MissionIdx3).PayNum;
                }
                if (_MissionPathTemplate.MissionIdx4 != 0)
                {
                    _PayCount += (int)EntityLibrary.TableManager.GetSubMissionTemplate(_MissionPathTemplate.MissionIdx4).PayNum;
                }
                break;
        }

        return _PayCount;
    }

    // :b,bravemap
    // :init,bravemap
    public void GetBraveAdventureMap(APIResult.AdvBookGet AdventureBookGet)
    {
        // Both maps are cleared and refilled from the response, skipping null entries.
        // `Dictionary.Add` throws if two entries share an `Idx`.
        MyBraveMap.Clear();

        for (int i = 0; i < AdventureBookGet.MyBraveAdv.Length; i++)
        {
            APIResult.MyBraveAdv _Slot = AdventureBookGet.MyBraveAdv[i];

            if (_Slot != null)
            {
                if (m_IsShowLog)
                {
                    Debug.Log("GameClient _MyBraveAdv.Idx:" + _Slot.Idx);
                }

                MyBraveMap.Add(_Slot.Idx, _Slot);
            }
        }

        FriBraveMap.Clear();
        for (int i = 0; i < AdventureBookGet.FriBraveAdv.Length; i++)
        {
            APIResult.FriBraveAdv _Slot = AdventureBookGet.FriBraveAdv[i];

            if (_Slot != null)
            {
                if (m_IsShowLog)
                {
                    UnityEngine.Debug.Log("GameClient _FriBraveAdv.Idx:" + _Slot.Idx);
                }

                FriBraveMap.Add(_Slot.Idx, _Slot);
            }
        }

        // Recounts after the rebuild so `NowMyBrave` and `NowFriBrave` match the new map sizes.
        CalcBraveAdventureCount();
    }
    // :init,bravemap

    // :state,count
    public void CalcBraveAdventureCount()
    {
        // Recomputed from the map sizes rather than adjusted step by step, so it corrects any
        // drift each time it is called.
        PlayerInfoData.NowMyBrave = MyBraveMap.Count;
        PlayerInfoData.NowFriBrave = FriBraveMap.Count;
    }
    // :state,count

    // :state,my
    public APIResult.MyBraveAdv FindMyBraveAdv(int Idx)
    {
        // A miss logs an error and returns null, so callers that only want to test whether an
        // entry exists will still produce an error log.
        APIResult.MyBraveAdv _MyBraveAdv = null;
        if (MyBraveMap.TryGetValue(Idx, out _MyBraveAdv))
        {
            return _MyBraveAdv;
        }

        UnityEngine.Debug.LogError("MyBraveAdv = null Idx:" + Idx);
        return null;
    }

    public void RemoveMyBraveAdv(int Idx)
    {
        // The count is recalculated only when an entry was actually removed.
        APIResult.MyBraveAdv _MyBraveAdv = FindMyBraveAdv(Idx);

        if (_MyBraveAdv != null)
        {
            MyBraveMap.Remove(Idx);
            CalcBraveAdventureCount();
        }
    }

    public int GetMyBraveMapCount()
    {
        return MyBraveMap.Count;
    }
    // :state,my

    // :state,fri
    public APIResult.FriBraveAdv FindFriBraveAdv(int Idx)
    {
        APIResult.FriBraveAdv _FriBraveAdv = null;
        if (FriBraveMap.TryGetValue(Idx, out _FriBraveAdv))
        {
            return _FriBraveAdv;
        }

        UnityEngine.Debug.LogError("BraveCompanoinMap = null Idx:" + Idx);

        return null;
    }

    public void RemoveFriBraveAdv(int Idx)
    {
        // Same removal as for own adventures, applied to the friend map.
        APIResult.FriBraveAdv _FriBraveAdv = FindFriBraveAdv(Idx);

        if (_FriBraveAdv != null)
        {
            FriBraveMap.Remove(Idx);
            CalcBraveAdventureCount();
        }
    }

    public int GetFriBraveAdvMapCount()
    {
        return FriBraveMap.Count;
    }
    // :state,fir

    public void AddSpeedBraveAdv(EAdvType F_EAdvType, int Idx, int NodeIdx, int State, bool Floag)
    {
        if (WebGameClient.m_IsShowLog)
        {
            UnityEngine.Debug.Log("Idx:" + Idx + ",NodeIdx:" + NodeIdx + ",State:" + State + ", Floag:" + Floag);
        }

        // Reads the `Node` string from either the player's own adventure or the friend adventure
        // named by `Idx`. An unknown `Idx` returns without changing anything.
        string _SourceNode = string.Empty;
        if ((EAdvType)F_EAdvType == EAdvType.EAT_MY_BRAVE_ADV)
        {
            APIResult.MyBraveAdv _MyBraveAdv = FindMyBraveAdv(Idx);
            if (_MyBraveAdv == null)
            {
                UnityEngine.Debug.LogError("_MyBraveAdv == null, Idx:" + Idx);
                return;
            }

            _SourceNode = _MyBraveAdv.Node;
        }
        else
        {
            APIResult.FriBraveAdv _FriBraveAdv = FindFriBraveAdv(Idx);
            if (_FriBraveAdv == null)
            {
                UnityEngine.Debug.LogError("_FriBraveAdv == null, Idx:" + Idx);
                return;
            }

            _SourceNode = _FriBraveAdv.Node;
        }

        // `Node` holds one int per node, separated by commas, and each int is a set of four flag
        // bits. `NodeIdx` is 1-based, so 0 or a value past the end throws.
        List<int> _Node = GetStrConvertToList(_SourceNode);
        int _SourceNodeIndx = _Node[NodeIdx - 1];
        bool[] _IsFloag = new bool[4];

        // Splits the node value into bits 0 to 3; for example, 3 becomes true, true, false, false.
        for (int i = 0; i < _IsFloag.Length; i++)
        {
            int _TempMath = (int)(Math.Pow(2, i));

            _IsFloag[i] = ((_SourceNodeIndx & _TempMath) == 0) ? false : true;
        }

        // `State` picks which of the four bits to set or clear and must be 0 to 3. Setting bit 2
        // on the value 3 gives true, true, true, false.
        _IsFloag[State] = Floag;

        int _NewNode = 0;

        // Rebuilds the value from the four bits, so the example gives 7. Any bit above 3 in the
        // old value is dropped.
        for (int i = 0; i < _IsFloag.Length; i++)
        {
            int _TempMath = (int)(Math.Pow(2, i));

            if (_IsFloag[i] == true)
            {
                _NewNode += _TempMath;
            }
        }

        _Node[NodeIdx - 1] = _NewNode;

        string _NewNodeString = string.Empty;

        // Rejoins the nodes with a trailing comma; for example, "3,0,5" with the change above
        // becomes "7,0,5,".
        for (int i = 0; i < _Node.Count; i++)
        {
            _NewNodeString += _Node[i].ToString() + ",";
        }

        if (WebGameClient.m_IsShowLog)
        {
            UnityEngine.Debug.Log("_SourceNode:" + _SourceNode + ",_NewNode:" + _NewNodeString);
        }

        // The adventure is looked up again before the write, and the new string is stored on that
        // entry.
        if ((EAdvType)F_EAdvType == EAdvType.EAT_MY_BRAVE_ADV)
        {
            APIResult.MyBraveAdv _MyBraveAdv = FindMyBraveAdv(Idx);
            if (_MyBraveAdv == null)
            {
                UnityEngine.Debug.LogError("_MyBraveAdv == null, Idx:" + Idx);
                return;
            }

            _MyBraveAdv.Node = _NewNodeString;
        }
        else
        {
            APIResult.FriBraveAdv _FriBraveAdv = FindFriBraveAdv(Idx);
            if (_FriBraveAdv == null)
            {
                UnityEngine.Debug.LogError("_FriBraveAdv == null, Idx:" + Idx);
                return;
            }

            _FriBraveAdv.Node = _NewNodeString;
        }
    }

    // :b,EBBF_FACTORY_BATTER
    // :state,init
    public void LoadNpcForgeBuff(APIResult.BeginForgeNpc SourceData)
    {
        string LOG_FUNCTION_SCOPE = LOG_SCOPE + "LoadNpcForgeBuff:";
        if (WebGameClient.m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_SCOPE);
        }

        // Loads the two NPC forge buffs from the response; the forge race buffs are loaded
        // separately by `LoadForgeRaceBuff`.
        m_NpcForgeDecreaseBuff.LoadBuff(SourceData.DecreaseBuff);
        m_NpcForgeAllPlusBuff.LoadBuff(SourceData.AttributeBuff);
    }
    // :state,init
    // :b,EBBF_FACTORY_BATTER

    // :init,mail
    public void GetSystemMailList(APIResult.SystemMail[] SystemMailArray)
    {
        // Replaces the mail list with a new list that has the null elements removed.
        SystemMailList = SystemMailArray.OfType<APIResult.SystemMail>().ToList();
    }
    // :init,mail

    // :state,mail
    public APIResult.SystemMail GetSystemMail(int SystemMailID)
    {
        // A linear search by mail `Id`; returns null when no mail matches.
        for (int i = 0; i < SystemMailList.Count; i++)
        {
            APIResult.SystemMail _SystemMail = SystemMailList[i];

            if (SystemMailID == _SystemMail.Id)
            {
                return _SystemMail;
            }
        }

        return null;
    }
    // :state,mail

    // :init,post
    public void GetPacketInfoList(APIResult.PacketInfo[] PacketInfo)
    {
        // Replaces the packet list with a new list that has the null elements removed.
        PacketInfoList = PacketInfo.OfType<APIResult.PacketInfo>().ToList();
    }
    // :init,post

    public void AddPacketInfo(int CardDrawTemplateID)
    {
        if (PacketInfoList == null)
        {
            UnityEngine.Debug.LogError("PacketInfoList == null");
            return;
        }

        // Increments `BuyCount` on every entry with a matching `ItemId`, not only the first, and
        // does nothing when none match.
        for (int i = 0; i < PacketInfoList.Count; i++)
        {
            APIResult.PacketInfo _Info = PacketInfoList[i];

            if (_Info.ItemId == CardDrawTemplateID)
            {
                _Info.BuyCount++;
            }
        }
    }

    // :state,buttoncd
    public bool CheckButtonCD()
    {
        // Returns true while a cooldown is running, so the caller should ignore the press.
        // Otherwise it starts the cooldown and returns false, letting the first press through.
        if (GetGameClient().m_ButtonCD)
        {
            return true;
        }
        GetGameClient().m_ButtonCD = true;

        return false;
    }
    // :state,buttoncd

    public string GetNowRankString(int NowRank, int RankPercent)
    {
        // A `RankPercent` of -1 means no percentage: 12 with 5 gives "12 (5%)", while 12 with -1
        // gives "12".
        if (RankPercent != -1)
        {
            return string.Format("{0} ({1}%)", NowRank, RankPercent);
        }

        return NowRank.ToString();
    }

    public bool IsLoadAPIByForgeRace()
    {
        // Ready only when both the race container and the player's entry inside it are present.
        if (ForgeRace == null)
        {
            return false;
        }

        if (ForgeRace.PlayerForgeRace == null)
        {
            return false;
        }

        return true;
    }

    public string GetForgeNowRankString()
    {
        // Checks `ForgeRace` but not `PlayerForgeRace`, so `IsLoadAPIByForgeRace` should be true
        // before this is called.
        if (ForgeRace == null)
        {
            Debug.LogError("GameClient.GetForgeRank fail, ForgeRace is null!");
            return "Unknown!";
        }

        return GetNowRankString(ForgeRace.PlayerForgeRace.NowRank, ForgeRace.PlayerForgeRace.RankPercent);
    }

    public int GetForgeTotalScore()
    {
        if (ForgeRace == null)
        {
            Debug.LogError("GameClient.GetForgeRank fail, ForgeRace is null!");
            return 0;
        }

        int result = 0;

        // Adds the three daily scores and counts -1 as zero; for example, 120, -1 and 80 give 200.
        result += GetForgeScore(0) != -1 ? GetForgeScore(0) : 0;
        result += GetForgeScore(1) != -1 ? GetForgeScore(1) : 0;
        result += GetForgeScore(2) != -1 ? GetForgeScore(2) : 0;

        return result;
    }

    public int GetForgeRefreshCount(int Index)
    {
        // Index 0 to 2 picks the daily refresh count; other indexes and missing race data log an
        // error and return 0.
        if (ForgeRace != null)
        {
            if (Index == 0)
            {
                return ForgeRace.PlayerForgeRace.Refresh0;
            }
            else if (Index == 1)
            {
                return ForgeRace.PlayerForgeRace.Refresh1;
            }
            else if (Index == 2)
            {
                return ForgeRace.PlayerForgeRace.Refresh2;
            }

            Debug.LogError("GameClient.GetForgeRefreshCount, index out of range, index = " + Index);
            return 0;
        }

        Debug.LogError("GameClient.GetForgeRefreshCount, forge race is null!");
        return 0;
    }

    //false: refresh true: already finihsed 
    public bool GetForgeRefresh(int Index)
    {
        if (ForgeRace == null)
        {
            return false;
        }

        // Day `Index` maps to bit `Index` of `DailyForge`; without race data the day reads as not
        // finished.
        return QuamezoHelper.IsBitSet(ForgeRace.PlayerForgeRace.DailyForge, Index);
    }

    public string GetForgeScoreString(int Index)
    {
        // A -1 score is shown as an empty string instead of a number.
        int Score = GetForgeScore(Index);

        if (Score == -1)
        {
            return string.Empty;
        }

        return Score.ToString();
    }

    // :b,score
    public int GetForgeScore(int Index)
    {
        // Missing race data gives 0, but an index other than 0 to 2 gives -1, the same value
        // callers treat as "no score".
        if (ForgeRace == null)
        {
            Debug.LogError("GameClient.GetForgeScore fail, ForgeRace is null!");
            return 0;
        }

        if (Index == 0)
        {
            return ForgeRace.PlayerForgeRace.Score0;
        }
        else if (Index == 1)
        {
            return ForgeRace.PlayerForgeRace.Score1;
        }
        else if (Index == 2)
        {
            return ForgeRace.PlayerForgeRace.Score2;
        }

        Debug.LogError("GameClient.GetForgeRank fail, out of range!");
        return -1;
    }
    // :b,score

    // :state,race
    private TimeSpan m_ForgeEndTimeSpan = TimeSpan.Zero;
    /// <summary>
    /// Holds the race start plus `ForgeRaceDays`, which is the moment the race ends.
    /// </summary>
    private DateTime m_ForgeRaceStartTime = System.DateTime.Now;
    public TimeSpan GetForgeEndTime()
    {
        if (ForgeRace == null)
        {
            return m_ForgeEndTimeSpan;
        }

        if (ForgeRace.PlayerForgeRace == null)
        {
            return m_ForgeEndTimeSpan;
        }

        // The start is a Unix timestamp converted by `QuamezoHelper`. If a race starts at day D
        // 00:00 and server time is D+1 06:00, three days later gives 1 day 18 hours remaining.
        m_ForgeRaceStartTime = QuamezoHelper.UnixTimeStampToDateTime(ForgeRace.PlayerForgeRace.StartTime).AddDays(ForgeRaceDays);

        m_ForgeEndTimeSpan = m_ForgeRaceStartTime - GetServerNow();

        return m_ForgeEndTimeSpan;
    }

    public bool IsTodayForgeRaceFinish()
    {
        // Converts the race day into a bit index and reports whether that day's forge is already
        // done.
        int _Days = GetDayIndex();

        return GetForgeRefresh(_Days);
    }

    public int GetDayIndex()
    {
        // With 66 hours left, `_CalcRemainDay` gives 2 and the index is 3 - 2 - 1 = 0, the first
        // day; 30 hours gives index 1, and 10 hours gives index 2.
        int _Days = _CalcRemainDay();
        int _Index = ForgeRaceDays - _Days;
        _Index--;

        return _Index;
    }

    private int _CalcRemainDay()
    {
        if (ForgeRace == null)
        {
            return 0;
        }

        TimeSpan _Time = GetForgeEndTime();
        // `TotalHours` is cast to int before the integer division, so 47.9 hours gives 1. Small
        // negative values after the end give 0, while -30 hours gives -1 and an index of 3.
        int _Day = (int)_Time.TotalHours / 24;

        // Capped at `ForgeRaceDays - 1`, so 80 hours left, which is 3 days, still maps to day
        // index 0. Missing race data gives 0 and therefore index 2.
        if (_Day > ForgeRaceDays - 1)
        {
            _Day = ForgeRaceDays - 1;
        }

        return _Day;
    }

    public bool IsForgeRaceFinish()
    {
        if (ForgeRace == null)
        {
            return false;
        }

        // The race counts as finished once the remaining time reaches zero or below; missing race
        // data counts as not finished.
        return (GetForgeEndTime().TotalSeconds <= 0);
    }
    // :state,race
    public void LoadForgeRaceBuff(APIResult.ForgeRaceStart SourceData)
    {
        string LOG_FUNCTION_SCOPE = LOG_SCOPE + "LoadForgeRaceBuff:";
        if (WebGameClient.m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_SCOPE);
        }

        // Loads the race's decrease buff and attribute buff, kept apart from the NPC forge buffs.
        m_ForgeRaceDecreaseBuff.LoadBuff(SourceData.DecreaseBuff);
        m_ForgeRaceAllPlusBuff.LoadBuff(SourceData.AttributeBuff);
    }

    /// <summary>
    /// Four separate buff holders: two for NPC forging, filled by `LoadNpcForgeBuff`, and two for
    /// the forge race, filled by `LoadForgeRaceBuff`.
    /// </summary>
    [NonSerialized]
    [HideInInspector]
    public ServerEnableForgeBuff m_NpcForgeDecreaseBuff = new ServerEnableForgeBuff();
    [NonSerialized]
    [HideInInspector]
    public ServerEnableForgeBuff m_NpcForgeAllPlusBuff = new ServerEnableForgeBuff();
    /// <summary>
    /// Race data set from the server outside this class; null means not loaded, which most forge
    /// race getters check first.
    /// </summary>
    public APIResult.ForgeRaceLogin ForgeRace;
    [NonSerialized]
    [HideInInspector]
    public ServerEnableForgeBuff m_ForgeRaceDecreaseBuff = new ServerEnableForgeBuff();
    [NonSerialized]
    [HideInInspector]
    public ServerEnableForgeBuff m_ForgeRaceAllPlusBuff = new ServerEnableForgeBuff();
    /// <summary>
    /// Owned copy of the topic and attribute score values.
    /// </summary>
    private APIResult.Score m_ForgeRaceScore = new APIResult.Score();

    public void SetForgeRaceScore(APIResult.Score SourceData)
    {
        // Copies the two values rather than keeping `SourceData`, so later changes to the response
        // object do not show up here.
        m_ForgeRaceScore.Topic = SourceData.Topic;
        m_ForgeRaceScore.Attribute = SourceData.Attribute;
    }

    public int GetForgeRaceScoreTopic()
    {
        return m_ForgeRaceScore.Topic;
    }

    public int GetForgeRaceScoreAttrib()
    {
        return m_ForgeRaceScore.Attribute;
    }

    // :init,income
    public APIResult.IncomeRaceLogin IncomeRace;

    public bool IsLoadAPIByIncomeRace()
    {
        // Readiness is judged by `IncomeMyRank`, while the rank string below reads
        // `PlayerIncomeRace`.
        if (IncomeRace == null)
        {
            return false;
        }

        if (IncomeRace.IncomeMyRank == null)
        {
            return false;
        }

        return true;
    }

    public string GetIncomeNowRankString()
    {
        // Returns an empty string when no income race is loaded, instead of the "Unknown!" text
        // used for the forge race.
        if (IncomeRace == null)
        {
            return string.Empty;
        }

        return GetNowRankString(IncomeRace.PlayerIncomeRace.NowRank, IncomeRace.PlayerIncomeRace.RankPercent);
    }
    // :init,income

    // :init,property
    public APIResult.AssetRaceLogin AssetRace;

    public bool IsLoadAPIByAssetRace()
    {
        // Ready only when both the container and the player's asset race entry are present.
        if (AssetRace == null)
        {
            return false;
        }

        if (AssetRace.PlayerAssetRace == null)
        {
            return false;
        }

        return true;
    }

    public string GetAssetNowRankString()
    {
        // Returns an empty string when no asset race data is loaded.
        if (AssetRace == null)
        {
            return string.Empty;
        }

        return GetNowRankString(AssetRace.PlayerAssetRace.NowRank, AssetRace.PlayerAssetRace.RankPercent);
    }
    // :init,property

    // :init,team
    public APIResult.CardRaceLogin CardRace;

    public bool IsLoadAPIByCardRace()
    {
        // Ready only when both the container and the player's card race entry are present.
        if (CardRace == null)
        {
            return false;
        }

        if (CardRace.PlayerCardRace == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Cached card race time remaining, with the same pattern as the forge race: returned unchanged
    /// when data is missing and zero before the first calculation.
    /// </summary>
    private TimeSpan m_CardRaceEndTimeSpan = TimeSpan.Zero;
    private DateTime m_CardRaceStartTime = System.DateTime.Now;
    public TimeSpan GetCardRaceEndTime()
    {
        if (CardRace == null)
        {
            return m_CardRaceEndTimeSpan;
        }

        if (CardRace.PlayerCardRace == null)
        {
            return m_CardRaceEndTimeSpan;
        }

        // Race start plus `CardRaceDays`, stored in a field named as a start time; subtracting
        // server now gives the time remaining.
        m_CardRaceStartTime = QuamezoHelper.UnixTimeStampToDateTime(CardRace.PlayerCardRace.StartTime).AddDays(CardRaceDays);

        m_CardRaceEndTimeSpan = m_CardRaceStartTime - GetServerNow();

        return m_CardRaceEndTimeSpan;
    }

    public bool IsCardRaceFinish()
    {
        // With no card race data, the cached zero span makes this report finished, since 0 ≤ 0.
        return (GetCardRaceEndTime().TotalSeconds <= 0);
    }

    private void PlusCardRaceCountByArena()
    {
        // Called from `PlusCardRaceCount` so the arena copy of the counter moves with the player
        // copy.
        if (CardRace != null)
        {
            CardRace.PlayerCardRace.CardRaceCount++;
        }
    }

    public void SetCardRaceCountByArena(int nValue)
    {
        if (CardRace != null)
        {
            CardRace.PlayerCardRace.CardRaceCount = nValue;
        }
    }

    public int GetCardRaceCountByArena()
    {
        // Returns 0 when no card race data is loaded.
        int nValue = 0;

        if (CardRace != null)
        {
            nValue = CardRace.PlayerCardRace.CardRaceCount;
        }

        return nValue;
    }

    public APIResult.Record[] CardRaceRecords;

    [HideInInspector]
    public int VisitNum;
    // :state,race
    // :init,team

    // :init,social
    public void GetSocialListMap(APIResult.SociaList Socials)
    {
        // Rebuilds the friend map from the response, skipping null entries. A `FriendUid` that
        // fails to parse stops the rebuild, keeping only the entries added before it.
        SocialListMap.Clear();

        for (int i = 0; i < Socials.SocialListInfo.Length; i++)
        {
            APIResult.SocialListInfo _Slot = Socials.SocialListInfo[i];

            if (_Slot != null)
            {
                if (WebGameClient.m_IsShowLog)
                {
                    Debug.Log("GameClient _Slot.Idx:" + _Slot.FriendUid);
                }

                uint nUID = 0;
                if (!uint.TryParse(_Slot.FriendUid, out nUID))
                {
                    Debug.LogError("GameClient uint.TryParse fail, uid=" + _Slot.FriendUid);
                    return;
                }

                // `Dictionary.Add` throws if two friends parse to the same uid.
                SocialListMap.Add(nUID, _Slot);
            }
        }
    }

    public void DelSocialListMap(uint unUID)
    {
        APIResult.SocialListInfo _Slot = null;
        // An unknown uid is logged and nothing else happens; on success
        // `SocialUI.NeedSocialListAPI` is called after the removal.
        if (!SocialListMap.TryGetValue(unUID, out _Slot))
        {
            Debug.LogError("GameClient DelSocialListMap not found, unUID=" + unUID);
            return;
        }

        SocialListMap.Remove(unUID);
        SocialUI.NeedSocialListAPI();
    }

    public bool IsSocialListFull()
    {
        // `FriendNum` is the friend capacity; with `FriendNum` 20, a map holding 20 entries
        // reports full.
        if (SocialListMap.Count >= PlayerInfoData.FriendNum)
        {
            return true;
        }

        return false;
    }

    public void GetSocialMailInfoMap(APIResult.SocialMailInfo Socials)
    {
        // Rebuilds the social mail map keyed by `Id`, skipping null entries; a repeated `Id`
        // throws from `Add`.
        SocialMailInfoMap.Clear();

        for (int i = 0; i < Socials.SocialMailData.Length; i++)
        {
            APIResult.SocialMailData _Slot = Socials.SocialMailData[i];

            if (_Slot != null)
            {
                if (WebGameClient.m_IsShowLog)
                {
                    Debug.Log("GameClient _Slot.Id:" + _Slot.Id);
                }

                SocialMailInfoMap.Add(_Slot.Id, _Slot);
            }
        }
    }

    public void DelSocialMailInfo(int nID)
    {
        APIResult.SocialMailData _Slot = null;
        // An unknown mail id logs an error and leaves the map unchanged.
        if (!SocialMailInfoMap.TryGetValue(nID, out _Slot))
        {
            Debug.LogError("GameClient DelSocialMailInfo not found, nID=" + nID);
            return;
        }

        SocialMailInfoMap.Remove(nID);

    }

    public void GetSocialStrangerListMap(APIResult.SocialStrangerList Socials)
    {
        // Rebuilds the stranger map keyed by the parsed `StrangerId`. A parse failure stops the
        // rebuild, keeping only the entries added before it.
        SocialStrangerListMap.Clear();

        for (int i = 0; i < Socials.SocialStrangers.Length; i++)
        {
            APIResult.SocialStranger _Slot = Socials.SocialStrangers[i];

            if (_Slot != null)
            {
                if (WebGameClient.m_IsShowLog)
                {
                    Debug.Log("GameClient _Slot.StrangerId:" + _Slot.StrangerId);
                }

                uint nUID = 0;
                if (!uint.TryParse(_Slot.StrangerId, out nUID))
                {
                    Debug.LogError("GameClient uint.TryParse fail, uid=" + _Slot.StrangerId);
                    return;
                }

                SocialStrangerListMap.Add(nUID, _Slot);
            }
        }
    }

    public void DelSocialStranger(string sUID)
    {
        uint nUID = 0;
        // The string uid is parsed first so it matches the uint keys; parse failures and unknown
        // ids are logged and skipped.
        if (!uint.TryParse(sUID, out nUID))
        {
            Debug.LogError("GameClient uint.TryParse fail, uid=" + sUID);
            return;
        }

        APIResult.SocialStranger _Slot = null;
        if (!SocialStrangerListMap.TryGetValue(nUID, out _Slot))
        {
            Debug.LogError("GameClient DelSocialStranger not found, uid=" + nUID);
            return;
        }

        SocialStrangerListMap.Remove(nUID);
    }

    // :FB postinfo
    public void GetFBPostInfoList(APIResult.Login Info)
    {
        string LOG_FUNCTION_SCOPE = LOG_SCOPE + "GetFBPostInfoList:";
        if (WebGameClient.m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_SCOPE);
        }

        // Presets ids 0 to 7 to zero so every one of these post ids has an entry even when the
        // server sends none for it.
        FBPostInfoMap.Clear();
        for (int i = 0; i < 8; i++)
        {
            FBPostInfoMap.Add(i, 0);
        }

        for (int i = 0; i < Info.FBPostInfo.Length; i++)
        {
            APIResult.FBPostInfo _Slot = Info.FBPostInfo[i];

            if (_Slot != null)
            {
                if (WebGameClient.m_IsShowLog)
                {
                    Debug.Log(LOG_FUNCTION_SCOPE + "PostId:" + _Slot.PostId + ", PostCount:" + _Slot.PostCount);
                }

                // The indexer overwrites a preset count, and for a `PostId` outside 0 to 7 it adds
                // a new key. For example, a server entry (3, 2) gives 3 → 2 with the other ids
                // left at 0.
                FBPostInfoMap[_Slot.PostId] = _Slot.PostCount;
            }
        }
    }

    public void LogFBPostInfoList()
    {
        string LOG_FUNCTION_SCOPE = LOG_SCOPE + "LogFBPostInfoList:";
        // Logs nothing unless logging is on. It stops at the first id from 0 to 7 that is missing
        // from the map.
        if (!WebGameClient.m_IsShowLog)
        {
            return;
        }

        Debug.Log(LOG_FUNCTION_SCOPE);

        for (int i = 0; i < 8; i++)
        {
            int nCount = 0;
            if (!FBPostInfoMap.TryGetValue(i, out nCount))
            {
                Debug.LogError(LOG_FUNCTION_SCOPE + "not found, PostID=" + i);
                return;
            }

            Debug.Log(LOG_FUNCTION_SCOPE + "PostId:" + i + ", PostCount:" + nCount);
        }

    }

    public bool CheckFBPostTimes(int nPostID)
    {
        string LOG_FUNCTION_SCOPE = LOG_SCOPE + "CheckFBPostTimes:";

        int nPostCount = 0;
        // An id absent from the map, or one without a `FacebookPostConfig` row, returns false, so
        // the post is not allowed.
        if (!FBPostInfoMap.TryGetValue(nPostID, out nPostCount))
        {
            Debug.LogError(LOG_FUNCTION_SCOPE + "not found, PostID=" + nPostID);
            return false;
        }

        EntityLibrary.FacebookPostConfig _Info = EntityLibrary.TableManager.GetFacebookPostConfig((uint)nPostID);
        if (_Info == null)
        {
            Debug.LogError(LOG_FUNCTION_SCOPE + "!_Info, PostID=" + nPostID);
            return false;
        }

        if (WebGameClient.m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_SCOPE + "PostID:" + nPostID + ",Count:" + nPostCount + ",max:" + _Info.DailyReward);
        }

        // Allowed while the count is below the daily limit; with `DailyReward` 1, a count of 0
        // gives true and a count of 1 gives false.
        if (nPostCount < _Info.DailyReward)
        {
            return true;
        }
        return false;
    }
    // :FB postinfo

    private APIResult.MaterialStr CreateMaterialStr(int ID, int Num)
    {
        // The `Create` helpers build new entries from an id and a value; they do not add them to
        // any list.
        APIResult.MaterialStr _Temp = new APIResult.MaterialStr { Id = ID, Num = Num };
        return _Temp;
    }

    private APIResult.BuildingStr CreateBuildingStr(int ID, int State)
    {
        APIResult.BuildingStr _Temp = new APIResult.BuildingStr { Id = ID, State = State };
        return _Temp;
    }

    private APIResult.HammerStr CreateHammerStr(int ID, int State)
    {
        APIResult.HammerStr _Temp = new APIResult.HammerStr { Id = ID, State = State };
        return _Temp;
    }

    private APIResult.IronStr CreateIronStr(int ID, int State)
    {
        APIResult.IronStr _Temp = new APIResult.IronStr { Id = ID, State = State };
        return _Temp;
    }

    private APIResult.WeaponRankStr CreateWeaponRankStr(int ID, int State)
    {
        APIResult.WeaponRankStr _Temp = new APIResult.WeaponRankStr { Id = ID, State = State };
        return _Temp;
    }

    private APIResult.HangSellArm CreateHangSellArm(int ID, int Num)
    {
        APIResult.HangSellArm _Temp = new APIResult.HangSellArm { Id = ID, Num = Num };
        return _Temp;
    }

    private APIResult.ArmsBuff CreateArmsBuff(int ID, int Flag)
    {
        APIResult.ArmsBuff _Temp = new APIResult.ArmsBuff { Id = ID, Flag = Flag };
        return _Temp;
    }

    private APIResult.ArmCollect CreateArmCollect(int ID, int Num)
    {
        APIResult.ArmCollect _Temp = new APIResult.ArmCollect { Id = ID, Num = Num };
        return _Temp;
    }

    private APIResult.NpcMorale CreateNpcMorale(int ID, int Num)
    {
        APIResult.NpcMorale _Temp = new APIResult.NpcMorale { Id = ID, Num = Num };
        return _Temp;
    }

    private APIResult.GeneralItemStr CreateGeneralItemStr(int ID, int Num)
    {
        APIResult.GeneralItemStr _Temp = new APIResult.GeneralItemStr { Id = ID, Num = Num };
        return _Temp;
    }

    public void UpdateMaterialStrCount(uint ID, int Count)
    {
        // Overwrites `Num` directly, so the id must already be in the list.
        APIResult.MaterialStr _Temp = FindMaterialStrByList(ID);
        _Temp.Num = Count;
    }
    public void UpdateBuildingStrCount(uint ID, int State)
    {
        // Despite the "Count" in the name, this sets the building `State`; the id must already
        // exist.
        APIResult.BuildingStr _Temp = FindBuildingStrByList(ID);
        _Temp.State = State;
    }
    public void UpdateHammerStrCount(uint ID, int State)
    {
        // Sets the hammer `State`; the id must already exist.
        APIResult.HammerStr _Temp = FindHammerStrByList(ID);
        _Temp.State = State;
    }
    public void UpdateIronStrCount(uint ID, int State)
    {
        // Sets the iron `State`; the id must already exist.
        APIResult.IronStr _Temp = FindIronStrByList(ID);
        _Temp.State = State;
    }
    public void UpdateWeaponRankStrCount(uint ID, int State)
    {
        APIResult.WeaponRankStr _Temp = FindWeaponRankStrByList(ID);

        // Guarded form: an id that is not in the list is logged as an error and the call returns
        // without creating an entry.
        if (_Temp == null)
        {
            UnityEngine.Debug.LogError("_Temp == null");
            return;
        }

        _Temp.State = State;
    }
    public void UpdateArmsBuffFlag(uint ID, int Flag)
    {
        APIResult.ArmsBuff _Temp = FindArmsBuffByList(ID);

        if (_Temp == null)
        {
            UnityEngine.Debug.LogError("_Temp == null");
            return;
        }

        _Temp.Flag = Flag;
    }
    public void UpdateArmCollectCount(uint ID, int Count)
    {
        APIResult.ArmCollect _Temp = FindArmCollectByList(ID);

        if (_Temp == null)
        {
            UnityEngine.Debug.LogError("_Temp == null");
            return;
        }

        _Temp.Num = Count;
    }
    public void UpdateNpcMoraleCount(uint ID, int Count)
    {
        // `FindNpcMoraleByList` creates a default entry when the NPC has none and its level falls
        // in a config range, so the null branch is reached only when no range matches.
        APIResult.NpcMorale _Temp = FindNpcMoraleByList(ID);

        if (_Temp == null)
        {
            UnityEngine.Debug.LogError("_Temp == null");
            return;
        }

        _Temp.Num = Count;
    }

    public void UpdateGeneralItemStrCount(uint ID, int Count)
    {
        // `FindGeneralItemStrByList` adds a zero entry for an unknown id, which is then
        // overwritten with `Count`.
        APIResult.GeneralItemStr _Temp = FindGeneralItemStrByList(ID);

        if (_Temp == null)
        {
            UnityEngine.Debug.LogError("_Temp == null");
            return;
        }

        _Temp.Num = Count;
    }

    public void UpdateHangSellArmCount(uint ID, int Count)
    {
        // Overwrites the hang-sell stock; an unknown id is logged and skipped.
        APIResult.HangSellArm _Temp = FindHangSellArmByList(ID);

        if (_Temp == null)
        {
            UnityEngine.Debug.LogError("_Temp == null");
            return;
        }

        _Temp.Num = Count;
    }

    public void SetBuildingStrState(uint ID, int State, bool IsAdd = false)
    {
        // With `IsAdd` true, a missing id is created with the given state; otherwise a missing id
        // only logs an error.
        APIResult.BuildingStr _Temp = FindBuildingStrByList(ID);

        if (_Temp == null)
        {
            if (IsAdd)
            {
                NewBuildingStrByList(ID, State);
            }
            else
            {
                UnityEngine.Debug.LogError("_Temp == null");
            }

            return;
        }

        _Temp.State = State;
    }

    public void SetHammerStrState(uint ID, int State, bool IsAdd = false)
    {
        // Same create-or-set rule for hammer entries.
        APIResult.HammerStr _Temp = FindHammerStrByList(ID);

        if (_Temp == null)
        {
            if (IsAdd)
            {
                NewHammerStrByList(ID, State);
            }
            else
            {
                UnityEngine.Debug.LogError("_Temp == null");
            }

            return;
        }

        _Temp.State = State;
    }

    public void SetIronStrState(uint ID, int State, bool IsAdd = false)
    {
        // Same create-or-set rule for iron entries.
        APIResult.IronStr _Temp = FindIronStrByList(ID);

        if (_Temp == null)
        {
            if (IsAdd)
            {
                NewIronStrByList(ID, State);
            }
            else
            {
                UnityEngine.Debug.LogError("_Temp == null");
            }

            return;
        }

        _Temp.State = State;
    }

    public void SetWeaponRankStrState(uint ID, int State, bool IsAdd = false)
    {
        // Same create-or-set rule for weapon rank entries.
        APIResult.WeaponRankStr _Temp = FindWeaponRankStrByList(ID);

        if (_Temp == null)
        {
            if (IsAdd)
            {
                NewWeaponRankStrByList(ID, State);
            }
            else
            {
                UnityEngine.Debug.LogError("_Temp == null");
            }

            return;
        }

        _Temp.State = State;
    }

    public void SetArmsBuffFlag(uint ID, int Flag)
    {
        // Sets the buff flag only on an existing entry; a missing id is logged and not created.
        APIResult.ArmsBuff _Temp = FindArmsBuffByList(ID);

        if (_Temp == null)
        {
            UnityEngine.Debug.LogError("_Temp == null");
            return;
        }

        _Temp.Flag = Flag;
    }

    public void AddMaterialStrCount(uint ID, int Count)
    {
        APIResult.MaterialStr _Temp = FindMaterialStrByList(ID);

        if (_Temp == null)
        {
            UnityEngine.Debug.LogError("_Temp == null");
            return;
        }

        // The total is clamped at zero; for example, `Num` 3 with `Count` -5 becomes -2 and then
        // 0.
        _Temp.Num += Count;
        if (_Temp.Num < 0)
        {
            if (WebGameClient.m_IsShowLog)
            {
                UnityEngine.Debug.Log("_Temp.Num < 0");
            }
            _Temp.Num = 0;
        }
    }

    public void AddArmCollectCount(uint ID, int Count)
    {
        APIResult.ArmCollect _Temp = FindArmCollectByList(ID);

        if (_Temp == null)
        {
            UnityEngine.Debug.LogError("_Temp == null, ID:" + ID);
            return;
        }

        // Same clamp-at-zero addition, on collection counts.
        _Temp.Num += Count;
        if (_Temp.Num < 0)
        {
            if (WebGameClient.m_IsShowLog)
            {
                UnityEngine.Debug.Log("_Temp.Num < 0");
            }
            _Temp.Num = 0;
        }
    }

    public void AddNpcMoraleCount(uint ID, int Count)
    {
        APIResult.NpcMorale _Temp = FindNpcMoraleByList(ID);

        if (_Temp == null)
        {
            UnityEngine.Debug.LogError("_Temp == null");
            return;
        }

        // Same clamp-at-zero addition on morale. An NPC without an entry may get its default
        // morale first, through `FindNpcMoraleByList`.
        _Temp.Num += Count;
        if (_Temp.Num < 0)
        {
            if (WebGameClient.m_IsShowLog)
            {
                UnityEngine.Debug.Log("_Temp.Num < 0");
            }
            _Temp.Num = 0;
        }
    }

    private void AddGeneralItemStrCount(uint ID, int Count)
    {
        if (WebGameClient.m_IsShowLog)
        {
            UnityEngine.Debug.Log("ID:" + ID + ", Count:" + Count);
        }
        // A missing id gets a zero entry from the lookup before `Count` is added, then the result
        // is clamped at zero.
        APIResult.GeneralItemStr _Temp = FindGeneralItemStrByList(ID);

        if (_Temp == null)
        {
            UnityEngine.Debug.LogError("_Temp == null");
            return;
        }

        _Temp.Num += Count;
        if (_Temp.Num < 0)
        {
            if (WebGameClient.m_IsShowLog)
            {
                UnityEngine.Debug.Log("_Temp.Num < 0");
            }
            _Temp.Num = 0;
        }
    }

    public void AddItemByItemID(uint ItemID, int Count)
    {
        if (WebGameClient.m_IsShowLog)
        {
            UnityEngine.Debug.Log("GameClient AddItemByItemID:ID:" + ItemID + ", Count:" + Count);
        }

        // Item id 0 is ignored, so table rows with empty reward slots can be passed straight
        // through.
        if (ItemID == 0)
        {
            return;
        }

        EntityLibrary.ItemTemplate _Table = EntityLibrary.TableManager.GetItemTemplate(ItemID);

        if (_Table == null)
        {
            UnityEngine.Debug.LogError("ItemID = " + ItemID + " not found!");
            return;
        }

        // Special items change currency fields on `PlayerInfoData` directly. A negative `Count` is
        // how reductions arrive, and coin, gold, experience and `Mycard` are clamped at zero with
        // an error logged.
        if (_Table.Type == (long)EItemType.EIT_SPECIAL_ITEM)
        {
            switch ((ESpecailItemID)ItemID)
            {
                case ESpecailItemID.ESIT_COIN:
                    PlayerInfoData.Coin += Count;
                    if (PlayerInfoData.Coin < 0)
                    {
                        UnityEngine.Debug.LogError("PlayerInfoData.Coin < 0");
                        PlayerInfoData.Coin = 0;
                    }
                    break;
                case ESpecailItemID.ESIT_GOLD:
                    PlayerInfoData.Gold += Count;
                    if (PlayerInfoData.Gold < 0)
                    {
                        UnityEngine.Debug.LogError("PlayerInfoData.Gold < 0");
                        PlayerInfoData.Gold = 0;
                    }
                    break;
                case ESpecailItemID.ESIT_EXP:
                    PlayerInfoData.Exp += Count;
                    if (PlayerInfoData.Exp < 0)
                    {
                        UnityEngine.Debug.LogError("PlayerInfoData.Exp < 0");
                        PlayerInfoData.Exp = 0;
                    }
                    break;
                case ESpecailItemID.ESIT_HP:
                    // HP goes through `AddHp` so the regeneration timer is handled; the result is
                    // not capped at the maximum.
                    AddHp(Count);
                    break;
                // These special ids are accepted without changing any state.
                case ESpecailItemID.ESIT_MORALE:
                    break;
                case ESpecailItemID.ESIT_FAV:
                    break;
                case ESpecailItemID.ESIT_RACE_SCORE:
                    break;
                case ESpecailItemID.ESIT_ADV_SCORE:
                    break;
                case ESpecailItemID.ESIT_CARD_EXP://41:貨幣_兵團經驗值(清冊)
                    break;
                case ESpecailItemID.ESIT_MyCard: //43:貨幣_冒險卡

                     PlayerInfoData.Mycard += Count;
                     if (PlayerInfoData.Mycard < 0)
                     {
                         UnityEngine.Debug.LogError("PlayerInfoData.Mycard < 0");
                         PlayerInfoData.Mycard = 0;
                     }
                     
                    break;
                default:
                    UnityEngine.Debug.LogError("GameClient.AddItemByItemID EIT_SPECIAL_ITEM fail, undefined item id = " + ItemID);
                    break;
            }
        }

        // General items are counted in `GeneralItemStrList` by their item id.
        if (_Table.Type == (long)EItemType.EIT_GENERAL_ITEM)
        {
            AddGeneralItemStrCount(ItemID, Count);
            return;
        }

        if (_Table.Type == (long)EItemType.EIT_MATERIAL_ITEM)
        {
            // Material items are counted under the material id parsed from the template's `Idx`
            // string, not under the item id. `AddMaterialCount` adds them without clamping.
            int _ID = 0;
            if (int.TryParse(_Table.Idx, out _ID))
            {
                AddMaterialCount(_ID, Count);
            }
            else
            {
                UnityEngine.Debug.LogError("AddItemByItemID fail, material id parse error! id=" + _Table.Idx);
            }

            return;
        }

    }

    public void MinusItemByItemIDList(List<int> IDList)
    {
        // Each element subtracts one of that material, so repeated ids subtract more than once;
        // for example, [5, 5, 9] removes two of material 5 and one of material 9.
        for (int i = 0; i < IDList.Count; i++)
        {
            GetGameClient().AddMaterialCount(IDList[i], -1);
        }
    }

    public void AddHangSellArmCount(uint ID, int Count)
    {
        APIResult.HangSellArm _Temp = FindHangSellArmByList(ID);

        if (_Temp == null)
        {
            UnityEngine.Debug.LogError("_Temp == null");
            return;
        }

        // Same clamp-at-zero addition, on hang-sell stock.
        _Temp.Num += Count;
        if (_Temp.Num < 0)
        {
            if (WebGameClient.m_IsShowLog)
            {
                UnityEngine.Debug.Log("_Temp.Num < 0");
            }
            _Temp.Num = 0;
        }
    }

    public void RecudeMaterialStrCount(uint ID, int Count)
    {
        // The `Recude` helpers negate `Count` and reuse the matching `Add` method, so they share
        // its lookup and clamping rules.
        AddMaterialStrCount(ID, Count * -1);
    }

    public void RecudeArmCollectCount(uint ID, int Count)
    {
        AddArmCollectCount(ID, Count * -1);
    }

    public void RecudeNpcMoraleCount(uint ID, int Count)
    {
        AddNpcMoraleCount(ID, Count * -1);
    }

    private void RecudeGeneralItemStrCount(uint ID, int Count)
    {
        AddGeneralItemStrCount(ID, Count * -1);
    }

    public void ReduceItemByItemID(uint ItemID, int Count)
    {
        // Negates `Count` so the special-item clamps in `AddItemByItemID` stop currencies from
        // going below zero.
        AddItemByItemID(ItemID, Count * -1);
    }

    public void RecudeHangSellArmCount(uint ID, int Count)
    {
        AddHangSellArmCount(ID, Count * -1);
    }

    // ------------------

    public void NewMaterialStrByList(uint ID, int Count)
    {
        // Only logs an error; no entry is added. Material entries are created by
        // `AddMaterialCount`.
        Debug.LogError("GameClient NOUSE NewMaterialStrByList");
    }

    public void NewBuildingStrByList(uint ID, int State)
    {
        // Refuses an id already present and logs an error, so each building id appears at most
        // once through this path.
        APIResult.BuildingStr _Temp = FindBuildingStrByList(ID);

        if (_Temp != null)
        {
            UnityEngine.Debug.LogError("GameClient NewBuildingStrByList, _Temp != null, ID:" + ID);
            return;
        }

        _Temp = CreateBuildingStr((int)ID, State);

        // Appends to the singleton's list, which must already be parsed.
        GetGameClient().BuildingStrList.Add(_Temp);
    }

    public void NewHammerStrByList(uint ID, int State)
    {
        // Same duplicate refusal and append, for hammer entries.
        APIResult.HammerStr _Temp = FindHammerStrByList(ID);

        if (_Temp != null)
        {
            UnityEngine.Debug.LogError("GameClient NewHammerStrByList, _Temp != null, ID:" + ID);
            return;
        }

        _Temp = CreateHammerStr((int)ID, State);

        GetGameClient().HammerStrList.Add(_Temp);
    }

    public void NewIronStrByList(uint ID, int State)
    {
        // Same duplicate refusal and append, for iron entries.
        APIResult.IronStr _Temp = FindIronStrByList(ID);

        if (_Temp != null)
        {
            UnityEngine.Debug.LogError("GameClient NewIronStrByList, _Temp != null, ID:" + ID);
            return;
        }

        _Temp = CreateIronStr((int)ID, State);

        GetGameClient().IronStrList.Add(_Temp);
    }

    public void NewWeaponRankStrByList(uint ID, int State)
    {
        // Same duplicate refusal and append, for weapon rank entries.
        APIResult.WeaponRankStr _Temp = FindWeaponRankStrByList(ID);

        if (_Temp != null)
        {
            UnityEngine.Debug.LogError("GameClient NewWeaponRankStrByList, _Temp != null, ID:" + ID);
            return;
        }

        _Temp = CreateWeaponRankStr((int)ID, State);

        GetGameClient().WeaponRankStrList.Add(_Temp);
    }

    public void NewArmsBuffByList(uint ID, int Flag)
    {
        // Same duplicate refusal and append, for buff entries.
        APIResult.ArmsBuff _Temp = FindArmsBuffByList(ID);

        if (_Temp != null)
        {
            UnityEngine.Debug.LogError("GameClient NewArmsBuffByList, _Temp != null, ID:" + ID);
            return;
        }

        _Temp = CreateArmsBuff((int)ID, Flag);

        GetGameClient().ArmsBuffList.Add(_Temp);
    }

    public void NewArmCollectByList(uint ID, int Count)
    {
        // Same duplicate refusal and append, for collection entries.
        APIResult.ArmCollect _Temp = FindArmCollectByList(ID);

        if (_Temp != null)
        {
            UnityEngine.Debug.LogError("GameClient NewArmCollectByList, _Temp != null, ID:" + ID);
            return;
        }

        _Temp = CreateArmCollect((int)ID, Count);

        GetGameClient().ArmCollectList.Add(_Temp);
    }

    public void NewHangSellArmByList(uint ID, int Count)
    {
        // The sell timer starts when the first arm goes into an empty list; adding to a list that
        // already has arms leaves `HangSellTime` unchanged.
        if (HangSellArmList.Count == 0)
        {
            HangSellTime = GetServerNow();
        }

        APIResult.HangSellArm _Temp = FindHangSellArmByList(ID);

        if (_Temp != null)
        {
            UnityEngine.Debug.LogError("GameClient NewHangSellArmByList, _Temp != null, ID:" + ID);
            return;
        }

        _Temp = CreateHangSellArm((int)ID, Count);

        GetGameClient().HangSellArmList.Add(_Temp);
    }

    // ------------------

    public void RemoveMaterialStrByList(uint ID)
    {
        // Only logs an error; material entries are not removed here.
        Debug.LogError("GameClient NOUSE NewMaterialStrByList");
    }

    public void RemoveBuildingStrByList(uint ID)
    {
        // Removes the entry found by id; an unknown id is logged and the list is left unchanged.
        APIResult.BuildingStr _Temp = FindBuildingStrByList(ID);

        if (_Temp == null)
        {
            UnityEngine.Debug.LogError("GameClient RemoveBuildingStrByList, _Temp == null, ID:" + ID);
            return;
        }

        GetGameClient().BuildingStrList.Remove(_Temp);
    }

    public void RemoveHammerStrByList(uint ID)
    {
        // Same lookup-then-remove, for hammer entries.
        APIResult.HammerStr _Temp = FindHammerStrByList(ID);

        if (_Temp == null)
        {
            UnityEngine.Debug.LogError("GameClient RemoveHammerStrByList, _Temp == null, ID:" + ID);
            return;
        }

        GetGameClient().HammerStrList.Remove(_Temp);
    }

    public void RemoveIronStrByList(uint ID)
    {
        // Same lookup-then-remove, for iron entries.
        APIResult.IronStr _Temp = FindIronStrByList(ID);

        if (_Temp == null)
        {
            UnityEngine.Debug.LogError("GameClient RemoveIronStrByList, _Temp == null, ID:" + ID);
            return;
        }

        GetGameClient().IronStrList.Remove(_Temp);
    }

    public void RemoveWeaponRankStrByList(uint ID)
    {
        // Same lookup-then-remove, for weapon rank entries.
        APIResult.WeaponRankStr _Temp = FindWeaponRankStrByList(ID);

        if (_Temp == null)
        {
            UnityEngine.Debug.LogError("GameClient RemoveWeaponRankStrByList, _Temp == null, ID:" + ID);
            return;
        }

        GetGameClient().WeaponRankStrList.Remove(_Temp);
    }

    public void RemoveArmsBuffByList(uint ID)
    {
        // Same lookup-then-remove, for buff entries.
        APIResult.ArmsBuff _Temp = FindArmsBuffByList(ID);

        if (_Temp == null)
        {
            UnityEngine.Debug.LogError("GameClient RemoveArmsBuffByList, _Temp == null, ID:" + ID);
            return;
        }

        GetGameClient().ArmsBuffList.Remove(_Temp);
    }

    public void RemoveArmCollectByList(uint ID)
    {
        // Same lookup-then-remove, for collection entries.
        APIResult.ArmCollect _Temp = FindArmCollectByList(ID);

        if (_Temp == null)
        {
            UnityEngine.Debug.LogError("GameClient RemoveArmCollectByList, _Temp == null, ID:" + ID);
            return;
        }

        GetGameClient().ArmCollectList.Remove(_Temp);
    }

    public void RemoveHangSellArmByList(uint ID)
    {
        // Removes the arm from the list. `HangSellTime` is not changed by a removal.
        APIResult.HangSellArm _Temp = FindHangSellArmByList(ID);

        if (_Temp == null)
        {
            UnityEngine.Debug.LogError("GameClient RemoveHangSellArmByList, _Temp == null, ID:" + ID);
            return;
        }

        GetGameClient().HangSellArmList.Remove(_Temp);
    }

    // ------------------

    public List<int> GetStrConvertToList(string StringArray)
    {
        // Splits on commas and skips empty pieces, so "3,0,5," becomes [3, 0, 5].
        string[] _StrArray = StringArray.Split(',');

        List<string> _StringArrayList = new List<string>();

        string CheckString = string.Empty;
        for (int i = 0; i < _StrArray.Length; i++)
        {
            //避免生成 array 時會多生一條多餘記錄
            if (_StrArray[i] != string.Empty)
            {
                _StringArrayList.Add(_StrArray[i]);
                CheckString += _StrArray[i] + ",";
            }
        }

        // `int.Parse` throws a `FormatException` for any non-numeric piece, and that error reaches
        // the caller.
        int[] _IntArray = Array.ConvertAll(_StringArrayList.ToArray(), int.Parse);
        List<int> _IntArrayList = new List<int>(_IntArray);
        return _IntArrayList;
    }

    /// <summary>
    /// Parses the "id,value" pairs separated by '|'; for example, "101,3|205,0|" gives (101,3) and
    /// (205,0). Pieces without exactly two fields, such as the empty piece after the last '|', are
    /// skipped. A null string gives an empty list, and `Convert.ToInt32` throws on non-numeric
    /// text.
    /// </summary>
    public List<APIResult.GeneralItemStr> GetGeneralItemStrList(string StringArray)
    {
        string LOG_FUNCTION_SCOPE = LOG_SCOPE + "GetGeneralItemStrList, ";
        if (WebGameClient.m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_SCOPE + ", StringArray:" + StringArray);
        }

        List<APIResult.GeneralItemStr> _GeneralItemStrList = new List<APIResult.GeneralItemStr>();

        if (StringArray == null)
        {
            return _GeneralItemStrList;
        }


        string[] MainArray = StringArray.Split('|');

        for (int i = 0; i < MainArray.Length; i++)
        {
            string[] SubArray = MainArray[i].Split(',');
            if (SubArray.Length == 2)
            {
                APIResult.GeneralItemStr _Temp = CreateGeneralItemStr(System.Convert.ToInt32(SubArray[0]), System.Convert.ToInt32(SubArray[1]));
                _GeneralItemStrList.Add(_Temp);
            }
        }

        return _GeneralItemStrList;
    }

    public List<APIResult.BuildingStr> GetBuildingStrList(string StringArray)
    {
        // Same pair format, read into building id and state; the log prefix reuses the general
        // item label.
        string LOG_FUNCTION_SCOPE = LOG_SCOPE + "GetGeneralItemStrList, ";
        if (WebGameClient.m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_SCOPE + ", StringArray:" + StringArray);
        }

        List<APIResult.BuildingStr> _BuildingStrList = new List<APIResult.BuildingStr>();

        if (StringArray == null)
        {
            return _BuildingStrList;
        }

        string[] MainArray = StringArray.Split('|');

        for (int i = 0; i < MainArray.Length; i++)
        {
            string[] SubArray = MainArray[i].Split(',');
            if (SubArray.Length == 2)
            {
                APIResult.BuildingStr _Temp = CreateBuildingStr(System.Convert.ToInt32(SubArray[0]), System.Convert.ToInt32(SubArray[1]));
                _BuildingStrList.Add(_Temp);
            }
        }

        return _BuildingStrList;
    }

    public List<APIResult.IronStr> GetIronStrList(string StringArray)
    {
        // Same pair format, read into iron id and state.
        string LOG_FUNCTION_SCOPE = LOG_SCOPE + "GetIronStrList, ";
        if (WebGameClient.m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_SCOPE + ", StringArray:" + StringArray);
        }

        List<APIResult.IronStr> _IronStrList = new List<APIResult.IronStr>();

        if (StringArray == null)
        {
            return _IronStrList;
        }


        string[] MainArray = StringArray.Split('|');

        for (int i = 0; i < MainArray.Length; i++)
        {
            string[] SubArray = MainArray[i].Split(',');
            if (SubArray.Length == 2)
            {
                APIResult.IronStr _Temp = CreateIronStr(System.Convert.ToInt32(SubArray[0]), System.Convert.ToInt32(SubArray[1]));
                _IronStrList.Add(_Temp);
            }
        }

        return _IronStrList;
    }

    public List<APIResult.HammerStr> GetHammerStrList(string StringArray)
    {
        // Same pair format, read into hammer id and state.
        string LOG_FUNCTION_SCOPE = LOG_SCOPE + "GetHammerStrList, ";
        if (WebGameClient.m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_SCOPE + ", StringArray:" + StringArray);
        }

        List<APIResult.HammerStr> _HammerStrList = new List<APIResult.HammerStr>();

        if (StringArray == null)
        {
            return _HammerStrList;
        }


        string[] MainArray = StringArray.Split('|');

        for (int i = 0; i < MainArray.Length; i++)
        {
            string[] SubArray = MainArray[i].Split(',');
            if (SubArray.Length == 2)
            {
                APIResult.HammerStr _Temp = CreateHammerStr(System.Convert.ToInt32(SubArray[0]), System.Convert.ToInt32(SubArray[1]));
                _HammerStrList.Add(_Temp);
            }
        }

        return _HammerStrList;
    }

    public List<APIResult.WeaponRankStr> GetWeaponRankStrList(string StringArray)
    {
        // Same pair format, read into weapon rank id and state.
        string LOG_FUNCTION_SCOPE = LOG_SCOPE + "GetWeaponRankStrList, ";
        if (WebGameClient.m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_SCOPE + ", StringArray:" + StringArray);
        }

        List<APIResult.WeaponRankStr> _WeaponRankStrList = new List<APIResult.WeaponRankStr>();

        if (StringArray == null)
        {
            return _WeaponRankStrList;
        }

        string[] MainArray = StringArray.Split('|');

        for (int i = 0; i < MainArray.Length; i++)
        {
            string[] SubArray = MainArray[i].Split(',');
            if (SubArray.Length == 2)
            {
                APIResult.WeaponRankStr _Temp = CreateWeaponRankStr(System.Convert.ToInt32(SubArray[0]), System.Convert.ToInt32(SubArray[1]));
                _WeaponRankStrList.Add(_Temp);
            }
        }

        return _WeaponRankStrList;
    }

    public List<APIResult.MaterialStr> GetMaterialStrList(string StringArray)
    {
        // Same pair format, read into material id and count.
        string LOG_FUNCTION_SCOPE = LOG_SCOPE + "GetMaterialStrList, ";
        if (WebGameClient.m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_SCOPE + ", StringArray:" + StringArray);
        }

        List<APIResult.MaterialStr> _MaterialStrList = new List<APIResult.MaterialStr>();

        if (StringArray == null)
        {
            return _MaterialStrList;
        }


        string[] MainArray = StringArray.Split('|');

        for (int i = 0; i < MainArray.Length; i++)
        {
            string[] SubArray = MainArray[i].Split(',');
            if (SubArray.Length == 2)
            {
                APIResult.MaterialStr _Temp = CreateMaterialStr(System.Convert.ToInt32(SubArray[0]), System.Convert.ToInt32(SubArray[1]));
                _MaterialStrList.Add(_Temp);
            }
        }

        return _MaterialStrList;
    }

    private void DebugCheckMaterialList()
    {
        string LOG_FUNCTION_SCOPE = LOG_SCOPE + "DebugCheckMaterialList:";

        // Stops at the first null entry or repeated id and logs it. It returns nothing, so it
        // reports problems without changing the list.
        Dictionary<int, bool> _Map = new Dictionary<int, bool>();
        foreach(APIResult.MaterialStr _Mat in MaterialStrList)
        {
            if(_Mat == null)
            {
                Debug.LogError(LOG_FUNCTION_SCOPE + "_Mat is null");
                return;
            }

            if(_Map.ContainsKey(_Mat.Id))
            {
                Debug.LogError(LOG_FUNCTION_SCOPE + "depulicate key=" + _Mat.Id);
                return;
            }

            _Map[_Mat.Id] = true;
        }
    }

    public void DebugSaveMaterialListLog()
    {
        string LOG_FUNCTION_SCOPE = LOG_SCOPE + "DebugSaveMaterialListLog:";

        // Later entries with the same id overwrite earlier ones in this map, so the file shows the
        // last count for each id.
        Dictionary<int, int> _Map = new Dictionary<int, int>();
        foreach (APIResult.MaterialStr _Mat in MaterialStrList)
        {
            if (_Mat == null)
            {
                Debug.LogError(LOG_FUNCTION_SCOPE + "_Mat is null");
                return;
            }

            _Map[_Mat.Id] = _Mat.Num;
        }

        string _SaveString = string.Empty;
        // Only ids 0 to 999 are written, in ascending order; for example, ids 7 and 1200 produce a
        // line for 7 only.
        for(int i=0;i<1000;++i)
        {
            if(_Map.ContainsKey(i))
            {
                _SaveString += i + "\t";
                _SaveString += _Map[i] + StringFunction.m_sNewLineChar;
            }
        }

        string _SaveFileName = "/MaterialLog" + StringFunction.GetDateTime + ".txt";
        StringFunction.SaveMobileFile(_SaveFileName, _SaveString);
    }

    public List<APIResult.HangSellArm> GetHangSellArmList(string StringArray)
    {
        // Same pair format, read into hang-sell arm id and stock.
        string LOG_FUNCTION_SCOPE = LOG_SCOPE + "GetHangSellArmList, ";
        if (WebGameClient.m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_SCOPE + ", StringArray:" + StringArray);
        }

        List<APIResult.HangSellArm> _HangSellArmList = new List<APIResult.HangSellArm>();

        if (StringArray == null)
        {
            return _HangSellArmList;
        }


        string[] MainArray = StringArray.Split('|');

        for (int i = 0; i < MainArray.Length; i++)
        {
            string[] SubArray = MainArray[i].Split(',');
            if (SubArray.Length == 2)
            {
                APIResult.HangSellArm _Temp = CreateHangSellArm(System.Convert.ToInt32(SubArray[0]), System.Convert.ToInt32(SubArray[1]));
                _HangSellArmList.Add(_Temp);
            }
        }

        return _HangSellArmList;
    }

    public List<APIResult.ArmsBuff> GetArmsBuffList(string StringArray)
    {
        // Same pair format, read into buff id and flag.
        string LOG_FUNCTION_SCOPE = LOG_SCOPE + "GetArmsBuffList, ";
        if (WebGameClient.m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_SCOPE + ", StringArray:" + StringArray);
        }

        List<APIResult.ArmsBuff> _ArmsBuffList = new List<APIResult.ArmsBuff>();

        if (StringArray == null)
        {
            return _ArmsBuffList;
        }


        string[] MainArray = StringArray.Split('|');

        for (int i = 0; i < MainArray.Length; i++)
        {
            string[] SubArray = MainArray[i].Split(',');
            if (SubArray.Length == 2)
            {
                APIResult.ArmsBuff _Temp = CreateArmsBuff(System.Convert.ToInt32(SubArray[0]), System.Convert.ToInt32(SubArray[1]));
                _ArmsBuffList.Add(_Temp);
            }
        }

        return _ArmsBuffList;
    }

    public List<APIResult.ArmCollect> GetArmCollectList(string StringArray)
    {
        // Same pair format, read into collection id and count.
        string LOG_FUNCTION_SCOPE = LOG_SCOPE + "GetArmCollectList, ";
        if (WebGameClient.m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_SCOPE + ", StringArray:" + StringArray);
        }

        List<APIResult.ArmCollect> _ArmCollectList = new List<APIResult.ArmCollect>();

        if (StringArray == null)
        {
            return _ArmCollectList;
        }


        string[] MainArray = StringArray.Split('|');

        for (int i = 0; i < MainArray.Length; i++)
        {
            string[] SubArray = MainArray[i].Split(',');
            if (SubArray.Length == 2)
            {
                APIResult.ArmCollect _Temp = CreateArmCollect(System.Convert.ToInt32(SubArray[0]), System.Convert.ToInt32(SubArray[1]));
                _ArmCollectList.Add(_Temp);
            }
        }

        return _ArmCollectList;
    }

    // -----------------
    public List<APIResult.NpcMorale> GetNpcMoraleList(string StringArray)
    {
        // Same pair format, read into NPC id and morale.
        string LOG_FUNCTION_SCOPE = LOG_SCOPE + "GetNpcMoraleList, ";
        if (WebGameClient.m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_SCOPE + ", StringArray:" + StringArray);
        }

        List<APIResult.NpcMorale> _NpcMoraleList = new List<APIResult.NpcMorale>();

        if (StringArray == null)
        {
            return _NpcMoraleList;
        }

        string[] MainArray = StringArray.Split('|');

        for (int i = 0; i < MainArray.Length; i++)
        {
            string[] SubArray = MainArray[i].Split(',');
            if (SubArray.Length == 2)
            {
                APIResult.NpcMorale _Temp = CreateNpcMorale(System.Convert.ToInt32(SubArray[0]), System.Convert.ToInt32(SubArray[1]));
                _NpcMoraleList.Add(_Temp);
            }
        }

        return _NpcMoraleList;
    }

    // -----------------

    public APIResult.MaterialStr FindMaterialStrByList(uint ID)
    {
        // The `Find` helpers search the singleton's list for a matching id and return null when
        // none is found. They throw if that list has not been parsed yet.
        List<APIResult.MaterialStr> _MaterialStrList = GetGameClient().MaterialStrList;

        APIResult.MaterialStr _Temp = _MaterialStrList.Find(delegate(APIResult.MaterialStr _i)
        {
            return (_i.Id == ID);
        });

        return _Temp;
    }

    public APIResult.BuildingStr FindBuildingStrByList(uint ID)
    {
        List<APIResult.BuildingStr> _BuildingStrList = GetGameClient().BuildingStrList;

        APIResult.BuildingStr _Temp = _BuildingStrList.Find(delegate(APIResult.BuildingStr _i)
        {
            return (_i.Id == ID);
        });

        return _Temp;
    }

    public APIResult.HammerStr FindHammerStrByList(uint ID)
    {
        List<APIResult.HammerStr> _HammerStrList = GetGameClient().HammerStrList;

        APIResult.HammerStr _Temp = _HammerStrList.Find(delegate(APIResult.HammerStr _i)
        {
            return (_i.Id == ID);
        });

        return _Temp;
    }

    public APIResult.IronStr FindIronStrByList(uint ID)
    {
        List<APIResult.IronStr> _IronStrList = GetGameClient().IronStrList;

        APIResult.IronStr _Temp = _IronStrList.Find(delegate(APIResult.IronStr _i)
        {
            return (_i.Id == ID);
        });

        return _Temp;
    }

    public APIResult.WeaponRankStr FindWeaponRankStrByList(uint ID)
    {
        List<APIResult.WeaponRankStr> _WeaponRankStrList = GetGameClient().WeaponRankStrList;

        APIResult.WeaponRankStr _Temp = _WeaponRankStrList.Find(delegate(APIResult.WeaponRankStr _i)
        {
            return (_i.Id == ID);
        });

        return _Temp;
    }

    public APIResult.ArmsBuff FindArmsBuffByList(uint ID)
    {
        List<APIResult.ArmsBuff> _ArmsBuffList = GetGameClient().ArmsBuffList;

        APIResult.ArmsBuff _Temp = _ArmsBuffList.Find(delegate(APIResult.ArmsBuff _i)
        {
            return (_i.Id == ID);
        });

        return _Temp;
    }

    public APIResult.ArmCollect FindArmCollectByList(uint ID)
    {
        List<APIResult.ArmCollect> _ArmCollectList = GetGameClient().ArmCollectList;

        APIResult.ArmCollect _Temp = _ArmCollectList.Find(delegate(APIResult.ArmCollect _i)
        {
            return (_i.Id == ID);
        });

        return _Temp;
    }

    public APIResult.HangSellArm FindHangSellArmByList(uint ID)
    {
        List<APIResult.HangSellArm> _HangSellArmList = GetGameClient().HangSellArmList;

        APIResult.HangSellArm _Temp = _HangSellArmList.Find(delegate(APIResult.HangSellArm _i)
        {
            return (_i.Id == ID);
        });

        return _Temp;
    }

    // -----------------
    public APIResult.NpcMorale FindNpcMoraleByList(uint ID)
    {
        List<APIResult.NpcMorale> _NpcMoraleList = GetGameClient().NpcMoraleList;

        APIResult.NpcMorale _Temp = _NpcMoraleList.Find(delegate(APIResult.NpcMorale _i)
        {
            return (_i.Id == ID);
        });

        // On a miss, a default entry is made from the first morale config range found that
        // contains the NPC's level, then added and returned. With level 15 and a range of 10 to 19
        // whose default is 100, (id, 100) is added.
        if (_Temp == null)
        {
            EntityLibrary.NPCTemplate _TempTable = EntityLibrary.TableManager.GetNPCTemplate(ID);

            foreach (KeyValuePair<Peldevio.TableKey, EntityLibrary.NPCMoraleConfigTemplate> pair in EntityLibrary.TableManager.GetNPCMoraleConfigTemplateTable().m_Container)
            {
                EntityLibrary.NPCMoraleConfigTemplate _Table = pair.Value;

                if (_TempTable.Lv >= _Table.BeginLv && _TempTable.Lv <= _Table.EndLv)
                {
                    _Temp = CreateNpcMorale((int)ID, (int)_Table.DefaultMorale);
                    _NpcMoraleList.Add(_Temp);
                    return _Temp;
                }
            }
        }

        // Null is returned only when no config range contains the NPC's level.
        return _Temp;
    }
    // -----------------

    public APIResult.GeneralItemStr FindGeneralItemStrByList(uint ID)
    {
        List<APIResult.GeneralItemStr> _GeneralItemStrList = GetGameClient().GeneralItemStrList;

        APIResult.GeneralItemStr _Temp = _GeneralItemStrList.Find(delegate(APIResult.GeneralItemStr _i)
        {
            return (_i.Id == ID);
        });

        // A lookup that changes the list: an unknown id is added with a zero count and returned,
        // so reading an item count can grow the list.
        if (_Temp == null)
        {
            _Temp = CreateGeneralItemStr((int)ID, 0);
            _GeneralItemStrList.Add(_Temp);
        }

        return _Temp;
    }

    public int FindItemCountByItemID(uint ItemID)
    {
        string LOG_FUNCTION_SCOPE = LOG_SCOPE + "FindItemCountByItemID:";

        // Dispatches by the item template type. Unknown templates, types and special ids all
        // return 0 with an error logged.
        EntityLibrary.ItemTemplate _Table = EntityLibrary.TableManager.GetItemTemplate(ItemID);
        if (_Table == null)
        {
            UnityEngine.Debug.LogError(LOG_FUNCTION_SCOPE + "_Table is null, ItemID=" + ItemID);
            return 0;
        }

        EItemType _Type = (EItemType)_Table.Type;

        switch (_Type)
        {
            case EItemType.EIT_SPECIAL_ITEM:
                //貨幣
                {
                    ESpecailItemID _ID = (ESpecailItemID)ItemID;
                    switch (_ID)
                    {
                        case ESpecailItemID.ESIT_COIN:
                            return PlayerInfoData.Coin;
                        case ESpecailItemID.ESIT_GOLD:
                            return PlayerInfoData.Gold;
                        case ESpecailItemID.ESIT_EXP:
                            return PlayerInfoData.Exp;
                        case ESpecailItemID.ESIT_HP:
                            return PlayerInfoData.Hp;
                        case ESpecailItemID.ESIT_MyCard:
                            return PlayerInfoData.Mycard;
                        case ESpecailItemID.ESIT_MORALE:
                        case ESpecailItemID.ESIT_FAV:
                        case ESpecailItemID.ESIT_RACE_SCORE:
                        // Morale, favor and race score have no client-side count here and fall
                        // through to the error with 0.
                        default:
                            UnityEngine.Debug.LogError(LOG_FUNCTION_SCOPE + "undefined, id = " + _ID);
                            return 0;
                    }
                }
            case EItemType.EIT_GENERAL_ITEM:
                //一般道具 EIT_GENERAL_ITEM
                {
                    APIResult.GeneralItemStr _Temp = FindGeneralItemStrByList(ItemID);
                    if (_Temp == null)
                    {
                        UnityEngine.Debug.LogError(LOG_FUNCTION_SCOPE + "_Table is null, id=" + ItemID);
                        return 0;
                    }

                    return _Temp.Num;
                }
            case EItemType.EIT_MATERIAL_ITEM:
                //材料 EIT_MATERIAL_ITEM
                {
                    int _ID = 0;
                    if (!int.TryParse(_Table.Idx, out _ID))
                    {
                        UnityEngine.Debug.LogError(LOG_FUNCTION_SCOPE + "parse error! id=" + _Table.Idx);
                        return 0;
                    }
                    // The material template must exist, but a material that the player has no
                    // entry for simply counts as 0, without an error.
                    EntityLibrary.MaterialTemplate _MaterialTable = EntityLibrary.TableManager.GetMaterialTemplate((uint)_ID);
                    if (_MaterialTable == null)
                    {
                        UnityEngine.Debug.LogError(LOG_FUNCTION_SCOPE + "_MaterialTable is null, id=" + _ID);
                        return 0;
                    }

                    APIResult.MaterialStr _Temp = FindMaterialStrByList((uint)_ID);
                    if (_Temp == null)
                    {
                        return 0;
                    }

                    return _Temp.Num;
                }
            default:
                UnityEngine.Debug.LogError("undefine, Type=" + _Type);
                return 0;
        }
    }

    // -----------------

    public int DoHangSellOnce()
    {
        int nTotalSellCoin = 0;

        // Sells one unit from each arm that still has stock and adds up the `SellPrice` values.
        // With stock A 2, B 0 and C 1 at prices 50 and 30 for A and C, it returns 80 and leaves
        // stock at 1, 0 and 0.
        for (int i = 0; i < HangSellArmList.Count; i++)
        {
            EntityLibrary.WeaponTemplate _Table = EntityLibrary.TableManager.GetWeaponTemplate((uint)(HangSellArmList[i].Id));
            if (HangSellArmList[i].Num > 0)
            {
                nTotalSellCoin += (int)_Table.SellPrice;
                // Arms that run out stay in the list with zero stock, so they still count toward
                // the rack limit.
                HangSellArmList[i].Num--;
            }
        }

        return nTotalSellCoin;
    }

    // :state,limit
    public bool IsWeaponRackFull()
    {
        // The limit comes from the rack template for the player's current weapon rank and is
        // compared with the number of entries in the list, including entries with zero stock.
        EntityLibrary.WeaponRackTemplate _Table = EntityLibrary.TableManager.GetWeaponRackTemplate((uint)(GetGameClient().PlayerInfoData.NowWeaponRank));

        return HangSellArmList.Count >= _Table.HangSellLimit;
    }
    // :state,limit

    // :e,hp
    public void AddHp(int Value)
    {
        // If HP was full before this change, regeneration starts counting from now; otherwise the
        // running timer is left alone. HP is not capped here.
        if (IsFullHp())
        {
            HpUpdateTime = GetServerNow();
        }

        PlayerInfoData.Hp += Value;
    }

    public void ReduceHp(int Value)
    {
        // Spending from full HP starts the regeneration countdown now; spending when already below
        // full keeps the existing countdown.
        if (IsFullHp())
        {
            HpUpdateTime = GetServerNow();
        }

        PlayerInfoData.Hp -= Value;
    }

    public int GetMaxHp()
    {
        EntityLibrary.Parameter _Parameter = EntityLibrary.TableManager.GetParameterData();
        // Maximum HP is the base plus a per-level amount; for example, base 20, 2 per level and
        // level 10 give 40.
        return (_Parameter.BaseHP + (_Parameter.BaseLvToHP * PlayerInfoData.Lv));
    }

    public bool IsFullHp()
    {
        if (PlayerInfoData.Hp >= GetMaxHp())
        {
            return true;
        }

        return false;
    }

    public void SetFullHp()
    {
        // Only raises HP; a value already above the maximum is left unchanged.
        if (PlayerInfoData.Hp < GetMaxHp())
        {
            PlayerInfoData.Hp = GetMaxHp();
        }
    }

    /// <summary>
    /// Sentinel returned when server time is earlier than `HpUpdateTime`, so callers see a long
    /// wait instead of an immediate point.
    /// </summary>
    private const int INVALID_REGEN_SECOND = 9999;
    public int CalcHpRegenRemainSec()
    {
        string LOG_FUNCTION_SCOPE = LOG_SCOPE + "CalcHpRegenRemainSec:";

        DateTime _NowServerTime = GetServerNow();
        DateTime _UpdateServerTime = HpUpdateTime;
        // Seconds since the last regeneration moment, measured in server time.
        TimeSpan _DeltaTime = _NowServerTime - _UpdateServerTime;

        int nPassedSecond = (int)_DeltaTime.TotalSeconds;
        if (nPassedSecond < (int)ConstAmount.ConstZero)
        {
            UnityEngine.Debug.LogError(LOG_FUNCTION_SCOPE + "server update time error, PassedSecond < 0, PassedSecond=" + nPassedSecond);
            return INVALID_REGEN_SECOND;
        }

        int nMaxRegenTime = EntityLibrary.TableManager.GetParameterData().HpRecover;
        int nMinusRegenSecond = WeaponSystem.GetInstance().GetMinusHPRegenerateSecond();
        // The period is `HpRecover` minus the weapon bonus, kept from going below the floor
        // constant. With 300 and a bonus of 60 the period is 240; after 100 seconds, 140 remain.
        int nFinalRegenTime = System.Math.Max((int)ConstAmount.ConstZero, nMaxRegenTime - nMinusRegenSecond);
        int nNeedWaitSecond = nFinalRegenTime - nPassedSecond;
        if (nNeedWaitSecond < 0)
        {
            return (int)ConstAmount.ConstZero;
        }

        return nNeedWaitSecond;
    }

    public bool HandleHpRegenerate()
    {
        int nNewHp = PlayerInfoData.Hp;
        DateTime _UpdateTime = HpUpdateTime;

        int nMaxRegenTime = EntityLibrary.TableManager.GetParameterData().HpRecover;

        // Nothing regenerates at full HP or while the countdown still has seconds left.
        if (IsFullHp())
        {
            return false;
        }

        if (CalcHpRegenRemainSec() > 0)
        {
            return false;
        }

        int nMinusRegenSecond = WeaponSystem.GetInstance().GetMinusHPRegenerateSecond();
        int nFinalRegenTime = System.Math.Max((int)ConstAmount.ConstZero, nMaxRegenTime - nMinusRegenSecond);
        // Moves the reference time forward by exactly one period rather than to now, so extra
        // elapsed time carries over. With a period of 240 and 600 seconds elapsed, two calls each
        // add a point and a third returns false.
        _UpdateTime = _UpdateTime.AddSeconds(nFinalRegenTime);
        HpUpdateTime = _UpdateTime;

        // Adds a single point per call; callers repeat the call to catch up after a long absence.
        nNewHp++;
        PlayerInfoData.Hp = nNewHp;
        return true;
    }
    // :e,hp

    // :state,materail
    public int GetMaterialCount(int MaterialID)
    {
        // Returns the `Num` of the first matching entry, or `ConstAmount.ConstNegativeTwo` when
        // the material has no entry, which differs from the 0 that `FindItemCountByItemID`
        // returns.
        for (int i = 0; i < MaterialStrList.Count; i++)
        {
            if (MaterialStrList[i].Id == MaterialID)
            {
                return MaterialStrList[i].Num;
            }
        }

        return (int)ConstAmount.ConstNegativeTwo;
    }

    public void AddMaterialCount(int MaterialID, int Count)
    {
        for (int i = 0; i < MaterialStrList.Count; i++)
        {
            if (MaterialStrList[i].Id == MaterialID)
            {
                // An existing entry whose `Num` is below `ConstAmount.ConstZero` is left
                // unchanged; the list is checked for problems after the change.
                if (MaterialStrList[i].Num >= (int)ConstAmount.ConstZero)
                {
                    MaterialStrList[i].Num += Count;
                }
                DebugCheckMaterialList();
                return;
            }
        }

        // An unknown material is added with `Count` as its starting value, without clamping, so
        // reducing one by 1 creates an entry holding -1.
        APIResult.MaterialStr Temp = new APIResult.MaterialStr();
        Temp.Id = MaterialID;
        Temp.Num = Count;
        MaterialStrList.Add(Temp);
        DebugCheckMaterialList();
    }

    public void ReduceMaterialCount(int MaterialID, int Count)
    {
        AddMaterialCount(MaterialID, Count * -1);
    }
    // :state,materail

    public bool CanGetLoginReward()
    {
        // A `LoginReward` of 0 means today's reward is still unclaimed; `SetLoginRewardFlag` marks
        // it claimed by setting it to 1.
        if (PlayerInfoData.LoginReward == 0)
        {
            return true;
        }

        return false;
    }

    public void SetLoginRewardFlag()
    {
        PlayerInfoData.LoginReward = 1;
    }

    public void PlusCardRaceCount()
    {
        // Both counters are raised together and then compared; a mismatch is only logged.
        PlusCardRaceCountByPlayer();
        PlusCardRaceCountByArena();
        DebugCheckCardRaceCount();
    }

    private void PlusCardRaceCountByPlayer()
    {
        PlayerInfoData.CardRaceCount++;
    }

    public void SetCardRaceCountByPlayer(int nValue)
    {
        PlayerInfoData.CardRaceCount = nValue;
    }

    public int GetCardRaceCountByPlayer()
    {
        return PlayerInfoData.CardRaceCount;
    }

    public bool DebugCheckCardRaceCount()
    {
        // With no card race loaded there is no arena counter to compare, so the check passes.
        if (CardRace == null)
        {
            return true;
        }

        if (GetCardRaceCountByPlayer() != GetCardRaceCountByArena())
        {
            UnityEngine.Debug.LogError("PlusCardRaceCount: count not match, player=" + GetCardRaceCountByPlayer() +
                ", arena=" + GetCardRaceCountByArena());
            return false;
        }

        return true;
    }

    public void SimBuyShopResult(uint unID)
    {
        // Applies a shop purchase to local state: it pays the cost, grants the main item and
        // grants the extra item when one is set.
        ShopTemplate _TempTable = EntityLibrary.TableManager.GetShopTemplate(unID);
        if (_TempTable == null)
        {
            UnityEngine.Debug.LogError("_Table == null, m_ShopTemplateID:" + unID);
            return;
        }

        if (WebGameClient.m_IsShowLog)
        {
            UnityEngine.Debug.Log("扣道具 ID:" + (EItemID)_TempTable.PayID);
        }

        //付款道具
        if (_TempTable.PayID != 16u)
        {
            ReduceItemByItemID(_TempTable.PayID, (int)_TempTable.PayNum);
        }

        if (WebGameClient.m_IsShowLog)
        {
            UnityEngine.Debug.Log("增加道具 ID:" + (EItemID)_TempTable.GetItem1);
        }

        //付款後增加道具
        AddItemByItemID(_TempTable.GetItem1, (int)_TempTable.GetNum1);

        //有額外收益
        if (_TempTable.ExtraGetItem1 != 0)
        {
            if (WebGameClient.m_IsShowLog)
            {
                UnityEngine.Debug.Log("增加額外道具 ID:" + (EItemID)_TempTable.ExtraGetItem1);
            }

            //付款後增加道具
            AddItemByItemID(_TempTable.ExtraGetItem1, (int)_TempTable.ExtraGetNum1);
        }
    }

    public void SimBuyPacketShopResult(uint unID)
    {
        // The template is used without a null check, so the id must exist in the packet shop
        // table.
        PacketShopTemplate _TempTable = EntityLibrary.TableManager.GetPacketShopTemplate(unID);

        //付款道具
        if (_TempTable.PayID != 16u)
        {
            ReduceItemByItemID(_TempTable.PayID, (int)_TempTable.PayNum);
        }

        // Up to six reward slots are granted in order, and slots with item id 0 are skipped.
        if (_TempTable.GetItem1 != 0)
        {
            AddItemByItemID(_TempTable.GetItem1, (int)_TempTable.GetNum1);
        }

        if (_TempTable.GetItem2 != 0)
        {
            AddItemByItemID(_TempTable.GetItem2, (int)_TempTable.GetNum2);
        }

        if (_TempTable.GetItem3 != 0)
        {
            AddItemByItemID(_TempTable.GetItem3, (int)_TempTable.GetNum3);
        }

        if (_TempTable.GetItem4 != 0)
        {
            AddItemByItemID(_TempTable.GetItem4, (int)_TempTable.GetNum4);
        }

        if (_TempTable.GetItem5 != 0)
        {
            AddItemByItemID(_TempTable.GetItem5, (int)_TempTable.GetNum5);
        }

        if (_TempTable.GetItem6 != 0)
        {
            AddItemByItemID(_TempTable.GetItem6, (int)_TempTable.GetNum6);
        }
    }


    /// <summary>
    /// Holds the latest broadcast from the server: whether one exists, its key and its first
    /// argument.
    /// </summary>
    public class BroadcastData
    {
        public bool m_bIsExistBroadcast = false;
        public string m_sBroadcastKey = string.Empty;
        public string m_sBroadcastArgu1 = string.Empty;

        public BroadcastData()
        {
        }

        public void SetData(APIResult.GetBroadcast SourceData)
        {
            // `SendBroadcast` is turned into a bool by `NumberFunction.ToBool`; the key and
            // argument are copied as given.
            m_bIsExistBroadcast = NumberFunction.ToBool(SourceData.SendBroadcast);
            m_sBroadcastKey = SourceData.BroadcastKey;
            m_sBroadcastArgu1 = SourceData.BroadcastArgu1;
        }
    }

    /// <summary>
    /// Slot values are separate bits, 1, 2, 4 and 8, so `GetMissionPayType` can combine them into a
    /// mask. `ESMPT_ALL` is a separate selector meaning every used slot.
    /// </summary>
    public enum ESubMissionPayType : uint
    {
        ESMPT_1 = 1u,
        ESMPT_2 = 2u,
        ESMPT_3 = 4u,
        ESMPT_4 = 8u,
        ESMPT_ALL = 16u,
    }
}
