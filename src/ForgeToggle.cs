/*
 * Switches one set of objects on and another off and restacks background widgets, either on click
 * or once on the next frame when ToggleOnceAtUpdate is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class ForgeToggle : MonoBehaviour 
{
    public bool ToggleOnceAtUpdate = false;

    public List<GameObject> ActiveGameObjectList = new List<GameObject>();

    public List<GameObject> DeactiveGameObjectList = new List<GameObject>();

    public List<UIWidget> BackgroundWidgetOrderList = new List<UIWidget>();

	// Use this for initialization
	void Start () 
    {
	}

    void OnClick()
    {
        Toggle();
    }

    public void Toggle()
    {
        for (int i = 0; i < ActiveGameObjectList.Count; i++)
        {
            if (ActiveGameObjectList[i] != null)
                ActiveGameObjectList[i].SetActive(true);
        }

        for (int i = 0; i < DeactiveGameObjectList.Count; i++)
        {
            if (DeactiveGameObjectList[i] != null)
                DeactiveGameObjectList[i].SetActive(false);
        }

        // Depth follows list order: entries get 0, -1, -2 and so on, so the first widget is drawn
        // above the rest; null entries keep their depth but still use up an index.
        for (int i = 0; i < BackgroundWidgetOrderList.Count; i++)
        {
            if (BackgroundWidgetOrderList[i] != null)
                BackgroundWidgetOrderList[i].depth = i * -1;
        }
    }

	// Update is called once per frame
	void Update () 
    {
        if (ToggleOnceAtUpdate)
        {
            Toggle();
            ToggleOnceAtUpdate = false;
        }
    }
}
