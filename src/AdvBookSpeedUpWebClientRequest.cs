using UnityEngine;
using EntityLibrary;

/// <summary>
/// Speeds up one node of an adventure map, paying either stamina or hourglasses, and then marks the node
/// as sped up locally.
/// </summary>
public class AdvBookSpeedUpWebClientRequest : WebClientRequest
{
    //================================================================================
    //  常數
    //================================================================================

    public const string FUNCTION_NAME = "AdvBookSpeedUp";







    //================================================================================
    //  欄位
    //================================================================================

    int                                 m_Idx;
    int                                 m_Type;
    /// <summary>
    /// This identifies which node on the adventure map gets the speed-up.
    /// </summary>
    int                                 m_NodeIdx;
    /// <summary>
    /// This is the cost to deduct. It is applied as stamina when hp_use is true, and as the hourglass
    /// item otherwise.
    /// </summary>
    int                                 m_Count;


    public APIResult.AdvBookSpeedUp     m_Result;   //解析結果


    //黃金版
    bool                                m_hp_use = true;





    //================================================================================
    //  建構 解構
    //================================================================================

    public AdvBookSpeedUpWebClientRequest(int idx, int type, int node_idx, bool hp_use, int Count)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_AdvBookSpeedUp;

        m_Idx = idx;
        m_Type = type;
        m_NodeIdx = node_idx;
        m_hp_use = hp_use;
        m_Count = Count;

        Parameters["idx"] = (idx).ToString();
        Parameters["type"] = (type).ToString();
        Parameters["node_idx"] = (node_idx).ToString();
        // The server receives the payment mode as "1" or "0".
        if (hp_use) { Parameters["hp_use"] = "1"; } else { Parameters["hp_use"] = "0"; }
    }








    //================================================================================
    //  操作
    //================================================================================

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.AdvBookSpeedUp>(Text);

        if (m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            if (m_IsShowLog) Debug.Log(StringFunction.Time + "AdvBookSpeedUp, Text:" + Text);


            // Payment is deducted only after the server confirms. The amount is the count supplied
            // by the caller, not a value from the reply.
            if (m_hp_use) 
            {
                //感叹号按钮请求
                GameClient.GetGameClient().ReduceHp(m_Count);
            }

            else
            {
                //黄金版请求
                GameClient.GetGameClient().ReduceItemByItemID((uint)EItemID.EIID_TIME_HOURGLASS, m_Count);
            }

            //設定勇者冒險的地圖資訊
            GameClient.GetGameClient().AddSpeedBraveAdv((EAdvType)m_Type, m_Idx, m_NodeIdx, (int)BraveAdventureItemTemplate.UINodeData.EState.ES_PASS, true);
        }
        else
        {
            Debug.LogError("AdvBookSpeedUp, Text:" + Text);
        }

        // The result code is handed on on both success and failure.
        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
