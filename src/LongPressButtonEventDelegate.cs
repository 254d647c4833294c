/*
 * Drives lists of NGUI EventDelegate callbacks from one widget's touches: click, long-press start
 * and end, drag start and end, and a repeating callback while held. OnPress arms the per-press
 * state and fires the end events on release. After initialization, Update fires the repeating list
 * every OnPressContinuousIntervalTime seconds and fires onPressStart once the hold reaches
 * LONG_PRESS_INTERVAL_TIME. It also cancels the hold when the touched object moves. OnClick is
 * suppressed once a long press has started or ended.
 */
using System.Collections.Generic;
using UnityEngine;
using UI;


public class LongPressButtonEventDelegate : MonoBehaviour
{	
	private const string LOG_SCOPE = "LongPressButtonEventDelegate: ";
	
	private bool m_bInit = false;
    private bool m_IsShowLog = false;
	
	/// <summary>
	/// Reset to false on each press and set true by OnDrag only after onDradStart fires, so
	/// onDradEnd on release needs onDradStart to have fired during that press.
	/// </summary>
	private bool m_ExeDragStartEventOver = true;
	
	private bool m_Pressing = false;
	
	/// <summary>
	/// Default only; Awake replaces it with the value from the parameter table.
	/// </summary>
	private float LONG_PRESS_INTERVAL_TIME = 0.30f;
	public List<EventDelegate> onClick = new List<EventDelegate>();
    public List<EventDelegate> onPressStart = new List<EventDelegate>();
	public List<EventDelegate> onPressEnd = new List<EventDelegate>();
	
	public List<EventDelegate> onDradStart = new List<EventDelegate>();
    public List<EventDelegate> onDradEnd = new List<EventDelegate>();
	
	public List<EventDelegate> onPressContinuous = new List<EventDelegate>();
	
	/// <summary>
    /// 判斷長按的時間
    /// </summary>
	private float m_fLongPressStartTime = 0.0f;
	
	private float OnPressContinuousIntervalTime = 0.1f;
	private float m_fPressContinuousIntervalTimer = 0.0f;
	
	//是否有執行onPressStart
	private bool m_IsExePressStartEventOver = false;
	//是否有執行onPressEnd
	private bool m_IsExePressEndEventOver = false;
	
	private GameObject m_Touch;
	      
	private Vector3 m_SourcePosition = Vector3.zero;	//一開始按下時的位置
	
    void Awake()
	{
		//从对应的常量中获取数据.
		LONG_PRESS_INTERVAL_TIME = EntityLibrary.TableManager.GetParameterData().LongPressIntervalTime;
	}
	
	private void Update()
	{
		if (!m_bInit)
		{
			Init();
		}
		else
		{
			 //點著且一直呼叫的狀態
			 if (m_Pressing && onPressContinuous.Count != 0)
			 {
				        // The timer resets to zero and drops the overshoot; with a deltaTime of
				        // 0.03 s it reaches 0.12 s on the fourth frame, fires, and starts again.
				        m_fPressContinuousIntervalTimer += Time.deltaTime;
				       if (m_fPressContinuousIntervalTimer > OnPressContinuousIntervalTime)
		               {
                        EventDelegate.Execute(onPressContinuous);
				        m_fPressContinuousIntervalTimer = 0.0f;
				       }
			 }

			// m_Touch and m_SourcePosition are captured on press. If the touched object's position
			// changes, the hold ends, and returning skips this frame's long-press check.
			if (m_Pressing && m_SourcePosition != m_Touch.transform.position)
			{//點著拖曳時就離開它
				m_Pressing = false;
				return;
			}
			
			if (m_Pressing && m_IsExePressStartEventOver == false && onPressStart.Count != 0) 
			{
				float fCurTime = Time.time;
				// With the 0.3 s default and a press at 5.0 s, the first Update at or after 5.3 s
				// plays the sound and fires onPressStart; the flag keeps it from firing again
				// during this press.
				if ((fCurTime - m_fLongPressStartTime) >= LONG_PRESS_INTERVAL_TIME)
				{
					if(m_IsShowLog)Debug.Log("EventDelegate.Execute(onPressStart) 長按開始事件");
					
					SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_WINDOW_SLIDE_SCALE);
					
					EventDelegate.Execute(onPressStart);
					
					m_IsExePressStartEventOver = true;
				}
			}
		}
	}
	
	private void Init()
	{	
		if(m_IsShowLog)Debug.Log("LongPressButtonEventDelegate: Init");
			
		if(Application.isLoadingLevel == true)
		{
			return;
		}

		_InitUI();
		m_bInit = true;
	}
	
	private void _InitUI()
	{
	}
	
	private bool HandleLongPress(bool bStart)
	{
		if(m_IsShowLog)Debug.Log(LOG_SCOPE + "HandleLongPress: ");

		GameObject _Current = UICamera.currentTouch.current;
		if (null == _Current)
		{
			Debug.LogError(LOG_SCOPE + "HandleLongPress: _Current is null");
			return false;
		}
		
		if (bStart)
		{
			if(m_IsShowLog)Debug.Log(LOG_SCOPE + "HandleLongPress: start, Target = " + _Current.name);
			// Records the time, position and object that Update later compares against.
			m_fLongPressStartTime = Time.time;
			m_SourcePosition = _Current.transform.position;
			m_Touch = _Current;
		}
		else
		{
			float fCurTime = Time.time;
			if(m_IsShowLog)Debug.Log(LOG_SCOPE + "HandleLongPress: ");
			if ((fCurTime - m_fLongPressStartTime) >= LONG_PRESS_INTERVAL_TIME)
			{
				if(m_IsShowLog)Debug.Log(LOG_SCOPE + "HandleLongPress: end, Target = " + _Current.name);
				
				if(m_IsShowLog)Debug.Log("EventDelegate.Execute(onPressEnd)");
				EventDelegate.Execute(onPressEnd);
				return true;
			}
		}
		return false; 
	}
	
    private void OnPress(bool Press)
    {
		if (enabled == false)
			return;
			
		if(m_IsShowLog)Debug.Log(LOG_SCOPE + "OnPress: " + Press);
		
		// Tracks the hold state for Update; a release or a move clears it.
		m_Pressing = Press;
		if (Press)
		{
			// Per-press flags are cleared here so that the previous press cannot suppress this
			// press's click or end events.
			m_IsExePressStartEventOver = false;
			m_IsExePressEndEventOver = false;
            HandleLongPress(true);
			
			m_ExeDragStartEventOver = false;
			
			m_fPressContinuousIntervalTimer = 0.0f;
			
			//initiates one-time event
			if (onPressContinuous.Count != 0)
			{
				// The same sound plays again on release, so held buttons with a repeating callback
				// sound on both edges.
				SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BTN_CLICK);
			}
		} 
		else
		{
			
			if (onPressContinuous.Count != 0)
			{
			    SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BTN_CLICK);
			}
			
			// onPressEnd fires only if onPressStart fired during this press, which needs a
			// non-empty onPressStart list.
			if (m_IsExePressStartEventOver == true && onPressEnd.Count != 0)
			{
				if(m_IsShowLog)Debug.Log("EventDelegate.Execute(onPressEnd) 執行長按結束事件");
				EventDelegate.Execute(onPressEnd);
				m_IsExePressEndEventOver = true;
			}
			
			if (m_ExeDragStartEventOver == true && onDradEnd.Count != 0)
			{
				if(m_IsShowLog)Debug.Log("EventDelegate.Execute(onPressEnd) 執行拖曳結束事件");
				EventDelegate.Execute(onDradEnd);
			}
		}
       }
	
	private void OnClick()
	{
		if (enabled == false)
			return;
		
		if(m_IsShowLog)Debug.Log(LOG_SCOPE + "OnClick: ");
		
		GameObject _Current = UICamera.currentTouch.current;
		if (null == _Current)
		{
			return;
		}
		
		if (m_IsExePressStartEventOver ==  true || m_IsExePressEndEventOver == true)//避免執行長按結束回報又給我回報onclick
		{
			return;
		}
		
		{
			if(m_IsShowLog)Debug.Log("EventDelegate.Execute(onClick)");
			
			// The click sound plays even when the onClick list is empty.
			SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BTN_CLICK);

			if (onClick.Count != 0)
				EventDelegate.Execute(onClick);
		}
	}
	
    private void OnDrag()
	{
		if (enabled == false)
			return;
		
		if(m_IsShowLog)Debug.Log(LOG_SCOPE + "OnDrag: ");
		
		//如果發生上下左右 則假設它現在發生拖曳事件 他會描述至OnDrag()
		if (m_ExeDragStartEventOver == false && onDradStart.Count != 0)
		{
			// The flag limits onDradStart to once per press, however many OnDrag calls follow.
			EventDelegate.Execute(onDradStart);
			m_ExeDragStartEventOver = true;
		}
    }
}
