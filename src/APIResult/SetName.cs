using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/**<name>SetName</name>      *  <returns>SetName</returns>      *  <description>极品指定玩家的名字</description>      *  <param>以下数据不支持。</param>      *  <createparam> </createparam>      *  <modifyparam>      *  result:name,       *  </modifyparam>      *  <sample>       *  function SetName(responseDict); --保存名字成功      *  { 成否标志 0：成功 1：玩家名字已存在 2：玩家名字已存在 3： 玩家名字中带有非法字符      *  self.myshop:addName(responseDict.result);} -- 调用UI的方法,更新玩家的名字显示      *  </sample>      *  <pvpversion></pvpversion>       *  <security>Client</security>       *  <status>2016-11-26</status > */
namespace APIResult
{
    /// <summary>
    /// Reply to setting the player's name. Only 0 means success. Codes 1 and 2 both mean the name
    /// already exists, so handle them the same way.
    /// </summary>
    public class SetName
    {
            /*成否标志   0：成功  1：玩家名字已存在  2：玩家名字已存在  3：玩家名字中带有非法字符*/
        [JsonProperty("result")] public int Result {get;set;}

    }
}
