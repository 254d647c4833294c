/*
 * Quantity picker dialog for buying or selling one material. OnShowSetCountUI stores a
 * SetCountUIRequest, passes IsCheckSuccess, shows the dialog, and ReflashUI fills the quality
 * labels, name, icon, unit price and payment icon before resetting the count to 1. Add and
 * subtract clicks and held presses change NowCount, whose setter wraps the value within 1..999 for
 * buying or within 1..owned amount for selling. Update repeats held presses every 0.1 s and
 * redraws the count and total price each frame. Yes checks affordability or ownership, then hands
 * the request's callback target, function name and chosen count to the shared yes/no message box
 * and hides the dialog; No and the device back key only hide it.
 */
using UnityEngine;
using System;
using EntityLibrary;

/// <summary>
/// 描述 : 设置数量UI 请求类
/// </summary>
public class SetCountUIRequest
{
    public GameObject YesCallBackGameObject;					/// 点击确定按钮的回调GameObject
    public string YesCallbackFunctionName = string.Empty;		///点击确定按钮的回调函数名
    /// <summary>
    /// Overwritten with the chosen count as a boxed int when Yes passes its check, then copied into
    /// the message box request.
    /// </summary>
    public object YesMsg;										///点击确定按钮的回调返回数据
    /// <summary>
    /// True selects the buy path (price from WeaponSystem, cap 999); false sells the player's own
    /// stock at the template's SellPrice.
    /// </summary>
    public bool IsBuy = true;									///是否为购买
    /// <summary>
    /// OnShowSetCountUI refuses a request where this is null; its ID, Name, Pic, CostIdx and
    /// SellPrice drive the display and the checks.
    /// </summary>
    public MaterialTemplate m_MaterialTemplate;					///物品（原料）CSV表格模板
}

/// <summary>
///     Description :  设置数量UI
/// </summary>
public class SetCountUI : QuamezoRootUI
{
    public const string LOG_SCOPE = "SetCountUI:";			///Log 池
    /// <summary>
    /// NowCount wraps to 1 above this value and to this value below 1 while buying.
    /// </summary>
    private const uint MAX_BUY_COUNT = 999;
    private SetCountUIRequest m_SetCountUIRequest;
    /// <summary>
    /// Set by the OnPressStart handlers and cleared by the OnPressEnd handlers; while either is
    /// true, Update auto-steps the count. Add is tested first, so it wins if both flags are set.
    /// </summary>
    private bool m_PressAddButton = false;
    private bool m_PressSubtractionButton = false;
    /// <summary>
    /// Time of the press start or of the last auto-step; Update measures the repeat interval from
    /// it.
    /// </summary>
    private DateTime m_DateTime;
    /// <summary>
    /// Payment item and unit price, both set by ReflashUI according to IsBuy; GetBuyPrice
    /// multiplies the price by the count.
    /// </summary>
    private uint m_PayItemID;
    private uint m_PayPrice;
    public UILabel m_NameUILabel;
    public UISprite m_ItemIconSprite;
    public UISprite m_PriceIconUISprite;
    public UILabel m_PriceUILabel;
    public UILabel m_CountUILabel;
    public UISprite TypeUISprite;
    private Vector3 m_ScaleIcon = new Vector3(1.5f, 1.5f, 1.5f);
    private uint m_NowCount = 1;

    public UILabel m_HerdnessUILabel;
    public UILabel m_KeenUILabel;
    public UILabel m_DestructiveUILabel;
    public UILabel m_MagUILabel;
    public UILabel m_GoodUILabel;
    public UILabel m_EvilUILabel;
    public UILabel m_LuxuryUILabel;
    public UILabel m_LegendyUILabel;
	
    /// <summary>
    /// Wraps instead of clamping. Buying: 999 + 1 = 1000 becomes 1, and 1 - 1 = 0 becomes 999.
    /// Selling: the top is the owned material count, read fresh on every write. Every write reads
    /// m_SetCountUIRequest, so it must be set first.
    /// </summary>
    private uint NowCount{
        get { return m_NowCount; }
        set { 
            if (m_SetCountUIRequest.IsBuy){
                if (value <= 0)
                    m_NowCount = MAX_BUY_COUNT;
                else if (value > MAX_BUY_COUNT)
                    m_NowCount = 1;
                else{
                    m_NowCount = value;
                }
            }
            else{
                if(value <= 0)
                    m_NowCount = GetMaterialCount();
                else if(value > GetMaterialCount())
                    m_NowCount = 1;
                else{
                    m_NowCount = value;
                }
            }
        }
    }
	
    private static bool m_IsShowLog = false;				///是否显示Log

    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update(){
        if(m_PressAddButton){
            // At most one step per frame, and only after more than 0.1 s since the last one, so
            // holding gives about ten steps a second at normal frame rates.
            if ((DateTime.Now - m_DateTime).TotalSeconds > 0.1f){
                NowCount++;
                m_DateTime = DateTime.Now;
            }
        }
        else if(m_PressSubtractionButton){
            if ((DateTime.Now - m_DateTime).TotalSeconds > 0.1f){
                NowCount--;
                m_DateTime = DateTime.Now;
            }
        }
        // Both labels are redrawn every frame rather than on change, so clicks and auto-steps show
        // without extra calls.
        _UpdateCountLbl();
        _UpdatePriceLbl();
        _HandleVirtualBackKey();
    }
    
    public override void InitByAwake(){
    }
    
    /// <summary>
    /// 检查在Unity里的GameObject赋值
    /// </summary>
    public override bool CheckGameObject(){
        string log_name = LOG_SCOPE + "CheckGameObject:";
        if(m_IsShowLog){ Debug.Log(log_name);}

        //GameObject UI
        if (m_NameUILabel == null || m_ItemIconSprite == null || m_PriceIconUISprite == null || m_PriceUILabel == null || m_CountUILabel == null){
            Debug.LogError(log_name + "GameObject UIButton Or UISprite Or UILabel is null");
            return false;
        }
        return true;
    }
    
    /// <summary>
    /// 检查传入的数据类型是否有误
    /// </summary>
    public override bool CheckData(){
        string log_name = LOG_SCOPE + "CheckData:";
        if(m_IsShowLog){ Debug.Log(log_name);}
        if (m_SetCountUIRequest == null){
            Debug.LogError(log_name + "Data == null");
            return false;
        }
        return true;
    }
    
    /// <summary>
    /// 回复默认UI
    /// </summary>
    public override void DefaultUI(){
        string log_name = LOG_SCOPE + "DefaultUI:";
        if(m_IsShowLog){ Debug.Log(log_name);}
        if (!CheckGameObject()){
            return;
        }
    }
    
    /// <summary>
    /// 初始化变数
    /// </summary>
    public override void DefaultParameter(){
        m_SetCountUIRequest = null;
        m_PressAddButton = false;
        m_PressSubtractionButton = false;
    }
    
    //----------------------------- Logic Function -----------------------------

    /// <summary>
    /// 显示SetCountUI
    /// </summary>
    /// <param name="Msg">SetCountUIRequest</param>
    public void OnShowSetCountUI(SetCountUIRequest Msg){
        string log_name = LOG_SCOPE + "OnShowSetCountUI, ";
        if(m_IsShowLog){ Debug.Log(log_name);}
        // Stored before the checks, so IsCheckSuccess and ReflashUI read this request. A null
        // request or template logs an error and the dialog stays hidden.
        m_SetCountUIRequest = Msg;

        if (m_SetCountUIRequest == null || m_SetCountUIRequest.m_MaterialTemplate == null){
            Debug.LogError(log_name + "Msg == null");
            return;
        }
        if (!IsCheckSuccess()){
            return;
        }
        // Shown first and then filled by ReflashUI.
        ShowHideUI(true);
        ReflashUI();
    }

    /// <summary>
    /// 隐藏SetCountUI
    /// </summary>
    public void OnHideSetCountUI(){
        string log_name = LOG_SCOPE + "OnHideSetCountUI, ";
        if (m_IsShowLog){ Debug.Log(log_name); }
        ShowHideUI(false);
    }

    #region Event UI

    /// <summary>
    /// OnClick按下YesUIButton
    /// </summary>
    public void OnClickYesUIButton(){
        string log_name = LOG_SCOPE + "OnClickYesUIButton, ";
        if (m_IsShowLog){ Debug.Log(log_name);}
        if (!IsCheckSuccess()){
            return;
        }

        bool isCanBuy = false;
        string yesStr = string.Empty;

        // Buying checks the pay item against the total price (3 units at 50 = 150); selling checks
        // that the player owns at least the chosen count. On failure, the helper shows its own
        // error and the dialog stays open.
        if(m_SetCountUIRequest.IsBuy){
            if(QuamezoHelper.CheckItemIsEnoughAndShowErrorMsg(m_PayItemID, (int)GetBuyPrice())){
                isCanBuy = true;
                // Confirmation text is built from the total price and the pay item's name.
                yesStr =  StringTranslator.GetText("SHOP_BUY", GetBuyPrice().ToString(), TableManager.GetItemTemplate(m_PayItemID).Name);
            }
        }
        else{
            if(QuamezoHelper.CheckMaterialIsEnoughAndShowErrorMsg(m_SetCountUIRequest.m_MaterialTemplate.ID, (int)m_NowCount)){
                isCanBuy = true;
                yesStr =  StringTranslator.GetText("SHOP_SELL", TableManager.GetMaterialTemplate(m_SetCountUIRequest.m_MaterialTemplate.ID).Name, m_NowCount.ToString());
            }
        }

        if(isCanBuy){
            // Without a callback target and function name, no confirmation box appears, but the
            // dialog still hides below.
            if (m_SetCountUIRequest != null && m_SetCountUIRequest.YesCallBackGameObject != null && m_SetCountUIRequest.YesCallbackFunctionName != string.Empty){
                if (m_IsShowLog){ Debug.Log(m_IsShowLog + "FunctionName:" + m_SetCountUIRequest.YesCallbackFunctionName);}
                // The count travels as a boxed int through YesMsg to whichever method the message
                // box later invokes.
                m_SetCountUIRequest.YesMsg = (int)m_NowCount;
	            MessageBoxYesNoUIRequest _MessageBoxYesNoUIRequest = new MessageBoxYesNoUIRequest();
	            _MessageBoxYesNoUIRequest.YesCallBackGameObject = this.m_SetCountUIRequest.YesCallBackGameObject;
	            _MessageBoxYesNoUIRequest.YesCallbackFunctionName = this.m_SetCountUIRequest.YesCallbackFunctionName;
	            _MessageBoxYesNoUIRequest.YesMsg = this.m_SetCountUIRequest.YesMsg;
				_MessageBoxYesNoUIRequest.YesSound = QuamezoHelper.ESoundType.EST_BTN_GET_GOLE;
	            _MessageBoxYesNoUIRequest.Content = yesStr;
	            Main.GetInstance().m_MessageBoxYesNoUI.OnShowMessageBoxYesNoUI(_MessageBoxYesNoUIRequest);
            }
            // Reached only when the check passed, so a failed check leaves the dialog up for
            // another try.
            OnHideSetCountUI();
        }
    }

    /// <summary>
    /// OnClick按下NoUIButton
    /// </summary>
    public void OnClickNoUIButton(){
        string log_name = LOG_SCOPE + "OnClickNoUIButton, ";
        if (m_IsShowLog){ Debug.Log(log_name); }
		if (false == IsCheckSuccess()){
			return;
		}
        // Cancel just hides; the request is not cleared here.
        OnHideSetCountUI();
    }

    /// <summary>
    /// OnClick按下AddUIButton
    /// </summary>
    public void OnClickAddUIButton(){
        string log_name = LOG_SCOPE + "OnClickAddUIButton, ";
        if (m_IsShowLog){ Debug.Log(log_name); }
		if (false == IsCheckSuccess()){
			return;
		}
        // Same wrap rules as the setter: 999 + 1 shows 1 when buying.
        NowCount++;
    }

    /// <summary>
    /// OnPress开始按下AddUIButton
    /// </summary>
    public void OnPressStartAddButton(){
        string log_name = LOG_SCOPE + "OnPressStartAddButton, ";
        if (m_IsShowLog){ Debug.Log(log_name); }
		if (false == IsCheckSuccess()){
			return;
		}
        // Starting the timer here makes the first auto-step come 0.1 s after the press, on top of
        // any click step.
        m_DateTime = DateTime.Now;
        m_PressAddButton = true;
    }

    /// <summary>
    /// OnPress离开材料AddUIButton
    /// </summary>
    public void OnPressEndAddButton() {
        string log_name = LOG_SCOPE + "OnPressEndAddButton, ";
        if (m_IsShowLog){ Debug.Log(log_name);}
		if (false == IsCheckSuccess()){
			return;
		}
        // Stops the Update repeat; the count reached so far is kept.
        m_PressAddButton = false;
    }

    /// <summary>
    /// OnClick按下SubtractionUIButton
    /// </summary>
    public void OnClickSubtractionUIButton() {
        string log_name = LOG_SCOPE + "OnClickSubtractionUIButton, ";
        if (m_IsShowLog){ Debug.Log(log_name);}
		if (false == IsCheckSuccess()){
			return;
		}
        NowCount--;
    }

    /// <summary>
    /// OnPress开始按下SubtractionUIButton
    /// </summary>
    public void OnPressStartSubtractionButton(){
        string log_name = LOG_SCOPE + "OnPressStartSubtractionButton, ";
        if (m_IsShowLog){ Debug.Log(log_name);}
		if (false == IsCheckSuccess()){
			return;
		}
        m_DateTime = DateTime.Now;
        m_PressSubtractionButton = true;
    }

    /// <summary>
    /// OnPress离开材料SubtractionUIButton
    /// </summary>
    public void OnPressEndSubtractionButton() {
        string log_name = LOG_SCOPE + "OnPressEndSubtractionButton, ";
        if (m_IsShowLog){ Debug.Log(log_name);}
		if (false == IsCheckSuccess()){
			return;
		}
        m_PressSubtractionButton = false;
    }

    #endregion

    //----------------------------- Private Function -----------------------------
    /// <summary>
    /// 处理手机虚拟返回键
    /// </summary>
    private void _HandleVirtualBackKey(){
        string log_name = LOG_SCOPE + "_HandleVirtualBackKey:";
        // Acts only when the helper accepts the back button for this UI, then behaves exactly like
        // No.
        if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this)){
            return;
        }
        if(m_IsShowLog){Debug.Log(log_name + "press");}
        OnClickNoUIButton();
    }

    /// <summary>
    /// 重绘UI
    /// </summary>
    private void ReflashUI(){
        string log_name = LOG_SCOPE + "ReflashUI:";
        if (m_IsShowLog){ Debug.Log(log_name);}
        // Select the material in ForgeStage first; the eight quality reads below come from that
        // stage's current selection result.
        ForgeStage.GetInstance().SetCurrentSelectMaterial((int)m_SetCountUIRequest.m_MaterialTemplate.ID);

        // Each quality label is hidden when its value is zero or negative.
        SetMaterialValue(m_HerdnessUILabel, ForgeStage.GetInstance().GetCurrentSelectMaterialResult().GetQualityValue(EForgeQualityType.EFQT_HARDNESS));
        SetMaterialValue(m_KeenUILabel, ForgeStage.GetInstance().GetCurrentSelectMaterialResult().GetQualityValue(EForgeQualityType.EFQT_KEEN));
        SetMaterialValue(m_DestructiveUILabel, ForgeStage.GetInstance().GetCurrentSelectMaterialResult().GetQualityValue(EForgeQualityType.EFQT_DESTRUCTIVE));
        SetMaterialValue(m_MagUILabel, ForgeStage.GetInstance().GetCurrentSelectMaterialResult().GetQualityValue(EForgeQualityType.EFQT_MAG));
        SetMaterialValue(m_GoodUILabel, ForgeStage.GetInstance().GetCurrentSelectMaterialResult().GetQualityValue(EForgeQualityType.EFQT_GOOD));
        SetMaterialValue(m_EvilUILabel, ForgeStage.GetInstance().GetCurrentSelectMaterialResult().GetQualityValue(EForgeQualityType.EFQT_EVIL));
        SetMaterialValue(m_LuxuryUILabel, ForgeStage.GetInstance().GetCurrentSelectMaterialResult().GetQualityValue(EForgeQualityType.EFQT_LUXURY));
        SetMaterialValue(m_LegendyUILabel, ForgeStage.GetInstance().GetCurrentSelectMaterialResult().GetQualityValue(EForgeQualityType.EFQT_LEGENDRY));

        m_NameUILabel.text = m_SetCountUIRequest.m_MaterialTemplate.Name;
        UIHelper.ChangePicAndMakePixelPerfect (m_ItemIconSprite, m_SetCountUIRequest.m_MaterialTemplate.Pic, true);
        m_ItemIconSprite.transform.localScale = m_ScaleIcon;

        // Buying takes the unit price from WeaponSystem and pays with the template's CostIdx item.
        // Selling uses pay item ID 1 and the template's SellPrice.
        if(m_SetCountUIRequest.IsBuy){
            int calcBuyMaterialPriceResult = WeaponSystem.CalcMaterialBuyPriceByMinus(m_SetCountUIRequest.m_MaterialTemplate.ID);
            m_PayPrice = (uint)calcBuyMaterialPriceResult;
            m_PayItemID = m_SetCountUIRequest.m_MaterialTemplate.CostIdx;
            TypeUISprite.spriteName = "Stores93";
        }
        else{
            m_PayItemID = 1;
            m_PayPrice = m_SetCountUIRequest.m_MaterialTemplate.SellPrice;
            TypeUISprite.spriteName = "Stores94";
        }
        // The price icon shows the pay item's picture.
        ItemTemplate _ItemTemplate = TableManager.GetItemTemplate(m_PayItemID);
        UIHelper.ChangePicAndMakePixelPerfect (m_PriceIconUISprite, _ItemTemplate.Pic, true);
        // Reset last, after IsBuy and the pay fields are set, so the next price label uses the new
        // unit price.
        NowCount = 1;
    }

    /// <summary>
    /// Positive values are shown formatted; zero or negative values hide the label.
    /// </summary>
    private void SetMaterialValue(UILabel F_UILabel, int Value){
        if(Value > 0){
            F_UILabel.gameObject.SetActive(true);
            F_UILabel.text = QuamezoHelper.GetNumString(Value);
        }
        else{
            F_UILabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 更新数量lbl
    /// </summary>
    private void _UpdateCountLbl() {
        m_CountUILabel.text = m_NowCount.ToString();
    }

    /// <summary>
    /// 更新金钱lbl
    /// </summary>
   private void _UpdatePriceLbl() {
        m_PriceUILabel.text = QuamezoHelper.GetMoneyString(GetBuyPrice());
    }

    /// <summary>
    /// Unsigned product, e.g. price 50 × count 3 = 150. It drives the price label and the Yes check
    /// in buy mode, and the displayed total in sell mode.
    /// </summary>
    private uint GetBuyPrice(){
        return m_PayPrice * m_NowCount;
    }

    /// <summary>
    /// The player's current stock from GameClient, read on every call.
    /// </summary>
    private uint GetMaterialCount(){
        int materialId = (int)m_SetCountUIRequest.m_MaterialTemplate.ID;
        return (uint)GameClient.GetGameClient().GetMaterialCount(materialId);
    }
}
