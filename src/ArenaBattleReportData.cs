/*
 * Shows one battle report row. It looks up a BattleReport by ReportID through ArenaDataBridge,
 * shows the report's Info text, and shows the revenge button only when the report allows revenge.
 */
using UnityEngine;

public class ArenaBattleReportData : MonoBehaviour
{
    public UILabel ReportLable;
    public GameObject RevengeButton;

    public int ReportID;
    private BattleReport TargetReport = null;

    /// <summary>
    /// Looks the report up once and caches it; a null lookup is tried again on the next call.
    /// </summary>
    public BattleReport GetBattleReport()
    {
        if (TargetReport == null)
        {
            TargetReport = ArenaDataBridge.GetInstance().GetBattleReport(ReportID);
        }
        return TargetReport;
    }

    // Use this for initialization
    void Start()
    {

    }

    public void ShowUI()
    {
        TargetReport = ArenaDataBridge.GetInstance().GetBattleReport(ReportID);



        if (TargetReport != null)
        {
            ReportLable.text = GetBattleMessage(TargetReport);
            RevengeButton.SetActive(TargetReport.Revenge);
        }
        else
        {
            ReportLable.text = string.Empty;
            RevengeButton.SetActive(false);
        }
    }

    private string GetBattleMessage(BattleReport Report)
    {
		return Report.Info;
    }
}
