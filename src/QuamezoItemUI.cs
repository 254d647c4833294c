using UnityEngine;

/// <summary>
/// Base for item widgets: subclasses override CheckGameObject, CheckData and DefaultUI, and
/// IsCheckSuccess runs them.
/// </summary>
public class QuamezoItemUI : MonoBehaviour
{
	//　公開變數
	[HideInInspector]
	public const string QuamezoTab = "    ";
		
	//私有變數
	[HideInInspector]
	public bool m_IsCheckGameObjectSuccess = false;				//是否檢查遊戲物件失敗
	[HideInInspector]
	public APIResult.PlayerInfo m_PlayerInfo;
	private bool m_IsCheckGameObjectFirst = true;				//IsCheckSuccess檢查遊戲物件成功失敗	
	
/////////////////////////////////////////////////////////////////////////////////
// Unity Main
/////////////////////////////////////////////////////////////////////////////////

void Awake () 
{	
	m_PlayerInfo = GameClient.GetGameClient().PlayerInfoData;
	
	InitByAwake();
	
	if (false == IsCheckSuccess(false))
	{
		return;
	}
}

/////////////////////////////////////////////////////////////////////////////////
// Public
/////////////////////////////////////////////////////////////////////////////////

public bool IsCheckSuccess(bool IsCheckData = true)
{
		string LOG_SCOPE = "QuamezoItemUI:" + "IsCheckSuccess:";
	// 第一次進來才檢查遊戲物件狀態
	if (true == m_IsCheckGameObjectFirst)
	{	
		m_IsCheckGameObjectFirst = false;
		{
			m_IsCheckGameObjectSuccess = CheckGameObject();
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
		    // When the data check fails, return false; reset to the default UI if player info is present.
		    if (false == CheckData())
			{
				if (null == m_PlayerInfo)
				{
					Debug.LogError(LOG_SCOPE + "m_PlayerInfo is null");
					return false;
				}
				// 如果檢查失敗的話，恢復預設UI
				DefaultUI();
				return false;
			}
		  }	
		}
	}

	return m_IsCheckGameObjectSuccess;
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
