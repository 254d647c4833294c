/*
 * Runs one screen stage as a lazily created singleton, driven through the IStage callbacks.
 * OnEnter instantiates the BraveAdventureUIPrefab under the camera and takes its BraveAdventureUI
 * component. Only if both steps succeed does it set m_ShowUI. OnUpdate then calls RefreshUI each
 * frame until the component is ready and has been shown once. OnLeave either hides or destroys the
 * prefab, depending on Main.ENABLE_APP_SPPED_UP. IsTopUIByVBack hands the shared popups plus this
 * stage's UI to QuamezoHelper.
 */
using System.Collections.Generic;
using UnityEngine;

/**********************************************************************
 * ¹¦ÄÜÃèÊö£º
 * 1£ºBraveAdventureStageÒ³Ãæ
 * 2£ºBraveAdventureUIPrefab²»ÓÃÃ«²å²â£¬²»»á¿ç³¡¾°¼ÓÔØÔ¤ÖÆÌå
 * ¾ßÌåÐèÇó£º
 * 1£ºµÇÂ¼Ò³Ãæ
 * 2£ºÎäÏÀ²éÕÒ
 * **********************************************************************/
internal class BraveAdventureStage : IStage
{
    private static BraveAdventureStage s_Instance = null;// µ¥¼þ£¨¹«¹²·ø£©
    private const string LOG_SCOPE = "BraveAdventureStage ";//Çø·Ö´´½¨panel£¬½ÃÀ¥
    private bool m_IsShowLog = false; // ÊÇ·ñ´òÓ¡ÈÕÖ¾
    /// <summary>
    /// Set only after a successful CreateUIPrefab and cleared once RefreshUI succeeds, so the show
    /// call runs at most once per successful entry.
    /// </summary>
    private bool m_ShowUI = false;//ÏÔÊ¾Ãæ°å ¾ÚËµ£¬loadÊÇÒì²½ÖÐÖ¹Àà£¬»á×èÖstageÍ£Áô

    public GameObject m_BraveAdventureUIPrefab { get; set; } //ÎäÏÀ³¡¾°UI
    public BraveAdventureUI m_BraveAdventureUI { get; set; }//ÎäÏÀ³¡¾°UI×é¼þÊµÀý

    public static BraveAdventureStage GetInstance()//µ¥¼þ£¨¹«¹²·ø£©
    {
        if (s_Instance == null)
        {
            // No lock is taken; the instance lives in a static field for the rest of the program,
            // so its fields carry over between entries.
            s_Instance = new BraveAdventureStage();
        }
        return s_Instance;
    }

    public void OnEnter() //½øÈëPAGE_BraveAdventure_STAGEÊ±µ÷ÓÃ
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
            // A UI that is not yet ready is retried next frame; once shown, the flag stops further
            // calls until the next OnEnter.
            m_ShowUI = false;
        }
    }

    public void OnLeave()//Àë¿ªPAGE_BraveAdventure_STAGEÊ±µÄ»Øµ÷
    {
        if (m_IsShowLog) Debug.Log("BraveAdventureStage OnLeave");
        DestoryUIPrefab();
    }

    public void OnGUI()
    {

    }

    public void OnLevelLoaded()
    {
        if (m_IsShowLog) Debug.LogError("BraveAdventureStage OnLevelLoaded");
    }

    /// <summary>
    /// ÊÇ·ñÊÇµ±Ç°Stage
    /// </summary>
    public static bool IsCurrentStage()
    {
        //Èç¹û·µ»ØµÄ¹¤³§£¬Õý»ºÖ´ÐÐ£¬²»ÄÜÍ¬²½ÎäÏÀÔÚ½øÈë¹¤³§³¡¾°Ê±»áµ÷init·½·¨
        if (GetInstance() == Main.GetInstance().GetCurrentStage())
        {
            // Compared by reference, so true only when Main's current stage is this exact
            // singleton.
            return true;
        }

        return false;
    }

    private bool CreateUIPrefab()//´´½¨UIPrefabÔ¤ÖÆÌå
    {
        string str = LOG_SCOPE + "CreateUIPrefab, ";

        if (m_IsShowLog) Debug.Log(str);

        m_BraveAdventureUIPrefab = UIHelper.AutoCreatePrefabInCamera("BraveAdventureUIPrefab");

        if (!m_BraveAdventureUIPrefab)
        {
            Debug.LogError("BraveAdventureStage OnEnter , UIPrefab is null");
            return false;
        }

        // Under this flag OnLeave only deactivates the prefab instead of destroying it, so it is
        // activated again here.
        if (Main.ENABLE_APP_SPPED_UP)
        {
            m_BraveAdventureUIPrefab.SetActive(true);
        }

        m_BraveAdventureUI = m_BraveAdventureUIPrefab.GetComponent<BraveAdventureUI>();

        if (!m_BraveAdventureUI)
        {
            Debug.LogError("BraveAdventureStage OnEnter , UI Component is null");
            return false;
        }
        return true;
    }

    private void DestoryUIPrefab()//Ïú»ÙUIPrefabÔ¤ÖÆÌå
    {
        // With the flag set, the GameObject and m_BraveAdventureUIPrefab survive, only hidden;
        // otherwise the object is destroyed and the reference cleared.
        if (Main.ENABLE_APP_SPPED_UP)
        {
            m_BraveAdventureUIPrefab.SetActive(false);
        }
        else
        {
            UIHelper.DestroyObject(m_BraveAdventureUIPrefab);

            m_BraveAdventureUIPrefab = null;
        }

        // Cleared in both branches, so RefreshUI returns false after leaving.
        m_BraveAdventureUI = null;
    }

    #region ÅÐ¶Ï·µ»Ø¼üÊÇ·ñµ±Ç°UIÎªÌåÖ÷UI£º´æÔÚStageÇÐ»»Ê±£¬Ð§ÂÊÎÊÌâ£¡£¡£¡£¡£¡·µ»Ø£¡£¡£¡£¡
    public bool IsTopUIByVBack(MonoBehaviour CurrentMono)
    {
        List<MonoBehaviour> monoList = new List<MonoBehaviour>();

        monoList.Add(Main.GetInstance().m_SystemMsgBox);
        monoList.Add(Main.GetInstance().m_TrainEffectUI);
        monoList.Add(Main.GetInstance().m_MessageBoxYesNoUI);
        monoList.Add(Main.GetInstance().m_MessageBoxUI);
        monoList.Add(Main.GetInstance().m_MessageBoxInputUI);
        monoList.Add(Main.GetInstance().m_RewardUI);
        monoList.Add(Main.GetInstance().m_BraveDialogueUI);

        // Added after the shared popups; after OnLeave this entry is null.
        monoList.Add(m_BraveAdventureUI);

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
        // Until m_IsCheckGameObjectSuccess is true this returns false and the show call is
        // deferred.
        if (m_BraveAdventureUI != null && m_BraveAdventureUI.m_IsCheckGameObjectSuccess)
        {
            m_BraveAdventureUI.OnShowBraveAdventureUI();
            return true;
        }
        return false;
    }
    #endregion 
}
