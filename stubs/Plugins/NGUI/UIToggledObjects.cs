// Stand-in for NGUI's UIToggledObjects: set on a UIToggle's object in a prefab (the game code never names it),
// it follows that toggle: each change of the toggle sets the objects of `activate` active with the toggle's
// state and those of `deactivate` to the opposite (the weapon collection's kind and star tabs, the lobby's team tabs).
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate;
    public List<GameObject> deactivate;

    void Awake()
    {
        UIToggle toggle = GetComponent<UIToggle>();
        if (toggle != null)
            EventDelegate.Add(toggle.onChange, Toggle);
    }

    public void Toggle()
    {
        if (!enabled)
            return;
        bool value = GetComponent<UIToggle>().value;
        if (activate != null)
            foreach (GameObject go in activate)
                if (go != null)
                    go.SetActive(value);
        if (deactivate != null)
            foreach (GameObject go in deactivate)
                if (go != null)
                    go.SetActive(!value);
    }
}
