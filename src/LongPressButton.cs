/*
 * Turns NGUI press and click events into messages sent to a target object. A long-press message is
 * sent when the press lasted at least LONG_PRESS_INTERVAL_TIME seconds; otherwise the click
 * message is sent. OnPress records the press start time, and OnClick measures the elapsed time
 * through HandleLongPress, sending at most one of the two messages per click. Update retries
 * initialization each frame while a level is loading.
 */
using UnityEngine;
using UI;

public class LongPressButton : MonoBehaviour
{	
	private const string LOG_SCOPE = "LongPressButton: ";
	
	private bool m_bInit = false;
    private bool m_IsShowLog = false;
	
	public GameObject CallbackTargetGameObject = null;

	public string LongPressCallback = string.Empty;
	public string ClickCallback = string.Empty;
	
	/// <summary>
    /// 判斷長按的時間
    /// </summary>
    private const float LONG_PRESS_INTERVAL_TIME = 1.0f;
	/// <summary>
	/// Time.time at the most recent press; OnClick measures the hold against it.
	/// </summary>
	private float m_fLongPressStartTime = 0.0f;
	
	private void Update()
	{
		if (!m_bInit)
		{
			Init();
		}
	}
	
	private void Init()
	{	
		if(m_IsShowLog)Debug.Log("LongPressButton: Init");
			
		if(Application.isLoadingLevel == true)
		{
			return;
		}
		
		_InitUI();
		m_bInit = true;
	}
	
	private void _InitUI()
	{
		if (null == CallbackTargetGameObject)
		{//Is Empty
		    Debug.LogError(LOG_SCOPE + "_InitUI: CallbackTargetGameObject is empty");
            return;
		}
		
		if (LongPressCallback == null)    
		{//Is Empty
		     Debug.LogError(LOG_SCOPE + "_InitUI: LongPressCallback is empty, empty");
             return;
		}
		
		if (ClickCallback == null)    
		{//Is Empty
		     Debug.LogError(LOG_SCOPE + "_InitUI: ClickCallback is empty, empty");
             return;
		}		
	}
	
	private bool HandleLongPress(bool bStart)
	{
		GameObject _Current = UICamera.currentTouch.current;
		if (null == _Current)
		{
			Debug.LogError(LOG_SCOPE + "HandleLongPress: _Current is null");
			return false;
		}
		
		if (bStart)
		{
			if(m_IsShowLog)Debug.Log(LOG_SCOPE + "HandleLongPress: start, Target = " + _Current.name);
			m_fLongPressStartTime = Time.time;
		}
		else
		{
			float fCurTime = Time.time;
			// For example, a press at 2.0 s and a click at 3.2 s give 1.2 ≥ 1.0, so it counts as a
			// long press.
			if ((fCurTime - m_fLongPressStartTime) >= LONG_PRESS_INTERVAL_TIME)
			{
				if(m_IsShowLog)Debug.Log(LOG_SCOPE + "HandleLongPress: end, Target = " + _Current.name);
				// With no target or an empty long-press name this returns false, and OnClick falls
				// through to the click message.
				if (CallbackTargetGameObject && LongPressCallback != string.Empty) 
				{
                    // DontRequireReceiver keeps a missing method on the target from logging an
                    // error.
                    CallbackTargetGameObject.SendMessage(LongPressCallback, UnityEngine.SendMessageOptions.DontRequireReceiver);
					return true;
				}
			}
		}
		return false; 
	}
	
    private void OnPress(bool Press)
    {
		if(m_IsShowLog)Debug.Log(LOG_SCOPE + "OnPress: ");
		
		if (Press)
		{
            HandleLongPress(true);
		}
       }
	
	private void OnClick()
	{
		if(m_IsShowLog)Debug.Log(LOG_SCOPE + "OnClick: ");
		
		GameObject _Current = UICamera.currentTouch.current;
		if (null == _Current)
		{
			return;
		}
		
		// A long press already sent its message, so the click message is skipped.
		if (HandleLongPress(false))
		{
			return;
		}

		if (CallbackTargetGameObject && ClickCallback != string.Empty) 
		{
            CallbackTargetGameObject.SendMessage(ClickCallback, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}
}
