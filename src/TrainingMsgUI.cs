/*
 * Confirmation dialog for a card training mix. It shows the cost and the player's current count of
 * item 1, and on Yes it sends a mix request for the stored target card and material list and hides
 * at once. A successful result stores the response, plays effects and sounds and raises the
 * full-screen fade. Update then counts three seconds before dropping the fade and returning the
 * lobby to base mode if the target card is at max level, or to training mode otherwise.
 * OnShowTrainingMsgUI must run first, because CheckData needs the lobby reference and a nonzero
 * card id.
 */
using UnityEngine;
using LitJson;
using EntityLibrary;

public class TrainingMsgUI : QuamezoRootUI
{
    public const string LOG_SCOPE = "TrainingMsgUI:";

    private const string CardMixAPIFunctionName = "OnCardMixAPI";
    /// <summary>
    /// These strings must match the callback method names below, because the request refers to them
    /// only by name.
    /// </summary>
    private const string CardMixAPISuccessFunctionName = "OnCardMixAPISuccess";
    private const string CardMixAPIFailFunctionName = "OnCardMixAPIFail";

    /// <summary>
    /// Seconds the effects hold the fade before the lobby switches. The comparison is strict, so at
    /// about 60 frames per second the switch lands on roughly the 181st frame.
    /// </summary>
    private const float m_FXEndTime = 3.0f;
    /// <summary>
    /// Adds up deltaTime only while m_FXEndReciprocal is set, and is reset to 0 when the wait ends.
    /// </summary>
    private float m_FXEndTimer = 0;
    private bool m_FXEndReciprocal = false;

    /// <summary>
    /// Material card list, passed unchanged into the mix request.
    /// </summary>
    private string m_ServerCardArry = string.Empty;

    private BraveLobbyUI m_BraveLobbyUI = null;
    private int m_TrainingServerCardID;
    private int m_PayCount;

    /// <summary>
    /// Last successful mix response. PlayEndFX and the timer read its mix type, level-up flag and
    /// target card from it.
    /// </summary>
    private CardMixWebClientRequest m_CardMixWebClientRequest = null;

    public UILabel m_PayCountUILabel;
    public UILabel m_NowCountUILabel;

    #region MonoBehaviour

    private static bool m_IsShowLog = false;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The effect timer advances every frame, and then the back key is checked.
        EndFXReciprocalUpdate();
        _HandleVirtualBackKey();
    }

    private void PlayEndFX()
    {
        // Every child of the training grid must carry a LoungeItemTemplate, and each one gets the
        // glow effect.
        LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI.PlayResultFX(m_CardMixWebClientRequest.m_Result.MixType);
        
        GameObject TrainGrid = m_BraveLobbyUI.m_BraveLobbyTrainingUI.m_TrainingUIGrid.gameObject;
        int ChildCount = TrainGrid.transform.childCount;
        for (int i = 0; i < ChildCount; ++i )
        {
			LoungeItemTemplate Item = TrainGrid.transform.GetChild(i).GetComponent<LoungeItemTemplate>();
            QuamezoHelper.PlayFX(Item.m_FX, "CardTrainingGlowPopUp");
        }

        SoundManager.GetInstance().PlaySound( QuamezoHelper.ESoundType.EST_CARD_TRANING );

        if (m_CardMixWebClientRequest.m_IsLvUP)
        {
            SoundManager.GetInstance().PlaySound( QuamezoHelper.ESoundType.EST_CARD_TRANING_LEVEL_UP );
        }

        // The fade stays on until EndFXReciprocalUpdate passes m_FXEndTime.
        Main.GetInstance().m_FadeUI.SetActive(true);
        m_FXEndReciprocal = true;
    }

    private void EndFXReciprocalUpdate()
    {
        if (m_FXEndReciprocal)
        {
            m_FXEndTimer += Time.deltaTime;
            if (m_FXEndTimer > m_FXEndTime)
            {
                m_FXEndReciprocal = false;
                m_FXEndTimer = 0;
                Main.GetInstance().m_FadeUI.SetActive(false);
                
                // A card at max level cannot train further, so the lobby goes back to base mode;
                // otherwise the training view is reopened.
                if (m_BraveLobbyUI.IsCardLvMax(m_CardMixWebClientRequest.m_TargetCard))
                {
                    m_BraveLobbyUI.OnShowBraveLobbyUI(BraveLobbyUI.EBraveLobbyModeStage.EM_BASE, false);
                }
                else
                {
                    Debug.Log("m_RealShowLoungeUIGrid:" + m_BraveLobbyUI.m_RealShowLoungeUIGrid.transform.childCount +
                    ",m_AllLoungeUIGrid Count:" + m_BraveLobbyUI.m_AllLoungeUIGrid.transform.childCount +
                        ", m_LoungeMap Count:" + m_BraveLobbyUI.m_LoungeMap.Count + ", m_LoungeItemMap Count:" + m_BraveLobbyUI.m_LoungeItemMap.Count);
                    m_BraveLobbyUI.OnShowBraveLobbyUI(BraveLobbyUI.EBraveLobbyModeStage.EM_TRAINING, false);
                }
            }
        }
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
			!m_NowCountUILabel)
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

		// A null lobby or a card id of 0 fails every IsCheckSuccess call, which blocks showing,
		// Yes and No.
		if(m_BraveLobbyUI == null || m_TrainingServerCardID == 0)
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
	
	public void OnShowTrainingMsgUI(int TrainingServerCardID, string ServerCardArry, int PayCount)
	{
        // The lobby reference is taken before IsCheckSuccess, because CheckData rejects a null
        // lobby.
        m_BraveLobbyUI = LobbyStage.GetInstance().m_LobbyUI.m_BraveLobbyUI;
		m_TrainingServerCardID = TrainingServerCardID;
        m_ServerCardArry = ServerCardArry;
		m_PayCount = PayCount;
		if(!IsCheckSuccess(true))
		{
			return;
		}
		
		ShowHideUI(true);
		ReflashUI();
	}
	
	public void OnHideTrainingMsgUI()
	{
        string strLogScope = LOG_SCOPE + "OnHideTrainingMsgUI, ";
		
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
		
		// The request is sent first and the dialog is hidden right away; the result arrives later
		// through the success or fail callback.
		OnCardMixAPI();
		OnHideTrainingMsgUI();
		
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
		
		OnHideTrainingMsgUI();
	}
	
	private void _HandleVirtualBackKey()
	{
        string strLogScope = LOG_SCOPE + "_HandleVirtualBackKey:";
        // Acts only when the helper reports that this UI accepts the virtual back button, and then
        // behaves like No.
        if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
        {
            return;
        }
        
        if(m_IsShowLog)
        {
			Debug.Log(strLogScope + "press");
        }
        
        OnClickNoUIButton();
	}
	
	public void OnCardMixAPI()
	{
		if(m_IsShowLog)
        {
			Debug.Log(LOG_SCOPE);
		}
		
        CardMixWebClientRequest Req = new CardMixWebClientRequest(m_TrainingServerCardID, m_ServerCardArry, m_PayCount);
		Req.TargetGameObject = this.gameObject;
		Req.SuccessCallback = CardMixAPISuccessFunctionName;
        Req.FailCallback = CardMixAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest(Req);
	}
	
	public void  OnCardMixAPISuccess(WebClientRequest Req)
	{
        if (m_IsShowLog)
        {
			Debug.Log("TrainingMsgUI:OnCardMixAPISuccess");
		}

        CardMixWebClientRequest Reload = (CardMixWebClientRequest)Req;
		// Only Result 1 keeps the response and starts the effects; any other code shows the error
		// box for it and leaves the lobby unchanged.
		if (Reload.m_Result.Result == 1)
		{
            m_CardMixWebClientRequest = Reload;
            PlayEndFX();
		}
		else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, Reload.m_Result.Result);
        }
    }

    public void OnCardMixAPIFail(WebClientRequest Req) 
    {
        UnityEngine.Debug.LogError("TrainingMsgUI:OnCardMixAPIFail");
        // On a transport failure the lobby goes back to base mode before the link error box is
        // shown.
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
        // The current count is read fresh from the client for item id 1 on each refresh.
        m_NowCountUILabel.text = GameClient.GetGameClient().FindItemCountByItemID(1).ToString();
	}
}
