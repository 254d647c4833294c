/*
 * Runs a singleton loading stage that waits on each update until AssetBundleManager reports done.
 * It then instantiates the shared UI prefabs once and publishes their components on Main, waits
 * for the atlas component to finish, and requests a single stage change: to battle, forge or
 * login, depending on debug flags. m_StageChanged blocks repeat requests until the next OnEnter.
 * OnLeave destroys Main's loading UI and unloads unused assets.
 */
using UnityEngine;

//加载某个状态前的进度条

class LoadingStage : IStage
{
    //静态实例
    private static LoadingStage s_Instance = null;

    //实例获取函数
    public static LoadingStage GetInstance()
    {
        if (s_Instance == null)
        {
            s_Instance = new LoadingStage();
        }
        return s_Instance;
    }

    /// <summary>
    /// Set once the final stage change is requested; it is cleared in OnEnter, so each entry can
    /// hand off once.
    /// </summary>
    private bool m_StageChanged;
    //私有变量

    public GameObject m_MessageBoxYesNoUIPrefab
    {
        get; set;
    }

    public GameObject m_MessageBoxUIPrefab
    {
        get; set;
    }

    public GameObject m_MessageBoxInputUIPrefab
    {
        get; set;
    }

    public GameObject m_TipUIPrefab
    {
        get; set;
    }

    public GameObject m_FBHeadTipUIPrefab
    {
        get; set;
    }

    public GameObject m_HPRegenTipUIPrefab
    {
        get; set;
    }

    public GameObject m_BroadcastUIPrefab
    {
        get; set;
    }

    public GameObject m_PopUpTextFXUIPrefab
    {
        get; set;
    }

    public GameObject m_PopUpSpriteFXUIPrefab
    {
        get; set;
    }

    public GameObject m_PopUpChildObjFXUIPrefab
    {
        get; set;
    }

    public GameObject m_BackgroundUIPrefab
    {
        get; set;
    }

    public GameObject m_BraveDialogueUIPrefab
    {
        get; set;
    }

    public GameObject m_RewardUIPrefab
    {
        get; set;
    }

    public GameObject m_TrainEffectUI
    {
        get; set;
    }

    public GameObject m_GetInviteRewardMessageBoxUIPrefab
    {
        get; set;
    }

    public GameObject m_FastBattleFinishUIPrefab
    {
        get; set;
    }

	public GameObject m_FadeUIPrefab
	{
		get;set;
	}

    /// <summary>
    /// This is null until the first ready update adds it to the Main object. Neither OnEnter nor
    /// OnLeave resets it, so on later entries the creation branch is skipped (unless the component
    /// was destroyed) and only IsDone is waited on.
    /// </summary>
    private ABAtlasData m_ABAtlasData;

    public void OnEnter()
    {
        m_StageChanged = false;
    }

    public void OnUpdate()
    {
        //Asset加载状况
        if (!AssetBundleManager.GetInstance().IsDone() || m_StageChanged)
        {
            return;
        }

        // The creation branch ends with a return, so IsDone on the new atlas component is checked
        // no earlier than the next update.
        if (m_ABAtlasData == null)
        {
            // This requires an active GameObject named "Main" in the scene, because Find returns
            // null otherwise.
            GameObject goMain = GameObject.Find("Main");
            m_ABAtlasData = goMain.AddComponent<ABAtlasData>();

            // Each prefab is created only while its property is null, so an instance that is
            // already assigned is not duplicated. The three message boxes use
            // CreatePrefabInCamera, while the rest use AutoCreatePrefabInCamera.
            if (m_MessageBoxYesNoUIPrefab == null)
            {
                m_MessageBoxYesNoUIPrefab = UIHelper.CreatePrefabInCamera("MessageBoxYesNoUIPrefab");
                Main.GetInstance().m_MessageBoxYesNoUI = m_MessageBoxYesNoUIPrefab.GetComponent<MessageBoxYesNoUI>();
            }

            if (m_MessageBoxUIPrefab == null)
            {
                m_MessageBoxUIPrefab = UIHelper.CreatePrefabInCamera("MessageBoxUIPrefab");
                Main.GetInstance().m_MessageBoxUI = m_MessageBoxUIPrefab.GetComponent<MessageBoxUI>();
            }

            if (m_MessageBoxInputUIPrefab == null)
            {
                m_MessageBoxInputUIPrefab = UIHelper.CreatePrefabInCamera("MessageBoxInputUIPrefab");
                Main.GetInstance().m_MessageBoxInputUI = m_MessageBoxInputUIPrefab.GetComponent<MessageBoxInputUI>();
            }

            if (m_TipUIPrefab == null)
            {
                m_TipUIPrefab = UIHelper.AutoCreatePrefabInCamera("TipUIPrefab");
                Main.GetInstance().m_TipUI = m_TipUIPrefab.GetComponent<TipUI>();
            }

            if (m_FBHeadTipUIPrefab == null)
            {
                m_FBHeadTipUIPrefab = UIHelper.AutoCreatePrefabInCamera("FBHeadTipUIPrefab");
                Main.GetInstance().m_FBHeadTipUI = m_FBHeadTipUIPrefab.GetComponent<FBHeadTipUI>();
            }

            if (m_HPRegenTipUIPrefab == null)
            {
                m_HPRegenTipUIPrefab = UIHelper.AutoCreatePrefabInCamera("HPRegenTipUIPrefab");
                Main.GetInstance().m_HPRegenTipUI = m_HPRegenTipUIPrefab.GetComponent<HPRegenTipUI>();
            }

            if (m_BroadcastUIPrefab == null)
            {
                m_BroadcastUIPrefab = UIHelper.AutoCreatePrefabInCamera("BroadcastUIPrefab");
                Main.GetInstance().m_BroadcastUI = m_BroadcastUIPrefab.GetComponent<BroadcastUI>();
            }

            if (m_PopUpTextFXUIPrefab == null)
            {
                m_PopUpTextFXUIPrefab = UIHelper.AutoCreatePrefabInCamera("PopUpTextFXUIPrefab");
                Main.GetInstance().m_PopUpTextFXUI = m_PopUpTextFXUIPrefab.GetComponent<PopUpTextFXUI>();
            }

            if (m_PopUpSpriteFXUIPrefab == null)
            {
                m_PopUpSpriteFXUIPrefab = UIHelper.AutoCreatePrefabInCamera("PopUpSpriteFXUIPrefab");
                Main.GetInstance().m_PopUpSpriteFXUI = m_PopUpSpriteFXUIPrefab.GetComponent<PopUpSpriteFXUI>();
            }

            if (m_PopUpChildObjFXUIPrefab == null)
            {
                m_PopUpChildObjFXUIPrefab = UIHelper.AutoCreatePrefabInCamera("PopUpChildObjFXUIPrefab");
                Main.GetInstance().m_PopUpChildObjFXUI = m_PopUpChildObjFXUIPrefab.GetComponent<PopUpChildObjFXUI>();
            }

            if (m_BackgroundUIPrefab == null)
            {
                m_BackgroundUIPrefab = UIHelper.AutoCreatePrefabInCamera("BackgroundUI");
                Main.GetInstance().m_BackgroundUI = m_BackgroundUIPrefab.GetComponent<BackgroundUI>();
            }

            if (m_BraveDialogueUIPrefab == null)
            {
                m_BraveDialogueUIPrefab = UIHelper.AutoCreatePrefabInCamera("BraveDialogueUIPrefab");
                Main.GetInstance().m_BraveDialogueUI = m_BraveDialogueUIPrefab.GetComponent<BraveDialogueUI>();
            }

            if (m_RewardUIPrefab == null)
            {
                m_RewardUIPrefab = UIHelper.AutoCreatePrefabInCamera("RewardUIPrefab");
                Main.GetInstance().m_RewardUI = m_RewardUIPrefab.GetComponent<RewardUI>();
            }

            if (m_TrainEffectUI == null)
            {
                m_TrainEffectUI = UIHelper.AutoCreatePrefabInCamera("TrainEffectUIPrefab");
                Main.GetInstance().m_TrainEffectUI = m_TrainEffectUI.GetComponent<TrainEffectUI>();
            }

            if (m_GetInviteRewardMessageBoxUIPrefab == null)
            {
                m_GetInviteRewardMessageBoxUIPrefab = UIHelper.AutoCreatePrefabInCamera("GetInviteRewardMessageBoxUIPrefab");
                Main.GetInstance().m_GetInviteRewardMessageBoxUI = m_GetInviteRewardMessageBoxUIPrefab.GetComponent<GetInviteRewardMessageBoxUI>();
            }
            if (m_FastBattleFinishUIPrefab == null)
            {
                m_FastBattleFinishUIPrefab = UIHelper.AutoCreatePrefabInCamera("FastBattleFinishUIPrefab");
                Main.GetInstance().m_FastBattleFinishUI = m_FastBattleFinishUIPrefab.GetComponent<FastBattleFinishDialog>();
                // The dialog is hidden right after creation, so it starts out not shown.
                Main.GetInstance().m_FastBattleFinishUI.OnHideUI();
            }
			
			//开场遮罩成为单例
			if (m_FadeUIPrefab == null)
			{
				// Unlike the others, Main keeps the fade UI as the GameObject itself and not a
				// component, and it starts deactivated.
				m_FadeUIPrefab = UIHelper.AutoCreatePrefabInCamera("FadeUIPrefab");
				Main.GetInstance().m_FadeUI = m_FadeUIPrefab;
				Main.GetInstance().m_FadeUI.SetActive(false);
			}

            return;
        }

        // Loading stays on this stage until the atlas component reports done.
        if (!m_ABAtlasData.IsDone())
        {
            return;
        }

        // The flag is set before any ChangeStage call, so later updates during this entry return
        // early even if the switch does not happen at once.
        m_StageChanged = true;
        // The debug battle flag is checked before the debug forge flag, and login is chosen only
        // when neither is set.
        if (BattleStage.GetInstance().DebugBattle)
        {
            Main.GetInstance().ChangeStage(BattleStage.GetInstance());
            return;
        }

        if (ForgeStage.GetInstance().DebugForge)
        {
            Main.GetInstance().ChangeStage(ForgeStage.GetInstance());
            return;
        }
        // Only the login path passes the extra true argument to ChangeStage.
        Main.GetInstance().ChangeStage(LoginStage.GetInstance(), true);
    }

    public void OnLeave()
    {
        // The loading UI owned by Main is destroyed immediately. UnloadUnusedAssets then frees
        // assets that nothing references any longer.
        Object.DestroyImmediate(Main.GetInstance().LoadingUI);
        Resources.UnloadUnusedAssets();
    }

    //生命周期函数OnGUI，每帧被调用
    public void OnGUI()
    {
    }

    //生命周期函数OnLevelLoaded，当新的Level被布置时被调用
    public void OnLevelLoaded()
    {
    }

    /// <summary>
    /// True when this singleton is the stage that Main currently reports.
    /// </summary>
    public static bool IsCurrentStage()
    {
        return GetInstance() == Main.GetInstance().GetCurrentStage();
    }
}
