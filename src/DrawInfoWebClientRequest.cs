/*
 * Fetches draw information. On result 1 it passes the returned packet list to GameClient for bulk
 * insertion; other results are logged as errors. In either case the result code then goes to the
 * common result handler, and no parameters are set in this class.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrawInfoWebClientRequest : WebClientRequest
{
    //共用
    public const string FUNCTION_NAME = "DrawInfo";
    public int m_CardDrawTemplateID = 0;
    public APIResult.DrawInfo m_Result;

    public DrawInfoWebClientRequest()
    {
        Function = FUNCTION_NAME;
        
        m_eFunction = EClientRequestType.ECRT_DrawInfo;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.DrawInfo>(Text);
        if (m_Result.Result == 1)
        {
            if(m_IsShowLog) Debug.Log(StringFunction.Time + "DrawInfo, Text:" + Text);

            //礦包批量插入
            GameClient.GetGameClient().GetPacketInfoList(m_Result.PacketInfo);

            
        }
        else
        {
            Debug.LogError("DrawInfo, Text:" + Text);
        }
        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
