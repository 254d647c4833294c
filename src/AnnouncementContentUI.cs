/*
 * Shows one announcement from the announcement table: its title, date, up to ten top pictures,
 * body text and a "new" badge. OnShowAnnouncementContentUI(uint) loads the template and the
 * client's ReadAnnouncementIDList, then the parameterless overload checks, shows the panel and
 * fills it through ReflashUI. While the panel is visible, Update handles the virtual back key and
 * stacks the pictures and body text vertically, redoing the layout only when the summed picture
 * height differs from the value cached in m_fPicHeightSumOld. Closing hides the panel and reopens
 * the announcement list panel.
 */
using UnityEngine;
using System.Collections.Generic;
using EntityLibrary;
/// <summary>
/// AnnouncementContentUI
/// </summary>
public class AnnouncementContentUI : QuamezoRootUI
{
    public const string LOG_SCOPE = "AnnouncementContentUI:";
    /// <summary>
    /// Sentinel TopPicture value meaning the announcement has no top pictures, compared as an exact
    /// string.
    /// </summary>
    private const string TOP_PICTURE_UNDEFINE = "NONE";
    /// <summary>
    /// Number of picture slots; _UpdateTopPicture hides every slot from the parsed picture count up
    /// to this index.
    /// </summary>
    private const int TOP_PICTURE_MAX = 10;
    /// <summary>
    /// Vertical gap added after each top picture when stacking them.
    /// </summary>
    private const float PIC_SEPARATE_SIZE_Y = 32.0f;
    #region Member
    /// <summary>
    /// Assigned from GameClient's ReadAnnouncementIDList; ReflashUI appends the ID of each
    /// announcement it shows to this list.
    /// </summary>
    List<uint> m_ReadAnnouncementIDList;
    AnnouncementTemplate m_AnnouncementTemplate;

    public UILabel m_TitleUILabel;
    public UILabel m_TimeUILabel;
    public UISprite m_NewUISprite;
    /// <summary>
    /// _HandleSpriteSize measures and positions entries of this list by index, while
    /// _UpdateTopPicture names and shows entries of m_ContentABSpriteList by the same index.
    /// </summary>
    public List<UI2DSprite> m_ContentSpriteList;
    public List<ABUI2DSpriteRenderer> m_ContentABSpriteList;
    public UILabel m_ContentUILabel;
    public UIScrollView m_UIScrollView;
    #endregion

    #region Unity
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        // virtual back key1
        if (!IsShowUI())
        {
            return;
        }
        _HandleVirtualBackKey();
        // Runs on every visible frame; the cached height sum makes it return early once the layout
        // is stable.
        _HandleSpriteSize();
    }
    #endregion

    public override void InitByAwake()
    {
    }

    static bool m_IsShowLog = false;
    public override bool CheckGameObject()
    {
        string strMsg = LOG_SCOPE;
        if (m_IsShowLog) Debug.Log(strMsg);
        // Both picture lists must hold at least one entry, not just be assigned.
        if (!m_TitleUILabel || !m_TimeUILabel || !m_NewUISprite || m_ContentSpriteList.Count == 0 || m_ContentABSpriteList.Count == 0
            || !m_ContentUILabel || !m_UIScrollView)
        {
            Debug.LogError(strMsg + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
        return true;
    }
    public override bool CheckData()
    {
        string strMsg = LOG_SCOPE;
        if (m_IsShowLog) Debug.Log(strMsg);
        // Both fields are set only by OnShowAnnouncementContentUI(uint), so calling the
        // parameterless overload first fails this check.
        if (m_AnnouncementTemplate == null || m_ReadAnnouncementIDList == null)
        {
            Debug.LogError(strMsg + "Data == null");
            return false;
        }
        return true;
    }
    public override void DefaultUI()
    {
        string strMsg = LOG_SCOPE;
        if (m_IsShowLog) Debug.Log(strMsg);
        if (!CheckGameObject())
            return;

        foreach (UI2DSprite UI2DSprite in m_ContentSpriteList)
        {
            UI2DSprite.gameObject.SetActive(false);
        }
        m_ContentUILabel.text = string.Empty;
        m_NewUISprite.gameObject.SetActive(false);
    }
    public override void DefaultParameter()
    {
    }

    /// <summary>
    /// Entry point: loads the template by ID and takes the client's read list before showing.
    /// </summary>
    public void OnShowAnnouncementContentUI(uint AnnouncementID)
    {
        string strMsg = "AnnouncementContentUI:OnShowAnnouncementContentUI, ";
        if (m_IsShowLog) Debug.Log(strMsg);
        m_AnnouncementTemplate = TableManager.GetAnnouncementTemplate(AnnouncementID);
        m_ReadAnnouncementIDList = GameClient.GetGameClient().ReadAnnouncementIDList;
        OnShowAnnouncementContentUI();
    }

    public void OnShowAnnouncementContentUI()
    {
        string strMsg = "AnnouncementContentUI:OnShowAnnouncementContentUI, ";
        if (m_IsShowLog) Debug.Log(strMsg);
        if (!IsCheckSuccess(true)) return;
        ShowHideUI(true);
        ReflashUI();
    }

    public void OnHideAnnouncementContentUI()
    {
        string strMsg = "AnnouncementContentUI:OnHideAnnouncementContentUI, ";
        if (m_IsShowLog) Debug.Log(strMsg);
        ShowHideUI(false);
    }

    public void OnClickCloseWindowUIButton()
    {
        string strMsg = "AnnouncementContentUI:OnClickCloseWindowUIButton, ";
        if (m_IsShowLog) Debug.Log(strMsg);
        if (!IsCheckSuccess(true)) return;
        OnHideAnnouncementContentUI();
        // After hiding, control returns to the announcement list panel owned by TownStage.
        TownStage.GetInstance().m_AnnouncementUI.OnShowAnnouncementUI();
    }

    void ReflashUI()
    {
        string strMsg = LOG_SCOPE;
        if (m_IsShowLog) Debug.Log(strMsg);

        m_TitleUILabel.text = m_AnnouncementTemplate.Title;
        m_TimeUILabel.text = m_AnnouncementTemplate.Date;
        _UpdateTopPicture();

        m_ContentUILabel.text = m_AnnouncementTemplate.Context;
        // Resets the body to the top; _HandleSpriteSize later moves it below the pictures when
        // there are any.
        UIHelper.SetUIPositionY(m_ContentUILabel.gameObject, 0.0f);

        // New
        if (!m_ReadAnnouncementIDList.Contains(m_AnnouncementTemplate.ID))
        {
            m_ReadAnnouncementIDList.Add(m_AnnouncementTemplate.ID);
            m_NewUISprite.gameObject.SetActive(true);
        }
        else
        {
            m_NewUISprite.gameObject.SetActive(false);
        }

        // Resets the scroll to the start and hides the vertical scrollbar for the new content.
        m_UIScrollView.ResetPosition();
        m_UIScrollView.verticalScrollBar.alpha = 0.0f;
    }

    void _UpdateTopPicture()
    {
        if (m_AnnouncementTemplate.TopPicture == TOP_PICTURE_UNDEFINE)
        {

            foreach (UI2DSprite UI2DSprite in m_ContentSpriteList)
            {
                UI2DSprite.gameObject.SetActive(false);
            }
            return;
        }
        // Parses the comma-separated IDs; for example "3,12" gives sprite names
        // "AnnouncementTop_00003" and "AnnouncementTop_00012", because "D5" pads to five digits.
        List<int> ids = QuamezoHelper.GetTempList<int>(m_AnnouncementTemplate.TopPicture, ',');
        for (int i = 0; i < ids.Count; ++i)
        {
            string ab = ids[i].ToString("D5");
            ABUI2DSpriteRenderer abUI2DSpriteRenderer = m_ContentABSpriteList[i];
            string spriteName = "AnnouncementTop_" + ab;
            abUI2DSpriteRenderer.SpriteName = spriteName;
            abUI2DSpriteRenderer.gameObject.SetActive(true);
        }

        for (int i = ids.Count; i < TOP_PICTURE_MAX; ++i)
        {
            ABUI2DSpriteRenderer abUI2DSpriteRenderer = m_ContentABSpriteList[i];
            abUI2DSpriteRenderer.gameObject.SetActive(false);
        }

        // Clears the cached height so the next Update lays out again, even when the new pictures
        // add up to the same height as the old ones.
        m_fPicHeightSumOld = -1.0f;
    }


    /// <summary>
    /// Starts at -1, which no sum of heights plus 32-unit gaps reaches, so the first pass after a
    /// reset always lays out.
    /// </summary>
    float m_fPicHeightSumOld = -1.0f;
    void _HandleSpriteSize()
    {
        string strMsg = "AnnouncementContentUI:_HandleSpriteSize:";
        if (m_IsShowLog) Debug.Log(strMsg);

        // With no pictures, the body label stays at y 0, as set by ReflashUI.
        if (m_AnnouncementTemplate.TopPicture == TOP_PICTURE_UNDEFINE)
        {
            return;
        }
        List<int> ids = QuamezoHelper.GetTempList<int>(m_AnnouncementTemplate.TopPicture, ',');
        int SpriteMax = ids.Count;
        {
            // Example: picture heights 200 and 100 give 200 + 32 + 100 + 32 = 364.
            float localSizeYTotal = 0.0f;
            for (int i = 0; i < SpriteMax; ++i)
            {
                UI2DSprite spriteNext = m_ContentSpriteList[i];
                localSizeYTotal += spriteNext.localSize.y;
                localSizeYTotal += PIC_SEPARATE_SIZE_Y;
            }
            // An exact float comparison; the same heights give the same sum, so an unchanged
            // layout returns here.
            if (m_fPicHeightSumOld == localSizeYTotal)
                return;
            m_fPicHeightSumOld = localSizeYTotal;
        }

        float localSizeY = 0;
        for (int i = 0; i < SpriteMax; ++i)
        {
            UI2DSprite spriteNext = m_ContentSpriteList[i];
            float localSizeYNext = spriteNext.localSize.y;
            localSizeY += localSizeYNext;
            localSizeY += PIC_SEPARATE_SIZE_Y;
            // Running totals for heights 200 and 100: the first picture goes to -(232 - 100) =
            // -132 and the second to -(364 - 50) = -314.
            float topSpace = localSizeY - localSizeYNext * 0.5f;
            topSpace *= -1.0f;
            UIHelper.SetUIPositionY(spriteNext.gameObject, topSpace);
        }
        // m_ContentUILabel
        {
            // The body sits 100 units below the last gap; for the example the label goes to -(364
            // + 100) = -464.
            float topSpace = localSizeY + 100.0f;
            topSpace *= -1.0f;
            UIHelper.SetUIPositionY(m_ContentUILabel.gameObject, topSpace);
        }

        // The content bounds changed, so the scroll view is reset to match.
        m_UIScrollView.ResetPosition();
    }

    private void _HandleVirtualBackKey()
    {
        string strMsg = "AnnouncementContentUI:_HandleVirtualBackKey:";
        // The helper decides whether this panel should take the back press this frame.
        if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
        {
            return;
        }
        if (m_IsShowLog)
        {
            Debug.Log(strMsg + "press");
        }

        OnClickCloseWindowUIButton();
    }
}
