/*
 * Provides the row used by the material market: a small request object carries a material template
 * and whether the row buys or sells, and MarketMaterialItemTemplate shows that material and runs
 * the trade. A click opens MarketStage's count dialog, handing it this GameObject and the name of
 * OnMaterialBuyAPI or OnMaterialSellAPI to call back. That method sends a web request whose
 * success and fail handlers are also named by string. On a result of 1 the whole material window
 * is rebuilt and TownUI.NeedMissionAPI is called; any other result shows an error box.
 */
using UnityEngine;
using EntityLibrary;
using APIResult;

/// <summary>
/// Carries one material template and the buy flag from MarketMaterialUI to a row; the row keeps the
/// reference for its click and API calls.
/// </summary>
public class MarketMaterialItemTemplateRequest
{
    public MaterialTemplate m_MaterialTemplate;
    public bool m_IsBuy = true;

    public MarketMaterialItemTemplateRequest(MaterialTemplate F_MaterialTemplate, bool F_IsBuy)
    {
        this.m_MaterialTemplate = F_MaterialTemplate;
        this.m_IsBuy = F_IsBuy;
    }
}

public class MarketMaterialItemTemplate : QuamezoItemUI
{
    public const string LOG_SCOPE = "MarketMaterialItemTemplate:";

    /// <summary>
    /// These strings must equal the method names below, because the count dialog and the web
    /// requests call back by name; renaming a method without its string breaks that callback.
    /// </summary>
    private const string MaterialBuyAPIFunctionName = "OnMaterialBuyAPI";
    private const string MaterialBuyAPISuccessFunctionName = "OnMaterialBuyAPISuccess";
    private const string MaterialBuyAPIFailFunctionName = "OnMaterialBuyAPIFail";
    private const string MaterialSellAPIFunctionName = "OnMaterialSellAPI";
    private const string MaterialSellAPISuccessFunctionName = "OnMaterialSellAPISuccess";
    private const string MaterialSellAPIFailFunctionName = "OnMaterialSellAPIFail";

    private MarketMaterialItemTemplateRequest m_MarketMaterialItemTemplateRequest = null;
    public GameObject m_Lock;
    public GameObject m_Unlock;
    public UILabel m_NameUILabel;
    public UISprite m_IconUISprite;
    public UISprite m_BestDegreeUISprite;
    public UISprite m_TypeUISprite;
    public UILabel m_PriceUILabel;
    public UISprite m_PriceIconUISprite;
    public UILabel m_CountUILabel;
    public UILabel m_LockLVUILabel;

    /// <summary>
    /// Scale for the price currency icon, set after its picture is changed.
    /// </summary>
    private Vector3 m_PayIconScale = new Vector3(0.6f, 0.6f, 0.6f);

    private static bool m_IsShowLog = false;

    public MarketMaterialItemTemplate()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    public override void InitByAwake() //--繼承func
    {
    }

    /// <summary>
    /// Check GameObject
    /// </summary>
    /// <returns></returns>
    public override bool CheckGameObject() //--繼承func
    {
        string _Tag = LOG_SCOPE + "";
        if (MarketMaterialItemTemplate.m_IsShowLog)
        {
            Debug.Log(_Tag);
        }

        // m_BestDegreeUISprite is not part of this check although ReflashUI writes to it.
        if ((!this.m_Unlock) || (!this.m_Lock) || (!this.m_NameUILabel) || (!this.m_IconUISprite) ||
            (!this.m_TypeUISprite) || (!this.m_PriceUILabel) ||
            (!this.m_PriceIconUISprite) || (!this.m_CountUILabel) || 
            (!this.m_LockLVUILabel))
        {
            Debug.LogError(_Tag + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Check quest data
    /// </summary>
    /// <returns></returns>
    public override bool CheckData() //--繼承func
    {
        string _Tag = LOG_SCOPE + "";
        if (MarketMaterialItemTemplate.m_IsShowLog)
        {
            Debug.Log(_Tag);
        }

        // A row that has not yet been given a request fails here.
        if (this.m_MarketMaterialItemTemplateRequest == null)
        {
            Debug.LogError(_Tag + "Data == null");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Load default ui by gameobject
    /// </summary>
    public override void DefaultUI() //--繼承func
    {
        string _Tag = LOG_SCOPE + "";
        if (MarketMaterialItemTemplate.m_IsShowLog)
        {
            Debug.Log(_Tag);
        }

        if (!this.CheckGameObject())
        {
            return;
        }
    }

    /// <summary>
    /// Load default parameter and physicial
    /// </summary>
    public override void DefaultParameter() //--繼承func
    {
    }

    /// <summary>
    /// 刷新自己
    /// </summary>
    /// <param name="Msg"></param>
    public void OnShowMarketMaterialItemTemplateUI(MarketMaterialItemTemplateRequest Msg )
    {
        string _Tag = "MarketMaterialItemTemplate:OnShowMarketMaterialItemTemplateUI, ";
        if (MarketMaterialItemTemplate.m_IsShowLog)
        {
            Debug.Log(_Tag);
        }

        //--賦值
        this.m_MarketMaterialItemTemplateRequest = Msg;

        // The request is stored before this check because CheckData rejects a null request.
        if (!this.IsCheckSuccess(true))
        {
            return;
        }

        //--執行
        this.ReflashUI();
    }

    /// <summary>
    /// 我被按了
    /// </summary>
    public void OnClickUIButton()
    {
        string _Tag = "MarketMaterialItemTemplate:OnClickUIButton, ";
        if (MarketMaterialItemTemplate.m_IsShowLog)
        {
            Debug.Log(_Tag);
        }

        if (!this.IsCheckSuccess(true))
        {
            return;
        }

        // The dialog gets the buy flag and material for its own display, plus this GameObject and
        // a method name to call when confirmed.
        SetCountUIRequest _SetCountUIRequest = new SetCountUIRequest();
        _SetCountUIRequest.IsBuy = this.m_MarketMaterialItemTemplateRequest.m_IsBuy;
        _SetCountUIRequest.m_MaterialTemplate = this.m_MarketMaterialItemTemplateRequest.m_MaterialTemplate;
        _SetCountUIRequest.YesCallBackGameObject = this.gameObject;
        // Buy rows confirm into OnMaterialBuyAPI and sell rows into OnMaterialSellAPI; each takes
        // the chosen count as an int.
        if (this.m_MarketMaterialItemTemplateRequest.m_IsBuy)
        {
			_SetCountUIRequest.YesCallbackFunctionName = MarketMaterialItemTemplate.MaterialBuyAPIFunctionName;
        }
        else
        {
			_SetCountUIRequest.YesCallbackFunctionName = MarketMaterialItemTemplate.MaterialSellAPIFunctionName;
        }
        MarketStage.GetInstance().m_SetCountUI.OnShowSetCountUI(_SetCountUIRequest);
    }

    /// <summary>
    /// 按下購買鈕
    /// </summary>
    public void OnMaterialBuyAPI(int Count)
    {
        if (MarketMaterialItemTemplate.m_IsShowLog)
        {
            Debug.Log("MarketMaterialItemTemplate:OnMaterialBuyAPI");
        }

        // The material ID is cast to int for the request; the response returns to this GameObject
        // through the success and fail method names.
        MaterialBuyWebClientRequest _WebClientRequest = new MaterialBuyWebClientRequest((int)this.m_MarketMaterialItemTemplateRequest.m_MaterialTemplate.ID, Count);
        _WebClientRequest.TargetGameObject = this.gameObject;
        _WebClientRequest.SuccessCallback = MarketMaterialItemTemplate.MaterialBuyAPISuccessFunctionName;
        _WebClientRequest.FailCallback = MarketMaterialItemTemplate.MaterialBuyAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(_WebClientRequest);
    }

    public void OnMaterialBuyAPISuccess(WebClientRequest Req)
    {
        string _Tag = MarketMaterialItemTemplate.LOG_SCOPE + "";
        if (MarketMaterialItemTemplate.m_IsShowLog)
        {
            Debug.Log(_Tag);
        }

        //--類別轉換
        MaterialBuyWebClientRequest _Request = (MaterialBuyWebClientRequest)Req;
        // A Result of 1 means success: the material window is shown again, which rebuilds every
        // row including this one, and TownUI is told to call the mission API. Any other code goes
        // to the error message box together with the request.
        if (_Request.m_Result.Result == 1)
        {
            //--刷新
            MarketStage.GetInstance().m_MarketMaterialUI.OnShowMarketMaterialUI();
            TownUI.NeedMissionAPI();
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, _Request.m_Result.Result);
        }
    }

    /// <summary>
    /// Reached when the request fails outright instead of returning a result code; shows the link
    /// error box.
    /// </summary>
    public void OnMaterialBuyAPIFail(WebClientRequest Req)
    {
        Debug.LogError("MarketMaterialItemTemplate:OnMaterialBuyAPIFail");
        Main.GetInstance().ShowLinkErrorMessageBox();
    }

    /// <summary>
    /// 按下販賣鈕
    /// </summary>
    public void OnMaterialSellAPI(int Count)
    {
        if (MarketMaterialItemTemplate.m_IsShowLog)
        {
            Debug.Log("MarketMaterialItemTemplate:OnMaterialSellAPI");
        }

        MaterialSellWebClientRequest _WebClientRequest = new MaterialSellWebClientRequest((int)this.m_MarketMaterialItemTemplateRequest.m_MaterialTemplate.ID, Count);
        _WebClientRequest.TargetGameObject = this.gameObject;
        _WebClientRequest.SuccessCallback = MarketMaterialItemTemplate.MaterialSellAPISuccessFunctionName;
        _WebClientRequest.FailCallback = MarketMaterialItemTemplate.MaterialSellAPIFailFunctionName;
        GameClient.GetGameClient().HandleRequest(_WebClientRequest);
    }

    public void OnMaterialSellAPISuccess(WebClientRequest Req)
    {
        string _Tag = MarketMaterialItemTemplate.LOG_SCOPE + "";
        if (MarketMaterialItemTemplate.m_IsShowLog)
        {
            Debug.Log(_Tag);
        }

        //--類別轉換
        MaterialSellWebClientRequest _Request = (MaterialSellWebClientRequest)Req;
        // Same handling as a buy: refresh on a Result of 1, otherwise the error box with that
        // code.
        if (_Request.m_Result.Result == 1)
        {
            //--刷新
            MarketStage.GetInstance().m_MarketMaterialUI.OnShowMarketMaterialUI();
            TownUI.NeedMissionAPI();
        }
        else
        {
            Main.GetInstance().ShowErrorMessageBox(Req, _Request.m_Result.Result);
        }
    }

    public void OnMaterialSellAPIFail(WebClientRequest Req)
    {
        Debug.LogError("MarketMaterialItemTemplate:OnMaterialSellAPIFail");
        Main.GetInstance().ShowLinkErrorMessageBox();
    }

    /// <summary>
    /// 刷新自己
    /// </summary>
    private void ReflashUI()
    {
        string _Tag = LOG_SCOPE + "";
        if (MarketMaterialItemTemplate.m_IsShowLog)
        {
            Debug.Log(_Tag);
        }

        // Both panels are hidden and the button disabled first, so the locked case and the sell
        // case's early return leave the row without an enabled button.
        this.m_Lock.SetActive(false);
        this.m_Unlock.SetActive(false);
        UIHelper.EnableUIButton(this.gameObject, false);

        MaterialTemplate _MaterialTemplate = this.m_MarketMaterialItemTemplateRequest.m_MaterialTemplate;
        UIHelper.ChangePicAndMakePixelPerfect(this.m_IconUISprite, _MaterialTemplate.Pic, true);
        this.m_NameUILabel.text = _MaterialTemplate.Name;
        // The alpha comes from ForgeStage for this material ID.
        this.m_BestDegreeUISprite.alpha = ForgeStage.GetInstance().GetMaterialBestDegreeAlphaValue((int)_MaterialTemplate.ID);

        if (this.m_MarketMaterialItemTemplateRequest.m_IsBuy)
        {
            // Level gate for buying: e.g. a player at Lv 10 with LvLimit 12 sees the lock panel
            // with the level text and the button stays disabled; at Lv 12 or above the row
            // unlocks.
            if (this.m_PlayerInfo.Lv >= _MaterialTemplate.LvLimit)
            {
                this.m_Lock.SetActive(false);
                this.m_Unlock.SetActive(true);
                UIHelper.EnableUIButton(this.gameObject, true);

                int _HaveCount = GameClient.GetGameClient().GetMaterialCount((int)_MaterialTemplate.ID);
                // Clamped to 0 before the uint cast; a count such as -1 would otherwise wrap to
                // 4294967295 on the label.
                if (_HaveCount < 0)
                {
                    _HaveCount = 0;
                }

                this.m_CountUILabel.text = QuamezoHelper.GetCountString((uint)_HaveCount);
                UIHelper.ChangePicAndMakePixelPerfect(this.m_TypeUISprite, "Stores81", true);

                // The buy price is computed by WeaponSystem, and its icon is the item template
                // named by the material's CostIdx.
                int _Price = WeaponSystem.CalcMaterialBuyPriceByMinus(_MaterialTemplate.ID);
                this.m_PriceUILabel.text = _Price.ToString();

                ItemTemplate _ItemTemplate = TableManager.GetItemTemplate(_MaterialTemplate.CostIdx);
                UIHelper.ChangePicAndMakePixelPerfect(this.m_PriceIconUISprite, _ItemTemplate.Pic, true);
                this.m_PriceIconUISprite.transform.localScale = this.m_PayIconScale;
            }
            else
            {
                this.m_Lock.SetActive(true);
                this.m_Unlock.SetActive(false);

                this.m_LockLVUILabel.text = QuamezoHelper.GetLvString(_MaterialTemplate.LvLimit);
            }
        }
        else
        {
            int _HaveCount = GameClient.GetGameClient().GetMaterialCount((int)_MaterialTemplate.ID);
            // Selling needs at least one owned; with zero or less an error is logged and the row
            // stays hidden with its button disabled.
            if (_HaveCount <= 0)
            {
                Debug.LogError(_Tag + "_Count:" + _HaveCount + ", Name:" + _MaterialTemplate.Name);
                return;
            }

            this.m_Lock.SetActive(false);
            this.m_Unlock.SetActive(true);
            UIHelper.EnableUIButton(this.gameObject, true);

            this.m_CountUILabel.text = QuamezoHelper.GetCountString((uint)_HaveCount);
            UIHelper.ChangePicAndMakePixelPerfect(this.m_TypeUISprite, "Stores82", true);

            // The sell price is the template's fixed SellPrice, and the icon uses item template 1.
            this.m_PriceUILabel.text = _MaterialTemplate.SellPrice.ToString();

            ItemTemplate _ItemTemplate = TableManager.GetItemTemplate(1);
            UIHelper.ChangePicAndMakePixelPerfect(this.m_PriceIconUISprite, _ItemTemplate.Pic, true);
            this.m_PriceIconUISprite.transform.localScale = this.m_PayIconScale;
        }
    }
};
