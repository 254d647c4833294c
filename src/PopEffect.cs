using UnityEngine;

/// <summary>
/// Pop() snaps the object to its begin alpha, position and scale, waits m_DelaySec, then tweens
/// alpha, position and scale together. Only the position tween reports back, through OnFinish.
/// </summary>
public class PopEffect : MonoBehaviour
{
	// Pop tween.
	public UITweener.Method m_PositionTweenMethod = UITweener.Method.Linear;
	public GameObject m_BeginPosObject = null;
	public Vector3 m_BeginPosition = Vector3.zero;
	public GameObject m_EndPosObject = null;
	public Vector3 m_PositionAmount = Vector3.zero;
	public UITweener.Method m_ScaleTweenMethod = UITweener.Method.Linear;
	public Vector3 m_ScaleAmount = Vector3.zero;
	/// <summary>
	/// This is counted down in place and never restored, so the delay is used up by the first pop.
	/// </summary>
	public float m_DelaySec = 0.0f;	//Delay before pop.
	public float m_BeginAlpha = 1.0f;	//Begin value for pop.
	public float m_EndAlpha = 1.0f;
	public float m_AlphaDuration = 1.0f;
	public float m_PosDuration = 1.0f;
	public Vector3 m_BeginScale = Vector3.one;	//Begin value for pop.
	public float m_ScaleDuration = 1.0f;
	
	private bool	m_Running	= false;	//Is doing pop or not.
	/// <summary>
	/// This is never cleared, so after m_ReserveWhileFinish keeps the object, a later Pop() only
	/// resets begin values and starts no new tween.
	/// </summary>
	private bool	m_Poping	= false;	//If is true means begin to pop.
	
	public GameObject	m_FinishCBObject = null;
	public string	m_FinishCBFunction = string.Empty;
	public bool		m_ReserveWhileFinish = false;
	public bool		m_HideWhileFinish = false;
	
	private TweenAlpha	m_TweenAlpha	= null;
	private TweenScale	m_TweenScale	= null;
	private TweenPosition m_Position	= null;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (m_Running) {	//If is running.
			//Calculate delay time.
			m_DelaySec -= Time.deltaTime;
			//If not poping and delay time passed.
			if (m_DelaySec <= 0.0f && m_Poping == false) {
				DoPop();
			}
		}
	}

	private void InitPop () {
		//Init begin value.
		m_TweenAlpha = TweenAlpha.Begin(gameObject, 0.01f, m_BeginAlpha);
		if (m_BeginPosObject != null)
		{
			m_BeginPosition = m_BeginPosObject.transform.localPosition;
		}
		gameObject.transform.localPosition = m_BeginPosition;
		gameObject.transform.localScale = m_BeginScale;
	}

	private void DoPop () {
		//Set poping to true.
		m_Poping = true;
		//Inst tween alpha.
		m_TweenAlpha = TweenAlpha.Begin(gameObject, m_PosDuration, m_EndAlpha);
		m_TweenAlpha.method = UITweener.Method.EaseInOut;
		if (m_EndPosObject != null)
		{
			// The end object replaces m_PositionAmount with the offset from the current position.
			// For example, current (0,0,0) and end (0,80,0) give an amount of (0,80,0).
			m_PositionAmount = m_EndPosObject.transform.localPosition - gameObject.transform.localPosition;
		}
		//Inst tween position.
		m_Position = TweenPosition.Begin(gameObject, m_PosDuration, gameObject.transform.localPosition + m_PositionAmount);
		m_Position.method = m_PositionTweenMethod;
		// OnFinish follows the position duration, so a longer scale tween can still be running
		// when the object is hidden or destroyed.
		m_Position.eventReceiver = gameObject;
		m_Position.callWhenFinished = "OnFinish";
		//Inst tween scale.
		m_TweenScale = TweenScale.Begin(gameObject, m_ScaleDuration, transform.localScale + m_ScaleAmount);
		m_TweenScale.method = m_ScaleTweenMethod;
	}
	
	public void OnFinish () {
		if (m_FinishCBObject != null && m_FinishCBFunction != string.Empty)
		{
			m_FinishCBObject.SendMessage(m_FinishCBFunction);
		}
		//Stop pop function.
		m_Running = false;
		if (m_ReserveWhileFinish) {
			return;
		}
		//Destroy self.
		if (m_HideWhileFinish) {
			gameObject.SetActive(false);
		} else {
			DestroyObject(this.gameObject);
		}
	}

	public void Pop () {
		InitPop();
		//Set running to true.
		m_Running = true;
	}
}
