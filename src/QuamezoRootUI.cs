/*
 * Base class for a UI screen whose content sits under m_RootGameObject. Awake fetches player info,
 * runs the InitByAwake hook and calls IsCheckSuccess, whose first call validates the object once,
 * caches the result and hides the root. ShowHideUI fades the root with a TweenAlpha when the
 * parent has a UICamera and the root has no Animator or Animation; otherwise it just toggles the
 * root active. It then passes the background flag to the shared background UI. Subclasses override
 * CheckGameObject, CheckData and DefaultUI to plug into these checks.
 */
using UnityEngine;

public class QuamezoRootUI : MonoBehaviour
{
	//　公開變數
	[HideInInspector]
	public const string QuamezoTab = "    ";
	/// <summary>
	/// Applied to the shared background only when showing; hiding always disables the background.
	/// </summary>
	[HideInInspector]
	public bool m_IsEnableBackgroundUI = false;
	[HideInInspector]
	public bool m_IsCheckGameObjectSuccess = false;				//是否檢查遊戲物件失敗
	public GameObject m_RootGameObject = null;

	//　私有變數
	[HideInInspector]
	public APIResult.PlayerInfo m_PlayerInfo;
	private bool m_IsCheckGameObjectFirst = true;				//IsCheckSuccess檢查遊戲物件成功失敗

/////////////////////////////////////////////////////////////////////////////////
// Unity Main
/////////////////////////////////////////////////////////////////////////////////

void Awake () 
{	
	// 顯示UI狀態是false.
	m_IsEnableBackgroundUI = false;	
	
	m_PlayerInfo = GameClient.GetGameClient().PlayerInfoData;
	
	InitByAwake();
	
	if (false == IsCheckSuccess(false))
	{
		return;
	}
}

/// <summary>
/// The widget and tween are added on first use, with a 0.3 s fade from 0 to 1; later calls reuse
/// them.
/// </summary>
void TweenAlphaUI(bool IsShowUI)
{
	UIWidget _UIWidget = m_RootGameObject.GetComponent<UIWidget>();
	if (_UIWidget == null)
	{      
		_UIWidget = m_RootGameObject.AddComponent<UIWidget>();
    }
    TweenAlpha _TweenAlpha = m_RootGameObject.GetComponent<TweenAlpha>();
	if (_TweenAlpha == null)
	{
		_TweenAlpha = m_RootGameObject.AddComponent<TweenAlpha>();
		_TweenAlpha.duration = 0.3f;
		_TweenAlpha.from = 0.0f;
		_TweenAlpha.to = 1.0f;
	}
	// Clears handlers from the previous direction, so a fade-out never runs the fade-in finish
	// handler or the reverse.
	_TweenAlpha.onFinished.Clear();
	_TweenAlpha.enabled = true;
	if (IsShowUI)
	{
		// The root is activated before fading in so it is visible; on hide it stays active until
		// FinishTweenAlphaUIReverse deactivates it.
		m_RootGameObject.SetActive(true);
		// The fade overlay is shown during either fade, and both finish handlers hide it.
		if(Main.GetInstance().m_FadeUI)
		    Main.GetInstance().m_FadeUI.SetActive(true);
		_TweenAlpha.AddOnFinished(FinishTweenAlphaUIForward);
		_TweenAlpha.PlayForward();
	}
	else
	{
		if(Main.GetInstance().m_FadeUI)
		    Main.GetInstance().m_FadeUI.SetActive(true);
		_TweenAlpha.AddOnFinished(FinishTweenAlphaUIReverse);
		_TweenAlpha.PlayReverse();
	}
}

public void FinishTweenAlphaUIForward()
{
	if(Main.GetInstance().m_FadeUI)
		Main.GetInstance().m_FadeUI.SetActive(false);
}

public void FinishTweenAlphaUIReverse()
{
	if(Main.GetInstance().m_FadeUI)
		Main.GetInstance().m_FadeUI.SetActive(false);
	m_RootGameObject.SetActive(false);
}

/////////////////////////////////////////////////////////////////////////////////
// Public
/////////////////////////////////////////////////////////////////////////////////

public bool IsCheckSuccess(bool IsCheckData = true)
{
	string LOG_SCOPE = "QuamezoRootUI:" + "IsCheckSuccess";
	// 第一次進來才檢查遊戲物件狀態
	if (true == m_IsCheckGameObjectFirst)
	{	
		m_IsCheckGameObjectFirst = false;
		{
			// 遊戲物件檢查
			if (false == CheckGameObject() ||  !m_RootGameObject)
			{	
				if(!m_RootGameObject)
				{
					Debug.LogError(LOG_SCOPE + "m_RootGameObject is null");
				}
				
				m_IsCheckGameObjectSuccess = false;
			}
			else
			{
				m_IsCheckGameObjectSuccess = true;
			}

			// Runs on the first check whatever the result, so every screen starts hidden; with a
			// null root, ShowHideUI only logs.
			ShowHideUI(false);
		}
	}

	// 遊戲物件檢查沒有成功的話，檢查遊戲物件
	if (false == m_IsCheckGameObjectSuccess)
	{	
		Debug.LogError(LOG_SCOPE + "!m_IsCheckGameObjectSuccess");
	}
	else
	{	
		{
			// 資料檢查失敗的話，檢查資料
			if (IsCheckData)
			{
			  // A failed data check restores the default UI, or fails at once when m_PlayerInfo is
			  // null, and reports failure.
			  if (false == CheckData())
			  {
			    // 如果檢查失敗的話，恢復預設UI
				if (null == m_PlayerInfo)
				{
					Debug.LogError(LOG_SCOPE + "m_PlayerInfo is null");
					return false;
				}
					
				DefaultUI();
				return false;
			   }
			}
		}
	}

	return m_IsCheckGameObjectSuccess;
}

public bool IsShowUI()
{
	// Uses activeInHierarchy, so this is false under an inactive parent even if the root itself is
	// active. It stays true during a fade-out until the tween finishes.
	if(m_RootGameObject.activeInHierarchy)
	{
		return true;
	}
	
	return false;
}

public void ShowHideUI(bool IsShowUI)
{
	string LOG_SCOPE = "QuamezoRootUI:" + "ShowHideUI";
	if (null == m_RootGameObject)
	{
		Debug.LogError(LOG_SCOPE + "m_RootGameObject == null");
		return;
	}
	
		bool IsPlayTween = false;
    	// IsActive is fixed at true, so the parent and animation test alone decides whether to
    	// tween.
    	bool IsActive = true;
		
		if (IsActive)
		{		
			if(transform.parent && transform.parent.GetComponent<UICamera>() && m_RootGameObject.GetComponent<Animator>() == null && m_RootGameObject.GetComponent<Animation>() == null)
			{
				IsPlayTween = true;
			}
		}

		if (IsPlayTween == true)
		{
			TweenAlphaUI(IsShowUI);
		}
		else
		{
		    m_RootGameObject.SetActive(IsShowUI);
		}
		
		bool IsEnable = false;
		if (IsShowUI == true)
		{
		    // For example, showing with m_IsEnableBackgroundUI set enables the background; any
		    // hide sends false.
		    IsEnable = m_IsEnableBackgroundUI;
		}
		
		if (Main.GetInstance().m_BackgroundUI != null)
		{
			Main.GetInstance().m_BackgroundUI.IsEnableBackgroundUI = IsEnable;
		}
}

public virtual void InitByAwake()
{
}

/// <summary>
/// Check Game Obbject.
/// </summary>
public virtual bool CheckGameObject()
{
	return true;
}

/// <summary>
/// Check data valid.
/// </summary>
public virtual bool CheckData()
{
	return true;
}

/// <summary>
/// Reset to default UI.
/// </summary>
public virtual void DefaultUI()
{
}

/// <summary>
/// Reset to default parameter.
/// </summary>
public virtual void DefaultParameter()
{
}

/////////////////////////////////////////////////////////////////////////////////
}
