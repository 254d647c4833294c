/*
 * Computes skill effects for a battle laid out as a list of BattleResult rows, each holding one
 * unit per side. ApplySkillEffect(Effect, bApply) clears the effect's buffers and fills them in
 * fixed stages: absorb, referenced attributes, self, own members, single enemy, enemy members,
 * exchange and extra conditions. It then adds the buffers to the units only when bApply is true.
 * The one-argument overload and ApplySkillEffectForRound add already computed buffers through
 * AddValueWithMinValue. SetBattleResultList must be called first, and SetBattleResultListForRound
 * before the round variant, whose list must be at least as long as the main one.
 */
using EntityLibrary;
using UI;

public class SkillFormula
{
    // ========== 常數 ==========

    private const string LOG_SCOPE = "SkillFormula:";

    /// <summary>
    /// Single shared instance created when the type loads, so every caller sees the same two lists.
    /// </summary>
    private static SkillFormula s_Instance = new SkillFormula();

    public static SkillFormula GetInstance()
    {
        return s_Instance;
    }

    /// <summary>
    /// Rows are indexed by party position, and Effect.Index selects the launcher's row.
    /// </summary>
    private System.Collections.Generic.List<BattleResult> m_BattleResults;

    public void SetBattleResultList(System.Collections.Generic.List<BattleResult> TargetList)
    {
        // Stores the caller's list reference, so later changes to that list are seen here.
        m_BattleResults = TargetList;
    }

    public BattleUnit GetLauncherUnit(SkillEffect TargetEffect)
    {
        // The launcher is the MyBrave side of row Effect.Index, and the target is the other side
        // of the same row.
        return m_BattleResults[TargetEffect.Index].GetUint(TargetEffect.MyBrave);
    }

    public BattleUnit GetTargerUnit(SkillEffect TargetEffect)
    {
        return m_BattleResults[TargetEffect.Index].GetUint(!TargetEffect.MyBrave);
    }

    //單一取unit
    private BattleUnit GetUnit(SkillEffect TargetEffect, bool MyUnit)
    {
        return m_BattleResults[TargetEffect.Index].GetUint(MyUnit);
    }

    public void AddFixedEffectValueToMember(SkillEffect Effect, float Value, EBattleValueType ValueType, bool MyMember)
    {
        // Adds a flat value to every member buffer of the chosen side except the launcher's row;
        // with three rows and Index 1, rows 0 and 2 gain Value.
        System.Collections.Generic.List<BattleBase> Target = Effect.GetMemberValue(MyMember);
        for (int i = 0; i < Target.Count; ++i)
        {
            if (i != Effect.Index)
            {
                Target[i].AddValue(Value, ValueType);
            }
        }
    }

    /// <summary>
    /// Same rule of skipping the launcher's row, but each member gets Value together with Flag
    /// through AddFlagValue.
    /// </summary>
    public void AddFixedEffectFlagValueToMember(SkillEffect Effect, float Value, int Flag, bool MyMember)
    {
        System.Collections.Generic.List<BattleBase> Target = Effect.GetMemberValue(MyMember);
        for (int i = 0; i < Target.Count; ++i)
        {
            if (i != Effect.Index)
            {
                Target[i].AddFlagValue(Value, Flag);
            }
        }
    }

    public void AddPercentEffectValueToMember(SkillEffect Effect, float Percent, EBattleValueType ValueType, bool MyMember)
    {
        System.Collections.Generic.List<BattleBase> Target = Effect.GetMemberValue(MyMember);
        for (int i = 0; i < Target.Count; ++i)
        {
            if (i != Effect.Index)
            {
                // Each member gains Percent of its own row's current stat; MyMember == MyBrave
                // reads the launcher's side when MyMember is true and the opposite side when
                // false. Percent 0.2 on a row ATT of 50 adds 10.
                Target[i].AddValue(m_BattleResults[i].GetUint(MyMember == Effect.MyBrave).GetValue(ValueType) * Percent, ValueType);
            }
        }
    }

	public void ApplySkillEffect(SkillEffect Effect, bool bApply)
    {
        // Returning here skips the clearing below, so the effect buffers keep whatever they held
        // before.
        if (m_BattleResults == null)
        {
            UnityEngine.Debug.LogError("SkillFormula.ApplyMultiTargetSkillEffect, result list is null!");
            return;
        }

        // A null template also returns before the clear, leaving earlier buffer values in place.
        if (Effect.SkillTemp == null)
        {
            return;
        }

        // #### LOG
        if (BattleStage.m_IsShowLog)
        {
            string _Head = "ApplySkillEffect:Before, " + GetBattleResultsLogString();
            UnityEngine.Debug.Log(_Head);
        }
        // ####


        CardSkillTemplate Temp = Effect.SkillTemp;

        // Every buffer is zeroed first, so each call recomputes from scratch instead of stacking
        // on an earlier computation.
        Effect.MyEffectValue.ClearValue();
        Effect.EnemyEffectValue.ClearValue();
        foreach (BattleBase _Member in Effect.GetMemberValue(true)) _Member.ClearValue();
        foreach (BattleBase _Member in Effect.GetMemberValue(false)) _Member.ClearValue();

        BattleUnit Launcher = GetLauncherUnit(Effect);
        BattleUnit Target = GetTargerUnit(Effect);

        //吸收技能先執行，這樣下面的技能才不會影響到吸收的數值
        Effect.MyEffectValue.AddValue(Target.Att * (Temp.AbsorbAttr1 / 100f), EBattleValueType.EBVT_ATT);
        // Absorb percentages apply to the target's current stats: AbsorbAttr2 25 with a target DEF
        // of 80 adds 20 DEF to the launcher's buffer.
        Effect.MyEffectValue.AddValue(Target.Def * (Temp.AbsorbAttr2 / 100f), EBattleValueType.EBVT_DEF);
        Effect.MyEffectValue.AddValue(Target.Mag * (Temp.AbsorbAttr3 / 100f), EBattleValueType.EBVT_MAG);

        // #### LOG
        if (BattleStage.m_IsShowLog)
        {
            string _Head = "ApplySkillEffect:吸收技能, " + Effect.GetLogString();
            UnityEngine.Debug.Log(_Head);
        }
        // ####


        //是否參考屬性
        if (Temp.RefTarget != 0)
        {
            BattleUnit UnitRef;
            // RefTarget 1 references the launcher's own unit; any other non-zero value references
            // the opposing unit in that row.
            UnitRef = (Temp.RefTarget == 1) ? GetUnit(Effect, Effect.MyBrave) : GetUnit(Effect, !Effect.MyBrave);

            if (UnitRef != null)
            {
                // Bits 0 to 2 of RefAttr select attribute i + 1; each set bit spreads its scaled
                // value to self, own members, the single enemy and all enemy members.
                for (int i = 0; i < 3; ++i)
                {
                    if (QuamezoHelper.IsBitSet((int)Temp.RefAttr, i))
                    {
                        // A referenced value of 40 with RefAttrAdd 50 gives 60, and RefSelfEffect
                        // 10 then adds 6 to the launcher's buffer.
                        float RefValue = UnitRef.GetValue((EBattleValueType)(i + 1)) * (1.0f + Temp.RefAttrAdd / 100f);
                        Effect.MyEffectValue.AddFlagValue(RefValue * (Temp.RefSelfEffect / 100f), (int)Temp.RefSelfAttrFlag);
                        AddFixedEffectFlagValueToMember(Effect, RefValue * (Temp.RefMemberEffect / 100f), (int)Temp.RefMemberAttrFlag, true);
                        Effect.EnemyEffectValue.AddFlagValue(RefValue * (Temp.RefEnemyEffect / 100f), (int)Temp.RefEnemyArrtFlag);
                        AddFixedEffectFlagValueToMember(Effect, RefValue * (Temp.RefEnemyAllEffect / 100f), (int)Temp.RefEnemyAllArrtFlag, false);
                    }
                }
            }

            // #### LOG
            if (BattleStage.m_IsShowLog)
            {
                string _Head = "ApplySkillEffect:是否參考屬性, " + Effect.GetLogString();
                UnityEngine.Debug.Log(_Head);
            }
            // ####
        }

        //本身屬性影響
        Effect.MyEffectValue.AddValue(Launcher.GetValue(EBattleValueType.EBVT_ATT) * Temp.SelfAtk / 100f, EBattleValueType.EBVT_ATT);
        // Self changes are percentages of the launcher's current stats: SelfADef 30 on DEF 50 adds
        // 15 to the launcher's buffer.
        Effect.MyEffectValue.AddValue(Launcher.GetValue(EBattleValueType.EBVT_DEF) * Temp.SelfADef / 100f, EBattleValueType.EBVT_DEF);
        Effect.MyEffectValue.AddValue(Launcher.GetValue(EBattleValueType.EBVT_MAG) * Temp.SelfMag / 100f, EBattleValueType.EBVT_MAG);

        // #### LOG
        if (BattleStage.m_IsShowLog)
        {
            string _Head = "ApplySkillEffect:本身屬性影響, " + Effect.GetLogString();
            UnityEngine.Debug.Log(_Head);
        }
        // ####

        //我方屬性影響(全體)
        AddPercentEffectValueToMember(Effect, Temp.MemberAtk / 100f, EBattleValueType.EBVT_ATT, true);
        // Own-side members outside the launcher's row gain MemberAtk, MemberADef and MemberMag
        // percent of their own stats.
        AddPercentEffectValueToMember(Effect, Temp.MemberADef / 100f, EBattleValueType.EBVT_DEF, true);
        AddPercentEffectValueToMember(Effect, Temp.MemberMag / 100f, EBattleValueType.EBVT_MAG, true);
        
        // #### LOG
        if (BattleStage.m_IsShowLog)
        {
            string _Head = "ApplySkillEffect:我方屬性影響(全體), " + Effect.GetLogString();
            UnityEngine.Debug.Log(_Head);
        }
        // ####

        //敵方單人屬性影響
        Effect.EnemyEffectValue.AddValue(Target.GetValue(EBattleValueType.EBVT_ATT) * Temp.EnemyAtk / 100f, EBattleValueType.EBVT_ATT);
        // Single-enemy changes are percentages of the target's current stats and go into the enemy
        // buffer.
        Effect.EnemyEffectValue.AddValue(Target.GetValue(EBattleValueType.EBVT_DEF) * Temp.EnemyDef / 100f, EBattleValueType.EBVT_DEF);
        Effect.EnemyEffectValue.AddValue(Target.GetValue(EBattleValueType.EBVT_MAG) * Temp.EnemyMag / 100f, EBattleValueType.EBVT_MAG);
        
        // #### LOG
        if (BattleStage.m_IsShowLog)
        {
            string _Head = "ApplySkillEffect:敵方單人屬性影響, " + Effect.GetLogString();
            UnityEngine.Debug.Log(_Head);
        }
        // ####

        //敵方全體屬性影響
        AddPercentEffectValueToMember(Effect, Temp.EnemyAllAtk / 100f, EBattleValueType.EBVT_ATT, false);
        // Enemy-side members outside the launcher's row change by EnemyAll percentages of their
        // own stats.
        AddPercentEffectValueToMember(Effect, Temp.EnemyAllDef / 100f, EBattleValueType.EBVT_DEF, false);
        AddPercentEffectValueToMember(Effect, Temp.EnemyAllMag / 100f, EBattleValueType.EBVT_MAG, false);
        // #### LOG
        if (BattleStage.m_IsShowLog)
        {
            string _Head = "ApplySkillEffect:敵方全體屬性影響, " + Effect.GetLogString();
            UnityEngine.Debug.Log(_Head);
        }
        // ####

        //數值互換
        if (Temp.ExchangeTarget != 0)
        {
            // ExchangeTarget 1 picks the launcher's own unit, and any other non-zero value picks
            // the opposite unit in the same row.
            BattleUnit _Target = (Temp.ExchangeTarget == 1) ? GetUnit(Effect, Effect.MyBrave) : GetUnit(Effect, !Effect.MyBrave);
            BattleBase _AddValue = (Temp.ExchangeTarget == 1) ? Effect.MyEffectValue : Effect.EnemyEffectValue;

            EBattleValueType ExchangeAttr1 = EBattleValueType.EBVT_ATT;
            EBattleValueType ExchangeAttr2 = EBattleValueType.EBVT_DEF;

            // ExchangeAttr 2 swaps ATT with MAG, 3 swaps MAG with DEF, and any other value swaps
            // ATT with DEF.
            if (Temp.ExchangeAttr == 2)
                ExchangeAttr2 = EBattleValueType.EBVT_MAG;
            if (Temp.ExchangeAttr == 3)
                ExchangeAttr1 = EBattleValueType.EBVT_MAG;

            // With ATT 30 and DEF 50 this adds +20 ATT and -20 DEF, so the unit ends at 50 and 30
            // once the buffer is applied.
            _AddValue.AddValue(_Target.GetValue(ExchangeAttr2) - _Target.GetValue(ExchangeAttr1), ExchangeAttr1);
            _AddValue.AddValue(_Target.GetValue(ExchangeAttr1) - _Target.GetValue(ExchangeAttr2), ExchangeAttr2);
            
            // #### LOG
            if (BattleStage.m_IsShowLog)
            {
                string _Head = "ApplySkillEffect:數值互換, " + Effect.GetLogString();
                UnityEngine.Debug.Log(_Head);
            }
            // ####
        }

        //我方需求附加能力
        if (Effect.MemberExtraCond != null)
        {
            for (int i = 0; i < Effect.MemberExtraCond.Length; ++i)
            {
                if (Effect.MemberExtraCond[i] != 0)
                {
                    // Condition position i is mapped through ArenaUISystem.InverseIndex to a
                    // result row; any non-zero entry grants the extra percentages of that row's
                    // launcher-side stats.
                    int Index = ArenaUISystem.InverseIndex(i);
                    BattleUnit Unit = m_BattleResults[Index].GetUint(Effect.MyBrave);
                    Effect.GetMemberValue(true)[Index].AddValue(Unit.Att * (Temp.ExtraMemberAtk / 100f), EBattleValueType.EBVT_ATT);
                    Effect.GetMemberValue(true)[Index].AddValue(Unit.Def * (Temp.ExtraMemberDef / 100f), EBattleValueType.EBVT_DEF);
                    Effect.GetMemberValue(true)[Index].AddValue(Unit.Mag * (Temp.ExtraMemberMag / 100f), EBattleValueType.EBVT_MAG);

                }
            }
            // #### LOG
            if (BattleStage.m_IsShowLog)
            {
                string _Head = "ApplySkillEffect:我方需求附加能力, " + Effect.GetLogString();
                UnityEngine.Debug.Log(_Head);
            }
            // ####
        }

        //敵方需求附加能力
        if (Effect.EnemyExtraCond != null)
        {
            for (int i = 0; i < Effect.EnemyExtraCond.Length; ++i)
            {
                if (Effect.EnemyExtraCond[i] != 0)
                {
                    int Index = ArenaUISystem.InverseIndex(i);
                    // Mirrors the member case on the opposing side of each flagged row.
                    BattleUnit Unit = m_BattleResults[Index].GetUint(!Effect.MyBrave);
                    Effect.GetMemberValue(false)[Index].AddValue(Unit.Att * (Temp.ExtraEnemyAtk / 100f), EBattleValueType.EBVT_ATT);
                    Effect.GetMemberValue(false)[Index].AddValue(Unit.Def * (Temp.ExtraEnemyDef / 100f), EBattleValueType.EBVT_DEF);
                    Effect.GetMemberValue(false)[Index].AddValue(Unit.Mag * (Temp.ExtraEnemyMag / 100f), EBattleValueType.EBVT_MAG);
                }
            }

            // #### LOG
            if (BattleStage.m_IsShowLog)
            {
                string _Head = "ApplySkillEffect:敵方需求附加能力, " + Effect.GetLogString();
                UnityEngine.Debug.Log(_Head);
            }
            // ####
        }

        // #### LOG
        if (BattleStage.m_IsShowLog)
        {
            // Diagnostic dump of the launcher, the target, both totals and every row's buffers,
            // built only while logging is on.
            System.Text.StringBuilder _Builder = new System.Text.StringBuilder();
            if (Launcher.CardTemp != null)
            {
                _Builder.AppendLine("Launcher = " + Launcher.CardTemp.Name + " att " + Launcher.Att + " def " + Launcher.Def + " mag " + Launcher.Mag);
            }
            if (Target.CardTemp != null)
            {
                _Builder.AppendLine("Target = " + Target.CardTemp.Name + " att " + Target.Att + " def " + Target.Def + " mag " + Target.Mag);
            }

            if (Effect.SkillTemp != null)
            {
                _Builder.AppendLine("Effect ID = " + Effect.SkillTemp.ID + " " + Effect.SkillTemp.Context + ", MyValue " + Effect.GetMyValue(true) + " EnemyValue " + Effect.GetMyValue(false));
            }

            for (int i = 0; i < m_BattleResults.Count; ++i)
            {
                if (m_BattleResults[i].GetUint(Effect.MyBrave).CardTemp != null)
                {
                    _Builder.AppendLine("Member = " + m_BattleResults[i].GetUint(Effect.MyBrave).CardTemp.Name + " Value " + Effect.GetMemberValue(Effect.MyBrave)[i]);
                }
                if (m_BattleResults[i].GetUint(!Effect.MyBrave).CardTemp != null)
                {
                    _Builder.AppendLine("Enemy = " + m_BattleResults[i].GetUint(!Effect.MyBrave).CardTemp.Name + " Value " + Effect.GetMemberValue(!Effect.MyBrave)[i]);
                }
            }
            UnityEngine.Debug.Log("SkillEffect Log \n" + _Builder.ToString());
        }
        // ####

        if (bApply)
        {
            // Units change only when bApply is true, through plain AddValue; otherwise the call
            // just fills buffers for a later ApplySkillEffect(Effect) or ApplySkillEffectForRound.
            Launcher.AddValue(Effect.GetMyValue(true));
            Target.AddValue(Effect.GetMyValue(false));

            for (int i = 0; i < m_BattleResults.Count; ++i)
            {
                // Member buffers are indexed by row, so their length must cover
                // m_BattleResults.Count.
                m_BattleResults[i].GetUint(Effect.MyBrave).AddValue(Effect.GetMemberValue(true)[i]);
                m_BattleResults[i].GetUint(!Effect.MyBrave).AddValue(Effect.GetMemberValue(false)[i]);
            }
        }
        
        // #### LOG
        if (BattleStage.m_IsShowLog)
        {
            string _Head = "ApplySkillEffect:" + GetBattleResultsLogString();
            UnityEngine.Debug.Log(_Head);
        }
        // ####
    }

    /// <summary>
    /// Adds already computed buffers without recomputing them, using AddValueWithMinValue and
    /// without the null checks of the two-argument overload.
    /// </summary>
    public void ApplySkillEffect(SkillEffect Effect)
    {
        BattleUnit Launcher = GetLauncherUnit(Effect);
        BattleUnit Target = GetTargerUnit(Effect);

        Launcher.AddValueWithMinValue(Effect.GetMyValue(true));
        Target.AddValueWithMinValue(Effect.GetMyValue(false));

        for (int i = 0; i < m_BattleResults.Count; ++i)
        {
            m_BattleResults[i].GetUint(Effect.MyBrave).AddValueWithMinValue(Effect.GetMemberValue(true)[i]);
            m_BattleResults[i].GetUint(!Effect.MyBrave).AddValueWithMinValue(Effect.GetMemberValue(false)[i]);
        }

        // #### LOG
        if (BattleStage.m_IsShowLog)
        {
            string _Head = "ApplySkillEffect:" + GetBattleResultsLogString();
            UnityEngine.Debug.Log(_Head);
        }
        // ####
    }

    public string GetBattleResultsLogString()
    {
        // Produces one line per side, each unit prefixed with "i=" and its row number.
        string _LogString = string.Empty;

        _LogString += "\n";

        _LogString += "MyBrave,";

        for (int i = 0; i < m_BattleResults.Count; ++i)
        {
            _LogString += "i=" + i;
            _LogString += m_BattleResults[i].GetUint(true).GetLogString();
        }

        _LogString += "\n";

        _LogString += "Enemy,";

        for (int i = 0; i < m_BattleResults.Count; ++i)
        {
            _LogString += "i=" + i;
            _LogString += m_BattleResults[i].GetUint(false).GetLogString();
        }

        _LogString += "\n";

        return _LogString;
    }

    //戰鬥計算，rebuild用
    //所有戰鬥結算以BattleResult為主
    private System.Collections.Generic.List<BattleResult> m_BattleResultsForRound;

    /// <summary>
    /// A separate row list that is overwritten from the main list on every round application.
    /// </summary>
    public void SetBattleResultListForRound(System.Collections.Generic.List<BattleResult> TargetList)
    {
        m_BattleResultsForRound = TargetList;
    }

    public BattleUnit GetLauncherUnitForRound(SkillEffect TargetEffect)
    {
        return m_BattleResultsForRound[TargetEffect.Index].GetUint(TargetEffect.MyBrave);
    }

    public BattleUnit GetTargerUnitForRound(SkillEffect TargetEffect)
    {
        return m_BattleResultsForRound[TargetEffect.Index].GetUint(!TargetEffect.MyBrave);
    }

    //單一取unit
    private BattleUnit GetUnitForRound(SkillEffect TargetEffect, bool MyUnit)
    {
        return m_BattleResultsForRound[TargetEffect.Index].GetUint(MyUnit);
    }

    public void ApplySkillEffectForRound(SkillEffect Effect)
    {
        // 每次施放都聲明一個暫時區域以確保移動時數值正確
        {
            // Copies each unit's values from the main list first, so every call starts from the
            // main values instead of stacking on earlier round applications; the loop uses the
            // main list's count.
            for (int i = 0; i < m_BattleResults.Count; ++i)
            {
                m_BattleResultsForRound[i].GetUint(true).SetValue(m_BattleResults[i].GetUint(true).GetValue());
                m_BattleResultsForRound[i].GetUint(false).SetValue(m_BattleResults[i].GetUint(false).GetValue());                
            }
        }

        BattleUnit _Launcher = GetLauncherUnitForRound(Effect);
        BattleUnit _Target = GetTargerUnitForRound(Effect);

        // Buffers are used as they stand, so they must already be computed, for example by
        // ApplySkillEffect with bApply false.
        _Launcher.AddValueWithMinValue(Effect.GetMyValue(true));
        _Target.AddValueWithMinValue(Effect.GetMyValue(false));

        for (int i = 0; i < m_BattleResults.Count; ++i)
        {
            m_BattleResultsForRound[i].GetUint(Effect.MyBrave).AddValueWithMinValue(Effect.GetMemberValue(true)[i]);
            m_BattleResultsForRound[i].GetUint(!Effect.MyBrave).AddValueWithMinValue(Effect.GetMemberValue(false)[i]);
        }

        // #### LOG
        if (BattleStage.m_IsShowLog)
        {
            string _Head = "ApplySkillEffectForRound:" + GetBattleResultsForRoundLogString();
            UnityEngine.Debug.Log(_Head);
        }
        // ####
    }

    public string GetBattleResultsForRoundLogString()
    {
        string _LogString = string.Empty;

        _LogString += "\n";

        _LogString += "MyBrave,";

        for (int i = 0; i < m_BattleResultsForRound.Count; ++i)
        {
            _LogString += "i=" + i;
            _LogString += m_BattleResultsForRound[i].GetUint(true).GetLogString();
        }

        _LogString += "\n";

        _LogString += "Enemy,";

        for (int i = 0; i < m_BattleResultsForRound.Count; ++i)
        {
            _LogString += "i=" + i;
            _LogString += m_BattleResultsForRound[i].GetUint(false).GetLogString();
        }

        _LogString += "\n";

        return _LogString;
    }

    public BattleBase GetAttrib( bool _bMy, int nPartyIndex )
    {
        BattleBase _BaseValue = new BattleBase();

        // An out-of-range row logs an error and returns a fresh BattleBase instead of throwing.
        if( nPartyIndex < 0 || nPartyIndex >= m_BattleResults.Count )
        {
            UnityEngine.Debug.LogError( LOG_SCOPE + "GetAttrib:our of range, index=" + nPartyIndex );
            return _BaseValue;
        }
        
        _BaseValue.Att = m_BattleResults[nPartyIndex].GetUint( _bMy ).Att;
        _BaseValue.Def = m_BattleResults[nPartyIndex].GetUint( _bMy ).Def;
        _BaseValue.Mag = m_BattleResults[nPartyIndex].GetUint( _bMy ).Mag;
        
        return _BaseValue;
    }

    public BattleBase CalcTotalAttrib( bool _bMy )
    {
        BattleBase _BaseValue = new BattleBase();

        // Sums each attribute of one side over all rows, so ATT values of 10, 20 and 30 give 60;
        // an empty list returns a fresh BattleBase.
        int _nCount = m_BattleResults.Count;

        for( int i = 0; i < _nCount; ++i )
        {
            _BaseValue.Att += m_BattleResults[i].GetUint( _bMy ).Att;
            _BaseValue.Def += m_BattleResults[i].GetUint( _bMy ).Def;
            _BaseValue.Mag += m_BattleResults[i].GetUint( _bMy ).Mag;
        }
        
        return _BaseValue;
    }

}
