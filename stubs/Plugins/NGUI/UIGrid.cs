// Stand-in for NGUI's UIGrid: lays its children out in cells, in sibling order or sorted.
// Layout: one row of 200 × 200 cells from the grid's origin (NGUI's defaults: horizontal, cell 200,
// no wrapping); x grows to the right, rows go down.
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public enum Sorting
    {
        None,
        Alphabetic,
        Horizontal,
        Vertical,
    }

    public Sorting sorting = Sorting.None;
    public bool hideInactive = true;

    const float CellWidth = 200f;
    const float CellHeight = 200f;
    const int MaxPerLine = 0;

    [System.NonSerialized] bool mStarted = false;
    [System.NonSerialized] bool mReposition = false;

    void Start()
    {
        mStarted = true;
        Reposition();
    }

    void Update()
    {
        if (mReposition) Reposition();
    }

    /// <summary>The children to lay out: in sibling order (or sorted), without inactive ones when hideInactive.</summary>
    public BetterList<Transform> GetChildList()
    {
        Transform myTrans = transform;
        BetterList<Transform> list = new BetterList<Transform>();
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.Compare(a.name, b.name));
        else if (sorting == Sorting.Horizontal) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        else if (sorting == Sorting.Vertical) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        return list;
    }

    public Transform GetChild(int index)
    {
        BetterList<Transform> list = GetChildList();
        return (index >= 0 && index < list.size) ? list[index] : null;
    }

    /// <summary>Takes the index-th entry out of the layout (it stays a child) and lays the rest out again.</summary>
    public Transform RemoveChild(int index)
    {
        BetterList<Transform> list = GetChildList();
        if (index < 0 || index >= list.size) return null;
        Transform t = list[index];
        list.RemoveAt(index);
        ResetPosition(list);
        return t;
    }

    /// <summary>Lays the children out now; before the grid's Start (while active) it waits for Start.</summary>
    public void Reposition()
    {
        if (!mStarted && gameObject.activeInHierarchy)
        {
            mReposition = true;
            return;
        }
        mReposition = false;
        ResetPosition(GetChildList());
    }

    void ResetPosition(BetterList<Transform> list)
    {
        int x = 0;
        int y = 0;
        for (int i = 0; i < list.size; ++i)
        {
            Transform t = list[i];
            float depth = t.localPosition.z;
            t.localPosition = new Vector3(CellWidth * x, 0f - CellHeight * y, depth);
            if (++x >= MaxPerLine && MaxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}
