/*
 * Chooses a card-race group, sending the requested type as group_type. On success the group ID the
 * server returns is stored in ArenaUISystem.GroupType. HandleCommonResult gets the result code on
 * both branches.
 */
using UnityEngine;

public class CardRaceSelectGroupWebClientRequest : WebClientRequest
{
    //================================================================================
    //  常數
    //================================================================================

    public const string FUNCTION_NAME = "CardRaceSelectGroup";







    //================================================================================
    //  欄位
    //================================================================================



    public APIResult.CardRaceSelectGroup m_Result;  //解析結果







    //================================================================================
    //  建構 解構
    //================================================================================

    public CardRaceSelectGroupWebClientRequest(int GroupType)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_CardRaceSelectGroup;

        // The requested value is not kept on the request; only the server's answer reaches local
        // state.
        Parameters["group_type"] = GroupType.ToString();
    }








    //================================================================================
    //  操作
    //================================================================================

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.CardRaceSelectGroup>(Text);

        if (m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            if (m_IsShowLog) Debug.Log(StringFunction.Time + "CardRaceSelectGroup, Text:" + Text);

            // The server's GroupId is used rather than the requested type, so if the two differ
            // the UI follows the server. Example: requesting 2 and receiving GroupId 3 leaves
            // GroupType at 3.
            ArenaUISystem.GetInstance().GroupType = m_Result.GroupId;
        }
        else
        {
            Debug.LogError("CardRaceSelectGroup, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
