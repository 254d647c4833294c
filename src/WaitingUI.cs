/*
 * Runs a blocking wait screen that can hide itself after a delay and then call a method by name on
 * a chosen object. Each show also turns on the wait animation in WaitAnimatUI through Main. The
 * stored request and the single timer are shared: ShowUIAndCallback sets both, and when the timer
 * fires Update hides the screen and sends the stored message.
 */
using UnityEngine;

public class WaitingUIRequest
{
    /// <summary>
    /// Target for Unity's SendMessage; the callback runs only when this is set and the method name
    /// is non-empty.
    /// </summary>
    public GameObject		m_CallBackGameObject = null;
    public string		    m_CallbackFunctionName = string.Empty;
	/// <summary>
	/// Single argument passed with the message; may be null.
	/// </summary>
	public object           m_CallbackArgu = null;
}

public class WaitingUI : MonoBehaviour
{
    public const string LOG_SCOPE = "WaitingUI:";
	private static bool m_IsShowLog = false;

    public GameObject m_BigGroup = null;

	private WaitingUIRequest	m_Request	= null;
	
	UI.UITimer			m_UpdateTimer = new UI.UITimer();

    private void Start()
    {
        if (!CheckGameObject()) { return; }
    }

    private bool CheckGameObject()
    {
        string Tag = LOG_SCOPE + "CheckGameObject:";
        if ( m_IsShowLog ) { Debug.Log(Tag);}
        if( !m_BigGroup )
        {
            Debug.LogError(Tag+ "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
        return true;
    }

	void Update()
	{
		OnTickUpdateTimer();
	}
    private void OnTickUpdateTimer()
    {
        if( m_UpdateTimer.TickTimer() )
        {
            // Hiding happens first, so the screen is already closed when the callback runs and the
            // callback may show it again.
            ShowUI(false);
            if( m_Request != null )
            {
                if( m_Request.m_CallBackGameObject != null
                   && m_Request.m_CallbackFunctionName != string.Empty )
                {
                    m_Request.m_CallBackGameObject.SendMessage(m_Request.m_CallbackFunctionName,
                                                               m_Request.m_CallbackArgu);
                }
            }
        }
    }
    public void ShowUI(bool bShow)
    {
        string Tag = LOG_SCOPE + "ShowUI:";
        if ( m_IsShowLog ) { Debug.Log(Tag + "show="+bShow);}
        if( bShow )
        {
            // A plain show clears any stored request, so a callback left from an earlier
            // ShowUIAndCallback no longer fires when the timer ticks.
            m_Request = null;
        }
		m_BigGroup.SetActive(bShow);
		Main.GetInstance().m_WaitAnimatUI.ShowUIForWait(bShow);
    }
	
	// 打开加载提示，根据时间过后，自动隐藏
	public void ShowUIAutoHide(float fDuration)
	{
		string Tag = LOG_SCOPE + "ShowUIAutoHide:";
		if ( m_IsShowLog ) { Debug.Log(Tag + "show="+fDuration);}
		// No request is kept, so when the timer fires the screen only hides.
		m_Request = null;
		m_BigGroup.SetActive(true);
		m_UpdateTimer.EnableTimer(true, fDuration, false);
		Main.GetInstance().m_WaitAnimatUI.ShowUIForWait(true);
	}
	
	// 打开加载提示，根据时间过后，自动隐藏，并且执行回调
	public void ShowUIAndCallback(float fDuration, WaitingUIRequest Req)
	{
		string Tag = LOG_SCOPE + "ShowUIAndCallback:";
		if ( m_IsShowLog ) { Debug.Log(Tag + "show="+fDuration);}
		// Kept until the timer fires; hiding with ShowUI(false) leaves it in place.
		m_Request = Req;
		m_BigGroup.SetActive(true);
		m_UpdateTimer.EnableTimer(true, fDuration, false);
		Main.GetInstance().m_WaitAnimatUI.ShowUIForWait(true);
	}
}
