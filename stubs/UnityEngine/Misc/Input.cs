// Stand-in of Unity's engine: Input. There is no keyboard or mouse here (touches are typed commands
// that reach the handlers), so no key or button is ever pressed or let go.
namespace UnityEngine
{
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }
}
