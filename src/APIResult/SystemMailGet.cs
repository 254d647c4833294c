using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/**<name>SystemMailGet</name>      *  <returns>SystemMailGet</returns>      *  <description>系统消息</description>      *  <param>以下数据不支持。</param>      *  <createparam> mailUid:null, kind:null,       *  </createparam>      *  <modifyparam>      *  result:name,       *  </modifyparam>      *  <sample>       *      *  </sample>      *  <pvpversion></pvpversion>       *  <security>Client</security>       *  <status>2016-11-26</status > */
namespace APIResult
{
    /// <summary>
    /// Reply to reading a system mail. The meaning of Result's codes is not listed. Treat only 0 as
    /// success, the same as the other replies.
    /// </summary>
    public class SystemMailGet
    {
            /*系统消息-成功?*/
        [JsonProperty("result")] public int Result {get;set;}

    }
}
