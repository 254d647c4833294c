/// <summary>
/// Message dialog that tells the player which skill a card has gained. OnShowEvolutionGetSkillMsgUI
/// takes the card name, skill name, skill icon name and grade text, all already resolved by the
/// caller. It stores them and, once the inherited check passes, shows the dialog and writes them
/// into the labels and the sprite. Yes, No and the back key all just hide the dialog; nothing is
/// sent to a server.
/// </summary>
public class EvolutionGetSkillMsgUI : QuamezoRootUI {
    public const string LOG_SCOPE = "EvolutionGetSkillMsgUI:";
    private BraveLobbyUI m_BraveLobbyUI;
    public UILabel m_SkillNameUILabel;
    public UILabel m_NameUILabel;
    public UILabel m_ContextUILabel;
    public UISprite m_SkillIconUISprite;
    /// <summary>
    /// Set to empty strings so these fields are never null before the first show.
    /// </summary>
    private string m_Name = string.Empty;
    private string m_SkillName = string.Empty;
    private string m_SkillIcon = string.Empty;
    private string m_LvType = string.Empty;
    public EvolutionGetSkillMsgUI() {
    }
    private static bool m_IsShowLog = false;
    private void Start() {
    }
    private void Update() {
        _HandleVirtualBackKey();
    }
    public override void InitByAwake() {
    }
    public override bool CheckGameObject() {
        string logPrefix = "EvolutionGetSkillMsgUI:CheckGameObject:";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        if (!m_SkillNameUILabel || !m_NameUILabel || !m_SkillIconUISprite) {
            UnityEngine.Debug.LogError(logPrefix + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
        return true;
    }
    public override bool CheckData() {
        string logPrefix = "EvolutionGetSkillMsgUI:CheckData:";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        // Always passes: the dialog shows whatever strings it was given, empty ones included.
        return true;
    }
    public override void DefaultUI() {
        string logPrefix = "EvolutionGetSkillMsgUI:DefaultUI:";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        if (!CheckGameObject()) {
            return;
        }
    }
    public override void DefaultParameter() {
    }
    public void OnShowEvolutionGetSkillMsgUI(string Name, string SkillName, string SkillIcon, string LvType) {
        string logPrefix = "EvolutionGetSkillMsgUI:OnShowEvolutionGetSkillMsgUI, ";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        m_Name = Name;
        m_SkillName = SkillName;
        m_SkillIcon = SkillIcon;
        m_LvType = LvType;
        if (!IsCheckSuccess(true)) {
            return;
        }
        ShowHideUI(true);
        ReflashUI();
    }
    public void OnHideEvolutionGetSkillMsgUI() {
        string logPrefix = "EvolutionGetSkillMsgUI:OnHideEvolutionGetSkillMsgUI, ";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        ShowHideUI(false);
    }
    /// <summary>
    /// Yes and No behave the same way; both only close the dialog.
    /// </summary>
    public void OnClickYesUIButton() {
        string logPrefix = "EvolutionGetSkillMsgUI:OnClickYesUIButton, ";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        if (!IsCheckSuccess(true)) {
            return;
        }
        OnHideEvolutionGetSkillMsgUI();
    }
    public void OnClickNoUIButton() {
        string logPrefix = "EvolutionGetSkillMsgUI:OnClickNoUIButton, ";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        if (!IsCheckSuccess(true)) {
            return;
        }
        OnHideEvolutionGetSkillMsgUI();
    }
    private void _HandleVirtualBackKey() {
        string logPrefix = "EvolutionGetSkillMsgUI:_HandleVirtualBackKey:";
        // Called every frame from Update; the back key closes the dialog the way No does, but only
        // while QuamezoHelper accepts it for this UI.
        if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this)) {
            return;
        }
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix + "press");
        }
        OnClickNoUIButton();
    }
    private void ReflashUI() {
        string logPrefix = "EvolutionGetSkillMsgUI:ReflashUI:";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        m_SkillNameUILabel.text = m_SkillName;
        // The icon is picked by sprite name through UIHelper.
        UIHelper.ChangePicAndMakePixelPerfect(m_SkillIconUISprite, m_SkillIcon, false);
        m_NameUILabel.text = m_Name;
        // The grade text fills the CARD_BREAKTHROUGH_SKILL string; EvolutionMsgUI passes the text
        // that GetStringABCES makes from the card's LvType.
        m_ContextUILabel.text = StringTranslator.GetText("CARD_BREAKTHROUGH_SKILL", m_LvType);
    }
}
