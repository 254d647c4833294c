/*
 * Asks the server to equip a weapon on a card, and on result 1 updates the local copy. The card
 * record found by its server id gets the weapon template, and the collected count of that weapon
 * drops by one. Failures are only logged, and the result code always goes to the common handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardEquipArmWebClientRequest : WebClientRequest
{
    //共用
    public const string FUNCTION_NAME = "CardEquipArm";
    private int m_ServerCardID = 0;
    private uint m_WeaponTemplateID = 0;
    public APIResult.CardProtect m_Result;

    public CardEquipArmWebClientRequest(int target_card, uint weapon)
    {
        Function = FUNCTION_NAME;
        
        m_eFunction = EClientRequestType.ECRT_CardEquipArm;

        m_ServerCardID = target_card;
        m_WeaponTemplateID = weapon;

        Parameters["target_card"] = target_card.ToString();
        Parameters["weapon"] = weapon.ToString();
    }


    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.CardProtect>(Text);
        if (m_Result.Result == 1)
        {
            if(m_IsShowLog) Debug.Log(StringFunction.Time + "CardEquipArm, Text:" + Text);

            // The card is looked up by the server id saved in the constructor, and the record
            // found is passed straight to SetWeaponData along with the weapon template id.
            APIResult.CardsData cardData = GameClient.GetGameClient().FindCardsData(m_ServerCardID);

            if (m_IsShowLog) Debug.Log("更新卡片武器 _CardsData:" + cardData);
            GameClient.GetGameClient().SetWeaponData(cardData, m_WeaponTemplateID);

            if (m_IsShowLog) Debug.Log("減少收集武器數量 m_WeaponTemplateID:" + m_WeaponTemplateID);
            GameClient.GetGameClient().RecudeArmCollectCount(m_WeaponTemplateID, 1);
        }
        else
        {
            Debug.LogError("CardEquipArm, Text:" + Text);
        }
        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
