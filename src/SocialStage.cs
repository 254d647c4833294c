/*
 * Drives the social screen as a stage. OnEnter builds six UI prefabs (the main SocialUI plus
 * notice, invite, friend list, AskFriendList and search panels) and fetches their components.
 * OnUpdate retries until SocialUI reports its objects checked, then closes every panel and opens
 * the main one, so each entry starts with no sub-panel open. OnLeave hides or destroys the
 * prefabs.
 */
using System.Collections.Generic;
using UnityEngine;


#region IStageImpl
class SocialStage : IStage
{
	/// <summary>
	/// Created on the first GetInstance call; IsCurrentStage relies on this single instance.
	/// </summary>
	private static SocialStage s_Instance = null;
	private const string LOG_SCOPE = "SocialStage ";
	private bool m_IsShowLog = false;

	public GameObject m_SocialUIPrefab { get; set; }
	public GameObject m_SocialNoticeUIPrefab { get; set; }
	public GameObject m_InviteFriendUIPrefab { get; set; }
	public GameObject m_FriendListUIPrefab { get; set; }
	public GameObject m_AskFriendListUIPrefab { get; set; }
	public GameObject m_SearchFriendUIPrefab { get; set; }

	public SocialUI m_SocialUI { get; set; }
	public SocialNoticeUI m_SocialNoticeUI { get; set; }
	public InviteFriendUI m_InviteFriendUI { get; set; }
	public FriendListUI m_FriendListUI { get; set; }
	public AskFriendListUI m_AskFriendListUI { get; set; }
	public SearchFriendUI m_SearchFriendUI { get; set; }

	/// <summary>
	/// Set by a successful OnEnter and cleared after the first successful RefreshUI, which limits
	/// the show to once per entry.
	/// </summary>
	private bool m_ShowUI;

	public SocialStage()
	{ }


	public static SocialStage GetInstance()
	{
		if (s_Instance == null)
		{
			s_Instance = new SocialStage();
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
		if (m_IsShowLog) Debug.LogError(LOG_SCOPE + "OnLevelLoaded");
	}

	/// <summary>
	/// Compares the singleton by reference with Main's current stage.
	/// </summary>
	public static bool IsCurrentStage()
	{
		if (SocialStage.GetInstance() == Main.GetInstance().GetCurrentStage())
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

		m_SocialUIPrefab = UIHelper.AutoCreatePrefabInCamera("SocialUIPrefab");
		m_SocialNoticeUIPrefab = UIHelper.AutoCreatePrefabInCamera("SocialNoticeUIPrefab");
		m_InviteFriendUIPrefab = UIHelper.AutoCreatePrefabInCamera("InviteFriendUIPrefab");
		m_FriendListUIPrefab = UIHelper.AutoCreatePrefabInCamera("FriendListUIPrefab");
		m_AskFriendListUIPrefab = UIHelper.AutoCreatePrefabInCamera("AskFriendListUIPrefab");
		m_SearchFriendUIPrefab = UIHelper.AutoCreatePrefabInCamera("SearchFriendUIPrefab");

		// The bool conversion of a Unity object is false both for null and for destroyed objects,
		// so either case fails the entry before any component lookup.
		if (!m_SocialUIPrefab || !m_SocialNoticeUIPrefab || !m_InviteFriendUIPrefab || !m_FriendListUIPrefab || !m_AskFriendListUIPrefab || !m_SearchFriendUIPrefab)
		{
			Debug.LogError(LOG_SCOPE + "OnEnter , UIPrefab is null");
			return false;
		}

		// In speed-up mode the prefabs are activated here. This pairs with DestoryUIPrefab, which
		// only deactivates them in that mode.
		if (Main.ENABLE_APP_SPPED_UP)
		{
			m_SocialUIPrefab.SetActive(true);
			m_SocialNoticeUIPrefab.SetActive(true);
			m_InviteFriendUIPrefab.SetActive(true);
			m_FriendListUIPrefab.SetActive(true);
			m_AskFriendListUIPrefab.SetActive(true);
			m_SearchFriendUIPrefab.SetActive(true);
		}

		m_SocialUI = m_SocialUIPrefab.GetComponent<SocialUI>();
		m_SocialNoticeUI = m_SocialNoticeUIPrefab.GetComponent<SocialNoticeUI>();
		m_InviteFriendUI = m_InviteFriendUIPrefab.GetComponent<InviteFriendUI>();
		m_FriendListUI = m_FriendListUIPrefab.GetComponent<FriendListUI>();
		m_AskFriendListUI = m_AskFriendListUIPrefab.GetComponent<AskFriendListUI>();
		m_SearchFriendUI = m_SearchFriendUIPrefab.GetComponent<SearchFriendUI>();

		if (!m_SocialUI || !m_SocialNoticeUI || !m_InviteFriendUI || !m_FriendListUI || !m_AskFriendListUI)
		{
			Debug.LogError(LOG_SCOPE + "OnEnter , UI Component is null");
			return false;
		}
		
		return true;
	}

	private void DestoryUIPrefab()
	{
		// Speed-up mode deactivates the six prefabs and keeps their references; otherwise each is
		// destroyed and its reference set to null.
		if (Main.ENABLE_APP_SPPED_UP)
		{
			m_SocialUIPrefab.SetActive(false);
			m_SocialNoticeUIPrefab.SetActive(false);
			m_InviteFriendUIPrefab.SetActive(false);
			m_FriendListUIPrefab.SetActive(false);
			m_AskFriendListUIPrefab.SetActive(false);
			m_SearchFriendUIPrefab.SetActive(false);
		}
		else
		{
			UIHelper.DestroyObject(m_SocialUIPrefab);
			UIHelper.DestroyObject(m_SocialNoticeUIPrefab);
			UIHelper.DestroyObject(m_InviteFriendUIPrefab);
			UIHelper.DestroyObject(m_FriendListUIPrefab);
			UIHelper.DestroyObject(m_AskFriendListUIPrefab);
			UIHelper.DestroyObject(m_SearchFriendUIPrefab);
			m_SocialUIPrefab = null;
			m_SocialNoticeUIPrefab = null;
			m_InviteFriendUIPrefab = null;
			m_FriendListUIPrefab = null;
			m_AskFriendListUIPrefab = null;
			m_SearchFriendUIPrefab = null;
		}
		
		m_SocialUI = null;
	}


	/// <summary>
	/// Passes the global message boxes from Main and all six social panels, with the main SocialUI
	/// last, to the helper, which decides whether CurrentMono is on top.
	/// </summary>
	public bool IsTopUIByVBack(MonoBehaviour CurrentMono)
	{
		List<MonoBehaviour> tMonoBehaviours = new List<MonoBehaviour>();
		tMonoBehaviours.Add(Main.GetInstance().m_SystemMsgBox);
		tMonoBehaviours.Add(Main.GetInstance().m_MessageBoxYesNoUI);
		tMonoBehaviours.Add(Main.GetInstance().m_MessageBoxUI);
		tMonoBehaviours.Add(Main.GetInstance().m_MessageBoxInputUI);
		tMonoBehaviours.Add(m_SocialNoticeUI);
		tMonoBehaviours.Add(m_InviteFriendUI);
		tMonoBehaviours.Add(m_FriendListUI);
		tMonoBehaviours.Add(m_AskFriendListUI);
		tMonoBehaviours.Add(m_SearchFriendUI);
		tMonoBehaviours.Add(m_SocialUI);
		bool tbVBack = QuamezoHelper.IsTopUIOfStageByVBack(CurrentMono, tMonoBehaviours);
		return tbVBack;
	}


	#endregion

	#region UI

	public bool RefreshUI()
    {
		// Returns false until SocialUI exists and has set its check flag; OnUpdate retries on each
		// call until then.
		if (m_SocialUI != null
			&& m_SocialUI.m_IsCheckGameObjectSuccess)
		{
			// Every panel, SocialUI included, is hidden before SocialUI is shown, so the entry
			// opens with only the main panel visible.
			_HideAllSubUI();

			m_SocialUI.OnShowSocialUI();
			
			return true;
		}

        return false;
    }
	#endregion

	/// <summary>
	/// Hides every panel, the main one included. Its only caller is RefreshUI, after SocialUI has
	/// passed its check.
	/// </summary>
	private void _HideAllSubUI()
	{
		m_SocialUI.OnHideSocialUI();
		m_SocialNoticeUI.OnHideSocialNoticeUI();
		m_InviteFriendUI.OnHideInviteFriendUI();
		m_FriendListUI.OnHideFriendUI();
		m_AskFriendListUI.OnHideFriendUI();
		m_SearchFriendUI.OnHideFriendUI();
	}
}

#endregion
