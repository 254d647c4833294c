/*
 * Drives the lobby panel that compares a card's current weapon with a replacement weapon and asks
 * the player to confirm the swap. OnShowBraveLobbyEquipmentUI caches the lobby and
 * equipment-message UIs from the LobbyStage singleton, stores both template IDs, picks select or
 * check mode from whether a replacement ID was given, and has two BraveLobbyEquipmentItemTemplate
 * children render each weapon. Each button handler first runs the base-class IsCheckSuccess gate,
 * then either moves to the weapon collection stage, closes back to the lobby base view, hands the
 * swap to EquipmentMsgUI, or drops back to select mode. Assigning the mode property keeps the two
 * mode panels in step.
 */
using UnityEngine;

public class BraveLobbyEquipmentUI : QuamezoItemUI
{
    /// <summary>
    /// 授權log
    /// </summary>
    public const string LOG_SCOPE = "BraveLobbyEquipmentUI:";

    // Data -----
    // -----
    // BraveLobbyUI
    private BraveLobbyUI m_BraveLobbyUI;

    // 裝備
    private EquipmentMsgUI m_EquipmentMsgUI;

    // 現在武器
    private uint m_NowWeaponTemplateID;

    // 要更新的武器
    private uint m_NewWeaponTemplateID;

    // 模式
    private BraveLobbyEquipmentUI.EMode m_Mode;

    // UI -----
    // 現在武器   Item
    public BraveLobbyEquipmentItemTemplate m_NowBraveLobbyEquipmentItemTemplate;

    // 要更新的武器 Item
    public BraveLobbyEquipmentItemTemplate m_NewBraveLobbyEquipmentItemTemplate;

    // 切換到Select模式
    public GameObject m_ModeSelect;

    // 切換到Check模式
    public GameObject m_ModeCheck;

    /// <summary>
    /// Static, so one switch controls trace logs for every instance; the LogError calls are not
    /// gated by it.
    /// </summary>
    private static bool m_IsShowLog = false;

    /// <summary>
    /// 模式
    /// </summary>
    public enum EMode
    {
        /// <summary>
        /// 選擇模式
        /// </summary>
        EM_SELECT,

        /// <summary>
        /// 確認模式
        /// </summary>
        EM_CHECK
    }

    /// <summary>
    /// 模式
    /// </summary>
    public EMode BraveLobbyEquipmenMode
    {
        get
        {
            return m_Mode;
        }
        set
        {
            // Assigning the property switches the panels below at once, so setting the mode is all
            // that is needed to change the visible view.
            m_Mode = value;

            // 預設同步更新模式
            bool tIsShowModeSelect = false;
            bool tIsShowModeCheck = false;
            switch (m_Mode)
            {
                case EMode.EM_CHECK:
                    tIsShowModeSelect = false;
                    tIsShowModeCheck = true;
                    break;
                case EMode.EM_SELECT:
                    tIsShowModeSelect = true;
                    tIsShowModeCheck = false;
                    break;
                // Only reached by a value outside the two enum members; both flags stay false, so
                // both mode panels end up hidden.
                default:
                    Debug.LogError("out of range");
                    break;
            }

            if (m_IsShowLog)
                Debug.Log("BraveLobbyEquipmentUI:_IsShowModeSelect:" + tIsShowModeSelect + ", _IsShowModeCheck:" + tIsShowModeCheck);

            // Exactly one panel is active for either defined mode; these two objects are not
            // covered by CheckGameObject.
            m_ModeSelect.SetActive(tIsShowModeSelect);
            m_ModeCheck.SetActive(tIsShowModeCheck);
        }
    }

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
        if (!m_NewBraveLobbyEquipmentItemTemplate || !m_NowBraveLobbyEquipmentItemTemplate)
        {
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

        // 數據準備好
        if (m_BraveLobbyUI == null || m_EquipmentMsgUI == null)
        {
            // Both references are set only in OnShowBraveLobbyEquipmentUI, so this reports missing
            // data until that method has run at least once.
            Debug.LogError(tLogScope + "Data == null");
            return false;
        }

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
    /// 顯示武器UI, 要先顯示武器模式
    /// </summary>
    public void OnShowBraveLobbyEquipmentUI(uint F_NowWeaponTemplateID, uint F_NewWeaponTemplateID)
    {
        string tLogScope = LOG_SCOPE;
        if (m_IsShowLog)
            Debug.Log(tLogScope + ",F_NowWeaponTemplateID:" + F_NowWeaponTemplateID + ", F_NewWeaponTemplateID:" + F_NewWeaponTemplateID);

        // Re-read from the LobbyStage singleton on every show, so the cached references follow
        // whatever the stage holds at that moment.
        m_BraveLobbyUI = LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI;
        m_EquipmentMsgUI = LobbyStage.GetInstance().m_EquipmentMsgUI;

        m_NowWeaponTemplateID = F_NowWeaponTemplateID;
        // A nonzero replacement ID selects check mode, e.g. (5, 8) gives EM_CHECK and (5, 0) gives
        // EM_SELECT; the mode is set before the check below, so the panels switch even if that
        // check then fails.
        m_NewWeaponTemplateID = F_NewWeaponTemplateID;

        // 有新要切換的武器
        if (F_NewWeaponTemplateID != 0)
            BraveLobbyEquipmenMode = EMode.EM_CHECK;
        else
            BraveLobbyEquipmenMode = EMode.EM_SELECT;

        // ----- 檢查UI與Data -----
        if (!IsCheckSuccess(true))
        {
            return;
        }

        // Each item template gets its own ID; an ID of 0 blanks that item instead of looking it
        // up.
        ReflashUI();
    }

    /// <summary>
    /// 選擇武器
    /// 前往武器選擇庫
    /// </summary>
    public void OnClickSelectWeaponUIButton()
    {
        string tLogScope = LOG_SCOPE + "OnClickSelectWeaponUIButton, ";
        if (m_IsShowLog)
            Debug.Log(tLogScope);
        // ----- 檢查UI與Data -----
        if (!IsCheckSuccess(true))
        {
            return;
        }

        // The collection stage's mode is set first, then the active stage is switched to that
        // stage.
        WeaponCollectionStage.GetInstance().m_Mode = WeaponCollectionStage.EMode.EM_SELECT_WEAPON;
        Main.GetInstance().ChangeStage(WeaponCollectionStage.GetInstance());
    }

    /// <summary>
    /// 關閉按鈕
    /// 回到BraveLobbyUI的修改武器
    /// </summary>
    public void OnClickColseUIButton()
    {
        string tLogScope = LOG_SCOPE + "OnClickColseUIButton, ";
        if (m_IsShowLog)
            Debug.Log(tLogScope);

        // ----- 檢查UI與Data -----
        if (!IsCheckSuccess(true))
        {
            return;
        }

        // 初始化 卡牌比較基準值
        LobbyStage.GetInstance().m_EquipmentServerCardID = 0;

        // The server card ID was reset to 0 just above, which leaves OnClickYesUIButton doing
        // nothing until something sets it again; the view returns to select mode and the lobby is
        // shown at its base stage.
        BraveLobbyEquipmenMode = EMode.EM_SELECT;
        m_BraveLobbyUI.OnShowBraveLobbyUI(BraveLobbyUI.EBraveLobbyModeStage.EM_BASE, false);
    }

    /// <summary>
    /// 武器切換確認 - 是
    /// </summary>
    public void OnClickYesUIButton()
    {
        // Hands the swap to EquipmentMsgUI only when LobbyStage holds a nonzero server card ID and
        // a replacement weapon was given; with either at 0 the click has no effect and the view
        // stays as it is.
        string tLogScope = LOG_SCOPE + "OnClickYesUIButton, ";
        if (m_IsShowLog)
            Debug.Log(tLogScope);
        
        // ----- 檢查UI與Data -----
        if (!IsCheckSuccess(true))
        {
            return;
        }

        // 確認能顯示
        if (LobbyStage.GetInstance().m_EquipmentServerCardID != 0 &&  m_NewWeaponTemplateID != 0)
        {
            // 顯示切換裝備UI, 並傳送Server
            m_EquipmentMsgUI.OnShowEquipmentMsgUI(LobbyStage.GetInstance().m_EquipmentServerCardID, m_NewWeaponTemplateID);
        }
    }

    /// <summary>
    /// 武器切換確認 - 否
    /// 回到EM_SELECT模式
    /// </summary>
    public void OnClickNoUIButton()
    {
        string tLogScope = LOG_SCOPE + "OnClickNoUIButton, ";
        if (m_IsShowLog)
            Debug.Log(tLogScope);
        
        // ----- 檢查UI與Data -----
        if (!IsCheckSuccess(true))
        {
            return;
        }

        // Returns to select mode without touching the stored IDs or the server card ID, so both
        // item displays stay as they were.
        BraveLobbyEquipmenMode = EMode.EM_SELECT;
    }
    #endregion

    #region ReflashUI
    /// <summary>
    /// Each item does its own table lookup and error logging, so a failed lookup for one weapon
    /// leaves only that item on its previous display.
    /// </summary>
    private void ReflashUI()
    {
        string tLogScope = LOG_SCOPE;

        if (m_IsShowLog)
            Debug.Log(tLogScope);

        m_NowBraveLobbyEquipmentItemTemplate.OnShowBraveLobbyEquipmentItemTemplateUI(m_NowWeaponTemplateID);

        m_NewBraveLobbyEquipmentItemTemplate.OnShowBraveLobbyEquipmentItemTemplateUI(m_NewWeaponTemplateID);
    }
    #endregion
}
