// Stand-in for NGUI's UICamera: the statics its input handling fills in, read by click handlers.
// Here the host sets them before it delivers a touch (`current` is the object touched).
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public GameObject current;
    }

    public static MouseOrTouch currentTouch = new MouseOrTouch();
    public static GameObject hoveredObject;
    public static RaycastHit lastHit;
}
