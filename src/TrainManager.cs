/*
 * Runs the newbie tutorial as a small script interpreter over stories of commands loaded from the
 * train table. InitData builds the story-to-commands map once, and EnableTrain picks a story and
 * switches the manager on. Each Update, ExecAllCommand advances the index and executes commands in
 * the same frame until one asks to pause; NextCommand, called by the pause timer, by outside UI or
 * by the F2 key, lets a later Update resume. Commands drive TrainEffectUI widgets, call or jump
 * between stories with one saved return point, test bits of the player's TeachFlag, and invoke
 * stage actions through _ExceFunction.
 */
using UnityEngine;
using System.Collections.Generic;
using Peldevio;
using LitJson;
using UI;

//============================================================
// Provide newbie training function
//============================================================
public class TrainManager : MonoBehaviour
{
#region enum define
    /// <summary>
    /// Prefix for every log line from this class; methods append their own name, so EnableTrain
    /// logs under "TrainManager:EnableTrain:".
    /// </summary>
    private const string LOG_SCOPE = "TrainManager:";

    /// <summary>
    /// Yes/No answer codes: EAYN_NO is 0, EAYN_YES is 1, and EAYN_MAX (2) counts the real answers.
    /// </summary>
    public enum EAnswerYesNo : int
    {
        EAYN_NO = 0,
        EAYN_YES,
        EAYN_MAX,
    }
#endregion

#region Web API define
    //SetName WebAPI
    // request
    private const string SetNameWebAPIFunctionName = "OnSetNameWebAPI";
    // response
    private const string SetNameWebAPISuccessFunctionName = "OnSetNameWebAPISuccess";
    /// <summary>
    /// The request and response strings are the exact names of the public handlers further down
    /// (OnSetNameWebAPI, OnSetNameWebAPISuccess, OnSetNameWebAPIFail); keep them identical when
    /// renaming either side.
    /// </summary>
    private const string SetNameWebAPIFailFunctionName = "OnSetNameWebAPIFail";

    //Teaching WebAPI
    // request
    private const string TeachingWebAPIFunctionName = "OnTeachingWebAPI";
    // response
    private const string TeachingWebAPISuccessFunctionName = "OnTeachingWebAPISuccess";
    /// <summary>
    /// Same pattern for the teaching-flag request: the values match OnTeachingWebAPI and its
    /// success and fail handlers below.
    /// </summary>
    private const string TeachingWebAPIFailFunctionName = "OnTeachingWebAPIFail";

    //InvitedReward WebAPI
    // request
    private const string InvitedRewardWebAPIFunctionName = "OnInvitedRewardWebAPI";
    // response
    private const string InvitedRewardWebAPISuccessFunctionName = "OnInvitedRewardWebAPISuccess";
    /// <summary>
    /// Same pattern for the invite reward request: the values match OnInvitedRewardWebAPI and its
    /// success and fail handlers below.
    /// </summary>
    private const string InvitedRewardWebAPIFailFunctionName = "OnInvitedRewardWebAPIFail";
#endregion

#region static const
    private const int m_nQuestionMaxNum = 5;
    private const int m_nNpcMaxNum = 4;
    private const char m_cMessageSplitChar = '@';
    private const string m_sPrefabID = "Main/TrainCommandPrefab";
#endregion

#region Debug const
    //====  Debug ====
    private const float m_fDebugPosX        = 100.0f;
    private const float m_fDebugPosY        = 180.0f;
    private const float m_fDebugSizeX       = 300.0f;
    private const float m_fDebugSizeY       = 60.0f;
    private const float m_fDebugBoxPosX     = 0.0f;
    private const float m_fDebugBoxPosY     = 0.0f;
    private const float m_fDebugBoxSizeX    = 400.0f;
    private const float m_fDebugBoxSizeY    = 600.0f;
    private const float m_fDebugButtonPosY  = 150.0f;
    private const float m_fDebugPageButtonWidth = 200.0f;
    private const float m_fDebugButtonWidth     = 80.0f;
    private const float m_fDebugButtonHeight    = 20.0f;
    private const float _fDebugStepY = 20.0f;

    /// <summary>
    /// Name of the scene GameObject that the Instance getter searches for before reading its
    /// TrainManager component.
    /// </summary>
    private const string ATTACH_OBJECT = "Main";
#endregion

#region Private Member
    /// <summary>
    /// Cached result of the Instance getter; it stays null until a lookup succeeds, so a failed
    /// lookup is tried again on the next access.
    /// </summary>
    private static TrainManager m_Instance = null;
    /// <summary>
    /// Gates the verbose Debug.Log output; several error logs, such as missing stories or commands
    /// and wrong-stage checks, are written regardless of it.
    /// </summary>
    private bool m_IsShowLog = false;
    /// <summary>
    /// Master switch: while false, Update skips command execution, the pause timer and the overlay
    /// re-show. It is set and cleared only through the EnableTrain overloads.
    /// </summary>
    private bool m_bEnableTrainManager = false;
    /// <summary>
    /// Loop flag for ExecAllCommand: NextCommand sets it and StopCommand clears it. While it is
    /// true, each Update keeps executing commands until a pausing command clears it.
    /// </summary>
    private bool m_bIsExecNextCommand = false;
    private bool m_bInitTrainCmdMap = false; //if default value is false, train will never exec
    
    /// <summary>
    /// Drives ETT_WAIT_TIMER: armed with the command's seconds, ticked each Update, and when
    /// TickTimer returns true NextCommand resumes the script.
    /// </summary>
    private UITimer m_PauseTimer = new UITimer();
    /// <summary>
    /// Maps story ID to its ordered command list, filled by LoadTrainTable and looked up with the
    /// current story ID cast to uint.
    /// </summary>
    private Dictionary<uint, CTrainCommandList> m_TrainCommandMap = new Dictionary<uint, CTrainCommandList>();
    
    /// <summary>
    /// Story being run and the index of the last executed command in it; -1 means the next
    /// AddCommandIndex lands on index 0.
    /// </summary>
    private int m_nCurrentStoryID = -1;
    private int m_nCurrentCommandIndex = -1;
    /// <summary>
    /// Counts every table row loaded, one per command across all stories, not the number of
    /// stories; InitTrainCmdMap treats 0 as nothing loaded.
    /// </summary>
    private int m_nTrainGroupCount = 0;

    /// <summary>
    /// Single return slot for a story call: the caller's story and the index of its call command,
    /// or -1 when no call is active. A call made from inside a called story overwrites it, so only
    /// one level of return is kept.
    /// </summary>
    private int m_nBakStoryID = -1;
    private int m_nBakCommandIndex = -1;
    /// <summary>
    /// Text or picture name carried from the calling command into the called story for commands
    /// whose content or picture name is "&lt;UseTemp&gt;"; both are cleared on return.
    /// </summary>
    private string m_sBakContent = string.Empty;
    private string m_sBakPictureName = string.Empty;
    
    private int m_nQuestionFinishCount = 0;

    /// <summary>
    /// Program flags keyed by flag number; a key that was never set reads as false.
    /// </summary>
    private Dictionary<uint, bool> m_unProgramFlagMap = new Dictionary<uint, bool>();
#endregion

#region Debug command
    /// <summary>
    /// Both EnableTrain overloads return immediately while this is false, so the tutorial can be
    /// neither started nor stopped through them.
    /// </summary>
    private bool m_bDebugEnableFunction     = true; //if enable train, use this value close some fuction
    /// <summary>
    /// Off by default, so DebugKeyControl ignores the F2, F5 and F11 keys unless this is switched
    /// on.
    /// </summary>
    private bool m_bDebugEnableKeyControl   = false;
    /// <summary>
    /// Toggled by F5; while true, OnGUI draws the debug panel.
    /// </summary>
    private bool m_bDebugShowInfo           = false;
    /// <summary>
    /// Count of loop passes in the current ExecAllCommand call, reset at the start of each call.
    /// </summary>
    private int m_nDebugExecCmdTimes    = 0;
    /// <summary>
    /// Debug panel page from 0 to 3, choosing which range of story IDs the script buttons offer.
    /// </summary>
    private int m_nDebugBtnPage         = 0;
    /// <summary>
    /// Set by a command during ExecCommand to end the current frame's run; _HandleExecCommand
    /// clears it before every command.
    /// </summary>
    private bool m_bBreakAfterExecCmd   = false; //should passed by wait cmd
#endregion

#region MonoBehaviour
    protected void Start()
    {
    }

    protected void OnDestroy()
    {
        
    }

    private void Awake()
    {
        
    }

    /// <summary>
    /// Loads the train table into the command map; once something has been loaded, repeat calls do
    /// nothing. The debug panel's InitData button calls this too.
    /// </summary>
    public void InitData()
    {
        InitTrainCmdMap();
    }

    /// <summary>
    /// The pause timer ticks after the command loop, so when it expires NextCommand only sets the
    /// loop flag and the next command runs on the following Update.
    /// </summary>
    private void Update()
    {
        DebugKeyControl();

        // Runs before the enable check, so the deferred bit-1 teaching request can still be sent
        // after the tutorial has been switched off.
        _HandleSetDBFlagByCreatePlayer5();

        if (!m_bEnableTrainManager) { return; }

        //if no command exec, load command and exec it, until next exec commad
        ExecAllCommand();

        //tick wait timer
        _OnTickPauseTimer();

        // Re-shows the overlay only while training is still enabled, so a command this frame that
        // disabled training also stops the re-show.
        _HandleShowTrainEffectUI();
    }

    /// <summary>
    /// Draws the debug panel on each GUI pass; nothing appears until F5 has set m_bDebugShowInfo.
    /// </summary>
    private void OnGUI()
    {
        _ShowDebugInfo();
    }
#endregion

#region update function
    /// <summary>
    /// Calls NextCommand when the timer armed by ETT_WAIT_TIMER reports through TickTimer that it
    /// has run out.
    /// </summary>
    private void _OnTickPauseTimer()
    {
        if (m_PauseTimer.TickTimer())
        {
            NextCommand();
        }
    }

    /// <summary>
    /// Keeps the training overlay visible: while training is on, if the TrainEffectUI root has been
    /// deactivated, it is shown again every frame.
    /// </summary>
    private void _HandleShowTrainEffectUI()
    {
        string sLogScope = LOG_SCOPE + "_HandleShowTrainEffectUI:";
        if (!m_bEnableTrainManager) { return; }
        if (Main.GetInstance().m_TrainEffectUI.m_RootGameObject.activeSelf) { return; } // no problem

        if (m_IsShowLog) { Debug.Log(sLogScope + "show again"); }

        Main.GetInstance().m_TrainEffectUI.OnShowTrainUI();
    }
#endregion
        
#region Debug function
    /// <summary>
    /// Draws status labels in 20-pixel steps from y=180, so the first label sits at 200, then the
    /// layout buttons; the page and script buttons appear only after the command map has loaded.
    /// </summary>
    private void _ShowDebugInfo()
    {
        if (!m_bDebugShowInfo) { return; }

        Rect _rect = new Rect(m_fDebugPosX, m_fDebugPosY, m_fDebugSizeX, m_fDebugSizeY);
        GUIStyle _style = new GUIStyle();
        _style.alignment = TextAnchor.UpperLeft;

        GUI.Box(new Rect(m_fDebugBoxPosX, m_fDebugBoxPosY, m_fDebugSizeX, m_fDebugBoxSizeY), string.Empty);

        //==== Help ====
        _rect.y += _fDebugStepY;
        GUI.Label(_rect, "F2 : 設定下一個命令");

        _rect.y += _fDebugStepY;
        GUI.Label(_rect, "F3 : 設定FLAG到3-1");

        _rect.y += _fDebugStepY;
        GUI.Label(_rect, "F5 : 顯示測試資訊");

        _rect.y += _fDebugStepY;
        GUI.Label(_rect, "F11 : 結束進行新手教學");

        _rect.y += _fDebugStepY;
        GUI.Label(_rect, "F12 : 開始進行新手教學");

        _rect.y += _fDebugStepY;
        GUI.Label(_rect, "EnableTrain=" + m_bEnableTrainManager);

        _rect.y += _fDebugStepY;
        GUI.Label(_rect, "Now StoryID=" + m_nCurrentStoryID);

        _rect.y += _fDebugStepY;
        GUI.Label(_rect, "Now CmdIndex=" + m_nCurrentCommandIndex);

        _rect.y += _fDebugStepY;
        GUI.Label(_rect, "bak StoryID=" + m_nBakStoryID);
        
        _rect.y += _fDebugStepY;
        GUI.Label(_rect, "bakCmdIndex=" + m_nBakCommandIndex);

        _rect.y += _fDebugStepY;
        GUI.Label(_rect, "QuestFinishCount=" + m_nQuestionFinishCount);

        _HandleDebugButton();

        if (m_bInitTrainCmdMap)
        {
            _HandleDebugPageButton();

            _HandleDebugScriptButton();
        }
    }

    /// <summary>
    /// Debug hotkeys act on key release and handle at most one key per frame: F2 resumes the script
    /// past a pause, F5 toggles the panel, F11 stops training.
    /// </summary>
    private void DebugKeyControl()
    {
        if (!m_bDebugEnableKeyControl) { return; }

        if (Input.GetKeyUp(KeyCode.F2))
        {
            NextCommand();
            return;
        }

        if (Input.GetKeyUp(KeyCode.F5))
        {
            m_bDebugShowInfo = !m_bDebugShowInfo;
            return;
        }

        if (Input.GetKeyUp(KeyCode.F11))
        {
            EnableTrain(false);
            return;
        }
    }

    /// <summary>
    /// The blank button 150 high has its click ignored; it takes vertical room so the buttons after
    /// it start lower. The InitData button is offered only until the map has loaded.
    /// </summary>
    private void _HandleDebugButton()
    {
        GUILayout.Button("  ", GUILayout.Width(m_fDebugPageButtonWidth), GUILayout.Height(m_fDebugButtonPosY));

        if (!m_bInitTrainCmdMap)
        {
            if (GUILayout.Button("InitData", GUILayout.Width(m_fDebugPageButtonWidth), GUILayout.Height(_fDebugStepY)))
            {
                InitData();
            }
        }
    }

    /// <summary>
    /// Labels the page button with its number and group, and each click cycles the page 0, 1, 2, 3,
    /// then back to 0.
    /// </summary>
    private void _HandleDebugPageButton()
    {
        string sPage = "page[" + m_nDebugBtnPage;
        switch (m_nDebugBtnPage)
        {
        case 0:
            sPage += "基本命令"; break;
        case 1:
            sPage += "Flag測試"; break;
        case 2:
            sPage += "正式SCRIPT"; break;
        case 3:
            sPage += "dummy"; break;
        }
        sPage += "]";

        if (GUILayout.Button(sPage, GUILayout.Width(m_fDebugPageButtonWidth), GUILayout.Height(_fDebugStepY)))
        {
            m_nDebugBtnPage++;
            if (m_nDebugBtnPage > 3)
            {
                m_nDebugBtnPage = 0;
            }
        }
    }

    /// <summary>
    /// Shows ten buttons for consecutive story IDs from the page's first ID: page 0 gives 1 to 10,
    /// page 1 gives 101 to 110, page 2 gives 1001 to 1010, page 3 gives 2001 to 2010.
    /// </summary>
    private void _HandleDebugScriptButton()
    {
        string sScript = "script ";
        int nPageFirstStoryID = 0;

        switch (m_nDebugBtnPage)
        {
        case 0:
            nPageFirstStoryID = 1; break;
        case 1:
            nPageFirstStoryID = 101; break;
        case 2:
            nPageFirstStoryID = 1001; break;
        case 3:
            nPageFirstStoryID = 2001; break;
        }

        for (int i = 0; i < 10; i++)
        {
            int nButtonStoryID = nPageFirstStoryID + i;
            if (GUILayout.Button(sScript + nButtonStoryID, GUILayout.Width(m_fDebugButtonWidth), GUILayout.Height(_fDebugStepY)))
            {
                _ExecDebugButton(nButtonStoryID);
            }
        }
    }

    /// <summary>
    /// Starts the chosen story only when training is off; clicks while a story is running are
    /// ignored.
    /// </summary>
    private void _ExecDebugButton(int nIndex)
    {
        if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "_ExecDebugButton: nIndex=" + nIndex); }

        int nStoryID = nIndex;

        if (!IsEnable())
        {
            EnableTrain(true, nStoryID);
        }
    }
#endregion

#region Public Function
    /// <summary>
    /// Lazily finds the Main GameObject and its TrainManager component and caches the result; when
    /// either is missing it logs and returns null without caching anything.
    /// </summary>
    public static TrainManager Instance
    {
        //================================================================
        // Scope : public
        // Desc  : Get single instance
        // In    : void
        // Out   : instance - singleton instance
        //================================================================
        get
        {
            if (m_Instance != null)
            {
                return m_Instance;
            }
            GameObject _obj = GameObject.Find(ATTACH_OBJECT);
            if (_obj == null)
            {
                Debug.LogError(LOG_SCOPE + "_Obj is null");
                return null;
            }

            m_Instance = _obj.GetComponent<TrainManager>();
            if (m_Instance == null)
            {
                Debug.Log(LOG_SCOPE + "m_Instance is null");
                return null;
            }

            return m_Instance;
        }// Instance
    }

    /// <summary>
    /// Runs commands back to back within one frame while the loop flag holds. Each pass moves to
    /// the next index, handles end of story and return from a call, then executes one command; a
    /// pausing command clears the flag and ends the loop.
    /// </summary>
    private void ExecAllCommand()
    {
        m_nDebugExecCmdTimes = 0;

        while (m_bIsExecNextCommand)
        {
            // The check comes before the increment, so passes 1 to 1001 run and the 1002nd
            // disables training, ending a script that keeps jumping without ever pausing.
            if (m_nDebugExecCmdTimes > 1000)
            {
                if (m_IsShowLog) { Debug.LogError(LOG_SCOPE + "ExecAllCommand: m_nDebugExecCmdTimes > 1000"); }
                EnableTrain(false);
                return;
            }
            else
            {
                m_nDebugExecCmdTimes++;
            }

            //command only work by next command
            AddCommandIndex();

            // Checked after the increment, so an index one past the last command ends the story,
            // or returns to the caller, before ExecCommand would look it up.
            if (_ExecAllCommandFinish())
            {
                if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "ExecAllCommand: finish"); }
                return;
            }

            _HandleExecCommand();
        }
    }

    /// <summary>
    /// Decides what happens once the index passes the end. With a saved caller it returns there and
    /// reports false, so the command after the call runs. Example: a call at index 3 of a 5-command
    /// story resumes at index 4 once the called story ends. If the call was at index 4, the resumed
    /// index 5 is also past the end and training is disabled, as it is when no caller was saved.
    /// </summary>
    private bool _ExecAllCommandFinish()
    {
        if (m_nCurrentCommandIndex >= GetCommandCount())
        {
            if (m_nBakStoryID != -1)
            {
                _ReturnMainStory();

                //still out index?
                if (m_nCurrentCommandIndex >= GetCommandCount())
                {
                    EnableTrain(false);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                EnableTrain(false);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Looks up the command at the current index in the current story; logs and returns null when
    /// the story, its list, the index outside 0..Count-1 or the entry itself is missing.
    /// </summary>
    private CTrainCommand GetCurrentCommand()
    {
        CTrainCommandList _List = null;
        if (!m_TrainCommandMap.TryGetValue((uint)m_nCurrentStoryID, out _List))
        {
            Debug.LogError(LOG_SCOPE + "GetCommandCount: not found, m_nCurrentStoryID=" + m_nCurrentStoryID);
            return null;
        }

        if (_List == null)
        {
            Debug.LogError(LOG_SCOPE + "GetCommandCount: _List == null, m_nCurrentStoryID=" + m_nCurrentStoryID);
            return null;
        }

        if (m_nCurrentCommandIndex < 0 || m_nCurrentCommandIndex >= _List.m_TrainCommandList.Count)
        {
            Debug.LogError(LOG_SCOPE + "GetCurrentCommand: index fail, m_nCurrentCommandIndex=" + m_nCurrentCommandIndex);
            return null;
        }

        CTrainCommand _Cmd = _List.m_TrainCommandList[m_nCurrentCommandIndex];
        if (_Cmd == null)
        {
            Debug.LogError(LOG_SCOPE + "GetCurrentCommand: _Cmd=null, m_nCurrentCommandIndex=" + m_nCurrentCommandIndex);
            return null;
        }

        return _Cmd;
    }

    /// <summary>
    /// Clears the pause request before executing, so only the command just run can stop the loop,
    /// then either keeps the loop going or stops it.
    /// </summary>
    private void _HandleExecCommand()
    {
        m_bBreakAfterExecCmd = false;

        ExecCommand();

        _HandleNextCommand();
    }

    private void StopCommand()
    {
        m_bIsExecNextCommand = false;
    }

    /// <summary>
    /// Executes one command. Most show commands follow one rule: m_bHideObject hides every object
    /// of that kind, otherwise m_bShow false hides the object at m_nObjectIndex, otherwise the
    /// command is shown. Pausing commands set m_bBreakAfterExecCmd; all others let the loop run on.
    /// </summary>
    private void ExecCommand()
    {
        CTrainCommand _Cmd = GetCurrentCommand();
        // A missing command is skipped: m_bBreakAfterExecCmd stays false, so the loop moves on to
        // the next index.
        if (_Cmd == null) { return; }

        //debug logString
        if(m_IsShowLog)
        { 
            Debug.Log(LOG_SCOPE + "ExecCommand: StoryID=" + m_nCurrentStoryID
                                + ", CmdIndex=" + m_nCurrentCommandIndex
                                + ", " + _Cmd.GetLogString());
        }

        switch(_Cmd.m_eType)
        {
        case CTrainCommand.ETrainType.ETT_SHOW_TEXT:
            {
                if (_Cmd.m_bHideObject)
                {
                    GetTrainEffectUI().m_TextList.HideAll();
                }
                else if (!_Cmd.m_bShow)
                {
                    GetTrainEffectUI().m_TextList.Hide(_Cmd.m_nObjectIndex);
                }
                else
                {
                    if (_IsUseTempContent())
                    {
                        // A new command built from _Cmd receives the carried text, so _Cmd's own
                        // m_sContent keeps the "<UseTemp>" marker for later runs.
                        CTrainCommand _NewCmd = new CTrainCommand(_Cmd);
                        _NewCmd.m_sContent = m_sBakContent;
                        GetTrainEffectUI().m_TextList.Show(_NewCmd);
                    }
                    else
                    {
                        GetTrainEffectUI().m_TextList.Show(_Cmd);
                    }
                }
            }
            break;
        case CTrainCommand.ETrainType.ETT_SHOW_MESSAGE:
            {
                // The static flag chooses between the NGUI message list and the other message
                // list; both branches apply the same hide, show and carried-text rules.
                if (TrainEffectUI.IS_USE_NGUI_MESSAGE)
                {
                    if (_Cmd.m_bHideObject)
                    {
                        GetTrainEffectUI().m_NGUIMessageList.HideAll();
                    }
                    else if (!_Cmd.m_bShow)
                    {
                        GetTrainEffectUI().m_NGUIMessageList.Hide(_Cmd.m_nObjectIndex);
                    }
                    else
                    {
                        if (_IsUseTempContent())
                        {
                            CTrainCommand _NewCmd = new CTrainCommand(_Cmd);
                            _NewCmd.m_sContent = m_sBakContent;
                            GetTrainEffectUI().m_NGUIMessageList.Show(_NewCmd);
                        }
                        else
                        {
                            GetTrainEffectUI().m_NGUIMessageList.Show(_Cmd);
                        }
                    }
                }
                else
                {
                    if (_Cmd.m_bHideObject)
                    {
                        GetTrainEffectUI().m_MessageList.HideAll();
                    }
                    else if (!_Cmd.m_bShow)
                    {
                        GetTrainEffectUI().m_MessageList.Hide(_Cmd.m_nObjectIndex);
                    }
                    else
                    {
                        if (_IsUseTempContent())
                        {
                            CTrainCommand _NewCmd = new CTrainCommand(_Cmd);
                            _NewCmd.m_sContent = m_sBakContent;
                            GetTrainEffectUI().m_MessageList.Show(_NewCmd);
                        }
                        else
                        {
                            GetTrainEffectUI().m_MessageList.Show(_Cmd);
                        }
                    }
                }
            }
            break;
        case CTrainCommand.ETrainType.ETT_SHOW_AB_SPRITE:
            {
                if (_Cmd.m_bHideObject)
                {
                    GetTrainEffectUI().m_ABSpriteList.HideAll();
                }
                else if (!_Cmd.m_bShow)
                {
                    GetTrainEffectUI().m_ABSpriteList.Hide(_Cmd.m_nObjectIndex);
                }
                else
                {
                    if (_IsUseTempPicture())
                    {
                        // Same approach for the carried picture name: a new command gets it and
                        // _Cmd keeps its marker.
                        CTrainCommand _NewCmd = new CTrainCommand(_Cmd);
                        _NewCmd.m_sPictureName = m_sBakPictureName;
                        GetTrainEffectUI().m_ABSpriteList.Show(_NewCmd);
                    }
                    else
                    {
                        GetTrainEffectUI().m_ABSpriteList.Show(_Cmd);
                    }
                }
            }
            break;
        case CTrainCommand.ETrainType.ETT_SHOW_SPRITE:
            {
                if (_Cmd.m_bHideObject)
                {
                    GetTrainEffectUI().m_SpriteList.HideAll();
                }
                else if (!_Cmd.m_bShow)
                {
                    GetTrainEffectUI().m_SpriteList.Hide(_Cmd.m_nObjectIndex);
                }
                else
                {
                    if (_IsUseTempPicture())
                    {
                        CTrainCommand _NewCmd = new CTrainCommand(_Cmd);
                        _NewCmd.m_sPictureName = m_sBakPictureName;
                        GetTrainEffectUI().m_SpriteList.Show(_NewCmd);
                    }
                    else
                    {
                        GetTrainEffectUI().m_SpriteList.Show(_Cmd);
                    }
                }
            }
            break;
        case CTrainCommand.ETrainType.ETT_SHOW_MESSAGE_BTN:
            {
                if(_Cmd.m_bHideObject)
                {
                    GetTrainEffectUI().m_MessageBtnList.HideAll();
                }
                else if(!_Cmd.m_bShow)
                {
                    GetTrainEffectUI().m_MessageBtnList.Hide(_Cmd.m_nObjectIndex);
                }
                else
                {
                    GetTrainEffectUI().m_MessageBtnList.Show(_Cmd);
                }
            }
            break;
        case CTrainCommand.ETrainType.ETT_SHOW_SKIP_BTN:
            {
                // The skip button has no per-index form: m_bShow alone picks show or hide, and
                // m_bHideObject is not read.
                if (!_Cmd.m_bShow)
                {
                    GetTrainEffectUI().HideSkipBtn();
                }
                else
                {
                    GetTrainEffectUI().ShowSkipBtn(_Cmd);
                }
            }
            break;
        case CTrainCommand.ETrainType.ETT_SHOW_COMMON_OBJECT:
            {
                if(_Cmd.m_bHideObject)
                {
                    GetTrainEffectUI().m_CommonObjectList.HideAll();
                }
                else if(!_Cmd.m_bShow)
                {
                    GetTrainEffectUI().m_CommonObjectList.Hide(_Cmd.m_nObjectIndex);
                }
                else
                {
                    GetTrainEffectUI().m_CommonObjectList.Show(_Cmd);
                }
            }
            break;
        case CTrainCommand.ETrainType.ETT_SHOW_ANIMAT:
            {
                if (_Cmd.m_bHideObject)
                {
                    GetTrainEffectUI().m_AnimatList.HideAll();
                }
                else if (!_Cmd.m_bShow)
                {
                    GetTrainEffectUI().m_AnimatList.Hide(_Cmd.m_nObjectIndex);
                }
                else
                {
                    if (_IsUseTempPicture())
                    {
                        CTrainCommand _NewCmd = new CTrainCommand(_Cmd);
                        _NewCmd.m_sPictureName = m_sBakPictureName;
                        GetTrainEffectUI().m_AnimatList.Show(_NewCmd);
                    }
                    else
                    {
                        GetTrainEffectUI().m_AnimatList.Show(_Cmd);
                    }
                }
            }
            break;
        case CTrainCommand.ETrainType.ETT_HIDE_ALL_EFFECT:
            {
                GetTrainEffectUI().HideAllEffect();
            }
            break;
        case CTrainCommand.ETrainType.ETT_WAIT_TIMER:
            {
                // Arms the pause timer with the command's seconds and stops the loop;
                // _OnTickPauseTimer calls NextCommand when the timer runs out.
                m_PauseTimer.EnableTimer(true, _Cmd.m_fSecond, false);
                m_bBreakAfterExecCmd = true;
            }
            break;
        case CTrainCommand.ETrainType.ETT_WAIT_CLICK_SCREEN:
            {
                // Shows the full-screen event board and pauses; the script continues only when
                // something calls NextCommand.
                GetTrainEffectUI().ShowScreenEventBoard();
                m_bBreakAfterExecCmd = true;
            }
            break;
        case CTrainCommand.ETrainType.ETT_WAIT:
            {
                // Pauses with no timer or UI of its own; resuming needs an outside NextCommand
                // call, such as the F2 debug key.
                m_bBreakAfterExecCmd = true;
            }
            break;
        case CTrainCommand.ETrainType.ETT_SHOW_BLOCK_INPUT_BOARD:
            {
                if(_Cmd.m_bHideObject)
                {
                    GetTrainEffectUI().m_BlockInputList.HideAll();
                }
                else if(!_Cmd.m_bShow)
                {
                    GetTrainEffectUI().m_BlockInputList.Hide(_Cmd.m_nObjectIndex);
                }
                else
                {
                    GetTrainEffectUI().m_BlockInputList.Show(_Cmd);
                }
            }
            break;
        case CTrainCommand.ETrainType.ETT_EXECTION_FUNCTION:
            {
                // m_nCommonArgument holds the program function number, cast straight to
                // EProgramFunctionType.
                CTrainCommand.EProgramFunctionType eType = (CTrainCommand.EProgramFunctionType)_Cmd.m_nCommonArgument;
                _ExceFunction(eType);
            }
            break;
        case CTrainCommand.ETrainType.ETT_CALL_STORY:
            {
                // Story calls save a return point and set the index to -1; the loop continues in
                // the same frame with the called story's first command.
                _CallSubStory(_Cmd.m_nCallStoryID);
            }
            break;
        case CTrainCommand.ETrainType.ETT_CALL_STORY_MESSAGE:
            {
                // The message and picture variants also carry this command's content or picture
                // name into the called story for its "<UseTemp>" entries.
                _CallSubStoryForMessage(_Cmd.m_nCallStoryID);
            }
            break;
        case CTrainCommand.ETrainType.ETT_CALL_STORY_PICTURE:
            {
                _CallSubStoryForPicture(_Cmd.m_nCallStoryID);
            }
            break;
        case CTrainCommand.ETrainType.ETT_SET_PROGRAM_FLAG:
            break;
        case CTrainCommand.ETrainType.ETT_CHECK_PROGRAM_FLAG_EXEC:
            break;
        case CTrainCommand.ETrainType.ETT_CHECK_PROGRAM_FLAG_EXIT:
            break;
        case CTrainCommand.ETrainType.ETT_SET_DB_FLAG:
            {
                if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "ExecCommand:Flag=" + GetDBFlag()); }
                // Argument 1 is not sent at once the first time: it is marked pending and sent by
                // _HandleSetDBFlagByCreatePlayer5 after the set-name request succeeds. Any other
                // bit, or 1 while already pending, goes to the server straight away.
                if (!m_bIsSetDBFlagByCreatePlayer5 && _Cmd.m_nCommonArgument == 1)
                {
                    // 1-1是先創角，等set name成功後，在set flag
                    m_bIsSetDBFlagByCreatePlayer5 = true;
                }
                else
                {
                    OnTeachingWebAPI(_Cmd.m_nCommonArgument);
                }
            }
            break;
        case CTrainCommand.ETrainType.ETT_CHECK_DB_FLAG_EXEC:
            {
                if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "ExecCommand:Flag=" + GetDBFlag()); }
                // Continues only if the bit is set; when it is clear, training is disabled and the
                // loop stops. Example: argument 3 with bit 3 of TeachFlag clear ends the tutorial
                // here.
                int nBitIndex = _Cmd.m_nCommonArgument;
                bool bFlag = GetDBFlag(nBitIndex);
                if (!bFlag)
                {
                    if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "ExecCommand:break by FLAG_EXEC, Flag=" + nBitIndex); }
                    EnableTrain(false);
                    m_bBreakAfterExecCmd = true;
                }
            }
            break;
        case CTrainCommand.ETrainType.ETT_CHECK_DB_FLAG_EXIT:
            {
                if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "ExecCommand:Flag=" + GetDBFlag()); }
                // The reverse test: a set bit disables training and stops the loop, a clear bit
                // lets the next command run.
                int nBitIndex = _Cmd.m_nCommonArgument;
                bool bFlag = GetDBFlag(nBitIndex);
                if (bFlag)
                {
                    if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "ExecCommand:break by FLAG_EXIT, Flag=" + nBitIndex); }
                    EnableTrain(false);
                    m_bBreakAfterExecCmd = true;
                }
            }
            break;
        case CTrainCommand.ETrainType.ETT_IF_DB_FLAG_GOTO:
            {
                if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "ExecCommand:Flag=" + GetDBFlag()); }
                // Jumps without saving a return point, and only when the bit is set; otherwise the
                // next command in this story runs.
                int nBitIndex = _Cmd.m_nCommonArgument;
                bool bFlag = GetDBFlag(nBitIndex);
                if (bFlag)
                {
                    if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "ExecCommand:FLAG_GOTO"); }
                    GotoSubStory(_Cmd.m_nCallStoryID);
                }
            }
            break;
        case CTrainCommand.ETrainType.ETT_GOTO_STORY:
            {
                // Unconditional jump that restarts the index at -1 in the target story. A return
                // point saved by an earlier call is kept, so the target story's end still returns
                // to that caller.
                GotoSubStory(_Cmd.m_nCallStoryID);
            }
            break;
        }
    }

    /// <summary>
    /// A pause request stops the loop until an outside NextCommand; otherwise the loop flag is set
    /// again for the next pass.
    /// </summary>
    private void _HandleNextCommand()
    {
        if (m_bBreakAfterExecCmd)
        {
            StopCommand();
        }
        else
        {
            NextCommand();
        }
    }

    /// <summary>
    /// Public resume point: sets the loop flag so the running loop or the next Update executes the
    /// next command, and switches off a running pause timer so it cannot fire a second resume
    /// later.
    /// </summary>
    public void NextCommand()
    {
        m_bIsExecNextCommand = true;

        if (m_PauseTimer.IsEnable())
        {
            m_PauseTimer.EnableTimer(false, 0, false);
        }
    }

    private void AddCommandIndex()
    {
        if (m_IsShowLog) 
        { 
            Debug.Log(LOG_SCOPE + "AddCommandIndex: m_nCurrentCommandIndex=" + m_nCurrentCommandIndex); 
        }
        m_nCurrentCommandIndex++;
    }

    /// <summary>
    /// Switches the current story and index, then sets the loop flag. Story ID 0 is rejected and
    /// leaves story, index and loop flag as they were. Callers pass -1 to start at command 0, or a
    /// saved index plus 1 to resume after a call.
    /// </summary>
    private void _SetCurrentCmd(int nStoryID, int nCmdIndex)
    {
        if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "_SetCurrentCmd: nStoryID=" + nStoryID + ", nCmdIndex=" + nCmdIndex); }

        if (nStoryID == 0) 
        { 
            if (m_IsShowLog) { Debug.LogWarning(LOG_SCOPE + "_SetCurrentCmd: nStoryID=0"); }
            return; 
        }

        m_nCurrentStoryID = nStoryID;
        m_nCurrentCommandIndex = nCmdIndex;

        NextCommand();
    }

    /// <summary>
    /// Saves the caller's story and call-command index, then starts the called story from its first
    /// command. Story 0 is rejected before anything is saved.
    /// </summary>
    private void _CallSubStory(int nStoryID)
    {
        string sLogScope = LOG_SCOPE + "_GotoSubStory:";
        if (m_IsShowLog) { Debug.Log(sLogScope + "nStoryID=" + nStoryID); }

        if (nStoryID == 0) { if (m_IsShowLog) { Debug.LogError(sLogScope + "nStoryID=0"); } return; }

        m_nBakStoryID = m_nCurrentStoryID;
        m_nBakCommandIndex = m_nCurrentCommandIndex;
        _SetCurrentCmd(nStoryID, -1);
    }

    /// <summary>
    /// Like _CallSubStory, but also stores this command's text for "&lt;UseTemp&gt;" text and
    /// message commands in the called story; a null current command aborts the call before anything
    /// is saved.
    /// </summary>
    private void _CallSubStoryForMessage(int nStoryID)
    {
        if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "_CallSubStoryForMessage: nStoryID=" + nStoryID); }

        if (nStoryID == 0) { if (m_IsShowLog) { Debug.LogError(LOG_SCOPE + "_CallSubStoryForMessage: nStoryID=0"); } return; }

        CTrainCommand _Cmd = GetCurrentCommand();
        if (_Cmd == null) { if (m_IsShowLog) { Debug.LogError(LOG_SCOPE + "_CallSubStoryForMessage: _Cmd=null"); } return; }

        m_nBakStoryID = m_nCurrentStoryID;
        m_nBakCommandIndex = m_nCurrentCommandIndex;
        m_sBakContent = _Cmd.m_sContent;

        _SetCurrentCmd(nStoryID, -1);
    }

    /// <summary>
    /// Picture version: stores this command's picture name for "&lt;UseTemp&gt;" sprite, AB sprite
    /// and animation commands in the called story.
    /// </summary>
    private void _CallSubStoryForPicture(int nStoryID)
    {
        if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "_CallSubStoryForPicture: nStoryID=" + nStoryID); }

        if (nStoryID == 0) { if (m_IsShowLog) { Debug.LogError(LOG_SCOPE + "_CallSubStoryForPicture: nStoryID=0"); } return; }

        CTrainCommand _Cmd = GetCurrentCommand();
        if (_Cmd == null) { if (m_IsShowLog) { Debug.LogError(LOG_SCOPE + "_CallSubStoryForPicture: _Cmd=null"); } return; }

        m_nBakStoryID = m_nCurrentStoryID;
        m_nBakCommandIndex = m_nCurrentCommandIndex;
        m_sBakPictureName = _Cmd.m_sPictureName;

        _SetCurrentCmd(nStoryID, -1);
    }

    /// <summary>
    /// True only when text was carried in by a message call and the current command's content is
    /// exactly "&lt;UseTemp&gt;"; otherwise the command's own content is shown.
    /// </summary>
    private bool _IsUseTempContent()
    {
        CTrainCommand _Cmd = GetCurrentCommand();
        if (_Cmd == null) { if (m_IsShowLog) { Debug.LogWarning(LOG_SCOPE + "_IsUseTempContent: _Cmd=null"); } return false; }

        if (m_sBakContent == string.Empty) { return false; }

        if (_Cmd.m_sContent != "<UseTemp>") { return false; }

        return true;
    }

    /// <summary>
    /// True only when a picture name was carried in and the current command's picture name is
    /// exactly "&lt;UseTemp&gt;".
    /// </summary>
    private bool _IsUseTempPicture()
    {
        CTrainCommand _Cmd = GetCurrentCommand();
        if (_Cmd == null) { if (m_IsShowLog) { Debug.LogWarning(LOG_SCOPE + "_IsUseTempPicture: _Cmd=null"); } return false; }

        if (m_sBakPictureName == string.Empty) { return false; }

        if (_Cmd.m_sPictureName != "<UseTemp>") { return false; }

        return true;
    }

    /// <summary>
    /// Restores the saved caller positioned after its call command, then clears the return slot and
    /// the carried text and picture so they don't reach later stories.
    /// </summary>
    private void _ReturnMainStory()
    {
        if (m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE + "_ReturnMainStory: m_nBakStoryID=" + m_nBakStoryID
                                + ", m_nBakCommandIndex=" + m_nBakCommandIndex);
        }

        if (m_nBakStoryID == -1)
        {
            if (m_IsShowLog) { Debug.LogWarning(LOG_SCOPE + "_CallSubStory: m_nBakStoryID=0"); }
            return;
        }

        // Plus 1 skips the call command itself; _ExecAllCommandFinish then lets this index execute
        // without another AddCommandIndex.
        _SetCurrentCmd(m_nBakStoryID, m_nBakCommandIndex + 1);

        m_nBakStoryID = -1;
        m_nBakCommandIndex = -1;
        m_sBakContent = string.Empty;
        m_sBakPictureName = string.Empty;
    }

    /// <summary>
    /// Public jump to a story with no return point saved; story 0 is logged and ignored.
    /// </summary>
    public void GotoSubStory(int nStoryID)
    {
        string sLogScope = LOG_SCOPE + "_GotoSubStory:";
        if (m_IsShowLog) { Debug.Log(sLogScope + "nStoryID=" + nStoryID); }

        if (nStoryID == 0) { if (m_IsShowLog) { Debug.LogError(sLogScope + "nStoryID=0"); } return; }

        _SetCurrentCmd(nStoryID, -1);
    }

    /// <summary>
    /// Command count of the current story, or 0 with an error log when the story ID has no entry,
    /// which makes _ExecAllCommandFinish end that story at once.
    /// </summary>
    private int GetCommandCount()
    {
        CTrainCommandList _List = null;
        if (!m_TrainCommandMap.TryGetValue((uint)m_nCurrentStoryID, out _List))
        {
            Debug.LogError(LOG_SCOPE + "GetCommandCount: not found, m_nCurrentStoryID=" + m_nCurrentStoryID);
            return 0;
        }
        return _List.m_TrainCommandList.Count;
    }

    /// <summary>
    /// Returns m_nTrainGroupCount, the total of command rows loaded.
    /// </summary>
    private int GetGroupCount()
    {
        return GetTrainGroupCount();
    }

    private int GetTrainGroupCount()
    {
        return m_nTrainGroupCount;
    }

    public void SetProgramFlag(int eFlag)
    {
    }

    /// <summary>
    /// Logs and reads a program flag through GetProgramFlag.
    /// </summary>
    private bool _CheckNewProgramFlag(int eFlag)
    {
        if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "_CheckNewProgramFlag: eFlag=" + eFlag); }

        return GetProgramFlag(eFlag);
    }

    /// <summary>
    /// Sets the flag to true whether or not it already had an entry; the value read by TryGetValue
    /// is not used.
    /// </summary>
    private void _SetNewProgramFlag(int eFlag)
    {
        if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "_SetNewProgramFlag: eFlag=" + eFlag); }

        bool bFind = false;
        if (m_unProgramFlagMap.TryGetValue((uint)eFlag, out bFind))
        {
            m_unProgramFlagMap[(uint)eFlag] = true;
        }
        else
        {
            m_unProgramFlagMap.Add((uint)eFlag, true);
        }
    }

    //================================================================
    // Scope : Private
    // Desc  : Load data form TableManager
    //================================================================
    private void InitTrainCmdMap()
    {
        // Skips loading once a non-empty load has finished; if the table gave no rows the flag
        // stays false, so a later InitData tries again.
        if (m_bInitTrainCmdMap) { return; }

        if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "InitTrainCmdMap"); }

        //load data
        LoadTrainTable();

        if (m_nTrainGroupCount == 0) { return; }

        m_bInitTrainCmdMap = true;
    }

    /// <summary>
    /// Turns every table row into a CTrainCommand and appends it to its story's list, creating the
    /// list the first time a story ID appears, so command order within a story follows the table
    /// container's order.
    /// </summary>
    private void LoadTrainTable()
    {
        if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "LoadTrainTable"); }

        var _TrainTable = EntityLibrary.TableManager.GetTrainTable();

        foreach (KeyValuePair<Peldevio.TableKey, EntityLibrary.Train> _Data in _TrainTable.m_Container)
        {
            uint _unID = _Data.Key.Key;

            //store index is storyID, storyID is not from 0 ro n.
            //Story[0] ....... Story[n] ...... Story[k]
            //Story[StoryID1] Story[StoryID2] Story[StoryID3]

            CTrainCommandList _List = null;
            if (!m_TrainCommandMap.TryGetValue(_Data.Value.StoryID, out _List))
            {
                _List = new CTrainCommandList();
                m_TrainCommandMap.Add(_Data.Value.StoryID, _List);
            }

            //train cmd store in the story
            CTrainCommand _TrainCmd = new CTrainCommand();
            // Type and Anchor pass through int before the enum casts, so table values map to enum
            // members by number.
            _TrainCmd.m_eType               = (CTrainCommand.ETrainType)(int)_Data.Value.Type;
            _TrainCmd.m_bShow               = _Data.Value.Show;
            _TrainCmd.m_nObjectIndex        = (int)_Data.Value.ObjectIndex;
            _TrainCmd.m_bHideObject         = _Data.Value.HideObject;

            _TrainCmd.m_eAnchor             = (UIAnchor.Side)(int)_Data.Value.Anchor;
            _TrainCmd.m_vPosition.x         = _Data.Value.PositionX;
            _TrainCmd.m_vPosition.y         = _Data.Value.PositionY;
            _TrainCmd.m_vSize.x             = _Data.Value.Width;
            _TrainCmd.m_vSize.y             = _Data.Value.Height;
            _TrainCmd.m_nDepth              = _Data.Value.Depth;

            _TrainCmd.m_bHorizonMirror      = _Data.Value.HorizonMirror;
            _TrainCmd.m_bVerticalMirror     = _Data.Value.VerticalMirror;

            // Non-empty content is replaced by StringTranslator's text for it; empty content
            // leaves m_sContent as the CTrainCommand constructor set it.
            if (_Data.Value.Content != string.Empty)
            {
                _TrainCmd.m_sContent = StringTranslator.GetText(_Data.Value.Content);
            }

            // Milliseconds to seconds for the pause timer, for example 1500 becomes 1.5.
            _TrainCmd.m_fSecond             = (float)_Data.Value.MilliSecond * 0.001f;

            _TrainCmd.m_nCommonArgument     = (int)_Data.Value.CommonArgument;
            _TrainCmd.m_nCallStoryID        = (int)_Data.Value.CallStoryID;
            _TrainCmd.m_sPictureName        = _Data.Value.PictureName;

            if (_List == null)
            {
                Debug.LogError(LOG_SCOPE + "LoadTrainTable: _List == null, _unID=" + _unID);
                return;
            }

            _List.m_TrainCommandList.Add(_TrainCmd);
            // Counted per command row; InitTrainCmdMap uses this total to decide whether the load
            // produced anything.
            m_nTrainGroupCount++;
        }
    }

    /// <summary>
    /// Starting keeps the current story ID and rewinds its index to -1, so that story restarts from
    /// command 0 on the next Update, with the overlay shown and its effects cleared. Stopping
    /// clears both flags, hides the effects and then the overlay.
    /// </summary>
    public void EnableTrain(bool bValue)
    {
        string sLogScope = LOG_SCOPE + "EnableTrain:";
        if (m_IsShowLog) { Debug.Log(sLogScope + "bValue=" + bValue); }

        if (!m_bDebugEnableFunction)
        {
            if (m_IsShowLog) { Debug.Log(sLogScope + "EnableTrain: disable function"); }
            return;
        }

        if (bValue)
        {
            m_bEnableTrainManager = true;

            NextCommand();

            m_nCurrentCommandIndex = -1;

            GetTrainEffectUI().OnShowTrainUI();

            GetTrainEffectUI().HideAllEffect();
        }
        else
        {
            m_bEnableTrainManager = false;
            StopCommand();

            GetTrainEffectUI().HideAllEffect();

            GetTrainEffectUI().OnHideTrainUI();
        }
    }

    /// <summary>
    /// Starts the given story from its first command and shows a cleared overlay. Stopping through
    /// this form leaves the overlay and its effects as they are. With nStoryID 0, _SetCurrentCmd
    /// ignores the ID, while the manager is still marked enabled.
    /// </summary>
    public void EnableTrain(bool bValue, int nStoryID)
    {
        string sLogScope = LOG_SCOPE + "EnableTrain:";
        if (m_IsShowLog) { Debug.Log(sLogScope + "bValue=" + bValue + ", nStoryID=" + nStoryID); }

        if (!m_bDebugEnableFunction)
        {
            if (m_IsShowLog) { Debug.Log(sLogScope + "disable function"); }
            return;
        }

        if (bValue)
        {
            m_bEnableTrainManager = true;

            _SetCurrentCmd(nStoryID, -1);

            GetTrainEffectUI().OnShowTrainUI();

            GetTrainEffectUI().HideAllEffect();
        }
        else
        {
            m_bEnableTrainManager = false;
            StopCommand();
        }
    }

    public bool IsEnable()
    {
        return m_bEnableTrainManager;
    }

    /// <summary>
    /// A flag never set reads as false; otherwise the stored value is returned, which this class
    /// only ever sets to true.
    /// </summary>
    public bool GetProgramFlag(int eFlag)
    {
        bool bFind = false;

        if (!m_unProgramFlagMap.TryGetValue((uint)eFlag, out bFind))
        {
            return false;
        }
        return bFind;
    }

    /// <summary>
    /// Fetched from Main on every call, so each effect command reaches the TrainEffectUI that Main
    /// holds at that moment.
    /// </summary>
    public TrainEffectUI GetTrainEffectUI()
    {
        return Main.GetInstance().m_TrainEffectUI;
    }

    private bool m_bFirstClickMissionNPCByTrain = true;// 任務的列表，是否第一次點NPC

    /// <summary>
    /// Set to true by EPFT_CLICK_WEAPON_COLLECT_1; this class never sets it back to false.
    /// </summary>
    public bool ShowCollectTrain1
    {
        get;set;
    }
    #endregion

    #region Program Function
    /// <summary>
    /// Maps a program function number to one call into the game's stages. Most cases first check
    /// that the expected stage is current and, if not, log an error and return without acting; the
    /// script is not paused either way, so the next command still runs. Numbers with no case do
    /// nothing.
    /// </summary>
    private void _ExceFunction(CTrainCommand.EProgramFunctionType eType)
    {
        string sLogScope = LOG_SCOPE + "_ExceFunction:";
        if (m_IsShowLog) { Debug.Log(sLogScope + "eType=" + eType); }

        switch (eType)
        {
        case CTrainCommand.EProgramFunctionType.EPFT_CHANGE_SHOP_NAME:
            {
                if (!TownStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }

                TownStage.GetInstance().m_TownUI.ChangeShopNameByTrain();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CLICK_MISSION_BTN:
            {
                if (!TownStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }

                TownStage.GetInstance().m_TownUI.HandleClickMissionUIButton(true);
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CLICK_MISSION_NPC:
            {
                if (!TownStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }

                // 這個功能只會被執行一次
                TownStage.GetInstance().m_MissionHeadIconUI.ClickMissionNPCByTrain(m_bFirstClickMissionNPCByTrain);
                // Cleared after the call, so every later run of this function passes false.
                m_bFirstClickMissionNPCByTrain = false;
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CLICK_MISSION_DIALOG:
            {
                if (!TownStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }

                // 隱藏NPC和對話框，振漲顯示大的視窗
                TownStage.GetInstance().m_MissionDialogueUI.OnClick();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CLOSE_MISSION_UI:
            {
                if (!TownStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }
                TownStage.GetInstance().m_MissionUI.OnClickCloseWindowUIButton();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_ACCEPT_MISSION:
            {
                // set 任務
                if (!TownStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }
                TownStage.GetInstance().m_MissionUI.OnClickCloseWindowUIButton();
            }
            break;

        case CTrainCommand.EProgramFunctionType.EPFT_FIX_NPC_POSITION:
            {
                // 讓新手引導時，NPC不會走動
                if (!TownStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }

                TownStage.GetInstance().m_BraveWalkUI.FixPositionByTrain();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CANCEL_FIX_NPC_POSITION:
            {
                if (!TownStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }

                TownStage.GetInstance().m_BraveWalkUI.CancelFixPositionByTrain();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CLICK_STREET_NPC: // 點擊委託
            {
                if (!TownStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }

                TownStage.GetInstance().m_BraveWalkUI.ClickBraveByTrain();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CLICK_BRAVE_DIALOG:
            {
                Main.GetInstance().m_BraveDialogueUI.OnClick();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CLOSE_BRAVE_ORDER:
            {
                if (!TownStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }

                TownStage.GetInstance().m_BraveOrderUI.OnHideBraveOrderUI();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_ACCEPT_BRAVE_ORDER:
            {
                if (!TownStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }
                // Marks the forge as a training forge, switches to the forge stage and pauses it
                // there; EPFT_START_TRAIN_FORGE later lifts the pause and sets StartTrainForge.
                ForgeResultPrefs.GetInstance().SetForgeTrain(true);

                Main.GetInstance().ChangeStage(ForgeStage.GetInstance());
                ForgeStage.GetInstance().PauseByTrain = true;
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CLOSE_FORGE_UI:
            {
                if (!ForgeStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }

                //hide forge stage UI, change to town
                Main.GetInstance().ChangeStage(TownStage.GetInstance());
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_SHOW_FORGE_RESULT:
            {
                if (!ForgeStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }

                ForgeStage.GetInstance().ShowForgeFinishUI();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CLOSE_FORGE_RESULT:
            {
                if (!ForgeStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }

                ForgeStage.GetInstance().HideForgeFinishUI();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_START_TRAIN_FORGE:
            {
                if (!ForgeStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }
                ForgeStage.GetInstance().PauseByTrain = false;
                ForgeStage.StartTrainForge = true;
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CLICK_BRAVE_ADVENTURE: //打開冒險功能
            {
                if (!TownStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }
                // The static BraveAdventureUI flag is raised before the button press and lowered
                // again by EPFT_CLOSE_BRAVE_ADVENTURE.
                BraveAdventureUI.m_bShowBraveByTrain = true;
                TownStage.GetInstance().m_TownUI.OnClickBraveAdventureUIButton();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CLOSE_BRAVE_ADVENTURE: //關閉冒險功能
            {
                if (!BraveAdventureStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }
                BraveAdventureUI.m_bShowBraveByTrain = false;
                BraveAdventureStage.GetInstance().m_BraveAdventureUI.OnClickCloseWindowUIButton();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_FINISH_CREATE_TRAIN:
            {
                //舊規：新手教學1-1，點名稱裡的"亂數生成"時，呼叫此方法
                //新規：新手教學3-6時，呼叫此方法
                string sName = TownUI.ShopNameByTrain;
                // Sends the shop name chosen during training to the set-name API; its success
                // raises m_bIsSetNameSuccess, which releases a pending bit-1 teaching request. The
                // invite request goes out right after, without waiting for the name reply.
                OnSetNameWebAPI(sName);

                //社群邀請功能，新手教學3-1
                SendInviteCode();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CLICK_BUILDING_MARKET: //點全部市集
            {
                if (!MarketStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }
                // The market cases switch tabs by setting toggle values instead of calling a click
                // handler.
                MarketStage.GetInstance().m_MarketFacilityUI.m_BuildingToggle.value = true;
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CLICK_ANVIL_MARKET: //點鐵砧市集
            {
                if (!MarketStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }
                MarketStage.GetInstance().m_MarketFacilityUI.m_AnvilToggle.value = true;
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CLICK_HAMMER_MARKET: //點鍛錘市集
            {
                if (!MarketStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }
                MarketStage.GetInstance().m_MarketFacilityUI.m_HammerToggle.value = true;
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CLICK_WEAPON_ROCK_MARKET: //點武器架市集
            {
                if (!MarketStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }
                MarketStage.GetInstance().m_MarketFacilityUI.m_WeaponRackToggle.value = true;
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_BUY_MARKET_MATERIAL: //點購買市集
            {
                if (!MarketStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }
                MarketStage.GetInstance().m_MarketMaterialUI.ShowBuyMaterialByTrain();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CLOSE_MARKET_BUY: //關掉購買市場道具
            {
                if (!MarketStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }
                MarketStage.GetInstance().m_SetCountUI.OnClickNoUIButton();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CLICK_WEAPON_COLLECT_1://開啟武器收集
            {
                ShowCollectTrain1 = true;
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_SWITCH_WEAPON_COLLECT_PAGE: //左右切換武器庫
            {
                if (!WeaponCollectionStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }
                WeaponCollectionStage.GetInstance().m_WeaponCollectionUI.SwitchCollectionPageByTrain();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CLOSE_WEAPON_COLLECT_1://關閉武器收集
            {
                if (!WeaponCollectionStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }
                WeaponCollectionStage.GetInstance().m_WeaponCollectionUI.HideCollectionByTrain1();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_SHOW_WEAPON_SELL: //開啟武器出售YES,NO
            {
                if (!WeaponCollectionStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }
                WeaponCollectionStage.GetInstance().m_WeaponSellUI.ShowWeaponSellByTrain();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CLOSE_WEAPON_SELL://關閉武器出售YES,NO
            {
                if (!WeaponCollectionStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }
                WeaponCollectionStage.GetInstance().m_WeaponSellUI.OnClickCloseUIButton();
                WeaponCollectionStage.GetInstance().m_WeaponCollectionUI.SetWeaponSellByTrain();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_SHOW_ARENA_UI://開啟鍛造場UI
            {
                if (!TownStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }
                TownStage.GetInstance().m_TownUI.OnClickRoyalArenaUIButton();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_SHOW_FORGE_ARENA_START_UI://開啟開始計時UI
            {
                ArenaUI.Instance.OnShowArenaForgeBeginUI();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_SHOW_FORGE_ARENA_SCORE_UI://開啟打完的結果UI
            {
                ArenaUI.Instance.OnHideArenaForgeBeginUI();
                // Opens the arena finish prefab in the camera and fills it with fixed scores
                // rather than results from a match.
                GameObject _ArenaFinishUI = UIHelper.CreatePrefabInCamera("ArenaForgeFinishUI");// 創建鍛造場結束UI
                ArenaFinishUI _Script = _ArenaFinishUI.GetComponent<ArenaFinishUI>();
                _Script.Score1 = 0;
                _Script.Score2 = 58;
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_SHOW_FORGE_ARENA_RANK_UI://開啟計算排名UI
            {
                ArenaUI.Instance.OnHideArenaForgeFinishUI();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_SHOW_FORGE_ARENA_REWARD_UI://開啟獎勵UI
            {
                ArenaUISystem.GetInstance().OpenArenaRewardUIByTrain();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CLICK_ARENA_NEW_CHAR_BTN://按新人創角按鈕
            {
                GameObject _CardRaceSelectGroupUIObj = GameObject.Find("CardRaceSelectGroupUI");
                if (!_CardRaceSelectGroupUIObj)//當存檔為蝙蝠時,會找不到
                {
                    Debug.Log(sLogScope + "skip press btn");
                    return;
                }
                // A found object without CardRaceSelectGroupUI is logged as an error, unlike a
                // missing object, which is only logged plainly.
                CardRaceSelectGroupUI _Script = _CardRaceSelectGroupUIObj.GetComponent<CardRaceSelectGroupUI>();
                if (!_Script)
                {
                    Debug.LogError(sLogScope + "CardRaceSelectGroupUI is null");
                    return;
                }
                _Script.OnNewbieSelected();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CLICK_ARENA_FORGE_FRAME_BTN://開啟鍛造場訊息UI
            {
                // A missing toggle logs an error and skips the press.
                if (!ArenaUI.Instance.m_Toggle2Click)
                {
                    Debug.LogError(sLogScope + "ArenaUI m_Toggle2Click is null");
                    return;
                }
                ArenaUI.Instance.m_Toggle2Click.Toggle();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_HIDE_FORGE_ARENA_REWARD_UI://關閉鍛造場獎勵UI
            {
                ArenaUI.Instance.OnHideArenaForgeRewardUI();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_SHOW_LOBBY_UI://切換到大廳
            {
                if (!TownStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }
                TownStage.GetInstance().m_TownUI.OnClickLobbyUIButton();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_SHOW_CARD_INFO_TIP://開啟卡牌提示UI
            {
                if (!LobbyStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }
                LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI.OnCardInfoTipByTrain();

            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_HIDE_CARD_INFO_TIP://閉啟卡牌提示UI
            {
                if (!LobbyStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }
                LobbyStage.GetInstance().m_CardInfoUI.OnHideCardInfoUI();
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CLICK_RECRUIT_PAGE_BTN:
            {
                if (!LobbyStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }
                // Selects the recruit tab by setting its toggle value.
                LobbyStage.GetInstance().m_LobbyUI.m_TabRecruit.value = true;
            }
            break;
        case CTrainCommand.EProgramFunctionType.EPFT_CLICK_RECRUIT_BASE_FREE_BTN:
            {
                if (!LobbyStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }
                LobbyStage.GetInstance().m_LobbyUI.m_BraveRecruitUI.OnClickDrawCardBaseFreeBtn();
            }
            break;
             case CTrainCommand.EProgramFunctionType.EPFT_HIDE_RECRUIT_GET_CARD_UI:
            {
                 if (!LobbyStage.IsCurrentStage()) { Debug.LogError(sLogScope + "stage fail"); return; }
                LobbyStage.GetInstance().m_GetCardUI.OnClickCloseWindowUIButton();
            }
            break;
        }

    }

    #endregion

    #region SetNameWebAPI
    // Set name
    public void OnSetNameWebAPI(string sName)
    {
        string sLogScope = LOG_SCOPE + "OnSetNameWebAPI:";

        if (m_IsShowLog) { Debug.Log(sLogScope + "sName=" + sName); }

        //send web request
        SetNameWebClientRequest newReq = new SetNameWebClientRequest(sName, false);
        // TargetGameObject and the callback names tell the request which object and which handlers
        // to report back to.
        newReq.TargetGameObject = gameObject;
        newReq.SuccessCallback = SetNameWebAPISuccessFunctionName;
        newReq.FailCallback = SetNameWebAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(newReq);
    }

    public void OnSetNameWebAPISuccess(WebClientRequest Req)
    {
        string sLogScope = LOG_SCOPE + "OnSetNameWebAPISuccess:";
        if (m_IsShowLog) { Debug.Log(sLogScope); }

        SetNameWebClientRequest SetNameWebRequest = (SetNameWebClientRequest)Req;

        // server does not return error
        if (SetNameWebRequest.m_Result.Result == 1)
        {
            if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "res=" + SetNameWebRequest.m_Result.ToString()); }

            // Result 1 refreshes the town UI and raises m_bIsSetNameSuccess, which Update pairs
            // with a pending bit-1 flag request; any other result shows the server error box and
            // leaves the flag down.
            TownStage.GetInstance().RefreshUI();
            m_bIsSetNameSuccess = true; // handle in Update()
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, SetNameWebRequest.m_Result.Result);
        }
    }

    /// <summary>
    /// Connection failure: logs and shows the link error box; m_bIsSetNameSuccess stays false, so a
    /// pending bit-1 request is not sent.
    /// </summary>
    public void OnSetNameWebAPIFail(WebClientRequest Req)
    {
        string sLogScope = LOG_SCOPE + "OnSetNameWebAPIFail:";
        Debug.LogError(sLogScope);
        Main.GetInstance().ShowLinkErrorMessageBox();
    }
    #endregion // SetNameWebAPI


    #region TeachingWebAPI
    /// <summary>
    /// Raised by a successful set-name reply and consumed together with
    /// m_bIsSetDBFlagByCreatePlayer5.
    /// </summary>
    private bool m_bIsSetNameSuccess = false;
    /// <summary>
    /// Raised when an ETT_SET_DB_FLAG with argument 1 is deferred.
    /// </summary>
    private bool m_bIsSetDBFlagByCreatePlayer5 = false;

    /// <summary>
    /// Sends the deferred bit-1 teaching request once both the name reply and the deferral have
    /// happened, in either order, and clears both so the request is sent once per pair.
    /// </summary>
    private void _HandleSetDBFlagByCreatePlayer5()
    {
        if (m_bIsSetNameSuccess && m_bIsSetDBFlagByCreatePlayer5)
        {
            m_bIsSetNameSuccess = false;
            m_bIsSetDBFlagByCreatePlayer5 = false;
            int nBitIndex = 1; // player5
            OnTeachingWebAPI(nBitIndex);
        }
    }

    /// <summary>
    /// Sends a teaching request for one bit index; the replies only log or show errors, so the
    /// script never waits for them.
    /// </summary>
    public void OnTeachingWebAPI(int nBitIndex)
    {
        string sLogScope = LOG_SCOPE + "OnTeachingWebAPI:";

        if (m_IsShowLog) { Debug.Log(sLogScope); }

        //send web request
        TeachingWebClientRequest newReq = new TeachingWebClientRequest(nBitIndex);
        newReq.TargetGameObject = gameObject;
        newReq.SuccessCallback = TeachingWebAPISuccessFunctionName;
        newReq.FailCallback = TeachingWebAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(newReq);
    }

    public void OnTeachingWebAPISuccess(WebClientRequest Req)
    {
        string sLogScope = LOG_SCOPE + "OnTeachingWebAPISuccess:";
        if (m_IsShowLog) { Debug.Log(sLogScope); }

        TeachingWebClientRequest TeachingWebRequest = (TeachingWebClientRequest)Req;

        // server does not return error
        if (TeachingWebRequest.m_Result.Result == 1)
        {
            if (m_IsShowLog) { Debug.Log(sLogScope + "res=" + TeachingWebRequest.m_Result.ToString()); }
            if (m_IsShowLog) { Debug.Log(sLogScope + ", BitIndex:" + TeachingWebRequest.m_nBitIndex + ", DBFlag:" + GetDBFlag()); }
        }
        else
        {
            // Any result other than 1 shows the server's error code in a message box.
            Main.GetInstance().ShowErrorMessageBox(Req, TeachingWebRequest.m_Result.Result);
        }
    }

    public void OnTeachingWebAPIFail(WebClientRequest Req)
    {
        string sLogScope = LOG_SCOPE + "OnTeachingWebAPIFail:";
        Debug.LogError(sLogScope);
        Main.GetInstance().ShowLinkErrorMessageBox();
    }

    /// <summary>
    /// Raw TeachFlag integer, used only in log lines in this class.
    /// </summary>
    private int GetDBFlag()
    {
        int nValue = GameClient.GetGameClient().PlayerInfoData.TeachFlag;
        return nValue;
    }

    /// <summary>
    /// One bit of TeachFlag read through Flags.GetBitValue; the script's flag checks and jumps read
    /// GameClient's PlayerInfoData, not a fresh server reply.
    /// </summary>
    public bool GetDBFlag(int nBitIndex)
    {
        int nValue = GameClient.GetGameClient().PlayerInfoData.TeachFlag;
        bool bValue = Flags.GetBitValue(nValue, nBitIndex);
        return bValue;
    }

    #endregion

#region InvitedRewardWebAPI
    /// <summary>
    /// Sends the invite reward request only when the install argument plugin has received an
    /// argument, passing that argument as the UID.
    /// </summary>
    public void SendInviteCode()
    {
        if (InstallArgumentPlugin.GetInstance().IsReceivedArgument)
        {
            OnInvitedRewardWebAPI(InstallArgumentPlugin.GetInstance().m_sArgu);
        }
    }
    
    // Invited reward
    public void OnInvitedRewardWebAPI(string sUID)
    {
        string sLogScope = LOG_SCOPE + "OnInvitedRewardWebAPI:";

        if (m_IsShowLog) { Debug.Log(sLogScope + "sUID=" + sUID); }

        //send web request
        InvitedRewardWebClientRequest newReq = new InvitedRewardWebClientRequest(sUID);
        newReq.TargetGameObject = gameObject;
        newReq.SuccessCallback = InvitedRewardWebAPISuccessFunctionName;
        newReq.FailCallback = InvitedRewardWebAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(newReq);
    }

    public void OnInvitedRewardWebAPISuccess(WebClientRequest Req)
    {
        string sLogScope = LOG_SCOPE + "OnInvitedRewardWebAPISuccess:";
        if (m_IsShowLog) { Debug.Log(sLogScope); }

        InvitedRewardWebClientRequest InvitedRewardWebRequest = (InvitedRewardWebClientRequest)Req;

        // server does not return error
        if (InvitedRewardWebRequest.m_Result.Result == 1)
        {
            if (m_IsShowLog) { Debug.Log(LOG_SCOPE + "res=" + InvitedRewardWebRequest.m_Result.ToString()); }

            // On result 1, shows the translated SOCIAL_SEND_INVITE_CODE message.
            Main.GetInstance().ShowMessageBox(StringTranslator.GetText("SOCIAL_SEND_INVITE_CODE"));
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, InvitedRewardWebRequest.m_Result.Result);
        }
    }

    /// <summary>
    /// Same connection-failure handling as the set-name and teaching requests: an error log and the
    /// link error box.
    /// </summary>
    public void OnInvitedRewardWebAPIFail(WebClientRequest Req)
    {
        string sLogScope = LOG_SCOPE + "OnInvitedRewardWebAPIFail:";
        Debug.LogError(sLogScope);
        Main.GetInstance().ShowLinkErrorMessageBox();
    }
#endregion // InvitedRewardWebAPI
}
