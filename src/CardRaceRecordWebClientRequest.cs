/*
 * Requests one card-race record by ID, sent as record_id. OnSuccess changes no game state on
 * either branch: it parses the response into m_Result, logs it, and passes the result code to
 * HandleCommonResult. A caller that wants the record reads m_Result after the request finishes.
 */
using UnityEngine;

public class CardRaceRecordWebClientRequest : WebClientRequest
{
    //================================================================================
    //  常數
    //================================================================================

    public const string FUNCTION_NAME = "CardRaceRecord";







    //================================================================================
    //  欄位
    //================================================================================



    public APIResult.CardRaceRecord m_Result;   //解析結果







    //================================================================================
    //  建構 解構
    //================================================================================

    public CardRaceRecordWebClientRequest(int RecordID)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_CardRaceRecord;

        // The ID is sent as a decimal string and not kept on the request, so OnSuccess has no copy
        // of it to check against the response.
        Parameters["record_id"] = RecordID.ToString();
    }








    //================================================================================
    //  操作
    //================================================================================

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.CardRaceRecord>(Text);

        if (m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            if (m_IsShowLog) Debug.Log(StringFunction.Time + "CardRaceRecord, Text:" + Text);
        }
        else
        {
            // Failure is only logged; nothing else here depends on it.
            Debug.LogError("CardRaceRecord, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
