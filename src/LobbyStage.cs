/*
 * Runs the singleton lobby stage. On entry it instantiates ten lobby UI prefabs, fetches their
 * components and initializes WeaponSystem. On leave it destroys or hides those prefabs and
 * releases WeaponSystem. Showing the lobby is deferred: OnUpdate retries RefreshUI every frame
 * until LobbyUI reports its objects are ready. Sort and filter choices live in public fields on
 * the singleton, so they persist across visits. IsTopUIByVBack gathers Main's shared dialogs and
 * the lobby's own dialogs for a back-key check.
 */
using UnityEngine;
using System.Collections.Generic;

//游戏登陆后的大厅
class LobbyStage : IStage
{
    //日志宏
    private const string LOG_SCOPE = "LobbyStage:";

    //静态实例
	private static LobbyStage s_Instance;

    // 锁定卡在升级等中是否复原操作
    public bool m_IsReversion;
    //输出日志的开关
    private bool m_IsShowLog = false;

	//排序
	public BraveLobbyUI.ESortType m_Sort = BraveLobbyUI.ESortType.ES_TIME;
	/// <summary>
	/// The filter flags all start true and are not reset by OnEnter or OnLeave, so the choices made
	/// carry over between lobby visits.
	/// </summary>
	public bool m_IsTypeLeg = true;
	public bool m_IsTypeGold = true;
	public bool m_IsTypeAdv = true;
	public bool m_IsTypeMod = true;
	public bool m_IsTypeMen = true;
	public bool m_IsTypeWomen = true;
	public bool m_IsTypeAsexual = true;
	public bool m_IsTypeItem = true;

    // <summary>
    // 强化预览武器模型的ID
    // </summary>
    public uint m_NewWeaponID = 0;

    // <summary>
    // 强化卡片的id
    // </summary>
    public int m_EquipmentServerCardID = 0;
    /// <summary>
    /// This is set only after CreateUIPrefab succeeds, and cleared after the first successful
    /// RefreshUI, so OnShowLobbyUI runs once per entry.
    /// </summary>
    private bool m_ShowUI;

    /// <summary>
    /// Only this initializer assigns the flag. When it is true, the lobby prefabs are activated on
    /// entry and deactivated on leave instead of being destroyed.
    /// </summary>
    private static bool m_bEnableAppSppedUp = false;

    /// <summary>
    /// 界面快速打开功能开关
    /// </summary>
    public static bool ENABLE_APP_SPPED_UP
    {
        get { return m_bEnableAppSppedUp; }
    }

    //生成的UI预制 大厅页面
    public GameObject m_LobbyUIPrefab
    {
        get;
        set;
    }
    //预制组件 解雇页面
    public GameObject m_FireMsgUIPrefab
    {
        get;
        set;
    }
    //预制组件 修练提示
    public GameObject m_TrainingMsgUIPrefab
    {
        get;
        set;
    }
    //预制组件 升阶和觉醒提示
    public GameObject m_EvolutionMsgUIPrefab
    {
        get;
        set;
    }
    //预制组件 升阶和觉醒时技能显示
    public GameObject m_EvolutionGetSkillMsgUIPrefab
    {
        get;
        set;
    }
    //预制组件 技能学习提示
    public GameObject m_SkillLearningMsgUIPrefab
    {
        get;
        set;
    }
    //预制组件 强化提示
    public GameObject m_EquipmentMsgUIPrefab
    {
        get;
        set;
    }
    //预制组件 获取卡片提示
    public GameObject m_GetCardUIPrefab
    {
        get;
        set;
    }
    //预制组件 卡片info页面
    public GameObject m_CardInfoUIPrefab
    {
        get;
        set;
    }
    //预制组件 限界突破
    public GameObject m_StarLimitMsgUIPrefab
    {
        get;
        set;
    }
    //===========大厅UI页面
    public LobbyUI m_LobbyUI
    {
        get;
        set;
    }
    //===========解雇UI页面
    public FireMsgUI m_FireMsgUI
    {
        get;
        set;
    }
    //======训练提示UI页面
    public TrainingMsgUI m_TrainingMsgUI
    {
        get;
        set;
    }
    //======升级、觉醒时提示UI页面
    public EvolutionMsgUI m_EvolutionMsgUI
    {
        get;
        set;
    }
    //======升级、觉醒时技能获取显示UI页面
    public EvolutionGetSkillMsgUI m_EvolutionGetSkillMsgUI
    {
        get;
        set;
    }
    //===========技能学习提示UI页面
    public SkillLearningMsgUI m_SkillLearningMsgUI
    {
        get;
        set;
    }
    //===========强化提示UI页面
    public EquipmentMsgUI m_EquipmentMsgUI
    {
        get;
        set;
    }
    //===========卡片获取提示UI页面
    public GetCardUI m_GetCardUI
    {
        get;
        set;
    }
    //===========卡片信息提示UI页面
    public CardInfoUI m_CardInfoUI
    {
        get;
        set;
    }
    //===========星数限制提示UI页面
    public StarLimitMsgUI m_StarLimitMsgUI
    {
        get;
        set;
    }

    //静态实例获取
	public static LobbyStage GetInstance()
    {
        if (s_Instance == null)
        {
            s_Instance = new LobbyStage();
        }
        return s_Instance;
    }

    //进入这个Stage（在ChangeStage的时候，会从先源Stage调用OnLeave，再在目标Stage调用OnEnter）
    //用于在进入Stage的时候，初始化Stage内等数据
    public void OnEnter()
    {
        string temp = LOG_SCOPE + "OnEnter, ";
        if (m_IsShowLog)
        {
            Debug.Log(temp);
        }

        // On failure this returns before m_ShowUI is set and before WeaponSystem.Init, yet OnLeave
        // still calls DestoryUIPrefab and WeaponSystem.Release.
        if(!CreateUIPrefab())
        {
            return;
        }

        m_ShowUI = true;

        WeaponSystem.GetInstance().Init();
    }

    //Update的时候调用
    public void OnUpdate()
    {
        // Because of short-circuit evaluation, RefreshUI is called only while a show is still
        // pending.
        if (m_ShowUI && RefreshUI())
            m_ShowUI = false;
    }

    //离开这个Stage（在ChangeStage的时候，会从先源Stage调用OnLeave，再在目标Stage调用OnEnter）
    //用于在离开Stage的时候，清理Stage内等数据
    public void OnLeave()
    {
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE + "OnLeave");
        }
        // The UI is torn down before WeaponSystem is released.
        DestoryUIPrefab();

        WeaponSystem.GetInstance().Release();
    }

    //生命周期函数OnGUI，每帧被调用
    public void OnGUI()
    {
    }

    //生命周期函数OnLevelLoaded，当新的Level被布置时被调用
    public void OnLevelLoaded()
    {
        if (m_IsShowLog)
        {
            Debug.LogError(LOG_SCOPE + "OnLevelLoaded");
        }
    }

    public static bool IsCurrentStage()
    {
        return GetInstance() == Main.GetInstance().GetCurrentStage();
    }

    //创建界面元素
    private bool CreateUIPrefab()
    {
        string temp = LOG_SCOPE + "CreateUIPrefab, ";
        if (m_IsShowLog)
        {
            Debug.Log(temp);
        }

        // All ten prefabs are created before any check runs, so when one is missing the method
        // returns false with the others already instantiated and assigned.
        m_LobbyUIPrefab = UIHelper.AutoCreatePrefabInCamera("LobbyUIPrefab");
        m_FireMsgUIPrefab = UIHelper.AutoCreatePrefabInCamera("FireMsgUIPrefab");
        m_TrainingMsgUIPrefab = UIHelper.AutoCreatePrefabInCamera("TrainingMsgUIPrefab");
        m_EvolutionMsgUIPrefab = UIHelper.AutoCreatePrefabInCamera("EvolutionMsgUIPrefab");
        m_EvolutionGetSkillMsgUIPrefab = UIHelper.AutoCreatePrefabInCamera("EvolutionGetSkillMsgUIPrefab");
        m_SkillLearningMsgUIPrefab = UIHelper.AutoCreatePrefabInCamera("SkillLearningMsgUIPrefab");
        m_EquipmentMsgUIPrefab = UIHelper.AutoCreatePrefabInCamera("EquipmentMsgUIPrefab");
        m_GetCardUIPrefab = UIHelper.AutoCreatePrefabInCamera("GetCardUIPrefab");
        m_CardInfoUIPrefab = UIHelper.AutoCreatePrefabInCamera("CardInfoUIPrefab");
        m_StarLimitMsgUIPrefab = UIHelper.AutoCreatePrefabInCamera("StarLimitMsgUIPrefab");

        // These tests use Unity's implicit bool conversion, which is false for null or destroyed
        // objects.
        if (!m_LobbyUIPrefab || !m_FireMsgUIPrefab || !m_TrainingMsgUIPrefab || !m_EvolutionMsgUIPrefab || !m_EvolutionGetSkillMsgUIPrefab || !m_SkillLearningMsgUIPrefab || !m_EquipmentMsgUIPrefab || !m_GetCardUIPrefab || !m_CardInfoUIPrefab || !m_StarLimitMsgUIPrefab)
        {
            Debug.LogError("LobbyStage:OnEnter , UIPrefab is null");
            return false;
        }

        // In speed-up mode each instance is activated explicitly, mirroring the deactivation done
        // in DestoryUIPrefab.
        if(LobbyStage.ENABLE_APP_SPPED_UP)
        {
            m_LobbyUIPrefab.SetActive(true);
            m_FireMsgUIPrefab.SetActive(true);
            m_TrainingMsgUIPrefab.SetActive(true);
            m_EvolutionMsgUIPrefab.SetActive(true);
            m_EvolutionGetSkillMsgUIPrefab.SetActive(true);
            m_SkillLearningMsgUIPrefab.SetActive(true);
            m_EquipmentMsgUIPrefab.SetActive(true);
            m_GetCardUIPrefab.SetActive(true);
            m_CardInfoUIPrefab.SetActive(true);
            m_StarLimitMsgUIPrefab.SetActive(true);
        }

        // GetComponent returns null when the component is absent, and the check below catches
        // that.
        m_LobbyUI = m_LobbyUIPrefab.GetComponent<LobbyUI>();
        m_FireMsgUI = m_FireMsgUIPrefab.GetComponent<FireMsgUI>();
        m_TrainingMsgUI = m_TrainingMsgUIPrefab.GetComponent<TrainingMsgUI>();
        m_EvolutionMsgUI = m_EvolutionMsgUIPrefab.GetComponent<EvolutionMsgUI>();
        m_EvolutionGetSkillMsgUI = m_EvolutionGetSkillMsgUIPrefab.GetComponent<EvolutionGetSkillMsgUI>();
        m_SkillLearningMsgUI = m_SkillLearningMsgUIPrefab.GetComponent<SkillLearningMsgUI>();
        m_EquipmentMsgUI = m_EquipmentMsgUIPrefab.GetComponent<EquipmentMsgUI>();
        m_GetCardUI = m_GetCardUIPrefab.GetComponent<GetCardUI>();
        m_CardInfoUI = m_CardInfoUIPrefab.GetComponent<CardInfoUI>();
        m_StarLimitMsgUI = m_StarLimitMsgUIPrefab.GetComponent<StarLimitMsgUI>();

        if (!m_LobbyUI || !m_FireMsgUI || !m_TrainingMsgUI || !m_EvolutionMsgUI || !m_EvolutionGetSkillMsgUI || !m_SkillLearningMsgUI || !m_EquipmentMsgUI || !m_GetCardUI || !m_CardInfoUI || !m_StarLimitMsgUI)
        {
            Debug.LogError("LobbyStage:OnEnter , UI Component is null");
            return false;
        }

		return true;
    }

    //销毁界面元素
    private void DestoryUIPrefab()
    {
        // By default each instance is destroyed and its field nulled. In speed-up mode the
        // instances are only deactivated, and the references are kept.
        if(!(LobbyStage.ENABLE_APP_SPPED_UP))
        {
            UIHelper.DestroyObject(m_LobbyUIPrefab);
            UIHelper.DestroyObject(m_FireMsgUIPrefab);
            UIHelper.DestroyObject(m_TrainingMsgUIPrefab);
            UIHelper.DestroyObject(m_EvolutionMsgUIPrefab);
            UIHelper.DestroyObject(m_EvolutionGetSkillMsgUIPrefab);
            UIHelper.DestroyObject(m_SkillLearningMsgUIPrefab);
            UIHelper.DestroyObject(m_EquipmentMsgUIPrefab);
            UIHelper.DestroyObject(m_GetCardUIPrefab);
            UIHelper.DestroyObject(m_CardInfoUIPrefab);
            UIHelper.DestroyObject(m_StarLimitMsgUIPrefab);

            m_LobbyUIPrefab = null;
            m_FireMsgUIPrefab = null;
            m_TrainingMsgUIPrefab = null;
            m_EvolutionMsgUIPrefab = null;
            m_EvolutionGetSkillMsgUIPrefab = null;
            m_SkillLearningMsgUIPrefab = null;
            m_EquipmentMsgUIPrefab = null;
            m_GetCardUIPrefab = null;
            m_CardInfoUIPrefab = null;
            m_StarLimitMsgUIPrefab = null;
        }
        else
        {
            m_LobbyUIPrefab.SetActive(false);
            m_FireMsgUIPrefab.SetActive(false);
            m_TrainingMsgUIPrefab.SetActive(false);
            m_EvolutionMsgUIPrefab.SetActive(false);
            m_EvolutionGetSkillMsgUIPrefab.SetActive(false);
            m_SkillLearningMsgUIPrefab.SetActive(false);
            m_EquipmentMsgUIPrefab.SetActive(false);
            m_GetCardUIPrefab.SetActive(false);
            m_CardInfoUIPrefab.SetActive(false);
            m_StarLimitMsgUIPrefab.SetActive(false);
        }

        // Component references are cleared in both modes, so RefreshUI returns false after leaving
        // until OnEnter recreates the UI.
        m_LobbyUI = null;
        m_FireMsgUI = null;
        m_TrainingMsgUI = null;
        m_EvolutionMsgUI = null;
        m_EvolutionGetSkillMsgUI = null;
        m_SkillLearningMsgUI = null;
        m_EquipmentMsgUI = null;
        m_GetCardUI = null;
        m_CardInfoUI = null;
        m_StarLimitMsgUI = null;
    }

    /// <summary>
    /// A new list is built on every call: Main's shared dialogs first, then the lobby dialogs, with
    /// m_LobbyUI last. Entries are null after the stage is left. The answer comes from
    /// QuamezoHelper.IsTopUIOfStageByVBack applied to CurrentMono and this ordered list.
    /// </summary>
    public bool IsTopUIByVBack(MonoBehaviour CurrentMono)
    {
        List<MonoBehaviour> listMono = new List<MonoBehaviour>();
        listMono.Add(Main.GetInstance().m_SystemMsgBox);
        listMono.Add(Main.GetInstance().m_TrainEffectUI);
        listMono.Add(Main.GetInstance().m_MessageBoxYesNoUI);
        listMono.Add(Main.GetInstance().m_MessageBoxUI);
        listMono.Add(Main.GetInstance().m_MessageBoxInputUI);
        listMono.Add(m_FireMsgUI);
        listMono.Add(m_TrainingMsgUI);
        listMono.Add(m_EvolutionMsgUI);
        listMono.Add(m_EvolutionGetSkillMsgUI);
        listMono.Add(m_SkillLearningMsgUI);
        listMono.Add(m_EquipmentMsgUI);
        listMono.Add(m_StarLimitMsgUI);
        listMono.Add(m_CardInfoUI);
        listMono.Add(m_GetCardUI);
        listMono.Add(m_LobbyUI);
        return QuamezoHelper.IsTopUIOfStageByVBack(CurrentMono, listMono);
    }

    /// <summary>
    /// This returns true only once m_LobbyUI exists and its m_IsCheckGameObjectSuccess flag is set,
    /// and OnShowLobbyUI is called at that moment. Otherwise it returns false, so OnUpdate tries
    /// again next frame.
    /// </summary>
    public bool RefreshUI()
    {
        if(null != m_LobbyUI && m_LobbyUI.m_IsCheckGameObjectSuccess)
        {
            m_LobbyUI.OnShowLobbyUI();
            return true;
        }

        return false;
    }
}
