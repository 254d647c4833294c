/*
 * Sets or clears a card's protection flag on the server. On result 1 it writes the same flag into
 * the local card data found by server id; other results are logged as errors before the shared
 * result handling.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardProtectWebClientRequest : WebClientRequest
{
    //共用
    public const string FUNCTION_NAME = "CardProtect";
    private int m_ServerCardID = 0;
    private int m_ProtectFlag = 0;
    public APIResult.CardProtect m_Result;

    public CardProtectWebClientRequest(int target_card, int protectFlag)
    {
        Function = FUNCTION_NAME;
        
        m_eFunction = EClientRequestType.ECRT_CardProtect;

        m_ServerCardID = target_card;
        // The flag is stored so the success handler can copy the exact value sent to the server
        // onto the local card.
        m_ProtectFlag = protectFlag;

        Parameters["target_card"] = target_card.ToString();
        Parameters["protectFlag"] = protectFlag.ToString();
    }


    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.CardProtect>(Text);
        if (m_Result.Result == 1)
        {
            if(m_IsShowLog) Debug.Log(StringFunction.Time + "CardProtect, Text:" + Text);

            APIResult.CardsData Target = GameClient.GetGameClient().FindCardsData(m_ServerCardID);
            Target.ProtectFlag = m_ProtectFlag;
        }
        else
        {
            Debug.LogError("CardProtect, Text:" + Text);
        }
        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
