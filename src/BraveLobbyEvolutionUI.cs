/*
 * Drives the card promotion panel of the brave lobby. It shows the card being promoted, the one
 * lounge card picked as material and a level-1 preview one grade higher, along with the cost, the
 * wallet count and the success rate. OnShowBraveLobbyEvolutionUI pulls the lobby UI and both
 * message panels from the LobbyStage singleton and validates. It then redraws through ReflashUI,
 * UpdateEvolutionUI, UpdateEvolutionUIGrid and GetResoultDataByEvolution. m_EvolutionServerCardID
 * must be assigned before that call, since every lookup keys on it. Update enables the confirm
 * button only while lounge cards are checked, and the confirm click hands the choice to the
 * promotion message panel.
 */
using System;
using UnityEngine;
using APIResult;
using EntityLibrary;

public class BraveLobbyEvolutionUI : QuamezoItemUI
{
    public const string LOG_SCOPE = "BraveLobbyEvolutionUI:";

    //基底，ＵＩスタイル
    BraveLobbyUI m_BraveLobbyUI;

    //演舞中自動生成
    [HideInInspector]
    public int m_EvolutionServerCardID;
    /// <summary>
    /// Slot parents: m_Source holds card index 0 (the card being promoted), m_Target index 1 (the
    /// selected material) and m_Future index 2 (the preview); AddCard clears and refills each.
    /// </summary>
    public GameObject m_Target;
    public GameObject m_Source;
    public GameObject m_Future;
    /// <summary>
    /// Placeholder backgrounds, switched on at each redraw and hidden by AddCard once their slot
    /// gets a card, so they stay visible only for empty slots.
    /// </summary>
    public GameObject m_TargetBG;
    public GameObject m_FutureBG;
    public UILabel m_PayCountUILabel;
    public UILabel m_WalletCountUILabel;
    public UILabel m_SuccessUILabel;
    /// <summary>
    /// Read as 1 or 0 on confirm, and hidden when the success rate reaches 100.
    /// </summary>
    public UIToggle m_ProtectionUICheckbox;
    public UIButton m_YesUIButton;
    public UISprite m_YesUISprite;
 
    /// <summary>
    /// Hides the base class flag of the same name; while false, the entry log lines in this class
    /// are skipped.
    /// </summary>
    new static bool m_IsShowLog = false;
    EvolutionMsgUI m_EvolutionMsgUI { get; set; }
    EvolutionGetSkillMsgUI m_EvolutionGetSkillMsgUI { get; set; }
    //============================
    // Mono
    //============================
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //进化确定按钮响应与否
        if (m_BraveLobbyUI != null && null != m_BraveLobbyUI.GetCheckCardsByLounge())
        {
            // m_BraveLobbyUI is null until the panel has been shown once, so nothing here runs
            // before then. Any checked card enables the button; the one-card rule is applied on
            // click, not here.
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

    //============================
    // QuamezoItemUI
    //============================
    public override void InitByAwake()
    {

    }
    public override bool CheckGameObject()
    {
        string t_Log = LOG_SCOPE;
        if (m_IsShowLog)
        {
            Debug.Log(t_Log);
        }

        // Fails and logs when a slot parent, one of the three labels or the protection toggle is
        // unassigned.
        if (!m_Target || !m_Source || !m_Future || !m_PayCountUILabel ||
            !m_WalletCountUILabel || !m_SuccessUILabel || !m_ProtectionUICheckbox)
        {
            Debug.LogError(t_Log + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
        return true;
    }
    public override bool CheckData()
    {
        string t_Log = LOG_SCOPE;
        if (m_IsShowLog)
        {
            Debug.Log(t_Log); 
        }


        // These references are only set by OnShowBraveLobbyEvolutionUI, so this check fails before
        // the first show.
        if (null == m_BraveLobbyUI || null ==m_EvolutionMsgUI|| null == m_EvolutionGetSkillMsgUI)
        {
            Debug.LogError(t_Log + "Data == null");
            return false;
        }
        return true;
    }
    public override void DefaultUI()
    {
        string t_Log = LOG_SCOPE;
        if (m_IsShowLog) { Debug.Log(t_Log); }

        //Check GameObject
        if (!CheckGameObject())
        {
            return;
        }
    }
    public override void DefaultParameter()
    {

    }
    //============================
    // Quamezo
    //============================
    public void OnShowBraveLobbyEvolutionUI()
    {
        string t_Log = LOG_SCOPE;
        if (m_IsShowLog) { Debug.Log(t_Log); }
        // References are fetched again from LobbyStage on every show.
        m_BraveLobbyUI = LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI;
        m_EvolutionMsgUI = LobbyStage.GetInstance().m_EvolutionMsgUI;
        m_EvolutionGetSkillMsgUI = LobbyStage.GetInstance().m_EvolutionGetSkillMsgUI;


        if (!IsCheckSuccess(true))
        {
            return;
        }

        ReflashUI();
    }

    //============================
    // Quamezo
    //============================
    //进化确定按钮响应
    public void OnClickEvolutionYesUIButton()
    {
        string t_Log = LOG_SCOPE;
        if (m_IsShowLog) { Debug.Log(t_Log); }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        if (m_BraveLobbyUI.BraveLobbyStage!=BraveLobbyUI.EBraveLobbyModeStage.EM_EVOLUTION)
        {
            Debug.LogError("BraveLobbyMode != EMode.EM_EVOLUTION");
            return;
        }

        // Returning here stops the request; the [0] read below relies on this check passing.
        if (!m_BraveLobbyUI.CheckSelectOnlyOneCardByLounge(true))
        {
            return;
        }

        // Protection is sent as an int flag: 1 when the toggle is on, otherwise 0.
        int t_Protection = 0;
        if (m_ProtectionUICheckbox.value)
        {
            t_Protection = 1;
        }

        // Passes the promoted card, the material card's server ID and the flag to the message
        // panel, then calls TownUI.NeedMissionAPI.
        m_EvolutionMsgUI.OnShowEvolutionMsgUI(m_EvolutionServerCardID, m_BraveLobbyUI.GetCheckCardsByLounge()[0].m_ServerCardID, t_Protection);
        TownUI.NeedMissionAPI();
    }

    //OnClickEvolutionNoUIButton
    public void OnClickEvolutionNoUIButton()
    {
        string t_Log = LOG_SCOPE;
        if (m_IsShowLog) { Debug.Log(t_Log); }


        if (!IsCheckSuccess(true))
        {
            return;
        }

        m_BraveLobbyUI.OnShowBraveLobbyUI(BraveLobbyUI.EBraveLobbyModeStage.EM_BASE, false);

    }

    //============================
    // Logic
    //============================
    void ReflashUI()
    {
        string t_Log = LOG_SCOPE;
        if (m_IsShowLog) { Debug.Log(t_Log); }

        UpdateEvolutionUI();
    }

    void UpdateEvolutionUI()
    {
        // Backgrounds go on before the grid redraw so that AddCard hides only those whose slot
        // gets a card; with no material selected, the target and future backgrounds stay visible.
        m_TargetBG.SetActive(true);
        m_FutureBG.SetActive(true);
        UpdateEvolutionUIGrid();

        string t_LVType1;
        string t_LVType2;
        string t_Name;
        int t_SuccessPa;
        int t_PayGold;
        // On false, the labels keep what they showed before. On true with no single material
        // selected, the outputs are defaults, so pay reads 0 and success reads 0%.
        if (!GetResoultDataByEvolution(m_EvolutionServerCardID, out t_LVType1, out t_LVType2, out t_Name, out t_SuccessPa, out t_PayGold))
        {
            return;
        } 
        m_PayCountUILabel.text = t_PayGold.ToString();
        // Wallet shows the held count of item ID 2 as reported by GameClient.
        m_WalletCountUILabel.text = GameClient.GetGameClient().FindItemCountByItemID(2u).ToString();
        m_SuccessUILabel.text = t_SuccessPa.ToString() + "%";
        // At 100 or more the toggle is hidden and pay is overwritten with 0. For example, 100
        // gives "100%" and "0", while 60 keeps the toggle and shows LvTypeUpProtect as pay.
        if (t_SuccessPa >= 100)
        {
            m_ProtectionUICheckbox.gameObject.SetActive(false);
            m_PayCountUILabel.text = "0";
        }
        else
        {
            m_ProtectionUICheckbox.gameObject.SetActive(true);
        }
    }

    void UpdateEvolutionUIGrid()
    {
        string t_Log = "BraveLobbyEvolutionUI:UpdateEvolutionUIGrid:";
        // All three slots are cleared first, so a missing source card leaves the grid empty.
        UIHelper.DestoryChilds(m_Target);
        UIHelper.DestoryChilds(m_Source);
        UIHelper.DestoryChilds(m_Future);

        APIResult.CardsData t_SourceCardsData = GameClient.GetGameClient().FindCardsData(m_EvolutionServerCardID);
        if (null == t_SourceCardsData)
        {
            Debug.LogError(t_Log + "_CardsData is null, id=" + m_EvolutionServerCardID);
            return;
        }

        AddCard(0, t_SourceCardsData);
        // Once the source is found it is drawn; the material and the preview appear only when
        // exactly one lounge card is checked.
        if (m_BraveLobbyUI.GetCheckCardsByLounge().Count == 1)
        {
            LoungeItemTemplate t_LoungeItemTemplate = null;
            m_BraveLobbyUI.CheckSelectOnlyOneCardByLounge(out t_LoungeItemTemplate, true);

            AddCard(1, t_LoungeItemTemplate.m_CardsData);

            // The preview is a new record, not the stored card: same Id, CardId and protect flag,
            // level reset to 1, grade one higher and no weapon. A source at LvType 2, level 30,
            // previews as LvType 3, level 1.
            APIResult.CardsData t_FutureCardsData = new APIResult.CardsData();
            t_FutureCardsData.Id = t_SourceCardsData.Id;
            t_FutureCardsData.CardLv = 1;
            t_FutureCardsData.CardId = t_SourceCardsData.CardId;
            t_FutureCardsData.LvType = t_SourceCardsData.LvType + 1;
            t_FutureCardsData.ProtectFlag = t_SourceCardsData.ProtectFlag;
            t_FutureCardsData.Weapon = string.Empty;
            AddCard(2, t_FutureCardsData);
        }
    }

    //名前、基本図鑑等級LVType1	、昇格後の図鑑等級LVType2	、昇格成功確率%	昇格に消費するZenny
    public bool GetResoultDataByEvolution(int EvolutionServerCardID, out string LVType1, out string LVType2, out string Name, out int SuccessPa, out int PayGold)
    {
        string t_Log = "BraveLobbyEvolutionUI:GetResoultDataByEvolution:";

        // Outputs start empty or zero, so every early return leaves defined values. Returns false
        // for a missing card, a grade already at max or a missing table row. Returns true with
        // these defaults when no single material is selected.
        LVType1 = string.Empty;
        LVType2 = string.Empty;
        Name = string.Empty;
        SuccessPa = 0;
        PayGold = 0;

        APIResult.CardsData t_SoureCardsData = GameClient.GetGameClient().FindCardsData(EvolutionServerCardID);
        if (null == t_SoureCardsData)
        {
            Debug.LogError(t_Log + "_SoureCardsData is null, id=" + EvolutionServerCardID);
            return false;
        }

        // The promotion is blocked whenever the grade is already at maximum.
        if (m_BraveLobbyUI.IsLVTypeMax(EvolutionServerCardID))
        {
            Debug.LogError("LVTypeMax");
            return false;
        }

        LoungeItemTemplate t_LoungeItemTemplate = null;
        if (!m_BraveLobbyUI.CheckSelectOnlyOneCardByLounge(out t_LoungeItemTemplate, false))
        {
            return true;
        }

        // The cost comes from the promoted card's own NPC row, found by its CardId.
        CardNPCTemplate t_TargetCardNPCTemplate = TableManager.GetCardNPCTemplate((uint)t_SoureCardsData.CardId);
        if (null == t_TargetCardNPCTemplate)
        {
            Debug.LogError(t_Log + "_CardNPCTemplate is null, id=" + t_SoureCardsData.CardId);
            return false;
        }

        // The success rate depends on the pair of grades, the source LvType and the material
        // LvType; for example, a grade 2 source with a grade 1 material picks the row for (2, 1).
        CardBreakthroughTemplate t_CardBreakthroughTemplate = QuamezoHelper.GetCardBreakthroughTemplate(t_SoureCardsData.LvType, t_LoungeItemTemplate.m_CardsData.LvType);
        if (null == t_CardBreakthroughTemplate)
        {
            Debug.LogError(t_Log + "_CardBreakthroughTemplate is null");
            return false;
        }

        LVType1 = QuamezoHelper.GetStringABCES((ECardGrade)t_SoureCardsData.LvType);
        LVType2 = QuamezoHelper.GetStringABCES((ECardGrade)(t_SoureCardsData.LvType + 1));
        Name = t_TargetCardNPCTemplate.Name;
        SuccessPa = (int)t_CardBreakthroughTemplate.Probability;
        PayGold = (int)t_TargetCardNPCTemplate.LvTypeUpProtect;


        return true;
    }

    /// <summary>
    /// Maps Index 0, 1 and 2 to the source, target and future slots, hiding the matching background
    /// for 1 and 2. It clears the slot and clones the lobby's TeamItemTemplate under it. The clone
    /// is named with three digits (1 becomes "001") and shows the card in evolution mode, with
    /// Index passed as its position.
    /// </summary>
    void AddCard(int Index, APIResult.CardsData F_CardsData)
    {
        GameObject F_Parent = null;

        if (0 == Index)
        {
            F_Parent = m_Source;
        }

        if (1 == Index)
        {
            F_Parent = m_Target;
            m_TargetBG.SetActive(false);
        }
        if (2 == Index)
        {
            F_Parent = m_Future;
            m_FutureBG.SetActive(false);
        }
        UIHelper.DestoryChilds(F_Parent);
        GameObject t_GameObject = NGUITools.AddChild(F_Parent, m_BraveLobbyUI.m_TeamItemTemplate.gameObject);
        t_GameObject.name = Index.ToString("D3");
        TeamItemTemplate t_TeamItemTemplate = t_GameObject.GetComponent<TeamItemTemplate>();
        t_TeamItemTemplate.OnShowTeamItemTemplateUI(TeamItemTemplate.EType.ET_EVOLUTION, F_CardsData, BraveLobbyUI.ETeamType.ET_EVOLUTION, Index);
    }
}
