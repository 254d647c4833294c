using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/**<name>SocialVisit</name>      *  <returns>SocialVisit</returns>      *  <description>好友依存</description>      *  <param>以下数据不支持。</param>      *  <createparam> </createparam>      *  <modifyparam>      *  result:name, state:name, buliding:name, hammer:name, iron:name,       *  </modifyparam>      *  <sample>       *  --	好友依存      *  Label(335,255,"action5 :好友依存",150,30)      *  if(Button(335,335,40))      *  then      *  	sms = {}      *  	sms.uid = 1410210031123 --通行证ID，可在SocialSearchInfo中得到      *  	sendPvpMsg("5",sms,"Inventory",82)      *  	--接口（SocialSearchInfo）获得好友信息.      *  end      *  result == 0成功      *  result == 1这个好友只能被访一次      *  result == 2类型不对不给使用(可能是想要）      *  result == 3（数据异常）无对应类型的即将更新的状态      *  result == 4好友条件不足      *  result == 5访问间隔不足      *  result == 9当前没有其他可用状态      *  --state == 0模糊信息      *  --state == 1详细信息      *  --buliding存在类型      *  --hammer存在类型      *  --iron存在类型      *  </sample>      *  <pvpversion></pvpversion>       *  <security>Client</security>       *  <status>2016-11-26</status > */
namespace APIResult
{
    /// <summary>
    /// Reply to visiting a friend. The other fields are only meaningful when Result is 0. Result
    /// jumps from 5 to 9. State 0 means partial information and 1 means full detail.
    /// </summary>
    public class SocialVisit
    {
            /*0成功，1这个好友只能被访一次，2类型不对不给使用(可能是想要），3（数据异常）无对应类型的即将更新的状态，4好友条件不足，5访问间隔不足，9当前没有其他可用状态。*/
        [JsonProperty("result")] public int Result {get;set;}
    
            /*0模糊信息，1详细信息*/
        [JsonProperty("state")] public int State {get;set;}
    
            /*存在类型*/
        [JsonProperty("buliding")] public int Buliding {get;set;}
    
            /*存在类型*/
        [JsonProperty("hammer")] public int Hammer {get;set;}
    
            /*存在类型*/
        [JsonProperty("iron")] public int Iron {get;set;}

    }
}
