using UnityEngine;

/// <summary>
/// Sometimes when working with 2D games you have multiple cameras showing the content at different scales. The problem with this approach
/// is that it's hard to anchor objects to be in certain positions relative to the edges of the camera's viewport. This script solves the
/// issue by allowing you to specify the edges of the viewport via specified points.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;

    void Start ()
    {
        mCam = camera;
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Screen y grows upwards, so bottomRight gives the rect's bottom edge. With an 800x600
            // screen, tl (200,450) and br (600,150) give the rect (0.25, 0.25, 0.5, 0.5).
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
                (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

            // Scales the orthographic size by the viewport's height fraction, so world units keep
            // the same on-screen size.
            float size = fullSize * rect.height;

            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
