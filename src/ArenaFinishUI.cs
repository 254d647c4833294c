/*
 * Shows the two forge scores and their sum. The labels are rewritten every frame from the public
 * Score1 and Score2 fields, so values set by other code appear on the next frame.
 */
using UnityEngine;
using EntityLibrary;


public class ArenaFinishUI : MonoBehaviour {

    public UILabel Score1Label;
    public UILabel Score2Label;  
    public UILabel TotalScoreLabel;

    public int     Score1;
    public int     Score2;
		
    void Start()
    {     
    
    }
	
	void Update () 
	{
        UpdateUI();       
	}

    /// <summary>
    /// Returns null when UIHelper finds no object named ArenaForgeFinishUI under the camera.
    /// </summary>
    static public ArenaFinishUI GetInstance()
    {
        GameObject prefab = UIHelper.GetPrefabInCamera("ArenaForgeFinishUI");
        if (prefab == null)
        {
            return null;
        }

        ArenaFinishUI ArenaFinishUIObj = prefab.GetComponent<ArenaFinishUI>();

        return ArenaFinishUIObj;
    }    
    
    private void UpdateUI()
    {
        Score1Label.text  = Score1.ToString();
        Score2Label.text  = Score2.ToString();
        // The total is computed at display time; for example, 30 and 45 show 75.
        TotalScoreLabel.text = (Score1+Score2).ToString();
    }
    
    public void OnQuit()
    {
        UIHelper.DestroyObject(gameObject);
        ArenaUISystem.GetInstance().OpenArenaUI();  
        // The flag is set after the arena UI is reopened.
        ArenaUI.SwitchToForgeArena = true;         
    } 
}   
