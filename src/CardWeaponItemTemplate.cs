/// <summary>
/// Shows a card's weapon as an icon and an attack label inside a list item.
/// OnShowCardWeaponItemTemplateUI(data) stores the card, then the parameterless overload asks
/// GameClient for the card's weapon template id. An id of 0 hides every weapon widget through
/// DefaultUI. Any other id goes through the inherited check, and ReflashUI then looks the id up in
/// TableManager and fills the icon and the attack text.
/// </summary>
public class CardWeaponItemTemplate : QuamezoItemUI {
    public const string LOG_SCOPE = "CardWeaponItemTemplate:";
    private APIResult.CardsData m_CardsData;
    public UILabel m_WeaponLvLabel;
    public ABUI2DSpriteRenderer m_WeaponABUI2DSpriteRenderer;
    public UILabel m_WeaponAtkUILabel;
    public CardWeaponItemTemplate() {
    }
    /// <summary>
    /// Shared by every instance; while it is false, only the error logs are written.
    /// </summary>
    private static bool m_IsShowLog = false;
    private void Start() {
    }
    public override void InitByAwake() {
    }
    public override bool CheckGameObject() {
        string logPrefix = LOG_SCOPE;
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        // The ! test on Unity objects is true for both unassigned and destroyed references, so
        // either case fails the check.
        if (!m_WeaponLvLabel || !m_WeaponABUI2DSpriteRenderer || !m_WeaponAtkUILabel) {
            UnityEngine.Debug.LogError(logPrefix + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
        return true;
    }
    public override bool CheckData() {
        string logPrefix = LOG_SCOPE;
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        if (m_CardsData == null) {
            UnityEngine.Debug.LogError(logPrefix + "Data == null");
            return false;
        }
        return true;
    }
    public override void DefaultUI() {
        string logPrefix = LOG_SCOPE;
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        if (!CheckGameObject()) {
            return;
        }
        // Hides all three widgets, which is the state shown for a card with no weapon.
        m_WeaponLvLabel.gameObject.SetActive(false);
        m_WeaponABUI2DSpriteRenderer.gameObject.SetActive(false);
        m_WeaponAtkUILabel.gameObject.SetActive(false);
    }
    public override void DefaultParameter() {
    }
    public void OnShowCardWeaponItemTemplateUI(APIResult.CardsData F_CardsData) {
        string logPrefix = "CardWeaponItemTemplate:OnShowCardWeaponItemTemplateUI, ";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        m_CardsData = F_CardsData;
        OnShowCardWeaponItemTemplateUI();
    }
    /// <summary>
    /// Uses whatever m_CardsData already holds, so calling this overload on its own redraws the
    /// card stored last.
    /// </summary>
    public void OnShowCardWeaponItemTemplateUI() {
        string logPrefix = "CardWeaponItemTemplate:OnShowCardWeaponItemTemplateUI, ";
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        uint weaponTemplateID = 0u;
        GameClient.GetGameClient().GetWeaponData(m_CardsData, out weaponTemplateID);
        // Template id 0 means the card has no weapon; this path clears the item without running
        // the inherited check.
        if (weaponTemplateID == 0u) {
            DefaultUI();
            return;
        }
        if (!IsCheckSuccess(true)) {
            return;
        }
        ReflashUI();
    }
    private void ReflashUI() {
        string logPrefix = LOG_SCOPE;
        if (m_IsShowLog) {
            UnityEngine.Debug.Log(logPrefix);
        }
        uint weaponTemplateID = 0u;
        // The id is fetched again from the stored card rather than passed in by the caller.
        GameClient.GetGameClient().GetWeaponData(m_CardsData, out weaponTemplateID);
        EntityLibrary.WeaponTemplate weaponTemplate = EntityLibrary.TableManager.GetWeaponTemplate(weaponTemplateID);
        // When the table has no such template, the widgets keep whatever state they had before.
        if (weaponTemplate != null) {
            m_WeaponABUI2DSpriteRenderer.gameObject.SetActive(true);
            m_WeaponAtkUILabel.gameObject.SetActive(true);
            m_WeaponABUI2DSpriteRenderer.SpriteName = weaponTemplate.ArmPic;
            // WeaponAtk is cast to int before QuamezoHelper formats it after the translated
            // prefix.
            m_WeaponAtkUILabel.text = StringTranslator.GetText("CARD_SORT_ATK") + QuamezoHelper.GetNumString((int)weaponTemplate.WeaponAtk);
        }
    }
}
