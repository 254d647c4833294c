/*
 * Deletes a social mail or accepts the friend request it holds, sending mail_id and the action as
 * its enum number. OnSuccess logs through the base class's _ShowCommonLog and changes no local
 * state for any result. EStateType is not read by this code.
 */
using UnityEngine;

public class SocialMailActionWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "SocialMailAction";

    public enum EActionType
    {
        EAT_DELETE = 1,     // 刪除信件
        EAT_CONFIRM = 2,    // 確認交友

    }

    public enum EStateType
    {
        EST_NOT_FRIEND = 0,
        EST_FRIEND = 1,     // 更新好友
        EST_MY_FULL = 2,    // 自己人數已滿
        EST_TARGET_FULL = 3,// 對方人數已滿
    }

    public int m_nMailID;
    public SocialMailActionWebClientRequest.EActionType m_eActionType;

    public APIResult.SocialMailAction m_Result;

    public SocialMailActionWebClientRequest(int nMailID, SocialMailActionWebClientRequest.EActionType eActionType)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_SocialMailAction;

        m_nMailID = nMailID;
        m_eActionType = eActionType;

        Parameters["mail_id"] = nMailID.ToString();
        Parameters["action_type"] = ((int)eActionType).ToString();
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.SocialMailAction>(Text);

        // Logging goes through the base helper, which receives the function name, the result code
        // and the raw text, instead of the inline Debug calls that other requests use.
        _ShowCommonLog(FUNCTION_NAME, m_Result.Result, Text);

        if(m_Result.Result == 1)
        {
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
