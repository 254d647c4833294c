/*
 * Shows one reward entry as an icon, a name and a count taken from a RewardItemData's ItemTemp and
 * Count. The overrides give the base QuamezoItemUI its reference and data checks plus its reset
 * steps. OnShowRewardItemTemplateUI stores the data, runs IsCheckSuccess and only then calls
 * ReflashUI to fill the widgets.
 */
using UnityEngine;

public class RewardItemTemplate : QuamezoItemUI
{
    public const string LOG_SCOPE = "RewardItemTemplate:";                          // log 的前缀文字

    private RewardItemData m_RewardItemData = null;                                 // 獎勵調色盤資料

    public UISprite m_IconUISprite = null;                                          // 圖片
    public UILabel m_NameUILabel = null;                                            // 名子文字
    public UILabel m_CountUILabel = null;                                           // 數量文字

    // 是否顯示 log
    private static bool m_IsShowLog = false;

    // Use this for initialization
    void Start()
    {

    }

    #region 實作內容
    // 初始化，一開始執行的函式
    public override void InitByAwake()
    {

    }

    // 初始化，Class 可在初始化函式中實作
    public override bool CheckGameObject()
    {
        string strLogHead = LOG_SCOPE;

        // 是否顯示 log
        if (m_IsShowLog == true)
        {
            Debug.Log(strLogHead);
        } // if

        // textToLabel Component is null
        if (m_IconUISprite == null || m_NameUILabel == null || m_CountUILabel == null)
        {
            // DefaultUI and ReflashUI use all three widgets without their own null checks, so a
            // missing one fails here.
            Debug.LogError(strLogHead + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        } // if

        // success
        return true;
    }

    // 初始化，Class 可在初始化函式中實作
    public override bool CheckData()
    {
        string strLogHead = LOG_SCOPE;

        // 是否顯示 log
        if (m_IsShowLog == true)
        {
            Debug.Log(strLogHead);
        } // if

        // 檢查獎勵調色盤資料
        if (m_RewardItemData == null)
        {
            // This fails until OnShowRewardItemTemplateUI has assigned data, and fails again after
            // DefaultParameter clears it.
            Debug.LogError(strLogHead + "m_RewardItemData == null");
            return false;
        } // if

        // success
        return true;
    }

    // 恢復預設 UI
    public override void DefaultUI()
    {
        // 圖片
        m_IconUISprite.gameObject.SetActive(false);

        // 名子文字
        m_NameUILabel.text = string.Empty;

        // 數量文字
        m_CountUILabel.text = string.Empty;
    }

    // 恢復預設參數
    public override void DefaultParameter()
    {
        // Clearing the data makes CheckData fail until new data is shown.
        m_RewardItemData = null;
    }
    #endregion

    // 顯示獎勵調色盤，on
    public void OnShowRewardItemTemplateUI(RewardItemData F_RewardItemData)
    {
        string strLogHead = "RewardItemTemplate:OnShowRewardItemTemplateUI, ";

        // 是否顯示 log
        if (m_IsShowLog == true)
        {
            Debug.Log(strLogHead);
        } // if

        // 獎勵調色盤資料
        m_RewardItemData = F_RewardItemData;

        // 檢查是否成功
        if (IsCheckSuccess(true) == false)
        {
            // On a failed check the new data stays assigned, but the widgets keep their previous
            // content.
            return;
        } // if

        // 更新 UI
        ReflashUI();
    } // OnShowRewardItemTemplateUI()

    // 刷新 UI
    public void ReflashUI()
    {
        string strLogHead = LOG_SCOPE;

        // 是否顯示 log
        if (m_IsShowLog == true)
        {
            Debug.Log(strLogHead);
        } // if

        // UI 圖片，on
        m_IconUISprite.gameObject.SetActive(true);
        // The icon is re-enabled here because DefaultUI hides it; the picture comes from the item
        // template's Pic, and the count is cast to uint before it is formatted.
        UIHelper.ChangePicAndMakePixelPerfect(m_IconUISprite, m_RewardItemData.ItemTemp.Pic, true);

        // 名子文字
        m_NameUILabel.text = m_RewardItemData.ItemTemp.Name;

        // 數量文字
        m_CountUILabel.text = QuamezoHelper.GetCountString((uint)m_RewardItemData.Count);
    } // ReflashUI()
}
