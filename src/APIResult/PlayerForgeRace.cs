using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/**<name>PlayerForgeRace</name>      *  <returns>PlayerForgeRace</returns>      *  <description>锻造竞赛数据</description>      *  <param>以下数据不支持。</param>      *  <createparam> </createparam>      *  <modifyparam>      *  score0:begin, refresh0:begin, score1:begin, refresh1:begin, score2:begin, refresh2:begin,      *  start_time:begin, topic:begin, group_id:begin, daily_forge:begin, now_rank:begin, rank_percent:begin      *  </modifyparam>      *  <sample>       *      *  </sample>      *  <pvpversion></pvpversion>       *  <security>Client</security>       *  <status>2016-11-26</status > */
namespace APIResult
{
    /// <summary>
    /// Forge contest state. Scores and pool refresh counts come as three numbered pairs, suffix 0
    /// to 2, one pair per topic, instead of an array. A fourth topic would need new properties.
    /// </summary>
    public class PlayerForgeRace
    {
            /*主题1分数*/
        [JsonProperty("score0")] public int Score0 {get;set;}
    
            /*主题1对战池更新次数*/
        [JsonProperty("refresh0")] public int Refresh0 {get;set;}
    
            /*主题2分数*/
        [JsonProperty("score1")] public int Score1 {get;set;}
    
            /*主题2对战池更新次数*/
        [JsonProperty("refresh1")] public int Refresh1 {get;set;}
    
            /*主题3分数*/
        [JsonProperty("score2")] public int Score2 {get;set;}
    
            /*主题3对战池更新次数*/
        [JsonProperty("refresh2")] public int Refresh2 {get;set;}
    
            /*磨砺竞赛开始时间*/
        [JsonProperty("start_time")] public int StartTime {get;set;}
    
            /*主题*/
        [JsonProperty("topic")] public int Topic {get;set;}
    
            /*赛制编号*/
        [JsonProperty("group_id")] public int GroupId {get;set;}
    
            /*前日磨砺次数*/
        [JsonProperty("daily_forge")] public int DailyForge {get;set;}
    
            /*当前本场中的排名*/
        [JsonProperty("now_rank")] public int NowRank {get;set;}
    
            /*排名超越百分比*/
        [JsonProperty("rank_percent")] public int RankPercent {get;set;}
        

    }
}
