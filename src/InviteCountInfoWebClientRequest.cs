/*
 * Reads the player's invite progress. On success it copies the reward flag and the invite count
 * from the reply into GameClient, overwriting the previous values.
 */
using UnityEngine;

public class InviteCountInfoWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "InviteCountInfo";

    public APIResult.InviteCountInfo m_Result;

    public InviteCountInfoWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_InviteCountInfo;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.InviteCountInfo>(Text);
        
        // Here the reply is logged before Result is checked. When logging is on, a failed reply
        // therefore appears in both the normal log and the error log.
        if (m_IsShowLog)
        {
            Debug.Log(StringFunction.Time + "InviteCountInfo, Text:" + Text);
        }

        if(m_Result.Result == 1)
        {
            GameClient.GetGameClient().RewardFlag = m_Result.RewardFlag;
            GameClient.GetGameClient().InviteCount = m_Result.InviteNum;
        }
        else
        {
            Debug.LogError("InviteCountInfo, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
