// Stand-in for NGUI's EventDelegate: a call target kept in the lists that buttons, toggles, inputs,
// sliders and tweens run. Either a C# callback, or a (MonoBehaviour target, method name) pair as the
// inspector makes it, resolved by reflection when run.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    MonoBehaviour mTarget;
    string mMethodName;
    Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    /// <summary>Runs the callback, or the target's method of that name (public or not, no parameters).</summary>
    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        if (mTarget != null && !string.IsNullOrEmpty(mMethodName))
        {
            for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo mi = t.GetMethod(mMethodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
                if (mi != null)
                {
                    mi.Invoke(mTarget, null);
                    return true;
                }
            }
            Debug.LogError("EventDelegate: " + mTarget.GetType() + " has no method " + mMethodName + "()");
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
