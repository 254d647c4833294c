/*
 * Widens this object's clipping panel to the world distance between two anchors, converted to the
 * UI root's local units, and then resets the scroll view's position.
 */
using UnityEngine;

public class DynamicSizeForUIPanel : MonoBehaviour
{

    private const string LOG_SCOPE = "DynamicSizeForUIPanel ";

    //Start时候Clip的大小
    public float ClippingSizeX = 0;


    public GameObject UIRoot2D;
    public GameObject ForeAnchor;
    public GameObject BackAnchor;

    public float Screenwidth = 0f;
    public float UIRoot2DScale = 1f;

    void Awake()
    {
        if (UIRoot2D == null)
        {
            UIRoot2D = GameObject.Find("UI Root (2D)");
        }
        if (UIRoot2D == null)
        {
            Debug.LogError("DynamicSizeForUIPanel Awake , UIRoot2D == null");
            return;
        }
        // Start divides by this value, which is why a zero scale makes Start return early.
        UIRoot2DScale = UIRoot2D.transform.localScale.x;
    }

    void Start()
    {
        if (ForeAnchor == null || BackAnchor == null || UIRoot2D == null || UIRoot2DScale == 0.0f)
        {
            Debug.LogError("DynamicSizeForUIPanel Start , ForeAnchor == null || BackAnchor == null || UIRoot2D == null || UIRoot2DScale == 0.0f)");
            return;
        }

        UIPanel _UIPanel = GetComponent<UIPanel>();
        if (_UIPanel == null) { Debug.LogError("DynamicSizeForUIPanel Start , _UIPanel == null"); return; }

        // Example: anchors 1.5 world units apart under a root scaled by 0.003125 give a clip width
        // of 1.5 / 0.003125 = 480.
        ClippingSizeX = (ForeAnchor.transform.position - BackAnchor.transform.position).magnitude;
        ClippingSizeX = Mathf.Abs(ClippingSizeX) / UIRoot2DScale;

        Vector4 _Vec4 = _UIPanel.baseClipRegion;
        // Only the width (z) changes; the centre and height of the base clip region are kept.
        _Vec4.z = ClippingSizeX;
        _UIPanel.baseClipRegion = _Vec4;

        UIScrollView _UIScrollView = GetComponent<UIScrollView>();
        if (_UIScrollView == null) { Debug.LogError("DynamicSizeForUIPanel Start , _UIScrollView == null"); return; }
        _UIScrollView.ResetPosition();
    }

    void Update()
    {

    }
}
