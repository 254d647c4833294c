/*
 * Refreshes card race data from the server. Update sends a card race login on its first run, and
 * after that only when NeedAPIByPK has raised a static flag. A successful response syncs card data
 * into ArenaDataBridge.
 */
using UnityEngine;

public class ArenaCardFrame : MonoBehaviour
{
    private const string LOG_SCOPE = "ArenaCardFrame:";
    private bool m_IsShowLog = false;
	
    void Start() 
    {
        if (!CheckGameObject())
            return;
    }

    private bool CheckGameObject()
    {
        string sScope = "ArenaCardFrame:CheckGameObject";

        if (m_IsShowLog)
            Debug.Log(sScope);

        return true;
    }

    static private bool m_bSendAPI = false;
	void Update()
    {
        _HandleCardRaceLoginAPI();
	}

    /// <summary>
    /// Static, so a request raised from anywhere reaches every instance. Several calls before the
    /// next frame collapse into one login.
    /// </summary>
    static private bool m_bNeedAPIByPK;
    static public void NeedAPIByPK()
    {        
        m_bNeedAPIByPK = true;                      
    }  

    private void _HandleCardRaceLoginAPI()
    {
        if (!m_bSendAPI)
        {
            m_bSendAPI = true;
            // Clearing the flag here drops any request raised before the first send, since that
            // login is already going out.
            m_bNeedAPIByPK = false;
            LoginCardRace();
        }
        else
        {
            if (m_bNeedAPIByPK)
            {
                // Cleared before sending, so the following frame does not send the same login
                // again.
                m_bNeedAPIByPK = false;
                LoginCardRace();
            }
        }      
    }
   
    public void LoginCardRace()
    { 
        CardRaceLoginWebClientRequest Req = new CardRaceLoginWebClientRequest();
        Req.TargetGameObject = gameObject;
        Req.SuccessCallback = "OnLoginCardRaceSuccess";
        Req.m_FullScreenAnimat = true;
        GameClient.GetGameClient().HandleRequest(Req);
    }
	
	public void OnLoginCardRaceSuccess( WebClientRequest Req)
    {
        string sScope = "ArenaCardFrame:OnLoginCardRaceSuccess:";
		
        if (m_IsShowLog)
        {
            Debug.Log(sScope);
        }
		
        CardRaceLoginWebClientRequest pReq = Req as CardRaceLoginWebClientRequest;
        // A non-success result shows an error box and skips the card data sync.
        if (pReq.m_Result.Result != WebClientRequest.RESULT_SUCCESS)
        {
              Main.GetInstance().ShowErrorMessageBox(Req, pReq.m_Result.Result);
              return;
        }
        ArenaDataBridge.GetInstance().SyncCardDataFromGameClient();
	}        
}
