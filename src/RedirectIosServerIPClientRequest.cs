/*
 * Fetches the API server address. The raw reply text, not JSON, is stored and passed to
 * SetAPIAddress, with the processing UI hidden and the redirect flag set on the base request.
 */
using UnityEngine;

public class RedirectIosServerIPClientRequest : ClientRequest
{
    public const string FUNCTION_NAME = "RedirectIosServerIP";

    public string m_Result;

    public RedirectIosServerIPClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_RedirectIosServerIP;

        HideProcessingUI = true;
        m_bIsRedirectIosServerIPAPI = true;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = Text;

        if (m_IsShowLog)
        {
            Debug.Log("RedirectIosServerIP, m_Result:" + m_Result);
        }

        GameClient.GetGameClient().SetAPIAddress(m_Result);
    }
}
