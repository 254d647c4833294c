/*
 * Fetches a list of non-friend players and, on success, passes the whole reply to
 * GetSocialStrangerListMap. A failed reply leaves the previously stored list in place.
 */
using UnityEngine;

public class SocialStrangerListWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "SocialStrangerList";

    public APIResult.SocialStrangerList m_Result;

    public SocialStrangerListWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_SocialStrangerList;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.SocialStrangerList>(Text);

        if(m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "SocialStrangerList, Text:" + Text);
            }

            // 設置全域數據
            GameClient.GetGameClient().GetSocialStrangerListMap(m_Result);
        }
        else
        {
            Debug.LogError("SocialStrangerList, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
