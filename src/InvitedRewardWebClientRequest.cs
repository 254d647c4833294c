/*
 * Claims the reward for having been invited by invite_uid. On success it only logs, the reply
 * stays in m_Result, and every Result goes to the shared handler.
 */
using UnityEngine;

public class InvitedRewardWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "InvitedReward";

    public APIResult.InvitedReward m_Result;

    public InvitedRewardWebClientRequest(string invite_uid)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_InvitedReward;

        // The inviter id is kept only in Parameters, not in a field.
        Parameters["invite_uid"] = invite_uid;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.InvitedReward>(Text);

        if(m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "InvitedReward, Text:" + Text);
            }
        }
        else
        {
            Debug.LogError("InvitedReward, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
