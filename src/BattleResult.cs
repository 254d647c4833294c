/*
 * Groups both battle units, the win flag and single-target skill effects; GetUint(true) returns
 * MyUnit, false EnemyUnit.
 */
using UnityEngine;

using System.Collections.Generic;
public class BattleResult
{ 
    public BattleUnit MyUnit;
    public BattleUnit EnemyUnit;

    public bool Win;

    // 對應單體目標技能的技能效果
    public List<SkillEffect> SingleTargetSkillList = new List<SkillEffect>();

    public BattleUnit GetUint(bool IsMy)
    {
        if (IsMy)
        {
            return MyUnit;
        }
        return EnemyUnit;
    }
}
