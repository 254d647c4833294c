/*
 * Buys a full HP refill. The request carries only the base parameters, and when Result is 1
 * OnSuccess deducts the configured gold price and then sets HP to full locally.
 */
using UnityEngine;

public class BuyHPFullWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "BuyHPfull";

    public APIResult.BuyHPfull m_Result;

    public BuyHPFullWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_BuyHPfull;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.BuyHPfull>(Text);

        if(m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "BuyHPfull, Text:" + Text);
            }

            if (m_IsShowLog)
            {
                Debug.Log("扣道具 ID:" + ESpecailItemID.ESIT_GOLD.ToString());
            }
            // The price is read from the parameter table when the reply arrives, not when the
            // request was built, so a table change in between alters the amount taken.
            GameClient.GetGameClient().ReduceItemByItemID((uint)ESpecailItemID.ESIT_GOLD, EntityLibrary.TableManager.GetParameterData().HPFullPayNum);
            GameClient.GetGameClient().SetFullHp();

            if (m_IsShowLog)
            {
                Debug.Log("HP全滿:" + GameClient.GetGameClient().PlayerInfoData.Hp);
            }
        }
        else
        {
            Debug.LogError("BuyHPfull, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
