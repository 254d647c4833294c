/*
 * Sends the parameterless IncomeRaceLogin request and, when the reply's Result is 1, stores the
 * parsed reply on the game client as its IncomeRace data. Any other result is logged as an error
 * and leaves that data as it was. Every reply's result code then goes to the common result
 * handler.
 */
using UnityEngine;

public class IncomeRaceLoginWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "IncomeRaceLogin";

    // Result
    public APIResult.IncomeRaceLogin m_Result = null;

    // Constructor 
    public IncomeRaceLoginWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_IncomeRaceLogin;
    }

    // Web 成功,回應
    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.IncomeRaceLogin>(Text);

        if (m_Result.Result == 1)
        {
            GameClient.GetGameClient().IncomeRace = m_Result;

            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "IncomeRaceLogin, Text:" + Text);
            }
        }
        else
        {
            Debug.LogError("IncomeRaceLogin, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
