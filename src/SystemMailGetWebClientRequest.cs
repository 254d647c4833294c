/*
 * Claims system mail rewards, either for one given mail or for every mail now in the client's
 * list. On success it grants each claimed mail's item and removes that mail from the local list.
 * The mails are copied into m_GetRewardSystemMailList at construction, so OnSuccess works on the
 * same set that was sent, even if the client list changes while the request is pending.
 */
using UnityEngine;
using System.Collections.Generic;

using EntityLibrary;

public class SystemMailGetWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "SystemMailGet";

    // Result
    public APIResult.SystemMailGet m_Result = null;

    // 領獎郵件
    public List<APIResult.SystemMail> m_GetRewardSystemMailList = new List<APIResult.SystemMail>();

    // Constructor 
    public SystemMailGetWebClientRequest(APIResult.SystemMail SystemMail)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_SystemMailGet;

        // 取得全部 郵件
        m_GetRewardSystemMailList.Clear();
        // The single-mail form sends just that mail's Id under "mail_arr[]".
        m_GetRewardSystemMailList.Add(SystemMail);

        Parameters["mail_arr[]"] = SystemMail.Id.ToString();
    }

    // Constructor 
    public SystemMailGetWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_SystemMailGet;

        // 取得全部 郵件
        m_GetRewardSystemMailList.Clear();
        // The client list is copied item by item, so later changes to it do not change which mails
        // this request handles.
        for (int i = 0; i < GameClient.GetGameClient().SystemMailList.Count; i++)
        {
            m_GetRewardSystemMailList.Add(GameClient.GetGameClient().SystemMailList[i]);
        }

        string MailParameters = string.Empty;
        // Ids are joined with commas and no trailing comma, so ids 3, 7 and 9 give "3,7,9". An
        // empty mail list sends an empty string.
        for (int i = 0; i < m_GetRewardSystemMailList.Count; i++)
        {
            if (i == m_GetRewardSystemMailList.Count - 1)
            {
                MailParameters += m_GetRewardSystemMailList[i].Id.ToString();
            }
            else
            {
                MailParameters += m_GetRewardSystemMailList[i].Id.ToString() + ",";
            }
        }
        Parameters["mail_arr[]"] = MailParameters;
    }

    // Web 成功,回應
    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.SystemMailGet>(Text);

        if (m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "SystemMailGet, Text:" + Text);
            }

            if (m_IsShowLog)
            {
                Debug.Log("領取mail, m_SystemMailList.Count:" + GameClient.GetGameClient().SystemMailList.Count + ", m_GetRewardSystemMailList.Count:" + m_GetRewardSystemMailList.Count);
            }

            // 領獎郵件
            for (int i = 0; i < m_GetRewardSystemMailList.Count; i++)
            {
                APIResult.SystemMail SystemMail = m_GetRewardSystemMailList[i];

                // Each reward comes from the mail template table, looked up by the mail Id, not
                // from fields on the mail object.
                SystemMailTemplate SystemMailTemplate = TableManager.GetSystemMailTemplate((uint)SystemMail.Id);

                // 獎勵道具數量
                if (SystemMailTemplate.GetItem1 != 0)
                {
                    GameClient.GetGameClient().AddItemByItemID(SystemMailTemplate.GetItem1, (int)SystemMailTemplate.GetNum1);
                }

                // Each claimed mail is removed only after the server confirms, so a failed request
                // leaves every mail in the local list.
                GameClient.GetGameClient().SystemMailList.Remove(SystemMail);
            }
        }
        else
        {
            Debug.LogError("SystemMailGet, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
