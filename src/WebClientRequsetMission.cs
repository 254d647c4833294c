/*
 * Sends mission requests and keeps the client's copy of mission progress in step with results the
 * server confirms. MissionInfo loads the mission list, and MissionGet creates local data for one
 * mission. MissionPay marks sub-mission slots as paid and deducts gold. MissionReward grants the
 * table rewards, deducts materials for slots not yet paid, then resets that mission's data. The
 * pay and reward handlers meet at the per-slot Pay flags read from GameClient's mission data: a
 * slot already paid is skipped when MissionReward deducts materials.
 */
using System;
using UnityEngine;
using Hashtable = System.Collections.Hashtable;

public class MissionGetWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "MissionGet";

    private uint m_MissionPathTemplateID = 0;

    public APIResult.MissionGet m_Result = null;

    public MissionGetWebClientRequest(uint MissionPathTemplateID)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_MissionGet;

        // The ID is kept for OnSuccess, which creates local mission data under it only after the
        // server answers with Result 1.
        m_MissionPathTemplateID = MissionPathTemplateID;

        Parameters["mission_id"] = MissionPathTemplateID.ToString();
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.MissionGet>(Text);
        if (m_Result.Result == 1)
        {
            if (ClientRequest.m_IsShowLog) Debug.Log(StringFunction.Time + "MissionGet, Text:" + Text + ", ID=" + m_MissionPathTemplateID.ToString());

            GameClient.GetGameClient().CreateMissionData(m_MissionPathTemplateID);
        }
        else
        {
            Debug.LogError("MissionGet, Text:" + Text + ", ID=" + m_MissionPathTemplateID.ToString());
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }

}

public class MissionRewardWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "MissionReward";

    public int m_MissionID = 0;

    public APIResult.MissionReward m_Result = null;

    public MissionRewardWebClientRequest(int mission_id)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_MissionReward;

        m_MissionID = mission_id;

        Parameters["mission_id"] = mission_id.ToString();
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.MissionReward>(Text);
        if (m_Result.Result == 1)
        {
            if (ClientRequest.m_IsShowLog) Debug.Log(StringFunction.Time + "MissionReward, Text:" + Text);

            // The three reward items and their counts come from the mission path table row, not
            // from the server reply.
            EntityLibrary.MissionPathTemplate missionpath = EntityLibrary.TableManager.GetMissionPathTemplate((uint)m_MissionID);
            GameClient.GetGameClient().AddItemByItemID(missionpath.RewardItem1, (int)missionpath.RewardNum1);
            GameClient.GetGameClient().AddItemByItemID(missionpath.RewardItem2, (int)missionpath.RewardNum2);
            GameClient.GetGameClient().AddItemByItemID(missionpath.RewardItem3, (int)missionpath.RewardNum3);

            // 扣素材
            ReduceItemByMissionRewardn((uint)m_MissionID, missionpath.MissionIdx1, 0);
            // Table slots MissionIdx1 to MissionIdx4 map in order to server sub-mission indexes 0
            // to 3.
            ReduceItemByMissionRewardn((uint)m_MissionID, missionpath.MissionIdx2, 1);
            ReduceItemByMissionRewardn((uint)m_MissionID, missionpath.MissionIdx3, 2);
            // All four deductions run before the reset that follows, because each one reads its
            // slot's Pay flag from GetMissionData for this mission.
            ReduceItemByMissionRewardn((uint)m_MissionID, missionpath.MissionIdx4, 3);

            // 清除
            GameClient.GetGameClient().SetDefaultMissionData((uint)m_MissionID);
        }
        else
        {
            Debug.LogError("MissionReward, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }

    // MissionReward 扣素材
    void ReduceItemByMissionRewardn(uint MissionID, uint SubMissionID, int ServerSubMissionIndex)
    {
        APIResult.MissionData pDataServer = GameClient.GetGameClient().GetMissionData((int)MissionID);
        // SubMission is indexed directly, so the server data for this mission must hold at least
        // four entries for the four calls in OnSuccess.
        APIResult.SubMission pSubData = pDataServer.SubMission[ServerSubMissionIndex];

        // An ID of 0 marks an empty slot and Pay 1 marks a slot already paid for. Neither costs
        // any materials.
        if (SubMissionID == 0 || pSubData.Pay == 1)
            return;

        EntityLibrary.SubMissionTemplate pSubTable = EntityLibrary.TableManager.GetSubMissionTemplate((uint)SubMissionID);

        // Only sub-missions of type 2 consume items; for them, RequireNum of RequireItem is
        // removed. Other types cost nothing at this point.
        if (pSubTable.Type == 2)
        {
            GameClient.GetGameClient().ReduceItemByItemID(pSubTable.RequireItem, (int)pSubTable.RequireNum);
        }

    }
}

// 取得所有關卡
public class MissionInfoWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "MissionInfo";

    public APIResult.MissionInfo m_Result = null;

    public MissionInfoWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_MissionInfo;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.MissionInfo>(Text);
        if (m_Result.Result == 1)
        {
            if (ClientRequest.m_IsShowLog) Debug.Log(StringFunction.Time + "MissionInfo, Text:" + Text);

            // Hands the server's mission list to GameClient to be stored locally.
            GameClient.GetGameClient().GetMissionDataList(m_Result.MissionData);
        }
        else
        {
            Debug.LogError("MissionInfo, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }

}

//  贊助
public class MissionPayWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "MissionPay";

    private int m_MissionID = -1;
    private GameClient.ESubMissionPayType m_ESubMissionPayType;
    /// <summary>
    /// PayNum is not sent to the server. It only sets how much gold OnSuccess deducts locally.
    /// </summary>
    private int m_PayNum = 0;
    public APIResult.MissionReward m_Result = null;

    public MissionPayWebClientRequest(int MissionID, GameClient.ESubMissionPayType SubMissionPayType, int PayNum)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_MissionPay;

        m_MissionID = MissionID;
        m_ESubMissionPayType = SubMissionPayType;
        m_PayNum = PayNum;

        Parameters["mission_id"] = MissionID.ToString();
        // The pay value sent is whatever GameClient.GetMissionPayType derives from this mission
        // and the chosen slot type.
        Parameters["pay"] = GameClient.GetGameClient().GetMissionPayType(MissionID, SubMissionPayType).ToString();
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.MissionReward>(Text);
        if (m_Result.Result == 1)
        {
            if (ClientRequest.m_IsShowLog) Debug.Log(StringFunction.Time + "MissionPay, Text:" + Text);

            // ESMPT_1 to ESMPT_4 mark one slot, at indexes 0 to 3, as paid. Any other type marks
            // every sub-mission of the mission as paid.
            switch(m_ESubMissionPayType)
            {
                case GameClient.ESubMissionPayType.ESMPT_1:
                    GameClient.GetGameClient().SetPayStatusBySubMissionData(m_MissionID, 0, true);
                    break;
                case GameClient.ESubMissionPayType.ESMPT_2:
                    GameClient.GetGameClient().SetPayStatusBySubMissionData(m_MissionID, 1, true);
                    break;
                case GameClient.ESubMissionPayType.ESMPT_3:
                    GameClient.GetGameClient().SetPayStatusBySubMissionData(m_MissionID, 2, true);
                    break;
                case GameClient.ESubMissionPayType.ESMPT_4:
                    GameClient.GetGameClient().SetPayStatusBySubMissionData(m_MissionID, 3, true);
                    break;
                default:
                    GameClient.GetGameClient().SetPayStatusByAllSubMissionData(m_MissionID, true);
                    break;
            }

            // Gold is deducted only after the server confirms, and by the amount passed to the
            // constructor.
            GameClient.GetGameClient().ReduceItemByItemID((uint)EItemID.EIID_GOLD, m_PayNum);
        }
        else
        {
            Debug.LogError("MissionPay, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
