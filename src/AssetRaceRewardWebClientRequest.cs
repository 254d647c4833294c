/*
 * Sends the parameterless AssetRaceReward request and parses its reply. A result of 1 changes no
 * client state here and is only logged when logging is on, while any other result is logged as an
 * error. Every reply's result code then goes to the common result handler.
 */
using UnityEngine;

public class AssetRaceRewardWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "AssetRaceReward";

    // Result
    public APIResult.AssetRaceReward m_Result = null;

    // Constructor 
    public AssetRaceRewardWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_AssetRaceReward;
    }

    // Web 成功,回應
    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.AssetRaceReward>(Text);

        if (m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "AssetRaceReward, Text:" + Text);
            }
        }
        else
        {
            Debug.LogError("AssetRaceReward, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
