// Stand-in of Unity's engine: the namespaces UnityEngine.UI and UnityEngine.SceneManagement, which the
// game imports but takes no type from. A namespace exists in an assembly only through a type, so each
// holds one empty internal marker class.
namespace UnityEngine.UI
{
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.SceneManagement
{
    internal static class NamespaceMarker
    {
    }
}
