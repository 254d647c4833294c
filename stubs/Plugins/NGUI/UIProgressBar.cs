// Stand-in for NGUI's UIProgressBar, UISlider and UIScrollBar: a value from 0 to 1. A change runs
// onChange, as a finger moving the thumb would.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    public List<EventDelegate> onChange = new List<EventDelegate>();

    float mValue = 1f;
    float mAlpha = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v) return;
            mValue = v;
            EventDelegate.Execute(onChange);
        }
    }

    public float alpha
    {
        get { return mAlpha; }
        set { mAlpha = value; }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
}
