/*
 * Loads the friend list into GameClient along with the visit count. It then raises a static flag
 * that UI code polls through NeedRefreshUI.
 */
using UnityEngine;

public class SociaListWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "SociaList";
    public const string INVALID_FACEBOOK_ID = "-1";

    public APIResult.SociaList m_Result;

    public SociaListWebClientRequest()
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_SociaList;
    }

    /// <summary>
    /// 用來檢查好友列表更新的狀態，由API回來時設定為true
    /// </summary>
    private static bool m_bNeedRefreshUI = false;
    /// <summary>
    /// Reads and clears the flag in one call, so after one success only the first caller gets true.
    /// Later calls return false until another successful reply arrives. The flag is static, so all
    /// instances share it.
    /// </summary>
    public static bool NeedRefreshUI()
    {
        if(m_bNeedRefreshUI)
        {
            m_bNeedRefreshUI = false;
            return true;
        }

        return false;
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.SociaList>(Text);

        if(m_Result.Result == 1)
        {
            if (m_IsShowLog)
            {
                Debug.Log(StringFunction.Time + "SociaList, Text:" + Text);
            }

            // 設置全域數據
            GameClient.GetGameClient().GetSocialListMap(m_Result);
            GameClient.GetGameClient().VisitNum = m_Result.VisitNum;

            // 設置好友列表更新狀態
            m_bNeedRefreshUI = true;
        }
        else
        {
            Debug.LogError("SociaList, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
