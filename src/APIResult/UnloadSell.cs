using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/**<name>UnloadSell</name>      *  <returns>UnloadSell</returns>      *  <description>停止挂售</description>      *  <param>以下数据不支持。</param>      *  <createparam> </createparam>      *  <modifyparam>      *  result:name,       *  </modifyparam>      *  <sample>       *  --	停止挂售      *  Label(0,205,"action29 ： 停止挂售 ",150,30)      *  if(Button(0,285,40)) then      *  	sms = {}      *  	sendPvpMsg("29",sms,"Inventory",77)      *  result:0--成功 1--时间未到            *  </sample>      *  <pvpversion></pvpversion>       *  <security>Client</security>       *  <status>2016-11-26</status > */
namespace APIResult
{
    /// <summary>
    /// Reply to stopping a listed sale. Result 1 means the time has not yet arrived, so the sale
    /// cannot be stopped until then.
    /// </summary>
    public class UnloadSell
    {
            /*0--成功    1--时间未到*/
        [JsonProperty("result")] public int Result {get;set;}

    }
}
