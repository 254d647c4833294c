using UnityEngine;
using EntityLibrary;

/// <summary>
/// Shows the player's income or asset rank each frame and keeps the label hidden until the matching
/// race data has loaded.
/// </summary>
public class MyRankFrame : MonoBehaviour 
{
    /// <summary>
    /// 授權log
    /// </summary>
    public const string LOG_SCOPE = "MyRankFrame:";

    /// <summary>
    /// 自己的排名顯示Label
    /// </summary>
    public UILabel MyRankLabel;

    /// <summary>
    /// 說明此Prefab是用在收入、還是資產排名
    /// </summary>
    public EMyRankType MyRankType;

	// Use this for initialization
	void Start () 
    {
        if (!CheckGameObject())
        {
            return;
        }

        // The label starts hidden and Update only shows it once the rank data is available.
        _HideUI();
	}

    #region CheckGameObject
    /// <summary>
    /// 檢查GameObject物件是否存在
    /// </summary>
    /// <returns></returns>
    private bool CheckGameObject()
    {
        string tLogScope = LOG_SCOPE;

        // Label
        if (!MyRankLabel)
        {
            Debug.LogError(tLogScope + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
        return true;
    }
    #endregion
	
    // Update is called once per frame
	void Update () 
    {
       // This runs every frame even when the label check in Start failed.
       UpdateUI();
	}

    /// <summary>
    /// 關閉主要的UI物件
    /// </summary>
    private void _HideUI()
    {
        MyRankLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// 更新UI
    /// </summary>
    private void UpdateUI()
    {
        // 依照類型更新
        if (MyRankType == EMyRankType.EMRT_INCOME_RANK)
        {
            UpdateIncomeUI();
        }
        else
        {
            // Every value other than Income is treated as the asset ranking.
            UpdateAssetUI();
        }
    } 

    /// <summary>
    /// 更新收入UI顯示
    /// </summary>
    private void UpdateIncomeUI()
    {
        // 確認遊戲端有收入排名
        if (!GameClient.GetGameClient().IsLoadAPIByIncomeRace())
        {
            // The label is hidden again whenever the income race data stops being available.
            _HideUI();
            return;
        }

        // 目前的排名
        MyRankLabel.text = GameClient.GetGameClient().GetIncomeNowRankString();

        // 表示成功
        MyRankLabel.gameObject.SetActive(true);
    }

    /// <summary>
    /// 更新資產UI顯示
    /// </summary>
    private void UpdateAssetUI()
    {
        // 確認遊戲端有資產排名
        if (!GameClient.GetGameClient().IsLoadAPIByAssetRace())
        {
            _HideUI();
            return;
        }

        // 目前的排名
        MyRankLabel.text = GameClient.GetGameClient().GetAssetNowRankString();

        // 表示成功
        MyRankLabel.gameObject.SetActive(true);
    }
}
