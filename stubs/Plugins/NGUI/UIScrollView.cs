// Stand-in for NGUI's UIScrollView and UIDragScrollView. A scroll view moves its content by moving
// its own transform and shifting its UIPanel's clip offset the other way; it starts where it is at Awake.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
    }

    public Movement movement = Movement.Horizontal;
    public UIProgressBar verticalScrollBar;

    // Share of the view that one unit of Scroll(delta) moves, as a mouse-wheel step.
    const float ScrollWheelFactor = 0.25f;

    [System.NonSerialized] Vector3 mStartPosition;
    [System.NonSerialized] Vector2 mStartClipOffset;

    void Awake()
    {
        mStartPosition = transform.localPosition;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) mStartClipOffset = panel.clipOffset;
    }

    /// <summary>Back to the start: the content's first item in view, scroll bar at 0.</summary>
    public void ResetPosition()
    {
        transform.localPosition = mStartPosition;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset = mStartClipOffset;
        if (verticalScrollBar != null && movement == Movement.Vertical) verticalScrollBar.value = 0f;
    }

    /// <summary>A wheel step: positive moves back toward the start, negative onward.</summary>
    public void Scroll(float delta)
    {
        if (!enabled || !gameObject.activeInHierarchy) return;
        UIPanel panel = GetComponent<UIPanel>();
        Vector2 view = panel != null ? panel.GetViewSize() : new Vector2(Screen.width, Screen.height);
        Vector3 offset = movement == Movement.Vertical
            ? new Vector3(0f, -delta * ScrollWheelFactor * view.y, 0f)
            : new Vector3(delta * ScrollWheelFactor * view.x, 0f, 0f);
        transform.localPosition = transform.localPosition + offset;
        if (panel != null) panel.clipOffset = new Vector2(panel.clipOffset.x - offset.x, panel.clipOffset.y - offset.y);
    }

    /// <summary>A finger down or up on the view. Moves here are immediate, so there is no drag momentum to stop.</summary>
    public void Press(bool pressed)
    {
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}
