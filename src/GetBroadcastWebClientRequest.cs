/*
 * Fetches broadcast data and, when Result is 1, hands the whole deserialized reply to
 * GameClient.m_BroadcastData. A failed reply leaves the stored broadcast data untouched.
 */
using UnityEngine;

public class GetBroadcastWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "GetBroadcast";

    public APIResult.GetBroadcast m_Result;

    public GetBroadcastWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_GetBroadcast;
    }
    
    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.GetBroadcast>(Text);

        if(m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "GetBroadcast, Text:" + Text);
            }

            // The full result object is passed rather than selected fields, so SetData decides
            // which parts of the reply it keeps.
            GameClient.GetGameClient().m_BroadcastData.SetData(m_Result);
        }
        else
        {
            Debug.LogError("GetBroadcast, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
