/*
 * Starts a revenge fight in the card race against the entry given by revenge_id. On success each
 * item in the response's BattleGet array is added to the inventory with its own ID and count, the
 * same way the ordinary fight handler grants rewards. The result code is passed to
 * HandleCommonResult on both branches.
 */
using UnityEngine;

public class CardRaceRevengeWebClientRequest : WebClientRequest
{
    //================================================================================
    //  常數
    //================================================================================

    public const string FUNCTION_NAME = "CardRaceRevenge";







    //================================================================================
    //  欄位
    //================================================================================



    public APIResult.CardRaceRevenge m_Result;  //解析結果







    //================================================================================
    //  建構 解構
    //================================================================================

    public CardRaceRevengeWebClientRequest(int RevengeID)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_CardRaceRevenge;

        // The ID is only sent; the handler does not keep it.
        Parameters["revenge_id"] = RevengeID.ToString();
    }








    //================================================================================
    //  操作
    //================================================================================

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.CardRaceRevenge>(Text);

        if (m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            if (m_IsShowLog) Debug.Log(StringFunction.Time + "CardRaceRevenge, Text:" + Text);

            // An empty BattleGet adds nothing; each item ID is cast to uint for AddItemByItemID.
            for (int i = 0; i < m_Result.BattleGet.Length; i++)
            {
                GameClient.GetGameClient().AddItemByItemID((uint)m_Result.BattleGet[i].ItemID, m_Result.BattleGet[i].ItemNum);
            }
        }
        else
        {
            // On failure no items are granted.
            Debug.LogError("CardRaceRevenge, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
