/*
 * Requests moving a skill from an offer card to a target card, then updates local cards from the
 * reply. Protection (flag 1) costs gold locally. TransferRes chooses between the failure path,
 * which counts the attempt, and the success path, which copies the skill and consumes the offer
 * card.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardSkillTransferWebClientRequest : WebClientRequest
{
    //共用
    public const string FUNCTION_NAME = "CardSkillTransfer";
    private int m_ServerCardID = 0;
    private int m_SkillIndex = 0;
    private int m_OfferServerCardID = 0;
    private int m_OfferSkillIndex = 0;
    private int m_ProtectFlag = 0;
    private int m_PayGold = 0;
    public APIResult.CardSkillTransfer m_Result;

    public CardSkillTransferWebClientRequest(int target_card, int tartget_card_skill, int offer_card, int offer_card_skill, int protect_flag, int PayGold)
    {
        Function = FUNCTION_NAME;

        m_eFunction = EClientRequestType.ECRT_CardSkillTransfer;

        m_ServerCardID = target_card;
        // Skill indexes are sent as given and turned into zero-based values only when applied
        // locally, so index 1 here means slot 0.
        m_SkillIndex = tartget_card_skill;
        m_OfferServerCardID = offer_card;
        m_OfferSkillIndex = offer_card_skill;
        m_ProtectFlag = protect_flag;
        m_PayGold = PayGold;

        Parameters["target_card"] = target_card.ToString();
        Parameters["target_card_skill"] = tartget_card_skill.ToString();
        Parameters["offer_card"] = offer_card.ToString();
        Parameters["offer_card_skill"] = offer_card_skill.ToString();
        Parameters["protectFlag"] = protect_flag.ToString();
    }


    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.CardSkillTransfer>(Text);
        if (m_Result.Result == 1)
        {
            if(m_IsShowLog) Debug.Log(StringFunction.Time + "CardSkillTransfer, Text:" + Text);

            if (m_ProtectFlag == 1)
            {
                GameClient.GetGameClient().ReduceItemByItemID((uint)EItemID.EIID_GOLD, m_PayGold);
            }


            APIResult.CardsData cardST = GameClient.GetGameClient().FindCardsData(m_ServerCardID);
            // On failure, an unprotected transfer still loses the offer card, while a protected
            // one keeps it. In both cases SkillGiveCount grows by one, for example from 2 to 3.
            if (m_Result.TransferRes == 0)//失敗
            {
                if (m_ProtectFlag == 0)
                {
                    GameClient.GetGameClient().RemoveCardsData(m_OfferServerCardID);
                }
                cardST.SkillGiveCount += 1;
            }
            else//成功
            {
                // The offer card must be read before RemoveCardsData, because its skill data is
                // copied onto the target first. SkillGiveCount then resets to 1.
                APIResult.CardsData OfferData = GameClient.GetGameClient().FindCardsData(m_OfferServerCardID);
                GameClient.GetGameClient().SetSkillDataBySkillIndex(cardST, m_SkillIndex - 1, OfferData, m_OfferSkillIndex - 1);
                GameClient.GetGameClient().RemoveCardsData(m_OfferServerCardID);
                cardST.SkillGiveCount = 1;              
            }            
        }
        else
        {
            Debug.LogError("CardSkillTransfer, Text:" + Text);
        }
        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
