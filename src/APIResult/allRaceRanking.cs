using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/**<name>allRaceRanking</name>      *  <returns>allRaceRanking</returns>      *  <description>各竞赛排行榜</description>      *  <param>以下数据不支持。</param>      *  <createparam> rankingType:null,       *  </createparam>      *  <modifyparam>      *  result:name, assetRace:name, cardRace:name, forgeRace:name, incomeRace:name,       *  </modifyparam>      *  <sample>       *      *  </sample>      *  <pvpversion></pvpversion>       *  <security>Client</security>       *  <status>2016-11-26</status > */
namespace APIResult
{
    /// <summary>
    /// Rankings for all contests. Each nested race object is null unless the server sends it.
    /// Result 1 means the contest format was not found and 2 means there is no ranking.
    /// </summary>
    public class allRaceRanking
    {
            /*0:成功 1:没找到赛制 2:没有排行信息*/
        [JsonProperty("result")] public int Result {get;set;}
    
            /*TopTenData*/
        [JsonProperty("assetRace")] public AssetRace AssetRace {get;set;}

            /*TopTenData*/
        [JsonProperty("cardRace")] public CardRace CardRace {get;set;}

            /*TopTenData*/
        [JsonProperty("forgeRace")] public ForgeRace ForgeRace {get;set;}

            /*TopTenData*/
        [JsonProperty("incomeRace")] public IncomeRace IncomeRace {get;set;}

    }
}
