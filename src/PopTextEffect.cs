using UnityEngine;

#region Deprecate
/// <summary>
/// Unlike PopEffect, Pop() resets nothing. The scale is set at pop time, alpha and position both
/// run for LifeTime, and the object is always hidden or destroyed at the end.
/// </summary>
public class PopTextEffect : MonoBehaviour
{
	// Pop tween.
	public UITweener.Method PositionTweenMethod = UITweener.Method.Linear;
	public GameObject TargetObject = null;
	public Vector3 PositionAmount = Vector3.zero;
	public UITweener.Method ScaleTweenMethod = UITweener.Method.Linear;
	public Vector3 ScaleAmount = Vector3.zero;
	public float Delay = 0.0f;	//Delay before pop.
	public float EndAlpha = 1.0f;
	public float LifeTime = 0.5f;
	public Vector3 InitScale = Vector3.one;
	public float ScaleTweenTime = 0.5f;
	
	private bool	m_Running	= false;	//Is doing pop or not.
	private bool	m_Poping	= false;	//If is true means begin to pop.
	
	public GameObject	CallbackObject = null;
	public string	CallbackFunction = string.Empty;
	public bool		HideWhileFinish = false;
	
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
			Delay -= Time.deltaTime;
			//If not poping and delay time passed.
			if (Delay <= 0.0f && m_Poping == false) {
				DoPop();
			}
		}
	}

	private void DoPop () {
		//Set poping to true.
		m_Poping = true;
		//Init scale value.
		gameObject.transform.localScale = InitScale;
		//Inst tween alpha.
		TweenAlpha.Begin(gameObject, LifeTime, EndAlpha).method = UITweener.Method.EaseInOut;
		if (TargetObject != null)
		{
			// The target object replaces PositionAmount with the offset measured when the pop
			// starts.
			PositionAmount = TargetObject.transform.localPosition - gameObject.transform.localPosition;
		}
		//Inst tween position.
		m_Position = TweenPosition.Begin(gameObject, LifeTime, gameObject.transform.localPosition + PositionAmount);
		m_Position.method = PositionTweenMethod;
		m_Position.eventReceiver = gameObject;
		// The finish depends only on the position tween, so it comes after LifeTime whatever
		// ScaleTweenTime is.
		m_Position.callWhenFinished = "OnFinish";
		//Inst tween scale.
		m_TweenScale = TweenScale.Begin(gameObject, ScaleTweenTime, transform.localScale + ScaleAmount);
		m_TweenScale.method = ScaleTweenMethod;
	}
	
	public void OnFinish () {
		if (CallbackObject != null && CallbackFunction != string.Empty)
		{
			CallbackObject.SendMessage(CallbackFunction);
		}
		//Stop pop function.
		m_Running = false;
		//Destroy self.
		if (HideWhileFinish) {
			gameObject.SetActive(false);
		} else {
			DestroyObject(this.gameObject);
		}
	}

	/// <summary>
	/// Delay and m_Poping are never reset, so only the first call ever pops.
	/// </summary>
	public void Pop () {
		//Set running to true.
		m_Running = true;
	}
}
#endregion
