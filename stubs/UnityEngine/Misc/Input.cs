// Stand-in of Unity's engine: Input. Nothing is pressed unless the host says so (FrameLoop.PressKey),
// and a press lasts one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();
        internal static readonly HashSet<int> s_MouseUp = new HashSet<int>();

        public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_KeysUp.Contains(key); }
        public static bool GetMouseButtonUp(int button) { return s_MouseUp.Contains(button); }

        internal static void EndFrame()
        {
            s_KeysDown.Clear();
            s_KeysUp.Clear();
            s_MouseUp.Clear();
        }
    }
}
