// Stand-in for NGUI's UIRect, UIWidget and UIPanel: the rectangles of the UI, kept as values
// (colour, alpha, size, depth, clipping). Nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    Color mColor = Color.white;
    int mWidth = 100;
    int mHeight = 100;
    int mDepth = 0;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Vector2 localSize
    {
        get { return new Vector2(mWidth, mHeight); }
    }

    public void SetDimensions(int w, int h)
    {
        mWidth = w;
        mHeight = h;
    }

    /// <summary>There are no pixels to match here: the widget only snaps its local position to whole units.</summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        pos.x = Mathf.Round(pos.x);
        pos.y = Mathf.Round(pos.y);
        transform.localPosition = pos;
    }
}

public class UIPanel : UIRect
{
    float mAlpha = 1f;
    Vector2 mClipOffset = Vector2.zero;
    Vector4 mClipRegion;
    int mSortingOrder = 0;
    int mDepth = 0;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }

    /// <summary>(centre x, centre y, width, height) of the clipped area.</summary>
    public Vector4 baseClipRegion
    {
        get { return mClipRegion; }
        set { mClipRegion = value; }
    }

    public int sortingOrder
    {
        get { return mSortingOrder; }
        set { mSortingOrder = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    /// <summary>The clipped area's size, or the screen's when the panel clips nothing.</summary>
    public Vector2 GetViewSize()
    {
        if (mClipRegion.z > 0f && mClipRegion.w > 0f) return new Vector2(mClipRegion.z, mClipRegion.w);
        return new Vector2(Screen.width, Screen.height);
    }
}
