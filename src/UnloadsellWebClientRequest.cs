/*
 * Sends an UnloadSell request for a weapon index and, when the reply's Result is 1, removes that
 * weapon from the client's hang-sell arm list. The index is kept as m_WeaponID so the reply
 * handler knows which entry to remove. Any other result leaves the list unchanged and is logged as
 * an error.
 */
using UnityEngine;

public class UnloadSellWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "UnloadSell";

    // Request Data
    public uint m_WeaponID;

    // Result
    public APIResult.UnloadSell m_Result = null;

    // Constructor 
    public UnloadSellWebClientRequest(int idx)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_UnloadSell;

        m_WeaponID = (uint)idx;

        Parameters["idx"] = idx.ToString();
    }

    // Web 成功,回應
    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.UnloadSell>(Text);

        if (m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "UnloadSell, Text:" + Text);
            }

            if (m_IsShowLog)
            {
                Debug.Log("更新掛賣武器");
            }

            // The removal uses the stored uint id, so it matches the index that was sent in the
            // "idx" parameter.
            GameClient.GetGameClient().RemoveHangSellArmByList(m_WeaponID);
        }
        else
        {
            Debug.LogError("UnloadSell, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
