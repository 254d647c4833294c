/*
 * Controls a card's mask and its win or lose marker; all three start hidden, and SetMarker always
 * shows exactly one marker.
 */
using UnityEngine;

public class CardMaskUI : MonoBehaviour 
{
    public GameObject Mask;
    public GameObject WinMarker;
    public GameObject LoseMarker;

	// Use this for initialization
	void Start () 
    {
        Hide();
	}

    public void Hide()
    {
        Mask.SetActive(false);
        WinMarker.SetActive(false);
        LoseMarker.SetActive(false);
    }

    public void SetMask(bool On)
    {
        Mask.SetActive(On);

        // Turning the mask off also clears both markers, while turning it on leaves them as they
        // were.
        if (!On)
        {
            WinMarker.SetActive(false);
            LoseMarker.SetActive(false);
        }
    }

    public void SetMarker(bool Win)
    {
        if (Win)
        {
            WinMarker.SetActive(true);
            LoseMarker.SetActive(false);
        }
        else
        {
            WinMarker.SetActive(false);
            LoseMarker.SetActive(true);
        }
    }
}
