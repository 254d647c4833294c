/*
 * Fetches the player's adventure data with no request parameters. On success it hands the entire
 * parsed response to GameClient.GetBraveAdventureMap to set up the local adventure maps. The
 * response is also kept in m_Result for callers, and HandleCommonResult runs with its result code
 * whether or not the call succeeded.
 */
using UnityEngine;
using EntityLibrary;

public class AdvBookGetWebClientRequest : WebClientRequest
{
    //================================================================================
    //  常數
    //================================================================================

    public const string FUNCTION_NAME = "AdvBookGet";







    //================================================================================
    //  欄位
    //================================================================================



    public APIResult.AdvBookGet m_Result;   //解析結果







    //================================================================================
    //  建構 解構
    //================================================================================

    public AdvBookGetWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_AdvBookGet;
    }








    //================================================================================
    //  操作
    //================================================================================

    public override void OnSuccess(string Text)
    {
        // Parsing happens before the result check, so m_Result is set even when the server reports
        // failure.
        m_Result = JsonHelper.DeserializeObject<APIResult.AdvBookGet>(Text);

        if (m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            if (m_IsShowLog) Debug.Log(StringFunction.Time + "AdvBookGet, Text:" + Text);

            //設定勇者冒險的資料
            {
                GameClient.GetGameClient().GetBraveAdventureMap(m_Result);
            }
        }
        else
        {
            // Failure only logs the raw text; local adventure data is left unchanged.
            Debug.LogError("AdvBookGet, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
