/*
 * Keeps the asset, income and forge race data in step with the server by running three login
 * requests in a fixed chain. On every frame, Update checks two static fields. The first time, it
 * records the player's coin count and sends the asset race login without any condition. After
 * that, it sends the login again only when the coin count differs from the recorded value. A
 * successful asset login syncs asset data into ArenaDataBridge and then sends the income login;
 * that success syncs income data and sends the forge login, which last of all syncs forge data. A
 * failed or non-success step shows a message box and ends the chain there.
 */
using UnityEngine;

public class ArenaAssetFrame : MonoBehaviour
{
    private const string LOG_SCOPE = "ArenaAssetFrame:";
    private bool m_IsShowLog    = false;
	
    void Start() 
    {
        if (!CheckGameObject())
            return;
    }

    private bool CheckGameObject()
    {
        string sScope = "ArenaAssetFrame:CheckGameObject";

        if (m_IsShowLog)
            Debug.Log(sScope);

        return true;
    }

    /// <summary>
    /// Last coin count seen by NeedAPIByCoin. It is static, so all instances share it, and it
    /// starts at 0 until the first call stores a real value.
    /// </summary>
    static private int m_nCoinTemp;
    /// <summary>
    /// Set on the first handled frame and never cleared in this class, so the unconditional first
    /// login is sent once per run for all instances together.
    /// </summary>
    static private bool m_bSendAPI = false;
	void Update()
    {
        _HandleAssetRaceLoginAPI();
	}

    /// <summary>
    /// Reports whether the coin count changed since the previous call and stores the new value
    /// either way. For example, with 100 stored, a count of 120 returns true and stores 120, and
    /// the next call with 120 returns false. Because it is public and stateful, any caller consumes
    /// the change it detects.
    /// </summary>
    static public bool NeedAPIByCoin()
    {        
        int nCoin = GameClient.GetGameClient().PlayerInfoData.Coin;
        if (nCoin == m_nCoinTemp)
        {
            return false;
        }

        m_nCoinTemp = nCoin;
        return true;     
    }  

    private void _HandleAssetRaceLoginAPI()
    {
        if (!m_bSendAPI)
        {
            m_bSendAPI = true;
            // Called only to store the current coin count, so the next frame compares against it
            // instead of 0 and does not send a second login right away.
            NeedAPIByCoin();       
            LoginAssetRace();
        }
        else
        {
            if (ArenaAssetFrame.NeedAPIByCoin())
            {
                LoginAssetRace();
            } 
        }        
    }

    private void LoginAssetRace()
    {
        AssetRaceLoginWebClientRequest Req = new AssetRaceLoginWebClientRequest();
        Req.TargetGameObject = gameObject;
        // Callbacks are named by string, so these values must match the public method names below,
        // or the response will not reach them.
        Req.SuccessCallback = "OnAssetLoginSuccess";
        Req.FailCallback = "OnAssetRaceLoginFail";
        Req.m_FullScreenAnimat = true;
        GameClient.GetGameClient().HandleRequest(Req);
    }

    public void OnAssetLoginSuccess(WebClientRequest Req)
    {
        string sScope = "ArenaAssetFrame:OnAssetLoginSuccess:";

        if (m_IsShowLog)
        {
            Debug.Log(sScope);
        }

        AssetRaceLoginWebClientRequest pReq = Req as AssetRaceLoginWebClientRequest;

        // A non-success result shows an error box and returns before syncing, so the income and
        // forge logins are not sent.
        if (pReq.m_Result.Result != WebClientRequest.RESULT_SUCCESS)
        {
            Main.GetInstance().ShowErrorMessageBox(Req, pReq.m_Result.Result);
            return;
        }

        // Syncing happens before the next login, so asset data is in ArenaDataBridge before the
        // income request goes out.
        ArenaDataBridge.GetInstance().SyncAssetDataFromGameClient();        
        LoginIncomeRace();
    }

    public void OnAssetRaceLoginFail()
    {
        string sScope = "ArenaAssetFrame:OnAssetRaceLoginFail:";

        if (m_IsShowLog)
        {
            Debug.Log(sScope);
        }

        Main.GetInstance().ShowStringTableMessageBox("Asset_RACE_LOGIN_FAIL");
    }

    private void LoginIncomeRace()
    {
        IncomeRaceLoginWebClientRequest Req = new IncomeRaceLoginWebClientRequest();
        Req.TargetGameObject = gameObject;
        Req.SuccessCallback = "OnIncomeLoginSuccess";
        Req.FailCallback = "OnIncomeRaceLoginFail";
        Req.m_FullScreenAnimat = true;
        GameClient.GetGameClient().HandleRequest(Req);
    }

    public void OnIncomeLoginSuccess(WebClientRequest Req)
    {
        string sScope = "ArenaAssetFrame:OnIncomeLoginSuccess:";

        if (m_IsShowLog)
        {
            Debug.Log(sScope);
        }

        IncomeRaceLoginWebClientRequest pReq = Req as IncomeRaceLoginWebClientRequest;

        if (pReq.m_Result.Result != WebClientRequest.RESULT_SUCCESS)
        {
            Main.GetInstance().ShowErrorMessageBox(Req, pReq.m_Result.Result);
            return;
        }

        // Income data is synced before the forge request, mirroring the asset step.
        ArenaDataBridge.GetInstance().SyncIncomeDataFromGameClient();
        LoginForgeRace();
    }

    public void OnIncomeRaceLoginFail()
    {
        string sScope = "ArenaAssetFrame:OnIncomeRaceLoginFail:";

        if (m_IsShowLog)
        {
            Debug.Log(sScope);
        }

        Main.GetInstance().ShowStringTableMessageBox("INCOME_RACE_LOGIN_FAIL");
    }

    private void LoginForgeRace()
    {
        ForgeRaceLoginWebClientRequest Req = new ForgeRaceLoginWebClientRequest();
        Req.TargetGameObject = gameObject;
        Req.SuccessCallback = "OnForgeRaceLoginSuccess";
        Req.FailCallback = "OnForgeRaceLoginFail";
        Req.m_FullScreenAnimat = true;
        GameClient.GetGameClient().HandleRequest(Req);
    }

    public void OnForgeRaceLoginSuccess(WebClientRequest Req)
    {
        string sScope = "ArenaAssetFrame:OnForgeRaceLoginSuccess:";

        if (m_IsShowLog)
        {
            Debug.Log(sScope);
        }

        ForgeRaceLoginWebClientRequest pReq = Req as ForgeRaceLoginWebClientRequest;

        if (pReq.m_Result.Result != WebClientRequest.RESULT_SUCCESS)
        {
            Main.GetInstance().ShowErrorMessageBox(Req, pReq.m_Result.Result);
            return;
        }

        // Forge success is the end of the chain; nothing further is requested.
        ArenaDataBridge.GetInstance().SyncForgeDataFromGameClient();
    }

    public void OnForgeRaceLoginFail()
    {
        string sScope = "ArenaAssetFrame:OnForgeRaceLoginFail:";

        if (m_IsShowLog)
        {
            Debug.Log(sScope);
        }

        Main.GetInstance().ShowStringTableMessageBox("FORGE_RACE_LOGIN_FAIL"); 
    }
}
