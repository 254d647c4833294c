/*
 * Drives a ten-tab weapon collection page for one weapon type, where tab N stands for star level
 * N+1. OnShowWeaponCollectionTabUI records the type, skips EWT_OTHER, requires the base class
 * check to pass, then hands off to ReflashUI. ReflashUI clears every tab to a placeholder picture,
 * enables only the tabs whose star levels the player owns (or all ten while a train flag is set),
 * picks a target tab, hides all ten content panels and clicks that tab. The Get* helpers map a tab
 * number to its field, and ArmStarTranslateTabIndex turns a star level into a tab number.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// All forty inspector references must be assigned, because CheckGameObject fails the page if any
/// toggle, sprite or content field is missing.
/// </summary>
public class WeaponCollectionTab : QuamezoItemUI
{
    /// <summary>
    /// Prefix for this class's log lines; each method appends its own name to it.
    /// </summary>
    public const string LOG_SCOPE = "WeaponCollectionTab:";
    /// <summary>
    /// Static switch for the verbose Debug.Log calls; it starts false, so only the Debug.LogError
    /// messages appear unless it is changed.
    /// </summary>
    private static bool m_IsShowLog = false;

    //======== Tab UI Begin ========
    //最終武器種類
    public static EWeaponType m_EWeaponType;

    //UIToggle
    public UIToggle m_Tab01UIToggle;
    /// <summary>
    /// Toggles 01 to 10 are reached through GetUIToggle with the numbers 1 to 10, and tab N shows
    /// the weapon of star level N+1.
    /// </summary>
    public UIToggle m_Tab02UIToggle;

    public UIToggle m_Tab03UIToggle;
    public UIToggle m_Tab04UIToggle;

    public UIToggle m_Tab05UIToggle;
    public UIToggle m_Tab06UIToggle;

    public UIToggle m_Tab07UIToggle;
    public UIToggle m_Tab08UIToggle;

    public UIToggle m_Tab09UIToggle;
    public UIToggle m_Tab10UIToggle;

    //點開那一頁的圖片
    public UISprite m_Tab01SelectUISprite;
    /// <summary>
    /// Selected-state picture for each tab; InitTab(false) blanks it with an empty sprite name, and
    /// ReflashTab sets it to the same ColArmPic as the matching background.
    /// </summary>
    public UISprite m_Tab02SelectUISprite;

    public UISprite m_Tab03SelectUISprite;
    public UISprite m_Tab04SelectUISprite;

    public UISprite m_Tab05SelectUISprite;
    public UISprite m_Tab06SelectUISprite;

    public UISprite m_Tab07SelectUISprite;
    public UISprite m_Tab08SelectUISprite;

    public UISprite m_Tab09SelectUISprite;
    public UISprite m_Tab10SelectUISprite;

    //選單圖片
    public UISprite m_Tab01BGUISprite;
    /// <summary>
    /// Background picture for each tab; InitTab(false) resets it to CollectWA00 until ReflashTab
    /// gives an owned star level its weapon picture.
    /// </summary>
    public UISprite m_Tab02BGUISprite;

    public UISprite m_Tab03BGUISprite;
    public UISprite m_Tab04BGUISprite;

    public UISprite m_Tab05BGUISprite;
    public UISprite m_Tab06BGUISprite;

    public UISprite m_Tab07BGUISprite;
    public UISprite m_Tab08BGUISprite;

    public UISprite m_Tab09BGUISprite;
    public UISprite m_Tab10BGUISprite;

    //內容
    public WeaponCollectionContentControl m_Content01;
    /// <summary>
    /// This class only ever hides these panels, all ten at once in ReflashUI; it never activates
    /// one itself.
    /// </summary>
    public WeaponCollectionContentControl m_Content02;
    public WeaponCollectionContentControl m_Content03;
    public WeaponCollectionContentControl m_Content04;
    public WeaponCollectionContentControl m_Content05;
    public WeaponCollectionContentControl m_Content06;
    public WeaponCollectionContentControl m_Content07;
    public WeaponCollectionContentControl m_Content08;
    public WeaponCollectionContentControl m_Content09;
    public WeaponCollectionContentControl m_Content10;
    //======== Tab UI End ========

    //Tab號碼(01~10)
    public static int m_TabNum = 1;

    /// <summary>
    /// Left empty on purpose; setup and validation run through the QuamezoItemUI overrides instead.
    /// </summary>
    private void Start()
    {
        
    }

    /// <summary>
    /// Empty override; this class does no work at the Awake stage.
    /// </summary>
    public override void InitByAwake()
    {

    }

    //檢查UI物件完整性
    public override bool CheckGameObject()
    {
        string log_tag = LOG_SCOPE + "CheckGameObject:";

        if (m_IsShowLog)
        {
            Debug.Log(log_tag);
        }

        // A single missing reference among the forty fields fails the whole check, and the error
        // message does not say which field it was.
        if (
                (m_Tab01UIToggle == null)
                || (m_Tab02UIToggle == null)

                || (m_Tab03UIToggle == null)
                || (m_Tab04UIToggle == null)

                || (m_Tab05UIToggle == null)
                || (m_Tab06UIToggle == null)

                || (m_Tab07UIToggle == null)
                || (m_Tab08UIToggle == null)

                || (m_Tab09UIToggle == null)
                || (m_Tab10UIToggle == null)


                || (m_Tab01SelectUISprite == null)
                || (m_Tab02SelectUISprite == null)

                || (m_Tab03SelectUISprite == null)
                || (m_Tab04SelectUISprite == null)

                || (m_Tab05SelectUISprite == null)
                || (m_Tab06SelectUISprite == null)

                || (m_Tab07SelectUISprite == null)
                || (m_Tab08SelectUISprite == null)

                || (m_Tab09SelectUISprite == null)
                || (m_Tab10SelectUISprite == null)


                || (m_Tab01BGUISprite == null)
                || (m_Tab02BGUISprite == null)

                || (m_Tab03BGUISprite == null)
                || (m_Tab04BGUISprite == null)

                || (m_Tab05BGUISprite == null)
                || (m_Tab06BGUISprite == null)

                || (m_Tab07BGUISprite == null)
                || (m_Tab08BGUISprite == null)

                || (m_Tab09BGUISprite == null)
                || (m_Tab10BGUISprite == null)

                || (m_Content01 == null)
                || (m_Content02 == null)
                || (m_Content03 == null)
                || (m_Content04 == null)
                || (m_Content05 == null)
                || (m_Content06 == null)
                || (m_Content07 == null)
                || (m_Content08 == null)
                || (m_Content09 == null)
                || (m_Content10 == null)
           )
        {
            Debug.LogError(log_tag + "GameObject UIButton Or UISprite Or UILabel is null");

            return false;
        }

        return true;
    }

    //數值檢查工作，若數值物件已產生，可在此作相對應檢查。若有問題，則不可進入UpdateUI
    public override bool CheckData()
    {
        //目前不用檢查，因顯示方式與顯示物件數量動態更新
        return true;
    }

    //重置UI
    public override void DefaultUI()
    {
        // Only the reference check runs here; on success or failure the method returns with no UI
        // changed, though a failure still logs an error.
        if (CheckGameObject() == false)
        {
            return;
        }
    }

    //重置UI參數
    public override void DefaultParameter()
    {
        //目前無須任何參數
    }

    //顯示WeaponCollectionUI 主要邏輯
    //根據武器類型以及Tab編號進入Tab頁面
    public void OnShowWeaponCollectionTabUI(EWeaponType WeaponType, int TabNum)
    {
        // m_EWeaponType is static, so the type stored below is shared by every instance of this
        // class, not just this page.
        string log_tag = LOG_SCOPE + "OnShowWeaponCollectionTabUI:";

        if (m_IsShowLog)
        {
            Debug.Log(log_tag + "武器類型(WeaponType):" + WeaponType.ToString() + ", Tab:" + TabNum);
        }

        //設定武器種類
        m_EWeaponType = WeaponType;

        // The weapon type is stored before this return, so m_EWeaponType reads EWT_OTHER after an EWT_OTHER
        // call and no tab is redrawn.
        if (WeaponType == EWeaponType.EWT_OTHER)
        {
            return;
        }

        //如未檢查成功，則返回
        if (IsCheckSuccess() == false)
        {
            return;
        }

        //Update Tab UI
        ReflashUI(WeaponType, TabNum);
    }

    //更新Tab UI
    private void ReflashUI(EWeaponType WeaponType, int TabIndex)
    {
        //1.顯示所有Tab
        //2.根據星級追蹤更新頁籤，並決定點擊停留那個頁面
        //3.顯示被停索的頁面

        //==============================

        //1.顯示所有Tab
        InitTab(false);
        // ReflashTab enables only the tabs for owned star levels; any tab it skips stays disabled
        // with the CollectWA00 picture that InitTab(false) just set.
        ReflashTab(WeaponType);

        //針對轉武器進化星級，選取該Tab
        UIToggle tmpTargetTabUI = GetUIToggle(TabIndex);

        if (m_IsShowLog)
        {
            Debug.Log("_UIToggle:" + tmpTargetTabUI.gameObject.name + ", enabled:" + tmpTargetTabUI.enabled);
        }

        //如剛進行融合等操作，須自動選取
        if (WeaponCollectionUI.m_bCreateNewWeapon == false)
        {
            // When no new weapon was just created, the incoming TabIndex is replaced by the tab of
            // the first owned star level, if there is one; after a new weapon is created the
            // caller's TabIndex is kept.
            if (m_IsShowLog)
            {
                Debug.Log("自動選取頁籤:");
            }

            //取得武器星等星級
            List<int> tmpArmStarList = WeaponSystem.GetInstance().GetHaveWeaponArmStar(GameClient.GetGameClient().ArmCollectList, WeaponType);

            if (m_IsShowLog)
            {
                Debug.Log("_UIToggle:" + tmpTargetTabUI.gameObject.name + ", enabled:" + tmpTargetTabUI.enabled + ", _List:" + tmpArmStarList.Count);
            }
            
            
            // An empty list, meaning no weapon of this type is owned, keeps the tab chosen from
            // TabIndex.
            if (tmpArmStarList.Count > 0)
            {
                int tmpFinalTabIndex = 0;

                // The first entry is used in whatever order GetHaveWeaponArmStar returns. Example:
                // an entry of 5 gives tab 4; an entry of 1 gives tab 0, which GetUIToggle reports
                // as out of range and maps to tab 01.
                tmpFinalTabIndex = ArmStarTranslateTabIndex(tmpArmStarList[0]);
                //將ArmStar轉覺Tab Index
                tmpTargetTabUI = GetUIToggle(tmpFinalTabIndex);

                if (m_IsShowLog)
                {
                    Debug.Log("FinialTabIndex=" + tmpFinalTabIndex);
                }
            }
        }

        //2.初始化，關閉所有頁籤選擇
        InitTab(true);
        //==============================
        UIHelper.ResetToggle(tmpTargetTabUI);

        //2.重新顯示Tab
        InitTab(false);
        // InitTab(true) enabled all ten toggles around the reset, so this second InitTab(false)
        // and ReflashTab pass puts back the owned-only enabled state and pictures before the
        // click.
        ReflashTab(WeaponType);

        //3.關閉所有Content
        m_Content01.gameObject.SetActive(false);
        // Every panel is hidden before the click, so no panel from an earlier type or tab stays
        // active.
        m_Content02.gameObject.SetActive(false);
        m_Content03.gameObject.SetActive(false);
        m_Content04.gameObject.SetActive(false);
        m_Content05.gameObject.SetActive(false);
        m_Content06.gameObject.SetActive(false);
        m_Content07.gameObject.SetActive(false);
        m_Content08.gameObject.SetActive(false);
        m_Content09.gameObject.SetActive(false);
        m_Content10.gameObject.SetActive(false);

        //4.欲點開指定頁籤 
        UIHelper.ClickToggle(tmpTargetTabUI);
    }

    //1~10頁籤
    private UIToggle GetUIToggle(int TabIndex)
    {
        // Tab 01 is the fallback for any index outside 1 to 10, so an out-of-range request logs an
        // error but still returns a non-null toggle once CheckGameObject has passed.
        UIToggle temp_UIToggle = m_Tab01UIToggle;

        switch (TabIndex)
        {
            case 1:
                {
                    temp_UIToggle = m_Tab01UIToggle;
                    break;
                }
            case 2:
                {
                    temp_UIToggle = m_Tab02UIToggle;
                    break;
                }

            case 3:
                {
                    temp_UIToggle = m_Tab03UIToggle;
                    break;
                }
            case 4:
                {
                    temp_UIToggle = m_Tab04UIToggle;
                    break;
                }

            case 5:
                {
                    temp_UIToggle = m_Tab05UIToggle;
                    break;
                }
            case 6:
                {
                    temp_UIToggle = m_Tab06UIToggle;
                    break;
                }


            case 7:
                {
                    temp_UIToggle = m_Tab07UIToggle;
                    break;
                }
            case 8:
                {
                    temp_UIToggle = m_Tab08UIToggle;
                    break;
                }

            case 9:
                {
                    temp_UIToggle = m_Tab09UIToggle;
                    break;
                }
            case 10:
                {
                    temp_UIToggle = m_Tab10UIToggle;
                    break;
                }

            default:
                {
                    // Only logs; the tab 01 value assigned before the switch is what gets
                    // returned.
                    Debug.LogError("Out of range");
                    break;
                }
        }

        return temp_UIToggle;
    }

    private UISprite GetBGUISprite(int TabIndex)
    {
        // Same 1-to-10 mapping and tab 01 fallback as GetUIToggle, applied to the background
        // sprites.
        UISprite temp_UISprite = m_Tab01BGUISprite;

        switch (TabIndex)
        {
            case 1:
                {
                    temp_UISprite = m_Tab01BGUISprite;
                    break;
                }
            case 2:
                {
                    temp_UISprite = m_Tab02BGUISprite;
                    break;
                }

            case 3:
                {
                    temp_UISprite = m_Tab03BGUISprite;
                    break;
                }
            case 4:
                {
                    temp_UISprite = m_Tab04BGUISprite;
                    break;
                }

            case 5:
                {
                    temp_UISprite = m_Tab05BGUISprite;
                    break;
                }
            case 6:
                {
                    temp_UISprite = m_Tab06BGUISprite;
                    break;
                }


            case 7:
                {
                    temp_UISprite = m_Tab07BGUISprite;
                    break;
                }
            case 8:
                {
                    temp_UISprite = m_Tab08BGUISprite;
                    break;
                }

            case 9:
                {
                    temp_UISprite = m_Tab09BGUISprite;
                    break;
                }
            case 10:
                {
                    temp_UISprite = m_Tab10BGUISprite;
                    break;
                }

            default:
                {
                    Debug.LogError("Out of range");
                    break;
                }
        }

        return temp_UISprite;
    }

    private UISprite GetSelectUISprite(int TabIndex)
    {
        // Same mapping applied to the selected-state sprites; out-of-range indices fall back to
        // tab 01.
        UISprite temp_UISprite = m_Tab01SelectUISprite;

        switch (TabIndex)
        {
            case 1:
                {
                    temp_UISprite = m_Tab01SelectUISprite;
                    break;
                }
            case 2:
                {
                    temp_UISprite = m_Tab02SelectUISprite;
                    break;
                }

            case 3:
                {
                    temp_UISprite = m_Tab03SelectUISprite;
                    break;
                }
            case 4:
                {
                    temp_UISprite = m_Tab04SelectUISprite;
                    break;
                }

            case 5:
                {
                    temp_UISprite = m_Tab05SelectUISprite;
                    break;
                }
            case 6:
                {
                    temp_UISprite = m_Tab06SelectUISprite;
                    break;
                }


            case 7:
                {
                    temp_UISprite = m_Tab07SelectUISprite;
                    break;
                }
            case 8:
                {
                    temp_UISprite = m_Tab08SelectUISprite;
                    break;
                }

            case 9:
                {
                    temp_UISprite = m_Tab09SelectUISprite;
                    break;
                }
            case 10:
                {
                    temp_UISprite = m_Tab10SelectUISprite;
                    break;
                }

            default:
                {
                    Debug.LogError("Out of range");
                    break;
                }
        }

        return temp_UISprite;
    }

    //轉換函式
    public static int ArmStarTranslateTabIndex(int ArmStar)
    {
        //2 ~ 11  => Tab: 1 ~ 10
        return ArmStar - 1;
    }

    //根據武器調整Tab頁籤畫面
    private void ChangTabUI(EWeaponType WeaponType)
    {
        string log_tag = LOG_SCOPE + "ChangTabUI:";

        if (m_IsShowLog)
        {
            Debug.Log(log_tag);
        }

        // Each tab N takes the collection picture of the star level N+1 template for this type,
        // for the backgrounds here and the selected sprites below, with the last two template
        // arguments always 0.
        m_Tab01BGUISprite.spriteName = WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, 2, 0, 0).ColArmPic;
        m_Tab02BGUISprite.spriteName = WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, 3, 0, 0).ColArmPic;

        m_Tab03BGUISprite.spriteName = WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, 4, 0, 0).ColArmPic;
        m_Tab04BGUISprite.spriteName = WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, 5, 0, 0).ColArmPic;

        m_Tab05BGUISprite.spriteName = WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, 6, 0, 0).ColArmPic;
        m_Tab06BGUISprite.spriteName = WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, 7, 0, 0).ColArmPic;

        m_Tab07BGUISprite.spriteName = WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, 8, 0, 0).ColArmPic;
        m_Tab08BGUISprite.spriteName = WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, 9, 0, 0).ColArmPic;

        m_Tab09BGUISprite.spriteName = WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, 10, 0, 0).ColArmPic;
        m_Tab10BGUISprite.spriteName = WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, 11, 0, 0).ColArmPic;

        m_Tab01SelectUISprite.spriteName = WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, 2, 0, 0).ColArmPic;
        m_Tab02SelectUISprite.spriteName = WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, 3, 0, 0).ColArmPic;

        m_Tab03SelectUISprite.spriteName = WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, 4, 0, 0).ColArmPic;
        m_Tab04SelectUISprite.spriteName = WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, 5, 0, 0).ColArmPic;

        m_Tab05SelectUISprite.spriteName = WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, 6, 0, 0).ColArmPic;
        m_Tab06SelectUISprite.spriteName = WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, 7, 0, 0).ColArmPic;

        m_Tab07SelectUISprite.spriteName = WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, 8, 0, 0).ColArmPic;
        m_Tab08SelectUISprite.spriteName = WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, 9, 0, 0).ColArmPic;

        m_Tab09SelectUISprite.spriteName = WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, 10, 0, 0).ColArmPic;
        m_Tab10SelectUISprite.spriteName = WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, 11, 0, 0).ColArmPic;
    }

    //更新Tab指定某武器類型的所有頁籤
    private void ReflashTab(EWeaponType WeaponType)
    {
        string log_tag = LOG_SCOPE + "ReflashTab:";

        //#211B 戰隊祭典功能
        if (TrainManager.Instance.ShowCollectTrain1)
        {
            // While TrainManager's ShowCollectTrain1 flag is set, ownership is ignored and all ten
            // tabs are shown.
            ReflashTabByTrain(WeaponType);
            return;
        }

        //取得武器星等星級
        List<int> tmpArmStarList = WeaponSystem.GetInstance().GetHaveWeaponArmStar(GameClient.GetGameClient().ArmCollectList, WeaponType);

        //歷遍所有星級頁籤
        for (int X = 0; X < tmpArmStarList.Count; X++)
        {
            //轉換為第幾個頁籤
            int tmpTabIndex = ArmStarTranslateTabIndex(tmpArmStarList[X]);

            // Example: owned star 7 gives tab 6, and the template is looked up again with tab+1,
            // which is 7, so the picture matches the star level.
            UIHelper.EnableUIToggle(GetUIToggle(tmpTabIndex).gameObject, true);

            //設定圖片
            UIHelper.ChangePicAndMakePixelPerfect(GetBGUISprite(tmpTabIndex), WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, (uint)(tmpTabIndex + 1), 0, 0).ColArmPic);
            UIHelper.ChangePicAndMakePixelPerfect(GetSelectUISprite(tmpTabIndex), WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, (uint)(tmpTabIndex + 1), 0, 0).ColArmPic);

            if (m_IsShowLog)
            {
                Debug.Log(log_tag + "更新第二層選單 WeaponType:" + WeaponType + ",Tab:" + tmpTabIndex 
                        + ",Pic:" + WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, (uint)(tmpTabIndex + 1), 0, 0).ColArmPic + ", Name:" + WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, (uint)(tmpTabIndex + 1), 0, 0).Name);
            }
        }
    }

    //=====#211B 戰隊祭典功能
    private void ReflashTabByTrain(EWeaponType WeaponType)
    {
        // Shows tabs 1 to 10 with the pictures for stars 2 to 11, the same mapping ReflashTab uses
        // for owned levels.
        for (int X = 0; X < 10; X++)
        {
            int tmpTabIndex = X + 1;//一共10個頁籤
            UIHelper.EnableUIToggle(GetUIToggle(tmpTabIndex).gameObject, true);
            //設定圖片
            UIHelper.ChangePicAndMakePixelPerfect(GetBGUISprite(tmpTabIndex), WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, (uint)(tmpTabIndex + 1), 0, 0).ColArmPic);
            UIHelper.ChangePicAndMakePixelPerfect(GetSelectUISprite(tmpTabIndex), WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, (uint)(tmpTabIndex + 1), 0, 0).ColArmPic);
        }
    }

    //初始化頁籤
    private void InitTab(bool bEnable)
    {
        // InitTab(true) only enables toggles and leaves pictures alone, while InitTab(false) also
        // resets every picture. InitTab(false) must therefore run before ReflashTab, or it would
        // wipe the pictures ReflashTab sets.
        UIHelper.EnableUIToggle(m_Tab01UIToggle.gameObject, bEnable);
        UIHelper.EnableUIToggle(m_Tab02UIToggle.gameObject, bEnable);

        UIHelper.EnableUIToggle(m_Tab03UIToggle.gameObject, bEnable);
        UIHelper.EnableUIToggle(m_Tab04UIToggle.gameObject, bEnable);

        UIHelper.EnableUIToggle(m_Tab05UIToggle.gameObject, bEnable);
        UIHelper.EnableUIToggle(m_Tab06UIToggle.gameObject, bEnable);

        UIHelper.EnableUIToggle(m_Tab07UIToggle.gameObject, bEnable);
        UIHelper.EnableUIToggle(m_Tab08UIToggle.gameObject, bEnable);

        UIHelper.EnableUIToggle(m_Tab09UIToggle.gameObject, bEnable);
        UIHelper.EnableUIToggle(m_Tab10UIToggle.gameObject, bEnable);

        if (bEnable == false)
        {
            // tmpCount runs from 1 to 10 alongside X, so each getter receives a valid tab number.
            int tmpCount = 1;
            for (int X = 0; X < 10; X++)
            {   
                //設定圖片
                UIHelper.ChangePicAndMakePixelPerfect(GetBGUISprite(tmpCount), "CollectWA00");
                // Selected sprites are cleared with an empty sprite name, while backgrounds get
                // the CollectWA00 placeholder.
                UIHelper.ChangePicAndMakePixelPerfect(GetSelectUISprite(tmpCount), "");

                tmpCount++;
            }
        }
    }
}
