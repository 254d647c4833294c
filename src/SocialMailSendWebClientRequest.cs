/*
 * Sends a friend-invite mail to the player named by invite_uid. On success it only logs, and the
 * id remains readable in the public m_sInviteUID.
 */
using UnityEngine;

public class SocialMailSendWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "SocialMailSend";

    public APIResult.SocialMailSend m_Result;

    /// <summary>
    /// Starts as string.Empty and is overwritten with the caller's id in the constructor.
    /// </summary>
    public string m_sInviteUID = string.Empty;

    public SocialMailSendWebClientRequest(string sInviteUID)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_SocialMailSend;

        m_sInviteUID = sInviteUID;

        Parameters["invite_uid"] = m_sInviteUID;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.SocialMailSend>(Text);

        if(m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "SocialMailSend, Text:" + Text);
            }
        }
        else
        {
            Debug.LogError("SocialMailSend, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
