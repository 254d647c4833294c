/*
 * Runs the search screen stage as a lazily created singleton with the IStage callbacks. OnEnter
 * instantiates BraveSearchUIPrefab under the camera and takes its BraveSearchUI component, arming
 * m_ShowUI only when both exist. OnUpdate calls RefreshUI every frame until the component reports
 * ready, then shows it once. OnLeave always destroys the prefab and clears both references.
 * IsTopUIByVBack passes four shared message boxes and this stage's UI to QuamezoHelper.
 */
using System.Collections.Generic;
using UnityEngine;

/**********************************************************************
 * ¹¦ÄÜÃèÊö£º
 * 1£ºBraveSearchStageÒ³Ãæ
 * 2£ºBraveSearchUIPrefab²»ÓÃÃ«²å²â£¬²»»á¿ç³¡¾°¼ÓÔØÔ¤ÖÆÌå
 * ¾ßÌåÐèÇó£º
 * 1£ºµÇÂ¼Ò³Ãæ
 * 2£ºÎäÏÀ²éÕÒ
 * **********************************************************************/
internal class BraveSearchStage : IStage
{
    private static BraveSearchStage s_Instance = null;// µ¥¼þ£¨¹«¹²·ø£©
    private const string LOG_SCOPE = "BraveSearchStage ";//Çø·Ö´´½¨panel£¬½ÃÀ¥
    private bool m_IsShowLog = false; // ÊÇ·ñ´òÓ¡ÈÕÖ¾
    /// <summary>
    /// Armed only by a successful OnEnter and cleared after the first successful RefreshUI, so the
    /// show call happens once per entry.
    /// </summary>
    private bool m_ShowUI = false;//ÏÔÊ¾Ãæ°å ¾ÚËµ£¬loadÊÇÒì²½ÖÐÖ¹Àà£¬»á×èÖstageÍ£Áô

    public GameObject m_BraveSearchUIPrefab { get; set; } //ÎäÏÀ²éÕÒUI
    public BraveSearchUI m_BraveSearchUI { get; set; }//ÎäÏÀ²éÕÒui×é¼þÊµÀý

    public static BraveSearchStage GetInstance()//µ¥¼þ£¨¹«¹²·ø£©
    {
        if (s_Instance == null)
        {
            // No lock; the single instance stays in the static field and is reused on every later
            // entry.
            s_Instance = new BraveSearchStage();
        }
        return s_Instance;
    }

    public void OnEnter() //½øÈëPAGE_BraveSearch_STAGEÊ±µ÷ÓÃ
    {
        string str = LOG_SCOPE + "OnEnter, ";

        if (m_IsShowLog) Debug.Log(str);


        // ´´½¨UI
        if (!CreateUIPrefab())
            return;

        m_ShowUI = true;
    }

    public void OnUpdate()//Ã¿Ö¡¸üÐÂ
    {
        //ÊÇ·ñÐèÒªÏÔÊ¾ÃæÒ³
        if (m_ShowUI && RefreshUI())
        {
            // While the UI is not ready RefreshUI returns false, so the flag stays set and the
            // check repeats next frame.
            m_ShowUI = false;
        }
    }

    public void OnLeave()//Àë¿ªPAGE_BraveSearch_STAGEÊ±µÄ»Øµ÷
    {
        if (m_IsShowLog) Debug.Log("BraveSearchStage OnLeave");

        DestoryUIPrefab();
    }

    public void OnGUI()
    {

    }

    public void OnLevelLoaded()
    {
        if (m_IsShowLog) Debug.LogError("BraveSearchStage OnLevelLoaded");
    }

    /// <summary>
    /// ÊÇ·ñÊÇµ±Ç°Stage
    /// </summary>
    public static bool IsCurrentStage()
    {
        //Èç¹û·µ»ØµÄ¹¤³§£¬Õý»ºÖ´ÐÐ£¬²»ÄÜÍ¬²½ÎäÏÀÔÚ½øÈë¹¤³§³¡¾°Ê±»áµ÷init·½·¨
        if (GetInstance() == Main.GetInstance().GetCurrentStage())
        {
            // Reference comparison; calling GetInstance first creates the singleton if it did not
            // exist.
            return true;
        }

        return false;
    }

    private bool CreateUIPrefab()//´´½¨UIPrefabÔ¤ÖÆÌå
    {
        string str = LOG_SCOPE + "CreateUIPrefab, ";

        if (m_IsShowLog) Debug.Log(str);

        // A missing prefab or component returns false, so OnEnter leaves m_ShowUI as it was.
        m_BraveSearchUIPrefab = UIHelper.AutoCreatePrefabInCamera("BraveSearchUIPrefab");

        if (!m_BraveSearchUIPrefab)
        {
            Debug.LogError("BraveSearchStage OnEnter , UIPrefab is null");
            return false;
        }

        m_BraveSearchUI = m_BraveSearchUIPrefab.GetComponent<BraveSearchUI>();

        if (!m_BraveSearchUI)
        {
            Debug.LogError("BraveSearchStage OnEnter , UI Component is null");
            return false;
        }
        return true;
    }

    private void DestoryUIPrefab()//Ïú»ÙUIPrefabÔ¤ÖÆÌå
    {
        // Unlike the adventure stage, no speed-up flag is checked here; the object is always
        // destroyed.
        UIHelper.DestroyObject(m_BraveSearchUIPrefab);

        m_BraveSearchUIPrefab = null;
        // With the component cleared, RefreshUI returns false until the next OnEnter.
        m_BraveSearchUI = null;
    }

    #region ÅÐ¶Ï·µ»Ø¼üÊÇ·ñµ±Ç°UIÎªÌåÖ÷UI£º´æÔÚStageÇÐ»»Ê±£¬Ð§ÂÊÎÊÌâ£¡£¡£¡£¡£¡·µ»Ø£¡£¡£¡£¡
    public bool IsTopUIByVBack(MonoBehaviour CurrentMono)
    {
        List<MonoBehaviour> monoList = new List<MonoBehaviour>();

        monoList.Add(Main.GetInstance().m_SystemMsgBox);
        monoList.Add(Main.GetInstance().m_MessageBoxYesNoUI);
        monoList.Add(Main.GetInstance().m_MessageBoxUI);
        monoList.Add(Main.GetInstance().m_MessageBoxInputUI);

        // This stage's UI is added last; after OnLeave it is null.
        monoList.Add(m_BraveSearchUI);

        bool b_IsTopUI = QuamezoHelper.IsTopUIOfStageByVBack(CurrentMono, monoList);

        return b_IsTopUI;
    }
    #endregion

    #region ÏÔÊ¾³¡¾°ÃæÒ³£¬Réload×é¼þÊôÐÔ£¨ÒòÎª³¡¾°£¬·ÀÖ¹²»Í¬²½£¬µ«ÊÇLIST×é¼þÃ°²å£©
    /// <summary>
    /// ÏÔÊ¾³¡¾°ÃæÒ³£¬Réload×é¼þÊôÐÔ£¨ÒòÎª³¡¾°£¬·ÀÖ¹²»Í¬²½£¬µ«ÊÇLIST×é¼þÃ°²å£©
    /// </summary>
    public bool RefreshUI()
    {
        // Until m_IsCheckGameObjectSuccess is true, the show call is deferred and OnUpdate keeps
        // polling.
        if (m_BraveSearchUI != null && m_BraveSearchUI.m_IsCheckGameObjectSuccess)
        {
            m_BraveSearchUI.OnShowBraveSearchUI();
            return true;
        }
        return false;
    }
    #endregion
}
