/*
 * Drives the market screen as a stage. OnEnter builds eight UI prefabs (the main MarketUI, six
 * sub-panels and a SetCountUI) and fetches one component from each. The entry fails as a whole if
 * any prefab or component is missing. OnUpdate retries until MarketUI reports its objects checked,
 * then opens it on the child panel held in m_MarketChildUI and resets that selection. OnLeave
 * hides or destroys all eight. A caller picks a starting panel by setting m_MarketChildUI before
 * the show happens.
 */
using System.Collections.Generic;
using UnityEngine;


#region IStageImpl
class MarketStage : IStage
{
	/// <summary>
	/// Created on the first GetInstance call; IsCurrentStage relies on there being only this one
	/// instance.
	/// </summary>
	private static MarketStage s_Instance = null;
	private const string LOG_SCOPE = "MarketStage ";
	private bool m_IsShowLog = false;

	public GameObject m_MarketUIPrefab { get; set; }
	public GameObject m_MarketFacilityUIPrefab { get; set; }
	public GameObject m_MarketActiveUIPrefab { get; set; }
	public GameObject m_MarketMaterialUIPrefab { get; set; }
	public GameObject m_MarketGoldUIPrefab { get; set; }
	public GameObject m_MarketOtherUIPrefab { get; set; }
	public GameObject m_MarketExpansionUIPrefab { get; set; }
	public GameObject m_SetCountUIPrefab { get; set; }

	public MarketUI m_MarketUI { get; set; }
	public MarketFacilityUI m_MarketFacilityUI { get; set; }
	public MarketActiveUI m_MarketActiveUI { get; set; }
	public MarketMaterialUI m_MarketMaterialUI { get; set; }
	public MarketGoldUI m_MarketGoldUI { get; set; }
	public MarketOtherUI m_MarketOtherUI { get; set; }
	public MarketExpansionUI m_MarketExpansionUI { get; set; }
	public SetCountUI m_SetCountUI { get; set; }

	/// <summary>
	/// Set after a successful OnEnter and cleared by the first successful RefreshUI, so OnUpdate
	/// shows the market once per entry.
	/// </summary>
	private bool m_ShowUI;
	/// <summary>
	/// Child panel passed to OnShowMarketUI on the next show. It defaults to EMC_NONE and is put
	/// back to EMC_NONE after each show, so a value set by a caller applies to one entry only.
	/// </summary>
	public MarketUI.EMarketChildUI m_MarketChildUI = MarketUI.EMarketChildUI.EMC_NONE;
	/// <summary>
	/// Gold sub-panel selection, EMG_TOKEN by default; RefreshUI restores that default after each
	/// show, together with m_MarketChildUI.
	/// </summary>
	public MarketGoldUI.EMarketGoldChildUI m_MarketGoldChildUI = MarketGoldUI.EMarketGoldChildUI.EMG_TOKEN;
	public MarketStage()
	{ }


	public static MarketStage GetInstance()
	{
		if (s_Instance == null)
		{
			s_Instance = new MarketStage();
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

	#region private functions

	private bool CreateUIPrefab()
	{
		string tag = LOG_SCOPE + "CreateUIPrefab, ";
		if (m_IsShowLog) Debug.Log(tag);

		m_MarketUIPrefab = UIHelper.AutoCreatePrefabInCamera("MarketUIPrefab");
		m_MarketFacilityUIPrefab = UIHelper.AutoCreatePrefabInCamera("MarketFacilityUIPrefab");
		m_MarketActiveUIPrefab = UIHelper.AutoCreatePrefabInCamera("MarketActiveUIPrefab");
		m_MarketMaterialUIPrefab = UIHelper.AutoCreatePrefabInCamera("MarketMaterialUIPrefab");
		m_MarketGoldUIPrefab = UIHelper.AutoCreatePrefabInCamera("MarketGoldUIPrefab");
		m_MarketOtherUIPrefab = UIHelper.AutoCreatePrefabInCamera("MarketOtherUIPrefab");
		m_MarketExpansionUIPrefab = UIHelper.AutoCreatePrefabInCamera("MarketExpansionUIPrefab");
		m_SetCountUIPrefab = UIHelper.AutoCreatePrefabInCamera("SetCountUIPrefab");

		// A single missing prefab fails the whole entry: OnEnter then returns without setting
		// m_ShowUI, so no show is attempted.
		if (null == m_MarketUIPrefab || null == m_MarketFacilityUIPrefab || null == m_MarketActiveUIPrefab || null == m_MarketMaterialUIPrefab
			|| null == m_MarketGoldUIPrefab || null == m_MarketOtherUIPrefab || null == m_MarketExpansionUIPrefab || null == m_SetCountUIPrefab)
		{
			Debug.LogError(LOG_SCOPE + "OnEnter , UIPrefab is null");
			return false;
		}

		// With the speed-up flag set, the prefabs are activated here. This pairs with
		// DestoryUIPrefab, which only deactivates them in that mode.
		if (Main.ENABLE_APP_SPPED_UP)
		{
			m_MarketUIPrefab.SetActive(true);
			m_MarketFacilityUIPrefab.SetActive(true);
			m_MarketActiveUIPrefab.SetActive(true);
			m_MarketMaterialUIPrefab.SetActive(true);
			m_MarketGoldUIPrefab.SetActive(true);
			m_MarketOtherUIPrefab.SetActive(true);
			m_MarketExpansionUIPrefab.SetActive(true);
			m_SetCountUIPrefab.SetActive(true);
		}

		m_MarketUI = m_MarketUIPrefab.GetComponent<MarketUI>();
		m_MarketFacilityUI = m_MarketFacilityUIPrefab.GetComponent<MarketFacilityUI>();
		m_MarketActiveUI = m_MarketActiveUIPrefab.GetComponent<MarketActiveUI>();
		m_MarketMaterialUI = m_MarketMaterialUIPrefab.GetComponent<MarketMaterialUI>();
		m_MarketGoldUI = m_MarketGoldUIPrefab.GetComponent<MarketGoldUI>();
		m_MarketOtherUI = m_MarketOtherUIPrefab.GetComponent<MarketOtherUI>();
		m_MarketExpansionUI = m_MarketExpansionUIPrefab.GetComponent<MarketExpansionUI>();
		m_SetCountUI = m_SetCountUIPrefab.GetComponent<SetCountUI>();

		// Any missing component fails the entry in the same way as a missing prefab.
		if (null == m_MarketUI || null == m_MarketFacilityUI || null == m_MarketActiveUI || null == m_MarketMaterialUI
			|| null == m_MarketGoldUI || null == m_MarketOtherUI || null == m_MarketExpansionUI || null == m_SetCountUI)
		{
			Debug.LogError(LOG_SCOPE + "OnEnter , UI Component is null");
			return false;
		}
		
		return true;
	}

	private void DestoryUIPrefab()
	{
		// In speed-up mode the eight prefabs are deactivated and their references kept; otherwise
		// each is destroyed and its reference cleared.
		if (Main.ENABLE_APP_SPPED_UP)
		{
			m_MarketUIPrefab.SetActive(false);
			m_MarketFacilityUIPrefab.SetActive(false);
			m_MarketActiveUIPrefab.SetActive(false);
			m_MarketMaterialUIPrefab.SetActive(false);
			m_MarketGoldUIPrefab.SetActive(false);
			m_MarketOtherUIPrefab.SetActive(false);
			m_MarketExpansionUIPrefab.SetActive(false);
			m_SetCountUIPrefab.SetActive(false);
		}
		else
		{
			UIHelper.DestroyObject(m_MarketUIPrefab);
			UIHelper.DestroyObject(m_MarketFacilityUIPrefab);
			UIHelper.DestroyObject(m_MarketActiveUIPrefab);
			UIHelper.DestroyObject(m_MarketMaterialUIPrefab);
			UIHelper.DestroyObject(m_MarketGoldUIPrefab);
			UIHelper.DestroyObject(m_MarketOtherUIPrefab);
			UIHelper.DestroyObject(m_MarketExpansionUIPrefab);
			UIHelper.DestroyObject(m_SetCountUIPrefab);
			m_MarketUIPrefab = null;
			m_MarketFacilityUIPrefab = null;
			m_MarketActiveUIPrefab = null;
			m_MarketMaterialUIPrefab = null;
			m_MarketGoldUIPrefab = null;
			m_MarketOtherUIPrefab = null;
			m_MarketExpansionUIPrefab = null;
			m_SetCountUIPrefab = null;
		}
		
		// Component references are dropped in both modes, so they stay null from leaving the stage
		// until the next successful OnEnter.
		m_MarketUI = null;
		m_MarketFacilityUI = null;
		m_MarketActiveUI = null;
		m_MarketMaterialUI = null;
		m_MarketGoldUI = null;
		m_MarketOtherUI = null;
		m_MarketExpansionUI = null;
		m_SetCountUI = null;
	}

	/// <summary>
	/// Collects the global popups from Main, including the train effect UI, and every market panel,
	/// with the main MarketUI last. The helper decides whether CurrentMono counts as the top UI.
	/// </summary>
	public bool IsTopUIByVBack(MonoBehaviour CurrentMono)
	{
		List<MonoBehaviour> tMonoBehaviours = new List<MonoBehaviour>();
		tMonoBehaviours.Add(Main.GetInstance().m_SystemMsgBox);
		tMonoBehaviours.Add(Main.GetInstance().m_TrainEffectUI);
		tMonoBehaviours.Add(Main.GetInstance().m_MessageBoxYesNoUI);
		tMonoBehaviours.Add(Main.GetInstance().m_MessageBoxUI);
		tMonoBehaviours.Add(Main.GetInstance().m_MessageBoxInputUI);
		tMonoBehaviours.Add(m_SetCountUI);
		tMonoBehaviours.Add(m_MarketFacilityUI);
		tMonoBehaviours.Add(m_MarketActiveUI);
		tMonoBehaviours.Add(m_MarketMaterialUI);
		tMonoBehaviours.Add(m_MarketGoldUI);
		tMonoBehaviours.Add(m_MarketOtherUI);
		tMonoBehaviours.Add(m_MarketExpansionUI);
		tMonoBehaviours.Add(m_MarketUI);
		bool tbVBack = QuamezoHelper.IsTopUIOfStageByVBack(CurrentMono, tMonoBehaviours);
		return tbVBack;
	}


	#endregion

	#region UI

	/// <summary>
	/// Hides the six sub-panels but neither the main MarketUI nor the SetCountUI. It dereferences
	/// each component, so it needs them set, which holds only between a successful OnEnter and
	/// OnLeave.
	/// </summary>
	public void HideAllSubUI()
	{
		m_MarketFacilityUI.OnHideMarketFacilityUI();
		m_MarketActiveUI.OnHideMarketActiveUI();
		m_MarketMaterialUI.OnHideMarketMaterialUI();
		m_MarketGoldUI.OnHideGoldUI();
		m_MarketOtherUI.OnHideMarketOtherUI();
		m_MarketExpansionUI.OnHideMarketExpansionUI();
	}

	public bool RefreshUI()
    {
		// Returns false until the main component exists and has set its check flag; OnUpdate keeps
		// retrying until then.
		if (m_MarketUI != null
			&& m_MarketUI.m_IsCheckGameObjectSuccess)
		{
			m_MarketUI.OnShowMarketUI(m_MarketChildUI);

			//操作结束手动重置，下次开始从默认顺序进入
			m_MarketChildUI = MarketUI.EMarketChildUI.EMC_NONE;
			m_MarketGoldChildUI = MarketGoldUI.EMarketGoldChildUI.EMG_TOKEN;

			return true;
		}

        return false;
    }
	#endregion

	/// <summary>
	/// Compares this singleton by reference with the stage Main reports as current.
	/// </summary>
	public static bool IsCurrentStage()
	{
		if (MarketStage.GetInstance() == Main.GetInstance().GetCurrentStage())
		{
			return true;
		}
		return false;
	}
}

#endregion
