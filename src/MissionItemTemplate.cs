/*
 * Draws one row of the mission panel for a single sub-mission: its name, progress count, pay cost
 * and finished or unfinished state. MissionUI clones this row and calls
 * OnShowMissionItemTemplateUI with the mission ID, the slot index and the sub-mission table ID,
 * then calls UpdateUI to redraw it from GameClient's current mission data. The pay button turns
 * the slot index into a pay type and passes the payment on to the town's MissionUI.
 */
using UnityEngine;
using EntityLibrary;
/// <summary>
/// MissionItemTemplate
/// </summary>
public class MissionItemTemplate : QuamezoItemUI
{
    public const string LOG_SCOPE = "MissionItemTemplate:";

	#region Member
    /// <summary>
    /// Public but hidden in the Inspector; MissionUI reads this and m_MissionDataID to match
    /// existing rows to the sub-missions it wants.
    /// </summary>
    [HideInInspector]
	public int m_SubMissionID;
    [HideInInspector]
    public int m_MissionDataID;
    /// <summary>
    /// Position in MissionData.SubMission; it also selects the pay type in OnClickPayUIButton.
    /// </summary>
    int m_SubMissionIndex;

    public UILabel m_PayCountUILabel;
    public UILabel m_FinishCountUILabel;
    public UILabel m_ContentUILabel;
    public GameObject m_NoFinish;
    public GameObject m_Finish;
	#endregion

	#region Unity
	// Use this for initialization
	void Start () 
	{
	}
	#endregion

    public override void InitByAwake()
    {

    }

    static bool m_IsShowLog = false;
    public override bool CheckGameObject()
    {
        string strMsg = LOG_SCOPE;
        if (m_IsShowLog) Debug.Log(strMsg);
        if (!m_PayCountUILabel || !m_FinishCountUILabel || !m_ContentUILabel )
        {
            Debug.LogError(strMsg + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
        return true;
    }
    public override bool CheckData()
    {
        string strMsg = LOG_SCOPE;
        if (m_IsShowLog) Debug.Log(strMsg);
        // Zero means no mission is assigned yet, so a row that OnShowMissionItemTemplateUI has not
        // set up fails every check.
        if (m_MissionDataID == 0)
        {
            Debug.LogError(strMsg + "Data == null");
            return false;
        }
        return true;
    }
    public override void DefaultUI()
    {
        string strMsg = LOG_SCOPE;
        if (m_IsShowLog) Debug.Log(strMsg);
        if (!CheckGameObject())
            return;
        
        m_PayCountUILabel.text = string.Empty;
        m_FinishCountUILabel.text = string.Empty;
        m_ContentUILabel.text = string.Empty;

        m_NoFinish.SetActive(false);
        m_Finish.SetActive(false);
    }
    public override void DefaultParameter()
    {
    }

    public void OnShowMissionItemTemplateUI(int MDataID, int SubMissionIndex, int SubMissionDataID)
    {
        string strMsg = "MissionItemTemplate:OnShowMissionItemTemplateUI, ";
        // Checks mission data, then the sub-mission slot, then the table entry; any failure clears
        // the row and leaves the stored IDs unchanged.
        APIResult.MissionData MissionData = GameClient.GetGameClient().GetMissionData(MDataID);
        if (MissionData == null)
        {
            Debug.LogError(strMsg + "MData == null");
            DefaultUI();
            return;
        }
        // SubMissionIndex must lie within the SubMission array.
        if (MissionData.SubMission[SubMissionIndex] == null)
        {
            Debug.LogError(strMsg + "SubMission == null");
            DefaultUI();
            return;
        }
        if (TableManager.GetSubMissionTemplate((uint)SubMissionDataID) == null)
        {
            Debug.LogError(strMsg + "SubMissionTemplate == null");
            DefaultUI();
            return;
        }
        // The IDs are stored only after all three lookups have succeeded.
        m_MissionDataID = MDataID;
        m_SubMissionIndex = SubMissionIndex;
        m_SubMissionID = SubMissionDataID;
        if (!IsCheckSuccess(true)) return;
        ReflashUI();
    }

    public void UpdateUI()
    {
        string strMsg = "MissionItemTemplate:OnShowMissionItemTemplateUI, ";
        if (m_IsShowLog) Debug.Log(strMsg + "m_MissionDataID:" + m_MissionDataID + ", m_SubMissionIndex:" + m_SubMissionIndex + ", m_SubMissionID:" + m_SubMissionID);
        if (!IsCheckSuccess(true)) return;
        ReflashUI();
    }

    public void OnClickPayUIButton()
    {
        string strMsg = "MissionItemTemplate:OnClickPayUIButton, ";
        if (m_IsShowLog) Debug.Log(strMsg);
        if (!IsCheckSuccess(true)) return;
        // Maps index 0 to ESMPT_1 through index 3 to ESMPT_4; any other index keeps ESMPT_1.
        GameClient.ESubMissionPayType payType = GameClient.ESubMissionPayType.ESMPT_1;
        if (m_SubMissionIndex == 0)
            payType = GameClient.ESubMissionPayType.ESMPT_1;
        else if (m_SubMissionIndex == 1)
            payType = GameClient.ESubMissionPayType.ESMPT_2;
        else if (m_SubMissionIndex == 2)
            payType = GameClient.ESubMissionPayType.ESMPT_3;
        else if (m_SubMissionIndex == 3)
            payType = GameClient.ESubMissionPayType.ESMPT_4;
        TownStage.GetInstance().m_MissionUI.OnMissionPayAPI(m_MissionDataID, payType);
    }

    void ReflashUI()
    {
        string strMsg = LOG_SCOPE;
        if (m_IsShowLog) Debug.Log(strMsg);

        // Looks up the data again on each redraw, so the row shows the latest client data,
        // provided the stored IDs still resolve.
        APIResult.MissionData MissionData = GameClient.GetGameClient().GetMissionData(m_MissionDataID);
        APIResult.SubMission SubMission = MissionData.SubMission[m_SubMissionIndex];
        SubMissionTemplate SubData = TableManager.GetSubMissionTemplate((uint)m_SubMissionID);

        m_ContentUILabel.text = SubData.Name;

        // A Pay value of 1 shows the row as finished whatever the count.
        if (SubMission.Pay == 1)
        {
            m_NoFinish.SetActive(false);
            m_Finish.SetActive(true);
        }
        else
        {
            // Example: Num 5 with RequireNum 5 shows finished, while Num 3 shows "3/5" with the
            // pay cost; the finished branches leave the count labels' previous text in place.
            if (SubMission.Num >= SubData.RequireNum)
            {
                m_NoFinish.SetActive(false);
                m_Finish.SetActive(true);
            }
            else
            {
                m_NoFinish.SetActive(true);
                m_Finish.SetActive(false);

                m_PayCountUILabel.text = SubData.PayNum.ToString();
                m_FinishCountUILabel.text = SubMission.Num + "/" + SubData.RequireNum;
            }
        }
    }
}
