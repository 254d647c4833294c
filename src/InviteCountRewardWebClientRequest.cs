/*
 * Claims an invite-count reward by reward_id. OnSuccess changes no local state for any result: it
 * logs the reply and forwards Result to the shared handler. Anything beyond the result code stays
 * in m_Result for callers to read.
 */
using UnityEngine;

public class InviteCountRewardWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "InviteCountReward";

    /// <summary>
    /// This value is kept only on the object, and OnSuccess does not use it.
    /// </summary>
    public int m_nRewardID;

    public APIResult.InviteCountReward m_Result;

    public InviteCountRewardWebClientRequest(int nRewardID)
    {
        m_nRewardID = nRewardID;

        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_InviteCountReward;

        Parameters["reward_id"] = nRewardID.ToString();
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.InviteCountReward>(Text);

        if (m_IsShowLog)
        {
            Debug.Log(StringFunction.Time + "InviteCountReward, Text:" + Text);
        }

        if(m_Result.Result == 1)
        {
            
        }
        else
        {
            Debug.LogError("InviteCountReward, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
