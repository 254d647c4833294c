// Stand-in of Unity's engine: immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin). OnGUI is never
// called here; the calls are inert and every button answers false.
namespace UnityEngine
{
    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }
    }

    public sealed class GUISkin : Object
    {
        /// <summary>
        /// Any name gets a new default style, so settings made on it are lost; Unity's GetStyle
        /// returns the style the skin holds under that name.
        /// </summary>
        public GUIStyle GetStyle(string styleName)
        {
            return new GUIStyle();
        }
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUI
    {
        private static GUISkin s_Skin;

        public static bool enabled { get; set; } = true;

        public static GUISkin skin
        {
            get { return s_Skin ?? (s_Skin = new GUISkin()); }
            set { s_Skin = value; }
        }

        public static void Label(Rect position, string text) { }
        public static void Box(Rect position, string text) { }
        public static bool Button(Rect position, string text) { return false; }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return false; }
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void BeginArea(Rect screenRect, GUIStyle style) { }
        public static void EndArea() { }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
    }
}
