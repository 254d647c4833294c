/*
 * Removes a friend by uid on the server. On success it only logs, and locally held friend lists
 * keep the removed friend until they are reloaded, for example by SociaList.
 */
using UnityEngine;

public class SocialDelFriendWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "SocialDelFriend";

    public APIResult.SocialDelFriend m_Result;

    private string m_sFriendUID = string.Empty;

    public SocialDelFriendWebClientRequest(string sInviteUID)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_SocialDelFriend;

        m_sFriendUID = sInviteUID;

        Parameters["friend_uid"] = m_sFriendUID;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.SocialDelFriend>(Text);

        if(m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "SocialDelFriend, Text:" + Text);
            }
        }
        else
        {
            Debug.LogError("SocialDelFriend, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
