// Stand-in for NGUI's NGUITools: making a child from a prefab, and destroying an object.
using UnityEngine;

public static class NGUITools
{
    /// <summary>A copy of the prefab (named "...(Clone)") under the parent, at its origin, unrotated, scale 1.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
        }
        return go;
    }

    /// <summary>Takes the object out of its parent at once (so it is no longer counted there), then destroys it.</summary>
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        if (obj is Transform) obj = (obj as Transform).gameObject;
        if (obj is GameObject) (obj as GameObject).transform.parent = null;
        Object.Destroy(obj);
    }
}
