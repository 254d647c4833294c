/// <summary>
/// Confirmation dialog for evolving a card by using up another card. OnShowEvolutionMsgUI stores
/// the source card, the offered card and the protect flag. ReflashUI then asks the lobby's
/// evolution view for the grade change, card name, success rate and gold cost, and keeps the cost
/// in m_PayGold. Yes sends a CardEvolutionWebClientRequest, and a result of 1 plays glow effects on
/// three card slots behind the fade overlay. After three seconds, a successful evolution may open
/// the new-skill dialog and drop the card from an over-cost team before the lobby is cleared and
/// shown again.
/// </summary>
public class EvolutionMsgUI : QuamezoRootUI {
    public const string LOG_SCOPE = "EvolutionMsgUI:";
    private const string CardEvolutionAPIFunctionName = "OnCardEvolutionAPI";
    private const string CardEvolutionAPISuccessFunctionName = "OnCardEvolutionAPISuccess";
    private const string CardEvolutionAPIFailFunctionName = "OnCardEvolutionAPIFail";
    private const float m_FXEndTime = 3f;
    private float m_FXEndTimer;
    /// <summary>
    /// True from PlayEndFX until the three-second wait ends; it gates the timer step in Update.
    /// </summary>
    private bool m_FXEndReciprocal;
    private BraveLobbyUI m_BraveLobbyUI;
    private int m_SourceServerCardID;
    private int m_OfferServerCardID;
    private int m_ProtectFlag;
    /// <summary>
    /// Set by ReflashUI, so both the gold check and the request use the cost last shown in the
    /// dialog.
    /// </summary>
    private int m_PayGold;
    /// <summary>
    /// Kept from the successful response so the end of the effect, three seconds later, can read
    /// its result and card id.
    /// </summary>
    private CardEvolutionWebClientRequest m_CardEvolutionWebClientRequest;
    public UILabel m_LVTypeUILabel;
    public UILabel m_NameUILabel;
    public UILabel m_SuccessUILabel;
    public EvolutionMsgUI() {
    }
    private static bool m_IsShowLog = false;
    private void Start() {
    }
    private void Update() {
        EndFXReciprocalUpdate();
        _HandleVirtualBackKey();
    }
    private void PlayEndFX() {
        // The same EvoiutionRes value later decides whether the skill and team steps run.
        LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI.PlayResultFX(m_CardEvolutionWebClientRequest.m_Result.EvoiutionRes);
        // Each of the target, source and future slots must hold a child at index 0 that carries a
        // TeamItemTemplate.
        TeamItemTemplate targetItem = m_BraveLobbyUI.m_BraveLobbyEvolutionUI.m_Target.transform.GetChild(0).GetComponent<TeamItemTemplate>();
        TeamItemTemplate sourceItem = m_BraveLobbyUI.m_BraveLobbyEvolutionUI.m_Source.transform.GetChild(0).GetComponent<TeamItemTemplate>();
        TeamItemTemplate futureItem = m_BraveLobbyUI.m_BraveLobbyEvolutionUI.m_Future.transform.GetChild(0).GetComponent<TeamItemTemplate>();
        QuamezoHelper.PlayFX(targetItem.m_FX, "CardOverfulGlowPopUp");
        QuamezoHelper.PlayFX(sourceItem.m_FX, "CardOverfulGlowPopUp");
        QuamezoHelper.PlayFX(futureItem.m_FX, "CardOverfulGlowPopUp");
        Main.GetInstance().m_FadeUI.SetActive(true);
        m_FXEndReciprocal = true;
    }
    private void EndFXReciprocalUpdate() {
        string logPrefix = "EvolutionMsgUI:EndFXReciprocalUpdate:";
        if (m_FXEndReciprocal) {
            m_FXEndTimer += UnityEngine.Time.deltaTime;
            // Uses a literal 3 seconds; at 60 frames a second, this branch is taken on about the
            // 181st frame.
            if (m_FXEndTimer > 3f) {
                m_FXEndReciprocal = false;
                m_FXEndTimer = 0f;
                Main.GetInstance().m_FadeUI.SetActive(false);
                // An EvoiutionRes of 0 skips the skill and team steps, but the lobby is still
                // cleared and shown again below.
                if (m_CardEvolutionWebClientRequest.m_Result.EvoiutionRes != 0) {
                    // The card is looked up by the server card id that was sent in the request.
                    APIResult.CardsData cardsData = GameClient.GetGameClient().FindCardsData(m_CardEvolutionWebClientRequest.m_ServerCardID);
                    bool isGetSkill = false;
                    uint cardSkillTemplateID = 0u;
                    // The card's LvType picks which skill slot is read: 2 reads slot 0 (Skill1), 4
                    // reads slot 1 and 5 reads slot 2. Any other grade opens no skill dialog.
                    if (cardsData.LvType == 2) {
                        isGetSkill = true;
                        int skillParam1 = 0;
                        int skillParam2 = 0;
                        GameClient.GetGameClient().GetSkillData(cardsData, 0, out cardSkillTemplateID, out skillParam1, out skillParam2);
                        UnityEngine.Debug.Log("_CardSkillTemplateID:" + cardSkillTemplateID);
                        // A slot whose template id is 0 returns from the whole method, which also
                        // skips the team-cost step and the lobby reset below.
                        if (cardSkillTemplateID == 0u) {
                            return;
                        }
                    } else if (cardsData.LvType == 4) {
                        isGetSkill = true;
                        int skillParam1 = 0;
                        int skillParam2 = 0;
                        GameClient.GetGameClient().GetSkillData(cardsData, 1, out cardSkillTemplateID, out skillParam1, out skillParam2);
                        UnityEngine.Debug.Log("_CardSkillTemplateID:" + cardSkillTemplateID);
                        if (cardSkillTemplateID == 0u) {
                            return;
                        }
                    } else if (cardsData.LvType == 5) {
                        isGetSkill = true;
                        int skillParam1 = 0;
                        int skillParam2 = 0;
                        GameClient.GetGameClient().GetSkillData(cardsData, 2, out cardSkillTemplateID, out skillParam1, out skillParam2);
                        UnityEngine.Debug.Log("_CardSkillTemplateID:" + cardSkillTemplateID);
                        if (cardSkillTemplateID == 0u) {
                            return;
                        }
                    }
                    if (isGetSkill) {
                        EntityLibrary.CardNPCTemplate cardNPCTemplate = EntityLibrary.TableManager.GetCardNPCTemplate((uint)cardsData.CardId);
                        // A missing card or skill template logs the id and returns, skipping the
                        // same later steps.
                        if (cardNPCTemplate == null) {
                            UnityEngine.Debug.LogError(logPrefix + "_CardNPCTemplate is null, ID=" + cardsData.CardId);
                            return;
                        }
                        EntityLibrary.CardSkillTemplate cardSkillTemplate = EntityLibrary.TableManager.GetCardSkillTemplate(cardSkillTemplateID);
                        if (cardSkillTemplate == null) {
                            UnityEngine.Debug.LogError(logPrefix + "_CardSkillTemplate is null, ID=" + cardSkillTemplateID);
                            return;
                        }
                        // The dialog receives names already resolved here, plus the grade text
                        // that GetStringABCES makes from LvType.
                        LobbyStage.GetInstance().m_EvolutionGetSkillMsgUI.OnShowEvolutionGetSkillMsgUI(cardNPCTemplate.Name, cardSkillTemplate.Name, cardSkillTemplate.TypePic, QuamezoHelper.GetStringABCES((ECardGrade)cardsData.LvType));
                    }
                    BraveLobbyUI.ETeamType teamType;
                    // Only a card that sits in a team is checked; teamType reports which team
                    // holds it.
                    if (m_BraveLobbyUI.IsServerIDRepeatInTeam(m_CardEvolutionWebClientRequest.m_ServerCardID, out teamType)) {
                        // For example, a TeamBaseCost of 50 plus a CardCostExtraBuy of 10 allows
                        // 60, so a team whose cost is now 63 loses this card.
                        int maxTeamCost = EntityLibrary.TableManager.GetParameterData().TeamBaseCost + GameClient.GetGameClient().PlayerInfoData.CardCostExtraBuy;
                        if (m_BraveLobbyUI.GetTeamCardCost(teamType) > maxTeamCost) {
                            System.Collections.Generic.Dictionary<int, APIResult.CardsData> teamMap = m_BraveLobbyUI.GetMap(teamType);
                            // The entry is keyed by the card's Id and set to null; the Dictionary
                            // indexer adds the key if it is absent.
                            teamMap[cardsData.Id] = null;
                        }
                    }
                }
                // Also reached when EvoiutionRes is 0.
                m_BraveLobbyUI.AllClearOnCheck();
                m_BraveLobbyUI.OnShowBraveLobbyUI(BraveLobbyUI.EBraveLobbyModeStage.EM_BASE, false);
            }
        }
    }
    public override void InitByAwake() {
    }
    public override bool CheckGameObject() {
        string logPrefix = "EvolutionMsgUI:CheckGameObject:";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        if (!m_LVTypeUILabel || !m_NameUILabel || !m_SuccessUILabel) {
            UnityEngine.Debug.LogError(logPrefix + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
        return true;
    }
    public override bool CheckData() {
        string logPrefix = "EvolutionMsgUI:CheckData:";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        if (m_BraveLobbyUI == null) {
            UnityEngine.Debug.LogError(logPrefix + "Data == null");
            return false;
        }
        return true;
    }
    public override void DefaultUI() {
        string logPrefix = "EvolutionMsgUI:DefaultUI:";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        if (!CheckGameObject()) {
            return;
        }
    }
    public override void DefaultParameter() {
    }
    public void OnShowEvolutionMsgUI(int SourceServerCardID, int OfferServerCardID, int ProtectFlag) {
        string logPrefix = "EvolutionMsgUI:OnShowEvolutionMsgUI, ";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        m_BraveLobbyUI = LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI;
        m_SourceServerCardID = SourceServerCardID;
        m_OfferServerCardID = OfferServerCardID;
        m_ProtectFlag = ProtectFlag;
        if (!IsCheckSuccess(true)) {
            return;
        }
        ShowHideUI(true);
        ReflashUI();
    }
    public void OnHideEvolutionMsgUI() {
        string logPrefix = "EvolutionMsgUI:OnHideEvolutionMsgUI, ";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        ShowHideUI(false);
    }
    public void OnClickYesUIButton() {
        string logPrefix = "EvolutionMsgUI:OnClickYesUIButton, ";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        if (!IsCheckSuccess(true)) {
            return;
        }
        OnCardEvolutionAPI();
        OnHideEvolutionMsgUI();
    }
    public void OnClickNoUIButton() {
        string logPrefix = "EvolutionMsgUI:OnClickNoUIButton, ";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        if (!IsCheckSuccess(true)) {
            return;
        }
        OnHideEvolutionMsgUI();
    }
    private void _HandleVirtualBackKey() {
        string logPrefix = "EvolutionMsgUI:_HandleVirtualBackKey:";
        if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this)) {
            return;
        }
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix + "press");
        }
        OnClickNoUIButton();
    }
    public void OnCardEvolutionAPI() {
        if (m_IsShowLog) {
            UnityEngine.Debug.Log("EvolutionMsgUI:OnCardEvolutionAPI");
        }
        // With protection on (flag 1), the count of item 2 (ESpecialID.ESID_MONEY) must cover
        // m_PayGold. For example, holding 300 against a cost of 500 shows WARNING_NOGEM and sends
        // nothing.
        if (m_ProtectFlag == 1 && GameClient.GetGameClient().FindItemCountByItemID(2u) < m_PayGold) {
            Main.GetInstance().ShowStringTableMessageBox("WARNING_NOGEM");
            return;
        }
        // m_PayGold is sent whether or not protection is on.
        CardEvolutionWebClientRequest request = new CardEvolutionWebClientRequest(m_SourceServerCardID, m_OfferServerCardID, m_ProtectFlag, m_PayGold);
        request.TargetGameObject = base.gameObject;
        request.SuccessCallback = CardEvolutionAPISuccessFunctionName;
        request.FailCallback = CardEvolutionAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(request);
    }
    public void OnCardEvolutionAPISuccess(WebClientRequest Req) {
        if (m_IsShowLog) {
            UnityEngine.Debug.Log("EvolutionMsgUI:OnCardEvolutionAPISuccess");
        }
        CardEvolutionWebClientRequest request = (CardEvolutionWebClientRequest)Req;
        // Only result 1 stores the request and starts the effect; other codes go to Main's error
        // box together with the request.
        if (request.m_Result.Result == 1) {
            m_CardEvolutionWebClientRequest = request;
            PlayEndFX();
        } else {
            Main.GetInstance().ShowErrorMessageBox(Req, request.m_Result.Result);
        }
    }
    public void OnCardEvolutionAPIFail(WebClientRequest Req) {
        UnityEngine.Debug.LogError("EvolutionMsgUI:OnCardEvolutionAPIFail");
        // On a link failure the lobby returns to its base view before the error box appears, and
        // AllClearOnCheck is not called.
        m_BraveLobbyUI.OnShowBraveLobbyUI(BraveLobbyUI.EBraveLobbyModeStage.EM_BASE, false);
        Main.GetInstance().ShowLinkErrorMessageBox();
    }
    private void ReflashUI() {
        string logPrefix = "EvolutionMsgUI:ReflashUI:";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        string fromLvType = string.Empty;
        string toLvType = string.Empty;
        string cardName = string.Empty;
        int successRate = 0;
        int payGold = 0;
        // Only the source card id is passed; the evolution view supplies the grade texts, card
        // name, success rate and cost.
        m_BraveLobbyUI.m_BraveLobbyEvolutionUI.GetResoultDataByEvolution(m_SourceServerCardID, out fromLvType, out toLvType, out cardName, out successRate, out payGold);
        m_LVTypeUILabel.text = StringTranslator.GetText("CARD_BREAKTHROUGH2", fromLvType, toLvType);
        m_NameUILabel.text = cardName;
        // successRate is an integer percentage, so 75 is shown as "75%".
        m_SuccessUILabel.text = successRate + "%";
        // Until the first refresh m_PayGold is 0, and the protected gold check compares the
        // balance against that value.
        m_PayGold = payGold;
    }
}
