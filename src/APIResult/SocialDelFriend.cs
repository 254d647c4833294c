using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/**<name>SocialDelFriend</name>      *  <returns>SocialDelFriend</returns>      *  <description>删除好友</description>      *  <param>以下数据不支持。</param>      *  <createparam> friendUid:null,       *  </createparam>      *  <modifyparam>      *  result:name,       *  </modifyparam>      *  <sample>       *  --| 	删除好友      *  Label(0,205,"action8 ： 删除好友 ",150,30)      *  if(Button(0,285,40)) then      *  	sms = {}      *  	sms.friendUid = 好友UID --即通行证ID，使用SocialSearchInfo协议可搜寻出      *  	sendPvpMsg("8",sms,"Inventory",81)      *  end      *  result:0--成功 1--好友已满            *  </sample>      *  <pvpversion></pvpversion>       *  <security>Client</security>       *  <status>2016-11-26</status > */
namespace APIResult
{
    /// <summary>
    /// Reply to deleting a friend. The friend is identified by pass id. Result 0 means success. The
    /// meaning of 1 is defined by the server, and its comment here should not be relied on.
    /// </summary>
    public class SocialDelFriend
    {
            /*0--成功    1--好友已满*/
        [JsonProperty("result")] public int Result {get;set;}

    }
}
