/*
 * Enters the card race with no request parameters. On success the entire response replaces
 * GameClient.CardRace. A count obtained with GetCardRaceCountByArena is then written into the
 * player's count with SetCardRaceCountByPlayer, and HandleCommonResult gets the result code
 * whether the call succeeded or not.
 */
using UnityEngine;

public class CardRaceLoginWebClientRequest : WebClientRequest
{
    //================================================================================
    //  常數
    //================================================================================

    public const string FUNCTION_NAME = "CardRaceLogin";







    //================================================================================
    //  欄位
    //================================================================================



    public APIResult.CardRaceLogin m_Result;    //解析結果







    //================================================================================
    //  建構 解構
    //================================================================================

    public CardRaceLoginWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_CardRaceLogin;
    }








    //================================================================================
    //  操作
    //================================================================================

    public override void OnSuccess(string Text)
    {
        // Parsed before the branch, so m_Result is set even on failure.
        m_Result = JsonHelper.DeserializeObject<APIResult.CardRaceLogin>(Text);

        if (m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            if (m_IsShowLog) Debug.Log(StringFunction.Time + "CardRaceLogin, Text:" + Text);

            // Assigned first; the two count calls below run only after this replacement.
            GameClient.GetGameClient().CardRace = m_Result;

            int _nCount = GameClient.GetGameClient().GetCardRaceCountByArena();
            GameClient.GetGameClient().SetCardRaceCountByPlayer(_nCount);
        }
        else
        {
            // On failure CardRace and the player count are left unchanged.
            Debug.LogError("CardRaceLogin, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
