// Stand-in for NGUI's EventDelegate: a call target kept in the lists that buttons, toggles, inputs,
// sliders and tweens run. Either a C# callback, or a (MonoBehaviour target, method name, parameter objects)
// set as the inspector makes it (a prefab's "call" line), resolved by reflection when run.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    MonoBehaviour mTarget;
    string mMethodName;
    UnityEngine.Object[] mParameters;
    Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName, UnityEngine.Object[] parameters)
    {
        mTarget = target;
        mMethodName = methodName;
        mParameters = parameters;
    }

    /// <summary>Runs the callback, or the target's method of that name (public or not) with the parameter objects.</summary>
    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        if (mTarget != null && !string.IsNullOrEmpty(mMethodName))
        {
            object[] args = mParameters ?? new object[0];
            for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name == mMethodName && mi.GetParameters().Length == args.Length)
                    {
                        mi.Invoke(mTarget, args);
                        return true;
                    }
                }
            }
            Debug.LogError("EventDelegate: " + mTarget.GetType() + " has no method " + mMethodName + " taking " + args.Length + " parameters");
        }
        return false;
    }

    bool Is(Callback callback)
    {
        return mCallback != null && mCallback.Equals(callback);
    }

    /// <summary>Runs every delegate of the list in order. A handler may change the list while it runs.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; ++i)
        {
            EventDelegate del = list[i];
            if (del != null) del.Execute();
        }
    }

    /// <summary>Appends the callback unless the list already holds it.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i] != null && list[i].Is(callback)) return list[i];
        }
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i] != null && list[i].Is(callback))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}
