/*
 * Buys one more adventure slot of the given type. On success it raises the local slot count for
 * the own or friends list and logs an error if the count passes the parameter table's maximum. It
 * then takes that slot's price from the guild-permit item. The price row is looked up by the new
 * count, so the increment must come before the lookup, and a permit count that goes below zero is
 * logged and clamped to zero.
 */
using UnityEngine;
using EntityLibrary;

public class AdvBookNumAddWebClientRequest : WebClientRequest
{
    //================================================================================
    //  常數
    //================================================================================

    public const string FUNCTION_NAME = "AdvBookNumAdd";







    //================================================================================
    //  欄位
    //================================================================================

    public int                      m_type;

    public int                      m_RequestNum;

    public APIResult.AdvBookNumAdd  m_Result;   //解析結果







    //================================================================================
    //  建構 解構
    //================================================================================

    public AdvBookNumAddWebClientRequest(int type, int RequestNum)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_AdvBookNumAdd;

        m_type = type;
        m_RequestNum = RequestNum;

        Parameters["type"] = (type).ToString();
    }








    //================================================================================
    //  操作
    //================================================================================

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.AdvBookNumAdd>(Text);

        if (m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            if (m_IsShowLog) Debug.Log(StringFunction.Time + "AdvBookNumAdd, Text:" + Text);

            // Fetched once before the branch; both branches subtract from this same object, and
            // the clamp below acts on it.
            APIResult.GeneralItemStr _item = GameClient.GetGameClient().FindGeneralItemStrByList((uint)EGeneralItemID.EGIT_GUILD_PERMIT);


            if (m_type == (int)EAdvType.EAT_MY_BRAVE_ADV)
            {
                GameClient.GetGameClient().PlayerInfoData.MyBrave++;

                // Exceeding the maximum is only logged; the count stays incremented and the
                // deduction still happens.
                if (GameClient.GetGameClient().PlayerInfoData.MyBrave > TableManager.GetParameterData().MyBraveMax)
                {
                    Debug.LogError("out of range, PlayerInfoData.MyBrave:" + GameClient.GetGameClient().PlayerInfoData.MyBrave);
                }

                // Example: with MyBrave at 2, the increment makes it 3, so row 3 is read and its
                // RequestNum is subtracted from the permit count. If the count was 5 and
                // RequestNum is 8, it drops to -3 and is then clamped to 0.
                AdvBookNumAddTemplate _table = TableManager.GetAdvBookNumAddTemplate((uint)GameClient.GetGameClient().PlayerInfoData.MyBrave);
                _item.Num -= (int)_table.RequestNum;
            }
            else if (m_type == (int)EAdvType.EAT_FIR_BRAVE_ADV)
            {
                GameClient.GetGameClient().PlayerInfoData.FriBrave++;

                if (GameClient.GetGameClient().PlayerInfoData.FriBrave > TableManager.GetParameterData().FriBraveMax)
                {
                    Debug.LogError("out of range, PlayerInfoData.FriBrave:" + GameClient.GetGameClient().PlayerInfoData.FriBrave);
                }

                AdvBookNumAddTemplate _table = TableManager.GetAdvBookNumAddTemplate((uint)GameClient.GetGameClient().PlayerInfoData.FriBrave);
                _item.Num -= (int)_table.RequestNum;
            }

            // Clamping hides the shortfall from the item count, leaving only the error log as a
            // trace.
            if (_item.Num < 0) { Debug.LogError("_GuildPermitTimeItem.Num < 0"); _item.Num = 0; }
        }
        else
        {
            Debug.LogError("AdvBookNumAdd, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
