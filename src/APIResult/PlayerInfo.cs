using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/**<name>PlayerInfo</name>      *  <returns>PlayerInfo</returns>      *  <description>玩家状态数据</description>      *  <param>以下数据不支持。</param>      *  <createparam> </createparam>      *  <modifyparam>      *  uid:name, connect_id:name, shop_name:name, lv:name, exp:name, hp:name, hp_update:name, coin:name, gold:name,      *  mycard:name, general_item_str:name, now_buliding:name, building_str:name, now_iron:name, iron_str:name, now_hammer:name,      *  hammer_str:name, now_weapon_rank:name, weapon_rank_str:name, material_str:name, material_upgrade:name, search_npc:name,      *  hang_sell_arm:name, hang_sell_time:name, hang_sell_coin:name, arms_buff:name, arm_collect:name, npc_morale:name,      *  my_brave:name, fri_brave:name, now_myBrave:name, now_friBrave:name, friend_num:name, card_num:name, card_race_count:name,      *  buy_card_race:name, pk_count_refresh:name, atk_team:name, def_team:name, adv_team:name, card_cost_extra_buy:name,      *  teach_flag:name, now_cards:name, login_reward:name, login_reward_count:name,       *  </modifyparam>      *  <sample>       *      *  </sample>      *  <pvpversion></pvpversion>       *  <security>Client</security>       *  <status>2016-11-26</status > */
namespace APIResult
{
    /// <summary>
    /// Full player state. Several fields pack lists into strings, such as unlock states, levels and
    /// teams. Their separators are set by the server, so whoever parses them must follow the server
    /// format. Integer fields that the JSON leaves out stay at 0, and string fields stay null, so
    /// check strings before you split them.
    /// </summary>
    public class PlayerInfo
    {
            /*玩家UID*/
        [JsonProperty("uid")] public string Uid {get;set;}
    
            /*通行证ID*/
        [JsonProperty("connect_id")] public string ConnectId {get;set;}

            /*店铺名称*/
        [JsonProperty("shop_name")] public string ShopName {get;set;}
    
            /*店铺等级*/
        [JsonProperty("lv")] public int Lv {get;set;}
    
            /*经验值*/
        [JsonProperty("exp")] public int Exp {get;set;}
    
            /*体力值*/
        [JsonProperty("hp")] public int Hp {get;set;}
    
            /*下次更新体力时间*/
        [JsonProperty("hp_update")] public int HpUpdate {get;set;}
    
            /*银币*/
        [JsonProperty("coin")] public int Coin {get;set;}
    
            /*金币*/
        [JsonProperty("gold")] public int Gold {get;set;}
    
            /*抽卡的M币*/
        [JsonProperty("mycard")] public int Mycard {get;set;}
    
            /*道具*/
        [JsonProperty("general_item_str")] public string GeneralItemStr {get;set;}
    
            /*当前作图物id*/
        [JsonProperty("now_buliding")] public int NowBuliding {get;set;}
    
            /*作图物解锁情况str，满足1：满  不满足2：未解锁*/
        [JsonProperty("building_str")] public string BuildingStr {get;set;}
    
            /*当前矿石id*/
        [JsonProperty("now_iron")] public int NowIron {get;set;}
    
            /*所有矿石解锁情况str，满足1：满  不满足2：未解锁*/
        [JsonProperty("iron_str")] public string IronStr {get;set;}
    
            /*当前锻造器id*/
        [JsonProperty("now_hammer")] public int NowHammer {get;set;}
    
            /*所有锻造器解锁情况str，满足1：满  不满足2：未解锁*/
        [JsonProperty("hammer_str")] public string HammerStr {get;set;}
    
            /*当前幸运率id*/
        [JsonProperty("now_weapon_rank")] public int NowWeaponRank {get;set;}
    
            /*所有幸运率解锁情况str，满足1：满  不满足2：未解锁*/
        [JsonProperty("weapon_rank_str")] public string WeaponRankStr {get;set;}
    
            /*作图物 矿石 锻造器的当前等级*/
        [JsonProperty("material_str")] public string MaterialStr {get;set;}

            /*作图物 矿石 锻造器的升级情况，进行一次一级的升级*/
        [JsonProperty("material_upgrade")] public MaterialUpgrade[] MaterialUpgrade {get;set;}

            /*npc 称号/去过玩家为介绍处为N03001称号*/
        [JsonProperty("search_npc")] public int SearchNpc {get;set;}
    
            /*挂售物品拼接的字符串*/
        [JsonProperty("hang_sell_arm")] public string HangSellArm {get;set;}
    
            /*挂售物品结束时间*/
        [JsonProperty("hang_sell_time")] public int HangSellTime {get;set;}
    
            /*挂售物品收获银币*/
        [JsonProperty("hang_sell_coin")] public int HangSellCoin {get;set;}

            /*每日武器buff*/
        [JsonProperty("arms_buff")] public string ArmsBuff {get;set;}
    
            /*拥有过武器计算図鉴*/
        [JsonProperty("arm_collect")] public string ArmCollect {get;set;}
    
            /*ＮＰＣの士気*/
        [JsonProperty("npc_morale")] public string NpcMorale {get;set;}
    
            /*玩家体力*/
        [JsonProperty("my_brave")] public int MyBrave {get;set;}
    
            /*好友体力*/
        [JsonProperty("fri_brave")] public int FriBrave {get;set;}
    
            /*玩家体力上限*/
        [JsonProperty("now_myBrave")] public int NowMyBrave {get;set;}
    
            /*好友体力上限*/
        [JsonProperty("now_friBrave")] public int NowFriBrave {get;set;}
    
            /*好友人数*/
        [JsonProperty("friend_num")] public int FriendNum {get;set;}
    
            /*卡牌数量*/
        [JsonProperty("card_num")] public int CardNum {get;set;}
    
            /*可用次数*/
        [JsonProperty("card_race_count")] public int CardRaceCount {get;set;}
    
            /*今日卡牌竞赛场次购买次数*/
        [JsonProperty("buy_card_race")] public int BuyCardRace {get;set;}
    
            /*对战池更新次数*/
        [JsonProperty("pk_count_refresh")] public int PkCountRefresh {get;set;}
    
            /*攻城*/
        [JsonProperty("atk_team")] public string AtkTeam {get;set;}
    
            /*守城*/
        [JsonProperty("def_team")] public string DefTeam {get;set;}
    
            /*磨砺卡组*/
        [JsonProperty("adv_team")] public string AdvTeam {get;set;}

            /*卡牌ゴールド購入回数*/
        [JsonProperty("card_cost_extra_buy")] public int CardCostExtraBuy {get;set;}
    
            /*教学必要*/
        [JsonProperty("teach_flag")] public int TeachFlag {get;set;}

            /*卡牌种类*/
        [JsonProperty("now_cards")] public int NowCards {get;set;}
    
            /*签到礼*/
        [JsonProperty("login_reward")] public int LoginReward {get;set;}
    
            /*签到礼次数*/
        [JsonProperty("login_reward_count")] public int LoginRewardCount {get;set;}

    }
}
