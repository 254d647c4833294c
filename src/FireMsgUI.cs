using UnityEngine;

/// <summary>
/// Confirmation for dismissing the cards checked in the lobby's fire mode: shows how many cards go
/// and the coins they bring, and on Yes sells them to the server.
/// </summary>
public class FireMsgUI : QuamezoRootUI
{
    public const string LOG_SCOPE = "FireMsgUI:";

    private const string CardSellAPIFunctionName = "OnCardSellAPI";
    private const string CardSellAPISuccessFunctionName = "OnCardSellAPISuccess";
    private const string CardSellAPIFailFunctionName = "OnCardSellAPIFail";

    /// <summary>
    /// Server card ids joined by commas, as BraveLobbyFireUI builds them, e.g. "12,34".
    /// </summary>
    private string m_ServerCardArry = string.Empty;

    private BraveLobbyUI m_BraveLobbyUI = null;
    private int m_PayCount;

    public UILabel m_PayCountUILabel;
    public UILabel m_FireCountUILabel;

    #region MonoBehaviour

    private static bool m_IsShowLog = false;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        _HandleVirtualBackKey();
    }

	#endregion

	public override void InitByAwake()
	{
	}
	
	public override bool CheckGameObject()
	{
        string strLogScope = LOG_SCOPE + "CheckGameObject:";
		
		if(m_IsShowLog)
		{
			Debug.Log(strLogScope);
		}
		
		if(!m_PayCountUILabel ||
			!m_FireCountUILabel)
		{
			Debug.LogError(strLogScope + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		
		return true;
	}
	
	public override bool CheckData()
	{
        string strLogScope = LOG_SCOPE + "CheckData:";
		
		if(m_IsShowLog)
		{
			Debug.Log(strLogScope);
		}

		if(m_BraveLobbyUI == null || m_ServerCardArry == string.Empty)
		{
			Debug.LogError(strLogScope + "Data == null");
			return false;
		}
		
		return true;
	}
	
	public override void DefaultUI()
	{
        string strLogScope = LOG_SCOPE + "DefaultUI:";
		
		if(m_IsShowLog)
		{
			Debug.Log(strLogScope);
		}
		
		if(!CheckGameObject())
		{
			return;
		}
	}
	
	public override void DefaultParameter()
	{
	}
	
	/// <summary>
	/// PayCount is the coin total the caller computed for the cards; the server is not asked for
	/// it, and it is what CardSellWebClientRequest credits on success.
	/// </summary>
	public void OnShowFireMsgUI(int PayCount, string ServerCardArry)
	{
        m_BraveLobbyUI = LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI;
		m_PayCount = PayCount;
        m_ServerCardArry = ServerCardArry;
		if(!IsCheckSuccess(true))
		{
			return;
		}
		
		ShowHideUI(true);
		ReflashUI();
	}
	
	public void OnHideFireMsgUI()
	{
        string strLogScope = LOG_SCOPE + "OnHideFireMsgUI, ";
		
		if(m_IsShowLog)
		{
			Debug.Log(strLogScope);
		}
		
		ShowHideUI(false);
	}
	
	public void OnClickYesUIButton()
	{
        string strLogScope = LOG_SCOPE + "OnClickYesUIButton, ";

		if(m_IsShowLog)
		{
			Debug.Log(strLogScope);
		}
		
		if(!IsCheckSuccess(true))
		{
			return;
		}
		
		// The request is sent before the dialog hides; the reply comes back through the named
		// callbacks on this GameObject.
		OnCardSellAPI();
		OnHideFireMsgUI();
	}
	
	public void OnClickNoUIButton()
	{
        string strLogScope = LOG_SCOPE + "OnClickNoUIButton, ";

		if(m_IsShowLog)
		{
			Debug.Log(strLogScope);
		}
		
		if(!IsCheckSuccess(true))
		{
			return;
		}
		
		// Only the dialog closes; the lobby stays in fire mode with the same cards checked.
		OnHideFireMsgUI();
	}
	
	private void _HandleVirtualBackKey()
	{
        string strLogScope = LOG_SCOPE + "_HandleVirtualBackKey:";
        if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
        {
            return;
        }
        
        if(m_IsShowLog)
        {
			Debug.Log(strLogScope + "press");
        }
        
        // The back key counts as a cancel.
        OnClickNoUIButton();
	}
	
	public void OnCardSellAPI()
	{
		if(m_IsShowLog)
        {
			Debug.Log(LOG_SCOPE);
		}
		
        CardSellWebClientRequest Req = new CardSellWebClientRequest(m_ServerCardArry, m_PayCount);
		Req.TargetGameObject = this.gameObject;
		Req.SuccessCallback = CardSellAPISuccessFunctionName;
        Req.FailCallback = CardSellAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest(Req);
	}
	
	public void OnCardSellAPISuccess(WebClientRequest Req)
	{
        if (m_IsShowLog)
        {
			Debug.Log("FireMsgUI:OnCardSellAPISuccess");
		}

        CardSellWebClientRequest Reload = (CardSellWebClientRequest)Req;
		if (Reload.m_Result.Result == 1)
		{
            // The request has already added the coins and removed the sold cards from the client,
            // so the lobby only has to be redrawn from the client's card list, back in base mode.
            m_BraveLobbyUI.AllClearOnCheck();
            m_BraveLobbyUI.OnShowBraveLobbyUI(BraveLobbyUI.EBraveLobbyModeStage.EM_BASE, false);
		}
		else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, Reload.m_Result.Result);
        }
    }

    public void OnCardSellAPIFail(WebClientRequest Req) 
    {
        UnityEngine.Debug.LogError("FireMsgUI:OnCardSellAPIFail");
        // On a link failure nothing was sold; the lobby goes back to the base view.
        m_BraveLobbyUI.OnShowBraveLobbyUI(BraveLobbyUI.EBraveLobbyModeStage.EM_BASE, false);
		Main.GetInstance().ShowLinkErrorMessageBox();
    }

    private void ReflashUI()
	{
        string strLogScope = LOG_SCOPE + "ReflashUI:";
		
		if(m_IsShowLog)
		{
			Debug.Log(strLogScope);
		}

        m_PayCountUILabel.text = m_PayCount.ToString();
        // One id per dismissed card.
        m_FireCountUILabel.text = m_ServerCardArry.Split(',').Length.ToString();
	}
}
