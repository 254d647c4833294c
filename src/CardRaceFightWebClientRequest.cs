/*
 * Reports a card-race fight to the server with no parameters. On success it adds every item listed
 * in the response's BattleGet array to the player's inventory. The parsed response stays in
 * m_Result for the caller, and HandleCommonResult receives the result code on both branches.
 */
using UnityEngine;

public class CardRaceFightWebClientRequest : WebClientRequest
{
    //================================================================================
    //  常數
    //================================================================================

    public const string FUNCTION_NAME = "CardRaceFight";







    //================================================================================
    //  欄位
    //================================================================================



    public APIResult.CardRaceFight m_Result;   //解析結果







    //================================================================================
    //  建構 解構
    //================================================================================

    public CardRaceFightWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_CardRaceFight;
    }








    //================================================================================
    //  操作
    //================================================================================

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.CardRaceFight>(Text);

        if (m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {

            // Each entry carries its own item ID and count, and the ID is cast to the uint that
            // AddItemByItemID takes; an empty array adds nothing.
            for (int i = 0; i < m_Result.BattleGet.Length; i++)
            {
                GameClient.GetGameClient().AddItemByItemID((uint)m_Result.BattleGet[i].ItemID, m_Result.BattleGet[i].ItemNum);
            }

            // Unlike most handlers here, logging happens after the rewards are applied.
            if (m_IsShowLog) Debug.Log(StringFunction.Time + "CardRaceFight, Text:" + Text);
        }
        else
        {
            Debug.LogError("CardRaceFight, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
