/*
 * Shows the time until the forge race ends as hours, minutes and seconds, updated every frame.
 */
using System;
using UnityEngine;
using EntityLibrary;

public class  ForgeCountDown : MonoBehaviour
{
    public UILabel CountDownLabel;
		
	void Update()
    {       
        TimeSpan Delta = GameClient.GetGameClient().GetForgeEndTime();
        if (Delta.TotalSeconds > 0)
        {
            // Days are folded into hours. For example, 1 day, 2 hours, 3 minutes and 4 seconds
            // shows 26:03:04, and the 00 format is only a minimum width, so 100 hours shows 100.
            CountDownLabel.text = string.Format("{0:00}:{1:00}:{2:00}",
                                                Delta.Hours + (Delta.Days * 24),
                                                Delta.Minutes,
                                                Delta.Seconds);
        }
        else
        {
            // Zero or negative time shows all zeros.
            CountDownLabel.text = "00:00:00";
        }        
	}
}
