/*
 * Opens the link found under the click point of a label. Every frame, it also sizes the box
 * collider to the label so that clicks anywhere on the text reach OnClick.
 */
using UnityEngine;

public class ClickLabelHyperlink : MonoBehaviour
{
    private bool m_IsShowLog = false;
    private string LOG_SCOPE = "ClickLabelHyperlink:";


    void Start()
    {


    }

    void Update()
    {
        _AdjustBoxColider();
    }


    void OnClick()
    {
        string _LOG_SCOPE = LOG_SCOPE + "OnClick:";

        UILabel _UILabel = GetComponent<UILabel>();

        if (_UILabel == null) { Debug.LogError(_LOG_SCOPE + "obj is null"); return; }

        // UICamera.lastHit holds the raycast hit of the current click; an empty or null result
        // means no link was hit, and nothing is opened.
        string _URL = _UILabel.GetUrlAtPosition(UICamera.lastHit.point);
        if (string.IsNullOrEmpty(_URL))
        {
            return;
        }
        if (m_IsShowLog) { Debug.Log(_LOG_SCOPE + "url=" + _URL); }
        Application.OpenURL(_URL);
    }

    private void _AdjustBoxColider()
    {
        string _LOG_SCOPE = LOG_SCOPE + "_AdjustBoxColider:";

        BoxCollider _BoxCollider = GetComponent<BoxCollider>();

        if (_BoxCollider == null) { Debug.LogError(_LOG_SCOPE + "obj is null"); return; }

        UILabel _UILabel = GetComponent<UILabel>();

        if (_UILabel == null) { Debug.LogError(_LOG_SCOPE + "obj is null"); return; }

        Vector3 _V = new Vector3(_UILabel.localSize.x, _UILabel.localSize.y, 1.0f);

        _BoxCollider.size = _V;

        // The collider hangs downward from the object's origin: a 200 by 40 label gives size (200,
        // 40, 1) and center (0, -20, 1).
        Vector3 _Center = new Vector3(0, _UILabel.localSize.y * -1.0f * 0.5f, 1.0f);
        _BoxCollider.center = _Center;
    }
}
