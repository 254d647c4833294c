// Stand-in for the DebugConsole asset (the Unify-wiki in-game console, as the project changed it):
// a component holding the console's state, its registered commands and watched variables, and its
// log counters. The console is drawn in OnGUI, which never runs here, so its button style is never
// made (ButtonGuiStyle stays null and the game's debug buttons stay hidden).
using System.Collections.Generic;
using UnityEngine;

public class DebugConsole : MonoBehaviour
{
    public delegate void DebugCommand(params string[] args);

    static DebugConsole sInstance;
    // Watched variables can register before the console exists (WatchVar's constructor).
    static Dictionary<string, object> sWatchVars = new Dictionary<string, object>();

    [System.NonSerialized] Dictionary<string, DebugCommand> mCommands = new Dictionary<string, DebugCommand>();

    public GUIStyle ButtonGuiStyle;
    public int ErrorCount;
    public int WarningCount;
    public int LogCount;

    public static bool IsOpen { get; set; }

    /// <summary>The console in the scene; one is made if there is none.</summary>
    public static DebugConsole Instance
    {
        get
        {
            if (sInstance == null) new GameObject("DebugConsole").AddComponent<DebugConsole>();
            return sInstance;
        }
    }

    /// <summary>True once a console component has woken.</summary>
    public static bool IsInit()
    {
        return sInstance != null;
    }

    /// <summary>
    /// Watches a variable under that name. The game's WatchVar lives in the game's assembly, which is built
    /// on this one, so it is taken as an object.
    /// </summary>
    public static void RegisterWatchVar(string name, object watchVar)
    {
        sWatchVars[name] = watchVar;
    }

    void Awake()
    {
        sInstance = this;
    }

    void OnDestroy()
    {
        if (sInstance == this) sInstance = null;
    }

    public void RegisterCommandCallback(string commandString, DebugCommand commandCallback)
    {
        mCommands[commandString.ToLowerInvariant()] = commandCallback;
    }

    public void ClearLogCount()
    {
        ErrorCount = 0;
        WarningCount = 0;
        LogCount = 0;
    }
}
