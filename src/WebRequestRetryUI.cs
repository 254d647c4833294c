/*
 * On its first Update, opens one system message box asking whether to retry the network request.
 * The button handlers write the answer into TargetRequest's HandleRetry and Retry flags and then
 * clear TargetRequest. On the next Update after that, the null TargetRequest makes the component
 * destroy itself.
 */
using UnityEngine;

public class WebRequestRetryUI : MonoBehaviour
{
    private const string RetryMsgboxYesFunctionName = "OnClickRetryMsgboxYesBtn";
    private const string RetryMsgboxNoFunctionName = "OnClickRetryMsgboxNoBtn";

    public string ErrorMessage = string.Empty;

    public ClientRequest TargetRequest;

    private bool m_ShowMessageBox;

	// Use this for initialization
	void Start () 
    {
    
	}
	
	// Update is called once per frame
	void Update () {
        // m_ShowMessageBox makes the box open once per component rather than every frame.
        if (m_ShowMessageBox == false)
        {
            m_ShowMessageBox = true;
            SystemMsgBoxRequest TmpRequest = new SystemMsgBoxRequest();

            TmpRequest.m_eButtonType = SystemMsgBox.EButtonType.EBT_OK;
            TmpRequest.m_CallbackObject = gameObject;
            TmpRequest.m_YesBtnCallbackFunction = RetryMsgboxYesFunctionName;
            TmpRequest.m_NoBtnCallbackFunction = RetryMsgboxYesFunctionName;
            TmpRequest.m_sTitle = StringTranslatorByLoading.GetText("SYSTEM_MSB_BOX_TITLE");
            TmpRequest.m_sContent = StringTranslatorByLoading.GetText("NETWORK_FAIL_RETRY_OR_NOT");

            Main.GetInstance().m_SystemMsgBox.OnShowMsgBoxUI(TmpRequest);
        }

        // Destroy(this) removes only this component, not its GameObject, which served as the box's
        // callback object.
        if (TargetRequest == null)
        {
            Destroy(this);
        }
	}

    public void OnClickRetryMsgboxYesBtn()
    {
        // TargetRequest must be non-null here; clearing it afterwards lets the next Update destroy
        // this component.
        TargetRequest.HandleRetry = true;
        TargetRequest.Retry = true;
        TargetRequest = null;
    }

    /// <summary>
    /// Records a no-retry answer for the request, then leaves through QuamezoPlugin.QuitAndGoBack.
    /// </summary>
    public void OnClickRetryMsgboxNoBtn()
    {
        TargetRequest.HandleRetry = true;
        TargetRequest.Retry = false;
        TargetRequest = null;
        
        // 因登入是在標題動畫時,登出回標題時
        // 會碰到登入失敗,說你要不要離開,選不要時
        // 會因為loading太快而重新傳送,導致又跳出
        // 這遊戲不用失敗請求的話,那也就只有離開了
        QuamezoPlugin.QuitAndGoBack();
    }
}
