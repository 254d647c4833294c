/*
 * Decides, after entering town, whether to show this intro popup or the login reward panel, and
 * persists one flag across sessions. HandleShowUI first hides both panels if another dialog is
 * open. It then requires training flag 1, a claimable reward and neither panel already open. If
 * the page-shown preference is still false, it opens this popup; otherwise it opens the reward
 * panel. Closing here, or claiming in the reward panel, sets the static m_bIsShowedUI, which stops
 * further automatic showing. Choosing the page button saves the preference so later checks go
 * straight to the reward panel.
 */
using UnityEngine;

public class LoginRewardBeginUI : QuamezoRootUI
{
	static bool m_IsShowLog = false;
	public const string LOG_SCOPE = "LoginRewardBeginUI:";
	/// <summary>
	/// Static, so it lasts while the process runs; HandleShowUI returns early once this is true.
	/// </summary>
	public static bool m_bIsShowedUI = false;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The back key is polled every frame and treated as a close, so it also sets
        // m_bIsShowedUI.
        _HandleVirtualBackKey();
    }

    public override void InitByAwake()
    {
        m_IsEnableBackgroundUI=false;
    }

    public override bool CheckGameObject()
    {
        string sFunName = LOG_SCOPE;

        if (m_IsShowLog)
        {
            Debug.Log(sFunName);
        }

        if (!m_RootGameObject)
        {
            Debug.LogError(sFunName + "GameObject UIButton Or UISprite Or UILabel is null");

            return false;
        }
        return true;
    }

    public override bool CheckData()
    {
        string sFunName = LOG_SCOPE;

        if (m_IsShowLog)
        {
            Debug.Log(sFunName);
        }


        return true;
    }

    public override void DefaultUI()
    {
        string sFunName = LOG_SCOPE;
        if (m_IsShowLog)
        {
            Debug.Log(sFunName);
        }
        if (!CheckGameObject())
        {
            return;
        }
    }

    public override void DefaultParameter()
    {

    }

    public void OnShowUI()
    {
        string sFunName = "LoginRewardBeginUI:OnShowUI, ";
        if (m_IsShowLog)
        {
            Debug.Log(sFunName);
        }
        if (!IsCheckSuccess(true))
        {
            return;
        }
        ShowHideUI(true);
    }

    public void OnHideUI()
    {
        string sFunName = "LoginRewardBeginUI:OnHideUI, ";
        if (m_IsShowLog)
        {
            Debug.Log(sFunName);
        }
        ShowHideUI(false);
    }

    public void OnClickCloseBtn()
    {
        string sFunName = LOG_SCOPE + "OnClickCloseBtn:";
        if (m_IsShowLog)
        {
            Debug.Log(sFunName);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }

		// Marking the popup as seen before hiding keeps HandleShowUI from reopening it on its next
		// call.
		m_bIsShowedUI = true;
		OnHideUI();
    }
    
    public void OnClickShowFBBtn()
    {
        string sFunName = LOG_SCOPE + "OnClickShowFBBtn:";
        if (m_IsShowLog)
        {
            Debug.Log(sFunName);
        }

        if (!IsCheckSuccess(true))
        {
            return;
        }

        // The flag is set and written to PlayerPrefs before the page opens, so later HandleShowUI
        // calls open the reward panel directly.
        GameClient.GetGameClient().m_ShownFBPageByLoginReward = true;
        SavePlayerPrefs();
        QuamezoPlugin.ShowFBOfficialPage();
        OnHideUI();
    }
	
    void _HandleVirtualBackKey()
    {
        string sFunName = LOG_SCOPE + "_HandleVirtualBackKey:";
        // Returns unless the helper reports that this UI should take the back key.
        if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
        {
            return;
        }
        if (m_IsShowLog)
        {
            Debug.Log(sFunName + "press");
        }

        OnClickCloseBtn();
    }

    void ReflashUI()
    {
        string sFunName = LOG_SCOPE;
        if (m_IsShowLog)
        {
            Debug.Log(sFunName);
        }
    }

    public void HandleShowUI()
    {
        string sFunName = LOG_SCOPE+"HendleShowUI:";
        // While a blocking dialog is open, both this popup and the reward panel are hidden rather
        // than left behind it.
        if(_CheckBlockUI())
        {
            if (m_IsShowLog)
            {
                Debug.Log(sFunName+"block by ui");
            }
            OnHideUI();
			TownStage.GetInstance().m_LoginRewardUI.OnHideUI();
            return;
        }

        if (!TrainManager.Instance.GetDBFlag(1))
        {
            return;
        }

        if (!GameClient.GetGameClient().CanGetLoginReward())
        {
            return;
        }

        if (IsShowUI())
        {
            return;
        }

		// Neither panel is opened if the reward panel is already visible, which avoids stacking
		// the two.
		if(TownStage.GetInstance().m_LoginRewardUI.IsShowUI())
		{
			return;
		}

        if (m_bIsShowedUI)
        {
            return;
        }
        // If the page was never shown, this popup goes first; otherwise the reward panel opens
        // directly.
        if (!GameClient.GetGameClient().m_ShownFBPageByLoginReward)
        {
            OnShowUI();
        }
        else
        {
			TownStage.GetInstance().m_LoginRewardUI.OnShowUI();
        }
    }

    /// <summary>
    /// Returns true if the brave dialogue, train effect, arena UI or, in town only, the mission
    /// dialogue is showing.
    /// </summary>
    bool _CheckBlockUI()
    {
        if(Main.GetInstance().m_BraveDialogueUI.IsShowUI())
        {
            return true;
        }
        if (Main.GetInstance().m_TrainEffectUI.IsShowUI())
        {
            return true;
        }
		if (ArenaUI.IsShowUI())
        {
            return true;
        }
        if (TownStage.IsCurrentStage() && TownStage.GetInstance().m_MissionDialogueUI.IsShowUI())
        {
            return true;
        }
        return false;
    }

    public static void LoadPlayerPrefs()
    {
        // The key must match SavePlayerPrefs; it loads into the game client field that
        // HandleShowUI reads.
        QuamezoHelper.Pref.LoadValue(ref GameClient.GetGameClient().m_ShownFBPageByLoginReward, "SHOWN_FB_PAGE_BY_LOGIN_REWARD");
        if (m_IsShowLog)
        {
            Debug.Log("LoginRewardBeginUI:LoadPlayerPrefs:flag=" + GameClient.GetGameClient().m_ShownFBPageByLoginReward);
        }

    }

    static void SavePlayerPrefs()
    {
        // The bool is stored as an int because PlayerPrefs saves ints, not bools.
        int nValue = NumberFunction.ToInt(GameClient.GetGameClient().m_ShownFBPageByLoginReward);
        PlayerPrefs.SetInt("SHOWN_FB_PAGE_BY_LOGIN_REWARD", nValue);
    }
}
