using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/**<name>VerifyOrder</name>      *  <returns>VerifyOrder</returns>      *  <description>现金购买数据</description>      *  <param>以下数据不支持。</param>      *  <createparam> bundle_id:null, publisher_user_id:null, product_id:null,       *  </createparam>      *  <modifyparam>      *  result:name, coin:name, exp:name, morale:name,       *  </modifyparam>      *  <sample>       *      *  </sample>      *  <pvpversion></pvpversion>       *  <security>Client</security>       *  <status>2016-11-26</status > */
namespace APIResult
{
    /// <summary>
    /// Reply to verifying a cash order. Any nonzero Result is a failure. Apply Coin, Exp and Morale
    /// only when Result is 0.
    /// </summary>
    public class VerifyOrder
    {
            /*0--成功   0以外的失败*/
        [JsonProperty("result")] public int Result {get;set;}
    
            /*银币*/
        [JsonProperty("coin")] public int Coin {get;set;}
    
            /*经验值*/
        [JsonProperty("exp")] public int Exp {get;set;}
    
            /*士气标志*/
        [JsonProperty("morale")] public int Morale {get;set;}
        

    }
}
