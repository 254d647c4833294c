// Stand-in for NGUI's UIWidgetContainer, UIButtonColor and UIButton. A click (NGUI's OnClick message)
// runs the button's onClick list.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}

public class UIButtonColor : UIWidgetContainer
{
    Color mDefaultColor = Color.white;

    public Color defaultColor
    {
        get { return mDefaultColor; }
        set { mDefaultColor = value; }
    }
}

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    string mNormalSprite;

    public string normalSprite
    {
        get { return mNormalSprite; }
        set { mNormalSprite = value; }
    }

    void OnClick()
    {
        if (enabled) EventDelegate.Execute(onClick);
    }
}
