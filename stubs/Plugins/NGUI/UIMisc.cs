// Stand-in for NGUI's UIAnchor (the screen side a widget keeps to), UIPlayTween (which tween target a
// trigger plays) and UISpriteAnimation (cycles a sprite through the atlas sprites named with a prefix).
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    // NGUI's order: table data gives the side as its number.
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center,
    }

    public Side side = Side.Center;
}

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public Direction playDirection = Direction.Forward;
    public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
}

public class UISpriteAnimation : MonoBehaviour
{
    /// <summary>
    /// The rate is fixed at 30 frames a second here and the animation always loops, unlike NGUI's
    /// UISpriteAnimation, which has a settable framesPerSecond (30 by default) and a loop switch.
    /// </summary>
    const float FramesPerSecond = 30f;

    string mPrefix = "";
    [System.NonSerialized] List<string> mNames = new List<string>();
    [System.NonSerialized] UISprite mSprite;
    [System.NonSerialized] int mIndex = 0;
    [System.NonSerialized] float mDelta = 0f;

    public string namePrefix
    {
        get { return mPrefix; }
        set
        {
            if (mPrefix == value) return;
            mPrefix = value;
            RebuildSpriteList();
        }
    }

    void Start()
    {
        RebuildSpriteList();
    }

    void Update()
    {
        if (mSprite == null || mNames.Count < 2) return;
        mDelta += Time.deltaTime;
        float rate = 1f / FramesPerSecond;
        while (mDelta >= rate)
        {
            mDelta -= rate;
            mIndex = (mIndex + 1) % mNames.Count;
            mSprite.spriteName = mNames[mIndex];
        }
    }

    void RebuildSpriteList()
    {
        mSprite = GetComponent<UISprite>();
        mNames.Clear();
        mIndex = 0;
        mDelta = 0f;
        if (mSprite == null || mSprite.atlas == null) return;
        foreach (UISpriteData sprite in mSprite.atlas.spriteList)
        {
            if (sprite != null && (string.IsNullOrEmpty(mPrefix) || sprite.name.StartsWith(mPrefix))) mNames.Add(sprite.name);
        }
        mNames.Sort(string.CompareOrdinal);
    }
}
