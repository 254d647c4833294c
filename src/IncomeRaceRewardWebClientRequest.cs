/*
 * Sends the parameterless IncomeRaceReward request and parses its reply. A result of 1 changes no
 * client state here and is only logged when logging is on, while any other result is logged as an
 * error. Every reply's result code is passed to the common result handler.
 */
using UnityEngine;

public class IncomeRaceRewardWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "IncomeRaceReward";

    // Result
    public APIResult.IncomeRaceReward m_Result = null;

    // Constructor 
    public IncomeRaceRewardWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_IncomeRaceReward;
    }

    // Web 成功,回應
    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.IncomeRaceReward>(Text);

        if (m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "IncomeRaceReward, Text:" + Text);
            }
        }
        else
        {
            Debug.LogError("IncomeRaceReward, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
