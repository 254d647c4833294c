using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/**<name>ShopBuy</name>      *  <returns>ShopBuy</returns>      *  <description>购买道具：购买材料(铁矿石、锻炼器等)、购买银币、购买体力、抽卡</description>      *  <param>以下数据不支持。</param>      *  <createparam> type:null, id:null, num:null, gold:null,       *  </createparam>      *  <modifyparam>      *  result:name,       *  </modifyparam>      *  <sample>       *  --	商店购买      *  Label(0,85,"action0 ： 商店购买 ",150,30)      *  if(Button(0,125,40)) then      *  	sms = {}      *  	sms.type =82    --	类型      *  	sms.id =1031    --道具id      *  	sms.num =1    --	个数      *  	sms.gold =0    --现金      *  	doTask(82)    --	商店购买      *  	sendPvpMsg("0",sms,"Inventory",80)  -- 0--预定    ,80 --交易所购买      *  end      *  result:0--成功 1--背包满            *  </sample>      *  <pvpversion></pvpversion>       *  <security>Client</security>       *  <status>2016-11-26</status > */
namespace APIResult
{
    /// <summary>
    /// Reply to a shop purchase. The same request covers materials, silver coins, stamina and card
    /// draws, so Result alone says nothing about which one was bought. Nonzero means failure; 1
    /// means the inventory is full.
    /// </summary>
    public class ShopBuy
    {
            /*0--成功    1--背包满*/
        [JsonProperty("result")] public int Result {get;set;}

    }
}
