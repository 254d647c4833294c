/*
 * Shows a random tip string in a label and replaces it with another one on a repeating
 * UPDATE_TIP_INTERVAL timer. Start validates the label, writes the first tip and starts the timer,
 * which Update ticks each frame. OnEnable also writes a fresh tip, so the text changes whenever
 * the object is shown again.
 */
using UnityEngine;
using UI;

public class LoadingTip : MonoBehaviour
{
	public const string LOG_SCOPE = "LoadingTip:";
	private const float UPDATE_TIP_INTERVAL = 1f;
	
	public UILabel ContentUILabel;
	
	//　私有變數
	private UITimer m_UpdateTipTimer = new UITimer();
	
/////////////////////////////////////////////////////////////////////////////////
// Tool
/////////////////////////////////////////////////////////////////////////////////

// Member running fun on the first frame.
static bool m_IsShowLog = false;

void Start () 
{	
	if (false == CheckGameObject())
	{
		return;
	}
	
	// Writes a tip at once, so the label is not blank until the first interval elapses.
	_UpdateTipString();
	m_UpdateTipTimer.EnableTimer(true, UPDATE_TIP_INTERVAL, true);
}

private bool CheckGameObject()
{
	string   LOG_SCOPE = "LoadingTip:";
	if (true == m_IsShowLog) Debug.Log(LOG_SCOPE);	

	if (!ContentUILabel)
	{
		Debug.LogError(LOG_SCOPE + "GameObject UIButton Or UISprite Or UILabel is null");
		return false;
	}	
	
	return true;
}

// Called once per frame
void Update()
{	
	OnTickUpdateTipTimer();
}

void OnTickUpdateTipTimer()
{
	// A true result from the tick means an interval has passed, and a new random tip replaces the
	// current one.
	if (m_UpdateTipTimer.TickTimer())
	{
		_UpdateTipString();
	}
}

void OnEnable()
{
	string   LOG_SCOPE = "LoadingTip:" + "OnEnable:";
	if (true == m_IsShowLog) Debug.Log(LOG_SCOPE);	
	
	_UpdateTipString();
}

void OnDisable()
{
	string   LOG_SCOPE = "LoadingTip:" + "OnDisable:";
	if (true == m_IsShowLog) Debug.Log(LOG_SCOPE);	
}
/////////////////////////////////////////////////////////////////////////////////
// Private
/////////////////////////////////////////////////////////////////////////////////

private void _UpdateTipString()
{
	string   LOG_SCOPE = "LoadingTip:" + "_UpdateTipString:";
	if (true == m_IsShowLog) Debug.Log(LOG_SCOPE);
	
	string TipString = StringManager.Instance.GetRandomTipString();
	ContentUILabel.text = TipString;
}
/////////////////////////////////////////////////////////////////////////////////
}
