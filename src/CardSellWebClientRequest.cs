/*
 * Sells partner cards. The caller supplies the comma-separated server IDs of the cards and the
 * coin amount they are worth, and the IDs are sent as sell_cards[]. On success the coin amount is
 * added to the inventory and each listed card is removed from the local card list. The coin amount
 * is not taken from the response, so the caller has to work it out.
 */
using UnityEngine;
using EntityLibrary;

/// <summary>
/// 夥伴卡片的出售
/// </summary>
public class CardSellWebClientRequest : WebClientRequest
{
    //================================================================================
    //  常數
    //================================================================================

    public const string             FUNCTION_NAME = "CardSell";







    //================================================================================
    //  欄位
    //================================================================================

    string                          m_SellCard = string.Empty;  //Sell的Server ID陣列
    /// <summary>
    /// Added on success under item ID 1, the same ID the mix handler charges its coin cost from.
    /// </summary>
    int                             m_Coin;         //得到的金幣

    public APIResult.CardSell       m_Result;       //解析結果







    //================================================================================
    //  建構 解構
    //================================================================================

    public CardSellWebClientRequest(string SellCard, int Coin)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_CardSell;

        m_SellCard = SellCard;
        m_Coin = Coin;

        Parameters["sell_cards[]"] = SellCard;
    }








    //================================================================================
    //  操作
    //================================================================================

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.CardSell>(Text);

        if (m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            if (m_IsShowLog) Debug.Log(StringFunction.Time + "CardSell, Text:" + Text);


            //增加金幣
            if (m_IsShowLog) Debug.Log("增加金幣");
            GameClient.GetGameClient().AddItemByItemID(1, m_Coin);

            //刪除被Sell的卡片
            string[] _CardArray = m_SellCard.Split(',');
            for (int i = 0; i < _CardArray.Length; i++)
            {
                if (_CardArray[i] != string.Empty)
                {
                    int _ServerCardID = 0;
                    // A token that fails to parse stays 0 and is skipped, as are empty tokens from
                    // doubled or trailing commas. Example: "7,8," removes cards 7 and 8.
                    int.TryParse(_CardArray[i], out _ServerCardID);

                    if (_ServerCardID != 0)
                    {
                        if (m_IsShowLog) Debug.Log("刪除卡片 _ServerCardID:" + _ServerCardID);
                        GameClient.GetGameClient().RemoveCardsData(_ServerCardID);
                    }
                }
            }
        }
        else
        {
            // On failure neither the coins nor the cards change.
            Debug.LogError("CardSell, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
