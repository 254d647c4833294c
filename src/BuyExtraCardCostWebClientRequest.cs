/*
 * Buys one extra card cost slot on the server. On result 1 it deducts the paid item locally and
 * adds one to the player's CardCostExtraBuy counter; any other result is logged as an error.
 * Either way the result code then goes to the common result handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyExtraCardCostWebClientRequest : WebClientRequest
{
    //共用
    public const string FUNCTION_NAME = "BuyExtraCardCost";
    /// <summary>
    /// The item and amount spent are kept only so the success handler can deduct the same values
    /// from the local inventory.
    /// </summary>
    private uint m_PayItemID = 0;
    private int m_PayItemCount = 0;
    public APIResult.BuyExtraCardCost m_Result;

    public BuyExtraCardCostWebClientRequest(uint PayItemID, int PayItemCount)
    {
        Function = FUNCTION_NAME;

        m_eFunction = EClientRequestType.ECRT_BuyExtraCardCost;

        m_PayItemID = PayItemID;
        m_PayItemCount = PayItemCount;
    }


    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.BuyExtraCardCost>(Text);
        if (m_Result.Result == 1)
        {
            if(m_IsShowLog) Debug.Log(StringFunction.Time + "BuyExtraCardCost, Text:" + Text);

            if(m_IsShowLog) Debug.Log("更新寶石數量");
            GameClient.GetGameClient().ReduceItemByItemID(m_PayItemID, m_PayItemCount);

            if(m_IsShowLog) Debug.Log("星等上線+1");
            GameClient.GetGameClient().PlayerInfoData.CardCostExtraBuy += 1;
        }
        else
        {
            Debug.LogError("BuyExtraCardCost, Text:" + Text);
        }
        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
