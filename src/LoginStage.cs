/*
 * Runs a singleton login stage that instantiates the login UI prefab on entry and initializes
 * WeaponSystem, then destroys that UI on leave. The load callbacks only write a log line when
 * m_IsShowLog is set.
 */
using UnityEngine;

class LoginStage : IStage
{
    //静态实例
    private static LoginStage s_Instance = null;

    //实例获取函数
    public static LoginStage GetInstance()
    {
        if (s_Instance == null)
        {
            s_Instance = new LoginStage();
        }
        return s_Instance;
    }

    //日志宏
    private const string LOG_SCOPE = "LoginStage:";
    //输出日志的开关
    private bool m_IsShowLog = false;

    //生成的UI预制
    GameObject m_UI;
    //UI预制游戏对象显示名称
    const string LOGIN_UI = "LoginUIPrefab";
    //气泡对话游戏对象显示名称
    const string TRAIN_UI = "TrainEffectUIPrefab";

    //===========气泡对话UI页面
    public TrainEffectUI m_TrainUI
    {
        get;
        set;
    }

    //进入这个Stage（在ChangeStage的时候，会从先源Stage调用OnLeave，再在目标Stage调用OnEnter）
    //用于在进入Stage的时候，初始化Stage内等数据
    public void OnEnter()
    {
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE + "OnEnter");
        }

        m_UI = UIHelper.CreatePrefabInCamera(LOGIN_UI);

        // If instantiation fails, the error is logged and WeaponSystem.Init is skipped, but
        // OnLeave still calls DestroyObject on the result.
        if (!m_UI)
        {
            Debug.LogError(LOG_SCOPE + "OnEnter , UIPrefab is null");
            return;
        }

        WeaponSystem.GetInstance().Init();
    }

    //加载成功后调用
    public void OnLoadSuccess()
    {
        if (m_IsShowLog)
        {
            Debug.Log("OnLoadSuccess");
        }
    }

    //加载失败后调用
    public void OnLoadFail()
    {
        if (m_IsShowLog)
        {
            Debug.Log("OnLoadFail");
        }
    }

    //Update的时候调用
    public void OnUpdate()
    {
    }

    //离开这个Stage（在ChangeStage的时候，会从先源Stage调用OnLeave，再在目标Stage调用OnEnter）
    //用于在离开Stage的时候，清理Stage内等数据
    public void OnLeave()
    {
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE + "OnLeave");
        }
        UIHelper.DestroyObject(m_UI);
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
            Debug.Log(LOG_SCOPE + "OnLevelLoaded");
        }
    }

    public static bool IsCurrentStage()
    {
        // This compares the singleton with the stage that Main currently reports.
        return GetInstance() == Main.GetInstance().GetCurrentStage();
    }
}
