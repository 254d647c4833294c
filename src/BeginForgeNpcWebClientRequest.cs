/*
 * Starts forging with one NPC, sending the NPC ID as npc_id. On success the whole parsed response
 * goes to GameClient.LoadNpcForgeBuff. The ID itself is not kept on the request, so OnSuccess
 * works only from the response, and any result code, including failure, is then passed to
 * HandleCommonResult.
 */
using UnityEngine;

public class BeginForgeNpcWebClientRequest : WebClientRequest
{
    //================================================================================
    //  常數
    //================================================================================

    public const string FUNCTION_NAME = "BeginForgeNpc";





    //================================================================================
    //  欄位
    //================================================================================

    public APIResult.BeginForgeNpc m_Result;    //解析結果





    //================================================================================
    //  建構 解構
    //================================================================================

    public BeginForgeNpcWebClientRequest(int nNpcID)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_BeginForgeNpc;

        Parameters["npc_id"] = nNpcID.ToString();
    }








    //================================================================================
    //  操作
    //================================================================================

    public override void OnSuccess(string Text)
    {
        // Parsed before the check, so m_Result holds the response for callers on either branch.
        m_Result = JsonHelper.DeserializeObject<APIResult.BeginForgeNpc>(Text);

        if (m_Result.Result == WebClientRequest.RESULT_SUCCESS)
        {
            if (m_IsShowLog) Debug.Log(StringFunction.Time + "BeginForgeNpc, Text:" + Text);

            //次數放入鍛造的 Npc 資訊
            {
                GameClient.GetGameClient().LoadNpcForgeBuff(m_Result);
            }
        }
        else
        {
            // On failure no forging data is loaded; only the raw text is logged.
            Debug.LogError("BeginForgeNpc, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
