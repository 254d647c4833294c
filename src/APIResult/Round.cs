using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/**<name>Round</name>      *  <returns>Round</returns>      *  <description>每回合的数据</description>      *  <param>以下数据不支持。</param>      *  <createparam> </createparam>      *  <modifyparam>      *  winner:name, skillLunch:name,       *  </modifyparam>      *  <sample>       *  </sample>      *  <pvpversion></pvpversion>       *  <security>Client</security>       *  <status>2016-11-26</status > */
namespace APIResult
{
    /// <summary>
    /// One round of a battle. Winner is sent as a string even though its comment gives a range of 1
    /// to 24, so convert it before any numeric comparison. SkillLunch is null if the key is absent.
    /// </summary>
    public class Round
    {
            /*在哪一次行动中获胜，winner的值为1~24，查找方法同action2的方法，调查行动番号时，*/
        [JsonProperty("winner")] public string Winner {get;set;}

        /// <summary>
        /// Skills triggered in this round. The order within a round is given by each entry's Sort
        /// value, not by its position in the array.
        /// </summary>
        [JsonProperty("skillLunch")] public SkillLunch[] SkillLunch {get;set;}

    }
}
