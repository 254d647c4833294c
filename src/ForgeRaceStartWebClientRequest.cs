/*
 * Starts a forge race round. On result 1 it hands the parsed reply to
 * GameClient.LoadForgeRaceBuff; other results are logged as errors. In either case the result code
 * is then passed to the common handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForgeRaceStartWebClientRequest : WebClientRequest
{
    //共用
    public const string FUNCTION_NAME = "ForgeRaceStart";
    public APIResult.ForgeRaceStart m_Result;

    public ForgeRaceStartWebClientRequest()
    {
        Function = FUNCTION_NAME;

        m_eFunction = EClientRequestType.ECRT_ForgeRaceStart;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.ForgeRaceStart>(Text);
        if (m_Result.Result == 1)
        {
            if(m_IsShowLog) Debug.Log(StringFunction.Time + "ForgeRaceStart, Text:" + Text);
            GameClient.GetGameClient().LoadForgeRaceBuff(m_Result);
        }
        else
        {
            Debug.LogError("ForgeRaceStart, Text:" + Text);
        }
        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
