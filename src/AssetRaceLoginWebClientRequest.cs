/*
 * Sends the parameterless AssetRaceLogin request and, when the reply's Result is 1, stores the
 * parsed reply on the game client as its AssetRace data. Any other result is logged as an error
 * and leaves that data untouched. Every reply's result code is then passed to the common result
 * handler.
 */
using UnityEngine;

public class AssetRaceLoginWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "AssetRaceLogin";

    // Result
    public APIResult.AssetRaceLogin m_Result = null;

    // Constructor 
    public AssetRaceLoginWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_AssetRaceLogin;
    }

    // Web 成功,回應
    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.AssetRaceLogin>(Text);

        if (m_Result.Result == 1)
        {
            GameClient.GetGameClient().AssetRace = m_Result;

            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "AssetRaceLogin, Text:" + Text);
            }
        }
        else
        {
            Debug.LogError("AssetRaceLogin, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
