/*
 * Shows one side's battle stats (attack, defence and magic), each through a BattleAttribSlot that
 * Start wires to its value label and its pop-up BattleText. Callers set base values, reduce them,
 * or play an effect per stat from a BattleBase. When a pop-up BattleText is destroyed it calls
 * PoptextFinish, which shows the three labels again and, if asked, adds the pop-up's value to the
 * matching slot. Start wires the slots only if CheckGameObject passes; if it fails, the slots stay
 * unwired and the name label is not cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleInfoFrame : MonoBehaviour
{
    private const string LOG_SCOPE = "BattleInfoFrame:";

    /// <summary>
    /// Exactly five position markers are expected: CheckGameObject rejects any other count, and
    /// SetBattlePos shows one of them by index.
    /// </summary>
    public List<GameObject> BattlePosList;

    public UILabel NameLabel;
    public UILabel AttackLabel;
    public UILabel DefLabel;
    public UILabel MagLabel;

    public BattleText AddAttackBattleText;
    public BattleText AddDefBattleText;
    public BattleText AddMagBattleText;

    /// <summary>
    /// Each slot is created along with the frame but only wired to its labels in Start; the
    /// read-only properties below hand out these same instances.
    /// </summary>
    BattleAttribSlot m_AttackSlot = new BattleAttribSlot();
    BattleAttribSlot m_DefenceSlot = new BattleAttribSlot();
    BattleAttribSlot m_MagicSlot = new BattleAttribSlot();

    public BattleAttribSlot AttackSlot { get { return m_AttackSlot; } }
    public BattleAttribSlot DefenceSlot { get { return m_DefenceSlot; } }
    public BattleAttribSlot MagicSlot { get { return m_MagicSlot; } }

    // Use this for initialization
    void Start()
    {
        // 檢參考的UI是否有問題
        if (!CheckGameObject())
        {
            // Returning here leaves every slot without its type, labels or parent frame.
            return;
        }

        // Each slot gets its attribute type, the label for its current value, its pop-up text and
        // a back-reference to this frame.
        m_AttackSlot.AttribType = EBattleTextType.EBTT_Attack;
        m_AttackSlot.m_CurrentValueLabel = AttackLabel;
        m_AttackSlot.m_AddBattleText = AddAttackBattleText;
        m_AttackSlot.m_ParentFrame = this;
        m_DefenceSlot.AttribType = EBattleTextType.EBTT_Defence;
        m_DefenceSlot.m_CurrentValueLabel = DefLabel;
        m_DefenceSlot.m_AddBattleText = AddDefBattleText;
        m_DefenceSlot.m_ParentFrame = this;
        m_MagicSlot.AttribType = EBattleTextType.EBTT_Magic;
        m_MagicSlot.m_CurrentValueLabel = MagLabel;
        m_MagicSlot.m_AddBattleText = AddMagBattleText;
        m_MagicSlot.m_ParentFrame = this;

        // 初始值
        SetInitValue(0, 0, 0);

        // The name label is cleared only when the check passed; the three slots were given zero
        // just above.
        NameLabel.text = string.Empty;
    }

    // 参考的UI是否有问题
    // begin

    bool CheckGameObject()
    {
        string kLogName = LOG_SCOPE;
        // Unity's bool test on objects treats an unassigned or destroyed component as false, so
        // each !Label catches both cases; any failure is logged once and the frame stays unwired.
        if (BattlePosList.Count != 5 ||
            !NameLabel ||
            !AttackLabel ||
            !DefLabel ||
            !MagLabel ||
            !AddAttackBattleText ||
            !AddDefBattleText ||
            !AddMagBattleText)
        {
            Debug.LogError(kLogName + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
        return true;
    }

    // 参考的UI是否有问题
    // end

    // Update is called once per frame
    void Update()
    {

    }

    // 初始值
    public void SetInitValue(int nAttack, int nDefence, int nMagic)
    {
        m_AttackSlot.SetInitValue(nAttack);
        m_DefenceSlot.SetInitValue(nDefence);
        m_MagicSlot.SetInitValue(nMagic);
    }
    public void SetInitValue(BattleBase SourceData)
    {
        // The three BattleBase stats are cast to int and passed to the int overload above.
        SetInitValue((int)SourceData.Att, (int)SourceData.Def, (int)SourceData.Mag);
    }

    // 减值
    public void ReduceValue(BattleBase SourceData)
    {
        m_AttackSlot.ReduceValue(SourceData.Att);
        m_DefenceSlot.ReduceValue(SourceData.Def);
        m_MagicSlot.ReduceValue(SourceData.Mag);
    }

    // 加值
    public void ShowEffectAndSetValue(BattleBase SourceData)
    {
        // Each slot receives its own stat from SourceData; the summary log below is written only
        // when BattleStage.m_IsShowLog is on.
        m_AttackSlot.ShowEffectAndSetValue(SourceData.Att);
        m_DefenceSlot.ShowEffectAndSetValue(SourceData.Def);
        m_MagicSlot.ShowEffectAndSetValue(SourceData.Mag);

        // log
        if (BattleStage.m_IsShowLog)
        {
            string kLogName = LOG_SCOPE + "ShowEffectAndSetValue:";
            string kLogString = kLogName + "plus value:" + GetApplyEffectLogString(SourceData);
            Debug.Log(kLogString);
        }
    }


    public void ShowEffect(BattleBase SourceData)
    {
        m_AttackSlot.ShowEffect(SourceData.Att);
        m_DefenceSlot.ShowEffect(SourceData.Def);
        m_MagicSlot.ShowEffect(SourceData.Mag);

        // log
        if (BattleStage.m_IsShowLog)
        {
            // This log uses the same ShowEffectAndSetValue tag as the method above, and only the
            // "plus value:" text tells the two apart.
            string kLogName = LOG_SCOPE + "ShowEffectAndSetValue:";
            string kLogString = kLogName + GetApplyEffectLogString(SourceData);
            Debug.Log(kLogString);
        }
    }


    // remove old label->new-> show new label

    public void PoptextFinish(EBattleTextType eType, bool bModify, int nPlusValue)
    {
        // All three labels are shown again before anything else, so they reappear even when
        // bModify is false and no value changes.
        m_AttackSlot.ShowAttribLabel(true);
        m_DefenceSlot.ShowAttribLabel(true);
        m_MagicSlot.ShowAttribLabel(true);

        if (!bModify)
        {
            return;
        }

        // Only the slot named by eType is changed. For example, EBTT_Defence with 7 adds 7 to the
        // defence slot, while any other type is only logged as an error.
        switch (eType)
        {
            case EBattleTextType.EBTT_Attack:
                m_AttackSlot.PlusValue(nPlusValue);
                break;
            case EBattleTextType.EBTT_Defence:
                m_DefenceSlot.PlusValue(nPlusValue);
                break;
            case EBattleTextType.EBTT_Magic:
                m_MagicSlot.PlusValue(nPlusValue);
                break;
            default:
                Debug.LogError("BattleInfoFrame:ShowEffectAndSetValue:out of range, type=" + eType);
                break;
        }
    }

    public void ShowUI(bool bShow)
    {
        gameObject.SetActive(bShow);
    }

    public void SetBattlePos(int nIndex)
    {

        for (int i = 0; i < BattlePosList.Count; i++)
        {

            // Only the entry at nIndex stays active; an index outside 0..Count-1, such as -1,
            // turns every marker off.
            BattlePosList[i].SetActive(i == nIndex);
        }
    }

    public string GetApplyEffectLogString(BattleBase BattleBase)
    {
        string kLogString = string.Empty;
        // The BattleBase text is wrapped in line breaks so it sits on its own line inside the
        // caller's log message.
        kLogString += "\n";
        kLogString += "BattleBase=" + BattleBase.GetLogString();
        kLogString += "\n";
        return kLogString;
    }
    public void LogString()
    {
        string kLogName = LOG_SCOPE + "LogString:";
        string kLogString = string.Empty;
        // Writes one line such as atk=12_def=8_mag=3 from the slots' current values.
        kLogString += "atk=" + m_AttackSlot.CurrentValue;
        kLogString += "_";
        kLogString += "def=" + m_DefenceSlot.CurrentValue;
        kLogString += "_";
        kLogString += "mag=" + m_MagicSlot.CurrentValue;
        Debug.Log(kLogName + kLogString);
    }
}
