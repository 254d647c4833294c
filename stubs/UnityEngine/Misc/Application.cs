// Stand-in of Unity's engine: Application (paths set by the host through FrameLoop.Configure; OpenURL
// and LoadLevel are logged, Quit sets FrameLoop.QuitRequested), Screen, Handheld, QualitySettings, SleepTimeout.
namespace UnityEngine
{
    public static class Application
    {
        internal static string s_DataPath = ".";
        internal static string s_StreamingAssetsPath = "StreamingAssets";
        internal static string s_PersistentDataPath = ".";
        internal static bool s_QuitRequested;

        public static string dataPath { get { return s_DataPath; } }
        public static string streamingAssetsPath { get { return s_StreamingAssetsPath; } }
        public static string persistentDataPath { get { return s_PersistentDataPath; } }
        /// <summary>
        /// Always LinuxPlayer, whatever the host; Unity reports the platform the player actually
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isLoadingLevel { get { return false; } }
        public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            s_QuitRequested = true;
        }

        // One scene only: nothing is loaded.
        public static void LoadLevel(string name)
        {
            Debug.Log("Application.LoadLevel: " + name);
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 960;
        public static int height { get; internal set; } = 640;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Handheld
    {
        /// <summary>
        /// Does nothing; Unity's Vibrate makes a handheld device vibrate.
        /// </summary>
        public static void Vibrate()
        {
        }
    }

    public static class QualitySettings
    {
        private const int s_Level = 2;

        public static int GetQualityLevel()
        {
            return s_Level;
        }
    }
}
