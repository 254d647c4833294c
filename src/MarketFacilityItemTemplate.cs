/*
 * Drives one facility card in the market: it reads the player's server state bits for the
 * facility, picks a state, lays the card out for it and turns a button press into the matching
 * request. OnShowMarketFacilityItemTemplateUI stores the data record and calls ReflashUI, which
 * sets m_FacilityState. OnClickUIButton reads that field, so it acts on the state from the latest
 * refresh. Requests go out through OnFacilityAPI with callbacks given as method names on this
 * object. A successful unlock, buy or equip shows the whole facility UI again instead of editing
 * this card.
 */
using System;
using UnityEngine;
using EntityLibrary;

//ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
public class MarketFacilityItemTemplate : QuamezoItemUI
{
    public const String LOG_SCOPE = "MarketFacilityItemTemplate:";
    /// <summary>
    /// These strings equal the names of methods in this class and are handed out as callback names,
    /// so renaming one of those methods needs the matching constant changed too.
    /// </summary>
    private const String FacilityAPIFunctionName = "OnFacilityAPI";
    private const String FacilityUnlockAPISuccessFunctionName = "OnFacilityUnlockAPISuccess";
    private const String FacilityBuyAPISuccessFunctionName = "OnFacilityBuyAPISuccess";
    private const String FacilityEquipAPISuccessFunctionName = "OnFacilityEquipAPISuccess";
    private const String FacilityAPIFailFunctionName = "OnFacilityAPIFail";
    private MarketFacilityItem m_MarketFacilityItem = null;
    /// <summary>
    /// Set only by ReflashUI and read by OnClickUIButton; it starts at ECG_LOCK, for which a click
    /// does nothing.
    /// </summary>
    private EFacilityState m_FacilityState = EFacilityState.ECG_LOCK;

    public UILabel m_NameUILabel;
    public ABUI2DSpriteRenderer m_DMABUI2DSpriteRenderer;
    public UILabel m_ContentUILabel;
    public UILabel m_PriceUILabel;
    public UISprite m_PriceIconUISprite;
    public GameObject m_UIButton;
    public UILabel m_ButtonUILabel;
    public UISprite m_UseUISprite;

    /// <summary>
    /// Default layout, applied at the start of every ReflashUI before any state branch runs.
    /// </summary>
    private Vector3 m_ScalePriceIcon = new Vector3(0.6f, 0.6f, 0.6f);
    private Vector3 m_PriceUILabelPos = new Vector3(31f, -161f, 0f);
    private Vector3 m_PriceIconUISpritePos = new Vector3(-53f, -157f, 0f);
    private Vector3 m_UIButtonPos = new Vector3(-2f, -217f, 0.6f);
    private Vector3 m_UIButtonUILabelPos = new Vector3(0f, 1f, 0f);
    private int m_UIButtonUISpriteWidth = 191;
    private int m_ContentUILabelSize = 27;

    /// <summary>
    /// Alternate layout used only in the unlock state: it moves the price and button, widens the
    /// button and enlarges the content font.
    /// </summary>
    private Vector3 m_UnlockPriceUILabelPos = new Vector3(-19f, -178f, 0f);
    private Vector3 m_UnlockPriceIconUISpritePos = new Vector3(-100f, -175f, 0f);
    private Vector3 m_UnlockUIButtonPos = new Vector3(-2f, -180, 0f);
    private Vector3 m_UnlockUIButtonUILabelPos = new Vector3(75f, 3f, 0f);
    private int m_UnlockUIButtonUISpriteWidth = 250;
    private int m_UnlockContentUILabelSize = 35;

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    private static bool m_IsShowLog = false;
    void Start()
    {

    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public override void InitByAwake()
    {
    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public override bool CheckGameObject()
    {
        String _logScope = LOG_SCOPE;
        if (true == m_IsShowLog)
        {
            Debug.Log(_logScope);
        }

        // Every widget that ReflashUI touches is required; any one missing reference fails the
        // whole check.
        if (null == m_NameUILabel || null == m_DMABUI2DSpriteRenderer || null == m_ContentUILabel
            || null == m_PriceUILabel || null == m_PriceIconUISprite || null == m_UIButton || null == m_ButtonUILabel
            || null == m_UseUISprite)
        {
            Debug.LogError(_logScope + "GameObject UIButton Or UISprite Or UILabel is null");
            return (false);
        }
        return (true);
    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public override bool CheckData()
    {
        String _logScope = LOG_SCOPE;
        if (true == m_IsShowLog)
        {
            Debug.Log(_logScope);
        }

        if (null == m_MarketFacilityItem)
        {
            Debug.LogError(_logScope + "Data == null");
            return (false);
        }

        return (true);
    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public override void DefaultUI()
    {
        String _logScope = LOG_SCOPE;
        if (true == m_IsShowLog)
        {
            Debug.Log(_logScope);
        }

        if (false == CheckGameObject())
        {
            return;
        }
    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public override void DefaultParameter()
    {
    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public void OnShowMarketFacilityItemTemplateUI(MarketFacilityItem Msg)
    {
        String _logScope = "MarketFacilityItemTemplate:OnShowMarketFacilityItemTemplateUI, ";
        if (true == m_IsShowLog)
        {
            Debug.Log(_logScope);
        }

        // The record is stored before the check gate runs, so a new record replaces the old one
        // even when the refresh is skipped.
        m_MarketFacilityItem = Msg;

        if (false == IsCheckSuccess(true))
        {
            return;
        }

        ReflashUI();
    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public void OnClickUIButton()
    {
        String _logScope = "MarketFacilityItemTemplate:OnClickUIButton, ";
        if (true == m_IsShowLog)
        {
            Debug.Log(_logScope);
        }

        if (false == IsCheckSuccess(true))
        {
            return;
        }

        // The state comes from the last ReflashUI; the lock and in-use states ignore the click.
        switch (m_FacilityState)
        {
            case EFacilityState.ECG_LOCK:
                break;

            case EFacilityState.ECG_CAN_UNLOCK:
                {
                    // If the helper reports the unlock cost is not met, the case ends with no
                    // request; otherwise the unlock request is sent at once, with no confirmation
                    // box.
                    if (false == QuamezoHelper.CheckItemIsEnoughAndShowErrorMsg(m_MarketFacilityItem.UnlockCostIdx, (int)m_MarketFacilityItem.UnlockCostNum))
                    {
                        break;
                    }

                    FacilityUnlockWebClientRequest _api = new FacilityUnlockWebClientRequest((int)m_MarketFacilityItem.ID, (int)m_MarketFacilityItem.FacilityType);
                    _api.SuccessCallback = FacilityUnlockAPISuccessFunctionName;                    
                    OnFacilityAPI(_api);
                }
                break;

            case EFacilityState.ECG_CAN_BUY:
                {
                    if (false == QuamezoHelper.CheckItemIsEnoughAndShowErrorMsg(m_MarketFacilityItem.CostIdx, (int)m_MarketFacilityItem.CostNum))
                    {
                        break;
                    }

                    // The buy request is built here but sent only if the player confirms; the yes
                    // handler is OnFacilityAPI on this object, called with the request as its
                    // message.
                    FacilityBuyWebClientRequest _api = new FacilityBuyWebClientRequest((int)m_MarketFacilityItem.ID, (int)m_MarketFacilityItem.FacilityType);
                    _api.SuccessCallback = FacilityBuyAPISuccessFunctionName;

                    MessageBoxYesNoUIRequest _messageBoxYesNoUIRequest = new MessageBoxYesNoUIRequest();
                    _messageBoxYesNoUIRequest.YesCallBackGameObject = this.gameObject;
                    _messageBoxYesNoUIRequest.YesCallbackFunctionName = FacilityAPIFunctionName;
                    _messageBoxYesNoUIRequest.YesMsg = _api;
                    _messageBoxYesNoUIRequest.YesSound = QuamezoHelper.ESoundType.EST_BTN_GET_GOLE;
                    // The confirmation text is filled with the cost amount and the cost item's
                    // name from the item table.
                    _messageBoxYesNoUIRequest.Content = StringTranslator.GetText("SHOP_BUY", m_MarketFacilityItem.CostNum.ToString(), TableManager.GetItemTemplate(m_MarketFacilityItem.CostIdx).Name);
                    Main.GetInstance().m_MessageBoxYesNoUI.OnShowMessageBoxYesNoUI(_messageBoxYesNoUIRequest);
                }
                break;

            case EFacilityState.ECG_CAN_CHANGE:
                {                    
                    // Switching to an owned facility has no cost, so no item check comes before
                    // the request.
                    FacilityEquipWebClientRequest _Api = new FacilityEquipWebClientRequest((int)m_MarketFacilityItem.ID, (int)m_MarketFacilityItem.FacilityType);
                    _Api.SuccessCallback = FacilityEquipAPISuccessFunctionName;
                    OnFacilityAPI(_Api);
                }
                break;

            case EFacilityState.ECG_USING:
                break;

            default:
                Debug.LogError("out of range");
                break;
        }
    }

    public void OnFacilityAPI(WebClientRequest _APIRequest)
    {
        if (true == m_IsShowLog)
        {
            Debug.Log("MarketFacilityItemTemplate:OnFacilityAPI");
        }

        // Target and fail callback are set here for every request kind, while each caller sets
        // only its success callback, so all three kinds share OnFacilityAPIFail.
        _APIRequest.TargetGameObject = this.gameObject;
        _APIRequest.FailCallback = FacilityAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(_APIRequest);
    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public void OnFacilityUnlockAPISuccess(WebClientRequest Req)
    {
        if (true == m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        FacilityUnlockWebClientRequest _FacilityUnlockWebClientRequest = (FacilityUnlockWebClientRequest)Req;

        // A result of 1 counts as success; any other code is passed with the request to the error
        // box.
        if (_FacilityUnlockWebClientRequest.m_Result.Result == 1)
        {
            // The whole facility UI is shown again instead of refreshing only this card.
            MarketStage.GetInstance().m_MarketFacilityUI.OnShowMarketFacilityUI();
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, _FacilityUnlockWebClientRequest.m_Result.Result);
        }
    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public void OnFacilityBuyAPISuccess(WebClientRequest Req)
    {
        if (true == m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        FacilityBuyWebClientRequest _FacilityBuyWebClientRequest = (FacilityBuyWebClientRequest)Req;

        if (_FacilityBuyWebClientRequest.m_Result.Result == 1)
        {
            MarketStage.GetInstance().m_MarketFacilityUI.OnShowMarketFacilityUI();

            // A purchase is the one success here that also calls TownUI.NeedMissionAPI.
            TownUI.NeedMissionAPI();
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, _FacilityBuyWebClientRequest.m_Result.Result);
        }
    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public void OnFacilityEquipAPISuccess(WebClientRequest Req)
    {
        if (true == m_IsShowLog)
        {
            Debug.Log(LOG_SCOPE);
        }

        FacilityEquipWebClientRequest _FacilityEquipWebClientRequest = (FacilityEquipWebClientRequest)Req;

        if (_FacilityEquipWebClientRequest.m_Result.Result == 1)
        {
            MarketStage.GetInstance().m_MarketFacilityUI.OnShowMarketFacilityUI();
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, _FacilityEquipWebClientRequest.m_Result.Result);
        }
    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public void OnFacilityAPIFail(WebClientRequest Req)
    {
        // Called by name for failed requests of all three kinds; result codes other than 1 are
        // handled in the success callbacks instead.
        Debug.LogError("MarketFacilityItemTemplate:OnFacilityAPIFail");
        Main.GetInstance().ShowLinkErrorMessageBox();
    }

    //ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public void ReflashUI()
    {
        String _logScope = LOG_SCOPE;
        if (true == m_IsShowLog)
        {
            Debug.Log(_logScope);
        }

        // Bit i of the server State fills slot i, so slot 0 comes from value 1 and slot 1 from
        // value 2. For example, State 3 sets both slots and State 1 sets only slot 0. State 0, or
        // no server entry, leaves both false.
        int sd_iStepCountMax = 2;
        bool[] sd_isUnlockAndBuy = new bool[sd_iStepCountMax];
        bool isEquip = false;
        switch (m_MarketFacilityItem.FacilityType)
        {
            case EFacility.EF_ANVIL:
                {
                    APIResult.IronStr _sd_pIronStr = GameClient.GetGameClient().FindIronStrByList(m_MarketFacilityItem.ID);
                    if (null != _sd_pIronStr)
                    {
                        for (int i = 0; i < sd_iStepCountMax; i++)
                        {
                            // Math.Pow gives 1 and then 2 for i = 0 and 1.
                            int sd_iFlag = (int)Math.Pow(2, i);
                            sd_isUnlockAndBuy[i] = (_sd_pIronStr.State & sd_iFlag) != 0 ? (true) : (false);
                        }

                        // The card counts as in use when m_PlayerInfo.NowIron equals this entry's
                        // Id; the other cases compare NowBuliding, NowHammer or NowWeaponRank the
                        // same way.
                        if (m_PlayerInfo.NowIron == _sd_pIronStr.Id)
                        {
                            isEquip = (true);
                        }
                    }
                }
                break;

            case EFacility.EF_BUILDING:
                {
                    APIResult.BuildingStr _sd_pBuildingStr = GameClient.GetGameClient().FindBuildingStrByList(m_MarketFacilityItem.ID);
                    if (null != _sd_pBuildingStr)
                    {
                        for (int i = 0; i < sd_iStepCountMax; i++)
                        {
                            int sd_iFlag = (int)Math.Pow(2, i);
                            sd_isUnlockAndBuy[i] = (_sd_pBuildingStr.State & sd_iFlag) != 0 ? (true) : (false);
                        }

                        if (m_PlayerInfo.NowBuliding == _sd_pBuildingStr.Id)
                        {
                            isEquip = (true);
                        }
                    }
                }
                break;

            case EFacility.EF_HAMMER:
                {
                    APIResult.HammerStr _sd_pHammerStr = GameClient.GetGameClient().FindHammerStrByList(m_MarketFacilityItem.ID);
                    if (null != _sd_pHammerStr)
                    {
                        for (int i = 0; i < sd_iStepCountMax; i++)
                        {
                            int sd_iFlag = (int)Math.Pow(2, i);
                            sd_isUnlockAndBuy[i] = (_sd_pHammerStr.State & sd_iFlag) != 0 ? (true) : (false);
                        }

                        if (m_PlayerInfo.NowHammer == _sd_pHammerStr.Id)
                        {
                            isEquip = (true);
                        }
                    }
                }
                break;

            case EFacility.EF_WEAPONRACK:
                {
                    APIResult.WeaponRankStr _sd_pWeaponRankStr = GameClient.GetGameClient().FindWeaponRankStrByList(m_MarketFacilityItem.ID);
                    if (null != _sd_pWeaponRankStr)
                    {
                        for (int i = 0; i < sd_iStepCountMax; i++)
                        {
                            int sd_iFlag = (int)Math.Pow(2, i);
                            sd_isUnlockAndBuy[i] = (_sd_pWeaponRankStr.State & sd_iFlag) != 0 ? (true) : (false);
                        }

                        if (m_PlayerInfo.NowWeaponRank == _sd_pWeaponRankStr.Id)
                        {
                            isEquip = (true);
                        }
                    }
                }
                break;

            default:
                // For an unknown type both slots stay false, so the card falls through to the
                // sell-flag and level checks below.
                Debug.LogError("out of range");
                break;
        }

        // When slot 1 is clear and SellFlag is 0, the card is hidden and the method returns before
        // m_FacilityState is set, so the field keeps its previous value.
        if (false == sd_isUnlockAndBuy[1] && 0 == m_MarketFacilityItem.SellFlag)
        {
            this.gameObject.SetActive(false);
            return;
        }

        // The default positions, button sprite, width and font size are reapplied first because
        // the unlock branch changes them. Without this, a card refreshed after showing the unlock
        // state would keep that layout.
        m_PriceUILabel.gameObject.transform.localPosition = m_PriceUILabelPos;
        m_PriceIconUISprite.gameObject.transform.localPosition = m_PriceIconUISpritePos;
        m_UIButton.gameObject.transform.localPosition = m_UIButtonPos;
        m_ButtonUILabel.gameObject.transform.localPosition = m_UIButtonUILabelPos;
        UISprite _sd_pUISprite = m_UIButton.GetComponent<UISprite>() as UISprite;
        UIHelper.ChangePicAndMakePixelPerfect(_sd_pUISprite, "Adventure053", true);
        _sd_pUISprite.width = m_UIButtonUISpriteWidth;
        m_ContentUILabel.fontSize = m_ContentUILabelSize;

        m_NameUILabel.text = m_MarketFacilityItem.Name;
        m_DMABUI2DSpriteRenderer.SpriteName = m_MarketFacilityItem.ShopPic;
        // All state widgets start hidden, and each branch below shows only the ones it needs.
        m_UseUISprite.gameObject.SetActive(false);
        m_UIButton.SetActive(false);
        m_PriceUILabel.gameObject.SetActive(false);
        m_PriceIconUISprite.gameObject.SetActive(false);

        // Slot 1 set means owned. In use shows the in-use marker and no button; otherwise the
        // button offers to switch.
        if (true == sd_isUnlockAndBuy[1])
        {
            m_ContentUILabel.text = m_MarketFacilityItem.Context;

            if (true == isEquip)
            {
                m_FacilityState = EFacilityState.ECG_USING;
                m_UseUISprite.gameObject.SetActive(true);
            }
            else
            {
                m_FacilityState = EFacilityState.ECG_CAN_CHANGE;
                m_UIButton.SetActive(true);
                m_ButtonUILabel.text = StringTranslator.GetText("Word_Stores58");
            }
        }
        else if (true == sd_isUnlockAndBuy[0])
        {
            // Slot 0 alone allows buying at CostNum of item CostIdx, whatever the player's level.
            m_FacilityState = EFacilityState.ECG_CAN_BUY;

            m_ContentUILabel.text = m_MarketFacilityItem.Context;

            m_PriceUILabel.gameObject.SetActive(true);
            m_PriceUILabel.text = m_MarketFacilityItem.CostNum.ToString();

            m_PriceIconUISprite.gameObject.SetActive(true);
            ItemTemplate _sd_pItemTemplate = TableManager.GetItemTemplate(m_MarketFacilityItem.CostIdx);
            // The icon uses the cost item's picture from the item table and is then scaled to 0.6
            // on each axis.
            UIHelper.ChangePicAndMakePixelPerfect(m_PriceIconUISprite, _sd_pItemTemplate.Pic, true);
            m_PriceIconUISprite.transform.localScale = m_ScalePriceIcon;

            m_UIButton.SetActive(true);
            m_ButtonUILabel.text = StringTranslator.GetText("Word_Stores59");
        }
        else
        {
            // With neither slot set, reaching LvLimit still allows a direct buy. Below it,
            // UnlockLv decides between a paid unlock and lock. For example, with LvLimit 10 and
            // UnlockLv 5, level 12 can buy, level 7 can unlock and level 3 stays locked.
            if (m_PlayerInfo.Lv >= (long)m_MarketFacilityItem.LvLimit)
            {
                m_FacilityState = EFacilityState.ECG_CAN_BUY;

                m_ContentUILabel.text = m_MarketFacilityItem.Context;

                m_PriceUILabel.gameObject.SetActive(true);
                m_PriceUILabel.text = m_MarketFacilityItem.CostNum.ToString();

                m_PriceIconUISprite.gameObject.SetActive(true);
                ItemTemplate _sd_pItemTemplate = TableManager.GetItemTemplate(m_MarketFacilityItem.CostIdx);
                UIHelper.ChangePicAndMakePixelPerfect(m_PriceIconUISprite, _sd_pItemTemplate.Pic, true);
                m_PriceIconUISprite.transform.localScale = m_ScalePriceIcon;

                m_UIButton.SetActive(true);
                m_ButtonUILabel.text = StringTranslator.GetText("Word_Stores59");
            }
            else
            {
                // This level-requirement text stays for both the unlock and the locked case.
                m_ContentUILabel.text = StringTranslator.GetText("SHOP_LVUNLOCK", m_MarketFacilityItem.LvLimit.ToString());

                if (m_PlayerInfo.Lv >= (long)m_MarketFacilityItem.UnlockLv)
                {
                    m_FacilityState = EFacilityState.ECG_CAN_UNLOCK;

                    m_PriceUILabel.gameObject.SetActive(true);
                    m_PriceUILabel.text = m_MarketFacilityItem.UnlockCostNum.ToString();

                    m_PriceIconUISprite.gameObject.SetActive(true);
                    ItemTemplate _sd_pItemTemplate = TableManager.GetItemTemplate(m_MarketFacilityItem.UnlockCostIdx);
                    UIHelper.ChangePicAndMakePixelPerfect(m_PriceIconUISprite, _sd_pItemTemplate.Pic, true);
                    m_PriceIconUISprite.transform.localScale = m_ScalePriceIcon;

                    m_UIButton.SetActive(true);
                    m_ButtonUILabel.text = StringTranslator.GetText("Word_Stores62");

                    // Only this branch switches to the alternate layout, button sprite, width and
                    // font size.
                    m_PriceUILabel.gameObject.transform.localPosition = m_UnlockPriceUILabelPos;
                    m_PriceIconUISprite.gameObject.transform.localPosition = m_UnlockPriceIconUISpritePos;
                    m_UIButton.gameObject.transform.localPosition = m_UnlockUIButtonPos;
                    m_ButtonUILabel.gameObject.transform.localPosition = m_UnlockUIButtonUILabelPos;
                    UISprite _sd_UnlockUISprite = m_UIButton.GetComponent<UISprite>() as UISprite;
                    UIHelper.ChangePicAndMakePixelPerfect(_sd_UnlockUISprite, "Athletics_05", true);
                    _sd_UnlockUISprite.width = m_UnlockUIButtonUISpriteWidth;
                    m_ContentUILabel.fontSize = m_UnlockContentUILabelSize;
                }
                else
                {
                    // Locked shows the level text with no price and no button, so clicks do
                    // nothing.
                    m_FacilityState = EFacilityState.ECG_LOCK;
                }
            }
        }
       
    }
}
