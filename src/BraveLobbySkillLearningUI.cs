/*
 * Drives the screen where one skill slot on a card is replaced by a skill taken from a second card
 * picked in the lounge. OnShowBraveLobbySkillLearningUI loads the current card from
 * m_SkillLearningServerCardID and calls ReflashUI. ReflashUI picks up the lounge selection,
 * rebuilds the preview through AddCrad, then fills skill names with SkillInfo and cost figures
 * with LearningInfo. The arrow handlers move the two slot indices through their wrapping,
 * validating setters and refresh again. SkillInfo and LearningInfo leave m_NowSkillID,
 * m_NewSkillID, m_PayGold and m_SuccessPerCent behind, and OnClickYesUIButton reads them, runs
 * three duplicate checks and the optional protection cost check, then hands the request to the
 * skill learning message UI.
 */
using EntityLibrary;
using System;
using UnityEngine;

public class BraveLobbySkillLearningUI : QuamezoItemUI
{
    public const string LOG_SCOPE = "BraveLobbySkillLearningUI:";
    /// <summary>
    /// Number of skill slots per card; both indices wrap within 0 to SkillMax - 1, and the
    /// duplicate checks walk this many slots.
    /// </summary>
    private const int SkillMax = 3;
    /// <summary>
    /// Gates every Debug.Log trace in this class; while it is false only the Debug.LogError
    /// messages are printed.
    /// </summary>
    static private bool m_IsShowLog = false;

    public enum EMode
    {
        EM_SELECT,
        EM_CHECK,
    };

    /// <summary>
    /// Taken from LobbyStage when the screen opens; it supplies the lounge selection, the preview
    /// template and the return path for the No button.
    /// </summary>
    private BraveLobbyUI m_BraveLobbyUI;

    [HideInInspector]
    public int m_SkillLearningServerCardID;
    /// <summary>
    /// m_NowCardsData is the card receiving the skill and m_NewCardsData the lounge card the skill
    /// comes from; the latter is null whenever CheckSelectOnlyOneCardByLounge returns false.
    /// </summary>
    private APIResult.CardsData m_NowCardsData;
    private APIResult.CardsData m_NewCardsData;
    private int m_NowSkillIndex;
    private int m_NewSkillIndex;
    /// <summary>
    /// Skill IDs found at the two indices by the last SkillInfo pass; 0 is recorded when a side has
    /// no card, and OnClickYesUIButton refuses to proceed while either is 0.
    /// </summary>
    private int m_NowSkillID;
    private int m_NewSkillID;
    /// <summary>
    /// Cost and success rate computed by LearningInfo and passed unchanged to the message UI on
    /// confirmation.
    /// </summary>
    private int m_PayGold;
    private int m_SuccessPerCent;

    public GameObject m_Target;
    public UILabel m_PayCountUILabel;
    public UILabel m_PayTimesUILabel;
    public UIToggle m_ProtectionUICheckbox;
    public UILabel m_SuccessUILabel;
    public UILabel m_WalletCountUILabel;
    public UILabel m_NowSkillNameUILabel;
    public UISprite m_NowSkillTypeUISprite;
    public UILabel m_NewSkillNameUILabel;
    public UISprite m_NewSkillTypeUISprite;
    public UIButton m_YesUIButton;
    public UISprite m_YesUISprite;

    /// <summary>
    /// Slot index on the current card. The setter ignores the request when there is no card or the
    /// card's LvType is below the unlock grade of the requested index; this test sees the raw
    /// request, such as 3 or -1 from the arrow buttons, before wrapping.
    /// </summary>
    private int NowSkillIndex
    {
        get
        {
            return m_NowSkillIndex;
        }
        set
        {
            if (m_NowCardsData == null
            || m_NowCardsData.LvType < (int)QuamezoHelper.GetUnlockGrade(value))
            {
                return;
            }

            int oldValue = m_NowSkillIndex;
            m_NowSkillIndex = value;

            // Wraps the index: from slot 2 a step right gives 3 and lands on 0, and from slot 0 a
            // step left gives -1 and lands on 2.
            if (m_NowSkillIndex > SkillMax - 1)
            {
                m_NowSkillIndex = 0;
            }
            if (m_NowSkillIndex < 0)
            {
                m_NowSkillIndex = SkillMax - 1;
            }

            // A slot the game client reports as invalid, or one holding skill ID 0, restores the
            // previous index, so a step onto such a slot leaves the index where it was instead of
            // moving past it.
            if (GameClient.GetGameClient().CheckSkillDataIndex(m_NowCardsData, m_NowSkillIndex) == false)
            {
                m_NowSkillIndex = oldValue;
                return;
            }

            uint skillID;
            int addValue;
            int plus;
            GameClient.GetGameClient().GetSkillData(m_NowCardsData, m_NowSkillIndex, out skillID, out addValue, out plus);
            if (skillID == 0)
            {
                m_NowSkillIndex = oldValue;
                return;
            }
        }
    }

    /// <summary>
    /// Slot index on the lounge card the skill is taken from. It runs the same unlock, wrap and
    /// slot checks as NowSkillIndex and also requires the skill's template to exist and pass the
    /// Flags test below.
    /// </summary>
    private int NewSkillIndex
    {
        get
        {
            return m_NewSkillIndex;
        }
        set
        {
            string scopeStr = "BraveLobbySkillLearningUI:NewSkillIndex_set:";
            if (m_NewCardsData == null
            || m_NewCardsData.LvType < (int)QuamezoHelper.GetUnlockGrade(value))
            {
                return;
            }

            int oldValue = m_NewSkillIndex;
            m_NewSkillIndex = value;

            if (m_NewSkillIndex > SkillMax - 1)
            {
                m_NewSkillIndex = 0;
            }
            if (m_NewSkillIndex < 0)
            {
                m_NewSkillIndex = SkillMax - 1;
            }

            if (GameClient.GetGameClient().CheckSkillDataIndex(m_NewCardsData, m_NewSkillIndex) == false)
            {
                m_NewSkillIndex = oldValue;
                return;
            }

            uint skillID;
            int addValue;
            int plus;
            GameClient.GetGameClient().GetSkillData(m_NewCardsData, m_NewSkillIndex, out skillID, out addValue, out plus);
            if (skillID == 0)
            {
                m_NewSkillIndex = oldValue;
                return;
            }

            CardSkillTemplate pCardSkillTemplate = TableManager.GetCardSkillTemplate(skillID);
            // A missing template logs an error and returns with the new index kept, since no
            // restore happens on this path.
            if (pCardSkillTemplate == null)
            {
                Debug.LogError(scopeStr+"_CardSkillTemplate is null, id="+skillID);
                return;
            }

            // A skill whose template lacks bit 8 in Flags is not accepted. If the index did not
            // move, as when AddCrad resets an index that was already 0, it tries the next slot
            // through this setter, so the screen leaves the rejected skill only if that slot passes
            // the checks. Otherwise the previous index is restored.
            if ((pCardSkillTemplate.Flags & 8u) == 0)
            {
                if (m_NewSkillIndex == oldValue)
                {
                    Debug.LogError(scopeStr + "learn fail, Flags:" + pCardSkillTemplate.Flags + ", _NewSkillID:" + skillID + ", m_NewSkillIndex:" + m_NewSkillIndex);
                    // Example: AddCrad sets 0 while the index is already 0 and slot 0 fails the
                    // Flags test, so this call tries 1. If slot 1 also fails, that nested call
                    // sees oldValue 0 and a different index, restores 0 and stops, so at most one
                    // extra slot is tried.
                    NewSkillIndex = m_NewSkillIndex + 1;
                }
                else
                {
                    m_NewSkillIndex = oldValue;
                }
                return;
            }
        }
    }
    //--------------------------------------------------------------------------
    void Start()
    {
    }

    //--------------------------------------------------------------------------
    void Update()
    {

        // Runs each frame: the confirm button is enabled and drawn in the default color only while
        // at least one lounge card is checked, and is disabled and translucent when none is. When
        // the lounge list is null the button keeps its last state.
        if (m_BraveLobbyUI != null
        && m_BraveLobbyUI.GetCheckCardsByLounge()!= null)
        {
            if (m_BraveLobbyUI.GetCheckCardsByLounge().Count != 0)
            {
                m_YesUIButton.enabled = true;
                m_YesUISprite.color = UIHelper.m_DefaultColor;
            }
            else
            {
                m_YesUIButton.enabled = false;
                m_YesUISprite.color = UIHelper.m_Translucent;
            }
        }
    }

    //Init-------------------------------------------------------------------------
    public override void InitByAwake()
    {
    }

    //CheckGameObject--------------------------------------------------------------
    public override bool CheckGameObject()
    {
        string scopeStr = LOG_SCOPE;
        if (m_IsShowLog)
        {
            Debug.Log(scopeStr);
        }

        // Requires the ten labels, sprites, toggle and target assigned in the Inspector; DefaultUI
        // stops early when any of them is missing.
        if (!m_Target ||
        !m_PayCountUILabel ||
        !m_PayTimesUILabel ||
        !m_ProtectionUICheckbox ||
        !m_SuccessUILabel ||
        !m_WalletCountUILabel ||
        !m_NowSkillNameUILabel ||
        !m_NowSkillTypeUISprite ||
        !m_NewSkillNameUILabel ||
        !m_NewSkillTypeUISprite)
        {
            Debug.LogError(scopeStr + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    //CheckData--------------------------------------------------------------------
    public override bool CheckData()
    {
        string scopeStr = LOG_SCOPE;
        if (m_IsShowLog)
        {
            Debug.Log(scopeStr);
        }

        // All three must be set: the server card ID by the caller, and the two references by
        // OnShowBraveLobbySkillLearningUI.
        if (m_SkillLearningServerCardID == 0
        || m_NowCardsData == null
        || m_BraveLobbyUI == null)
        {
            Debug.LogError(scopeStr + "Data == null");
            return false;
        }

        return true;
    }

    //DefaultUI--------------------------------------------------------------------
    public override void DefaultUI()
    {
        string scopeStr = LOG_SCOPE;
        if (m_IsShowLog)
        {
            Debug.Log(scopeStr);
        }

        if (!CheckGameObject())
        {
            return;
        }

        // Clears only the cost, attempts, success and new-skill displays; the current skill name
        // and the wallet count keep their text until the next refresh.
        m_PayCountUILabel.text = string.Empty;
        m_PayTimesUILabel.text = string.Empty;
        m_SuccessUILabel.text = string.Empty;

        m_NewSkillNameUILabel.text = string.Empty;
        m_NewSkillTypeUISprite.spriteName = string.Empty;
    }
    //DefaultParameter--------------------------------------------------------------------
    public override void DefaultParameter()
    {
    }

    //OnShowBraveLobbySkillLearningUI-------------------------------------------------

    public void OnShowBraveLobbySkillLearningUI()
    {
        string scopeStr = "BraveLobbySkillLearningUI:OnShowBraveLobbySkillLearningUI:";
        if (m_IsShowLog)
        {
            Debug.Log(scopeStr);
        }

        // Both fields that CheckData tests are assigned before the IsCheckSuccess gate below; a
        // card ID that finds no data logs an error and leaves the screen unrefreshed.
        m_NowCardsData = GameClient.GetGameClient().FindCardsData(m_SkillLearningServerCardID);
        if (m_NowCardsData == null)
        {
            Debug.LogError(scopeStr+"m_NowCardsData is null, id="+ m_SkillLearningServerCardID);
            return;
        }

        m_BraveLobbyUI = LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI;
        if (!IsCheckSuccess(true))
        {
            return;
        }

        ReflashUI();
    }

    //OnClickNowLeftUIButton----------------------------------------------------------

    public void OnClickNowLeftUIButton()
    {
        string scopeStr = "BraveLobbySkillLearningUI:OnClickNowLeftUIButton, ";
        if (m_IsShowLog)
        {
            Debug.Log(scopeStr);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        // The prefix decrement reads the index and passes one less to the setter, which wraps it
        // or rejects the move; ReflashUI then redraws from whatever index remains.
        --NowSkillIndex;

        ReflashUI();
    }

    //OnClickNowRightUIButton---------------------------------------------------------

    public void OnClickNowRightUIButton()
    {
        string scopeStr = "BraveLobbySkillLearningUI:OnClickNowRightUIButton, ";
        if (m_IsShowLog)
        {
            Debug.Log(scopeStr);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        ++NowSkillIndex;

        ReflashUI();
    }

    //OnClickNewLeftUIButton----------------------------------------------------------

    public void OnClickNewLeftUIButton()
    {
        string scopeStr = "BraveLobbySkillLearningUI:OnClickNewLeftUIButton, ";
        if (m_IsShowLog)
        {
            Debug.Log(scopeStr);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        // A target slot that fails the unlock, slot or Flags checks leaves the index unchanged, so
        // a click may not change the shown skill.
        --NewSkillIndex;

        ReflashUI();
    }

    //OnClickNewRightUIButton---------------------------------------------------------

    public void OnClickNewRightUIButton()
    {
        string scopeStr = "BraveLobbySkillLearningUI:OnClickNewRightUIButton, ";
        if (m_IsShowLog)
        {
            Debug.Log(scopeStr);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        ++NewSkillIndex;

        ReflashUI();
    }

    //OnClickYesUIButton--------------------------------------------------------------

    public void OnClickYesUIButton()
    {
        string scopeStr = "BraveLobbySkillLearningUI:OnClickYesUIButton, ";
        if (m_IsShowLog)
        {
            Debug.Log(scopeStr);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }
        
        // Both IDs come from the last SkillInfo pass, which records 0 for a side without a card.
        if (m_NowSkillID == 0 || m_NewSkillID == 0)
        {
            Debug.LogError("m_NowSkillID == 0 || m_NewSkillID == 0");
            return;
        }

        // The three checks run in this order and stop at the first hit; a repeated ID gets
        // WARNING1, while a repeated skill class and a third skill of one type share the WARNING2
        // message.
        if (IsRepeatSkillID())
        {
            Main.GetInstance().ShowStringTableMessageBox("CARD_SKILLCHANGE_WARNING1");
            return;
        }

        if (IsRepeatSkilSkillClass())
        {
            Main.GetInstance().ShowStringTableMessageBox("CARD_SKILLCHANGE_WARNING2");
            return;
        }

        if (IsRepeatThreeSkillType())
        {
            Main.GetInstance().ShowStringTableMessageBox("CARD_SKILLCHANGE_WARNING2");
            return;
        }

        // istGuarantee is 1 only when the protection toggle is on. Only then is the count of item
        // ID 2 checked against the SkillProtect cost for the current card's CardId and LvType, and
        // the method stops here when CheckItemIsEnoughAndShowErrorMsg returns false.
        int istGuarantee = 0;
        if (m_ProtectionUICheckbox.value)
        {
            istGuarantee = 1;

            LVTypeStarValTemplate tLVTypeStarValTemplate = QuamezoHelper.GetLVTypeStarValTemplate(m_NowCardsData.CardId, m_NowCardsData.LvType);
            if (tLVTypeStarValTemplate == null)
            {
                Debug.LogError(scopeStr+"_LVTypeStarValTemplate is null, cardid="+ m_NowCardsData.CardId+", lv="+ m_NowCardsData.LvType);
                return;
            }
            if (!QuamezoHelper.CheckItemIsEnoughAndShowErrorMsg(2, (int)tLVTypeStarValTemplate.SkillProtect))
            {
                return;
            }
        }

        // NowSkillIndex and NewSkillIndex are read through their getters, so the indices passed
        // are the ones last accepted by the setters, alongside the rate and cost from
        // LearningInfo.
        LobbyStage.GetInstance().m_SkillLearningMsgUI.OnShowSkillLearningMsgUI(m_NowCardsData.Id, m_NowSkillID, NowSkillIndex, m_NewCardsData.Id, m_NewSkillID, NewSkillIndex, m_SuccessPerCent, istGuarantee, m_PayGold);
        TownUI.NeedMissionAPI();
    }

    //OnClickNoUIButton---------------------------------------------------------------

    public void OnClickNoUIButton()
    {
        string scopeStr = "BraveLobbySkillLearningUI:OnClickNoUIButton, ";
        if (m_IsShowLog)
        {
            Debug.Log(scopeStr);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        // Returns to the lobby's base mode; nothing is sent and no field of this screen is reset.
        m_BraveLobbyUI.OnShowBraveLobbyUI(BraveLobbyUI.EBraveLobbyModeStage.EM_BASE, false);
    }


    //ReflashUI-----------------------------------------------------------------------
    void ReflashUI()
    {
        string scopeStr = LOG_SCOPE;
        if (m_IsShowLog)
        {
            Debug.Log(scopeStr);
        }

        LoungeItemTemplate pLoungeItemTemplate;

        // The preview is rebuilt only when the single selected lounge card is a different object
        // from m_NewCardsData, so repeated refreshes with the same selection keep the chosen new
        // index, while a new card resets it to 0 through AddCrad.
        if (m_BraveLobbyUI.CheckSelectOnlyOneCardByLounge(out pLoungeItemTemplate, false))
        {
            if (m_NewCardsData != pLoungeItemTemplate.m_CardsData)
            {
                m_NewCardsData = pLoungeItemTemplate.m_CardsData;
                AddCrad(m_NewCardsData);
            }
        }
        else
        {
            // When CheckSelectOnlyOneCardByLounge returns false the new side is cleared and the
            // preview emptied on every refresh; AddCrad leaves NewSkillIndex untouched for a null
            // card.
            m_NewCardsData = null;
            AddCrad(m_NewCardsData);
        }

        // SkillInfo refreshes the skill IDs and names, and LearningInfo the wallet, cost, rate and
        // attempts, giving the fields that OnClickYesUIButton later reads.
        SkillInfo(m_NowCardsData, NowSkillIndex, m_NewCardsData, NewSkillIndex);
        LearningInfo(m_NowCardsData, NowSkillIndex, m_NewCardsData, NewSkillIndex);
    }

    //AddCrad-------------------------------------------------------------------------

    void AddCrad(APIResult.CardsData TargetCardsData)
    {
        string scopeStr = LOG_SCOPE;
        if (m_IsShowLog)
        {
            Debug.Log(scopeStr);
        }

        // The previous preview under m_Target is removed before a new one is instantiated from the
        // lobby's team item template.
        UIHelper.DestoryChilds(m_Target);

        if (TargetCardsData != null)
        {
            GameObject obj = NGUITools.AddChild(m_Target, m_BraveLobbyUI.m_TeamItemTemplate.gameObject);
            TeamItemTemplate team_item = obj.GetComponent<TeamItemTemplate>();
            team_item.OnShowTeamItemTemplateUI(TeamItemTemplate.EType.ET_SKILL_LEARNING, TargetCardsData, BraveLobbyUI.ETeamType.ET_SKILL_LEARNING, 0);

            // Only a non-null card resets the index; the setter's checks then decide whether slot
            // 0, slot 1 or the previous index ends up selected.
            NewSkillIndex = 0;
        }
    }

    //SkillInfo-------------------------------------------------------------------------

    void SkillInfo(
        APIResult.CardsData NowCardsData, int NowIndex,
        APIResult.CardsData NewCardsData, int NewIndex)
    {
        int addValueData = 0;
        int plGiveType_1_2;

        //Now--------------------------------------
        if (NowCardsData != null)
        {
            uint newSkillID;

            // When GetSkillData reports failure the labels are cleared, yet m_NowSkillID is still
            // taken from its out value.
            bool result = GameClient.GetGameClient().GetSkillData(NowCardsData, NowIndex, out newSkillID, out addValueData, out plGiveType_1_2);
            if (!result)
            {
                m_NowSkillNameUILabel.text = string.Empty;
                m_NowSkillTypeUISprite.spriteName = string.Empty;
            }
            else
            {
                CardSkillTemplate pCardSkillTemplate = TableManager.GetCardSkillTemplate(newSkillID);
                if (pCardSkillTemplate == null)
                {
                    Debug.LogError("_NowCardSkillTemplate == null, NewSkillID:" + newSkillID);
                    // A missing template returns at once, so m_NowSkillID is not updated and the
                    // new side keeps its previous labels and m_NewSkillID.
                    return;
                }

                m_NowSkillNameUILabel.text = pCardSkillTemplate.Name;

                UIHelper.ChangePicAndMakePixelPerfect(m_NowSkillTypeUISprite, pCardSkillTemplate.TypePic , true);
            }

            m_NowSkillID = (int)newSkillID;
        }
        else
        {
            // No current card records ID 0, which OnClickYesUIButton treats as not ready.
            m_NowSkillID = 0;
            m_NowSkillNameUILabel.text = string.Empty;
            m_NowSkillTypeUISprite.spriteName = string.Empty;
        }

        //New--------------------------------------
        if (NewCardsData != null)
        {
            uint newSkillID;

            bool result = GameClient.GetGameClient().GetSkillData(NewCardsData, NewIndex, out newSkillID, out addValueData, out plGiveType_1_2);
            if (!result)
            {
                m_NewSkillNameUILabel.text = string.Empty;
                m_NewSkillTypeUISprite.spriteName = string.Empty;
            }
            else
            {
                CardSkillTemplate pCardSkillTemplate = TableManager.GetCardSkillTemplate(newSkillID);
                if (pCardSkillTemplate == null)
                {
                    Debug.LogError("_NewCardSkillTemplate == null, NewSkillID:" + newSkillID);
                    return;
                }

                m_NewSkillNameUILabel.text = pCardSkillTemplate.Name;

                UIHelper.ChangePicAndMakePixelPerfect(m_NewSkillTypeUISprite, pCardSkillTemplate.TypePic, true);
            }

            m_NewSkillID = (int)newSkillID;
        }
        else
        {
            m_NewSkillID = 0;
            m_NewSkillNameUILabel.text = string.Empty;
            m_NewSkillTypeUISprite.spriteName = string.Empty;
        }
    }

    //LearningInfo--------------------------------------------------------------------

    void LearningInfo(
        APIResult.CardsData NowCardsData, int NowIndex,
        APIResult.CardsData NewCardsData, int NewIndex)
    {
        string scopeStr = "BraveLobbySkillLearningUI:LearningInfo:";

        // All four labels start blank so an early return below leaves no old numbers; the wallet
        // then shows the owned count of item ID 2, the same ID the protection check in
        // OnClickYesUIButton uses.
        m_WalletCountUILabel.text =            string.Empty;
        m_PayCountUILabel.text =               string.Empty;
        m_SuccessUILabel.text =                string.Empty;
        m_PayTimesUILabel.text =               string.Empty;

        //m_WalletCountUILabel-------------------

        m_WalletCountUILabel.text = GameClient.GetGameClient().FindItemCountByItemID(0x2).ToString();

        //m_PayCountUILabel-----------------------

        LVTypeStarValTemplate tLVTypeStarValTemplate = QuamezoHelper.GetLVTypeStarValTemplate(NowCardsData.CardId, NowCardsData.LvType);
        // The cost depends only on the current card's CardId and LvType, not on either selected
        // skill; without a template the cost, success and attempts labels stay blank.
        if (tLVTypeStarValTemplate == null)
        {
            Debug.LogError(scopeStr + "_LVTypeStarValTemplate is null, cardid=" + NowCardsData.CardId + ", lv=" + NowCardsData.LvType);
            return;
        }

        m_PayCountUILabel.text = tLVTypeStarValTemplate.SkillProtect.ToString();
        // m_PayGold keeps this value even when no new card is selected; only the no-attempts
        // branch below sets it to 0.
        m_PayGold              = (int)tLVTypeStarValTemplate.SkillProtect;

        //m_SuccessUILabel------------------------
        int newSkillLvMax;
        int plGiveType_1_2;

        int weaponData = 0;

        // Taking the skill from the same slot index on both cards adds a slot-specific bonus,
        // SameSkillGive1, 2 or 3 for index 0, 1 or 2; different slots add nothing.
        if (NowIndex == NewIndex)
        {
            switch (NowIndex)
            {
                case 0:
                    weaponData = TableManager.GetParameterData().SameSkillGive1;
                    break;
                case 1:
                    weaponData = TableManager.GetParameterData().SameSkillGive2;
                    break;
                case 2:
                    weaponData = TableManager.GetParameterData().SameSkillGive3;
                    break;
                default:
                    break;
            }
        }

        if (NewCardsData != null)
        {
            uint newSkillID;
            bool result = GameClient.GetGameClient().GetSkillData(NewCardsData, NewIndex, out newSkillID, out newSkillLvMax, out plGiveType_1_2);
            if (!result)
            {
                // A failed skill lookup returns with the cost shown but the success and attempts
                // labels blank.
                return;
            }

            if (newSkillID != 0)
            {
                CardSkillTemplate pCardSkillTemplate = TableManager.GetCardSkillTemplate(newSkillID);
                if (pCardSkillTemplate == null)
                {
                    Debug.LogError("_CardSkillTemplate == null, id=" + newSkillID);
                    return;
                }

                // newSkillLvMax is the second GetSkillData output. Example: GivePL 30, both
                // indices 0 with SameSkillGive1 = 10, and a second output of 5 give 45, which
                // GetPaString formats for the label.
                m_SuccessPerCent = (int)pCardSkillTemplate.GivePL + weaponData + newSkillLvMax;
                m_SuccessUILabel.text = QuamezoHelper.GetPaString(m_SuccessPerCent);

                //m_PayTimesUILabel-----------------------

                int parameter = TableManager.GetParameterData().PassSkillNum - m_NowCardsData.SkillGiveCount;
                // Remaining attempts are PassSkillNum minus the current card's SkillGiveCount, for
                // example 5 - 3 = 2.
                m_PayTimesUILabel.text = parameter.ToString();

                // When no attempts are left, the protection toggle is hidden and the screen shows
                // cost 0 and 100%. m_PayGold and m_SuccessPerCent are set to match what is shown.
                if (parameter == 0)
                {
                    m_ProtectionUICheckbox.value = false;
                    m_ProtectionUICheckbox.gameObject.SetActive(false);
                    m_PayGold = 0;
                    m_SuccessPerCent = 100;
                    m_PayCountUILabel.text = "0";
                    m_SuccessUILabel.text = QuamezoHelper.GetPaString(100);
                }
                else
                {
                    // Only a count of exactly 0 hides the toggle; any other value shows it again,
                    // since an earlier refresh may have hidden it.
                    m_ProtectionUICheckbox.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            // With no new card the cost, attempts and success labels are blank again while
            // m_PayGold and m_SuccessPerCent keep earlier values; confirmation is still blocked
            // because SkillInfo set m_NewSkillID to 0.
            m_PayCountUILabel.text = string.Empty;
            m_PayTimesUILabel.text = string.Empty;
            m_SuccessUILabel.text = string.Empty;
        }
    }

    //IsRepeatSkillID-----------------------------------------------------------------
    bool IsRepeatSkillID()
    {
        int newSkillID;
        int nowSkillID;

        newSkillID = m_NewSkillID;
        nowSkillID = m_NowSkillID;

        // True when the new skill equals the one being replaced or any skill on the other slots of
        // the current card. Example: slots hold 11, 22 and 33 with NowSkillIndex 1; taking 33
        // matches slot 2 and is refused, and taking 22 matches the replaced skill itself.
        if (newSkillID == nowSkillID)
        {
            return true;
        }
        else
        {
            for (int i = 0; i < SkillMax; ++i)
            {
                if (i != NowSkillIndex)
                {
                    uint TargetSkillID = GameClient.GetGameClient().GetSkillData(m_NowCardsData, i);
                    if (newSkillID == TargetSkillID)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    //IsRepeatSkilSkillClass----------------------------------------------------------
    bool IsRepeatSkilSkillClass()
    {
        string scopeStr = "BraveLobbySkillLearningUI:IsRepeatSkilSkillClass:";
        uint newSkillSkillClass;
        uint oldSkillSkillClass;

        // If either template is missing the check logs and returns false, so confirmation goes on
        // to the next check.
        CardSkillTemplate pCardSkillTemplate = TableManager.GetCardSkillTemplate((uint)m_NewSkillID);
        if (pCardSkillTemplate == null)
        {
            Debug.LogError(scopeStr + "_SkillTable is null, id=" + m_NewSkillID);
            return false;
        }

        newSkillSkillClass = pCardSkillTemplate.SkillClass;

        pCardSkillTemplate = TableManager.GetCardSkillTemplate((uint)m_NowSkillID);
        if (pCardSkillTemplate == null)
        {
            Debug.LogError(scopeStr + "_SkillTable is null, id=" + m_NowSkillID);
            return false;
        }

        oldSkillSkillClass = pCardSkillTemplate.SkillClass;

        if (newSkillSkillClass == oldSkillSkillClass)
        {
            return true;
        }

        // Other slots whose template cannot be found are skipped rather than ending the check.
        for (int i = 0; i < SkillMax; ++i)
        {
            if (i != NowSkillIndex)
            {
                uint SkillID = GameClient.GetGameClient().GetSkillData(m_NowCardsData, i);
                pCardSkillTemplate = TableManager.GetCardSkillTemplate(SkillID);
                if (pCardSkillTemplate == null)
                {
                    continue;
                }
                uint SkillSkillClass = pCardSkillTemplate.SkillClass;
                if (newSkillSkillClass == SkillSkillClass)
                {
                    return true;
                }
            }
        }

        return false;
    }

    //IsRepeatThreeSkillType----------------------------------------------------------
    bool IsRepeatThreeSkillType()
    {
        string scopeStr = "BraveLobbySkillLearningUI:IsRepeatThreeSkillType:";

        uint newSkillType;
        uint oldSkillType;

        CardSkillTemplate pCardSkillTemplate = TableManager.GetCardSkillTemplate((uint)m_NewSkillID);
        if (pCardSkillTemplate == null)
        {
            Debug.LogError(scopeStr + "_SkillTable is null, id=" + m_NewSkillID);
            return false;
        }

        newSkillType = pCardSkillTemplate.Type;

        pCardSkillTemplate = TableManager.GetCardSkillTemplate((uint)m_NowSkillID);
        if (pCardSkillTemplate == null)
        {
            Debug.LogError(scopeStr + "_SkillTable is null, id=" + m_NowSkillID);
            return false;
        }

        oldSkillType = pCardSkillTemplate.Type;

        // Counts the other two slots whose Type equals the new skill's; Repeat reaches 2 only when
        // both match, so the card would carry three skills of one type. Example: types A, B, A
        // with slot 1 (B) replaced by an A gives 2 and is refused.
        uint Repeat = 0;

        // A replacement of the same Type as the replaced skill cannot raise that type's count, so
        // the loop is skipped and the check passes.
        if (newSkillType != oldSkillType)
        {
            for (int i = 0; i < SkillMax; ++i)
            {
                if (i != NowSkillIndex)
                {
                    uint SkillID = GameClient.GetGameClient().GetSkillData(m_NowCardsData, i);
                    pCardSkillTemplate = TableManager.GetCardSkillTemplate(SkillID);
                    if (pCardSkillTemplate == null)
                    {
                        // Unlike the skill class check, a missing template on another slot ends
                        // this check with false instead of being skipped.
                        Debug.LogError(scopeStr + "_SkillTable is null, id=" + SkillID);
                        return false;
                    }

                    uint SkillType = pCardSkillTemplate.Type;

                    if (newSkillType == SkillType)
                    {
                        ++Repeat;
                    }
                }
            }

            if (Repeat >= 2)
            {
                return true;
            }
        }

        return false;
    }
}
