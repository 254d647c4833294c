/*
 * Carries one skill's stat effects: one total BattleBase per side plus five per-member BattleBase
 * slots per side, all created as zeros in the constructor. The boolean accessors pick a side, true
 * for the player's side and false for the enemy's. They return the stored objects, so callers
 * change the values in place. GetLogString turns everything into multi-line debug text.
 */
using UnityEngine;
using EntityLibrary;
using System.Collections.Generic;

public class SkillEffect
{
    public bool MyBrave = true;

    /// <summary>
    /// 換位親衛隊
    /// 強制攻撃指定
    /// </summary>
    public int[] MemberExtraCond { get; set; }

    public int[] EnemyExtraCond { get; set; }

    public CardSkillTemplate SkillTemp;

    public int Index;

    public BattleBase MyEffectValue = new BattleBase();
    /// <summary>
    /// The constructor fills this list with exactly five entries, and the log loops rely on indexes
    /// 0 to 4.
    /// </summary>
    private List<BattleBase> MyMemberEffectValues = new List<BattleBase>(5);
    public BattleBase EnemyEffectValue = new BattleBase();
    private List<BattleBase> EnemyMemberEffectValues = new List<BattleBase>(5);


    public SkillEffect()
    {
        for(int i=0;i< 5;i++)
        {
            MyMemberEffectValues.Add(new BattleBase());
        }

        for (int i = 0; i < 5; i++)
        {
            EnemyMemberEffectValues.Add(new BattleBase());
        }
    }




    /// <summary>
    /// Returns the stored instance, not a copy, so adding to the result changes this effect.
    /// </summary>
    public BattleBase GetMyValue(bool Option)
    {
        if (Option)
        {
            return MyEffectValue;
        }

        return EnemyEffectValue;
    }

    /// <summary>
    /// The returned list is the live five-entry list, so callers can update one member's effect by
    /// index.
    /// </summary>
    public List<BattleBase> GetMemberValue(bool Option)
    {
        if (Option)
        {
            return MyMemberEffectValues;
        }

        return EnemyMemberEffectValues;
    }

    /// <summary>
    /// Reads EnemyExtraCond[0] to [4], so that array must be assigned with at least five items
    /// before this is called, or indexing throws.
    /// </summary>
    public string GetLogString()
    {
        string result = "SkillEffect=";

        result += "\n";

        result += " MyBrave=" + MyBrave;
        result += " Index=" + Index;
        result += "\n";
        result += " MyMemberEffectValues=";
        for (int i = 0; i < 5; i++)
        {
            result += "i=" + i;
            result += MyMemberEffectValues[i].GetLogString() + "_";
        }
        result += "\n";
        result += " EnemyExtraCond=";
        for (int i = 0; i < 5; i++)
        {
            result += "i=" + i;
            result += EnemyExtraCond[i] + "_";
        }

        result += "\n";
        result += " MyEffectValue=" + MyEffectValue.GetLogString();

        result += "\n";
        result += " MyMemberEffectValues=";
        for (int i = 0; i < 5; i++)
        {
            result += "i=" + i;
            result += MyMemberEffectValues[i].GetLogString();
        }
        result += "\n";

        result += " EnemyEffectValue=" + EnemyEffectValue.GetLogString();

        result += "\n";
        result += " EnemyMemberEffectValues=";
        for (int i = 0; i < 5; i++)
        {
            result += "i=" + i;
            result += EnemyMemberEffectValues[i].GetLogString();
        }
        result += "\n";
        return result;
    }
}
