/*
 * Sends the AddSearch call for one NPC and, when the server reports success, applies the same
 * effect locally. The player's SearchNpc is set to that NPC, and the NPC table's SearchHP cost is
 * taken from stamina. The NPC ID is kept in a field because the response handler needs it after
 * the request returns. HandleCommonResult runs last on both branches, except when the NPC table
 * lookup fails.
 */
using EntityLibrary;
using UnityEngine;

public class AddSearchWebClientRequest : WebClientRequest
{
    //================================================================================
    //  常數
    //================================================================================

    public const string FUNCTION_NAME = "AddSearch";







    //================================================================================
    //  欄位
    //================================================================================

    public int                  m_NpcID;            //NPC_ID

    /// <summary>
    /// Filled from the response text at the start of OnSuccess; callers read it after the request
    /// completes.
    /// </summary>
    public APIResult.AddSearch  m_Result;           //解析結果







    //================================================================================
    //  建構 解構
    //================================================================================

    public AddSearchWebClientRequest(int npc_id)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_AddSearch;

        m_NpcID = npc_id;

        Parameters["npc_id"] = npc_id.ToString();
    }









    //================================================================================
    //  操作
    //================================================================================

    public override void OnSuccess(string Text)
    {   
        m_Result = JsonHelper.DeserializeObject<APIResult.AddSearch>(Text);

        if (m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            if (m_IsShowLog) Debug.Log(StringFunction.Time + "AddSearch, Text:" + Text);

            //PlayerInfo更新 SearchNpc
            {
                GameClient.GetGameClient().PlayerInfoData.SearchNpc = m_NpcID;
            }

            //扣除 行動力
            {
                // If the template is missing, the method logs and returns here. SearchNpc has
                // already been updated, but no stamina is taken and HandleCommonResult is not
                // called.
                NPCTemplate _NpcTable = TableManager.GetNPCTemplate((uint)m_NpcID);
                if (_NpcTable == null) { Debug.LogError("AddSearchNPCTemplate is null, id=" + m_NpcID); return; }

                GameClient.GetGameClient().ReduceHp((int)_NpcTable.SearchHP);
            }

            if (m_IsShowLog) Debug.Log("更新PlayerInfo.SearchNpc");
            if (m_IsShowLog) Debug.Log("更新PlayerInfo.Hp");
        }
        else
        {
            Debug.LogError("AddSearch, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
