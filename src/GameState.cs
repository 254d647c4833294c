/*
 * Defines a base state with empty virtual hooks and a manager that holds a current state and a
 * pending one. ChangeState only records the pending state; the switch happens in UpdateState,
 * which is meant to be called once per frame. That call runs OnLeave on the old state and OnEnter
 * on the new one, and skips OnUpdate for that frame. The delayed overload queues a private
 * countdown state, which becomes current and later requests the real target itself. States built
 * through CreateState get their StateManager back-reference set.
 */
using UnityEngine;

public class GameState
{
    // <summary>
    // 状态管理器的引用
    // </summary>
    public GameStateManager StateManager
    {
        get;
        set;
    }

    // <summary>
    // 进入这个状态的回调函数
    // </summary>
    public virtual void OnEnter() { }

    // <summary>
    // Update
    // </summary>
    public virtual void OnUpdate() { }

    // <summary>
    // 离开这个状态的回调函数
    // </summary>
    public virtual void OnLeave() { }
}

public class GameStateManager
{
    /// <summary>
    /// While the wait runs, this countdown state is the current state. For example, with
    /// WaitSeconds 0.5 and 0.2 second frames, the timer reads 0.3, then 0.1, then -0.1, and on that
    /// third update it queues the target. The target is then entered on the following UpdateState.
    /// </summary>
    private class WaitAndChangeState : GameState
    {
        public GameStateManager m_StateManager;

        public float m_Timer;

        public GameState m_NextState;

        public override void OnEnter()
        {
        }

        public override void OnUpdate()
        {
            m_Timer -= Time.deltaTime;
            if (m_Timer < 0 && m_NextState != null)
            {
                m_StateManager.ChangeState(m_NextState);
            }
        }

        public override void OnLeave()
        {
        }
    }

    // <summary>
    // 当前状态对象
    // </summary>
    private GameState m_Curent;

    // <summary>
    // 将要切换的状态
    // </summary>
    private GameState m_New;

    // <summary>
    // 构造函数
    // </summary>
    public GameStateManager()
    {
    }

    /// <summary>
    /// States created with new directly, rather than through this method, keep a null StateManager.
    /// </summary>
    public T CreateState<T>() where T : GameState, new()
    {
        T newObj = new T();
        newObj.StateManager = this;
        return newObj;
    }

    // <summary>
    // 供外部设置下一个状态的接口
    // </summary>
    // <param name="state"></param>
    public void ChangeState(GameState NewState,float WaitSeconds)
    {
        if (NewState == null)
        {
            Debug.LogError("GameStateManager.ChangeState fail, m_New is not null!");
        }
        else
        {
            WaitAndChangeState tempWaitState = new WaitAndChangeState();
            tempWaitState.m_NextState = NewState;
            tempWaitState.m_StateManager = this;
            tempWaitState.m_Timer = WaitSeconds;
            // Any state already pending is replaced, so if ChangeState is called twice before
            // UpdateState, only the last call takes effect.
            m_New = tempWaitState;
        }
    }


    // <summary>
    // 供外部设置下一个状态的接口
    // </summary>
    // <param name="state"></param>
    public void ChangeState(GameState NewState)
    {
        if (NewState != null)
        {
            // As with the delayed overload, the last request made before UpdateState wins.
            m_New = NewState;
        }
        else
        {
            Debug.LogError("GameStateManager.ChangeState fail, m_New is null!");
        }
    }

    // <summary>
    // 每帧Update时
    // </summary>
    public void UpdateState()
    {
        if (m_New != null)//有状态需要切换时
        {
            if (m_Curent != null)//先离开当前
            {
                m_Curent.OnLeave();
            }
            // m_New is read after OnLeave, so a ChangeState call made inside OnLeave replaces the
            // target. It is cleared before OnEnter, so a ChangeState call made inside OnEnter
            // stays queued for the next frame.
            m_Curent = m_New;
            m_New = null;
            if (m_Curent != null)//进入需要切换的
            {
                m_Curent.OnEnter();
            }
        }
        else if (m_Curent != null)//没有需要切换的状态
        {
            m_Curent.OnUpdate();
        }
    }
}
