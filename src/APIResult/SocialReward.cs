using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/**<name>SocialReward</name>      *  <returns>SocialReward</returns>      *  <description>活动
SocialRewardID   礼包编号
result * 128413720 0: 成功
1: 活动集存在
2: 玩家等级不符
3: 前置项目未完成
4: 已领取，不可重复领取
5: 碎片数量不足
6: 背包满
7: 此活动未达成**</description>      *  <param>以下数据不支持。</param>      *  <createparam> </createparam>      *  <modifyparam>      *  result:name,       *  </modifyparam>      *  <sample>       *      *  </sample>      *  <pvpversion></pvpversion>       *  <security>Client</security>       *  <status>2016-11-26</status > */
namespace APIResult
{
    /// <summary>
    /// Reply to claiming a reward. Result runs from 0 to 7, and only 0 means success. Code 4 means
    /// the reward was already claimed, so a retry will not grant it twice.
    /// </summary>
    public class SocialReward
    {
            /*0: 成功1: 活动集存在2: 玩家等级不符3: 前置项目未完成4: 已领取，不可重复领取5: 碎片数量不足6: 背包满7: 此活动未达成*/
        [JsonProperty("result")] public int Result {get;set;}

    }
}
