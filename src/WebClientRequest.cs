using UnityEngine;

/// <summary>
/// Web Client 基底類別
/// </summary>
public class WebClientRequest : ClientRequest
{
    #region 常數
    // API 回應結果
    public const int RESULT_INVALID_API = -1;   // 無效 API

    // API 回應結果
    public const int RESULT_SUCCESS = 1;        // 回應成功

    // 回應錯誤結果
    public const int RESULT_ACCOUNT_FROZEN_FAIL = 996;   // 帳號被鎖定
    public const int RESULT_ASSET_VERSION_FAIL = 997;
    public const int RESULT_VERSION_FAIL = 998; // 遊戲版本驗證失敗
    public const int RESULT_MAINTAIN = 999;     // 遊戲維護中
    #endregion
    /// <summary>
    /// Every request gets the same auth and version parameters; the timestamp is refreshed first so
    /// the sign and timestamp go out together.
    /// </summary>
    protected WebClientRequest()
    {
        GameClient.GetGameClient().UpdateTimeStamp();

        Parameters["uid"] = GameClient.GetGameClient().AccountUID;          // 設置使用者 ID
        Parameters["timestamp"] = GameClient.GetGameClient().TimeStamp;     // 設置時間戳記
        Parameters["sign"] = GameClient.GetGameClient().Sign;               // 設置簽章

		// Fixed client version; the server may answer with RESULT_VERSION_FAIL if it does not
		// match.
		Parameters["apk_version"] = "1.013.4";           // 設置客戶端遊戲版本
        Parameters["assetVer"] = Main.AssetBundleVersion.ToString();   // 設置客戶端資源版本
    }
}
