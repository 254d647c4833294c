/*
 * Shows one weapon template's stats and artwork in a lobby equipment slot. A caller passes a
 * template ID to OnShowBraveLobbyEquipmentItemTemplateUI, which looks the template up through
 * TableManager and caches it. The parameterless overload then either blanks the slot through
 * DefaultUI when the ID is 0, or runs the base-class IsCheckSuccess gate and fills the labels and
 * sprites in ReflashUI. DefaultUI hides the weapon-attack label and ReflashUI turns it back on, so
 * the two must stay paired.
 */
using UnityEngine;
using EntityLibrary;

public class BraveLobbyEquipmentItemTemplate : QuamezoItemUI
{
    /// <summary>
    /// 授權log
    /// </summary>
    public const string LOG_SCOPE = "BraveLobbyEquipmentItemTemplate:";

    // Data -----
    // -----
    // TemplateID
    private uint m_WeaponTemplateID;

    // 所對應的模板
    private WeaponTemplate m_WeaponTemplate;

    // UI -----
    // 卡牌攻
    public UILabel m_AtkUILabel;

    // 卡牌防
    public UILabel m_DefUILabel;

    // 卡牌智 
    public UILabel m_MagUILabel;

    // 卡牌武
    public UILabel m_WeaponAtkUILabel;

    // ArmPic
    public ABUI2DSpriteRenderer m_PicABUI2DSpriteRenderder;

    // TitlePic
    public ABUI2DSpriteRenderer m_BGABUI2DSpriteRenderder;

    /// <summary>
    /// Static, so this one switch gates the trace logs of every instance; the LogError calls are
    /// written regardless of it.
    /// </summary>
    private static bool m_IsShowLog = false;

    // Use this for initialization
    void Start()
    {
    }

    #region Init
    /// <summary>
    /// Awake初始化, [比Init早執行]
    /// </summary>
    public override void InitByAwake()
    {
    }
    #endregion

    #region Check
    /// <summary>
    /// 檢查GameObject物件是否存在
    /// </summary>
    /// <returns></returns>
    public override bool CheckGameObject()
    {
        string tLogScope = LOG_SCOPE;
        if (m_IsShowLog)
            Debug.Log(tLogScope);

        // Label
        if (!m_AtkUILabel || !m_DefUILabel || !m_MagUILabel || !m_WeaponAtkUILabel || !m_PicABUI2DSpriteRenderder || !m_BGABUI2DSpriteRenderder)
        {
            // Reached when any of the six UI references is unassigned; DefaultUI stops here, while
            // ReflashUI writes to all six with no null checks of its own.
            Debug.LogError(tLogScope + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
        return true;
    }

    /// <summary>
    /// 檢查Data數據是否存在
    /// </summary>
    /// <returns></returns>
    public override bool CheckData()
    {
        string tLogScope = LOG_SCOPE;
        if (m_IsShowLog)
            Debug.Log(tLogScope);
        
        // No data is required here, so a zero ID passes; a missing template is handled in the ID
        // overload and in ReflashUI instead.
        return true;
    }
    #endregion

    #region Default
    /// <summary>
    /// 物件回收, 預設狀態介面
    /// local
    /// </summary>
    public override void DefaultUI()
    {
        string tLogScope = LOG_SCOPE;
        if (m_IsShowLog)
            Debug.Log(tLogScope);

        if (!CheckGameObject())
        {
            return;
        }

        m_AtkUILabel.text = string.Empty;
        m_DefUILabel.text = string.Empty;
        m_MagUILabel.text = string.Empty;
        m_WeaponAtkUILabel.text = string.Empty;
        // Hidden rather than only cleared, so an empty slot shows no attack row until ReflashUI
        // re-enables it.
        m_WeaponAtkUILabel.gameObject.SetActive(false);
        m_PicABUI2DSpriteRenderder.SpriteName = string.Empty;
        m_BGABUI2DSpriteRenderder.SpriteName = string.Empty;
    }

    /// <summary>
    /// 物件回收, 預設狀態數據
    /// Data
    /// </summary>
    public override void DefaultParameter()
    {
    }
    #endregion

    #region Button
    /// <summary>
    /// 顯示BraveLobbyEquipmentItemTemplateUI
    /// </summary>
    /// <param name="F_WeaponTemplateID"></param>
    public void OnShowBraveLobbyEquipmentItemTemplateUI(uint F_WeaponTemplateID)
    {
        string tLogScope = LOG_SCOPE + "OnShowBraveLobbyEquipmentItemTemplateUI, ";
        if (m_IsShowLog)
            Debug.Log(tLogScope);

        // The ID is stored before the lookup, so a failed lookup leaves the new ID and a null
        // template, and the slot keeps whatever it showed before.
        m_WeaponTemplateID = F_WeaponTemplateID;

        // An ID of 0 skips the lookup and keeps any earlier cached template; the overload below
        // then clears the slot without reading it.
        if (m_WeaponTemplateID != 0)
        {
            m_WeaponTemplate = EntityLibrary.TableManager.GetWeaponTemplate(m_WeaponTemplateID);
            if (m_WeaponTemplate == null)
            {
                Debug.LogError(tLogScope + "m_WeaponTemplate is null, id=" + m_WeaponTemplateID);
                return;
            }
        }

        OnShowBraveLobbyEquipmentItemTemplateUI();
    }

    /// <summary>
    /// 顯示BraveLobbyEquipmentItemTemplateUI
    /// </summary>
    public void OnShowBraveLobbyEquipmentItemTemplateUI()
    {
        string tLogScope = LOG_SCOPE + "OnShowBraveLobbyEquipmentItemTemplateUI, ";
        if (m_IsShowLog)
            Debug.Log(tLogScope + "m_WeaponTemplateID:" + m_WeaponTemplateID);

        // 沒有WeaponID就隱藏
        if (m_WeaponTemplateID == 0)
        {
            // This runs before IsCheckSuccess, so an empty slot is blanked without passing the
            // base-class gate.
            DefaultUI();
            return;
        }

        // ----- 檢查UI與Data -----
        if (!IsCheckSuccess(true))
        {
            return;
        }

        ReflashUI();
    }
    #endregion

    #region ReflashUI
    private void ReflashUI()
    {
        string tLogScope = LOG_SCOPE + "ReflashUI:";

        // Reached when the parameterless overload runs after a failed lookup left a nonzero ID
        // with a null template.
        if (m_WeaponTemplate == null)
        {
            Debug.LogError(tLogScope + "m_WeaponTemplate is null, id=" + m_WeaponTemplateID);
            return;
        }

        m_AtkUILabel.text = QuamezoHelper.GetPaString((int)m_WeaponTemplate.Atk);

        m_DefUILabel.text = QuamezoHelper.GetPaString((int)m_WeaponTemplate.Def);

        m_MagUILabel.text = QuamezoHelper.GetPaString((int)m_WeaponTemplate.Mag);

        m_WeaponAtkUILabel.gameObject.SetActive(true);
        // The translated CARD_POWER text is prefixed directly, so a WeaponAtk of 120 shows as that
        // text followed by 120, with no separator added here.
        m_WeaponAtkUILabel.text = StringTranslator.GetText("CARD_POWER") + m_WeaponTemplate.WeaponAtk.ToString();

        // Sprite names come straight from the template; DefaultUI resets both to empty.
        m_PicABUI2DSpriteRenderder.SpriteName = m_WeaponTemplate.ArmPic;

        m_BGABUI2DSpriteRenderder.SpriteName = m_WeaponTemplate.TitlePic;
    }
    #endregion
}
