// Stand-in for the iTween animation library (iTween, iTweenEvent). MoveTo walks an object along a
// path at an even speed over the time given (the ease is linear), then sends the "oncomplete"
// message to "oncompletetarget" (the moved object when none is given).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
    }

    [System.NonSerialized] Vector3[] mPoints;
    [System.NonSerialized] float[] mLengths;
    [System.NonSerialized] float mTotalLength;
    [System.NonSerialized] float mTime;
    [System.NonSerialized] float mElapsed;
    [System.NonSerialized] GameObject mCompleteTarget;
    [System.NonSerialized] string mOnComplete;
    [System.NonSerialized] bool mRunning;

    /// <summary>Arguments as name/value pairs: Hash("time", 2f, "oncomplete", "Done").</summary>
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0)
        {
            Debug.LogError("iTween.Hash: needs name/value pairs");
            return null;
        }
        Hashtable hash = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length; i += 2) hash.Add(args[i], args[i + 1]);
        return hash;
    }

    /// <summary>
    /// Moves target (world position) from where it is through every point of "path" (Vector3[] or
    /// Transform[], read now) in "time" seconds. A move already running on target is stopped.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        foreach (iTween running in target.GetComponents<iTween>())
        {
            running.mRunning = false;
            Destroy(running);
        }

        Vector3[] path = null;
        if (args["path"] is Vector3[])
        {
            path = (Vector3[])args["path"];
        }
        else if (args["path"] is Transform[])
        {
            Transform[] nodes = (Transform[])args["path"];
            path = new Vector3[nodes.Length];
            for (int i = 0; i < nodes.Length; i++) path[i] = nodes[i].position;
        }
        if (path == null) path = new Vector3[0];

        iTween tween = target.AddComponent<iTween>();
        tween.mPoints = new Vector3[path.Length + 1];
        tween.mPoints[0] = target.transform.position;
        Array.Copy(path, 0, tween.mPoints, 1, path.Length);
        tween.mLengths = new float[path.Length];
        tween.mTotalLength = 0f;
        for (int i = 0; i < path.Length; i++)
        {
            tween.mLengths[i] = Vector3.Distance(tween.mPoints[i], tween.mPoints[i + 1]);
            tween.mTotalLength += tween.mLengths[i];
        }
        tween.mTime = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        GameObject completeTarget = args["oncompletetarget"] as GameObject;
        tween.mCompleteTarget = completeTarget != null ? completeTarget : target;
        tween.mOnComplete = args["oncomplete"] as string;
        tween.mElapsed = 0f;
        tween.mRunning = true;
    }

    void Update()
    {
        if (!mRunning) return;
        mElapsed += Time.deltaTime;
        float t = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
        transform.position = PointAt(t * mTotalLength);
        if (t < 1f) return;

        mRunning = false;
        Destroy(this);
        if (!string.IsNullOrEmpty(mOnComplete) && mCompleteTarget != null)
            mCompleteTarget.SendMessage(mOnComplete, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The point that far along the path.</summary>
    Vector3 PointAt(float distance)
    {
        for (int i = 0; i < mLengths.Length; i++)
        {
            if (distance <= mLengths[i] && mLengths[i] > 0f)
                return Vector3.Lerp(mPoints[i], mPoints[i + 1], distance / mLengths[i]);
            distance -= mLengths[i];
        }
        return mPoints[mPoints.Length - 1];
    }
}

/// <summary>iTween's inspector-made tween (a component); the game only holds it in a field.</summary>
public class iTweenEvent : MonoBehaviour
{
}
