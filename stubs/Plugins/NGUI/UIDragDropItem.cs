// Stand-in for NGUI's UIDragDropItem: an item a finger drags and lets go over a surface. NGUI's
// UICamera sends OnDragStart when the drag begins and OnDragEnd when it ends over UICamera.hoveredObject.
// The item leaves its parent while dragged (a subclass may move it elsewhere) and returns to it when
// released, and the grid it came from is laid out again.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
    [System.NonSerialized] Transform mParent;

    void OnDragStart()
    {
        if (enabled) OnDragDropStart();
    }

    void OnDragEnd()
    {
        if (enabled) OnDragDropRelease(UICamera.hoveredObject);
    }

    protected virtual void OnDragDropStart()
    {
        mParent = transform.parent;
    }

    protected virtual void OnDragDropRelease(GameObject surface)
    {
        if (mParent == null) return;
        transform.parent = mParent;
        UIGrid grid = mParent.GetComponent<UIGrid>();
        if (grid != null) grid.Reposition();
    }
}
