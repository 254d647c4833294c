/*
 * Claims the card-race reward. The request sends no parameters, and the reward itself is not read
 * from the response: the caller must set CurrentScore before the call completes. On success its
 * three reward item IDs and counts are added to the inventory, after which the town UI is
 * refreshed, and HandleCommonResult runs with the result code on both branches.
 */
using UnityEngine;

public class CardRaceRewardWebClientRequest : WebClientRequest
{
    //================================================================================
    //  常數
    //================================================================================

    public const string FUNCTION_NAME = "CardRaceReward";







    //================================================================================
    //  欄位
    //================================================================================

    
    public ArenaCurrentScore          CurrentScore;


    public APIResult.CardRaceReward   m_Result;  //解析結果








    //================================================================================
    //  建構 解構
    //================================================================================

    public CardRaceRewardWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_CardRaceReward;
    }








    //================================================================================
    //  操作
    //================================================================================

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.CardRaceReward>(Text);

        if (m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            // CurrentScore is dereferenced here, so it has to be assigned before the response
            // arrives; each count is cast to int for AddItemByItemID.
            GameClient.GetGameClient().AddItemByItemID(CurrentScore.RewardItemID1, (int)CurrentScore.Reward1Count);
            GameClient.GetGameClient().AddItemByItemID(CurrentScore.RewardItemID2, (int)CurrentScore.Reward2Count);
            GameClient.GetGameClient().AddItemByItemID(CurrentScore.RewardItemID3, (int)CurrentScore.Reward3Count);

            // RefreshUI is called only on success, after all three additions.
            TownStage.GetInstance().RefreshUI();

            if (m_IsShowLog) Debug.Log(StringFunction.Time + "CardRaceReward, Text:" + Text);
        }
        else
        {
            Debug.LogError("CardRaceReward, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
