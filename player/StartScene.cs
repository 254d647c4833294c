// The start scene, laid out in code as the Unity scene holds it: the NGUI root with the main camera and
// the shared overlays Main's inspector fields hold, the GameClient, and the object named Main with its
// components. Objects are built inactive, so each script's Awake runs only once its fields are set.
using UnityEngine;

public static class StartScene
{
    /// <summary>Everything but Main; the GameClient's Start runs before Main is made active.</summary>
    public static GameObject Build(out GameObject mainObject)
    {
        GameObject uiRoot = Inactive("UI Root (2D)", null);
        GameObject camera = Inactive("Camera", uiRoot);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();

        // Main's inspector fields: the shared overlays under the UI camera.
        GameObject loadingObj = Inactive("LoadingUI", camera);
        LoadingUI loading = loadingObj.AddComponent<LoadingUI>();
        loading.Progress = Child("Progress", loadingObj, true).AddComponent<UISprite>();
        loading.Progress.width = 400;
        loading.Text = Child("Text", loadingObj, true).AddComponent<UILabel>();

        GameObject msgBoxObj = Inactive("SystemMsgBox", camera);
        SystemMsgBox msgBox = msgBoxObj.AddComponent<SystemMsgBox>();
        msgBox.m_TitleLabel = Child("Title", msgBoxObj, true).AddComponent<UILabel>();
        msgBox.m_ContentLabel = Child("Content", msgBoxObj, true).AddComponent<UILabel>();
        msgBox.m_YesBtn = Button("YesBtn", msgBoxObj);
        msgBox.m_NoBtn = Button("NoBtn", msgBoxObj);

        GameObject processingObj = Inactive("ProcessingUI", camera);
        ProcessingUI processing = processingObj.AddComponent<ProcessingUI>();
        processing.m_BigGroup = Child("BigGroup", processingObj, false);
        processing.m_SmallGroup = Child("SmallGroup", processingObj, false);

        GameObject faderObj = Inactive("SceneFaderUI", camera);
        UITexture faderTexture = faderObj.AddComponent<UITexture>();

        GameObject waitingObj = Inactive("WaitingUI", camera);
        WaitingUI waiting = waitingObj.AddComponent<WaitingUI>();
        waiting.m_BigGroup = Child("BigGroup", waitingObj, false);

        GameObject waitAnimatObj = Inactive("WaitAnimatUI", camera);
        WaitAnimatUI waitAnimat = waitAnimatObj.AddComponent<WaitAnimatUI>();
        waitAnimat.m_WaitGroup = Child("WaitGroup", waitAnimatObj, false);
        waitAnimat.m_AbSpriteGroup = Child("AbSpriteGroup", waitAnimatObj, false);

        GameObject debugModePanel = Inactive("DebugModePanel", camera);

        // The game client: it keeps itself across scenes and sets its fixed addresses in Start.
        GameObject clientObj = Inactive("GameClient", null);
        clientObj.AddComponent<GameClient>();

        // Main, with the components the code looks for on the object named "Main".
        mainObject = Inactive("Main", null);
        Main main = mainObject.AddComponent<Main>();
        SceneFadeInOut fader = mainObject.AddComponent<SceneFadeInOut>();
        fader.SceneFaderUI = faderObj;
        fader.SceneFaderTexture = faderTexture;
        mainObject.AddComponent<TrainManager>();
        mainObject.AddComponent<FacebookPlugin>();
        // The clips QuamezoHelper.PlayFX takes from Main (blank: nothing is drawn).
        Animation animation = mainObject.AddComponent<Animation>();
        foreach (string clip in new[] { "CardTrainingGlowPopUp", "CardOverfulGlowPopUp", "CardSkillGlowPopUp" })
            animation.AddClip(new AnimationClip { name = clip }, clip);
        // Native plug-in callbacks are delivered by object name to these children of Main.
        Child(InstallArgumentPlugin.CALLBACK_OBJECT_NAME, mainObject, true);
        Child(OpenIabPlugin.CALLBACK_OBJECT_NAME, mainObject, true);

        GameObject consoleObj = Child("DebugConsole", mainObject, true);
        DebugConsole console = consoleObj.AddComponent<DebugConsole>();
        // Shown only once the debug mode is unlocked.
        console.enabled = false;

        main.DefaultFont = new Font();
        main.DefaultFont.name = "DefaultFont";
        main.m_DebugConsole = console;
        main.LoadingUI = loadingObj;
        main.m_SystemMsgBox = msgBox;
        main.m_ProcessingUI = processingObj;
        main.SceneFaderUI = faderObj;
        main.m_WaitingUI = waiting;
        main.m_WaitAnimatUI = waitAnimat;
        main.m_DebugModePanel = debugModePanel;

        // Active as the scene starts them: the camera, the indicators' holders and the game client.
        // The loading bar, the message box, the fader and the debug panel wait to be shown.
        processingObj.SetActive(true);
        waitingObj.SetActive(true);
        waitAnimatObj.SetActive(true);
        camera.SetActive(true);
        uiRoot.SetActive(true);
        clientObj.SetActive(true);
        return clientObj;
    }

    private static GameObject Inactive(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        if (parent != null)
            go.transform.parent = parent.transform;
        return go;
    }

    private static GameObject Child(string name, GameObject parent, bool active)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        go.transform.parent = parent.transform;
        return go;
    }

    // A button whose first child is its label (UIHelper.SetButtonLabel reads it there).
    private static UIButton Button(string name, GameObject parent)
    {
        GameObject go = Child(name, parent, true);
        UIButton button = go.AddComponent<UIButton>();
        Child("Label", go, true).AddComponent<UILabel>();
        return button;
    }
}
