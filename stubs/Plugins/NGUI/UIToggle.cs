// Stand-in for NGUI's UIToggle: an on/off button, optionally one of a group where only one is on.
// Until its Start, `value` reads and writes startsActive; Start applies it. After that a change runs
// onChange, and turning one on turns off the others of its (non-zero) group. While a toggle's onChange runs,
// `current` is that toggle, and a change made from inside it runs no onChange of its own.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    /// <summary>The enabled toggles.</summary>
    public static BetterList<UIToggle> list = new BetterList<UIToggle>();

    /// <summary>The toggle whose onChange is running, else null.</summary>
    public static UIToggle current;

    public int group = 0;
    public bool startsActive = false;
    public bool optionCanBeNone = false;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [System.NonSerialized] bool mIsActive = true;
    [System.NonSerialized] bool mStarted = false;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) startsActive = value;
            else if (group == 0 || value || optionCanBeNone) Set(value);
        }
    }

    public static UIToggle GetActiveToggle(int group)
    {
        for (int i = 0; i < list.size; ++i)
        {
            UIToggle toggle = list[i];
            if (toggle != null && toggle.group == group && toggle.mIsActive) return toggle;
        }
        return null;
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    void Start()
    {
        mStarted = true;
        mIsActive = !startsActive;
        Set(startsActive);
    }

    void OnClick()
    {
        if (enabled) value = !value;
    }

    void Set(bool state)
    {
        if (!mStarted)
        {
            // Not started yet: it will start in this state.
            mIsActive = state;
            startsActive = state;
            return;
        }
        if (mIsActive == state) return;

        if (group != 0 && state)
        {
            UIToggle[] others = new UIToggle[list.size];
            for (int i = 0; i < list.size; ++i) others[i] = list[i];
            foreach (UIToggle other in others)
            {
                if (other != this && other != null && other.group == group) other.Set(false);
            }
        }
        mIsActive = state;
        if (current != null) return;
        current = this;
        EventDelegate.Execute(onChange);
        current = null;
    }
}
