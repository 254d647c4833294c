// Stand-in for NGUI's UIDragDropItem: an item a finger drags and lets go over a surface. NGUI's
// UICamera sends OnDragStart when the drag begins and OnDragEnd when it ends over UICamera.hoveredObject.
// The item leaves its parent while dragged (a subclass may move it elsewhere) and returns to it when
// released, and the grid it came from is laid out again. With cloneOnDrag (set in the prefab) a copy made
// beside the item is dragged instead, and the copy is destroyed when let go.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
    public bool cloneOnDrag = false;

    [System.NonSerialized] Transform mParent;
    [System.NonSerialized] UIDragDropItem mClone;
    [System.NonSerialized] bool mIsClone;

    void OnDragStart()
    {
        if (!enabled) return;
        if (cloneOnDrag)
        {
            GameObject copy = NGUITools.AddChild(transform.parent != null ? transform.parent.gameObject : null, gameObject);
            mClone = copy.GetComponent<UIDragDropItem>();
            mClone.cloneOnDrag = false;
            mClone.mIsClone = true;
            mClone.OnDragDropStart();
            return;
        }
        OnDragDropStart();
    }

    void OnDragEnd()
    {
        if (mClone != null)
        {
            UIDragDropItem copy = mClone;
            mClone = null;
            if (copy) copy.OnDragDropRelease(UICamera.hoveredObject);
            return;
        }
        if (enabled) OnDragDropRelease(UICamera.hoveredObject);
    }

    protected virtual void OnDragDropStart()
    {
        mParent = transform.parent;
    }

    protected virtual void OnDragDropRelease(GameObject surface)
    {
        if (mIsClone)
        {
            NGUITools.Destroy(gameObject);
            return;
        }
        if (mParent == null) return;
        transform.parent = mParent;
        UIGrid grid = mParent.GetComponent<UIGrid>();
        if (grid != null) grid.Reposition();
    }
}
