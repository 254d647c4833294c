/*
 * Holds plain data classes that a Newtonsoft.Json deserializer fills from server JSON responses.
 * Each JsonProperty attribute binds a JSON key to a C# property, so the attribute string, not the
 * property name, has to match the key in the payload. The classes carry no logic and do not call
 * each other. Larger responses nest smaller ones: CardRaceRecord, CardRaceRevenge and FightRecord
 * hold arrays of DefRaceTeam plus a DefPlayerInfo, and MissionData holds SubMission entries. Keys
 * absent from the JSON leave ints at 0 and strings, arrays and nested objects at null, so readers
 * must check before use.
 */
using System;
using LitJson;


namespace APIResult
{
    /// <summary>
    /// Battle log for a card race. It has the same nine keys as CardRaceRevenge, and FightRecord
    /// has the same keys except result, so a change to the battle shape has to be made in all three
    /// to keep them alike.
    /// </summary>
    public class CardRaceRecord
    {
        /// <summary>
        /// The public parameterless constructor lets Newtonsoft.Json create the instance before it
        /// sets properties from the JSON keys.
        /// </summary>
        public CardRaceRecord()
        { }

        /// <summary>
        /// Result code sent by the server; nothing in this file interprets its values. A missing
        /// key also leaves it at 0, so 0 cannot tell an absent key from an explicit zero.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }

        /// <summary>
        /// The key TeamSkillLunch is matched as written; the property can be renamed, but the
        /// attribute string has to stay equal to the server's key.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("TeamSkillLunch")]
        public TeamSkillLunch[] TeamSkillLunch { get; set; }

        [Newtonsoft.Json.JsonProperty("Round")]
        public Round[] Round { get; set; }

        [Newtonsoft.Json.JsonProperty("BattleGet")]
        public BattleGet[] BattleGet { get; set; }

        /// <summary>
        /// SkillState is a flat int array kept in the order the server sends; nothing here ties its
        /// positions to teams or rounds.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("SkillState")]
        public int[] SkillState { get; set; }

        /// <summary>
        /// Attacking and defending teams are separate arrays of different element types,
        /// AtkRaceTeam and DefRaceTeam, so code cannot treat them as one list without mapping one
        /// type to the other.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("AtkRaceTeam")]
        public AtkRaceTeam[] AtkRaceTeam { get; set; }

        [Newtonsoft.Json.JsonProperty("DefRaceTeam")]
        public DefRaceTeam[] DefRaceTeam { get; set; }

        [Newtonsoft.Json.JsonProperty("AtkPlayerInfo")]
        public AtkPlayerInfo AtkPlayerInfo { get; set; }

        [Newtonsoft.Json.JsonProperty("DefPlayerInfo")]
        public DefPlayerInfo DefPlayerInfo { get; set; }
    }

    /// <summary>
    /// Revenge battle response, field for field the same as CardRaceRecord but a distinct type, so
    /// an instance of one cannot be assigned to the other.
    /// </summary>
    public class CardRaceRevenge
    {
        public CardRaceRevenge()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }

        [Newtonsoft.Json.JsonProperty("TeamSkillLunch")]
        public TeamSkillLunch[] TeamSkillLunch { get; set; }

        [Newtonsoft.Json.JsonProperty("Round")]
        public Round[] Round { get; set; }

        [Newtonsoft.Json.JsonProperty("BattleGet")]
        public BattleGet[] BattleGet { get; set; }

        [Newtonsoft.Json.JsonProperty("SkillState")]
        public int[] SkillState { get; set; }

        [Newtonsoft.Json.JsonProperty("AtkRaceTeam")]
        public AtkRaceTeam[] AtkRaceTeam { get; set; }

        [Newtonsoft.Json.JsonProperty("DefRaceTeam")]
        public DefRaceTeam[] DefRaceTeam { get; set; }

        [Newtonsoft.Json.JsonProperty("AtkPlayerInfo")]
        public AtkPlayerInfo AtkPlayerInfo { get; set; }

        [Newtonsoft.Json.JsonProperty("DefPlayerInfo")]
        public DefPlayerInfo DefPlayerInfo { get; set; }
    }

    /// <summary>
    /// Like the other result-only responses below, only the result key is mapped; with default
    /// serializer settings any other keys in the JSON are ignored.
    /// </summary>
    public class CardRaceReward
    {
        public CardRaceReward()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }

    public class CardSell
    {
        public CardSell()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }

    public class CardTeamChange
    {
        public CardTeamChange()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }

    /// <summary>
    /// One owned card, holding id and card_id as separate int keys. GetCard and DefRaceTeam reuse
    /// most of these key names but carry fewer of them.
    /// </summary>
    public class CardsData
    {
        public CardsData()
        { }

        [Newtonsoft.Json.JsonProperty("id")]
        public int Id { get; set; }

        [Newtonsoft.Json.JsonProperty("card_id")]
        public int CardId { get; set; }

        [Newtonsoft.Json.JsonProperty("lv_type")]
        public int LvType { get; set; }

        [Newtonsoft.Json.JsonProperty("card_lv")]
        public int CardLv { get; set; }

        [Newtonsoft.Json.JsonProperty("card_exp")]
        public int CardExp { get; set; }

        /// <summary>
        /// Skills and the weapon stay as unparsed strings; a slot whose key is absent reads as
        /// null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("skill1")]
        public string Skill1 { get; set; }

        [Newtonsoft.Json.JsonProperty("skill2")]
        public string Skill2 { get; set; }

        [Newtonsoft.Json.JsonProperty("skill3")]
        public string Skill3 { get; set; }

        [Newtonsoft.Json.JsonProperty("weapon")]
        public string Weapon { get; set; }

        [Newtonsoft.Json.JsonProperty("skill_give_count")]
        public int SkillGiveCount { get; set; }

        /// <summary>
        /// ProtectFlag is typed int, not EProtectFlag, so a check against the enum needs a cast, as
        /// in ProtectFlag == (int)EProtectFlag.EPF_YES.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("protect_flag")]
        public int ProtectFlag { get; set; }

        /// <summary>
        /// Value of ProtectFlag for a protected card; the requests send protectFlag 1 for it.
        /// </summary>
        public enum EProtectFlag
        {
            /// <summary>
            /// No member is declared for any other value, so only 1 has a name here.
            /// </summary>
            EPF_YES = 1,
        }

        /// <summary>
        /// Number of skill slots, Skill1 to Skill3.
        /// </summary>
        public enum ESkillOrderSlot
        {
            /// <summary>
            /// As a count it is 3, one more than the highest zero-based slot index, 2.
            /// </summary>
            ESOS_COUNT = 3,
        }
    }

    public class ClearSearch
    {
        public ClearSearch()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }

    public class CollectBuff
    {
        public CollectBuff()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }

    public class CollectReward
    {
        public CollectReward()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }

    /// <summary>
    /// Only the defending player's shop_name key is mapped.
    /// </summary>
    public class DefPlayerInfo
    {
        public DefPlayerInfo()
        { }

        [Newtonsoft.Json.JsonProperty("shop_name")]
        public string ShopName { get; set; }
    }

    /// <summary>
    /// Defender card entry with the same key names as CardsData, minus id, card_exp,
    /// skill_give_count and protect_flag.
    /// </summary>
    public class DefRaceTeam
    {
        public DefRaceTeam()
        { }

        [Newtonsoft.Json.JsonProperty("card_id")]
        public int CardId { get; set; }

        [Newtonsoft.Json.JsonProperty("lv_type")]
        public int LvType { get; set; }

        [Newtonsoft.Json.JsonProperty("card_lv")]
        public int CardLv { get; set; }

        [Newtonsoft.Json.JsonProperty("skill1")]
        public string Skill1 { get; set; }

        [Newtonsoft.Json.JsonProperty("skill2")]
        public string Skill2 { get; set; }

        [Newtonsoft.Json.JsonProperty("skill3")]
        public string Skill3 { get; set; }

        [Newtonsoft.Json.JsonProperty("weapon")]
        public string Weapon { get; set; }
    }

    /// <summary>
    /// Two int counters for a post; each reads 0 when its key is missing.
    /// </summary>
    public class FBPostInfo
    {
        public FBPostInfo()
        { }

        [Newtonsoft.Json.JsonProperty("post_id")]
        public int PostId { get; set; }

        [Newtonsoft.Json.JsonProperty("post_count")]
        public int PostCount { get; set; }
    }

    public class FBPostReward
    {
        public FBPostReward()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }

    public class FacilityBuy
    {
        public FacilityBuy()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }

    public class FacilityEquip
    {
        public FacilityEquip()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }

    public class FacilityUnlock
    {
        public FacilityUnlock()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }

    /// <summary>
    /// Battle log without a result key; otherwise identical to CardRaceRecord.
    /// </summary>
    public class FightRecord
    {
        public FightRecord()
        { }

        [Newtonsoft.Json.JsonProperty("TeamSkillLunch")]
        public TeamSkillLunch[] TeamSkillLunch { get; set; }

        [Newtonsoft.Json.JsonProperty("Round")]
        public Round[] Round { get; set; }

        [Newtonsoft.Json.JsonProperty("BattleGet")]
        public BattleGet[] BattleGet { get; set; }

        [Newtonsoft.Json.JsonProperty("SkillState")]
        public int[] SkillState { get; set; }

        [Newtonsoft.Json.JsonProperty("AtkRaceTeam")]
        public AtkRaceTeam[] AtkRaceTeam { get; set; }

        [Newtonsoft.Json.JsonProperty("DefRaceTeam")]
        public DefRaceTeam[] DefRaceTeam { get; set; }

        [Newtonsoft.Json.JsonProperty("AtkPlayerInfo")]
        public AtkPlayerInfo AtkPlayerInfo { get; set; }

        [Newtonsoft.Json.JsonProperty("DefPlayerInfo")]
        public DefPlayerInfo DefPlayerInfo { get; set; }
    }

    /// <summary>
    /// Rank snapshot with the same two keys as IncomeRace; both are stored as ints.
    /// </summary>
    public class ForgeRace
    {
        public ForgeRace()
        { }

        [Newtonsoft.Json.JsonProperty("now_rank")]
        public int NowRank { get; set; }

        [Newtonsoft.Json.JsonProperty("rank_percent")]
        public int RankPercent { get; set; }
    }

    /// <summary>
    /// Forge race login response: the result code, top-ten entries, the player's own rank entries
    /// and a single PlayerForgeRace object.
    /// </summary>
    public class ForgeRaceLogin
    {
        public ForgeRaceLogin()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }

        [Newtonsoft.Json.JsonProperty("forgeRaceTopTen")]
        public ForgeRaceTopTen[] ForgeRaceTopTen { get; set; }

        /// <summary>
        /// Declared as an array, so the key must hold a JSON array; a lone object in its place
        /// makes deserialization fail.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("forgeRaceMyRank")]
        public ForgeRaceMyRank[] ForgeRaceMyRank { get; set; }

        [Newtonsoft.Json.JsonProperty("playerForgeRace")]
        public PlayerForgeRace PlayerForgeRace { get; set; }
    }

    public class ForgeRaceRefresh
    {
        public ForgeRaceRefresh()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }

    public class ForgeRaceReward
    {
        public ForgeRaceReward()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }

    /// <summary>
    /// Friend's adventure entry. It shares idx, npc_id, npc_need, forge_attr, node and start_time
    /// with MyBraveAdv, and has friend_shop_name where MyBraveAdv has morale.
    /// </summary>
    public class FriBraveAdv
    {
        public FriBraveAdv()
        { }

        [Newtonsoft.Json.JsonProperty("idx")]
        public int Idx { get; set; }

        [Newtonsoft.Json.JsonProperty("npc_id")]
        public int NpcId { get; set; }

        [Newtonsoft.Json.JsonProperty("npc_need")]
        public string NpcNeed { get; set; }

        [Newtonsoft.Json.JsonProperty("forge_attr")]
        public string ForgeAttr { get; set; }

        [Newtonsoft.Json.JsonProperty("node")]
        public string Node { get; set; }

        [Newtonsoft.Json.JsonProperty("friend_shop_name")]
        public string FriendShopName { get; set; }

        /// <summary>
        /// start_time is kept as a raw string; no date parsing happens here.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("start_time")]
        public string StartTime { get; set; }
    }

    /// <summary>
    /// Gather response: the result code, coin and exp as ints, and hang_sell_arm as an unparsed
    /// string.
    /// </summary>
    public class GatherArms
    {
        public GatherArms()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }

        [Newtonsoft.Json.JsonProperty("coin")]
        public int Coin { get; set; }

        [Newtonsoft.Json.JsonProperty("exp")]
        public int Exp { get; set; }

        [Newtonsoft.Json.JsonProperty("hang_sell_arm")]
        public string HangSellArm { get; set; }
    }

    /// <summary>
    /// Broadcast data arrives as three strings next to the result code; broadcast_argu1 is the only
    /// argument key mapped.
    /// </summary>
    public class GetBroadcast
    {
        public GetBroadcast()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }

        [Newtonsoft.Json.JsonProperty("send_broadcast")]
        public string SendBroadcast { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcast_key")]
        public string BroadcastKey { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcast_argu1")]
        public string BroadcastArgu1 { get; set; }
    }

    /// <summary>
    /// Card entry without card_exp, weapon, skill_give_count or protect_flag; code that needs those
    /// values has to read a CardsData instead.
    /// </summary>
    public class GetCard
    {
        public GetCard()
        { }

        [Newtonsoft.Json.JsonProperty("id")]
        public int Id { get; set; }

        [Newtonsoft.Json.JsonProperty("card_id")]
        public int CardId { get; set; }

        [Newtonsoft.Json.JsonProperty("lv_type")]
        public int LvType { get; set; }

        [Newtonsoft.Json.JsonProperty("card_lv")]
        public int CardLv { get; set; }

        [Newtonsoft.Json.JsonProperty("skill1")]
        public string Skill1 { get; set; }

        [Newtonsoft.Json.JsonProperty("skill2")]
        public string Skill2 { get; set; }

        [Newtonsoft.Json.JsonProperty("skill3")]
        public string Skill3 { get; set; }
    }

    public class IncomeRace
    {
        public IncomeRace()
        { }

        [Newtonsoft.Json.JsonProperty("now_rank")]
        public int NowRank { get; set; }

        [Newtonsoft.Json.JsonProperty("rank_percent")]
        public int RankPercent { get; set; }
    }

    /// <summary>
    /// The key order differs from ForgeRaceLogin, but property order does not matter when binding a
    /// JSON object; IncomeMyRank is again an array.
    /// </summary>
    public class IncomeRaceLogin
    {
        public IncomeRaceLogin()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }

        [Newtonsoft.Json.JsonProperty("incomeTopTen")]
        public IncomeTopTen[] IncomeTopTen { get; set; }

        [Newtonsoft.Json.JsonProperty("playerIncomeRace")]
        public PlayerIncomeRace PlayerIncomeRace { get; set; }

        [Newtonsoft.Json.JsonProperty("incomeMyRank")]
        public IncomeMyRank[] IncomeMyRank { get; set; }
    }

    public class IncomeRaceReward
    {
        public IncomeRaceReward()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }

    public class InviteCountReward
    {
        public InviteCountReward()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }

    public class LoginReward
    {
        public LoginReward()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }

    public class Lvup
    {
        public Lvup()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }

    public class MaterialBuy
    {
        public MaterialBuy()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }

    public class MaterialInitial
    {
        public MaterialInitial()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }

    public class MaterialReverse
    {
        public MaterialReverse()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }

    public class MaterialSell
    {
        public MaterialSell()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }

    /// <summary>
    /// Mission state: time, pass_mission and type are ints, and sub_mission nests an array of
    /// SubMission that is null when the key is absent.
    /// </summary>
    public class MissionData
    {
        public MissionData()
        { }

        [Newtonsoft.Json.JsonProperty("mission_id")]
        public int MissionId { get; set; }

        [Newtonsoft.Json.JsonProperty("time")]
        public int Time { get; set; }

        [Newtonsoft.Json.JsonProperty("pass_mission")]
        public int PassMission { get; set; }

        [Newtonsoft.Json.JsonProperty("type")]
        public int Type { get; set; }

        [Newtonsoft.Json.JsonProperty("sub_mission")]
        public SubMission[] SubMission { get; set; }
    }

    public class MissionGet
    {
        public MissionGet()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }

    public class MissionPay
    {
        public MissionPay()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }

    public class MissionReward
    {
        public MissionReward()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }

    /// <summary>
    /// Own adventure entry; morale is an int, while npc_need, forge_attr and node stay strings for
    /// the caller to interpret.
    /// </summary>
    public class MyBraveAdv
    {
        public MyBraveAdv()
        { }

        [Newtonsoft.Json.JsonProperty("idx")]
        public int Idx { get; set; }

        [Newtonsoft.Json.JsonProperty("npc_id")]
        public int NpcId { get; set; }

        [Newtonsoft.Json.JsonProperty("npc_need")]
        public string NpcNeed { get; set; }

        [Newtonsoft.Json.JsonProperty("forge_attr")]
        public string ForgeAttr { get; set; }

        [Newtonsoft.Json.JsonProperty("node")]
        public string Node { get; set; }

        [Newtonsoft.Json.JsonProperty("morale")]
        public int Morale { get; set; }

        [Newtonsoft.Json.JsonProperty("start_time")]
        public string StartTime { get; set; }
    }

    /// <summary>
    /// Another result-only response; adding a key means adding a property with its own JsonProperty
    /// name.
    /// </summary>
    public class PacketBuy
    {
        public PacketBuy()
        { }

        [Newtonsoft.Json.JsonProperty("result")]
        public int Result { get; set; }
    }
}
