// Stand-in of Unity's engine: the one loaded scene (live GameObjects in creation order; assets of
// loaded prefabs are not in it).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Scene
    {
        private static readonly List<GameObject> s_Objects = new List<GameObject>();

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
        }

        internal static void Unregister(GameObject go)
        {
            s_Objects.Remove(go);
        }

        /// <summary>Snapshot of every live GameObject in creation order.</summary>
        internal static List<GameObject> All()
        {
            List<GameObject> list = new List<GameObject>(s_Objects.Count);
            foreach (GameObject go in s_Objects)
            {
                if (!go.m_Destroyed)
                    list.Add(go);
            }
            return list;
        }

        internal static List<GameObject> Roots()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in s_Objects)
            {
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null)
                    list.Add(go);
            }
            return list;
        }

        /// <summary>The object and its descendants, depth first (pre-order); inactive branches skipped unless asked.</summary>
        internal static List<GameObject> Subtree(GameObject root, bool includeInactive)
        {
            List<GameObject> list = new List<GameObject>();
            Collect(root, includeInactive, list);
            return list;
        }

        private static void Collect(GameObject go, bool includeInactive, List<GameObject> list)
        {
            if (go.m_Destroyed || (!includeInactive && !go.m_ActiveSelf))
                return;
            list.Add(go);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                Collect(child.m_GameObject, includeInactive, list);
        }

        /// <summary>Active GameObjects (type GameObject) or components of active GameObjects assignable to type.</summary>
        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject go in All())
            {
                if (!go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                    continue;
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c))
                        yield return c;
                }
            }
        }
    }
}
