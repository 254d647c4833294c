/*
 * Asks the server to link the current account to a Facebook user ID, as a check first or as a
 * forced rebind, according to EBindType. The id and the numeric binding type are both sent.
 * OnSuccess only logs the reply and forwards Result to the shared handler, and changes no local
 * state.
 */
using UnityEngine;

public class BindingAccountWebClientRequest : WebClientRequest
{
    public const string FUNCTION_NAME = "BindingAccount";

    public enum EBindType
    {
        EBT_CHECK = 1,      // 檢查模式
        EBT_FORCE = 2,      // 不管有無資料，強制改綁
    }

    /// <summary>
    /// 該帳號FBID
    /// </summary>
    public string m_sFBUID;

    public APIResult.BindingAccount m_Result;

    /// <summary>
    /// 建構子
    /// </summary>
    /// <param name="sFBUID">FBID</param>
    /// <param name="nBindingType">綁定方式：檢查模式、強制改綁</param>
    public BindingAccountWebClientRequest(string sFBUID, int nBindingType)
    {
        Function = FUNCTION_NAME;
        m_eFunction = EClientRequestType.ECRT_BindingAccount;

        m_sFBUID = sFBUID;

        Parameters["fbid"] = sFBUID;
        // The caller passes a plain int, so a value other than EBindType's 1 and 2 is sent exactly
        // as given.
        Parameters["bindingType"] = nBindingType.ToString();
    }

    public override void OnSuccess(string Text)
    {
        m_Result = JsonHelper.DeserializeObject<APIResult.BindingAccount>(Text);

        if (m_IsShowLog)
        {
            Debug.Log(StringFunction.Time + "BindingAccount, Text:" + Text);
        }

        if (m_Result.Result == 1)
        {

        }
        else
        {
            Debug.LogError("BindingAccount, Text:" + Text);
        }

        Main.GetInstance().HandleCommonResult(m_Result.Result);
    }
}
