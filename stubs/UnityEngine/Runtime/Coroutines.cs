// Stand-in of Unity's engine: the coroutine scheduler behind MonoBehaviour.StartCoroutine.
// A coroutine runs at once up to its first yield; after that it resumes in a later frame's coroutine
// phase once what it yielded is done: null (next frame), WaitForSeconds (scaled time), WWW and
// AsyncOperation (isDone), Coroutine (finished). A yielded IEnumerator runs nested, at once.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Waiting;
        internal int m_WaitFrame;
        internal float m_WaitUntil;
        internal bool m_Done;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    internal static class Coroutines
    {
        private static readonly List<Coroutine> s_Running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                return null;
            if (Object.IsNull(owner) || owner.gameObject.m_IsAsset || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (Object.IsNull(owner) ? "null" : owner.name) + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_Owner = owner;
            co.m_Stack.Push(routine);
            s_Running.Add(co);
            Advance(co);
            return co;
        }

        private static void Finish(Coroutine co)
        {
            co.m_Done = true;
            co.m_Stack.Clear();
            co.m_Waiting = null;
            s_Running.Remove(co);
        }

        /// <summary>Runs the coroutine until it yields something to wait for, or ends.</summary>
        private static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.m_Done)
                    return;
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0)
                    {
                        Finish(co);
                        ResumeWaitersOf(co);
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Waiting = current;
                co.m_WaitFrame = Time.frameCount;
                WaitForSeconds wait = current as WaitForSeconds;
                if (wait != null)
                    co.m_WaitUntil = Time.time + wait.m_Seconds;
                return;
            }
        }

        /// <summary>A coroutine that yielded this one goes on as soon as it ends (from the next frame on).</summary>
        private static void ResumeWaitersOf(Coroutine done)
        {
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (!co.m_Done && ReferenceEquals(co.m_Waiting, done) && co.m_WaitFrame < Time.frameCount)
                    Advance(co);
            }
        }

        private static bool IsReady(Coroutine co)
        {
            object w = co.m_Waiting;
            if (w == null)
                return true;
            if (w is WaitForSeconds)
                return Time.time >= co.m_WaitUntil;
            WWW www = w as WWW;
            if (www != null)
                return www.isDone;
            AsyncOperation op = w as AsyncOperation;
            if (op != null)
                return op.isDone;
            Coroutine other = w as Coroutine;
            if (other != null)
                return other.m_Done;
            // Any other yielded value resumes in the next frame, as null does. Unity resumes after
            // WaitForEndOfFrame at the end of the same frame and after WaitForFixedUpdate in the
            // physics step.
            return true;
        }

        /// <summary>The coroutine phase of a frame: resumes each coroutine whose wait is over.</summary>
        internal static void ResumeAll()
        {
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (co.m_Done)
                    continue;
                if (Object.IsNull(co.m_Owner) || !co.m_Owner.gameObject.activeInHierarchy)
                {
                    Finish(co);
                    continue;
                }
                if (co.m_WaitFrame >= Time.frameCount || !IsReady(co))
                    continue;
                Advance(co);
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            if (s_Running.Count == 0)
                return;
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (ReferenceEquals(co.m_Owner, owner))
                    Finish(co);
            }
        }
    }
}
