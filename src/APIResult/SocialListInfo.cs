using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/**<name>SocialListInfo</name>      *  <returns>SocialListInfo</returns>      *  <description>获得好友菜单信息</description>      *  <param>以下数据不支持。</param>      *  <createparam> </createparam>      *  <modifyparam>      *  friend_uid:name, shop_name:name, lv:name, search_npc:name, visit_time:name, connect_id:name,       *  </modifyparam>      *  <sample>       *  --	获得好友菜单信息      *  Label(677,95,"action3:获得好友菜单信息",150,30)      *  if(Button(677,175,40))      *  then      *  	doTask(84)      *  	sms = {}      *  	sendPvpMsg("3",sms,"Inventory",84)      *  end      *  --access      *  0:有效      *  1:无效            *  </sample>      *  <pvpversion></pvpversion>       *  <security>Client</security>       *  <status>2016-11-26</status > */
namespace APIResult
{
    /// <summary>
    /// One entry in the friend list. FriendUid and ConnectId are separate strings. Requests that
    /// target a friend take the pass id, so take care not to swap the two. Lv and SearchNpc are
    /// ints that default to 0 when they are missing.
    /// </summary>
    public class SocialListInfo
    {
            /*好友UID*/
        [JsonProperty("friend_uid")] public string FriendUid {get;set;}

            /*好友店铺名*/
        [JsonProperty("shop_name")] public string ShopName {get;set;}
    
            /*好友等级*/
        [JsonProperty("lv")] public int Lv {get;set;}
    
            /*称号*/
        [JsonProperty("search_npc")] public int SearchNpc {get;set;}
    
            /*VisitTime*/
        [JsonProperty("visit_time")] public int VisitTime {get;set;}
    
            /*通行证ID*/
        [JsonProperty("connect_id")] public string ConnectId {get;set;}

    }
}
