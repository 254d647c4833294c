/*
 * Requests packet shop purchase information using only the base parameters. The reply is kept in
 * m_Result and logged, no local state changes, and Result always goes to the shared handler.
 */
using UnityEngine;

public class PacketBuyInfoWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "PacketBuyInfo";

    public APIResult.PacketBuyInfo m_Result;

    public PacketBuyInfoWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_PacketBuyInfo;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.PacketBuyInfo>(Text);

        if(m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "PacketBuyInfo, Text:" + Text);
            }
        }
        else
        {
            Debug.LogError("PacketBuyInfo, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
