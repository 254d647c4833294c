using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/**<name>SocialMailSend</name>      *  <returns>SocialMailSend</返回>      *  <description>发送邮件</description>      *  <param>以下数据无用。</param>      *  <createparam> </createparam>      *  <modifyparam>      *  result:name,       *  </modifyparam>      *  <sample>       *  --	发送邮件      *  Label(0,365,"action12:发送邮件",150,30)      *  if(Button(0,445,40))      *  then      *  	sms = {}      *  	sms.myUid = 1410210031107    --玩家UID      *             sms.targetUid = 1410210031123 --通行证ID，可在SocialSearchInfo中得到      *  	sms.text = ' '       --文本      *  	sendPvpMsg("12",sms,"Inventory",87)      *  	--接口（SocialSearchInfo）获得好友信息.      *  	boolean self_touch = touchGlobalPannel()      *  	boolean self_ret = doTask(44)      *  	if(self_ret == false)       *  	then       *  		-- 任务数据保存      *  		onTaskSave(33,44)      *  	end      *  	onMyColeReward()     -- Colse Reward      *  end      *  result:0-成功 1--收件箱已满            *  </sample>      *  <pvpversion></pvpversion>       *  <security>Client</security>       *  <status>2016-11-26</status > */
namespace APIResult
{
    /// <summary>
    /// Reply to sending mail. The target is addressed by pass id, which can be obtained through
    /// SocialSearchInfo. Result 0 means success and 1 means the inbox is full. No other codes are
    /// listed here.
    /// </summary>
    public class SocialMailSend
    {
            /*0-成功 1--收件箱已满*/
        [JsonProperty("result")] public int Result {get;set;}

    }
}
