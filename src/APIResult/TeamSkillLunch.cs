using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/**<name>TeamSkillLunch</name>      *  <returns>TeamSkillLunch</returns>      *  <description>技能</description>      *  <param>以下数据不支持。</param>      *  <createparam> </createparam>      *  <modifyparam>      *  skill:name, sort:name, luncher:name, memberExtraCond:name, enemyExtraCond:name,       *  </modifyparam>      *  <sample>       *      *  </sample>      *  <pvpversion></pvpversion>       *  <security>Client</security>       *  <status>2016-11-26</status > */
namespace APIResult
{
    /// <summary>
    /// Team-level version of SkillLunch, with the same JSON keys. Here the arrays list affected
    /// columns, not cells. Sort value 44 marks a skill that was bounced.
    /// </summary>
    public class TeamSkillLunch
    {
            /*技能编号*/
        [JsonProperty("skill")] public int Skill {get;set;}
    
            /*技能种类44技能被弹起*/
        [JsonProperty("sort")] public int Sort {get;set;}
    
            /*发动者卡牌编号*/
        [JsonProperty("luncher")] public string Luncher {get;set;}
    
            /*本方影响的列*/
        [JsonProperty("memberExtraCond")] public int[] MemberExtraCond {get;set;}
    
            /*敌方影响的列*/
        [JsonProperty("enemyExtraCond")] public int[] EnemyExtraCond {get;set;}

    }
}
