/*
 * Asks the server for an invite link for one channel. The constructor sends the channel as its
 * numeric EInviteType value and keeps the enum in m_eType. OnSuccess only stores the reply in
 * m_Result, logs it and forwards Result.
 */
using UnityEngine;

public class InviteLinkWebClientRequest : WebClientRequest
{
    public enum EInviteType
    {
        EIT_SMS = 1,        // 簡訊
        EIT_EMAIL = 2,      // 郵件
        EIT_FACEBOOK = 3,   // Facebook
        EIT_LINE = 4,       // Line
    }

    public const string FUNCTION_NAME = "InviteLink";

    public InviteLinkWebClientRequest.EInviteType m_eType;

    public APIResult.InviteLink m_Result;

    public InviteLinkWebClientRequest(InviteLinkWebClientRequest.EInviteType eType)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_InviteLink;

        // The cast sends the enum's number rather than its name; for example, EIT_LINE is sent as
        // "4".
        Parameters["type"] = ((int)eType).ToString();

        m_eType = eType;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.InviteLink>(Text);

        if(m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "InviteLink, Text:" + Text);
            }
        }
        else
        {
            Debug.LogError("InviteLink, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
