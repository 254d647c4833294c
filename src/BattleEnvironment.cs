using UnityEngine;

/// <summary>
/// Battle context for one automatic fight; both shop names start empty and the array properties
/// stay null until assigned.
/// </summary>
public class BattleEnvironment
{
    public string EnemyShopName = string.Empty;   //  敵方 店名
    public string MyShopName = string.Empty;    //  我方 店名

    public APIResult.TeamSkillLunch[] TeamSkillLunch { get; set; }
    /// <summary>
    /// 戰鬥回合 技能施放
    /// </summary>
    public APIResult.Round[] Round { get; set; }
    /// <summary>
    /// 戦鬥結果報酬內容
    /// </summary>
    public APIResult.BattleGet[] BattleGet { get; set; }
    /// <summary>
    /// 主動技能狀態
    /// </summary>
    public int[] SkillState { get; set; }

    /// <summary>
    /// 我方 成員 + 活動 資料
    /// </summary>
    public APIResult.AtkRaceTeam[] AtkRaceTeam { get; set; }
    /// <summary>
    /// 敵方 成員 + 活動 資料
    /// </summary>
    public APIResult.DefRaceTeam[] DefRaceTeam { get; set; }
}
