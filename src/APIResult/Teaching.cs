using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/**<name>Teaching</name>      *  <returns>Teaching</returns>      *  <description>教学结束</description>      *  <param>以下数据不支持。</param>      *  <createparam> teachFlag:null,       *  </createparam>      *  <modifyparam>      *  result:name,       *  </modifyparam>      *  <sample>       *  	--教程      *  	Label(0,245,"action32 ： 教程 ",150,30)      *  	if(Button(0,325,40)) then      *  		sms = {}      *  		sms.teachFlag : 教程标志位      *  		sendPvpMsg("32",sms,"Inventory",69)      *  		要进行教程时teachFlag:0不得进行教程消耗体力      *  		等与大于0的数字为教程奖励物      *  	教程结束后可以通过自己的途径找到非对应奖励物并领取,任何时候教程消耗的体力和奖励物都是一定的,数量都是已确认的            *  </sample>      *  <pvpversion></pvpversion>       *  <security>Client</security>       *  <status>2016-11-26</status > */
namespace APIResult
{
    /// <summary>
    /// Reply to ending the tutorial. Only 0 means success. The tutorial's stamina cost and its
    /// rewards are fixed, so a repeated request should not change the amounts.
    /// </summary>
    public class Teaching
    {
            /*0--成功*/
        [JsonProperty("result")] public int Result {get;set;}

    }
}
