/*
 * Keeps one integer battle attribute on screen in a label and spawns floating pop-up texts when it
 * changes. Every value change goes through SetValue, which truncates the float to int, refreshes
 * the label and, when BattleStage logging is on, asks the parent frame to log. The pop-up path
 * clones the template BattleText and hands it the parent frame, the amount, the attribute type and
 * whether it should change the attribute. It then hides this slot's own label.
 */
using EntityLibrary;
using UI;
using UnityEngine;

public class BattleAttribSlot
{
    private const string LOG_SCOPE = "BattleAttribSlot:";

    private EBattleTextType m_eAttribType;

    int m_nCurrentValue;

    public UILabel m_CurrentValueLabel;

    public BattleInfoFrame m_ParentFrame;

    public BattleText m_AddBattleText;

    public EBattleTextType AttribType
    {
        set { m_eAttribType = value; }
    }

    public int CurrentValue
    {
        get { return m_nCurrentValue; }
    }

    public void SetInitValue( int nValue )
    {
        SetValue( nValue );
    }

    public void PlusValue( int nValue )
    {
        SetValue( m_nCurrentValue + nValue );
    }

    public void ReduceValue( float fValue )
    {
        // The float result is truncated toward zero in SetValue, so 10 minus 2.5 stores 7.
        SetValue( m_nCurrentValue - fValue );
    }

    public void ShowEffectAndSetValue( float fValue )
    {
        // A zero amount returns before anything is cloned, so no pop-up appears and the label
        // stays visible.
        if( fValue == 0 )
        {
            return;
        }

        _ShowPoptext( fValue, true );
    }

    public void ShowEffect( float fValue )
    {
        if (fValue == 0)
        {
            return;
        }

        _ShowPoptext(fValue, false);
    }

    private void _ShowPoptext( float fValue, bool bModifyAttrib )
    {
        GameObject _Obj = UIHelper.CloneUIObject(m_AddBattleText.gameObject);

        BattleText _PopText = _Obj.GetComponent<BattleText>();
        _PopText.ParentFrame = m_ParentFrame;
        _PopText.PlusValue = (int)fValue;
        _PopText.NeedModifyAttrib = bModifyAttrib;
        _PopText.AttribType = m_eAttribType;

        ShowAttribLabel( false );
    }

    public void ShowAttribLabel( bool bShow )
    {
        m_CurrentValueLabel.enabled = bShow;
    }

    public void SetValue( float fValue )
    {
        m_nCurrentValue = (int)fValue;
        m_CurrentValueLabel.text = m_nCurrentValue.ToString();

        if( BattleStage.m_IsShowLog )
        {
            m_ParentFrame.LogString();
        }
    }
}
