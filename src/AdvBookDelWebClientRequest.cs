/*
 * Asks the server to delete one adventure entry and, on success, removes the same entry from the
 * local list chosen by the type. Index and type are sent as form parameters and also kept in
 * fields, so OnSuccess can find the local entry. A type value that matches neither list leaves
 * local data untouched, while HandleCommonResult still runs on every response.
 */
using UnityEngine;
using EntityLibrary;

public class AdvBookDelWebClientRequest : WebClientRequest
{
    //================================================================================
    //  常數
    //================================================================================

    public const string FUNCTION_NAME = "AdvBookDel";







    //================================================================================
    //  欄位
    //================================================================================

    int                     m_Idx;
    /// <summary>
    /// The type selects the local list: EAT_MY_BRAVE_ADV means the player's own adventures, and EAT_FIR_BRAVE_ADV
    /// means friends' adventures.
    /// </summary>
    int                     m_Type;


    /// <summary>
    /// Deserialized from the raw response; its Result field decides whether any local removal
    /// happens.
    /// </summary>
    public APIResult.AdvBookDel m_Result;   //解析結果





    //================================================================================
    //  建構 解構
    //================================================================================

    public AdvBookDelWebClientRequest(int idx, int type)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_AdvBookDel;

        m_Idx = idx;
        m_Type = type;

        Parameters["idx"] = (idx).ToString();
        Parameters["type"] = (type).ToString();
    }








    //================================================================================
    //  操作
    //================================================================================

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.AdvBookDel>(Text);

        if (m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            if (m_IsShowLog) Debug.Log(StringFunction.Time + "AdvBookDel, Text:" + Text);

            //移除勇者冒險
            {
                // Removal happens only on the success branch; on failure the local list is left as
                // it was and the response is only logged.
                if (m_Type == (int)EAdvType.EAT_MY_BRAVE_ADV)
                {
                    GameClient.GetGameClient().RemoveMyBraveAdv(m_Idx);
                }
                else if (m_Type == (int)EAdvType.EAT_FIR_BRAVE_ADV)
                {
                    GameClient.GetGameClient().RemoveFriBraveAdv(m_Idx);
                } 
            }
        }
        else
        {
            Debug.LogError("AdvBookDel, Text:" + Text);
        }

        // Called on both branches with the server's result code, so the shared result handling
        // also runs when the deletion fails.
        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
