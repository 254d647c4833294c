// Stand-in of Unity's engine: Object.Instantiate, a deep copy of a GameObject hierarchy and of its
// components' fields. References to objects inside the copied hierarchy point to the copies; other
// references are shared. Arrays and List<T> are copied element by element, plain [Serializable]
// classes of the game are copied deeply; other plain classes, other collections and delegates keep what
// the copy's own constructor made. The copy is named original + "(Clone)" and gets Awake/OnEnable if active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> s_FieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original)
        {
            if (Object.IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp != null)
                go = comp.gameObject;
            if (go == null)
                return CloneAsset(original);

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            GameObject clone = CloneTree(go, null, map, pairs);
            clone.name = go.name + "(Clone)";

            Dictionary<object, object> plain = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            foreach ((Component from, Component to) in pairs)
            {
                if (from is Transform)
                    continue;
                Behaviour b = from as Behaviour;
                if (b != null)
                    ((Behaviour)to).m_Enabled = b.m_Enabled;
                CopyFields(from, to, map, plain);
            }

            Lifecycle.RefreshSubtree(clone);
            if (comp != null)
                return (Object)map[comp];
            return clone;
        }

        private static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            GameObject dst = new GameObject(src.name, false);
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.layer = src.layer;
            dst.tag = src.tag;
            map[src] = dst;
            Transform st = src.m_Transform;
            Transform dt = dst.m_Transform;
            map[st] = dt;
            pairs.Add((st, dt));
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            if (parent != null)
            {
                dt.m_Parent = parent;
                parent.m_Children.Add(dt);
            }
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                    continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                Lifecycle.Attach(dst, copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in st.m_Children)
            {
                if (!child.m_GameObject.m_Destroyed)
                    CloneTree(child.m_GameObject, dt, map, pairs);
            }
            return dst;
        }

        private static Object CloneAsset(Object original)
        {
            // A MemberwiseClone copy shares its arrays, lists and serializable objects with the
            // original; Unity's Instantiate copies an asset's serialized data, so its copy gets
            // its own.
            MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            Object copy = (Object)memberwise.Invoke(original, null);
            copy.m_InstanceID = Object.NextInstanceID();
            copy.m_Destroyed = false;
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>The instance fields a copy takes: every field of the script's own classes down to MonoBehaviour/Behaviour/Component.</summary>
        private static FieldInfo[] CopiedFields(Type type)
        {
            FieldInfo[] fields;
            if (s_FieldCache.TryGetValue(type, out fields))
                return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || IsNonSerialized(f) || typeof(Delegate).IsAssignableFrom(f.FieldType))
                        continue;
                    list.Add(f);
                }
            }
            fields = list.ToArray();
            s_FieldCache[type] = fields;
            return fields;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map, Dictionary<object, object> plain)
        {
            foreach (FieldInfo f in CopiedFields(from.GetType()))
            {
                object value = f.GetValue(from);
                object copied;
                if (TryCopyValue(value, map, plain, out copied))
                    f.SetValue(to, copied);
            }
        }

        internal static bool IsNonSerialized(FieldInfo f)
        {
            return f.IsDefined(typeof(NonSerializedAttribute), false);
        }

        private static bool IsFrameworkType(Type t)
        {
            string asm = t.Assembly.GetName().Name;
            return asm == "System.Private.CoreLib" || asm.StartsWith("System.", StringComparison.Ordinal) || asm == "mscorlib" || asm == "netstandard";
        }

        /// <summary>The value a copy gets for a field; false means the copy keeps its own (constructor) value.</summary>
        private static bool TryCopyValue(object value, Dictionary<object, object> map, Dictionary<object, object> plain, out object copied)
        {
            copied = value;
            // Null stays null here; Unity fills a null field of a Serializable class type with a
            // new instance when it copies.
            if (value == null)
                return true;
            Object uo = value as Object;
            if (!ReferenceEquals(uo, null))
            {
                object mapped;
                if (map.TryGetValue(uo, out mapped))
                    copied = mapped;
                return true;
            }
            Type vt = value.GetType();
            if (vt.IsValueType || value is string)
                return true;
            if (value is Delegate)
                return false;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(vt.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object element;
                    TryCopyValue(array.GetValue(i), map, plain, out element);
                    copy.SetValue(element, i);
                }
                copied = copy;
                return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)value)
                {
                    object element;
                    TryCopyValue(item, map, plain, out element);
                    list.Add(element);
                }
                copied = list;
                return true;
            }
            // A framework object that is not a collection, such as a StringBuilder, is shared by
            // the original and the copy; Unity can't serialize such a field, so its copy keeps its
            // constructor value.
            if (IsFrameworkType(vt))
                return !(value is IEnumerable);
            if (vt.IsDefined(typeof(SerializableAttribute), false))
            {
                object done;
                // Each original object gets one copy, so shared instances stay shared and cycles
                // end; Unity serializes these classes by value, which gives each field its own
                // copy.
                if (plain.TryGetValue(value, out done))
                {
                    copied = done;
                    return true;
                }
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt);
                plain[value] = copy;
                for (Type t = vt; t != null && t != typeof(object); t = t.BaseType)
                {
                    // Every field is copied here, NonSerialized ones included, and a value that
                    // can't be copied is shared with the original; Unity's copy skips
                    // non-serialized fields.
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object inner;
                        if (TryCopyValue(f.GetValue(value), map, plain, out inner))
                            f.SetValue(copy, inner);
                        else
                            f.SetValue(copy, f.GetValue(value));
                    }
                }
                copied = copy;
                return true;
            }
            // a plain class Unity can't serialize: the copy keeps its own, as Unity's copy does
            return false;
        }
    }
}
