/*
 * Shows the current broadcast text from the game client's BroadcastData, then hides itself again
 * when its timer expires. OnShowUI first passes the base class's IsCheckSuccess gate. It then
 * makes the panel visible, fills m_ContentLbl and starts m_UpdateTimer. Update ticks that timer
 * only while the panel is shown, and OnHideUI runs once TickTimer reports true. If the client
 * holds no broadcast, _UpdateContent hides the panel straight away.
 */
using UnityEngine;

public class BroadcastUI : QuamezoRootUI
{
    private const string LOG_SCOPE = "BroadcastUI:";

    /// <summary>
    /// Public and static, so one switch turns the trace logs on or off for every BroadcastUI.
    /// </summary>
    public static bool m_IsShowLog = false;

    public UILabel m_ContentLbl;

    private const float UPDATE_INTERVAL = 10f;
    /// <summary>
    /// Armed by OnShowUI with UPDATE_INTERVAL and ticked only from Update while the panel is
    /// visible.
    /// </summary>
    private UI.UITimer m_UpdateTimer = new UI.UITimer();

    void Start()
    {
    
    }

    void Update()
    {
        // A hidden panel skips TickTimer, so the auto-hide can only fire while the panel is on
        // screen.
        if (false == IsShowUI())
        {
            return;
        }

        OnTickUpdateTimer();
    }

    private void OnTickUpdateTimer()
    {
        if (m_UpdateTimer.TickTimer())
        {
            OnHideUI();
        }
    }

    
    //////////////////////////////////////////////////////////////////////////
    // Inherit
    //////////////////////////////////////////////////////////////////////////
    public override void InitByAwake()
    {
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE + "InitByAwake:");
        }
    }

    public override bool CheckGameObject()
    {
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE + "CheckGameObject:");
        }

        if (null == m_ContentLbl)
        {
            Debug.LogError(LOG_SCOPE + "CheckGameObject:GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    public override bool CheckData()
    {
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE + "CheckData:");
        }

        return true;
    }

    public override void DefaultUI()
    {
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE + "DefaultUI:");
        }

        if (false == CheckGameObject())
        {
            return;
        }
    }

    // In unity, component changed callback, will re DefaultParameter.(no awake call)
    // so not clear variable. when you need clear variable, you should construct it
    // function. and call it yourself.
    public override void DefaultParameter()
    {
    }
    //////////////////////////////////////////////////////////////////////////

    public void OnShowUI()
    {
        const string LOG_SCOPE = "BroadcastUI:OnShowTipUI:";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        if (false == IsCheckSuccess())
        {
            return;
        }

        // The show comes before _UpdateUI, so a missing broadcast in _UpdateContent ends with the
        // panel hidden. The timer below is still armed after that, but Update does not tick it
        // while the panel is hidden.
        ShowHideUI(true);
        _UpdateUI();
        m_UpdateTimer.EnableTimer(true, UPDATE_INTERVAL, false);
    }

    public void OnHideUI()
    {
        const string LOG_SCOPE = "BroadcastUI:OnHideTipUI, ";
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        ShowHideUI(false);
    }

    ///////////////////////////////////////////////////////////////////////
    // Update UI
    ///////////////////////////////////////////////////////////////////////
    private void _UpdateUI()
    {
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE + "_UpdateUI:");
        }

        _UpdateContent();
    }

    private void _UpdateContent()
    {
        GameClient.BroadcastData data = GameClient.GetGameClient().m_BroadcastData;
        // With no broadcast the panel hides and the label keeps whatever text it had before.
        if (false == data.m_bIsExistBroadcast)
        {
            ShowHideUI(false);
            return;
        }

        // The localized text is built from the broadcast key, with m_sBroadcastArgu1 as its single
        // argument.
        m_ContentLbl.text = StringTranslator.GetText(data.m_sBroadcastKey, data.m_sBroadcastArgu1);
    }
    ///////////////////////////////////////////////////////////////////////

}
