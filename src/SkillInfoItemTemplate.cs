/*
 * Fills one skill row for a card: it looks up the skill at a given index through GameClient,
 * resolves its CardSkillTemplate, and writes the name, type icon, grade badge, lock mask and a
 * multi-line description. OnShowSkillInfoItemTemplateUI stores the card and index and resets the
 * row when the slot holds no skill (template id 0). It then runs the base-class checks, and
 * ReflashUI re-reads the skill data and draws the row.
 */
using UnityEngine;
using System;
using LitJson;
using EntityLibrary;

public class SkillInfoItemTemplate : QuamezoItemUI
{
    public const string LOG_SCOPE = "SkillInfoItemTemplate:";

    static bool m_IsShowLog = false;

    /// <summary>
    /// Stored by the show call and read back by ReflashUI, which fetches the skill again from these
    /// two values.
    /// </summary>
    APIResult.CardsData m_CardsData;
    int m_SkillIndex;

    //显示或者隐藏UI相关
    public UILabel m_SkillNameUILabel;
    public UISprite m_SkillTypeUISprite;
    public UILabel m_SkillContentUILabel;
    public UISprite m_MaskUISprite;

    public ABUI2DSpriteRenderer m_SkillABUI2DSpriteRenderer;

    void Start()
    {
    }

    /////////////////////////////////程式區//////////////////////////////////////
    public override void InitByAwake()
    {
    }

    public override bool CheckGameObject()
    {
        //Check UIButton Or UISprite Or UILabel 
        string CurScope = LOG_SCOPE;

        if (m_IsShowLog)
        {
            Debug.Log(CurScope);
        }

        // Only these three widgets are required, matching the three that DefaultUI hides.
        if (!m_SkillNameUILabel || !m_SkillContentUILabel || !m_SkillABUI2DSpriteRenderer)
        {
            Debug.LogError(CurScope + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    public override bool CheckData()
    {
        //Check Data
        string CurScope = LOG_SCOPE;

        if (m_IsShowLog)
        {
            Debug.Log(CurScope);
        }

        if (m_CardsData == null)
        {
            Debug.LogError(CurScope + "Data == null");
            return false;
        }

        return true;
    }

    public override void DefaultUI()
    {
        string CurScope = LOG_SCOPE;

        if (m_IsShowLog)
        {
            Debug.Log(CurScope);
        }

        if(!CheckGameObject())
        {
            return;
        }

        m_SkillNameUILabel.gameObject.SetActive(false);
        m_SkillContentUILabel.gameObject.SetActive(false);
        m_SkillABUI2DSpriteRenderer.gameObject.SetActive(false);
    }

    public override void DefaultParameter()
    {
    }


    public void OnShowSkillInfoItemTemplateUI(APIResult.CardsData F_CardsData, int SkillIndex)
    {
        string CurScope = LOG_SCOPE;

        if (m_IsShowLog)
        {
            Debug.Log(CurScope + "F_CardsData:" + F_CardsData + ", SkillIndex:" + SkillIndex);
        }

        //资料储存
        m_CardsData = F_CardsData;
        m_SkillIndex = SkillIndex;

        //防呆
        uint CardSkillTemplateID = 0;
        int Level = 0;
        int SkillExp = 0;

        GameClient.GetGameClient().GetSkillData(m_CardsData, m_SkillIndex, out CardSkillTemplateID, out Level, out SkillExp);

        // Template id 0 means the slot has no skill; the row is hidden rather than treated as an
        // error.
        if (CardSkillTemplateID == 0)
        {
            DefaultUI();
            return;
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        ReflashUI();
    }

    private void ReflashUI()
    {
        string CurScope = LOG_SCOPE;

        if (m_IsShowLog)
        {
            Debug.Log(CurScope);
        }

        uint CardSkillTemplateID = 0;
        int Level = 0;
        int SkillExp = 0;

        // Fetched again rather than cached, so a redraw depends only on m_CardsData and
        // m_SkillIndex.
        GameClient.GetGameClient().GetSkillData(m_CardsData, m_SkillIndex, out CardSkillTemplateID, out Level, out SkillExp);

        CardSkillTemplate _CardSkillTemplate = TableManager.GetCardSkillTemplate(CardSkillTemplateID);

        // A missing template logs and leaves every widget unchanged.
        if (_CardSkillTemplate == null)
        {
            Debug.LogError(CurScope + "_CardSkillTemplate is null, ID=" + CardSkillTemplateID);
            return;
        }

        //UnlockGrade
        if (m_CardsData.LvType >= (int)QuamezoHelper.GetUnlockGrade(m_SkillIndex))
        {
            // The mask stays hidden once the card grade reaches the unlock grade for this index
            // (for example LvType 3 against an unlock grade of 2); below that, the row is masked.
            m_MaskUISprite.gameObject.SetActive(false);
        }
        else
        {
            m_MaskUISprite.gameObject.SetActive(true);
        }


        m_SkillNameUILabel.gameObject.SetActive(true);
        // The name is prefixed with the level text and a space.
        m_SkillNameUILabel.text = QuamezoHelper.GetLvString((uint)Level) + " " + _CardSkillTemplate.Name;

        UIHelper.ChangePicAndMakePixelPerfect(m_SkillTypeUISprite, _CardSkillTemplate.TypePic, true);

        m_SkillABUI2DSpriteRenderer.gameObject.SetActive(true);
        // The badge follows the unlock grade of this index, not the card's current grade.
        m_SkillABUI2DSpriteRenderer.SpriteName = QuamezoHelper.GetPicABCES(QuamezoHelper.GetUnlockGrade(m_SkillIndex));

        string Condition = string.Empty;
        // LaunchTime 1 or 2 selects a condition text; any other value leaves it empty.
        if (_CardSkillTemplate.LaunchTime == 1)
        {
            Condition = StringTranslator.GetText("CARD_SKILL_CONDITION1");
        }

        if (_CardSkillTemplate.LaunchTime == 2)
        {
            Condition = StringTranslator.GetText("CARD_SKILL_CONDITION2");
        }

        string DeadState = string.Empty;
        // The dead-state text is added when the flag bit is clear; the HP text below follows the
        // same rule.
        if ((_CardSkillTemplate.Flags & (uint)QuamezoDatabaseDefine.QuamezoDatabaseCardSkillFlagType.ECSFT_CONDITION_DEAD) == 0)
        {
            DeadState = string.Format("{0}", StringTranslator.GetText("CARD_SKILL_CONDITION3"));
        }

        string HpState = string.Empty;
        if ((_CardSkillTemplate.Flags & (uint)QuamezoDatabaseDefine.QuamezoDatabaseCardSkillFlagType.ECSFT_CONDITION_HP_MIN) == 0)
        {
            HpState = string.Format("{0}", StringTranslator.GetText("CARD_SKILL_CONDITION4"));
        }

        // The displayed probability is the template Probability plus the skill Level; for example,
        // 10 + 3 gives "13".
        string Probability = StringTranslator.GetText("CARD_SKILL_CONDITION5", (_CardSkillTemplate.Probability + Level).ToString());
        string RequireContext = string.Empty;

        // Each of the four requirement lookups adds its Context plus a newline only when its id
        // resolves, in the order enemy team, member team, enemy single, member single.
        if (TableManager.GetSkillCondTeamTemplate(_CardSkillTemplate.EnemyTeamRequire) != null)
        {
            RequireContext = RequireContext + TableManager.GetSkillCondTeamTemplate(_CardSkillTemplate.EnemyTeamRequire).Context + "\n";
        }

        if (TableManager.GetSkillCondTeamTemplate(_CardSkillTemplate.MemberTeamRequire) != null)
        {
            RequireContext = RequireContext + TableManager.GetSkillCondTeamTemplate(_CardSkillTemplate.MemberTeamRequire).Context + "\n";
        }


        if (TableManager.GetSkillCondSingleTemplate(_CardSkillTemplate.EnemySingleRequire) != null)
        {
            RequireContext = RequireContext + TableManager.GetSkillCondSingleTemplate(_CardSkillTemplate.EnemySingleRequire).Context + "\n";
        }

        if (TableManager.GetSkillCondSingleTemplate(_CardSkillTemplate.MemberSingleRequire) != null)
        {
            RequireContext = RequireContext + TableManager.GetSkillCondSingleTemplate(_CardSkillTemplate.MemberSingleRequire).Context + "\n";
        }

        string Context = _CardSkillTemplate.Context;
        // Condition, dead and HP texts run together on the first line, followed by the
        // probability, the requirement block (already newline-terminated when non-empty) and the
        // skill's own Context.
        string result = string.Format("{0}{1}{2}\n{3}\n{4}\n{5}", Condition, DeadState, HpState, Probability, RequireContext, Context);
        m_SkillContentUILabel.gameObject.SetActive(true);
        m_SkillContentUILabel.text = result;
    }
}
