/*
 * Drives the mail screen as one stage of the main loop. OnEnter builds the mail UI prefab and
 * fetches its MailUI component. OnUpdate then retries until that component reports its objects
 * checked, and shows it once. OnLeave hides or destroys the prefab. GetInstance hands out one
 * shared instance, and IsCurrentStage tests that instance by reference against Main's current
 * stage.
 */
using System.Collections.Generic;
using UnityEngine;


#region IStageImpl
class MailStage : IStage
{
	/// <summary>
	/// Created lazily on the first GetInstance call; IsCurrentStage can compare by reference only
	/// because this is the one instance.
	/// </summary>
	private static MailStage s_Instance = null;
	private const string LOG_SCOPE = "MailStage ";
	private bool m_IsShowLog = false;

	public GameObject m_MailUIPrefab { get; set; }
	public MailUI m_MailUI { get; set; }

	/// <summary>
	/// Set by a successful OnEnter and cleared once RefreshUI succeeds, so the mail UI is shown
	/// once per entry however often OnUpdate runs.
	/// </summary>
	private bool m_ShowUI;

	public MailStage()
	{ }


	public static MailStage GetInstance()
	{
		if (s_Instance == null)
		{
			s_Instance = new MailStage();
		}

		return s_Instance;
	}

	public void OnEnter()
	{
		string tag = LOG_SCOPE + "OnEnter, ";
		if (m_IsShowLog) Debug.Log(tag);
		if (!CreateUIPrefab())
		{
			return;
		}

		m_ShowUI = true;
	}

    public void OnUpdate()
    {
		if (m_ShowUI)
		{
			if (RefreshUI())
			{
				m_ShowUI = false;
			}
		}
    }

    public void OnLeave()
    {
       if(m_IsShowLog) Debug.Log(LOG_SCOPE + "OnLeave");
       DestoryUIPrefab();
    }

    public void OnGUI()
    { }

	public void OnLevelLoaded()
	{
		if(m_IsShowLog) Debug.LogError(LOG_SCOPE + "OnLevelLoaded");
	}

	public static bool IsCurrentStage()
	{
		if (MailStage.GetInstance() == Main.GetInstance().GetCurrentStage())
		{
			return true;
		}
		return false;
	}

	#region private functions

	private bool CreateUIPrefab()
	{
		string tag = LOG_SCOPE + "CreateUIPrefab, ";
		if (m_IsShowLog) Debug.Log(tag);

		m_MailUIPrefab = UIHelper.AutoCreatePrefabInCamera("MailUIPrefab");

		if (!m_MailUIPrefab)
		{
			Debug.LogError(LOG_SCOPE + "OnEnter , UIPrefab is null");
			return false;
		}

		if (Main.ENABLE_APP_SPPED_UP)
		{
			m_MailUIPrefab.SetActive(true);
		}

		m_MailUI = m_MailUIPrefab.GetComponent<MailUI>();

		if (!m_MailUI)
		{
			Debug.LogError(LOG_SCOPE + "OnEnter , UI Component is null");
			return false;
		}
		
		return true;
	}

	private void DestoryUIPrefab()
	{
		// With the speed-up flag, the prefab is only deactivated and its reference is kept;
		// otherwise it is destroyed and the reference cleared. The component reference is dropped
		// in both cases.
		if (Main.ENABLE_APP_SPPED_UP)
		{
			m_MailUIPrefab.SetActive(false);
		}
		else
		{
			UIHelper.DestroyObject(m_MailUIPrefab);
			m_MailUIPrefab = null;
		}
		
		m_MailUI = null;
	}

	/// <summary>
	/// The global message boxes from Main and the mail UI are passed to the helper, which makes the
	/// top-UI decision for CurrentMono.
	/// </summary>
	public bool IsTopUIByVBack(MonoBehaviour CurrentMono)
	{
		List<MonoBehaviour> tMonoBehaviours = new List<MonoBehaviour>();
		tMonoBehaviours.Add(Main.GetInstance().m_SystemMsgBox);
		tMonoBehaviours.Add(Main.GetInstance().m_MessageBoxYesNoUI);
		tMonoBehaviours.Add(Main.GetInstance().m_MessageBoxUI);
		tMonoBehaviours.Add(Main.GetInstance().m_MessageBoxInputUI);
		tMonoBehaviours.Add(Main.GetInstance().m_RewardUI);
		tMonoBehaviours.Add(Main.GetInstance().m_GetInviteRewardMessageBoxUI);
		tMonoBehaviours.Add(m_MailUI);
		bool tbVBack = QuamezoHelper.IsTopUIOfStageByVBack(CurrentMono, tMonoBehaviours);
		return tbVBack;
	}


	#endregion

	#region UI

	public bool RefreshUI()
    {
		// Returns false until the component exists and has set its check flag; OnUpdate keeps
		// calling until then.
		if (m_MailUI != null
			&& m_MailUI.m_IsCheckGameObjectSuccess)
		{
			m_MailUI.OnShowMailUI();
			return true;
		}

        return false;
    }
	#endregion
}

#endregion
