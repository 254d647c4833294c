using UnityEngine;
using System.Collections.Generic;
using EntityLibrary;



/// <summary>
/// One row of the announcement list: title, date and a new mark for an announcement not read yet.
/// Clicking the row opens the announcement's content in place of the list.
/// </summary>
public class AnnouncementItemTemplate : QuamezoItemUI
{
    // 调试开关
    public const string LOG_SCOPE = "AnnouncementItemTemplate:";
    private static bool m_IsShowLog = false;

    // 数据成员
    uint m_AnnouncementID;
    bool m_bIsChange;
    AnnouncementTemplate m_AnnouncementTemplate;

    // UI 成员：请每个成员手动拖这个脚本到GameObject对象上
    public UILabel m_TitleUILabel;
    public UILabel m_TimeUILabel;
    public UISprite m_NewUISprite;
    public UISprite m_ChangeBGUISprite;

    void Start()
    {

    }


    public override void InitByAwake()
    {
    }


    // 每个子类统一检查
    public override bool CheckGameObject()
    {
        string strScope = LOG_SCOPE;

        if (m_IsShowLog)
        {
            Debug.Log(strScope);
        }

        if (m_TitleUILabel == null ||
            m_TimeUILabel == null ||
            m_NewUISprite == null ||
            m_ChangeBGUISprite == null)
        {
            Debug.LogError(strScope + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }


    // 每个子类统一检查
    public override bool CheckData()
    {
        string strScope = LOG_SCOPE;

        if (m_IsShowLog)
        {
            Debug.Log(strScope);
        }

        if (m_AnnouncementTemplate == null)
        {
            Debug.LogError(strScope + "Data == null, m_AnnouncementID:" + m_AnnouncementID);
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

        m_TitleUILabel.text = string.Empty;
        m_TimeUILabel.text = string.Empty;
        m_NewUISprite.gameObject.SetActive(false);
        m_ChangeBGUISprite.gameObject.SetActive(false);
    }


    public override void DefaultParameter()
    {
        m_AnnouncementID = 0;
        m_AnnouncementTemplate = null;
    }



    // 显示这一行
    public void OnShowAnnouncementItemTemplateUI(uint AnnouncementID, bool bIsChange)
    {
        string strScope = "AnnouncementItemTemplate:OnShowAnnouncementItemTemplateUI, ";
        if (m_IsShowLog)
        {
            Debug.Log(strScope + "AnnouncementID:" + AnnouncementID + ", bIsChange:" + bIsChange);
        }

        // 获取数据
        m_AnnouncementID = AnnouncementID;
        m_bIsChange = bIsChange;
        m_AnnouncementTemplate = TableManager.GetAnnouncementTemplate(AnnouncementID);

        // An ID missing from the table leaves the row empty; a click on it then does nothing.
        if (m_AnnouncementTemplate == null)
        {
            Debug.LogError(strScope + "m_AnnouncementTemplate is null, ID=" + AnnouncementID);
            DefaultUI();
            return;
        }

        // 判断条件
        if (!IsCheckSuccess(true))
        {
            return;
        }

        // 刷新数据
        ReflashUI();
    }


    // 点击事件的处理：打开公告内容
    public void OnClick()
    {
        string strScope = "AnnouncementItemTemplate:OnClick, ";
        if (m_IsShowLog)
        {
            Debug.Log(strScope + "m_AnnouncementID:" + m_AnnouncementID);
        }

        // 判断条件
        if (!IsCheckSuccess(true))
        {
            return;
        }

        if (m_AnnouncementTemplate == null)
        {
            return;
        }

        // The list is hidden while the content shows; closing the content shows the list again
        // (AnnouncementContentUI.OnClickCloseWindowUIButton), rebuilt with this row now read.
        TownStage.GetInstance().m_AnnouncementUI.OnHideAnnouncementUI();
        TownStage.GetInstance().m_AnnouncementContentUI.OnShowAnnouncementContentUI(m_AnnouncementID);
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

        m_TitleUILabel.text = m_AnnouncementTemplate.Title;
        m_TimeUILabel.text = m_AnnouncementTemplate.Date;

        // The new mark shows until AnnouncementContentUI adds the ID to the client's read list.
        List<uint> readAnnouncementIDList = GameClient.GetGameClient().ReadAnnouncementIDList;
        m_NewUISprite.gameObject.SetActive(!readAnnouncementIDList.Contains(m_AnnouncementID));

        // 效果是隔行换底色
        m_ChangeBGUISprite.gameObject.SetActive(m_bIsChange);
    }

}
