/*
 * Refreshes the forge race on the server. On result 1 it clears today's score locally by setting
 * one of three day slots to -1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForgeRaceRefreshWebClientRequest : WebClientRequest
{
    //共用
    public const string FUNCTION_NAME = "ForgeRaceRefresh";
    public APIResult.ForgeRaceRefresh m_Result;

    public ForgeRaceRefreshWebClientRequest()
    {
        Function = FUNCTION_NAME;

        m_eFunction = EClientRequestType.ECRT_ForgeRaceRefresh;
    }


    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.ForgeRaceRefresh>(Text);
        if (m_Result.Result == 1)
        {
            if(m_IsShowLog) Debug.Log(StringFunction.Time + "ForgeRaceRefresh, Text:" + Text);

            // GetDayIndex picks the slot: 0, 1 and 2 map to Score0, Score1 and Score2, and any
            // other index changes nothing. This relies on ForgeRace already being set, as the
            // login request does.
            int tNewDayIndex = GameClient.GetGameClient().GetDayIndex();

            if (tNewDayIndex == 0) GameClient.GetGameClient().ForgeRace.PlayerForgeRace.Score0 = -1;
            if (tNewDayIndex == 1) GameClient.GetGameClient().ForgeRace.PlayerForgeRace.Score1 = -1;
            if (tNewDayIndex == 2) GameClient.GetGameClient().ForgeRace.PlayerForgeRace.Score2 = -1;
        }
        else
        {
            Debug.LogError("ForgeRaceRefresh, Text:" + Text);
        }
        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
