/*
 * Runs a lazily created singleton stage that counts its updates and draws a box showing the count,
 * with a button that asks Main to switch to the login stage. OnEnter resets the counter and places
 * the box, OnUpdate increments the counter, and OnGUI draws the box.
 */
using UnityEngine;

//游戏

class GameStage : IStage
{
	//GameStage 是框架示例代码

    //静态实例
    private static GameStage s_Instance = null;

    //实例获取函数
    public static GameStage GetInstance()
    {
        if (s_Instance == null)
        {
            s_Instance = new GameStage();
        }
        return s_Instance;
    }

    private int m_FrameCounter;

    private Rect m_Rect;

    //进入这个Stage（在ChangeStage的时候，会从先源Stage调用OnLeave，再在目标Stage调用OnEnter）
    //用于在进入Stage的时候，初始化Stage内等数据
    public void OnEnter()
    {
        // The box is placed from the screen size at entry time, so a resize while the stage is
        // active does not move it; for example, on a 1280x720 screen the box starts at x 590, y
        // 360 and is 150 wide and 80 tall.
        m_Rect = new Rect(Screen.width / 2 - 50, Screen.height / 2, 150, 80);
        m_FrameCounter = 0;
    }

    //Update的时候调用
    public void OnUpdate()
    {
        m_FrameCounter++;
    }

    //离开这个Stage（在ChangeStage的时候，会从先源Stage调用OnLeave，再在目标Stage调用OnEnter）
    //用于在离开Stage的时候，清理Stage内等数据
    public void OnLeave()
    {
    }

    //生命周期函数OnGUI
    public void OnGUI()
    {
        GUILayout.BeginArea(m_Rect, GUI.skin.GetStyle("BOX"));
        GUILayout.Label("GameStage " + m_FrameCounter);

        if (GUILayout.Button("GotoLoginStage"))
        {
            Main.GetInstance().ChangeStage(LoginStage.GetInstance());
        }

        GUILayout.EndArea();
    }

    //生命周期函数OnLevelLoaded，当新的Level被布置时被调用
    public void OnLevelLoaded()
    {
    }
}
