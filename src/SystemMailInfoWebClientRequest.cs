/*
 * Fetches the player's system mail with a parameterless request. When Result is 1, it passes the
 * returned SystemMail data to the game client's GetSystemMailList. Any other result is logged as
 * an error and leaves the client untouched, and every result code then goes to the common result
 * handler.
 */
using UnityEngine;

public class SystemMailInfoWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "SystemMailInfo";

    // Result
    public APIResult.SystemMailInfo m_Result = null;

    // Constructor 
    public SystemMailInfoWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_SystemMailInfo;
    }

    // Web 成功,回應
    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.SystemMailInfo>(Text);

        if (m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "SystemMailInfo, Text:" + Text);
            }

            if (m_IsShowLog)
            {
                Debug.Log("取得全部mail");
            }

            GameClient.GetGameClient().GetSystemMailList(m_Result.SystemMail);
        }
        else
        {
            Debug.LogError("SystemMailInfo, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
