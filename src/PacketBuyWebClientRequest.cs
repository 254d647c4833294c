/*
 * Buys a packet shop item, sending its id as item_id. On success the stored id is cast to uint and
 * passed to GameClient.SimBuyPacketShopResult. On failure nothing local changes.
 */
using UnityEngine;

public class PacketBuyWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "PacketBuy";
    /// <summary>
    /// This private copy of the id lets OnSuccess use it when the reply arrives.
    /// </summary>
    private int m_PacketShopID;

    public APIResult.PacketBuy m_Result;

    public PacketBuyWebClientRequest(int PacketShopID)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_PacketBuy;

        m_PacketShopID = PacketShopID;

        Parameters["item_id"] = PacketShopID.ToString();
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.PacketBuy>(Text);

        if(m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "PacketBuy, Text:" + Text);
            }

            GameClient.GetGameClient().SimBuyPacketShopResult((uint)m_PacketShopID);
        }
        else
        {
            Debug.LogError("PacketBuy, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
