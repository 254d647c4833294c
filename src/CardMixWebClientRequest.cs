/*
 * Merges partner cards into a target card. After the server confirms, it charges the mix cost in
 * coins and removes every consumed card named in the comma-separated ID string. It then recomputes
 * the target card's level from its total experience plus the experience in the response. If that
 * would carry the card into another level type, the card is held at its current type's maximum
 * level, and m_IsLvUP tells the caller whether the level went up.
 */
using UnityEngine;
using EntityLibrary;

/// <summary>
/// 夥伴卡片的結合
/// </summary>
public class CardMixWebClientRequest : WebClientRequest
{
    //================================================================================
    //  常數
    //================================================================================

    public const string             FUNCTION_NAME = "CardMix";







    //================================================================================
    //  欄位
    //================================================================================

    public int                      m_TargetCard;   //合作標的卡片(目的的卡片ID)
    /// <summary>
    /// A comma-separated list of server card IDs; it is sent as-is under mix_cards[] and split
    /// again on success to find the cards to delete.
    /// </summary>
    private string                  m_MixCard = string.Empty;   //結合夥伴卡片Server ID的陣列
    private int                     m_PayCoin;      //Mix花費的金幣
    /// <summary>
    /// Set to true only when the recomputed level is above the old one; it starts false and nothing
    /// here sets it back.
    /// </summary>
    public bool                     m_IsLvUP;       //Mix後卡片是否成長

    public APIResult.CardMix        m_Result;       //解析結果







    //================================================================================
    //  建構 解構
    //================================================================================

    public CardMixWebClientRequest(int target_card, string mix_cards, int PayCoin)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_CardMix;

        m_TargetCard = target_card;
        m_MixCard = mix_cards;
        m_PayCoin = PayCoin;

        Parameters["target_card"] = target_card.ToString();
        Parameters["mix_cards[]"] = mix_cards;
    }








    //================================================================================
    //  操作
    //================================================================================

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.CardMix>(Text);

        if (m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            if (m_IsShowLog) Debug.Log(StringFunction.Time + "CardMix, Text:" + Text);

            if (m_IsShowLog) Debug.Log("刷新 CardsInfo API");

            //更新金幣的數量
            if (m_IsShowLog) Debug.Log("更新金幣數量");
            GameClient.GetGameClient().ReduceItemByItemID(1, m_PayCoin);

            //刪除被Mix的卡片
            string[] _CardArray = m_MixCard.Split(','); 
            for (int i = 0; i < _CardArray.Length; i++)
            {   
                if (_CardArray[i] != string.Empty)
                {   
                    int _ServerCardID = 0;
                    // A token that does not parse leaves the ID at 0, and 0 is skipped below, so
                    // stray text or a trailing comma removes nothing. Example: "12,,34" removes
                    // cards 12 and 34.
                    int.TryParse(_CardArray[i], out _ServerCardID);
                    
                    if (_ServerCardID != 0) GameClient.GetGameClient().RemoveCardsData(_ServerCardID);
                }
            }


            //取得更改後的目標卡片，要等刪除的動作做完後再執行
            APIResult.CardsData _CardsData = GameClient.GetGameClient().FindCardsData(m_TargetCard);

            //取得總經驗
            int _TotalExp = QuamezoHelper.GetCardTotalExp(_CardsData.LvType, _CardsData.CardLv, _CardsData.CardExp);


            //取得卡片升等後該新增的經驗
            int _NextCardExp = 0;
            int _NextTypeLV = 0;
            int _NextCardLV = 0;

            // The card's current total experience plus the gain is mapped back to a level-table
            // row, with the leftover experience inside that level returned in _NextCardExp.
            CardLVExpTemplate ExpTempLate = QuamezoHelper.GetCardLVExpTemplateByExp(_TotalExp + m_Result.Exp, out _NextCardExp);
            QuamezoHelper.GetLvTypeAndCardLv(ExpTempLate, out _NextTypeLV, out _NextCardLV);



			//超過該類型的最大等級的相關處理
            if (_NextTypeLV != _CardsData.LvType)
            {
                // Example: a type-1 card whose total experience would reach a type-2 row keeps
                // type 1 and gets type 1's MaxLv as its level. _NextCardExp still holds the value
                // computed for the type-2 row.
                LVTypeTemplate _LVTypeTemplate = TableManager.GetLVTypeTemplate((uint)_CardsData.LvType);
                _NextTypeLV = _CardsData.LvType;
                _NextCardLV = (int)_LVTypeTemplate.MaxLv;
            }
			
            // The comparison uses the level from before the writes below, which is why the new
            // values are applied only at the end.
            if (_CardsData.CardLv < _NextCardLV)
            {
                m_IsLvUP = true;
            }


            if (m_IsShowLog) Debug.Log("LvType:" + _CardsData.LvType + ", CardLv:" + _CardsData.CardLv + ", CardExp:" + _CardsData.CardExp);
            if (m_IsShowLog) Debug.Log("更新單張卡片資訊. TotalExp:" + _TotalExp + ", Add.Exp:" + m_Result.Exp + ", _NextTypeLV:" + _NextTypeLV + ", _NextCradLV:" + _NextCardLV + ", _NextCardExp:" + _NextCardExp);


            //設定成長後的Card資訊
            _CardsData.CardExp = _NextCardExp;
            _CardsData.LvType = _NextTypeLV;
            _CardsData.CardLv = _NextCardLV;
        }
        else
        {
            Debug.LogError("CardMix, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
