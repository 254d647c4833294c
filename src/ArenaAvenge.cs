/*
 * Starts a revenge battle from a clicked battle report row, using the RevengeID of the report on
 * its parent object.
 */
using UnityEngine;

public class ArenaAvenge : MonoBehaviour 
{
    void OnClick()
    {
        int ReportID = transform.parent.gameObject.GetComponent<ArenaBattleReportData>().GetBattleReport().RevengeID;
        ArenaUI.Instance.Close();
		
		Debug.Log("ArenaAvenge Click "+ReportID);
        ArenaUISystem.GetInstance().BattleRevenge(ReportID);
    }
}
