/*
 * Boots the game client and keeps one shared instance alive across scene loads, reached through
 * GetInstance. Start checks the inspector references, adds sound and broadcast components,
 * registers the instance and then sends the system status request. A success reply with a matching
 * version stores the asset version and calls StartLoading, which queues the loading stage and
 * hooks the table loader callbacks. Each frame, Update advances the asset bundle manager, swaps in
 * any queued stage and times out the fade panel. Other code changes stages through ChangeStage and
 * reports errors through the message box helpers.
 */
using UnityEngine;
using System.Collections;

public class Main : MonoBehaviour 
{
    /// <summary>
    /// Prefix for this class's log lines; each method appends its own name to it.
    /// </summary>
    private const string LOG_SCOPE = "Main:";

    /// <summary>
    /// Names of handler methods declared further down, passed as strings to request and message box
    /// objects; renaming a handler without changing its constant here breaks that link.
    /// </summary>
    private const string RedirectIosServerIPWebAPISuccessFunctionName = "OnRedirectIosServerIPWebAPISuccess";
    private const string RedirectIosServerIPWebAPIFailFunctionName = "OnRedirectIosServerIPWebAPIFail";
    private const string SyetmeStatusWebAPIFunctionName = "OnSyetmeStatusWebAPI";
    private const string SyetmeStatusWebAPISuccessFunctionName = "OnSyetmeStatusWebAPISuccess";
    private const string SyetmeStatusWebAPIFailFunctionName = "OnSyetmeStatusWebAPIFail";
    private const string SystemMaintainMsgboxOkFunctionName = "OnClickMaintainMsgboxOKBtn";
    private const string VirtualBackMsgboxYesFunctionName = "OnClickVirtualBackMsgboxYesBtn";
    private const string VirtualBackMsgboxNoFunctionName = "OnClickVirtualBackMsgboxNoBtn";
    private const string ServerVersionErrorMsgboxOkFunctionName = "OnClickServerVersionErrorMsgboxOKBtn";
    
    private const string AccountFrozenMsgboxOkFunctionName = "OnClickAccountFrozenMsgboxOKBtn";

    /// <summary>
    /// Gate for the verbose Debug.Log calls only; the Debug.LogError calls in this class are not
    /// gated by it.
    /// </summary>
    private bool m_IsShowLog = false;

    /// <summary>
    /// Stage queued by ChangeStage, LoadLevelAndChangeStage or StartLoading; UpdateStage consumes
    /// it on the next frame and resets it to null.
    /// </summary>
    private IStage m_NextStage = null;
    /// <summary>
    /// Stage whose OnUpdate runs every frame; null until the first queued stage is entered.
    /// </summary>
    private IStage m_CurrentStage = null;
    /// <summary>
    /// Fader taken from this GameObject in Start; when it is absent, the fade queries return false
    /// and FadeIn and FadeOut do nothing.
    /// </summary>
    private SceneFadeInOut m_SceneFadeInOut = null;
    private SoundManager m_SoundManager = null;
    private BroadcastManager m_BroadcastManager = null;
    /// <summary>
    /// Seconds m_FadeUI stays visible before Update hides it; m_FadeUICounter accumulates frame
    /// time toward this limit.
    /// </summary>
    private float m_FadeUITime = 3.0f;
    private float m_FadeUICounter = 0.0f;

    /// <summary>
    /// Inspector references that _CheckGameObject requires; if any is unset, Start stops before
    /// this object registers itself.
    /// </summary>
    public Font DefaultFont;
    public DebugConsole m_DebugConsole;
    public GameObject LoadingUI;
    public SystemMsgBox m_SystemMsgBox;
    public GameObject m_ProcessingUI;
    public GameObject SceneFaderUI;
    public WaitingUI m_WaitingUI;
    public WaitAnimatUI m_WaitAnimatUI;
    public GameObject m_DebugModePanel;

    [HideInInspector]
    public bool QuickLogin = false;

    /// <summary>
    /// Closes each overlay panel in a fixed order. Every property listed must already be assigned,
    /// because each call dereferences it directly; ChangeStage(IStage) calls this before every
    /// faded change.
    /// </summary>
    public void HideUI()
    {
        m_MessageBoxYesNoUI.OnHideMessageBoxYesNoUI();
        m_MessageBoxUI.OnHideMessageBoxUI();
        m_MessageBoxInputUI.OnHideMessageBoxInputUI();
        m_TipUI.OnHideTipUI();
        m_FBHeadTipUI.OnHideUI();
        m_HPRegenTipUI.OnHideUI();
        m_BroadcastUI.OnHideUI();
        m_BackgroundUI.OnHideUI();
        m_BraveDialogueUI.OnHideBraveDialogueUI();
        m_RewardUI.OnHideRewardUI();
        m_TrainEffectUI.OnHideTrainUI();
        m_GetInviteRewardMessageBoxUI.OnHideMessageBoxUI();
        m_FastBattleFinishUI.OnHideUI();
        m_WaitAnimatUI.HideUI();
    }

    /// <summary>
    /// Returns false when no dialogue panel has been assigned; otherwise it asks the panel.
    /// </summary>
    public bool IsNpcDialogOpen()
    {
        if ( m_BraveDialogueUI != null )
        {
            return m_BraveDialogueUI.IsOpen();
        }

        return false;
    }

    public IStage GetCurrentStage()
    {
        return m_CurrentStage;
    }

    /// <summary>
    /// Reads through the static instance, so this works only after Start has set m_Instance; before
    /// that the null instance throws. GetBroadcastManager has the same precondition.
    /// </summary>
    public static SoundManager GetSoundManager()
    {
        return m_Instance.m_SoundManager;
    }

    public static BroadcastManager GetBroadcastManager()
    {
        return m_Instance.m_BroadcastManager;
    }

    //ABAtlasData
    public ABAtlasData m_ABAtlasData
    {
        get;
        set;
    }

    //MessageBoxYesNoUI
    public MessageBoxYesNoUI m_MessageBoxYesNoUI
    {
        get;
        set;
	}

    //MessageBoxUI
    public MessageBoxUI m_MessageBoxUI
    {
        get;
        set;
    }

    //m_MessageBoxInputUI
    public MessageBoxInputUI m_MessageBoxInputUI
    {
        get;
        set;
	}

    //TipUI
    public TipUI m_TipUI
    {
        get;
        set;
    }

    //FBHeadTipUI
    public FBHeadTipUI m_FBHeadTipUI
    {
        get;
        set;
    }

    //HPRegenTipUI
    public HPRegenTipUI m_HPRegenTipUI
    {
        get;
        set;
    }

    //BroadcastUI
    public BroadcastUI m_BroadcastUI
    {
        get;
        set;
	}

    //PopUpTextFXUI
    public PopUpTextFXUI m_PopUpTextFXUI
    {
        get;
        set;
	}

    //PopUpSpriteFXUI
    public PopUpSpriteFXUI m_PopUpSpriteFXUI
    {
        get;
        set;
	}

    //PopUpChildObjFXUI
    public PopUpChildObjFXUI m_PopUpChildObjFXUI
    {
        get;
        set;
    }

    //BackgroundUI
    public BackgroundUI m_BackgroundUI
    {
        get;
        set;
	}

    // BraveDialogueUI
    public BraveDialogueUI m_BraveDialogueUI
    {
        get;
        set;
    }

    //RewardUI
    public RewardUI m_RewardUI
    {
        get;
        set;
	}

    //TrainEffectUI
    public TrainEffectUI m_TrainEffectUI
    {
        get;
        set;
    }

    /// <summary>
    /// Filled lazily by GetAnimationClip from this GameObject's Animation component while it is
    /// still null.
    /// </summary>
    public Animation m_Animation
    {
        get;
        set;
    }

    public GetInviteRewardMessageBoxUI m_GetInviteRewardMessageBoxUI
    {
        get;
        set;
    }

    public FastBattleFinishDialog m_FastBattleFinishUI
    {
        get;
        set;
    }

    /// <summary>
    /// Panel that Update hides after m_FadeUITime seconds of being active; while it is null, the
    /// timer does not run.
    /// </summary>
    public GameObject m_FadeUI
    {
        get;
        set;
    }

    /// <summary>
    /// Looks the clip up by name on the cached Animation component, so this GameObject needs an
    /// Animation component.
    /// </summary>
    public AnimationClip GetAnimationClip(string ClipName)
    {
        AnimationClip tmpAnimationClip = null;

        if (m_Animation == null)
        {
            m_Animation = gameObject.GetComponent<Animation>();
        }

        tmpAnimationClip = m_Animation.GetClip(ClipName);
        return tmpAnimationClip;
    }

    /// <summary>
    /// When true, CheckAPKVersion accepts any server version string.
    /// </summary>
    public bool m_SkipCheckVersion = false;
    public bool m_DownloadAsset = false;
    [HideInInspector]
    public bool m_DownloadAssetByLocal = false;

    public bool m_IsAssignBuildLang = false;
    public ELanguageType m_BuildAssetLang = ELanguageType.ELT_CHINESE_TRADITIONAL;

    /// <summary>
    /// Asset version from the last accepted status reply; stays 0 until OnSyetmeStatusWebAPISuccess
    /// accepts the version.
    /// </summary>
    private static int m_nAssetBundleVersion = 0;
    public static int AssetBundleVersion
    {
        get { return m_nAssetBundleVersion; }
    }

    /// <summary>
    /// Static switches read through the upper-case properties below; the initializers here are
    /// their starting values for every caller.
    /// </summary>
    private static bool m_bFroceTwLang = true;
    public static bool FROCE_TW_LANG
    {
        get { return m_bFroceTwLang; }
    }

    private static bool m_bEnableAppSppedUp = true;
    public static bool ENABLE_APP_SPPED_UP
    {
        get { return m_bEnableAppSppedUp; }
    }

    private static bool m_bEnableTestRandomMission = false;
    public static bool ENABLE_TEST_RANDOM_MISSION
    {
        get { return m_bEnableTestRandomMission; }
    }

    private static bool m_bEnableForgePrefEncode = true;
    public static bool ENABLE_FORGE_PREF_ENCODE
    {
        get { return m_bEnableForgePrefEncode; }
    }

    private static bool m_bEnableMoraleTestMode = false;
    public static bool ENABLE_MORALE_TEST_MODE
    {
        get {return m_bEnableMoraleTestMode; }
        set { m_bEnableMoraleTestMode = true; }
    }

    private static bool m_bEnableVirtualBtnBack = true;
    public static bool ENABLE_VIRTUAL_BTN_BACK
    {
        get { return m_bEnableVirtualBtnBack; }
        set { m_bEnableVirtualBtnBack = true; }
    }

    private static bool m_bEnableMaterialEnhance = true;
    public static bool ENABLE_MATERIAL_ENHANCE
    {
        get { return m_bEnableMaterialEnhance; }
        set { m_bEnableMaterialEnhance = true; }
    }

    private static bool m_bDebugEnableGMCmd = false;
    public static bool ENABLE_GM_COMMAND
    {
        get { return m_bDebugEnableGMCmd; }
        set { m_bDebugEnableGMCmd = true; }
    }

    private static bool m_bEnableOfflineMode = false;
    public static bool ENABLE_OFFLINE_MODE
    {
        get { return m_bEnableOfflineMode; }
    }

    private static bool m_bEnableCheckTable = true;
    public static bool ENABLE_CHECK_TABLE
    {
        get { return m_bEnableCheckTable; }
    }

    [HideInInspector]
    public string CustomID = string.Empty;
    [HideInInspector]
    public string CustomPassword = string.Empty;

    void Start() 
    {
        // Unset inspector references abort start-up entirely: no components are added, no instance
        // is registered and no server request is sent.
        if (!_CheckGameObject())
        {
            return;
        }

        // Keeps the device screen awake for the whole session.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        m_SoundManager = gameObject.AddComponent<SoundManager>();
        m_BroadcastManager = gameObject.AddComponent<BroadcastManager>();
        m_SceneFadeInOut = GetComponent<SceneFadeInOut>();

        // Marks this object to survive scene loads, so the managers and child objects created here
        // persist when LoadLevelAndChangeStage loads a new level.
        DontDestroyOnLoad(this);

        StringManager.Instance.Init();

        // A second Main stops here and is not registered, so GetInstance keeps returning the first
        // one.
        if ( m_Instance != null )
        {
            Debug.LogError( "You should have only one Main at the same time" );
            return;
        }

        m_Instance = this;

        // Preferences are loaded before _HandleServerLink sends the first request.
        LanguageFunction.LoadPlayerPref();

        _HandleServerLink();
	}

    /// <summary>
    /// Uses Unity's object-to-bool conversion, so a reference that is unset and one whose object
    /// was destroyed both count as missing; a single error line is logged without naming which
    /// field failed.
    /// </summary>
    private bool _CheckGameObject()
    {
        string sLogHeader = LOG_SCOPE + "_CheckGameObject:";
        if ( m_IsShowLog)
        {
            Debug.Log( sLogHeader );
        }

        if (!DefaultFont ||
            !m_DebugConsole ||
            !LoadingUI ||
            !m_SystemMsgBox ||
            !m_ProcessingUI ||
            !SceneFaderUI ||
            !m_WaitingUI ||
            !m_WaitAnimatUI ||
            !m_DebugModePanel )
        {
            Debug.LogError(sLogHeader + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Order within a frame: the asset bundle manager advances first, then any queued stage is
    /// entered and updated, then the back key, debug hooks and string manager run, and the fade
    /// timer runs last.
    /// </summary>
    void Update()
    {
        AssetBundleManager.GetInstance().Update();
        UpdateStage();

        _HandleVirtualBackKey();
        
        DebugKeyControl();
        DebugFunction.OnUpdate();
        StringManager.Instance.Update();

        // Auto-hide timer example: with the default 3 seconds at 60 frames per second (about
        // 0.0167 s each), the sum first exceeds 3 on roughly the 181st frame; the panel is then
        // hidden and the counter restarts at zero.
        if (m_FadeUI != null && m_FadeUI.activeSelf == true)
	    {
            m_FadeUICounter = m_FadeUICounter + Time.deltaTime;
            if (m_FadeUICounter > m_FadeUITime)
	        {
                m_FadeUI.SetActive(false);
                m_FadeUICounter = 0.0f;
	        }
	    }
    }

    private bool m_bDebugEnableKeyControl = true;

    /// <summary>
    /// Singleton slot set once in Start; null until then, or for good if start-up aborted.
    /// </summary>
    private static Main m_Instance = null;

    public static Main GetInstance()
    {
        return m_Instance; 
    }

    /// <summary>
    /// The new object is parented under Main, so it shares Main's lifetime across scene loads.
    /// </summary>
    public GameObject CreateChildObject(string Name)
    {
        GameObject NewObject = new GameObject(Name);
        NewObject.transform.parent = gameObject.transform;
        return NewObject;
    }

    // State
    void UpdateStage() 
    {
        if (m_NextStage != null)
        {
            // 判斷備 物件是不是null 執行備物件的OnLeave
            if (m_CurrentStage != null)
            {
                m_CurrentStage.OnLeave();
            }

            m_NextStage.OnEnter();
            m_CurrentStage = m_NextStage;
            // Clearing the slot makes each queued stage enter only once; queuing again before this
            // runs replaces the earlier stage.
            m_NextStage = null;
        }
        
        if (m_CurrentStage != null)
        {
            m_CurrentStage.OnUpdate();
        }
    }

    /// <summary>
    /// Hides all overlay UI, then always takes the faded path.
    /// </summary>
    public void ChangeStage(IStage NextStage)
    {
        if (m_IsShowLog)
        {
            Debug.Log("ChangeStage:" + NextStage.ToString());
        }

        HideUI();
        ChangeStage( NextStage, true );
    }

    /// <summary>
    /// With no fader, both checks are false, so this always returns true.
    /// </summary>
    public bool CanChangeStage()
    {
        return !IsFadeOut() && !IsFadeIn();
    }

    /// <summary>
    /// Unlike the one-argument overload, this does not call HideUI. Without fade, the stage is only
    /// queued and swaps on the next UpdateStage.
    /// </summary>
    public void ChangeStage(IStage NextStage, bool FadeEffect)
    {
        if ( FadeEffect == false )
        {
            m_NextStage = NextStage;
            return;
        }

       // On the faded path the coroutine queues the stage, so m_NextStage is not set yet when this
       // returns.
       StartCoroutine(ChangeSceneFadeInOutCoroutine(NextStage));
    }

    /// <summary>
    /// Starts the level load and queues the stage; the stage is entered by a later UpdateStage, not
    /// inside this call.
    /// </summary>
    public void LoadLevelAndChangeStage(string Level, IStage NextStage)
    {
        Application.LoadLevel(Level);
        m_NextStage = NextStage;
    }

    /// <summary>
    /// Fades out, polls once per frame until the fade-out reports done, then queues the stage and
    /// fades in. With no fader, IsFadeOut is false at once, and the swap and FadeIn still happen.
    /// </summary>
    private IEnumerator ChangeSceneFadeInOutCoroutine(IStage NextStage)
    {
        FadeOut();

        while (IsFadeOut())
        {
            yield return null;
        }

        m_NextStage = NextStage;
        // Coroutines resume after Update, so this one-frame wait lets the next frame's UpdateStage
        // enter the new stage before the fade-in begins.
        yield return null;
        FadeIn();
    }

    public bool IsFadeIn()
    {
        if (m_SceneFadeInOut != null)
        {
            return m_SceneFadeInOut.IsFadeIn();
        }

        return false;
    }

    public bool IsFadeOut()
    {
        if (m_SceneFadeInOut != null)
        {
            return m_SceneFadeInOut.IsFadeOut();
        }
       
        return false;
    }

   public void FadeIn()
   {
        if ( m_SceneFadeInOut != null )
        {
            m_SceneFadeInOut.FadeIn();
        }
   }

   public void FadeOut()
   {
        if ( m_SceneFadeInOut != null)
        {
            m_SceneFadeInOut.FadeOut();
        }
   }

    /// <summary>
    /// Start-up begins with the system status request; OnRedirectIosServerIPWebAPISuccess is the
    /// other route into it.
    /// </summary>
    private void _HandleServerLink()
    {
        OnSyetmeStatusWebAPI();
    }

   private void _HandleVirtualBackKey()
   { 
        string sLogHeader = LOG_SCOPE + "_HandleVirtualBackKey:";

        if (ENABLE_VIRTUAL_BTN_BACK == true)
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.Escape) == false)
        {
            return;
        }

        // The back key is ignored while the loading stage is current.
        if (LoadingStage.IsCurrentStage())
        {
            if (m_IsShowLog)
            {
                Debug.Log(sLogHeader + "skip loading");
            }

            return;
        }

        if (m_IsShowLog)
        {
            Debug.Log(sLogHeader + "press");
        }

        // The leave-game box uses OK/Cancel buttons whose callbacks are the two handlers below,
        // given by name.
        SystemMsgBoxRequest Req = new SystemMsgBoxRequest();
        Req.m_CallbackObject = gameObject;
        Req.m_YesBtnCallbackFunction = Main.VirtualBackMsgboxYesFunctionName;
        Req.m_NoBtnCallbackFunction = Main.VirtualBackMsgboxNoFunctionName;
        Req.m_sTitle = StringTranslatorByLoading.GetText("SYSTEM_LEAVEGAME_TITLE");
        Req.m_sContent = StringTranslatorByLoading.GetText("SYSTEM_LEAVEGAME");
        Req.m_eButtonType = SystemMsgBox.EButtonType.EBT_OK_CANCEL;

        m_SystemMsgBox.OnShowMsgBoxUI(Req);
    }

    /// <summary>
    /// Confirming the leave-game box hands control to the plugin's QuitAndGoBack.
    /// </summary>
    private void OnClickVirtualBackMsgboxYesBtn()
    {
        string sLogHeader = LOG_SCOPE + "OnClickVirtualBackMsgboxYesBtn:";
        if (m_IsShowLog)
        {
            Debug.Log(sLogHeader);
        }

        QuamezoPlugin.QuitAndGoBack();
    }

    /// <summary>
    /// Cancel does nothing beyond the optional log, so the game carries on.
    /// </summary>
    private void OnClickVirtualBackMsgboxNoBtn()
    {
        string sLogHeader = LOG_SCOPE + "OnClickVirtualBackMsgboxNoBtn:";
        if (m_IsShowLog)
        {
            Debug.Log(sLogHeader);
        }
    }

    private void DebugKeyControl()
    {
        if (m_bDebugEnableKeyControl == false)
        {
            return;
        }

        if (Input.GetKeyUp(KeyCode.F1))
	    {
            return;
	    }
    }

    /// <summary>
    /// Set to false by StartLoading and to true only when LoadTableManager accepts the table
    /// bundle; it stays false after a load error.
    /// </summary>
    [HideInInspector]
    public bool IsLoadTableFinish = false;

    /// <summary>
    /// Reached from the status success path once the version is accepted. Shows the loading panel,
    /// queues LoadingStage, initializes the asset bundle manager and registers this GameObject with
    /// method names for the table loader's results.
    /// </summary>
    public void StartLoading()
    {
        string sLogHeader = LOG_SCOPE + "StartLoading:";
        if (m_IsShowLog)
        {
            Debug.Log(sLogHeader);
        }

        if (LoadingUI != null)
        {
            LoadingUI.SetActive(true);
        }

        // LoadingStage is entered on the next Update, not here.
        m_NextStage = LoadingStage.GetInstance();

        AssetBundleManager.GetInstance().Init();

        IsLoadTableFinish = false; 
        // These callback names are strings that must match the two private methods below.
        AssetBundleManager.GetInstance().GetTableAssetBundleLoader().CallbackObject = gameObject;
        AssetBundleManager.GetInstance().GetTableAssetBundleLoader().SuccessCallbackFunction = "OnLoadTableAssetbundleSuccess";
        AssetBundleManager.GetInstance().GetTableAssetBundleLoader().ErrorCallbackFunction = "OnLoadTableAssetbundleError";
    }

    private void OnLoadTableAssetbundleSuccess()
    {
        // A false result from LoadTableManager leaves IsLoadTableFinish false.
        if (LoadTableManager.OnLoadTableAssetbundleSuccess() == false)
        {
            return;
        }

        IsLoadTableFinish = true;
    }

    private void OnLoadTableAssetbundleError()
    {
        // The error is only logged; IsLoadTableFinish stays false and no retry is made here.
        Debug.LogError("Main:OnLoadTableAssetbundleError");
    }


    public void ShowLinkErrorMessageBox()
    {
        ShowStringTableMessageBox("WARNING_LINK_FAIL");
    }

    /// <summary>
    /// Text comes from the error-code lookup; when m_MessageBoxUI is unset, nothing is shown and an
    /// error is logged.
    /// </summary>
    public void ShowErrorMessageBox(int ErrorCode)
    {
        if (m_MessageBoxUI == null)
        {
            Debug.LogError("Main.GetInstance().ShowErrorMessageBox fail, UI is null!");
            return;
        }

        MessageBoxUIRequest Req = new MessageBoxUIRequest();
        Req.Content = QuamezoHelper.GetErrorString(ErrorCode);

        m_MessageBoxUI.OnShowMessageBoxUI(Req);
    }

    /// <summary>
    /// Maintain results show nothing here; HandleCommonResult is the method in this class that
    /// shows a box for them. Codes below 1 show the raw function enum value and the code, so
    /// function value 5 with code -1 gives ERROR:5, -1. Codes of 1 and above look up a string key,
    /// so Function login with code 3 gives ERROR_LOGIN3.
    /// </summary>
    public void ShowErrorMessageBox(WebClientRequest Req, int ErrorCode)
    {
        if (m_MessageBoxUI == null)
        {
            Debug.LogError("Main.GetInstance().ShowErrorMessageBox fail, UI is null!");
            return;
        }

        // 999維護時間,打回來的封包
        if (ErrorCode == WebClientRequest.RESULT_MAINTAIN)
        {
            return;
        }

        MessageBoxUIRequest MsgReq = new MessageBoxUIRequest();

        if (ErrorCode < 1)
        {
            MsgReq.Content = "ERROR:" + (int)Req.m_eFunction;
            MsgReq.Content += ", " + ErrorCode.ToString();
        }
        else
        {
            MsgReq.Content = StringTranslator.GetText("ERROR_" + Req.Function.ToUpper() + ErrorCode.ToString());
        }

        m_MessageBoxUI.OnShowMessageBoxUI(MsgReq);
    }

    /// <summary>
    /// Same rules as the WebClientRequest overload, applied to a ClientRequest.
    /// </summary>
    public void ShowErrorMessageBox(ClientRequest Req, int ErrorCode)
    {
        if ( m_MessageBoxUI == null)
        {
            Debug.LogError("Main.GetInstance().ShowErrorMessageBox fail, UI is null!");
            return;
        }

        // 999維護時間,打回來的封包
        if (ErrorCode == WebClientRequest.RESULT_MAINTAIN)
        {
            return;
        }

        MessageBoxUIRequest MsgReq = new MessageBoxUIRequest();
     
        if ( ErrorCode < 1 )
        {
            MsgReq.Content = "ERROR:" + (int)Req.m_eFunction;
            MsgReq.Content += ", " + ErrorCode.ToString();
        }
        else
        {
            MsgReq.Content = StringTranslator.GetText("ERROR_" + Req.Function.ToUpper() + ErrorCode.ToString());
        }
          
        m_MessageBoxUI.OnShowMessageBoxUI(MsgReq);
    }

    /// <summary>
    /// Maps shared server result codes to system message boxes whose OK handlers open the store
    /// page or quit; any other code does nothing. Yes and No both name the same handler, so
    /// whichever callback the box uses reaches it.
    /// </summary>
    public void HandleCommonResult(int ErrorCode)
    {
        switch (ErrorCode)
        {
            // 維護時間
            case WebClientRequest.RESULT_MAINTAIN:
                SystemMsgBoxRequest SystemMsgBoxReq = new SystemMsgBoxRequest();
                SystemMsgBoxReq.m_CallbackObject = gameObject;
                SystemMsgBoxReq.m_YesBtnCallbackFunction = Main.SystemMaintainMsgboxOkFunctionName;
                SystemMsgBoxReq.m_NoBtnCallbackFunction = Main.SystemMaintainMsgboxOkFunctionName;
                SystemMsgBoxReq.m_sTitle = StringTranslatorByLoading.GetText("SYSTEM_MSB_BOX_TITLE");
                SystemMsgBoxReq.m_sContent = StringTranslatorByLoading.GetText("SYSTEM_MSB_BOX_MAINTAIN");
                SystemMsgBoxReq.m_eButtonType = SystemMsgBox.EButtonType.EBT_OK;
                m_SystemMsgBox.OnShowMsgBoxUI(SystemMsgBoxReq);
                break;
            // 版本號錯誤
            case WebClientRequest.RESULT_VERSION_FAIL:
                SystemMsgBoxRequest SystemMsgBoxReq1 = new SystemMsgBoxRequest();
                SystemMsgBoxReq1.m_CallbackObject = gameObject;
                SystemMsgBoxReq1.m_YesBtnCallbackFunction = "OnClickVersionFailMsgboxOKBtn";
                SystemMsgBoxReq1.m_NoBtnCallbackFunction = "OnClickVersionFailMsgboxOKBtn";
                SystemMsgBoxReq1.m_sTitle = StringTranslatorByLoading.GetText("SYSTEM_MSB_BOX_TITLE");
                SystemMsgBoxReq1.m_sContent = StringTranslatorByLoading.GetText("SYSTEM_MSB_BOX_VERSION_FAIL");
                SystemMsgBoxReq1.m_eButtonType = SystemMsgBox.EButtonType.EBT_OK;
                m_SystemMsgBox.OnShowMsgBoxUI(SystemMsgBoxReq1);
                break;
            // 伺服器版本號錯誤
            case 997:
                SystemMsgBoxRequest ServerVersionErrorMsgBoxReq = new SystemMsgBoxRequest();
                ServerVersionErrorMsgBoxReq.m_CallbackObject = gameObject;
                ServerVersionErrorMsgBoxReq.m_YesBtnCallbackFunction = Main.ServerVersionErrorMsgboxOkFunctionName;
                ServerVersionErrorMsgBoxReq.m_NoBtnCallbackFunction = Main.ServerVersionErrorMsgboxOkFunctionName;
                ServerVersionErrorMsgBoxReq.m_sTitle = StringTranslatorByLoading.GetText("SYSTEM_MSB_BOX_TITLE");
                ServerVersionErrorMsgBoxReq.m_sContent = StringTranslatorByLoading.GetText("SYSTEM_MSB_BOX_SERVER_VERSION_ERROR");
                ServerVersionErrorMsgBoxReq.m_eButtonType = SystemMsgBox.EButtonType.EBT_OK;
                m_SystemMsgBox.OnShowMsgBoxUI(ServerVersionErrorMsgBoxReq);
                break;
            // 帳號被封鎖
            case WebClientRequest.RESULT_ACCOUNT_FROZEN_FAIL:
                m_WaitingUI.ShowUI(false);
                SystemMsgBoxRequest AccountFrozenMsgBoxReq = new SystemMsgBoxRequest();
                AccountFrozenMsgBoxReq.m_CallbackObject = gameObject;
                AccountFrozenMsgBoxReq.m_YesBtnCallbackFunction = Main.AccountFrozenMsgboxOkFunctionName;
                AccountFrozenMsgBoxReq.m_NoBtnCallbackFunction = Main.AccountFrozenMsgboxOkFunctionName;
                AccountFrozenMsgBoxReq.m_sTitle = StringTranslatorByLoading.GetText("SYSTEM_MSB_BOX_TITLE");
                AccountFrozenMsgBoxReq.m_sContent = StringTranslatorByLoading.GetText("SYSTEM_MSB_BOX_ACCOUNT_FROZEN");
                AccountFrozenMsgBoxReq.m_eButtonType = SystemMsgBox.EButtonType.EBT_OK;
                m_SystemMsgBox.OnShowMsgBoxUI(AccountFrozenMsgBoxReq);
                break;
        }
    }

    /// <summary>
    /// Shows the given text as is, without a string table lookup.
    /// </summary>
    public void ShowMessageBox(string Content)
    {
        if (m_MessageBoxUI == null)
        {
            Debug.LogError("Main.GetInstance().ShowMessageBox fail, UI is null!");
            return;
        }

        MessageBoxUIRequest Req = new MessageBoxUIRequest();
        Req.Content = Content;
        m_MessageBoxUI.OnShowMessageBoxUI(Req);
    }

    /// <summary>
    /// This and the two overloads below look the ID up in the string table, passing along zero, one
    /// or two parameters.
    /// </summary>
    public void ShowStringTableMessageBox(string StringID)
    {
        if (m_MessageBoxUI == null)
        {
            Debug.LogError("Main.GetInstance().ShowStringTableMessageBox fail, UI is null!");
            return;
        }

        MessageBoxUIRequest Req = new MessageBoxUIRequest();
        Req.Content = StringTranslator.GetText(StringID);
        m_MessageBoxUI.OnShowMessageBoxUI(Req);
    }

    public void ShowStringTableMessageBox(string StringID, string Para1)
    {
        if (m_MessageBoxUI == null)
        {
            Debug.LogError("Main.GetInstance().ShowStringTableMessageBox fail, UI is null!");
            return;
        }

        MessageBoxUIRequest Req = new MessageBoxUIRequest();
        Req.Content = StringTranslator.GetText(StringID, Para1);
        m_MessageBoxUI.OnShowMessageBoxUI(Req);
    }

    public void ShowStringTableMessageBox(string StringID, string Para1, string Para2)
    {
        if (m_MessageBoxUI == null)
        {
            Debug.LogError("Main.GetInstance().ShowStringTableMessageBox fail, UI is null!");
            return;
        }

        MessageBoxUIRequest Req = new MessageBoxUIRequest();
        Req.Content = StringTranslator.GetText(StringID, Para1, Para2);
        m_MessageBoxUI.OnShowMessageBoxUI(Req);
    }

    /// <summary>
    /// Sends the redirect request. On success the reply chains straight into the system status
    /// request; on failure only an error is logged.
    /// </summary>
    public void OnRedirectIosServerIPWebAPI()
    {
        string sLogHeader = LOG_SCOPE + "OnRedirectIosServerIPWebAPI:";
        if (m_IsShowLog)
        {
            Debug.Log(sLogHeader);
        }

        RedirectIosServerIPClientRequest Request = new RedirectIosServerIPClientRequest();
        Request.TargetGameObject = gameObject;
        Request.SuccessCallback = RedirectIosServerIPWebAPISuccessFunctionName;
        Request.FailCallback = RedirectIosServerIPWebAPIFailFunctionName;

        GameClient.GetGameClient().HandleRequest(Request);
    }

    public void OnRedirectIosServerIPWebAPISuccess(ClientRequest Req)
    {
        string sLogHeader = LOG_SCOPE + "OnRedirectIosServerIPWebAPISuccess:";
        if (m_IsShowLog)
        {
            Debug.Log(sLogHeader);
        }

        OnSyetmeStatusWebAPI();
    }

    public void OnRedirectIosServerIPWebAPIFail(ClientRequest Req)
    {
        string sLogHeader = LOG_SCOPE + "OnRedirectIosServerIPWebAPIFail:";
        Debug.LogError(sLogHeader);
    }

    /// <summary>
    /// Sends the status request with this GameObject as target and the success and fail handler
    /// names; the reply arrives later through one of those handlers, not as a return value.
    /// </summary>
    public void OnSyetmeStatusWebAPI()
    {
        string sLogHeader = LOG_SCOPE + "OnSyetmeStatusWebAPI:";
        if (m_IsShowLog)
        {
            Debug.Log(sLogHeader);
        }

        SyetmeStatusClientRequest SyetmeStatusRequest = new SyetmeStatusClientRequest();
        SyetmeStatusRequest.TargetGameObject = gameObject;
        SyetmeStatusRequest.SuccessCallback = SyetmeStatusWebAPISuccessFunctionName;
        SyetmeStatusRequest.FailCallback = SyetmeStatusWebAPIFailFunctionName;

        GameClient.GetGameClient().HandleRequest(SyetmeStatusRequest);
    }

    /// <summary>
    /// A Result of 1 means the status check passed: the server version string is compared with the
    /// client's, and the asset version is stored and loading started only on a match. For other
    /// results, the maintain code shows the maintenance box and any other code shows an error box
    /// for that code.
    /// </summary>
    public void OnSyetmeStatusWebAPISuccess(ClientRequest Req)
    {
        string sLogHeader = LOG_SCOPE + "OnSyetmeStatusWebAPISuccess:";
        if (m_IsShowLog)
        {
            Debug.Log(sLogHeader);
        }

        // The cast assumes this handler is registered only for SyetmeStatusClientRequest, as
        // OnSyetmeStatusWebAPI does.
        SyetmeStatusClientRequest SyetmeStatusReq = (SyetmeStatusClientRequest)Req;

        if (SyetmeStatusReq.m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log( LOG_SCOPE + "res=" + SyetmeStatusReq.m_Result.ToString() );
            }

            if (CheckAPKVersion(SyetmeStatusReq.m_Result.Ver))
            {
                // AssetBundleVersion exposes this value, and this is the only place that writes
                // it.
                m_nAssetBundleVersion = SyetmeStatusReq.m_Result.AssetVer;

                StartLoading();
            }
            else
            {
                SystemMsgBoxRequest MsgBoxReq = new SystemMsgBoxRequest();
                MsgBoxReq.m_CallbackObject = gameObject;
                MsgBoxReq.m_YesBtnCallbackFunction = "OnClickVersionFailMsgboxOKBtn";
                MsgBoxReq.m_NoBtnCallbackFunction = "OnClickVersionFailMsgboxOKBtn";
                MsgBoxReq.m_sTitle = StringTranslatorByLoading.GetText("SYSTEM_MSB_BOX_TITLE");
                // The message shows the client's fixed version first and the server's second;
                // CheckAPKVersion uses the same literal.
                MsgBoxReq.m_sContent = StringTranslatorByLoading.GetText( "SYSTEM_MSB_BOX_VERSION_FAIL_2", "1.013.4", SyetmeStatusReq.m_Result.Ver );
                MsgBoxReq.m_eButtonType = SystemMsgBox.EButtonType.EBT_OK;
                m_SystemMsgBox.OnShowMsgBoxUI(MsgBoxReq);
            }
        }
        else
        {
            if (SyetmeStatusReq.m_Result.Result == WebClientRequest.RESULT_MAINTAIN)
            {
                SystemMsgBoxRequest MsgBoxReq = new SystemMsgBoxRequest();
                MsgBoxReq.m_CallbackObject = gameObject;
                MsgBoxReq.m_YesBtnCallbackFunction = Main.SystemMaintainMsgboxOkFunctionName;
                MsgBoxReq.m_NoBtnCallbackFunction = Main.SystemMaintainMsgboxOkFunctionName;
                MsgBoxReq.m_sTitle = StringTranslatorByLoading.GetText("SYSTEM_MSB_BOX_TITLE");
                MsgBoxReq.m_sContent = StringTranslatorByLoading.GetText("SYSTEM_MSB_BOX_MAINTAIN");
                MsgBoxReq.m_eButtonType = SystemMsgBox.EButtonType.EBT_OK;
                m_SystemMsgBox.OnShowMsgBoxUI(MsgBoxReq);
            }
            else
            {
                GetInstance().ShowErrorMessageBox(SyetmeStatusReq.m_Result.Result);
            }
        }
    }

    /// <summary>
    /// A transport failure logs and shows the link-failure box; no retry is made here.
    /// </summary>
    public void OnSyetmeStatusWebAPIFail(ClientRequest Req)
    {
        string sLogHeader = LOG_SCOPE + "OnSyetmeStatusWebAPIFail:";
        Debug.LogError(sLogHeader);
        GetInstance().ShowLinkErrorMessageBox();
    }

	/// <summary>
	/// Maintenance OK opens the store page and then sends the app to the background;
	/// OnClickVersionFailMsgboxOKBtn does the same.
	/// </summary>
	public void OnClickMaintainMsgboxOKBtn() 
	{
        string sLogHeader = LOG_SCOPE + "OnClickMaintainMsgboxOKBtn:";
		if ( m_IsShowLog)
		{
            Debug.Log( sLogHeader );
		}
		
		QuamezoPlugin.ShowStorePage();
		QuamezoPlugin.MoveTaskToBack();
    }

    public void OnClickVersionFailMsgboxOKBtn() 
    {
        string sLogHeader = LOG_SCOPE + "OnClickVersionFailMsgboxOKBtn:";
        if ( m_IsShowLog)
        {
            Debug.Log( sLogHeader );
        }
        
        QuamezoPlugin.ShowStorePage();
        QuamezoPlugin.MoveTaskToBack();
    }

    /// <summary>
    /// The server-version and frozen-account boxes both end in QuitAndGoBack.
    /// </summary>
    public void OnClickServerVersionErrorMsgboxOKBtn()
    {
        string sLogHeader = LOG_SCOPE + "OnClickServerVersionErrorMsgboxOKBtn:";
        if (m_IsShowLog)
        {
            Debug.Log(sLogHeader);
        }

        QuamezoPlugin.QuitAndGoBack();
    }

    public void OnClickAccountFrozenMsgboxOKBtn()
    {
        string sLogHeader = LOG_SCOPE + "OnClickAccountFrozenMsgboxOKBtn:";
        if (m_IsShowLog)
        {
            Debug.Log(sLogHeader);
        }

        QuamezoPlugin.QuitAndGoBack();
    }

    /// <summary>
    /// Exact string comparison against the client's fixed version: 1.013.4 passes, while 1.13.4 or
    /// 1.013.40 fail. The same literal also appears in the log here and in the version fail
    /// message, so all three must change together. m_SkipCheckVersion returns true before any
    /// comparison.
    /// </summary>
    private bool CheckAPKVersion(string sServerVersion)
    {
        string sLogHeader = LOG_SCOPE + "CheckAPKVersion:";

        if (m_IsShowLog)
        {
            Debug.Log(sLogHeader + "apk version=" + "1.013.4");
        }

        if (m_SkipCheckVersion)
        {
            return true;
        }

        if (sServerVersion != "1.013.4")
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Writes the start-up switches to the log for inspection and changes nothing.
    /// </summary>
    public void LogFlag()
    {
        Debug.Log("Main:LogFlag:start");
        Debug.Log("m_SkipCheckVersion=" + m_SkipCheckVersion);
        Debug.Log("m_DownloadAsset=" + m_DownloadAsset);
        Debug.Log("m_bFroceTwLang=" + m_bFroceTwLang);
        Debug.Log("m_bEnableTestRandomMission=" + m_bEnableTestRandomMission);
        Debug.Log("m_bEnableForgePrefEncode=" + m_bEnableForgePrefEncode);
        Debug.Log("m_bEnableMoraleTestMode=" + m_bEnableMoraleTestMode);
        Debug.Log("m_bEnableVirtualBtnBack=" + m_bEnableVirtualBtnBack);
        Debug.Log("m_bEnableMaterialEnhance=" + m_bEnableMaterialEnhance);
        Debug.Log("m_bDebugEnableGMCmd=" + m_bDebugEnableGMCmd);
        Debug.Log("m_bEnableOfflineMode=" + m_bEnableOfflineMode);
        Debug.Log("m_bEnableCheckTable=" + m_bEnableCheckTable);
        Debug.Log("Main:LogFlag:end");
    }
}
