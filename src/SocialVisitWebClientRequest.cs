/*
 * Sends a visit to the friend named by friend_uid. On success it only logs, and VisitNum is not
 * changed here, so the count set by SociaList stays as it was.
 */
using UnityEngine;

public class SocialVisitWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "SocialVisit";

    public APIResult.SocialVisit m_Result;

    private string m_sFriendUID = string.Empty;

    public SocialVisitWebClientRequest(string friend_uid)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_SocialVisit;

        m_sFriendUID = friend_uid;

        Parameters["friend_uid"] = m_sFriendUID;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.SocialVisit>(Text);

        if(m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "SocialVisit, Text:" + Text);
            }
        }
        else
        {
            Debug.LogError("SocialVisit, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
