/*
 * Requests evolving a target card by consuming an offer card, with optional protection paid in
 * gold. When the server returns 1, the outcome is replayed on local data. The protect flag and the
 * EvoiutionRes field of the reply together decide which card copies are removed and whether the
 * target advances.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardEvolutionWebClientRequest : WebClientRequest
{
    //共用
    public const string FUNCTION_NAME = "CardEvolution";
    public int m_ServerCardID = 0;
    private int m_OfferServerCardID = 0;
    /// <summary>
    /// The gold cost is not sent to the server; it is used only to deduct gold locally when
    /// protection was chosen.
    /// </summary>
    private int m_PayGold = 0;
    private int m_protect_flag = 0;
    public APIResult.CardEvolution m_Result;

    public CardEvolutionWebClientRequest(int target_card, int offer_card, int protect_flag, int PayGold)
    {
        if(m_IsShowLog) Debug.Log("PayGold:" + PayGold);

        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_CardEvolution;

        m_ServerCardID = target_card;
        m_OfferServerCardID = offer_card;
        m_PayGold = PayGold;
        m_protect_flag = protect_flag;

        Parameters["target_card"] = target_card.ToString();
        Parameters["offer_card"] = offer_card.ToString();
        Parameters["protectFlag"] = protect_flag.ToString();
    }


    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.CardEvolution>(Text);
        if (m_Result.Result == 1)
        {
            if(m_IsShowLog) Debug.Log(StringFunction.Time + "CardEvolution, Text:" + Text);


            // With protection (flag 1), gold is spent and the offer card is removed only if
            // evolution succeeded, so a protected failure keeps it. Without protection, the offer
            // card is removed whatever the outcome.
            if (m_protect_flag == 1)
            {
                if (m_IsShowLog) Debug.Log("減少寶石");
                if (m_IsShowLog) Debug.Log("m_PayGold:" + m_PayGold + ", (uint)EItemID.EIID_GOLD:" + (uint)EItemID.EIID_GOLD + ",原本寶石:" + GameClient.GetGameClient().PlayerInfoData.Gold);
                GameClient.GetGameClient().ReduceItemByItemID((uint)EItemID.EIID_GOLD, m_PayGold);
                if (m_IsShowLog) Debug.Log("現在寶石:" + GameClient.GetGameClient().PlayerInfoData.Gold);
                if (m_IsShowLog) Debug.Log("現在寶石:" + GameClient.GetGameClient().FindItemCountByItemID((uint)EItemID.EIID_GOLD).ToString());

                if (m_Result.EvoiutionRes != 0)
                {
                    if (m_IsShowLog) Debug.Log("需要移除卡片:" + m_OfferServerCardID);
                    GameClient.GetGameClient().RemoveCardsData(m_OfferServerCardID);
                }
            }
            else//改成提供用的容器被移除 避免進化以後持有２張卡片
            {
                GameClient.GetGameClient().RemoveCardsData(m_OfferServerCardID);
            }

            // A nonzero EvoiutionRes raises the target's LvType by one and resets it to level 1
            // with zero experience. For example, LvType 2 at level 30 becomes LvType 3 at level 1.
            if (m_Result.EvoiutionRes != 0)
            {
                APIResult.CardsData Target = GameClient.GetGameClient().FindCardsData(m_ServerCardID);
                Target.LvType += 1;
                Target.CardExp = 0;
                Target.CardLv = 1;
            }
        }
        else
        {
            Debug.LogError("CardEvolution, Text:" + Text);
        }
        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
