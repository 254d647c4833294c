/// <summary>
/// Confirmation dialog for equipping a weapon on a card. OnShowEquipmentMsgUI stores the card id
/// and the new weapon template id, shows the dialog and writes the weapon's name. Yes sends a
/// CardEquipArmWebClientRequest and hides the dialog, while No or the back key only hides it. A
/// server result of 1 plays a sound and shows the shared fade overlay. Update then counts
/// m_FXEndTime seconds, removes the overlay and returns the brave lobby to equipment selection.
/// Other results and link failures go to Main's message boxes.
/// </summary>
public class EquipmentMsgUI : QuamezoRootUI {
    public const string LOG_SCOPE = "EquipmentMsgUI:";
    private const string CardEquipArmAPIFunctionName = "OnCardEquipArmAPI";
    /// <summary>
    /// These strings spell the names of the handler methods below, so renaming a handler means
    /// changing its constant too.
    /// </summary>
    private const string CardEquipArmAPISuccessFunctionName = "OnCardEquipArmAPISuccess";
    private const string CardEquipArmAPIFailFunctionName = "OnCardEquipArmAPIFail";
    /// <summary>
    /// Seconds elapsed since the effect began; the timer only grows while m_FXEndReciprocal is
    /// true.
    /// </summary>
    private float m_FXEndTimer;
    private bool m_FXEndReciprocal;
    private BraveLobbyUI m_BraveLobbyUI;
    private int m_ServerCardID;
    private uint m_NewWeaponTemplateID;
    public UILabel m_WeaponNameUILabel;
    private float m_FXEndTime = 3f;
    public EquipmentMsgUI() {
    }
    private static bool m_IsShowLog = false;
    private void Start() {
    }
    private void Update() {
        EndFXReciprocalUpdate();
        _HandleVirtualBackKey();
    }
    private void PlayEndFX() {
        // Resetting the timer first gives each effect its full duration, even if an earlier one
        // was still counting.
        m_FXEndTimer = 0f;
        SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_CARD_EQUIPMENT);
        Main.GetInstance().m_FadeUI.SetActive(true);
        m_FXEndReciprocal = true;
    }
    private void EndFXReciprocalUpdate() {
        if (m_FXEndReciprocal) {
            // With deltaTime near 0.0167 (60 frames a second), the 3-second default is passed
            // after about 181 frames.
            m_FXEndTimer += UnityEngine.Time.deltaTime;
            if (m_FXEndTimer > m_FXEndTime) {
                m_FXEndReciprocal = false;
                m_FXEndTimer = 0f;
                Main.GetInstance().m_FadeUI.SetActive(false);
                // The mode is set before the lobby is shown again, so the equipment view comes
                // back in selection mode.
                m_BraveLobbyUI.m_BraveLobbyEquipmentUI.BraveLobbyEquipmenMode = BraveLobbyEquipmentUI.EMode.EM_SELECT;
                m_BraveLobbyUI.OnShowBraveLobbyUI(BraveLobbyUI.EBraveLobbyModeStage.EM_EQUIPMENT, false);
            }
        }
    }
    public override void InitByAwake() {
    }
    public override bool CheckGameObject() {
        string logPrefix = "EquipmentMsgUI:CheckGameObject:";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        if (!m_WeaponNameUILabel) {
            UnityEngine.Debug.LogError(logPrefix + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
        return true;
    }
    public override bool CheckData() {
        string logPrefix = "EquipmentMsgUI:CheckData:";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        // Zero in either id counts as unset, so a dialog opened without a real card or weapon
        // fails the check.
        if (m_BraveLobbyUI == null || m_ServerCardID == 0 || m_NewWeaponTemplateID == 0u) {
            UnityEngine.Debug.LogError(logPrefix + "Data == null");
            return false;
        }
        return true;
    }
    public override void DefaultUI() {
        string logPrefix = "EquipmentMsgUI:DefaultUI:";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        if (!CheckGameObject()) {
            return;
        }
    }
    public override void DefaultParameter() {
    }
    public void OnShowEquipmentMsgUI(int ServerCardID, uint NewWeaponTemplateID) {
        string logPrefix = "EquipmentMsgUI:OnShowEquipmentMsgUI, ";
        // Unlike the other methods, this one logs whatever value m_IsShowLog holds.
        UnityEngine.Debug.Log(logPrefix);
        // The lobby is fetched again on each show; it is the lobby that the end of the effect
        // later shows again.
        m_BraveLobbyUI = LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI;
        m_ServerCardID = ServerCardID;
        m_NewWeaponTemplateID = NewWeaponTemplateID;
        if (!IsCheckSuccess(true)) {
            return;
        }
        ShowHideUI(true);
        ReflashUI();
    }
    public void OnHideEquipmentMsgUI() {
        string logPrefix = "EquipmentMsgUI:OnHideEquipmentMsgUI, ";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        ShowHideUI(false);
    }
    public void OnClickYesUIButton() {
        string logPrefix = "EquipmentMsgUI:OnClickYesUIButton, ";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        if (!IsCheckSuccess(true)) {
            return;
        }
        // The request is sent before the dialog is hidden, and its answer arrives later through
        // the handlers below.
        OnCardEquipArmAPI();
        OnHideEquipmentMsgUI();
    }
    public void OnClickNoUIButton() {
        string logPrefix = "EquipmentMsgUI:OnClickNoUIButton, ";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        if (!IsCheckSuccess(true)) {
            return;
        }
        OnHideEquipmentMsgUI();
    }
    /// <summary>
    /// Runs every frame from Update. The back key acts like "No" only while QuamezoHelper says
    /// this dialog accepts it.
    /// </summary>
    private void _HandleVirtualBackKey() {
        string logPrefix = "EquipmentMsgUI:_HandleVirtualBackKey:";
        if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this)) {
            return;
        }
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix + "press");
        }
        OnClickNoUIButton();
    }
    public void OnCardEquipArmAPI() {
        if (m_IsShowLog) {
            UnityEngine.Debug.Log("EquipmentMsgUI:OnCardEquipArmAPI");
        }
        // Built from the values stored by OnShowEquipmentMsgUI, and only after
        // OnClickYesUIButton's check has passed.
        CardEquipArmWebClientRequest request = new CardEquipArmWebClientRequest(m_ServerCardID, m_NewWeaponTemplateID);
        request.TargetGameObject = base.gameObject;
        request.SuccessCallback = CardEquipArmAPISuccessFunctionName;
        request.FailCallback = CardEquipArmAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(request);
    }
    public void OnCardEquipArmAPISuccess(WebClientRequest Req) {
        if (m_IsShowLog) {
            UnityEngine.Debug.Log("EquipmentMsgUI:OnCardEquipArmAPISuccess");
        }
        CardEquipArmWebClientRequest request = (CardEquipArmWebClientRequest)Req;
        // Only 1 counts as success; any other code is passed, together with the request, to Main's
        // error box.
        if (request.m_Result.Result == 1) {
            PlayEndFX();
        } else {
            Main.GetInstance().ShowErrorMessageBox(Req, request.m_Result.Result);
        }
    }
    /// <summary>
    /// Runs when the request itself fails rather than when the server refuses it; the lobby is left
    /// as it is.
    /// </summary>
    public void OnCardEquipArmAPIFail(WebClientRequest Req) {
        UnityEngine.Debug.LogError("EquipmentMsgUI:OnCardEquipArmAPIFail");
        Main.GetInstance().ShowLinkErrorMessageBox();
    }
    private void ReflashUI() {
        string logPrefix = "EquipmentMsgUI:ReflashUI:";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        EntityLibrary.WeaponTemplate weaponTemplate = EntityLibrary.TableManager.GetWeaponTemplate(m_NewWeaponTemplateID);
        // A missing template logs its id and leaves the label with its previous text.
        if (weaponTemplate == null) {
            UnityEngine.Debug.LogError(logPrefix + "_WeaponTable is null, ID=" + m_NewWeaponTemplateID);
            return;
        }
        m_WeaponNameUILabel.text = weaponTemplate.Name;
    }
}
