/*
 * Sends a CollectBuff request for one arms buff index with an on/off value, and on success copies
 * that value into the client's local arms buff list. The constructor keeps both inputs in fields
 * because OnSuccess reads them after the reply arrives.
 */
using UnityEngine;

public class CollectBuffWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "CollectBuff";

    // Request Data
    public int m_ArmsBuffID;
    public int m_IsOn;


    // Result
    public APIResult.CollectBuff m_Result = null;

    // Constructor 
    public CollectBuffWebClientRequest(int idx,int IsOn)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_CollectBuff;

        m_ArmsBuffID = idx;
        m_IsOn = IsOn;

        Parameters["idx"] = idx.ToString();
        // The IsOn value is sent under the "close" key as plain integer text, so 1 becomes "1".
        Parameters["close"] = IsOn.ToString();
    }

    // Web 成功,回應
    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.CollectBuff>(Text);

        if (m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "CollectBuff, Text:" + Text);
            }

            if (m_IsShowLog)
            {
                Debug.Log("更新Buff Flag:" + m_IsOn);
            }

            APIResult.ArmsBuff curBuff = GameClient.GetGameClient().FindArmsBuffByList((uint)m_ArmsBuffID);

            // If the buff is not yet in the local list, a new entry is created with the flag.
            // Otherwise the existing entry's Flag is overwritten, so repeated calls update an
            // entry rather than add another.
            if (curBuff == null)
            {
                GameClient.GetGameClient().NewArmsBuffByList((uint)m_ArmsBuffID, m_IsOn);
            }
            else
            {
                curBuff.Flag = m_IsOn;
            }
        }
        else
        {
            Debug.LogError("CollectBuff, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
