/*
 * Fetches all of the player's cards with no parameters. On success it passes the response's card
 * data to GameClient.SetCardsDataList to set the local card list from it. The parsed response
 * stays in m_Result, and HandleCommonResult receives the result code on both branches.
 */
using UnityEngine;

/// <summary>
/// 取得用戶所有卡片。
/// </summary>
public class CardsInfoWebClientRequest : WebClientRequest
{
    //================================================================================
    //  常數
    //================================================================================

    public const string FUNCTION_NAME = "CardsInfo";







    //================================================================================
    //  欄位
    //================================================================================

    public APIResult.CardsInfo m_Result;    //解析結果







    //================================================================================
    //  建構 解構
    //================================================================================

    public CardsInfoWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_CardsInfo;
    }








    //================================================================================
    //  操作
    //================================================================================

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.CardsInfo>(Text);

        if (m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            if (m_IsShowLog) Debug.Log(StringFunction.Time + "CardsInfo, Text:" + Text);


            // This call receives the whole server list at once, unlike the sell and mix handlers,
            // which remove single cards by ID.
            GameClient.GetGameClient().SetCardsDataList(m_Result.CardsData);
        }
        else
        {
            // On failure the local card list is not touched.
            Debug.LogError("CardsInfo, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
