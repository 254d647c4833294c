/*
 * Holds the three battle stats (attack, defense and magic) as floats, and lets callers add, copy,
 * subtract, read and log them. Single-value adds round the input up to a whole number first, while
 * adds from another BattleBase keep fractions. AddValueWithMinValue clamps each sum at zero.
 * GetValue() and operator - return fresh instances, so changing their results leaves the source
 * untouched.
 */
using UnityEngine;
using EntityLibrary;

/// <summary>
/// 戦鬥基本數値
/// </summary>
public class BattleBase
{

    public float Att;
    public float Def;
    public float Mag;

    public BattleBase()
    {
        Att = 0;
        Def = 0;
        Mag = 0;
    }

    public void ClearValue()
    {
        Att = 0;
        Def = 0;
        Mag = 0;
    }

    /// <summary>
    /// Bit positions 0, 1 and 2 of Flag each select Att, Def or Mag independently. One call can
    /// raise several stats by the same amount, or none if no checked bit is set.
    /// </summary>
    public void AddFlagValue(float Value, int Flag)
    {
        // Ceil rounds toward positive infinity, so 2.1 becomes 3 and -2.7 becomes -2 before being
        // added.
        float tmepValue = (int)Mathf.Ceil(Value);

        if (QuamezoHelper.IsBitSet(Flag, 0))
        {
            Att += tmepValue;
        }

        if (QuamezoHelper.IsBitSet(Flag, 1))
        {
            Def += tmepValue;
        }

        if (QuamezoHelper.IsBitSet(Flag, 2))
        {
            Mag += tmepValue;
        }
    }

    public string GetLogString()
    {
        string result = "[";
        result += Att;
        result += "_" + Def;
        result += "_" + Mag;
        result += "]";

        return result;
    }

    /// <summary>
    /// Clamps a stat at zero in place; values of zero or more pass unchanged.
    /// </summary>
    void _ComputeMinValue(ref float fValue)
    {
        if (fValue < 0)
        {
            fValue = 0;
        }
    }

    /// <summary>
    /// A value type not matched below adds nothing.
    /// </summary>
    public void AddValue(float Value, EBattleValueType ValueType)
    {
        float fTempValue = (int)Mathf.Ceil(Value);
        if (ValueType == EBattleValueType.EBVT_ATT)
        {
            Att += fTempValue;
        }
        else if (ValueType == EBattleValueType.EBVT_DEF)
        {
            Def += fTempValue;
        }
        else if(ValueType == EBattleValueType.EBVT_MAG)
        {
            Mag += fTempValue;
        }
    }

    /// <summary>
    /// An unmatched type returns 0, which cannot be told apart from a real zero stat.
    /// </summary>
    public float GetValue(EBattleValueType ValueType)
    {
        if (ValueType == EBattleValueType.EBVT_ATT)
        {
            return Att;
        }
        else if (ValueType == EBattleValueType.EBVT_DEF)
        {
            return Def;
        }
        else if (ValueType == EBattleValueType.EBVT_MAG)
        {
            return Mag;
        }

        return 0;
    }

    /// <summary>
    /// Unlike the float overload, this adds the other values unrounded and allows negative results.
    /// </summary>
    public void AddValue(BattleBase Values)
    {
        Att += Values.Att;
        Def += Values.Def;
        Mag += Values.Mag;
    }

    public void SetValue(BattleBase Values)
    {
        Att = Values.Att;
        Def = Values.Def;
        Mag = Values.Mag;
    }

    public BattleBase GetValue()
    {
        BattleBase tempValue = new BattleBase();

        tempValue.Att = Att;
        tempValue.Def = Def;
        tempValue.Mag = Mag;
        return tempValue;
    }

    /// <summary>
    /// Each stat is clamped right after its own sum, so Att 5 plus -8 gives 0, not -3.
    /// </summary>
    public void AddValueWithMinValue(BattleBase Values)
    {
        Att += Values.Att;
        _ComputeMinValue(ref Att);

        Def += Values.Def;
        _ComputeMinValue(ref Def);

        Mag += Values.Mag;
        _ComputeMinValue(ref Mag);
    }

    public override string ToString()
    {
        return "Att = " + Att + ",Def = " + Def + " ,Mag = " + Mag;
    }
    /// <summary>
    /// Componentwise difference with no clamping, e.g. (10,4,0) minus (3,6,0) gives (7,-2,0).
    /// </summary>
    public static BattleBase operator -(BattleBase a, BattleBase b)
    {
        BattleBase tempValue = new BattleBase();

        tempValue.Att =  a.Att - b.Att;
        tempValue.Def = a.Def - b.Def;
        tempValue.Mag = a.Mag - b.Mag;
        return tempValue;
    }
}
