/*
 * Keeps a lazily created singleton that watches up to two ClientRequest objects, one flagged for
 * full-screen animation and one not. Each frame it shows the matching ProcessingUI group while
 * that request reports IsProcessing, and hides everything otherwise. The big request is checked
 * first, so when both are processing, only the big group is shown. Callers get the instance
 * through GetInstance and hand it requests through SetRequest; Start fetches the ProcessingUI from
 * Main.
 */
using UnityEngine;

public class WebRequestProcessingUI : MonoBehaviour
{

    /// <summary>Instance Singleton</summary>
    static GameObject			s_Instance = null;
    static WebRequestProcessingUI		s_System = null;

    ClientRequest				TargetRequestBig;	// 已知請求的全螢幕
    ClientRequest				TargetRequestSmall;	// 已知請求的小螢幕

    public ProcessingUI			m_ProcessingUI;		// 處程製中UI

    /// ****************** Singleton 實作 ******************** ///
    public static WebRequestProcessingUI GetInstance()
    {
        // The holder GameObject is created only on the first call; later calls return the cached
        // component.
        if (s_Instance == null)
        {
            s_Instance = new GameObject("_WebRequestProcessingUI");
            s_System = s_Instance.AddComponent<WebRequestProcessingUI>();
        }

        return s_System;
    }

    public static GameObject GetObject()
    {
        return GetInstance().gameObject;
    }

    public void SetRequest(ClientRequest TargetReq)
    {
        if (TargetReq == null)
            return;

        // A new request replaces the earlier one of the same size; a null request is ignored, so
        // the previous request stays watched.
        if (TargetReq.m_FullScreenAnimat == true)
        {
            TargetRequestBig = TargetReq;
        }
        else
        {
            TargetRequestSmall = TargetReq;
        }
    }

	// Use this for initialization
	void Start () {
		// This must succeed before the first Update, since HideUI and ShowUI use m_ProcessingUI
		// without a null check.
		m_ProcessingUI = Main.GetInstance().m_ProcessingUI.GetComponent<ProcessingUI>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        // 正在處理中
        if (TargetRequestBig != null &&
            TargetRequestBig.IsProcessing == true)
        {
            ShowUI(true);
        }
        else if (TargetRequestSmall != null &&
            TargetRequestSmall.IsProcessing == true)
        {
            ShowUI(false);
        }
        // 處理中結束
        else
        {
            // 關閉UI
            HideUI();
        }
	}

    void OnDestroy()
    {
        // 移除
        if (m_ProcessingUI != null)
        {
            // This destroys the ProcessingUI's GameObject, the same one reached through Main in
            // Start.
            UIHelper.DestroyObject(m_ProcessingUI.gameObject);
            m_ProcessingUI = null;
        }
    }

    void HideUI()
    {
        // SetActive(false) on this object also stops Unity from calling its Update until it is
        // activated again.
        gameObject.SetActive(false);
        m_ProcessingUI.ShowUI(false, true);
        m_ProcessingUI.ShowUI(false, false);
    }

    void ShowUI(bool bBig)
    {
        gameObject.SetActive(true);
        m_ProcessingUI.ShowUI(true, bBig);
    }
}
