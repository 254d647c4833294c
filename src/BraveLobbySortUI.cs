/*
 * A pop-up that edits the lobby card list's type filters and sort order, which are kept as fields
 * on the LobbyStage singleton. OnShowBraveLobbySortUI activates the object, and Load copies those
 * fields into the toggles. OnClickAcceptUIButton runs Write to copy the toggles back, calls
 * BraveLobbyUI.OnChangePopupList and hides the pop-up. Closing hides without writing, and the next
 * show reloads from LobbyStage, so edits that were not accepted are dropped. m_TypeAll acts as a
 * master switch over the eight type toggles and is not written to LobbyStage.
 */
using UnityEngine;
using EntityLibrary;

public class BraveLobbySortUI : QuamezoItemUI
{
    public const string LOG_SCOPE = "BraveLobbySortUI:";
    static private bool m_IsShowLog = false;

    /// <summary>
    /// Fetched from LobbyStage each time the pop-up opens; CheckData fails without it, and
    /// accepting calls its OnChangePopupList.
    /// </summary>
    private BraveLobbyUI m_BraveLobbyUI;

    /// <summary>
    /// Nine type filter toggles: m_TypeAll plus eight that each mirror a m_IsType field on
    /// LobbyStage.
    /// </summary>
    public UIToggle m_TypeAll;
    public UIToggle m_TypeLeg;
    public UIToggle m_TypeGold;
    public UIToggle m_TypeAdv;
    public UIToggle m_TypeMod;
    public UIToggle m_TypeMen;
    public UIToggle m_TypeWomen;
    public UIToggle m_TypeAsexual;
    public UIToggle m_TypeItem;

    /// <summary>
    /// m_SortBySize holds the inverse of LobbyStage.m_IsReversion; the other eight sort toggles
    /// each stand for one ESortType value.
    /// </summary>
    public UIToggle m_SortBySize;
    public UIToggle m_SortTotal;
    public UIToggle m_SortTime;
    public UIToggle m_SortStar;
    public UIToggle m_SortLVType;
    public UIToggle m_SortLV;
    public UIToggle m_SortATK;
    public UIToggle m_SortDEF;
    public UIToggle m_SortMAG;

    //--------------------------------------------------------------------------
    void Start()
    {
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

        // All eighteen toggles must be assigned; a single missing one makes the check fail.
        if (!m_TypeAll ||
        !m_TypeLeg ||
        !m_TypeGold ||
        !m_TypeAdv ||
        !m_TypeMod ||
        !m_TypeMen ||
        !m_TypeWomen ||
        !m_TypeAsexual ||
        !m_TypeItem ||
        !m_SortBySize ||
        !m_SortTotal ||
        !m_SortTime ||
        !m_SortStar ||
        !m_SortLVType ||
        !m_SortLV ||
        !m_SortATK ||
        !m_SortDEF ||
        !m_SortMAG)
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

        if (m_BraveLobbyUI == null)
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
    }

    //DefaultParameter--------------------------------------------------------------------
    public override void DefaultParameter()
    {
    }

    //OnShowBraveLobbySortUI-------------------------------------------------

    public void OnShowBraveLobbySortUI()
    {
        string scopeStr = "BraveLobbySortUI:OnShowBraveLobbySortUIUI, ";
        if (m_IsShowLog)
        {
            Debug.Log(scopeStr);
        }

        m_BraveLobbyUI = LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI;
        if (!IsCheckSuccess(true))
        {
            return;
        }

        // Activation comes after the gate, so a failed check does not open the pop-up.
        gameObject.SetActive(true);
        ReflashUI();
    }

    //OnClickAcceptUIButton--------------------------------------------------------------

    public void OnClickAcceptUIButton()
    {
        string scopeStr = LOG_SCOPE;
        if (m_IsShowLog)
        {
            Debug.Log(scopeStr);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        // Write stores the settings on LobbyStage before OnChangePopupList is called and the
        // pop-up is hidden.
        Write();
        m_BraveLobbyUI.OnChangePopupList();
        gameObject.SetActive(false);
    }

    //OnClickCloseUIButton--------------------------------------------------------------

    public void OnClickCloseUIButton()
    {
        string scopeStr = LOG_SCOPE;
        if (m_IsShowLog)
        {
            Debug.Log(scopeStr);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        // Hides without Write, so LobbyStage keeps its old settings, and Load overwrites the
        // edited toggles on the next show.
        gameObject.SetActive(false);
    }

    //OnClicFilterUIToggle-------------------------------------------------------------------

    public void OnClicFilterUIToggle(UIToggle F_UIToggle)
    {
        string scopeStr = LOG_SCOPE;
        if (m_IsShowLog)
        {
            Debug.Log(scopeStr+ "F_UIToggle.startsActive:" + F_UIToggle.startsActive);
        }

        // Changing the master toggle copies its value to all eight type toggles. Changing any
        // other toggle recomputes the master as the AND of the eight; for example, unchecking only
        // the women toggle turns the master off, and checking it again turns the master back on.
        if (F_UIToggle == m_TypeAll)
        {
            m_TypeLeg.value = F_UIToggle.value;
            m_TypeGold.value = F_UIToggle.value;
            m_TypeAdv.value = F_UIToggle.value;
            m_TypeMod.value = F_UIToggle.value;
            m_TypeMen.value = F_UIToggle.value;
            m_TypeWomen.value = F_UIToggle.value;
            m_TypeAsexual.value = F_UIToggle.value;
            m_TypeItem.value = F_UIToggle.value;
        }
        else
        {
            if (m_TypeLeg.value
            && m_TypeGold.value
            && m_TypeAdv.value
            && m_TypeMod.value
            && m_TypeMen.value
            && m_TypeWomen.value
            && m_TypeAsexual.value
            && m_TypeItem.value)
            {
                m_TypeAll.value = true;
            }
            else
            {
                m_TypeAll.value = false;
            }
        }
    }

    //ReflashUI-----------------------------------------------------------------------

    void ReflashUI()
    {
        string scopeStr = LOG_SCOPE;
        if (m_IsShowLog)
        {
            Debug.Log(scopeStr);
        }

        Load();
    }

    //Load-------------------------------------------------------------------------
    void Load()
    {
        string scopeStr = LOG_SCOPE;
        if (m_IsShowLog)
        {
            Debug.Log(scopeStr);
        }

        // The master toggle is derived, not loaded: it is on only when all eight stored type flags
        // are true.
        if (LobbyStage.GetInstance().m_IsTypeLeg
        && LobbyStage.GetInstance().m_IsTypeGold
        && LobbyStage.GetInstance().m_IsTypeAdv
        && LobbyStage.GetInstance().m_IsTypeMod
        && LobbyStage.GetInstance().m_IsTypeMen
        && LobbyStage.GetInstance().m_IsTypeWomen
        && LobbyStage.GetInstance().m_IsTypeAsexual
        && LobbyStage.GetInstance().m_IsTypeItem)
        {
            m_TypeAll.value = true;
        }
        else
        {
            m_TypeAll.value = false;
        }
        m_TypeLeg.value = LobbyStage.GetInstance().m_IsTypeLeg;
        m_TypeGold.value = LobbyStage.GetInstance().m_IsTypeGold;
        m_TypeAdv.value = LobbyStage.GetInstance().m_IsTypeAdv;
        m_TypeMod.value = LobbyStage.GetInstance().m_IsTypeMod;
        m_TypeMen.value = LobbyStage.GetInstance().m_IsTypeMen;
        m_TypeWomen.value = LobbyStage.GetInstance().m_IsTypeWomen;
        m_TypeAsexual.value = LobbyStage.GetInstance().m_IsTypeAsexual;
        m_TypeItem.value = LobbyStage.GetInstance().m_IsTypeItem;

        // The size toggle shows the inverse of m_IsReversion and Write stores it inverted again,
        // so the stored flag round-trips unchanged.
        m_SortBySize.value = !LobbyStage.GetInstance().m_IsReversion;

        // Only the toggle that matches the stored sort is set true, and a value outside the eight
        // listed falls back to the time toggle; ES_RANK maps to the m_SortLVType toggle.
        if (LobbyStage.GetInstance().m_Sort == BraveLobbyUI.ESortType.ES_TIME)
        {
            m_SortTime.value = true;
        }
        else if (LobbyStage.GetInstance().m_Sort == BraveLobbyUI.ESortType.ES_TOTAL)
        {
            m_SortTotal.value = true;
        }
        else if (LobbyStage.GetInstance().m_Sort == BraveLobbyUI.ESortType.ES_STAR)
        {
            m_SortStar.value = true;
        }
        else if (LobbyStage.GetInstance().m_Sort == BraveLobbyUI.ESortType.ES_RANK)
        {
            m_SortLVType.value = true;
        }
        else if (LobbyStage.GetInstance().m_Sort == BraveLobbyUI.ESortType.ES_LV)
        {
            m_SortLV.value = true;
        }
        else if (LobbyStage.GetInstance().m_Sort == BraveLobbyUI.ESortType.ES_ATK)
        {
            m_SortATK.value = true;
        }
        else if (LobbyStage.GetInstance().m_Sort == BraveLobbyUI.ESortType.ES_DEF)
        {
            m_SortDEF.value = true;
        }
        else if (LobbyStage.GetInstance().m_Sort == BraveLobbyUI.ESortType.ES_MAG)
        {
            m_SortMAG.value = true;
        }
        else
        {
            m_SortTime.value = true;
        }
    }

    //Write---------------------------------------------------------------

    void Write()
    {
        string scopeStr = LOG_SCOPE;
        if (m_IsShowLog)
        {
            Debug.Log(scopeStr);
        }

        // Recomputes the master so it agrees with the eight toggles before they are stored; the
        // master itself is not stored.
        if (m_TypeLeg.value
        && m_TypeGold.value
        && m_TypeAdv.value
        && m_TypeMod.value
        && m_TypeMen.value
        && m_TypeWomen.value
        && m_TypeAsexual.value
        && m_TypeItem.value)
        {
            m_TypeAll.value = true;
        }
        else
        {
            m_TypeAll.value = false;
        }

        LobbyStage.GetInstance().m_IsTypeLeg = m_TypeLeg.value;
        LobbyStage.GetInstance().m_IsTypeGold = m_TypeGold.value;
        LobbyStage.GetInstance().m_IsTypeAdv = m_TypeAdv.value;
        LobbyStage.GetInstance().m_IsTypeMod = m_TypeMod.value;
        LobbyStage.GetInstance().m_IsTypeMen = m_TypeMen.value;
        LobbyStage.GetInstance().m_IsTypeWomen = m_TypeWomen.value;
        LobbyStage.GetInstance().m_IsTypeAsexual = m_TypeAsexual.value;
        LobbyStage.GetInstance().m_IsTypeItem = m_TypeItem.value;

        LobbyStage.GetInstance().m_IsReversion = !m_SortBySize.value;

        // The first true toggle in this order wins: time, total, star, LV type, LV, ATK, DEF, MAG.
        // With none on, ES_TIME stays as the default, and m_SortLVType is stored as ES_RANK,
        // matching the mapping in Load.
        BraveLobbyUI.ESortType eSort = BraveLobbyUI.ESortType.ES_TIME;
        if (m_SortTime.value)
        {
            eSort = BraveLobbyUI.ESortType.ES_TIME;
        }
        else if (m_SortTotal.value)
        {
            eSort = BraveLobbyUI.ESortType.ES_TOTAL;
        }
        else if (m_SortStar.value)
        {
            eSort = BraveLobbyUI.ESortType.ES_STAR;
        }
        else if (m_SortLVType.value)
        {
            eSort = BraveLobbyUI.ESortType.ES_RANK;
        }
        else if (m_SortLV.value)
        {
            eSort = BraveLobbyUI.ESortType.ES_LV;
        }
        else if (m_SortATK.value)
        {
            eSort = BraveLobbyUI.ESortType.ES_ATK;
        }
        else if (m_SortDEF.value)
        {
            eSort = BraveLobbyUI.ESortType.ES_DEF;
        }
        else if (m_SortMAG.value)
        {
            eSort = BraveLobbyUI.ESortType.ES_MAG;
        }
        LobbyStage.GetInstance().m_Sort = eSort;
    }
}
