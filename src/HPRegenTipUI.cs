/*
 * Shows a tip with the time left until HP regenerates, refreshing that text on a timer while the
 * tip is visible. OnShowUI stores the request, runs the base checks, shows the root and sets
 * position and text once. Each frame while shown, Update ticks the timer to rewrite the label and
 * hides the tip on any left mouse release. The position comes either from a fixed world point or
 * from a followed object, plus a local offset.
 */
using UnityEngine;

public class HPRegenTipUI : QuamezoRootUI
{
    private const string LOG_SCOPE = "HPRegenTipUI:";

    public static bool m_IsShowLog = false;

    private const float UPDATE_INTERVAL = 1f;

    private HPRegenTipUIRequest m_TipUIRequest = null;

    public UILabel m_RemainTimeLbl = null;

    private UI.UITimer m_UpdateTimer = new UI.UITimer();

    private void Start()
    {
        // Started once at Start with a one-second interval; Update ticks it only while the tip is
        // shown, so the label refreshes about once a second during display.
        m_UpdateTimer.EnableTimer(true, UPDATE_INTERVAL, true);
    }

    private void Update()
    {
	    // When hidden, neither the timer nor the mouse check runs, so a mouse release can only
	    // close a visible tip.
	    if (!IsShowUI()) {
		    return;
	    }

	    OnTickUpdateTimer();
	    // Any left-button release anywhere closes the tip, including the release that follows the
	    // press that opened it.
	    _HandleMouseButtonUp();
    }

    private void OnTickUpdateTimer()
    {
        if( m_UpdateTimer.TickTimer() )
        {
            _UpdateRemainLbl();
        }
    }

    public override void InitByAwake()
    {
        string Tag = LOG_SCOPE + "InitByAwake:";
        if ( m_IsShowLog ) { Debug.Log(Tag);}
    }

    public override bool CheckGameObject()
    {
        string Tag = LOG_SCOPE + "CheckGameObject:";
        if ( m_IsShowLog ) { Debug.Log(Tag);}
        // Only the remaining-time label is required; without it _UpdateRemainLbl could not write
        // text.
        if( !m_RemainTimeLbl )
        {
            Debug.LogError(Tag+ "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
        return true;
    }

    public override bool CheckData()
    {
        string Tag = LOG_SCOPE + "CheckData:";
        if( m_IsShowLog ) { Debug.Log(Tag); }
        if( m_TipUIRequest == null )
        {
            Debug.LogError(Tag +"Data == null");
            return false;
        }
        return true;
    }

    public override void DefaultUI()
    {
        string Tag = LOG_SCOPE + "DefaultUI:";
        if( m_IsShowLog ) { Debug.Log(Tag); }
        if(!CheckGameObject()) { return; }
    }

    /// <summary>
    /// Clears the stored request, so CheckData fails until OnShowUI supplies a new one.
    /// </summary>
    public override void DefaultParameter()
    {
        m_TipUIRequest = null;
    }

    public void OnShowUI(HPRegenTipUIRequest Msg)
    {
        string Tag = LOG_SCOPE+"OnShowTipUI:";
        if( m_IsShowLog ) { Debug.Log(Tag); }

        // Stored before IsCheckSuccess, whose result decides whether the tip is shown at all.
        m_TipUIRequest = Msg;
        if (!IsCheckSuccess(true)) { return; }
        ShowHideUI(true);

        _UpdateUI();
    }

    public void OnHideUI()
    {
        string Tag = LOG_SCOPE+"OnHideTipUI, ";
        if (m_IsShowLog) { Debug.Log(Tag); }
        ShowHideUI(false);
    }

    private void _UpdateUI()
    {
        string Tag = LOG_SCOPE + "_UpdateUI:";
        if (m_IsShowLog) { Debug.Log(Tag); }
        _UpdatePosition();
        _UpdateRemainLbl();
    }

    private void _UpdateRemainLbl()
    {
        GameClient Client = GameClient.GetGameClient();
        // Splits the seconds into whole minutes and leftover seconds, e.g. 125 gives 2 and 5; both
        // go to the translation text as strings with no zero padding.
        int iRemainSec = Client.CalcHpRegenRemainSec();
        int iRemainMin = iRemainSec / 60;
        int iRemainNormalSec = iRemainSec % 60;
        m_RemainTimeLbl.text = StringTranslator.GetText("MAIN_HP_REGENERATE_REMAIN_TIME", iRemainMin.ToString(), iRemainNormalSec.ToString());
    }

    private void _UpdatePosition()
    {
        // The position is set here, from OnShowUI, and not again on later frames.
        if( m_TipUIRequest.m_IsFollow )
        {
            _UpdateFollowPosition();
        }
        else
        {
            _UpdateFixPosition();
        }
    }

    private void _HandleFollowPosition()
    {
        if(m_TipUIRequest.m_IsFollow)
        {
            _UpdateFollowPosition();
        }
    }

    private void _UpdateLocalPosition()
    {
        // Adds the offset to local position after world position was set, so the offset is in the
        // parent's local units.
        m_RootGameObject.transform.localPosition += m_TipUIRequest.m_Offset;
    }

    private void _UpdateFixPosition()
    {
        m_RootGameObject.transform.position = m_TipUIRequest.m_Position;
        _UpdateLocalPosition();
    }

    private void _UpdateFollowPosition()
    {
        // With no follow object, the root keeps whatever position it already had.
        if (m_TipUIRequest.m_FollowObj!= null)
        {
            m_RootGameObject.transform.position = m_TipUIRequest.m_FollowObj.transform.position;
            _UpdateLocalPosition();
        }
    }

    private void _HandleMouseButtonUp()
    {
        string Tag = LOG_SCOPE + "_HandleMouseButtonUp:";

        if (!Input.GetMouseButtonUp(0))
        {
            return;
        }

        if (m_IsShowLog) { Debug.Log(Tag); }
        OnHideUI();
    }
}
