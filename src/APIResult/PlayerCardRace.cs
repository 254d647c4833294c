using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/**<name>PlayerCardRace</name>      *  <returns>PlayerCardRace</returns>      *  <description>卡牌竞赛数据</description>      *  <param>以下数据不支持。</param>      *  <createparam> </createparam>      *  <modifyparam>      *  start_time:begin, group_id:begin, total:begin, win_count:begin, lose_count:begin, keep_win:begin,      *  now_rank:begin, rank_percent:begin, card_race_count:begin, buy_card_race:begin, pk_count_refresh:begin      *  </modifyparam>      *  <sample>       *      *  </sample>      *  <pvpversion></pvpversion>       *  <security>Client</security>       *  <status>2016-11-26</status > */
namespace APIResult
{
    /// <summary>
    /// Card contest state from the server. The JsonProperty names must match the server keys;
    /// renaming a C# property is fine, but changing the key string stops that field from being
    /// filled.
    /// </summary>
    public class PlayerCardRace
    {
            /*卡牌竞赛开始时间*/
        [JsonProperty("start_time")] public int StartTime {get;set;}
    
            /*赛制编号*/
        [JsonProperty("group_id")] public int GroupId {get;set;}
    
            /*本场总场数*/
        [JsonProperty("total")] public int Total {get;set;}
    
            /*本场胜场数*/
        [JsonProperty("win_count")] public int WinCount {get;set;}
    
            /*本场败场数*/
        [JsonProperty("lose_count")] public int LoseCount {get;set;}
    
            /*本场连胜数*/
        [JsonProperty("keep_win")] public int KeepWin {get;set;}
    
            /*当前本场中的排名*/
        [JsonProperty("now_rank")] public int NowRank {get;set;}
    
            /*排名超越百分比*/
        [JsonProperty("rank_percent")] public int RankPercent {get;set;}
    
            /*卡牌竞赛可用次数*/
        [JsonProperty("card_race_count")] public int CardRaceCount {get;set;}

            /*今日卡牌竞赛场次购买次数*/
        [JsonProperty("buy_card_race")] public int BuyCardRace {get;set;}
    
            /*对战池更新次数*/
        [JsonProperty("pk_count_refresh")] public int PkCountRefresh {get;set;}
        

    }
}
