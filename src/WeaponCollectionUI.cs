/*
 * Shows a weapon collection screen with ten weapon-type toggles, opened either for a newly forged
 * weapon (with a coin-spray effect) or from the shop. Both show paths pick a weapon type, write
 * the shared static tab state on WeaponCollectionTab, pass IsCheckSuccess, show the root and call
 * ReflashUI. ReflashUI locks every toggle, unlocks only owned types and clicks the chosen one. The
 * static new-weapon fields are filled by SetNewWeaponData and reset when the window closes. Update
 * then drains m_SprayMoneyCount one coin per frame, and the tutorial helpers steer the same
 * toggles.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using EntityLibrary;

/*
 *  武器收集UI
 *  ------------------------------------
 *  WeaponCollection:武器收集
 *  Request:請求
 *  Reflash:刷新
 *  Result:結果
 *  Clear:清空
 *  Weapon:武器
 *  Handle:處理
 *  Success:成功
 */
public class WeaponCollectionUI : QuamezoRootUI
{
    public const string LOG_SCOPE = "WeaponCollectionUI:";
    /// <summary>
    /// While false, every Debug.Log guarded by this flag is silent; the Debug.LogError calls are
    /// not guarded and always log.
    /// </summary>
    private static bool m_IsShowLog = false;

    //====================================================================================================

    public const string CollectBuffAPIFunctionName = "OnCollectBuffAPI";
    /// <summary>
    /// These strings are handed to the request as callbacks alongside TargetGameObject, so they
    /// must keep matching the method names OnCollectBuffAPISuccess and OnCollectBuffAPIFail below.
    /// </summary>
    private const string CollectBuffAPISuccessFunctionName = "OnCollectBuffAPISuccess";
    private const string CollectBuffAPIFailFunctionName = "OnCollectBuffAPIFail";

	/// <summary>
	/// Added to the touched rack item's world position when the tip is placed in
	/// OnPressStartWeaponRackItemUIButton.
	/// </summary>
	private Vector3 m_Offset = new Vector3 (150f, 200f, 0f);

    /// <summary>
    /// 是否有新武器,FALSE=沒有,TRUE=有
    /// </summary>
    public static bool m_bCreateNewWeapon = false;
    /// <summary>
    /// 新武器的武器類型
    /// </summary>
    public static EWeaponType m_eNewWeaponType = EWeaponType.EWT_OTHER;
    /// <summary>
    /// Holds a tab index copied from WeaponCollectionTab.m_TabNum, not a raw star value;
    /// ClearNewWeaponData resets it to 1.
    /// </summary>
    public static int m_NewWeaponStarIndex = 1;
    
	/// <summary>
	/// Created only by the new-weapon show path; m_MorelaManager is its MoraleUI component, which
	/// Update uses to spawn coins.
	/// </summary>
	private GameObject m_MoraleUI = null;
	private MoraleUI m_MorelaManager = null;
		
	/// <summary>
	/// Stored on every call to the new-weapon show path, even when null or not a new weapon, and
	/// read again on close.
	/// </summary>
	public VerifyOrderWebClientRequest m_VerifyOrderWebClientRequest = null;
	/// <summary>
	/// Number of coins still to spawn; Update spends one per frame while it is above zero.
	/// </summary>
	private int m_SprayMoneyCount = 0;
    

    //====================================================================================================
	
    public UIToggle m_AxeUIToggle = null;
    public UIToggle m_SwordUIToggle = null;
    public UIToggle m_HammerUIToggle = null;
    public UIToggle m_StaffUIToggle = null;
    public UIToggle m_GloveUIToggle = null;
    public UIToggle m_ClawUIToggle = null;
    public UIToggle m_ScepterUIToggle = null;
    public UIToggle m_DoubleEdgedSwordUIToggle = null;
    public UIToggle m_BowUIToggle = null;
    public UIToggle m_GiantSwordUIToggle = null;
    /// <summary>
    /// ReflashUI shows either this template or the rack, depending on LobbyStage's
    /// m_EquipmentServerCardID.
    /// </summary>
    public BraveLobbyEquipmentItemTemplate m_NowBraveLobbyEquipmentItemTemplate = null;
    public WeaponRackUI m_WeaponRackUI = null;

    //====================================================================================================

    /// <summary>
    /// 清除新武器資料
    /// </summary>
    public static void ClearNewWeaponData()
    {
        string TAG = LOG_SCOPE + "ClearNewWeaponData:";

        if (m_IsShowLog == true) Debug.Log(TAG);
        
        // Restores the same defaults as the field initializers; the close handler calls this after
        // changing stage.
        m_bCreateNewWeapon = false;
        m_eNewWeaponType = EWeaponType.EWT_OTHER;
        m_NewWeaponStarIndex = 1;
    }
    /// <summary>
    /// 設定新武器資料
    /// </summary>
    public static void SetNewWeaponData()
    {
        string TAG = LOG_SCOPE + "SetNewWeaponData:";
        
    	// Copies WeaponCollectionTab's static type and tab, so the caller must set those first, as
    	// the new-weapon show path does.
    	m_bCreateNewWeapon = true;
    	m_eNewWeaponType = WeaponCollectionTab.m_EWeaponType;
    	m_NewWeaponStarIndex = WeaponCollectionTab.m_TabNum;
        
        if (m_IsShowLog == true) Debug.Log(TAG + "weapon=" + m_eNewWeaponType + ", star_tab=" + m_NewWeaponStarIndex);
    }
    
    void Start () 
   	{
	
	}
	
	void Update () 
	{
		// Spawns one coin per frame. The sound plays when the decremented count leaves 1 after
		// division by 30: starting from 10 it plays once, when 2 becomes 1; starting from 40 it
		// plays at 31 and at 1.
		if (m_SprayMoneyCount > 0)
		{
			m_MorelaManager.CreateMoral ();
            m_SprayMoneyCount = m_SprayMoneyCount - 1;
		
			if (m_SprayMoneyCount % 30 == 1)
			{
				SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BTN_CREATE_GOLE);
			}
		}

        // The back key is checked every frame, even while coins are still spraying.
        _HandleVirtualBackKey();
	}

    //====================================================================================================
    #region Override

    /// <summary>
    /// 初始化清空順序會有問題,必須在這邊處理
    /// </summary>
    public override void InitByAwake()
    {
        //Init begin...
        m_IsEnableBackgroundUI = true;
    }
    /// <summary>
    /// 檢查物件
    /// </summary>
    public override bool CheckGameObject()
    {
        string TAG = LOG_SCOPE + "CheckGameObject:";

        if (m_IsShowLog == true) Debug.Log(TAG);

        // All ten toggles are required, because GetUIToggle, InitTab and SetLuckUIIcon dereference
        // them without their own null checks.
        if (m_AxeUIToggle == null || m_SwordUIToggle == null || m_HammerUIToggle == null || m_StaffUIToggle == null ||
            m_GloveUIToggle == null || m_ClawUIToggle == null || m_ScepterUIToggle == null || m_DoubleEdgedSwordUIToggle == null ||
            m_BowUIToggle == null || m_GiantSwordUIToggle == null)
        {
            Debug.LogError(TAG + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }
    /// <summary>
    /// 檢查資料
    /// </summary>
    public override bool CheckData()
    {
        string TAG = LOG_SCOPE + "CheckData:";

        if (m_IsShowLog == true) Debug.Log(TAG);

        // No data is validated here; the result is always true.
        return true;
    }
    /// <summary>
    /// 預設的按鈕事件
    /// </summary>
    public override void DefaultUI()
    {
        string TAG = LOG_SCOPE + "DefaultUI:";

        if (m_IsShowLog == true) Debug.Log(TAG);

        // Runs only the object check; there is nothing after the early return.
        if (CheckGameObject() == false)
            return;
    }

    public override void DefaultParameter()
    {
           
    }
    #endregion

    /// <summary>
    /// 顯示
    /// </summary>
    public void OnShowWeaponCollectionUI(VerifyOrderWebClientRequest Msg)
    {
        string TAG = LOG_SCOPE + "OnShowWeaponCollectionUI:";

        if (m_IsShowLog == true) Debug.Log(TAG + "新武器收集介面");

        EWeaponType _EWeaponType = EWeaponType.EWT_AXE;

        m_VerifyOrderWebClientRequest = Msg;
        // A null message or one not flagged as a new weapon returns before anything is shown.
        if (m_VerifyOrderWebClientRequest == null)
            return;

        if (m_VerifyOrderWebClientRequest.m_IsNewWeapon == false)
            return;

        // Static tab state is written before SetNewWeaponData, which copies it into the new-weapon
        // fields.
        _EWeaponType = WeaponSystem.GetInstance().GetEWeaponType(m_VerifyOrderWebClientRequest.m_WeaponID);
        WeaponCollectionTab.m_EWeaponType = _EWeaponType;
        WeaponTemplate WeaponTemplate = TableManager.GetWeaponTemplate(m_VerifyOrderWebClientRequest.m_WeaponID);
        // The template's ArmStar is converted into a tab index rather than stored directly.
        WeaponCollectionTab.m_TabNum = WeaponCollectionTab.ArmStarTranslateTabIndex((int)WeaponTemplate.ArmStar);

        SetNewWeaponData();

        if (m_IsShowLog == true) Debug.Log(TAG + "m_WeaponID:" + m_VerifyOrderWebClientRequest.m_WeaponID + ", _EWeaponType:" + _EWeaponType + ", ArmStar:" + WeaponTemplate.ArmStar + ", m_TabNum:" + WeaponCollectionTab.m_TabNum);
		
        // The coin effect is built before IsCheckSuccess, so a failed check still leaves the
        // effect and the static data in place.
        m_MoraleUI = UIHelper.AutoCreatePrefabInCamera("MoneyUI");
		if (m_MoraleUI != null)
		{
			m_MorelaManager = m_MoraleUI.GetComponent<MoraleUI>();
		
            if (m_IsShowLog == true) Debug.Log(TAG + "FirstForge=" + WeaponTemplate.FirstForge);

		    // Above 1000, ten coins each show a tenth of FirstForge: 2500 gives 10 coins labelled
		    // "250". Otherwise one "+100" coin is spawned per full hundred: 750 gives 7 coins.
		    if (WeaponTemplate.FirstForge > 1000)
		    {
                int div = (int)WeaponTemplate.FirstForge / 10;
                m_SprayMoneyCount = 10;
                m_MorelaManager.m_Value = div.ToString();
		    }
		    else
		    {
                m_SprayMoneyCount = (int)WeaponTemplate.FirstForge / 100;
		        m_MorelaManager.m_Value = "+100";
		    }

            // Values from 1 to 99 divide to zero coins, so a single coin shows the exact amount:
            // 50 gives one coin labelled "50". Zero or less spawns nothing.
            if (m_SprayMoneyCount == 0 && WeaponTemplate.FirstForge > 0)
            {
                m_SprayMoneyCount = 1;
                m_MorelaManager.m_Value = WeaponTemplate.FirstForge.ToString();
            }

            if (m_IsShowLog == true) Debug.Log(TAG + "m_SprayMoneyCount=" + m_SprayMoneyCount);
		}

        if (IsCheckSuccess(true/*include gameobject*/) == false)
            return;

        ShowHideUI(true);

        ReflashUI(_EWeaponType);

        //怒濤教學1
        HandleShowCollectionByTrain1();
    }
    /// <summary>
    /// 顯示(武器商店購入)
    /// </summary>
    public void OnShowWeaponCollectionUI()
    {
        string TAG = LOG_SCOPE + "OnShowWeaponCollectionUI:";

        if (m_IsShowLog == true) Debug.Log(TAG + "一般武器介面");
        
        if (m_IsShowLog == true) Debug.Log(TAG + "m_EWeaponType=" + WeaponCollectionTab.m_EWeaponType);

        EWeaponType _EWeaponType = EWeaponType.EWT_AXE;

        // The enum's zero value means no type has been chosen yet. The first owned type and its
        // first owned star then decide the tab. With no owned types, the axe is kept and m_TabNum
        // stays unchanged.
        if (WeaponCollectionTab.m_EWeaponType == default(EWeaponType))
        {
            List<EWeaponType> _EWeaponTypeList = WeaponSystem.GetInstance().GetHaveWeaponType(GameClient.GetGameClient().ArmCollectList, true);
            if (m_IsShowLog == true) Debug.Log(TAG + "_EWeaponTypeList.Count=" + _EWeaponTypeList.Count);

            if (_EWeaponTypeList.Count != 0)
            {
                _EWeaponType = _EWeaponTypeList[0];
                if (m_IsShowLog == true) Debug.Log(TAG + "WeaponType=" + _EWeaponType);

                List<int> _ArmStarList = WeaponSystem.GetInstance().GetHaveWeaponArmStar(GameClient.GetGameClient().ArmCollectList, _EWeaponType, true);
                if (m_IsShowLog == true) Debug.Log(TAG + "_ArmStarList.Count=" + _ArmStarList.Count);

                if (_ArmStarList.Count != 0)
                {
                    WeaponCollectionTab.m_TabNum = WeaponCollectionTab.ArmStarTranslateTabIndex(_ArmStarList[0]);
                    if (m_IsShowLog == true) Debug.Log(TAG + "第一次執行,自動選擇Tab:" + WeaponCollectionTab.m_TabNum);
                }
                else
                {
                    Debug.LogError(TAG + "_ArmStarList.Count == 0");
                }
            }
        }
        else
        {
            // A type chosen earlier is reused, and m_TabNum is left as it is.
            _EWeaponType = WeaponCollectionTab.m_EWeaponType;
        }

		if (IsCheckSuccess(true/*include gameobject*/) == false)
            return;

	    ShowHideUI(true);

        ReflashUI(_EWeaponType);

        //怒濤教學1
        HandleShowCollectionByTrain1();
    }
    /// <summary>
    /// 隱藏
    /// </summary>
    public void OnHideWeaponCollectionUI()
    {
        string TAG = LOG_SCOPE + "OnHideWeaponCollectionUI:";

        if (m_IsShowLog == true) Debug.Log(TAG);

        ShowHideUI(false);
    }
    /// <summary>
    /// 顯示UI
    /// </summary>
    private void ShowUI()
    {
        if (m_RootGameObject)
            m_RootGameObject.SetActive(true);
    }
    //怒濤教學1
    private void HandleShowCollectionByTrain1()
    {
        // Runs only while the tutorial flag is set. It re-enables every toggle and clicks the axe
        // toggle, then sets the hammer toggle's value directly.
        if (!TrainManager.Instance.ShowCollectTrain1)
            return;

        ShowHideUI(true);
        
        InitTab(true);
                
        UIHelper.ClickToggle(GetUIToggle(EWeaponType.EWT_AXE));
        m_HammerUIToggle.value = true;
    }
    //怒濤教學1
    public void SwitchCollectionPageByTrain()
    {
        if (IsCheckSuccess(true) == false)
            return;
            
        // GameObject.Find searches by name and only returns active objects, so the tab grid must
        // be showing for this to work.
        GameObject _Grid = GameObject.Find("WeaponCollectionTab");

        if (_Grid == null)
        {
            Debug.LogError("!_Grid");
            return;
        }

        WeaponCollectionTab _Tab = _Grid.GetComponent<WeaponCollectionTab>();
        if (_Tab == null)
        {
            Debug.LogError("!_Tab");
            return;
        }

        // Selects the fourth tab of the collection tab bar.
        _Tab.m_Tab04UIToggle.value = true;
    }
    //怒濤教學1
    public void HideCollectionByTrain1()
    {
        if (IsCheckSuccess(true) == false)
            return;
            
        // Clearing the flag first means later openings skip HandleShowCollectionByTrain1.
        TrainManager.Instance.ShowCollectTrain1 = false;
        OnClickCloseWindowUIButton ();
    }
    //怒濤教學1
    public void SetWeaponSellByTrain()
    {
        GameObject _Grid = GameObject.Find("WeaponCollectionUIGrid");
        if (_Grid == null)
        {
            Debug.LogError("!_Grid");
            return;
        }

        //黑暗騎士的長鎚:可以出售,但不是素材武器
        WeaponCollectionItemTemplate _Slot = UIHelper.GetChildComponentWithIndex<WeaponCollectionItemTemplate>(_Grid, 1);
        if (_Slot == null)
        {
            Debug.LogError("!_Slot");
            return;
        }

        _Slot.m_TitleStarSaleState02UISprite.gameObject.SetActive(true);
    }
    /// <summary>
    /// 關閉視窗
    /// </summary>
    public void OnClickCloseWindowUIButton()
    {
        string TAG = LOG_SCOPE + "OnClickCloseWindowUIButton:";

        if (m_IsShowLog == true) Debug.Log(TAG);

        if (IsCheckSuccess(true/*include gameobject*/) == false)
            return;

        OnHideWeaponCollectionUI();

        //在RPG_State做修改(進入自己裝備)
        if (m_VerifyOrderWebClientRequest != null)
        {
            // The flag is cleared on the stored request before it is handed to TownStage, so only
            // one close passes it on as new.
            if (m_VerifyOrderWebClientRequest.m_IsNewWeapon)
            {
                m_VerifyOrderWebClientRequest.m_IsNewWeapon = false;
                TownStage.GetInstance().m_VerifyOrderWebClientRequest = m_VerifyOrderWebClientRequest;
            }
        }

        // A non-zero card id means the screen was opened from the equipment view, so the close
        // returns there; otherwise it returns to town. The static new-weapon data is cleared after
        // the stage change.
        if (LobbyStage.GetInstance().m_EquipmentServerCardID != 0)
        {
            //我的武器收藏 => 裝備畫面
            Main.GetInstance().ChangeStage(LobbyStage.GetInstance());
        }
        else
        {
            //武器商店 => 庫房
            Main.GetInstance().ChangeStage(TownStage.GetInstance());
        }

        //鑄造新武器時,離開此畫面就清空
        ClearNewWeaponData();
    }
    #region 點兵點將武器倉庫個別事件
    /// <summary>
    /// 按下QuestRecordRackItemUIButton 九宮格
    /// </summary>
    public void OnClickWeaponRackItemUIButton()
    {
        string TAG = LOG_SCOPE + "OnClickWeaponRackItemUIButton:";

        if (m_IsShowLog == true) Debug.Log(TAG);

        if (IsCheckSuccess(true/*include gameobject*/) == false)
            return;

        // Reads the component from the object under NGUI's current touch, and returns quietly if
        // there is no rack item or no hang-sell entry for its weapon id.
        WeaponRackItemUI _WeaponRackItemUI = UICamera.currentTouch.current.GetComponent<WeaponRackItemUI>();
        if (_WeaponRackItemUI == null)
            return;

        APIResult.HangSellArm _HangSellArm = GameClient.GetGameClient().FindHangSellArmByList(_WeaponRackItemUI.m_WeaponID);
        if (_HangSellArm == null)
            return;

        // Quantity comes from the entry's Num, and its Id is cast to uint as the weapon id.
        WeaponSellUIRequest _WeaponSellUIRequest = new WeaponSellUIRequest(true, _HangSellArm.Num, (uint)_HangSellArm.Id);//武器一律是一顆顆的
        WeaponCollectionStage.GetInstance().m_WeaponSellUI.OnShowWeaponSellUI(_WeaponSellUIRequest);
    }

    public void OnPressStartWeaponRackItemUIButton(GameObject TouchObj)
    {
        string TAG = LOG_SCOPE + "OnPressStartWeaponRackItemUIButton:";

        if (m_IsShowLog == true) Debug.Log(TAG);

        if (IsCheckSuccess(true/*include gameobject*/) == false)
            return;

        WeaponRackItemUI _WeaponRackItemUI = TouchObj.GetComponent<WeaponRackItemUI>();

        // Looks the entry up by the item's Index position in HangSellArmList, unlike the click
        // handler, which searches by weapon id.
        APIResult.HangSellArm _HangSellArm = GameClient.GetGameClient().HangSellArmList[_WeaponRackItemUI.Index];

        TipUIRequest _TipUIRequest = new TipUIRequest();
        _TipUIRequest.F_Position = _WeaponRackItemUI.transform.position;
        _TipUIRequest.F_Offset = m_Offset;
        WeaponTemplate _WeaponTemplate = TableManager.GetWeaponTemplate((uint)_HangSellArm.Id);
        // The tip reads name, newline, then count and sell price in parentheses, for example
        // "Axe\n3 (500)", formatted by the QuamezoHelper string helpers.
        _TipUIRequest.F_Content = string.Format("{0}\n{1} ({2})",
            _WeaponTemplate.Name,
            QuamezoHelper.GetCountString((uint)_HangSellArm.Num),
            QuamezoHelper.GetMoneyString(_WeaponTemplate.SellPrice));
        Main.GetInstance().m_TipUI.OnShowTipUI(_TipUIRequest);
    }
    
    public void OnPressEndWeaponRackItemUIButton()
    {
        string TAG = LOG_SCOPE + "OnPressEndWeaponRackItemUIButton:";

        if (m_IsShowLog == true) Debug.Log(TAG);

        if (IsCheckSuccess(true/*include gameobject*/) == false)
            return;

        // Press end hides the tip that press start opened.
        Main.GetInstance().m_TipUI.OnHideTipUI();
    }
    #endregion 點兵點將武器倉庫個別事件
    #region 個別事件
    //虛擬返回鍵事件
    private void _HandleVirtualBackKey()
    {
        string TAG = LOG_SCOPE + "_HandleVirtualBackKey:";

        // Returns unless the helper accepts the back button for this UI; an accepted press acts
        // exactly like the close button.
        if (QuamezoHelper.IsUIAcceptVirtualBackBtn(this) == false)
            return;

        if (m_IsShowLog == true) Debug.Log(TAG + "press");

        OnClickCloseWindowUIButton();
    }
    #endregion 個別事件
    #region 領取Buff序列事件
    /// <summary>
    /// 此API發布至FB的OG
    /// </summary>
    public void OnCollectBuffAPI(CollectBuffWebClientRequest Request)
    {
        string TAG = LOG_SCOPE + "OnCollectBuffAPI:";

        if (m_IsShowLog == true) Debug.Log(TAG);

        //請求資料
        Request.TargetGameObject = this.gameObject;
        Request.SuccessCallback = CollectBuffAPISuccessFunctionName;
        Request.FailCallback = CollectBuffAPIFailFunctionName;

        //Http Request
        GameClient.GetGameClient().HandleRequest(Request);
    }

    public void OnCollectBuffAPISuccess(WebClientRequest Req)
    {
        string TAG = LOG_SCOPE + "OnCollectBuffAPISuccess:";

        if (m_IsShowLog == true) Debug.Log(TAG);

        //回傳資料
        CollectBuffWebClientRequest _WebRequest = (CollectBuffWebClientRequest)Req;

        // Only a result of 1 reopens the collection, through the stage's own instance; any other
        // code goes to the error message box together with the request.
        if (_WebRequest.m_Result.Result == 1)
        {
            //開啟武器收集UI
            WeaponCollectionStage.GetInstance().m_WeaponCollectionUI.OnShowWeaponCollectionUI();
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, _WebRequest.m_Result.Result);
        }
    }

    public void OnCollectBuffAPIFail(WebClientRequest Req)
    {
        string TAG = LOG_SCOPE + "OnCollectBuffAPIFail:";
        Debug.LogError(TAG);

        // Transport failures show the generic link error, with no retry.
        Main.GetInstance().ShowLinkErrorMessageBox();
    }
    #endregion 收集序列服務器事件
    #region 武器倉庫和收集介面共用函數
    private void ReflashUI(EWeaponType _EWeaponType)
    {
        string TAG = LOG_SCOPE + "ReflashUI:";

        if (m_IsShowLog == true) Debug.Log(TAG + "選擇的武器類型(_EWeaponType):" + _EWeaponType);

        // Enabling all toggles first hides every lock icon before the chosen toggle is reset.
        InitTab(true);

        UIHelper.ResetToggle(GetUIToggle(_EWeaponType));

        //刷新武器選項
        InitTab(false);
        ReflashTab();
        
        // The chosen toggle is clicked after locking, whether or not its type is owned.
        UIHelper.ClickToggle(GetUIToggle(_EWeaponType));

        // With no equipment card, the rack is shown instead of the equipped weapon.
        if (LobbyStage.GetInstance().m_EquipmentServerCardID == 0)
        {
            m_NowBraveLobbyEquipmentItemTemplate.gameObject.SetActive(false);
            m_WeaponRackUI.gameObject.SetActive(true);
        }
        else
        {
            m_WeaponRackUI.gameObject.SetActive(false);

            APIResult.CardsData _CardsData = GameClient.GetGameClient().FindCardsData(LobbyStage.GetInstance().m_EquipmentServerCardID);
            uint _WeaponID = 0;
            GameClient.GetGameClient().GetWeaponData(_CardsData, out _WeaponID);
            // A card with no weapon leaves the equipment template's active state as it already
            // was.
            if (_WeaponID != 0)
            {
                m_NowBraveLobbyEquipmentItemTemplate.gameObject.SetActive(true);
                m_NowBraveLobbyEquipmentItemTemplate.OnShowBraveLobbyEquipmentItemTemplateUI(_WeaponID);
            }
        }
    }
    #endregion 武器倉庫和收集介面共用函數
    #region 個別函數
    private UIToggle GetUIToggle(EWeaponType _EWeaponType)
    {
        UIToggle _UIToggle;

        switch (_EWeaponType)
        {
            case EWeaponType.EWT_AXE:
                _UIToggle = m_AxeUIToggle;
                break;
            case EWeaponType.EWT_SWORD:
                _UIToggle = m_SwordUIToggle;
                break;
            case EWeaponType.EWT_HAMMER:
                _UIToggle = m_HammerUIToggle;
                break;
            case EWeaponType.EWT_STAFF:
                _UIToggle = m_StaffUIToggle;
                break;
            case EWeaponType.EWT_GLOVE:
                _UIToggle = m_GloveUIToggle;
                break;
            case EWeaponType.EWT_CLAW:
                _UIToggle = m_ClawUIToggle;
                break;
            case EWeaponType.EWT_SCEPTER:
                _UIToggle = m_ScepterUIToggle;
                break;
            case EWeaponType.EWT_DOUBLE_EDGED_SWORD:
                _UIToggle = m_DoubleEdgedSwordUIToggle;
                break;
            case EWeaponType.EWT_BOW:
                _UIToggle = m_BowUIToggle;
                break;
            case EWeaponType.EWT_GIANT_SWORD:
                _UIToggle = m_GiantSwordUIToggle;
                break;
            // Unknown types log an error and fall back to the axe toggle, so callers always get a
            // toggle.
            default:
            {
                Debug.LogError("out of range, _EWeaponType:" + (int)_EWeaponType);
                _UIToggle = m_AxeUIToggle;
                break;
            }
        }

        if (m_IsShowLog == true) Debug.Log("_UIToggle:" + _UIToggle.gameObject.name);

        return _UIToggle;
    }
    /// <summary>
    /// 刷新
    /// </summary>
    private void ReflashTab()
    {
        string TAG = LOG_SCOPE + "ReflashTab:";

        if (m_IsShowLog == true) Debug.Log(TAG);

        // Only types returned as owned are unlocked; every other toggle keeps its disabled
        // collider and lock icon from InitTab(false).
        List<EWeaponType> _EWeaponTypeList = WeaponSystem.GetInstance().GetHaveWeaponType(GameClient.GetGameClient().ArmCollectList, true);
        foreach (EWeaponType EWeaponType in _EWeaponTypeList)
        {
            UIToggle _UIToggle = GetUIToggle(EWeaponType);
            UIHelper.EnableBoxCollider(_UIToggle.gameObject, true);
            SetLuckUIIcon(_UIToggle, false);
        }
    }
    
    /// <summary>
    /// 初始化Tab是否可以點選
    /// </summary>
    private void InitTab(bool bEnable)
    {
        string TAG = LOG_SCOPE + "InitTab:";

        if (m_IsShowLog == true) Debug.Log(TAG);
        
        // Colliders follow bEnable and lock icons take the opposite value: true makes all ten
        // clickable with no lock, false does the reverse.
        UIHelper.EnableBoxCollider(m_AxeUIToggle.gameObject, bEnable);
        UIHelper.EnableBoxCollider(m_SwordUIToggle.gameObject, bEnable);
        UIHelper.EnableBoxCollider(m_HammerUIToggle.gameObject, bEnable);
        UIHelper.EnableBoxCollider(m_StaffUIToggle.gameObject, bEnable);
        UIHelper.EnableBoxCollider(m_GloveUIToggle.gameObject, bEnable);
        UIHelper.EnableBoxCollider(m_ClawUIToggle.gameObject, bEnable);
        UIHelper.EnableBoxCollider(m_ScepterUIToggle.gameObject, bEnable);
        UIHelper.EnableBoxCollider(m_DoubleEdgedSwordUIToggle.gameObject, bEnable);
        UIHelper.EnableBoxCollider(m_BowUIToggle.gameObject, bEnable);
        UIHelper.EnableBoxCollider(m_GiantSwordUIToggle.gameObject, bEnable);
        
        SetLuckUIIcon(m_AxeUIToggle, !bEnable);
		SetLuckUIIcon(m_SwordUIToggle, !bEnable);
		SetLuckUIIcon(m_HammerUIToggle, !bEnable);
		SetLuckUIIcon(m_StaffUIToggle, !bEnable);
		SetLuckUIIcon(m_GloveUIToggle, !bEnable);
		SetLuckUIIcon(m_ClawUIToggle, !bEnable);
		SetLuckUIIcon(m_ScepterUIToggle, !bEnable);
		SetLuckUIIcon(m_DoubleEdgedSwordUIToggle, !bEnable);
        SetLuckUIIcon(m_BowUIToggle, !bEnable);
		SetLuckUIIcon(m_GiantSwordUIToggle, !bEnable);
    }
    /// <summary>
    /// 設置LuckUISprite是否顯示
    /// </summary>
    private void SetLuckUIIcon(UIToggle FUIToggle, bool Active)
    {
        // Expects a BGSprite child holding LuckUISprite under each toggle; a missing LuckUISprite
        // only logs an error.
        Transform _Transform = FUIToggle.transform.FindChild("BGSprite").FindChild("LuckUISprite");
        if (_Transform)
        {
            _Transform.gameObject.SetActive(Active);
        }
        else
        {
            Debug.LogError("_Transform == NULL");
        }
    }
    #endregion 個別函數
}
