/*
 * Queries the player's card-race group-selection state with no parameters. OnSuccess only parses
 * the response into m_Result, logs it and passes the result code to HandleCommonResult. No game
 * state is touched, so callers read the state from m_Result afterwards.
 */
using UnityEngine;

public class CardRaceSelectGroupStateWebClientRequest : WebClientRequest
{
    //================================================================================
    //  常數
    //================================================================================

    public const string FUNCTION_NAME = "CardRaceSelectGroupState";







    //================================================================================
    //  欄位
    //================================================================================



    public APIResult.CradRaceSelectGroupState m_Result;    //解析結果







    //================================================================================
    //  建構 解構
    //================================================================================

    public CardRaceSelectGroupStateWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_CardRaceSelectGroupState;
    }








    //================================================================================
    //  操作
    //================================================================================

    public override void OnSuccess(string Text)
    {
        // Parsed before the result check, so m_Result is filled on failure as well.
        m_Result = JsonHelper.DeserializeObject<APIResult.CradRaceSelectGroupState>(Text);

        if (m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            if (m_IsShowLog) Debug.Log(StringFunction.Time + "CardRaceSelectGroupState, Text:" + Text);
        }
        else
        {
            // Failure is logged together with the raw response text.
            Debug.LogError("CardRaceSelectGroupState, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
