// Stand-in of Unity's engine: the player loop, driven by the host program.
//
// Use from the host:
//   FrameLoop.Configure(dataPath, streamingAssetsPath, persistentDataPath, resourcesPath);
//       sets Application.dataPath/streamingAssetsPath/persistentDataPath and the folder Resources.Load reads.
//   build the scene with new GameObject(...), AddComponent<T>() (Awake/OnEnable run at once), tag the
//   main camera's object "MainCamera";
//   then call FrameLoop.Step(seconds) once per frame. A frame is: Time advances (deltaTime = seconds *
//   Time.timeScale), pending Start calls, Update, coroutine resumption, LateUpdate, deferred Destroy.
//   FrameLoop.Roots() / FrameLoop.Objects() list the live GameObjects in creation order;
//   FrameLoop.QuitRequested turns true after Application.Quit();
//   FrameLoop.SeedRandom(seed) makes Random.Range repeatable;
//   FrameLoop.Shutdown() saves PlayerPrefs as Unity does on quit.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class FrameLoop
    {
        public static void Configure(string dataPath, string streamingAssetsPath, string persistentDataPath, string resourcesPath)
        {
            Application.s_DataPath = Path.GetFullPath(dataPath);
            Application.s_StreamingAssetsPath = Path.GetFullPath(streamingAssetsPath);
            Application.s_PersistentDataPath = Path.GetFullPath(persistentDataPath);
            Directory.CreateDirectory(Application.s_PersistentDataPath);
            Resources.s_Folder = Path.GetFullPath(resourcesPath);
            PlayerPrefs.Forget();
        }

        public static bool QuitRequested
        {
            get { return Application.s_QuitRequested; }
        }

        /// <summary>One frame of deltaTime seconds (before Time.timeScale).</summary>
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            Lifecycle.RunPendingStarts();
            Lifecycle.CallEveryScript("Update");
            Coroutines.ResumeAll();
            Lifecycle.CallEveryScript("LateUpdate");
            Lifecycle.RunPendingDestroys();
        }

        /// <summary>Live root GameObjects (no parent) in creation order.</summary>
        public static List<GameObject> Roots()
        {
            return Scene.Roots();
        }

        /// <summary>Every live GameObject in creation order.</summary>
        public static List<GameObject> Objects()
        {
            return Scene.All();
        }

        /// <summary>Makes Random.Range repeat the same sequence from run to run.</summary>
        public static void SeedRandom(int seed)
        {
            Random.InitState(seed);
        }

        public static void Shutdown()
        {
            PlayerPrefs.Save();
        }
    }
}
