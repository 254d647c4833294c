// Stand-in of Unity's engine: script lifecycle (Awake, OnEnable, Start, Update, LateUpdate,
// OnDisable, OnDestroy), AddComponent and Destroy. Messages are found by name through
// reflection, private ones and base classes' too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        // Live scripts in the order they were added; Update/LateUpdate walk this list.
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        private static readonly List<Object> s_PendingDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_MessageCache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMessage(Type type, string name)
        {
            MethodInfo m;
            if (s_MessageCache.TryGetValue((type, name), out m))
                return m;
            m = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (candidate.Name == name && !candidate.IsGenericMethodDefinition && candidate.GetParameters().Length == 0)
                    {
                        m = candidate;
                        break;
                    }
                }
                if (m != null)
                    break;
            }
            s_MessageCache[(type, name)] = m;
            return m;
        }

        /// <summary>Calls a parameterless message if the script has it; an exception is logged. An IEnumerator result runs as a coroutine.</summary>
        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMessage(mb.GetType(), name);
            if (m == null)
                return;
            object result = Invoke(mb, m, null);
            IEnumerator routine = result as IEnumerator;
            if (routine != null)
                Coroutines.Start(mb, routine);
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + type);
                return null;
            }
            if (type == typeof(Transform))
                return go.m_Transform;
            // Components a script requires are added first, as Unity does.
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (rc.m_Type0 != null && go.GetComponent(rc.m_Type0) == null)
                    AddComponent(go, rc.m_Type0);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(go, c);
            Refresh(c);
            return c;
        }

        /// <summary>Puts a component on an object without running any message (AddComponent and Instantiate).</summary>
        internal static void Attach(GameObject go, Component c)
        {
            c.m_GameObject = go;
            go.m_Components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !go.m_IsAsset)
                s_Behaviours.Add(mb);
        }

        /// <summary>Brings one component's state in line with its object's activeInHierarchy and its enabled flag.</summary>
        internal static void Refresh(Component c)
        {
            GameObject go = c.m_GameObject;
            if (c.m_Destroyed || ReferenceEquals(go, null) || go.m_IsAsset || go.m_Destroyed)
                return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null)
            {
                Behaviour b = c as Behaviour;
                c.m_Running = go.activeInHierarchy && (b == null || b.m_Enabled);
                return;
            }
            if (!c.m_Awoken && go.activeInHierarchy)
            {
                c.m_Awoken = true;
                Call(mb, "Awake");
            }
            if (c.m_Destroyed)
                return;
            bool active = go.activeInHierarchy;
            bool want = c.m_Awoken && active && mb.m_Enabled;
            if (want && !c.m_Running)
            {
                c.m_Running = true;
                Call(mb, "OnEnable");
                if (!c.m_Started && !c.m_StartQueued)
                {
                    c.m_StartQueued = true;
                    s_PendingStart.Add(mb);
                }
            }
            else if (!want && c.m_Running)
            {
                c.m_Running = false;
                Call(mb, "OnDisable");
            }
            if (!active)
                Coroutines.StopAll(mb);
        }

        internal static void RefreshSubtree(GameObject root)
        {
            if (ReferenceEquals(root, null) || root.m_IsAsset)
                return;
            foreach (GameObject go in Scene.Subtree(root, true))
            {
                foreach (Component c in go.m_Components.ToArray())
                    Refresh(c);
            }
        }

        // ---- frame phases ----

        internal static void RunPendingStarts()
        {
            while (s_PendingStart.Count > 0)
            {
                MonoBehaviour[] batch = s_PendingStart.ToArray();
                s_PendingStart.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    mb.m_StartQueued = false;
                    if (mb.m_Destroyed || mb.m_Started || !mb.m_Running)
                        continue;
                    mb.m_Started = true;
                    Call(mb, "Start");
                }
            }
        }

        internal static void CallEveryScript(string message)
        {
            // Scripts get Update and LateUpdate in the order they were added, with no sorting. The
            // DefaultExecutionOrder attribute and Unity's Script Execution Order settings have no
            // effect in this stub.
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_Running || !mb.m_Started)
                    continue;
                if (FindMessage(mb.GetType(), message) != null)
                    Call(mb, message);
            }
        }

        // ---- destruction ----

        internal static void Destroy(Object obj)
        {
            if (Object.IsNull(obj) || s_PendingDestroy.Contains(obj))
                return;
            s_PendingDestroy.Add(obj);
        }

        internal static void RunPendingDestroys()
        {
            while (s_PendingDestroy.Count > 0)
            {
                Object[] batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object o in batch)
                    DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
                return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                if (c is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    return;
                }
                EndComponent(c);
                c.m_GameObject.m_Components.Remove(c);
                return;
            }
            // Objects that are neither GameObjects nor components are only flagged as destroyed,
            // and no message runs on them. Unity, by contrast, calls a ScriptableObject's
            // OnDisable and OnDestroy when it is destroyed.
            obj.m_Destroyed = true;
        }

        private static void DestroyGameObject(GameObject root)
        {
            List<GameObject> all = Scene.Subtree(root, true);
            // OnDisable for everything still running, then OnDestroy, as Unity does.
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.m_Running && !mb.m_Destroyed)
                    {
                        mb.m_Running = false;
                        Call(mb, "OnDisable");
                    }
                }
            }
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_Components.ToArray())
                    EndComponent(c);
            }
            Transform t = root.m_Transform;
            if (t.m_Parent != null)
            {
                t.m_Parent.m_Children.Remove(t);
                t.m_Parent = null;
            }
            foreach (GameObject go in all)
            {
                go.m_Destroyed = true;
                Scene.Unregister(go);
            }
        }

        private static void EndComponent(Component c)
        {
            if (c.m_Destroyed)
                return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.m_Running)
                {
                    mb.m_Running = false;
                    Call(mb, "OnDisable");
                }
                Coroutines.StopAll(mb);
                if (mb.m_Awoken)
                    Call(mb, "OnDestroy");
                s_Behaviours.Remove(mb);
            }
            c.m_Running = false;
            c.m_Destroyed = true;
        }
    }
}
