/*
 * Draws cards with one draw template. On success the drawn cards from the response are converted
 * to a list and appended to the local cards. The draw's cost is then deducted using the item ID
 * and amount from the CardDrawTemplate row, and the draw is recorded with AddPacketInfo.
 */
using UnityEngine;
using EntityLibrary;
using System.Collections.Generic;

/// <summary>
/// 抽卡片(夥伴卡片、素材卡片、武器卡片)
/// </summary>
public class DrawCardWebClientRequest : WebClientRequest
{
    //================================================================================
    //  常數
    //================================================================================

    public const string FUNCTION_NAME = "DrawCard";







    //================================================================================
    //  欄位
    //================================================================================

    public int                          m_CardDrawTemplateID;   //模版編號

    /// <summary>
    /// Holds the drawn cards as an array; OnSuccess converts it to a list before adding.
    /// </summary>
    public APIResult.DrawCard           m_Result;               //解析結果







    //================================================================================
    //  建構 解構
    //================================================================================    

    public DrawCardWebClientRequest(int draw_id)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_DrawCard;

        // Kept for OnSuccess, which uses it for the table lookup and for AddPacketInfo.
        m_CardDrawTemplateID = draw_id;
        Parameters["draw_id"] = draw_id.ToString();
    }








    //================================================================================
    //  操作
    //================================================================================

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.DrawCard>(Text);

        if (m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            if (m_IsShowLog) Debug.Log(StringFunction.Time + "DrawCard, Text:" + Text);


            //更新卡片資訊
            List<APIResult.CardsData> _CardsDataList = GameClient.GetGameClient().ArrayTransFormCardsDataList(m_Result.CardsData);
            GameClient.GetGameClient().AddRangeCardsDataList(_CardsDataList);


            //扣除消耗品
            CardDrawTemplate _Table = TableManager.GetCardDrawTemplate((uint)m_CardDrawTemplateID);
            // The cost comes from the table, not from the response; PayNum is cast to int.
            GameClient.GetGameClient().ReduceItemByItemID(_Table.PayID, (int)_Table.PayNum);


            //抽卡放入包裹
            GameClient.GetGameClient().AddPacketInfo(m_CardDrawTemplateID);
        }
        else
        {   
            // On failure no cards are added and nothing is charged.
            Debug.LogError("DrawCard, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
