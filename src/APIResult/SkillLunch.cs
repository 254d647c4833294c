using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/**<name>SkillLunch</name>      *  <returns>SkillLunch</returns>      *  <description>记录对战中每个技能的详细信息</description>      *  <param>以下数据不支持。</param>      *  <createparam> </createparam>      *  <modifyparam>      *  skill:name, sort:name, luncher:name, memberExtraCond:name, enemyExtraCond:name,       *  </modifyparam>      *  <sample>       *  --当技能发动时，来记录对战详细情况。      *  		if 状态 ~= 0 then 群体技能[ col_id ] = 反转骰子部署判定[ col_id ] end      *  		record.recordSkillLunch(技能[skillIndex],17,col_id,STATUS_GROUP_EXTRA_COND,POS_TYPE_EXTRA_COND)      *  		if 状态 ~= 0 then group_record.recordSkillLunch(技能[skillIndex], 24, row_id, STATUS_GROUP_EXTRA_COND, POS_TYPE_EXTRA_COND) end      *  </sample>      *  <pvpversion></pvpversion>       *  <security>Client</security>       *  <status>2016-11-26</status > */
namespace APIResult
{
    /// <summary>
    /// One triggered skill in a battle record. The two int arrays list the affected cells for each
    /// side. Either one may be null when the JSON leaves it out, so guard before you iterate.
    /// </summary>
    public class SkillLunch
    {
            /*技能*/
        [JsonProperty("skill")] public int Skill {get;set;}
    
            /*顺番*/
        [JsonProperty("sort")] public int Sort {get;set;}

            /*发动者*/
        [JsonProperty("luncher")] public string Luncher {get;set;}
    
            /*本方影响格*/
        [JsonProperty("memberExtraCond")] public int[] MemberExtraCond {get;set;}
    
            /*敌方影响格*/
        [JsonProperty("enemyExtraCond")] public int[] EnemyExtraCond {get;set;}

    }
}
