// Stand-in of Unity's engine: SendMessage by method name (every script of the
// object, public or private methods, zero or one parameter; a receiver's exception is logged).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>Methods of that name with at most one parameter, most derived class first.</summary>
        private static MethodInfo[] Candidates(Type type, string name)
        {
            MethodInfo[] found;
            if (s_Cache.TryGetValue((type, name), out found))
                return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                        list.Add(m);
                }
            }
            found = list.ToArray();
            s_Cache[(type, name)] = found;
            return found;
        }

        /// <summary>
        /// The method a message reaches on one script: with a value, a one-parameter method that takes it
        /// is preferred, then a parameterless one; without a value, a parameterless one, then a
        /// one-parameter one (which gets the parameter type's default).
        /// </summary>
        internal static MethodInfo FindMethod(Type type, string name, object value, bool hasValue)
        {
            MethodInfo[] candidates = Candidates(type, name);
            if (hasValue)
            {
                foreach (MethodInfo m in candidates)
                {
                    ParameterInfo[] p = m.GetParameters();
                    if (p.Length == 1 && Accepts(p[0].ParameterType, value))
                        return m;
                }
            }
            foreach (MethodInfo m in candidates)
            {
                if (m.GetParameters().Length == 0)
                    return m;
            }
            if (!hasValue)
            {
                foreach (MethodInfo m in candidates)
                    return m;
            }
            return null;
        }

        private static bool Accepts(Type parameterType, object value)
        {
            if (value == null)
                return !parameterType.IsValueType || Nullable.GetUnderlyingType(parameterType) != null;
            return parameterType.IsInstanceOfType(value);
        }

        private static object[] Arguments(MethodInfo m, object value)
        {
            ParameterInfo[] p = m.GetParameters();
            if (p.Length == 0)
                return null;
            Type pt = p[0].ParameterType;
            if (value == null && pt.IsValueType)
                return new object[] { Activator.CreateInstance(pt) };
            return new object[] { value };
        }

        /// <summary>Delivers to the scripts of one object; returns whether any received it.</summary>
        private static bool Deliver(GameObject go, string methodName, object value, bool hasValue)
        {
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed)
                    continue;
                MethodInfo m = FindMethod(mb.GetType(), methodName, value, hasValue);
                if (m == null)
                    continue;
                received = true;
                try
                {
                    m.Invoke(mb, Arguments(m, value));
                }
                catch (TargetInvocationException e)
                {
                    Exception inner = e.InnerException ?? e;
                    Debug.LogError("SendMessage " + methodName + " to " + go.name + " failed: " + inner);
                }
                catch (Exception e)
                {
                    Debug.LogError("SendMessage " + methodName + " to " + go.name + " failed: " + e);
                }
            }
            return received;
        }

        internal static void Send(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            if (Object.IsNull(go) || methodName == null)
                return;
            bool received = false;
            if (go.activeInHierarchy && !go.m_IsAsset)
                received = Deliver(go, methodName, value, hasValue);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
