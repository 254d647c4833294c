/*
 * Sends three login requests in a chain (forge, then income, then asset), and syncs each step's
 * data into ArenaDataBridge before sending the next. Each request is sent from the previous step's
 * success handler. Update polls two static flags. m_bSendAPI makes the first Update of any
 * instance start the chain once per run of the program. m_bNeedAPIByPK, raised through NeedAPIByPK
 * by other code, starts the chain again on a later frame. A failure or a non-success result shows
 * a message box and ends the chain at that step, so the later steps' data is not synced.
 */
using UnityEngine;
using UI;

// ForgeRaceLoginWebClientRequest
public class ArenaForgeFrame: MonoBehaviour
{
    /// <summary>
    /// Prefix for the log text that each method builds from its own name.
    /// </summary>
    const string LOG_SCOPE = "ArenaForgeFrame:";
    bool m_IsShowLog;

    // ----------------------------------------------------------------------------

    static bool m_bSendAPI = false;

    // ----------------------------------------------------------------------------
    void Start()
    {
        if (!CheckGameObject())
        {
            return;
        }
    }

    /// <summary>
    /// Logs only when m_IsShowLog is true and always returns true, so Start never stops early.
    /// </summary>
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
        // Polled every frame; at most one chain is started per frame, and only when a flag asks
        // for it.
        _HandleForgeRaceLoginAPI();
    }

    // ----------------------------------------------------------------------------
    static bool m_bNeedAPIByPK;
    /// <summary>
    /// Other code calls this to ask for a fresh chain; the next Update of an active instance picks
    /// it up, and several calls before then still produce a single chain.
    /// </summary>
    public static void NeedAPIByPK()
    {
        m_bNeedAPIByPK = true;
    }

    // ----------------------------------------------------------------------------
    void _HandleForgeRaceLoginAPI()
    {
        // First pass: any request raised before this point is dropped, because the chain about to
        // start already covers it.
        if (!m_bSendAPI)
        {
            m_bSendAPI = true;
            m_bNeedAPIByPK = false;
            LoginForgeRace();
        }
        else
        {
            // The flag is cleared before sending, so each request sends one chain rather than one
            // per frame.
            if (m_bNeedAPIByPK)
            {
                m_bNeedAPIByPK = false;
                LoginForgeRace();
            }
        }
    }

    // ----------------------------------------------------------------------------
    void LoginForgeRace()
    {
        // The callback strings name the public handlers below and must stay identical to them when
        // a handler is renamed; the same pattern repeats for the income and asset requests.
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
        // A non-success result code shows the shared error box and returns, so the income and
        // asset requests are never sent for this chain.
        if (webReq.m_Result.Result != WebClientRequest.RESULT_SUCCESS)
        {
            Main.GetInstance().ShowErrorMessageBox(Req, webReq.m_Result.Result);
            return;
        }
        else
        {
            // Forge data is synced before the next request goes out, so the bridge holds it even
            // if the income step later fails.
            ArenaDataBridge.GetInstance().SyncForgeDataFromGameClient();

            LoginIncomeRace();
        }
    }

    /// <summary>
    /// Sends nothing further; because m_bSendAPI stays true, the chain only runs again after
    /// NeedAPIByPK is called.
    /// </summary>
    public void OnForgeRaceLoginFail()
    {
        string LOG_FUNCTION_NAME = LOG_SCOPE + "OnForgeRaceLoginFail:";

        if (m_IsShowLog)
        {
            Debug.Log(LOG_FUNCTION_NAME);
        }

        // Each step has its own string-table key, so the message shows which step failed.
        Main.GetInstance().ShowStringTableMessageBox("FORGE_RACE_LOGIN_FAIL");
    }

    // ----------------------------------------------------------------------------
    void LoginIncomeRace()
    {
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
        if (webReq.m_Result.Result != WebClientRequest.RESULT_SUCCESS)
        {
            Main.GetInstance().ShowErrorMessageBox(Req, webReq.m_Result.Result);
            return;
        }
        else
        {
            ArenaDataBridge.GetInstance().SyncIncomeDataFromGameClient();

            LoginAssetRace();
        }
    }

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
            // Last step of this chain: asset data is synced and no further request is sent.
            ArenaDataBridge.GetInstance().SyncAssetDataFromGameClient();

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
}
