/*
 * Sends the AddSell call that puts a collected weapon up for hanging sale, paid for in gold or HP,
 * and applies the accepted result to local player state. The constructor stores the weapon, the
 * price and the output count, but only idx and sell_type go into Parameters. The other two values
 * stay on the object for OnSuccess to use. When Result is 1, OnSuccess deducts the cost, registers
 * the sale entry and lowers the weapon's collection count by one. The Result is then passed to the
 * shared handler whether or not the call succeeded.
 */
using UnityEngine;

/// <summary>
/// 新增掛賣武器 Web Client Request 類別
/// </summary>
public class AddSellWebClientRequest : WebClientRequest
{
    // 功能名稱
    public const string FUNCTION_NAME = "AddSell";

    public uint m_WeaponID;
    public int m_NeedValue;     //需求的貨幣or道具
    public int m_sell_type;     // 交換道具 1 = 金幣 2 = 奶嘴
    public int m_OutputWeaponCount;     //回傳的武器數量

	public APIResult.AddSell m_Result;
	
    /// <summary>
    /// 建構子
    /// </summary>
    /// <param name="idx">武器編號</param>
    /// <param name="sell_type">交換道具 1 = 金幣 2 = 奶嘴</param>
    public AddSellWebClientRequest(int idx, int sell_type, int NeedValue, int OutputWeaponCount)
	{
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_AddSell;

        m_WeaponID = (uint)idx;
        m_NeedValue = NeedValue;
        m_OutputWeaponCount = OutputWeaponCount;
        m_sell_type = sell_type;

        Parameters["idx"] = idx.ToString();             // 武器編號
        Parameters["sell_type"] = sell_type.ToString(); // 交換道具
    }

    public override void OnSuccess(string Text)
    {
		m_Result = JsonHelper.DeserializeObject<APIResult.AddSell>(Text);
		
		if(m_Result.Result == 1)
		{
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "AddSell, Text:" + Text +
                    ", m_sell_type:" + m_sell_type +
                    ", m_NeedValue:" + m_NeedValue);
            }

            // Type 1 subtracts m_NeedValue from Gold directly, and type 2 passes it to ReduceHp.
            // Any other type deducts nothing but still registers the sale and lowers the
            // collection count.
            if (m_sell_type == 1)
            {
                if (m_IsShowLog)
                {
                    Debug.Log("更新商城幣");
                }
                GameClient.GetGameClient().PlayerInfoData.Gold -= m_NeedValue;
            }
            else if (m_sell_type == 2)
            {
                if (m_IsShowLog)
                {
                    Debug.Log("更新HP");
                }
                GameClient.GetGameClient().ReduceHp(m_NeedValue);
            }


            if (m_IsShowLog)
            {
                Debug.Log("更新掛賣武器");
            }
            GameClient.GetGameClient().NewHangSellArmByList(m_WeaponID, m_OutputWeaponCount);

            if (m_IsShowLog)
            {
                Debug.Log("更新收集武器");
            }
            GameClient.GetGameClient().RecudeArmCollectCount(m_WeaponID, 1);
        }
        else
        {
            Debug.LogError("AddSell, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
