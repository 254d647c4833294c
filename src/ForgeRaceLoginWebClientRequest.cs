/*
 * Fetches the player's forge race state. On result 1 the whole parsed reply is stored on
 * GameClient as ForgeRace, which the refresh request later edits; other results are logged as
 * errors before common result handling.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForgeRaceLoginWebClientRequest : WebClientRequest
{
    //共用
    public const string FUNCTION_NAME = "ForgeRaceLogin";
    public APIResult.ForgeRaceLogin m_Result;

    public ForgeRaceLoginWebClientRequest()
    {
        Function = FUNCTION_NAME;

        m_eFunction = EClientRequestType.ECRT_ForgeRaceLogin;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.ForgeRaceLogin>(Text);
        if (m_Result.Result == 1)
        {
            if(m_IsShowLog) Debug.Log(StringFunction.Time + "ForgeRaceLogin, Text:" + Text);

            GameClient.GetGameClient().ForgeRace = m_Result;
        }
        else
        {
            Debug.LogError("ForgeRaceLogin, Text:" + Text);
        }
        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
