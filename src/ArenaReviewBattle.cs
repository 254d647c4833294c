/*
 * On click, reads RevengeID from the parent row's battle report, sets ArenaUI's review flag,
 * closes the arena UI, and passes that ID to ArenaUISystem.BattleRecord.
 */
using UnityEngine;
using EntityLibrary;

public class ArenaReviewBattle: MonoBehaviour {  
		
	private void OnClick()
	{
        int ReportID = transform.parent.gameObject.GetComponent<ArenaBattleReportData>().GetBattleReport().RevengeID;
		ArenaUI.ShowReview = true;
		ArenaUI.Instance.Close();
        Debug.Log("ArenaReviewBattle " + ReportID);
        ArenaUISystem.GetInstance().BattleRecord(ReportID);
    }


}
