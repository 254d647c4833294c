using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/**<name>SubMission</name>      *  <returns>SubMission</returns>      *  <description>玩家任务描述</description>      *  <param>以下数据不支持。</param>      *  <createparam> </createparam>      *  <modifyparam>      *  num:name, pay:name,       *  </modifyparam>      *  <sample>       *      *  </sample>      *  <pvpversion></pvpversion>       *  <security>Client</security>       *  <status>2016-11-26</status > */
namespace APIResult
{
    /// <summary>
    /// One sub-item of a mission. Num identifies the sub-item and Pay marks whether it is complete.
    /// Both are ints that default to 0.
    /// </summary>
    public class SubMission
    {
            /*子项目id*/
        [JsonProperty("num")] public int Num {get;set;}
    
            /*完成与否*/
        [JsonProperty("pay")] public int Pay {get;set;}

    }
}
