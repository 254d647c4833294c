/*
 * Claims the reward for a Facebook post by post_id and, on success, counts that claim in
 * GameClient's FBPostInfoMap before logging the map.
 */
using UnityEngine;

public class FBPostRewardWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "FBPostReward";

    public int m_nPostID;

    public APIResult.FBPostReward m_Result;

    public FBPostRewardWebClientRequest(int nPostID)
    {
        m_nPostID = nPostID;

        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_FBPostReward;

        Parameters["post_id"] = nPostID.ToString();
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.FBPostReward>(Text);

        if (m_IsShowLog)
        {
            Debug.Log(StringFunction.Time + "FBPostReward, Text:" + Text);
        }

        if(m_Result.Result == 1)
        {
            // Keeps a per-post claim counter. The first success for post 7 adds the entry 7 to 1,
            // and a second success raises it to 2. The reply is not read beyond Result.
            if (GameClient.GetGameClient().FBPostInfoMap.ContainsKey(m_nPostID))
            {
                GameClient.GetGameClient().FBPostInfoMap[m_nPostID] += 1;
            }
            else
            {
                GameClient.GetGameClient().FBPostInfoMap.Add(m_nPostID, 1);
            }

            GameClient.GetGameClient().LogFBPostInfoList();
        }
        else
        {
            Debug.LogError("FBPostReward, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
