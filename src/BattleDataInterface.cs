/*
 * Supplies battle playback data through IBattleDataInterface, either as random values or read from
 * the shared BattleEnvironment. BattleDataBridge holds that static Environment and chooses an
 * implementation on every call: the random one when BattleStage's DebugBattle flag is set, the
 * environment-backed one otherwise. Callers therefore use only the static bridge methods. The
 * environment-backed getters index the round, launch, team and reward arrays directly and treat
 * the "atk" side as the player. Only GetBattleReward checks its range, returning null outside it.
 */
using EntityLibrary;
using UI;
using APIResult;

/// <summary>
/// Answers each query with random values and ignores most arguments; Unity's integer Random.Range
/// excludes its upper bound, so Range(0, 2) yields 0 or 1.
/// </summary>
class CBattleDataInterfaceDebugMode : IBattleDataInterface

{
    public uint GetSingleSkillCount(int Index)
    {
        return (uint)UnityEngine.Random.Range(0, 2);
    }

    /// <summary>
    /// Picks a random skill template and keeps the given row as the launcher row, on a random side.
    /// </summary>
    public SkillEffect GetSingleSkillEffect(int BattleIndex, int LunchIndex)
    {
        return new SkillEffect()
        {
            SkillTemp = TableManager.GetCardSkillTemplateTable().RandomValues(),
            Index = BattleIndex,
            MyBrave = UnityEngine.Random.Range(0, 2) == 0
        };
    }

    public uint GetMultiSkillCount()
    {
        return (uint)UnityEngine.Random.Range(0, 2);
    }

    public SkillEffect GetMultiSkillEffect(int Index)
    {
        // Unlike the single version, the row is a random value from 0 to 4 instead of the
        // argument.
        return new SkillEffect()
        {
            SkillTemp = TableManager.GetCardSkillTemplateTable().RandomValues(),
            Index = UnityEngine.Random.Range(0, 5),
            MyBrave = UnityEngine.Random.Range(0, 2) == 0
        };
    }

    public uint GetWeaponID(bool IsMyBrave, int Index)
    {
        return TableManager.GetWeaponTemplateTable().RandomValues().ID;
    }

    public ECardGrade GetCardGrade(bool IsMyCard, int Index)
    {
        // Yields a grade from 1 to 7 cast to ECardGrade.
        return (ECardGrade)UnityEngine.Random.Range(1, 8);
    }

    public uint GetCardNpcID(bool IsMyCard, int Index)
    {
        return (uint)UnityEngine.Random.Range(1, 50);
    }

    public uint GetCardLv(bool IsMyCard, int Index)
    {
        return (uint)UnityEngine.Random.Range(1, 30);
    }

    public bool IsWinBattle(int Index)
    {
        return UnityEngine.Random.Range(0, 2) == 0;
    }

    public BattleBase GetWeaponBattleEffect(bool MyCard, int Index)
    {
        return new BattleBase()
        {
            Att = UnityEngine.Random.Range(30, 100),
            Def = UnityEngine.Random.Range(30, 100),
            Mag = UnityEngine.Random.Range(30, 100)
        };
    }

    public BattleReward GetBattleReward(int Index)
    {
        // Only index 0 has a reward, a fixed sprite with count 100; every other index returns
        // null, which BattleFinishReward treats as an empty slot.
        BattleReward _Reward = null;
        if (Index == 0)
        {
            _Reward = new BattleReward();
            _Reward.SpriteName = "IconMaterial_515";
            _Reward.Count = 100;
        }

        return _Reward;
    }

    public int GetSkillState(int Index)
    {
        return UnityEngine.Random.Range(0, 4);
    }

    /// <summary>
    /// Adds 30 to the random state and pads it to three digits, so state 2 gives "AthleticsTxt032".
    /// </summary>
    public string GetSkillStateSpriteName(int Index)
    {
        // 0 "勝利"
        // 1 "累積"
        // 2 "敗北"
        // 3 "危"
        return string.Format("AthleticsTxt{0:000}", GetSkillState(Index) + 30);
    }
}

/// <summary>
/// Reads every answer from BattleDataBridge.Environment, where AtkRaceTeam is the player's team and
/// DefRaceTeam the opponent's.
/// </summary>
class CBattleDataInterface : IBattleDataInterface
{
    public uint GetSingleSkillCount(int Index)
    {
        // Number of individual skill launches recorded for round Index.
        return (uint)BattleDataBridge.Environment.Round[Index].SkillLunch.Length;
    }

    public SkillEffect GetSingleSkillEffect(int BattleIndex, int LunchIndex)
    {
        SkillEffect _EffectData = new SkillEffect();
        SkillLunch _LunchSkill = BattleDataBridge.Environment.Round[BattleIndex].SkillLunch[LunchIndex];
        // The launch entry is indexed before this check, so the check only catches a null element,
        // not an out-of-range index; the caller then gets null and an error log.
        if (_LunchSkill == null)
        {
            UnityEngine.Debug.LogError("GetSingleSkillEffect: !_LunchSkill");
            return null;
        }
        _EffectData.SkillTemp = TableManager.GetCardSkillTemplate((uint)_LunchSkill.Skill);
        _EffectData.Index = BattleIndex;
        // MyBrave is true only when the launcher string is exactly "atk".
        _EffectData.MyBrave = BattleDataBridge.IsMyBrive(_LunchSkill.Luncher);
        _EffectData.MemberExtraCond = _LunchSkill.MemberExtraCond;
        _EffectData.EnemyExtraCond = _LunchSkill.EnemyExtraCond;

        return _EffectData;
    }

    public uint GetMultiSkillCount()
    {
        return (uint)BattleDataBridge.Environment.TeamSkillLunch.Length;
    }

    public SkillEffect GetMultiSkillEffect(int Index)
    {
        SkillEffect _EffectData = new SkillEffect();

        TeamSkillLunch _LunchSkill = BattleDataBridge.Environment.TeamSkillLunch[Index];
        _EffectData.SkillTemp = TableManager.GetCardSkillTemplate((uint)_LunchSkill.Skill);
        // The row comes from the launch's Sort field, not from the Index argument, which only
        // selects the array entry.
        _EffectData.Index = _LunchSkill.Sort;
        _EffectData.MyBrave = BattleDataBridge.IsMyBrive(_LunchSkill.Luncher);
        _EffectData.MemberExtraCond = _LunchSkill.MemberExtraCond;
        _EffectData.EnemyExtraCond = _LunchSkill.EnemyExtraCond;
        return _EffectData;
    }

    public uint GetWeaponID(bool IsMyCard, int Index)
    {
        // The weapon string of the chosen team member is parsed into a numeric weapon ID.
        if (IsMyCard)
            return QuamezoHelper.ParseWeaponId(BattleDataBridge.Environment.AtkRaceTeam[Index].Weapon);
        else
            return QuamezoHelper.ParseWeaponId(BattleDataBridge.Environment.DefRaceTeam[Index].Weapon);
    }

    public ECardGrade GetCardGrade(bool IsMyCard, int Index)
    {
        if (IsMyCard)
            return (ECardGrade)BattleDataBridge.Environment.AtkRaceTeam[Index].LvType;
        else
            return (ECardGrade)BattleDataBridge.Environment.DefRaceTeam[Index].LvType;
    }

    public uint GetCardNpcID(bool IsMyCard, int Index)
    {
        if (IsMyCard)
            return (uint)BattleDataBridge.Environment.AtkRaceTeam[Index].CardId;
        else
            return (uint)BattleDataBridge.Environment.DefRaceTeam[Index].CardId;
    }

    public uint GetCardLv(bool IsMyCard, int Index)
    {
        if (IsMyCard)
            return (uint)BattleDataBridge.Environment.AtkRaceTeam[Index].CardLv;
        else
            return (uint)BattleDataBridge.Environment.DefRaceTeam[Index].CardLv;
    }

    public bool IsWinBattle(int Index)
    {
        // The winner is compared with "atk", so any other string, null included, counts as a loss
        // for the player.
        return (BattleDataBridge.Environment.Round[Index].Winner == "atk") ? true : false;
    }

    public BattleBase GetWeaponBattleEffect(bool MyCard, int Index)
    {
        uint _WeaponID = 0;
        if (MyCard)
        {
            _WeaponID = QuamezoHelper.ParseWeaponId(BattleDataBridge.Environment.AtkRaceTeam[Index].Weapon);
        }
        else
        {
            _WeaponID = QuamezoHelper.ParseWeaponId(BattleDataBridge.Environment.DefRaceTeam[Index].Weapon);
        }

        BattleBase _Value = new BattleBase();
        // A weapon ID with no template leaves Att and Def unset on the new BattleBase; Mag is set
        // to zero in both cases.
        WeaponTemplate _Weapon = TableManager.GetWeaponTemplate(_WeaponID);
        if (_Weapon != null)
        {
            _Value.Att = (int)_Weapon.WeaponAtk;
            _Value.Def = (int)_Weapon.WeaponAtk;
        }
        _Value.Mag = 0.0f;
        return _Value;
    }

    public BattleReward GetBattleReward(int Index)
    {
        BattleReward _Reward = null;

        // The range check returns null for out-of-range indices instead of throwing; the item ID
        // becomes a sprite name and the item count is cast to int.
        if (Index >= 0 && Index < BattleDataBridge.Environment.BattleGet.Length)
        {
            _Reward = new BattleReward();
            _Reward.SpriteName = QuamezoHelper.GetItemSpriteName(BattleDataBridge.Environment.BattleGet[Index].ItemID);
            _Reward.Count = (int)BattleDataBridge.Environment.BattleGet[Index].ItemNum;
        }

        return _Reward;
    }

    public int GetSkillState(int Index)
    {
        // atk、def為player自己，atk1、def1為對面的
        // 我方累積優勢 atk
        // 對方累積優勢 def
        // 我方逆境 atk1
        // 對方逆境 def1

        switch (BattleDataBridge.Environment.SkillState[Index])
        {
            // Maps state codes to the sprite order used by GetSkillStateSpriteName: 1 to 1, 2 to
            // 0, 3 to 2, and 4 or any unknown code to 3.
            case 1:            
                return 1;
            case 2:            
                return 0;
            case 3:                
                return 2;
            case 4:                
                return 3;
            default:
                return 3;
        }
    }

    public string GetSkillStateSpriteName(int Index)
    {
        // Same format as the random version, so state 0 becomes "AthleticsTxt030".
        return string.Format("AthleticsTxt{0:000}", this.GetSkillState(Index) + 30);
    }
}

/// <summary>
/// Static entry point; because the mode is read on every call, changing DebugBattle mid-battle
/// switches the data source on the next query.
/// </summary>
public class BattleDataBridge
{
    /// <summary>
    /// Shared environment read by CBattleDataInterface and GetShopName; it starts as a new default
    /// instance.
    /// </summary>
    public static BattleEnvironment Environment = new BattleEnvironment();

    private static CBattleDataInterfaceDebugMode OfflineInterface = new CBattleDataInterfaceDebugMode();

    private static CBattleDataInterface Interface = new CBattleDataInterface();

    private static IBattleDataInterface GetInterface()
    {
        if (BattleStage.GetInstance().DebugBattle)
            return OfflineInterface;
        return Interface;
    }

    public static bool IsMyBrive(string LuncherString)
    {
        // Exact, case-sensitive match, so "Atk" or "atk1" count as the opponent.
        return ("atk" == LuncherString);
    }

    public static uint GetSingleSkillCount(int BattleIndex)
    {
        return GetInterface().GetSingleSkillCount(BattleIndex);
    }

    public static SkillEffect GetSingleSkillEffect(int BattleIndex, int LunchIndex)
    {
        return GetInterface().GetSingleSkillEffect(BattleIndex, LunchIndex);
    }

    public static uint GetMultiSkillCount()
    {
        return GetInterface().GetMultiSkillCount();
    }

    public static SkillEffect GetMultiSkillEffect(int Index)
    {
        return GetInterface().GetMultiSkillEffect(Index);
    }

    public static uint GetWeaponID(bool IsMyBrave, int Index)
    {
        return GetInterface().GetWeaponID(IsMyBrave, Index);
    }

    public static ECardGrade GetCardGrade(bool IsMyCard, int Index)
    {
        return GetInterface().GetCardGrade(IsMyCard, Index);
    }

    public static uint GetCardNpcID(bool IsMyCard, int Index)
    {
        return GetInterface().GetCardNpcID(IsMyCard, Index);
    }

    public static uint GetCardLv(bool IsMyCard, int Index)
    {
        return GetInterface().GetCardLv(IsMyCard, Index);
    }

    public static bool IsWinBattle(int Index)
    {
        return GetInterface().IsWinBattle(Index);
    }

    public static BattleBase GetWeaponBattleEffect(bool MyCard, int Index)
    {
        return GetInterface().GetWeaponBattleEffect(MyCard, Index);
    }

    public static BattleReward GetBattleReward(int Index)
    {
        return GetInterface().GetBattleReward(Index);
    }

    public static int GetSkillState(int Index)
    {
        return GetInterface().GetSkillState(Index);
    }

    public static string GetSkillStateSpriteName(int Index)
    {
        // Formats here instead of delegating, which gives the same name both implementations would
        // return.
        return string.Format("AthleticsTxt{0:000}", GetSkillState(Index) + 30);
    }

    public static string GetShopName(bool MyShop)
    {
        // Shop names come straight from Environment in both debug and normal modes.
        if (MyShop)
            return Environment.MyShopName;
        return Environment.EnemyShopName;
    }
}
