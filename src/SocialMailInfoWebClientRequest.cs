/*
 * Fetches the player's social mail and, on success, hands the whole reply to GetSocialMailInfoMap.
 * A failed reply leaves the stored mail data as it was.
 */
using UnityEngine;

public class SocialMailInfoWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "SocialMailInfo";

    public APIResult.SocialMailInfo m_Result;

    public SocialMailInfoWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_SocialMailInfo;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.SocialMailInfo>(Text);

        if(m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "SocialMailInfo, Text:" + Text);
            }

            // 設置全域數據
            GameClient.GetGameClient().GetSocialMailInfoMap(m_Result);
        }
        else
        {
            Debug.LogError("SocialMailInfo, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
