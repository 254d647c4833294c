/*
 * Drives the weapon collection screen as a singleton game stage. OnEnter loads four UI prefabs
 * (collection, sell, reward, info), fetches their components and hides them all, then OnUpdate
 * keeps trying to show the collection panel each frame until it is ready. OnLeave drops any
 * pending order-verification request, tears the UI down and resets the mode. The stage also
 * answers Android back-button checks by ordering which dialogs sit above which, and it refreshes
 * the town's weapon rack on every update.
 */
using UnityEngine;
using System; // Enum...

internal class WeaponCollectionStage : IStage
{
	// ----------------------------------------------------------------------------
	// Public Member Variable Define
	// ----------------------------------------------------------------------------

	// UI
	public GameObject m_WeaponCollectionUIPrefab {get; set;}
	public GameObject m_WeaponSellUIPrefab {get; set;}
	public GameObject m_WeaponRewardUIPrefab {get; set;}
	public GameObject m_WeaponInfoUIPrefab {get; set;}

	public WeaponCollectionUI m_WeaponCollectionUI {get; set;}
	public WeaponSellUI m_WeaponSellUI {get; set;}
	public WeaponRewardUI m_WeaponRewardUI {get; set;}
	public WeaponInfoUI m_WeaponInfoUI {get; set;}

	// Mode
	public enum EMode
	{
		EM_BASE,
		EM_SELECT_WEAPON,
	}
	/// <summary>
	/// Reset to EM_BASE in OnLeave, so each entry starts in the base mode.
	/// </summary>
	public EMode m_Mode;

	// API data
	public VerifyOrderWebClientRequest m_VerifyOrderWebClientRequest;

	// ----------------------------------------------------------------------------
	// Private Member Variable Define
	// ----------------------------------------------------------------------------

	const string LOG_SCOPE = "WeaponCollectionStage:";
	private bool m_IsShowLog = false;

	/// <summary>
	/// Raised by OnEnter and held until RefreshUI succeeds, so the panel can show on a later frame
	/// once it reports ready.
	/// </summary>
	private bool m_ShowUI = false;

	// ----------------------------------------------------------------------------
	// Constructor
	// ----------------------------------------------------------------------------
	public WeaponCollectionStage()
	{
	}

	// ----------------------------------------------------------------------------
	// Public Function Define
	// ----------------------------------------------------------------------------
	private static WeaponCollectionStage s_Instance = null;
	public static WeaponCollectionStage GetInstance()
	{
		if (null == s_Instance) {
			s_Instance = new WeaponCollectionStage();
		}
		return s_Instance;
	}

	public void OnEnter()
	{
		string sErrMessage = LOG_SCOPE + "OnEnter:";
		if (m_IsShowLog) { Debug.Log(sErrMessage); }

		// If any prefab or component is missing, entry stops here with m_ShowUI still false, so
		// nothing is shown.
		if (!CreateUIPrefab()) {
			return;
		}

		_HideAllSubUI();

		m_ShowUI = true;
	}

	public void OnUpdate()
	{
		if (m_ShowUI) {
			// RefreshUI returns false while the collection panel has not passed its own GameObject
			// check, so the show is retried every frame until it does.
			if (RefreshUI())
				m_ShowUI = false;
		}

		TownStage.GetInstance().UpdateWeaponRack();
	}

	public void OnLeave()
	{
		if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "OnLeave:"); }

		m_VerifyOrderWebClientRequest = null;

		DestoryUIPrefab();

		m_Mode = EMode.EM_BASE;
	}

	public void OnGUI()
	{
	}

	public void OnLevelLoaded()
	{
		string sErrMessage = LOG_SCOPE + "OnLevelLoaded:";
		if (m_IsShowLog) { Debug.Log(sErrMessage); }
	}

	static public bool IsCurrentStage()
	{
		// Reference comparison: true only while this singleton is the stage that Main currently
		// runs.
		if (WeaponCollectionStage.GetInstance() == Main.GetInstance().GetCurrentStage()) {
			return true;
		}
		return false;
	}

	// ----------------------------------------------------------------------------
	// Private Function Define
	// ----------------------------------------------------------------------------
	private bool CreateUIPrefab()
	{
		string sErrMessage = LOG_SCOPE + "CreateUIPrefab:";
		if (m_IsShowLog) { Debug.Log(sErrMessage); }

		m_WeaponCollectionUIPrefab = UIHelper.AutoCreatePrefabInCamera("WeaponCollectionUIPrefab");
		m_WeaponSellUIPrefab = UIHelper.AutoCreatePrefabInCamera("WeaponSellUIPrefab");
		m_WeaponRewardUIPrefab = UIHelper.AutoCreatePrefabInCamera("WeaponRewardUIPrefab");
		m_WeaponInfoUIPrefab = UIHelper.AutoCreatePrefabInCamera("WeaponInfoUIPrefab");

		if (null == m_WeaponCollectionUIPrefab || null == m_WeaponSellUIPrefab || null == m_WeaponRewardUIPrefab || null == m_WeaponInfoUIPrefab) {
			Debug.LogError(sErrMessage + "UIPrefab is null");
			return false;
		}

		// 先 Active
		if (Main.ENABLE_APP_SPPED_UP) {
			m_WeaponCollectionUIPrefab.SetActive(true);
			m_WeaponSellUIPrefab.SetActive(true);
			m_WeaponRewardUIPrefab.SetActive(true);
			m_WeaponInfoUIPrefab.SetActive(true);
		}

		// 再找取得 Component
		m_WeaponCollectionUI = m_WeaponCollectionUIPrefab.GetComponent<WeaponCollectionUI>();
		m_WeaponSellUI = m_WeaponSellUIPrefab.GetComponent<WeaponSellUI>();
		m_WeaponRewardUI = m_WeaponRewardUIPrefab.GetComponent<WeaponRewardUI>();
		m_WeaponInfoUI = m_WeaponInfoUIPrefab.GetComponent<WeaponInfoUI>();

		if (null == m_WeaponCollectionUI || null == m_WeaponSellUI || null == m_WeaponRewardUI || null == m_WeaponInfoUI) {
			Debug.LogError(sErrMessage + "UI Component is null");
			return false;
		}

		return true;
	}

	private void DestoryUIPrefab()
	{
		if (Main.ENABLE_APP_SPPED_UP) {
			m_WeaponCollectionUIPrefab.SetActive(false);
			m_WeaponSellUIPrefab.SetActive(false);
			m_WeaponRewardUIPrefab.SetActive(false);
			m_WeaponInfoUIPrefab.SetActive(false);
		} else {
			UIHelper.DestroyObject(m_WeaponCollectionUIPrefab);
			UIHelper.DestroyObject(m_WeaponSellUIPrefab);
			UIHelper.DestroyObject(m_WeaponRewardUIPrefab);
			UIHelper.DestroyObject(m_WeaponInfoUIPrefab);

			m_WeaponCollectionUIPrefab = null;
			m_WeaponSellUIPrefab = null;
			m_WeaponRewardUIPrefab = null;
			m_WeaponInfoUIPrefab = null;
		}

		// UI Component
		m_WeaponCollectionUI = null;
		m_WeaponSellUI = null;
		m_WeaponRewardUI = null;
		m_WeaponInfoUI = null;
	}

	// 本 Stage 收到 Android VBack
	public bool IsTopUIByVBack(MonoBehaviour CurrentMono)
	{
		// 這個順序很重要, 後面開啟的 Type 應該要放在前面
		System.Collections.Generic.List<MonoBehaviour> _TopUIOrder = new System.Collections.Generic.List<MonoBehaviour>();
		_TopUIOrder.Add(Main.GetInstance().m_SystemMsgBox);
		_TopUIOrder.Add(Main.GetInstance().m_TrainEffectUI);
		_TopUIOrder.Add(Main.GetInstance().m_MessageBoxYesNoUI);
		_TopUIOrder.Add(Main.GetInstance().m_MessageBoxUI);
		_TopUIOrder.Add(Main.GetInstance().m_MessageBoxInputUI);
		_TopUIOrder.Add(Main.GetInstance().m_RewardUI);
		_TopUIOrder.Add(Main.GetInstance().m_GetInviteRewardMessageBoxUI);
		// Stage UI
		_TopUIOrder.Add(m_WeaponSellUI);
		_TopUIOrder.Add(m_WeaponRewardUI);
		_TopUIOrder.Add(m_WeaponInfoUI);
		_TopUIOrder.Add(m_WeaponCollectionUI);

		bool bIsTopUI = QuamezoHelper.IsTopUIOfStageByVBack(CurrentMono, _TopUIOrder);

		return bIsTopUI;
	}

	public bool RefreshUI()
	{
		string sErrMessage = LOG_SCOPE + "RefreshUI:";
		if (m_IsShowLog) { Debug.Log(sErrMessage); }

		if ((null != m_WeaponCollectionUI) && (m_WeaponCollectionUI.m_IsCheckGameObjectSuccess)) {
			if (null != m_VerifyOrderWebClientRequest) {
				m_WeaponCollectionUI.OnShowWeaponCollectionUI(m_VerifyOrderWebClientRequest);
			} else {
				m_WeaponCollectionUI.OnShowWeaponCollectionUI();
			}
			return true;
		}

		return false;
	}

	private void _HideAllSubUI()
	{
		// Relies on CreateUIPrefab having succeeded, since every component is called without a
		// null check; OnEnter only reaches this point after it does.
		m_WeaponCollectionUI.OnHideWeaponCollectionUI();
		m_WeaponSellUI.OnHideWeaponSellUI();
		m_WeaponRewardUI.OnHideWeaponRewardUI();
		m_WeaponInfoUI.OnHideWeaponInfoUI();
	}
}
