/*
 * Collects the proceeds of hanging sales. On success it credits coin and experience, rebuilds
 * HangSellArmList from the reply, zeroes HangSellMoney, restarts HangSellTime at the current
 * server time and refreshes the town UI.
 */
using UnityEngine;

public class GatherArmsWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "GatherArms";

    public APIResult.GatherArms m_Result;

    public GatherArmsWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_GatherArms;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.GatherArms>(Text);

        if(m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "GatherArms, Text:" + Text);
            }

            GameClient.GetGameClient().AddItemByItemID((uint)ESpecailItemID.ESIT_COIN, m_Result.Coin);
            GameClient.GetGameClient().AddItemByItemID((uint)ESpecailItemID.ESIT_EXP, m_Result.Exp);

            // Clear empties the current list before the property is reassigned to the result of
            // GetHangSellArmList, which is built from m_Result.HangSellArm.
            GameClient.GetGameClient().HangSellArmList.Clear();
            GameClient.GetGameClient().HangSellArmList = GameClient.GetGameClient().GetHangSellArmList(m_Result.HangSellArm);
            
            // Money and time are reset together so that both describe the state right after this
            // collection. The time comes from GetServerNow rather than the device clock.
            GameClient.GetGameClient().HangSellMoney = 0;
            GameClient.GetGameClient().HangSellTime = GameClient.GetGameClient().GetServerNow();

            TownStage.GetInstance().RefreshUI();
        }
        else
        {
            Debug.LogError("GatherArms, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
