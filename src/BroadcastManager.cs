/*
 * Fetches the server broadcast periodically and shows the broadcast UI when the request succeeds.
 * The first request is sent on the first frame in which the town stage is current; after that, the
 * timer started at that moment triggers further requests every UPDATE_INTERVAL seconds. Results
 * come back through callbacks that are named by string on the request.
 */
using UnityEngine;

public class BroadcastManager : MonoBehaviour 
{
	public const string LOG_SCOPE = "BroadcastManager:";
	
	/// <summary>
	/// These strings must stay equal to the names of the callback methods below, because the
	/// request refers to those methods by name on TargetGameObject.
	/// </summary>
	private const string GetBroadcastAPISuccessFunctionName = "OnGetBroadcastAPISuccess";
	private const string GetBroadcastAPIFailFunctionName = "OnGetBroadcastAPIFail";
	
	/// <summary>
	/// In seconds, 1800 is a request every 30 minutes.
	/// </summary>
	private const float UPDATE_INTERVAL = 1800.0f; 
	
	private BroadcastManager m_Instance = null;
	
	private UI.UITimer m_UpdateTimer = new UI.UITimer(); 

	/// <summary>
	/// Being static, the flag makes the first send happen once per run, not once per component
	/// instance.
	/// </summary>
	private static bool m_bSendAPI = false;
	
	private static bool m_IsShowLog = false; 
	
	public static BroadcastManager Instance
	{
		get
		{
			return Main.GetBroadcastManager();
		}
	}
	
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		_HandleGetBroadcastAPI();
		OnTickUpdateTimer();
	}
	
	private void OnTickUpdateTimer()
	{
		if(m_UpdateTimer.TickTimer())
		{
			OnGetBroadcastAPI();
		}
	}
	
	/// <summary>
	/// Does nothing until the town stage is current. It then sends one request at once and enables
	/// the repeating timer, so later sends come only from OnTickUpdateTimer.
	/// </summary>
	private void _HandleGetBroadcastAPI()
	{
		if(!m_bSendAPI)
		{
			if(!TownStage.IsCurrentStage())
			{
				return;
			}
			m_bSendAPI = true;
			OnGetBroadcastAPI();
			m_UpdateTimer.EnableTimer(true, UPDATE_INTERVAL, true);
		}
	}
		
	public void OnGetBroadcastAPI()
	{
		if (m_IsShowLog)
		{
			Debug.Log(LOG_SCOPE +  "OnGetBroadcastAPI");
		}
		
        GetBroadcastWebClientRequest Req = new GetBroadcastWebClientRequest();
		Req.TargetGameObject = this.gameObject;
		Req.SuccessCallback = GetBroadcastAPISuccessFunctionName;
		Req.FailCallback = GetBroadcastAPIFailFunctionName;
		Req.m_FullScreenAnimat = false;
		GameClient.GetGameClient().HandleRequest(Req);
	}

	public void OnGetBroadcastAPISuccess(WebClientRequest Req)
	{	
		if (m_IsShowLog)
		{
			Debug.Log(LOG_SCOPE +  "OnGetBroadcastAPISuccess");
		}
		
		GetBroadcastWebClientRequest GetBroadcastReq = (GetBroadcastWebClientRequest)Req;
		
		// A result code of 1 means success; any other code is passed to the error message box.
		if (GetBroadcastReq.m_Result.Result == 1)
		{
			Main.GetInstance().m_BroadcastUI.OnShowUI();
		}else
		{
			//錯誤訊息
			Main.GetInstance().ShowErrorMessageBox(Req, GetBroadcastReq.m_Result.Result);
		}
	}
	
	public void OnGetBroadcastAPIFail(WebClientRequest Req)
	{
		Debug.LogError(LOG_SCOPE + "OnGetBroadcastAPIFail");
		Main.GetInstance().ShowLinkErrorMessageBox();
	}
}
