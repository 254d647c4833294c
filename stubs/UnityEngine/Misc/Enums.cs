// Stand-in of Unity's engine: the enums the game names (values as in Unity where they matter).
namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public enum Space
    {
        World = 0
    }

    public enum RuntimePlatform
    {
        OSXWebPlayer = 3,
        WindowsWebPlayer = 5,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        MiddleLeft = 3
    }

    public enum ForceMode2D
    {
        Impulse = 1
    }

    public enum KeyCode
    {
        Escape = 27,
        F1 = 282,
        F2 = 283,
        F5 = 286,
        F11 = 292
    }
}
