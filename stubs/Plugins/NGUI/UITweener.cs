// Stand-in for NGUI's UITweener and its TweenAlpha, TweenPosition and TweenScale: a value moved from
// `from` to `to` over `duration` seconds (after `delay`), in the direction last played. While enabled
// it advances every Update by Time.deltaTime; at the end it stops (disables itself), runs onFinished
// and then sends callWhenFinished to eventReceiver.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    /// <summary>
    /// Only two of NGUI's easing methods are defined here. NGUI's own enum also has EaseIn, EaseOut
    /// and the bounce methods, and uses the same value 3 for EaseInOut.
    /// </summary>
    public enum Method
    {
        Linear = 0,
        EaseInOut = 3,
    }

    public Method method = Method.Linear;
    public float delay = 0f;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    [HideInInspector] public GameObject eventReceiver;
    [HideInInspector] public string callWhenFinished;

    [System.NonSerialized] bool mStarted = false;
    [System.NonSerialized] float mStartTime = 0f;
    [System.NonSerialized] float mDirection = 1f;
    [System.NonSerialized] float mFactor = 0f;

    float amountPerDelta
    {
        get { return (duration > 0f ? 1f / duration : 1000f) * mDirection; }
    }

    void Update()
    {
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = Time.time + delay;
        }
        if (Time.time < mStartTime) return;

        // Scaled game time always drives the tween here, so Time.timeScale slows or stops it.
        // NGUI's tweener has an ignoreTimeScale setting, on by default, that runs it on real time
        // instead.
        mFactor += amountPerDelta * Time.deltaTime;
        // Every tween here plays once and stops at whichever end it reaches. NGUI's style setting
        // for looping and ping-pong play is not in this stub.
        if (mFactor > 1f || mFactor < 0f)
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
        else Sample(mFactor, false);
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        onFinished.Clear();
        EventDelegate.Add(onFinished, del);
    }

    public void AddOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Add(onFinished, del);
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    /// <summary>Back to the start of the direction last played (0 forward, 1 in reverse), value written.</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    void Sample(float factor, bool isFinished)
    {
        float val = factor;
        if (method == Method.EaseInOut)
        {
            const float pi2 = Mathf.PI * 2f;
            val = val - Mathf.Sin(val * pi2) / pi2;
        }
        OnUpdate(val, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>The tween of that type on the object (added if missing), restarted from 0 over `duration`.</summary>
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.enabled = true;
        return comp;
    }

    /// <summary>Begin with no time to run: the end value at once, and stopped.</summary>
    protected void FinishAtOnce()
    {
        Sample(1f, true);
        enabled = false;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    float value
    {
        get
        {
            UIRect rect = GetComponent<UIRect>();
            return rect != null ? rect.alpha : 1f;
        }
        set
        {
            UIRect rect = GetComponent<UIRect>();
            if (rect != null) rect.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f) comp.FinishAtOnce();
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
        comp.from = comp.transform.localPosition;
        comp.to = pos;
        if (duration <= 0f) comp.FinishAtOnce();
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
        comp.from = comp.transform.localScale;
        comp.to = scale;
        if (duration <= 0f) comp.FinishAtOnce();
        return comp;
    }
}
