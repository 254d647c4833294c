using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

/**<name>Score</name>      *  <returns>Score</returns>      *  <description>史诗记录的得分</description>      *  <param>以下数据不支持。</param>      *  <createparam> </createparam>      *  <modifyparam>      *  topic:name, attribute:name,       *  </modifyparam>      *  <sample>       *      *  </sample>      *  <pvpversion></pvpversion>       *  <security>Client</security>       *  <status>2016-11-26</status > */
namespace APIResult
{
    /// <summary>
    /// Score entry for an epic record. Both values are plain integer ids, and their meaning is
    /// defined by the server.
    /// </summary>
    public class Score
    {
            /*主题*/
        [JsonProperty("topic")] public int Topic {get;set;}
    
            /*属性*/
        [JsonProperty("attribute")] public int Attribute {get;set;}

    }
}
