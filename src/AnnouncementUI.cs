/*
 * Shows a panel that lists every row of the announcement table in a grid, newest entry first, and
 * keeps a list of read announcement IDs in PlayerPrefs. HandleShowUI decides whether to open the
 * panel on its own: other open dialogs block it, training flag 1 must be set, and the panel opens
 * at most once per process run. On opening, OnShowAnnouncementUI fills the ID list, rebuilds the
 * grid and shows the panel. ShowNewestOption then clicks the first item. Closing saves
 * GameClient's ReadAnnouncementIDList and sets the static m_bIsShowedAnnounce.
 * LoadAnnouncementIDList reads that list back and drops IDs that are no longer in the table.
 */
using UnityEngine;
using System.Collections.Generic;
using EntityLibrary;
using Peldevio;




public class AnnouncementUI : QuamezoRootUI
{
    // 调试开关
    public const string LOG_SCOPE = "AnnouncementUI:";
    /// <summary>
    /// Static, so it is shared by every instance; InitByAwake resets it to false.
    /// </summary>
    private static bool m_IsShowLog = false;

    // 数据成员
    List<uint> m_TableAnnouncementIDList;

    // UI 成员：请每个成员手动拖这个脚本到GameObject对象上
    public UIGrid m_AnnouncementUIGrid;
    public AnnouncementItemTemplate m_AnnouncementItemTemplate;
    /// <summary>
    /// Static, so it outlives this component. It is set on close and never cleared here, which
    /// stops HandleShowUI from opening the panel again.
    /// </summary>
    private static bool m_bIsShowedAnnounce;

    void Start()
    {

    }


    void Update()
    {
        // Polled every frame, so a back press goes through the same close path as the close
        // button, including saving the read list.
        _HandleVirtualBackKey();
    }


    public override void InitByAwake()
    {
        m_IsShowLog = false;
    }


    // 每个子类统一检查
    public override bool CheckGameObject()
    {
        string strScope = LOG_SCOPE;

        if (m_IsShowLog)
        {
            Debug.Log(strScope);
        }

        // Both inspector references are required, because ReflashGridUI and ShowNewestOption use
        // them without further null checks.
        if (m_AnnouncementItemTemplate == null ||
            m_AnnouncementUIGrid == null)
        {
            Debug.LogError(strScope + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }


    // 每个子类统一检查：每个子类的Check方法命名上不一样和类型上不一样，所以子类要重载之
    public override bool CheckData()
    {
        string strScope = LOG_SCOPE;

        if (m_IsShowLog)
        {
            Debug.Log(strScope);
        }

        if (m_TableAnnouncementIDList == null)
        {
            Debug.LogError(strScope + "Data == null");
            return false;
        }

        return true;
    }


    // 恢复默认UI
    public override void DefaultUI()
    {
        string strScope = LOG_SCOPE;

        if (m_IsShowLog)
        {
            Debug.Log(strScope);
        }

        if (!CheckGameObject())
        {
            return;
        }

        UIHelper.DestoryChilds(m_AnnouncementUIGrid.gameObject);
    }


    public override void DefaultParameter()
    {

    }



    // 点击事件的处理
    public void OnShowAnnouncementUI()
    {
        string strScope = "AnnouncementUI:OnShowAnnouncementUI, ";
        if (m_IsShowLog)
        {
            Debug.Log(strScope);
        }

        // Filled only while null, so the table is enumerated once per instance and later calls
        // reuse the same list.
        if (m_TableAnnouncementIDList == null)
        {
            m_TableAnnouncementIDList = new List<uint>();
            foreach (KeyValuePair<TableKey, AnnouncementTemplate> kvp in TableManager.GetAnnouncementTemplateTable().m_Container)
            {
                m_TableAnnouncementIDList.Add(kvp.Value.ID);
            }
        }

        // 判断条件
        if (!IsCheckSuccess(true))
        {
            return;
        }

        // 隐藏和显示UI
        ShowHideUI(true);

        // 刷新数据
        ReflashUI();

    }


    public void OnHideAnnouncementUI()
    {
        string strScope = "AnnouncementUI:OnHideAnnouncementUI, ";
        if (m_IsShowLog)
        {
            Debug.Log(strScope);
        }

        // 隐藏和显示UI
        ShowHideUI(false);
    }


    public void OnClickGetAllUIButton()
    {
        string strScope = "AnnouncementUI:OnClickGetAllUIButton, ";
        if (m_IsShowLog)
        {
            Debug.Log(strScope);
        }

        // 判断条件
        if (!IsCheckSuccess(true))
        {
            return;
        }
    }


    // 公告：关闭按钮的处理
    public void OnClickCloseWindowUIButton()
    {
        string strScope = "AnnouncementUI:OnClickCloseWindowUIButton:";
        if (m_IsShowLog)
        {
            Debug.Log(strScope);
        }
        // If the checks fail, the window stays open and the read list is not saved.
        if (!IsCheckSuccess(true))
        {
            return;
        }

        // 隐藏和显示UI
        OnHideAnnouncementUI();

        // 保存已读过的公告
        SaveAnnouncementIDList();

        // Set only after a successful close, so the automatic display in HandleShowUI happens once
        // per run.
        m_bIsShowedAnnounce = true;

    }


    // 显示最新的Option
    public void ShowNewestOption()
    {
        string strScope = "AnnouncementUI:ShowNewestOption, ";
        if (m_IsShowLog)
        {
            Debug.Log(strScope);
        }

        // 判断条件
        if (!IsCheckSuccess(true))
        {
            return;
        }

        // 获取组件
        UIGrid pScroUIGrid = m_AnnouncementUIGrid;

        // 判断数据是否存在
        int iCount = pScroUIGrid.transform.childCount;
        // An empty grid, for example an empty table, means no item is opened.
        if (iCount <= 0)
        {
            return;
        }

        // 获取第一个节点的ItemTemplateScript，然后执行OnClick
        AnnouncementItemTemplate pFristUIItemTemplateScript =
            pScroUIGrid.transform.GetChild(0).gameObject.GetComponent<AnnouncementItemTemplate>();
        pFristUIItemTemplateScript.OnClick();
    }


    //////////////////////////////////////////////////////////////////////////


    // 刷新UI
    void ReflashUI()
    {
        string strScope = LOG_SCOPE;
        if (m_IsShowLog)
        {
            Debug.Log(strScope);
        }

        ReflashGridUI();
    }


    // UIGrid
    void ReflashGridUI()
    {
        string strScope = "AnnouncementUI:ReflashGridUIOld, ";
        if (m_IsShowLog)
        {
            Debug.Log(strScope);
        }

        // 获取组件
        UIGrid pScrollViewGrid = m_AnnouncementUIGrid;

        // 获取数据
        List<uint> tableAnnouncementIDList = m_TableAnnouncementIDList;

        // 获取数据
        AnnouncementItemTemplate pItemTemplate = m_AnnouncementItemTemplate;

        // 删除子节点
        UIHelper.DestoryChilds(pScrollViewGrid.gameObject);

        // 增加子节点
        int iCount = tableAnnouncementIDList.Count;
        // Reverses the list order. With IDs [10, 20, 30], i = 0 shows 30, i = 1 shows 20 and i = 2
        // shows 10.
        for (int i = 0; i < iCount; i++)
        {
            // 效果是倒排
            int iIndex = iCount - i - 1;
            uint announcementID = tableAnnouncementIDList[iIndex];

            // 添加子节点
            GameObject pNewUIPrefab = NGUITools.AddChild(pScrollViewGrid.gameObject, pItemTemplate.gameObject);
            AnnouncementItemTemplate pNewItemTemplate = pNewUIPrefab.GetComponent<AnnouncementItemTemplate>();

            // GameObject 改名
            pNewUIPrefab.name = i.ToString("D8");

            // 改装子节点，名字和数据
            bool bIsChange = (i % 2) == 0;
            pNewItemTemplate.OnShowAnnouncementItemTemplateUI(announcementID, bIsChange);
        }

        // 排列
        UIHelper.UIGridRePosition(pScrollViewGrid);
    }


    //////////////////////////////////////////////////////////////////////////


    public static void LoadAnnouncementIDList()
    {
        // Without the key, a fresh empty list is used, so every announcement counts as unread.
        if (PlayerPrefs.HasKey("ANNOUNCEMENT_READ_LIST"))
        {
            string announcementString = PlayerPrefs.GetString("ANNOUNCEMENT_READ_LIST");
            // The stored value is a '|'-separated list that the helper parses into uint IDs.
            GameClient.GetGameClient().ReadAnnouncementIDList = QuamezoHelper.GetTempList<uint>(announcementString, '|');

            if (m_IsShowLog)
            {
                Debug.Log("AnnouncementUI:LoadAnnouncementIDList:ReadAnnouncementIDList:" + announcementString);
            }

            // Stale IDs are gathered first and removed in a second loop. Removing inside the
            // indexed loop would shift later items and skip one.
            List<uint> removeIDList = new List<uint>();
            for (int i = 0; i < GameClient.GetGameClient().ReadAnnouncementIDList.Count; i++)
            {
                AnnouncementTemplate announcementTemplate = TableManager.GetAnnouncementTemplate(GameClient.GetGameClient().ReadAnnouncementIDList[i]);
                if (null == announcementTemplate)
                {
                    removeIDList.Add(GameClient.GetGameClient().ReadAnnouncementIDList[i]);
                }
            }

            for (int i = 0; i < removeIDList.Count; i++)
            {
                GameClient.GetGameClient().ReadAnnouncementIDList.Remove(removeIDList[i]);
            }

        }
        else
        {
            GameClient.GetGameClient().ReadAnnouncementIDList = new List<uint>();

            if (m_IsShowLog)
            {
                Debug.Log("AnnouncementUI:LoadAnnouncementIDList:ReadAnnouncementIDList: new");
            }
        }
    }


    /// <summary>
    /// If the list is null, nothing is written and the earlier stored value stays.
    /// </summary>
    private static void SaveAnnouncementIDList()
    {
        if (GameClient.GetGameClient().ReadAnnouncementIDList != null)
        {
            string announcementString = QuamezoHelper.GetTempString<uint>(GameClient.GetGameClient().ReadAnnouncementIDList);
            PlayerPrefs.SetString("ANNOUNCEMENT_READ_LIST", announcementString);
        }
    }


    public void HandleShowUI()
    {
        string strScope = "AnnouncementUI:HandleShowUI:";

        // 特殊检查
        if (_CheckBlockAnnounceUI())
        {
            if (m_IsShowLog)
            {
                Debug.Log(strScope + "block by ui");
            }

            OnHideAnnouncementUI();
            TownStage.GetInstance().m_AnnouncementContentUI.OnHideAnnouncementContentUI();

            return;
        }

        // check训练所
        if (!TrainManager.Instance.GetDBFlag(1))
        {
            return;
        }

        // check  announceui
        if (IsShowUI())
        {
            return;
        }

        // check announcecontentui
        if (TownStage.GetInstance().m_AnnouncementContentUI.IsShowUI())
        {
            return;
        }

        if (m_bIsShowedAnnounce)
        {
            return;
        }

        // 显示
        OnShowAnnouncementUI();

        // 显示默认项
        ShowNewestOption();
    }


    bool _CheckBlockAnnounceUI()
    {
        if (Main.GetInstance().m_BraveDialogueUI.IsShowUI())
        {
            return true;
        }

        if (Main.GetInstance().m_TrainEffectUI.IsShowUI())
        {
            return true;
        }

        if (ArenaUI.IsShowUI())
        {
            return true;
        }

        // The mission dialogue is checked only when the town stage is current. The && stops
        // TownStage.GetInstance() from being read in other stages.
        if (TownStage.IsCurrentStage()
            && TownStage.GetInstance().m_MissionDialogueUI.IsShowUI())
        {
            return true;
        }

        return false;
    }


    void _HandleVirtualBackKey()
    {
        string strScope = "AnnouncementUI:_HandleVirtualBackKey:";

        // The helper decides whether this UI reacts to the back button right now. Only then does
        // the close path run.
        if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
        {
            return;
        }

        if (m_IsShowLog)
        {
            Debug.Log(strScope + "press");
        }

        OnClickCloseWindowUIButton();
    }

}
