/*
 * Filters the battle report rows under this grid by outcome and restripes the visible ones. Start
 * caches the UIGrid and the ArenaBattleReportData components of the child rows, then shows all of
 * them. ShowWin, ShowLose and ShowAll re-run the filter over that cached array: they switch each
 * row on or off, alternate the background sprite among the visible rows, reset the scroll bar and
 * reposition the grid.
 */
using UnityEngine;
using System;
using EntityLibrary;

public class ArenaBattleReportGrid : MonoBehaviour
{
    private const string BG_SPRITE_01 = "Athletics_09";
    private const string BG_SPRITE_02 = "Athletics_86";

    private enum EFilterType
    {
        EFT_ALL,
        EFT_WIN,
        EFT_LOSE
    };

    public UIScrollBar               ScrollBar;    
    /// <summary>
    /// Filled once in Start, so the Show methods need Start to have run. GetComponentsInChildren
    /// without includeInactive skips rows that are inactive at that moment.
    /// </summary>
    private ArenaBattleReportData[]  m_AllReportData = null;
    private UIGrid				     m_Grid;
		
    /// <summary>
    /// A row whose report is null fails every filter, ShowAll included, so it is always hidden.
    /// </summary>
    private bool FilterReport(ArenaBattleReportData ReportData,EFilterType Type)
    {
        if (ReportData.GetBattleReport() == null)
        {
            return false;
        }
        if ( EFilterType.EFT_ALL == Type )
        {
            return true;
        }
        if ((EFilterType.EFT_WIN == Type)&&(true == ReportData.GetBattleReport().Win))
        {
            return true;
        }
        if ((EFilterType.EFT_LOSE == Type)&&(false == ReportData.GetBattleReport().Win))
        {
            return true;
        }
        return false;
    }
    
    private void FilterAllReport(EFilterType FilterType)
    {
        int Index = 0;
        for(int i=0;i<m_AllReportData.Length;i++)
        {
            if(true == FilterReport(m_AllReportData[i],FilterType))
            {
                // Index counts only the rows shown, so the stripes alternate with no gaps. If rows
                // 0 and 2 match and row 1 does not, they get sprites 01 and 02.
                if ( Index % 2 == 0 )
                {
                    m_AllReportData[i].GetComponent<UISprite>().spriteName = BG_SPRITE_01;                  
                }
                else
                {
                    m_AllReportData[i].GetComponent<UISprite>().spriteName = BG_SPRITE_02;
                }
                m_AllReportData[i].gameObject.SetActive(true);
                m_AllReportData[i].ShowUI();
                Index++;
            }
            else
            {
                m_AllReportData[i].gameObject.SetActive(false);
            }
        }
        ScrollBar.value = 0f;
        // Reposition runs after the activation changes, so the grid lays out the current set of
        // visible rows.
        m_Grid.Reposition();
    }
    public void ShowWin()
    {
        FilterAllReport(EFilterType.EFT_WIN);
    }
    public void ShowLose()
    {
        FilterAllReport(EFilterType.EFT_LOSE);
    }
    public void ShowAll()
    {
        FilterAllReport(EFilterType.EFT_ALL);
    }

    void Start()
    {
        m_Grid = GetComponent<UIGrid>();       		
		m_AllReportData = GetComponentsInChildren<ArenaBattleReportData>();

        ShowAll();
    }
   
    void Update()
    {
               
    }

}
