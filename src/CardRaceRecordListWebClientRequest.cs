/*
 * Fetches the list of card-race records with no parameters; on success the response's Record data
 * replaces GameClient.CardRaceRecords. On failure the raw response is logged and the stored
 * records are left as they were. Either way the result code goes to HandleCommonResult.
 */
using UnityEngine;

public class CardRaceRecordListWebClientRequest : WebClientRequest
{
    //================================================================================
    //  常數
    //================================================================================

    public const string FUNCTION_NAME = "CardRaceRecordList";







    //================================================================================
    //  欄位
    //================================================================================



    public APIResult.CardRaceRecordList m_Result;   //解析結果







    //================================================================================
    //  建構 解構
    //================================================================================

    public CardRaceRecordListWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_CardRaceRecordList;
    }








    //================================================================================
    //  操作
    //================================================================================

    public override void OnSuccess(string Text)
    {
        // m_Result keeps the full response for callers that need more than the record list.
        m_Result = JsonHelper.DeserializeObject<APIResult.CardRaceRecordList>(Text);

        if (m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            if (m_IsShowLog) Debug.Log(StringFunction.Time + "CardRaceRecordList, Text:" + Text);

            // The whole collection is assigned rather than merged, so records held earlier are
            // replaced in this property.
            GameClient.GetGameClient().CardRaceRecords = m_Result.Record;
        }
        else
        {
            Debug.LogError("CardRaceRecordList, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
