/*
 * Sends the same three login requests as the forge frame, but in the order income, asset, forge.
 * Each step's data is synced into ArenaDataBridge before its success handler sends the next
 * request. Update watches the player's coin count instead of an external flag. The first Update of
 * any instance sends the chain once and records the coin value. Every later frame on which the
 * coin value differs from the recorded one sends the chain again. A failure or a non-success
 * result shows a message box and ends the chain at that step.
 */
using UnityEngine;
using UI;

// IncomeRaceLoginWebClientRequest
public class ArenaIncomeFrame : MonoBehaviour
{
    const string LOG_SCOPE = "ArenaIncomeFrame:";
    bool m_IsShowLog;

    // ----------------------------------------------------------------------------
    static bool m_bSendAPI = false;
    /// <summary>
    /// Last coin value seen by NeedAPIByCoin. It is static and starts at 0, and it is shared by
    /// every instance and by any outside caller.
    /// </summary>
    static int m_nCoinTemp;
    // ----------------------------------------------------------------------------
    void Start()
    {
        if (!CheckGameObject())
        {
            return;
        }
    }

    bool CheckGameObject()
    {

        string LOG_FUNCTION_NAME = LOG_SCOPE + "CheckGameObject";

        if (m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_NAME);
        }

        return true;
    }

    // ----------------------------------------------------------------------------
    void Update()
    {
        _HandleIncomeRaceLoginAPI();
    }

    // ----------------------------------------------------------------------------
    public static bool NeedAPIByCoin()
    {
        // Returns true only when the coin value differs from the cached one, and caches the new
        // value. Example: cache 120, coins 150 gives true and caches 150; a next call with 150
        // gives false. Because the cache is updated, a call from other code consumes the change,
        // and this frame's Update will not react to it.
        int Coin = GameClient.GetGameClient().PlayerInfoData.Coin;

        if (Coin == m_nCoinTemp)
        {
            return false;
        }

        m_nCoinTemp = Coin;

        return true;
    }

    // ----------------------------------------------------------------------------
    void _HandleIncomeRaceLoginAPI()
    {
        // The return value is ignored here; the call only seeds the cache with the current coins.
        // Without it, a starting coin value other than 0 would look like a change on the next
        // frame and send a second chain straight after this one.
        if (!m_bSendAPI)
        {
            m_bSendAPI = true;
            NeedAPIByCoin(); // init
            LoginIncomeRace();
        }
        else
        {
            // Any change, up or down, sends a full chain; changes on two separate frames send two
            // chains.
            if (NeedAPIByCoin())
            {
                LoginIncomeRace();
            }
        }
    }

    // ----------------------------------------------------------------------------
    void LoginIncomeRace()
    {
        // The callback strings name the public handlers below and must match them exactly; the
        // asset and forge requests follow the same pattern.
        IncomeRaceLoginWebClientRequest Req = new IncomeRaceLoginWebClientRequest();
        Req.TargetGameObject = this.gameObject;
        Req.SuccessCallback = "OnIncomeLoginSuccess";
        Req.FailCallback = "OnIncomeRaceLoginFail";
        Req.m_FullScreenAnimat = true;
        GameClient.GetGameClient().HandleRequest(Req);
    }

    public void OnIncomeLoginSuccess(WebClientRequest Req)
    {
        string LOG_FUNCTION_NAME = LOG_SCOPE + "OnIncomeLoginSuccess:";

        if (m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_NAME);
        }

        IncomeRaceLoginWebClientRequest webReq = Req as IncomeRaceLoginWebClientRequest;
        // A non-success result code shows the error box and returns, so the asset and forge steps
        // are skipped for this chain.
        if (webReq.m_Result.Result != WebClientRequest.RESULT_SUCCESS)
        {
            Main.GetInstance().ShowErrorMessageBox(Req, webReq.m_Result.Result);
            return;
        }
        else
        {
            // Income data is synced before the asset login, so it stays current even if a later
            // step fails.
            ArenaDataBridge.GetInstance().SyncIncomeDataFromGameClient();

            LoginAssetRace();
        }
    }

    /// <summary>
    /// Sends nothing further; the chain runs again only after the coin value next changes.
    /// </summary>
    public void OnIncomeRaceLoginFail()
    {
        string LOG_FUNCTION_NAME = LOG_SCOPE + "OnIncomeRaceLoginFail:";

        if (m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_NAME);
        }

        Main.GetInstance().ShowStringTableMessageBox("INCOME_RACE_LOGIN_FAIL");
    }

    // ----------------------------------------------------------------------------
    void LoginAssetRace()
    {
        AssetRaceLoginWebClientRequest Req = new AssetRaceLoginWebClientRequest();
        Req.TargetGameObject = this.gameObject;
        Req.SuccessCallback = "OnAssetLoginSuccess";
        Req.FailCallback = "OnAssetRaceLoginFail";
        Req.m_FullScreenAnimat = true;
        GameClient.GetGameClient().HandleRequest(Req);
    }

    public void OnAssetLoginSuccess(WebClientRequest Req)
    {
        string LOG_FUNCTION_NAME = LOG_SCOPE + "OnAssetLoginSuccess:";

        if (m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_NAME);
        }

        AssetRaceLoginWebClientRequest webReq = Req as AssetRaceLoginWebClientRequest;
        if (webReq.m_Result.Result != WebClientRequest.RESULT_SUCCESS)
        {
            Main.GetInstance().ShowErrorMessageBox(Req, webReq.m_Result.Result);
            return;
        }
        else
        {
            // Asset data is synced, then the forge login goes out as the final step, whereas in
            // the forge frame the forge login comes first.
            ArenaDataBridge.GetInstance().SyncAssetDataFromGameClient();
            LoginForgeRace();
        }
    }

    public void OnAssetRaceLoginFail()
    {
        string LOG_FUNCTION_NAME = LOG_SCOPE + "OnAssetRaceLoginFail:";

        if (m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_NAME);
        }

        Main.GetInstance().ShowStringTableMessageBox("Asset_RACE_LOGIN_FAIL");
    }

    // ----------------------------------------------------------------------------
    void LoginForgeRace()
    {
        ForgeRaceLoginWebClientRequest Req = new ForgeRaceLoginWebClientRequest();
        Req.TargetGameObject = this.gameObject;
        Req.SuccessCallback = "OnForgeRaceLoginSuccess";
        Req.FailCallback = "OnForgeRaceLoginFail";
        Req.m_FullScreenAnimat = true;
        GameClient.GetGameClient().HandleRequest(Req);
    }

    public void OnForgeRaceLoginSuccess(WebClientRequest Req)
    {
        string LOG_FUNCTION_NAME = LOG_SCOPE + "OnForgeRaceLoginSuccess:";

        if (m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_NAME);
        }

        ForgeRaceLoginWebClientRequest webReq = Req as ForgeRaceLoginWebClientRequest;
        if (webReq.m_Result.Result != WebClientRequest.RESULT_SUCCESS)
        {
            Main.GetInstance().ShowErrorMessageBox(Req, webReq.m_Result.Result);
            return;
        }
        else
        {
            // Final step: forge data is synced and no further request is sent.
            ArenaDataBridge.GetInstance().SyncForgeDataFromGameClient();
        }
    }

    public void OnForgeRaceLoginFail()
    {
        string LOG_FUNCTION_NAME = LOG_SCOPE + "OnForgeRaceLoginFail:";

        if (m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_NAME);
        }

        Main.GetInstance().ShowStringTableMessageBox("FORGE_RACE_LOGIN_FAIL");
    }
}
