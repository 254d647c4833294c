/*
 * Drives a loading screen from shared state. Each frame it sets the progress widget's width to the
 * width captured in Start times the asset bundle manager's progress fraction. It then rebuilds the
 * label from translated text, the static download flags and file counters, and the same progress
 * shown as a percentage. Other code writes the static setters and counters; this instance only
 * reads them.
 */
using System;

using UnityEngine;

public class LoadingUI : MonoBehaviour
{
    // Log for this code.
    public const string LOG_SCOPE = "LoadingUI:";
    static bool m_IsShowLog = false;

    // Reference to the progress bar widget
    public UIWidget Progress;
    // Reference to percentage UILabel
    public UILabel Text;

    // Keeps track of the maximum size of the bar
    private int MaxLength;

    static bool m_bNeedDownload;
    static string m_sDownloadFileMainType;

    public static bool NeedDownload
    {
        set 
        { 
            m_bNeedDownload = value;
        }
    }

    public static string DownloadFileMainType
    {
        set
        {
            m_sDownloadFileMainType = value;
        }
    }
    // 下載進度
    public static int m_nTotalDownloadFile;
    public static int m_nFinishDownloadFile;
    /// <summary>
    /// Copied from m_nTotalDownloadFile the first time a download frame sees it still at 0; the
    /// label itself prints the live total.
    /// </summary>
    int m_nTotalDownloadFileCountTemp = 0;

    // Use this for initialization
    void Start()
    {
        if (!CheckGameObject())
        {
            return;
        }

        MaxLength = Progress.width;
    }

    bool CheckGameObject()
    {
        string sLogScope = LOG_SCOPE;

        if (m_IsShowLog)
        {
            Debug.Log(sLogScope);
        }

        if (!Progress || !Text)
        {
            Debug.LogError(sLogScope + "GameObject UIButton Or UISprite Or UILabel is null");

            return false;
        }
        return true;
    }

    // Update is called once per frame
    void Update()
    {
        Progress.width=(int)(MaxLength * AssetBundleManager.GetInstance().GetProgress());

        _UpdateProgressBarText();
    }


    void _UpdateProgressBarText()
    {
        string sInfoText = string.Empty;
        // Label order is: the check or download prefix, the main type, then "done/total" only
        // while downloading, then the translated percent caption and the value.
        if (!m_bNeedDownload)
        {

            sInfoText += StringTranslatorByLoading.GetText("LoadingCheckFile");
            sInfoText += " ";

        }
        else
        {
            sInfoText += StringTranslatorByLoading.GetText("LoadingDownloadFile");
            sInfoText += " ";
        }

        sInfoText += m_sDownloadFileMainType;
        sInfoText += " ";
        if(m_bNeedDownload)
        {
            if (m_nTotalDownloadFileCountTemp == 0)
            {
                 m_nTotalDownloadFileCountTemp = m_nTotalDownloadFile;
            }

            int nCurrDownloadFile = m_nFinishDownloadFile;
            sInfoText += nCurrDownloadFile;
            sInfoText += "/";
            sInfoText += m_nTotalDownloadFile;
            sInfoText += " ";
        }

        sInfoText += StringTranslatorByLoading.GetText("LoadingTotalPercent");
        // The fraction becomes a two-decimal percentage, e.g. 0.4567 → 45.67 → "45.67%".
        float fPercent=AssetBundleManager.GetInstance().GetProgress() * 100.0f;
        sInfoText += fPercent.ToString("0.00") + "%";
        
        Text.text = sInfoText;
    }
}
