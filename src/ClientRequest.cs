/*
 * Base class for HTTP API requests. Each request carries its function name, parameter dictionary
 * and request type, and subclasses override OnSuccess and OnFail to parse replies. A caller
 * registers a GameObject and message names with SetCallbackObject. NotifySuccessCallback and
 * NotifyFailCallback then deliver the request itself to that object through SendMessage and update
 * the static call counters.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

//HttpApi
//1.每隻API負責自己的WebClientRequest
//2.GameClient當所有的Container

public class ClientRequest//RequestObject
{
    //For Debug
    public static int m_nAPICallCount = 0;
    //For Debug
    public static int m_nAPICallSuccessCount = 0;
    //For Debug
    public static int m_nAPICallFailCount = 0;
    //For Debug
    private static void _DebugPlusAPICount(bool bSuccess)
    {
        // Each notify call adds one to the total and one to either the success or the fail count;
        // DebugClearAPICount zeroes all three.
        m_nAPICallCount++;
        if (bSuccess)
        {
            m_nAPICallSuccessCount++;
        }
        else
        {
            m_nAPICallFailCount++;
        }
    }
    //For Debug
    public static void DebugClearAPICount()
    {
        m_nAPICallCount = 0;
        m_nAPICallSuccessCount = 0;
        m_nAPICallFailCount = 0;
    }

    public bool IsProcessing = false;
    public bool HandleRetry = false;            //送出請求(是否重新送件)(此屬性非Client的Retry)
    public bool SupportRetry = true;            //支援重送
    public bool Retry = false;
    public bool HideProcessingUI = false;

    public bool m_bIsRedirectIosServerIPAPI = false;

    public bool m_FullScreenAnimat = true;

    /// <summary>
    /// This flag is static, so setting it turns verbose logging on or off for every request. Error
    /// logs in subclasses are written regardless.
    /// </summary>
    public static bool m_IsShowLog = false;

    public EClientRequestType m_eFunction;

    public string Function = string.Empty;
    public Dictionary<string, string> Parameters = new Dictionary<string, string>();

    public GameObject TargetGameObject;
    public string SuccessCallback = string.Empty;
    public string FailCallback = string.Empty;

    // 設定callback
    public void SetCallbackObject(GameObject TargetObj, string SuccessMsg, string FailMsg)
    {
        TargetGameObject = TargetObj;

        // An empty message name leaves the existing callback unchanged, so passing empty for one
        // of the two updates only the other.
        if (SuccessMsg != string.Empty)
        {
            SuccessCallback = SuccessMsg;
        }
        if (FailMsg != string.Empty)
        {
            FailCallback = FailMsg;
        }
    }

    // 成功處理
    public void NotifySuccessCallback()
    {
        //For debug
        _DebugPlusAPICount(true);
        // Nothing is sent when the target is null, inactive in the hierarchy, or has no message
        // name set. DontRequireReceiver means a target without that method raises no error.
        if (TargetGameObject != null && TargetGameObject.activeInHierarchy && SuccessCallback != string.Empty)
        {
            TargetGameObject.SendMessage(SuccessCallback, this, SendMessageOptions.DontRequireReceiver);
        }
    }

    // 失敗處理
    public void NotifyFailCallback()
    {
        //For Debug
        _DebugPlusAPICount(false);
        if (TargetGameObject != null && TargetGameObject.activeInHierarchy && FailCallback != string.Empty)
        {
            TargetGameObject.SendMessage(FailCallback, this, SendMessageOptions.DontRequireReceiver);
        }
    }

    // 每個ClientRequest都實作一個這個Method
    public virtual string GetUrl(string Host)
    {
        // The base version adds the function name as the API parameter and returns the host
        // unchanged.
        Parameters["API"] = Function;
        return Host;
    }

    // 失敗則進行此meyhod
    public virtual void OnFail(string ErrorMessage)
    {
        if(m_IsShowLog) Debug.Log("Request [" + Function + "] Error = " + ErrorMessage);
    }

    // 成功則進行此meyhod
    public virtual void OnSuccess(string Text)
    {
        if(m_IsShowLog) Debug.Log("Function = " + Function + "Text = " + Text);
    }

    protected void _ShowCommonLog(string sFunction, int nErrorCode, string sText)
    {
        // Code 1 means success and is logged only when verbose logging is on. Codes below 1 are
        // logged as errors, and codes above 1 as plain messages.
        if (nErrorCode == 1)
        {
            if(m_IsShowLog) Debug.Log(StringFunction.Time + nErrorCode + ", sText:" + sText);
        }
        else if (nErrorCode < 1)
        {
            Debug.LogError(nErrorCode + ", sText:" + sText);
        }
        else
        {
            Debug.Log(nErrorCode + ", sText:" + sText);
        }
    }
}
