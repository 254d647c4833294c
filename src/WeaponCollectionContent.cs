/*
 * Fills one weapon collection page for a weapon type and star level.
 * OnShowWeaponCollectionContentUI stores the request and, after IsCheckSuccess, ReflashUI draws
 * the weapon art and NEW marker, rebuilds a grid of reward rows from WeaponSystem's star map, and
 * sets the buff icon, state sprite, name and a collected/required ratio. ReflashGridUI runs before
 * ReflashBuffIcon because it computes the two counters that the ratio label shows. While
 * TrainManager.Instance.ShowCollectTrain1 is set, the weapon counts as collected and the buff as
 * on. Buff icon taps open a reward popup carrying a collect-buff web request, and long presses
 * show a tip.
 */
using UnityEngine;
using System.Collections.Generic;
using EntityLibrary;
using System;


/// <summary>
///     Description :  WeaponCollectionContent Request
/// </summary>
public class WeaponCollectionContentRequest {	
	public EWeaponType WeaponType;	//Weapon类型
	public uint ArmStar;	//武器完整星级
	
	public WeaponCollectionContentRequest(EWeaponType F_WeaponType, uint F_ArmStar){
		WeaponType = F_WeaponType;
		ArmStar = F_ArmStar;
	}
}

///     Description :  WeaponCollectionContentUI
public class WeaponCollectionContent : QuamezoItemUI {
	public const string LOG_SCOPE = "WeaponCollectionContent:";	//Log池
	private WeaponCollectionContentRequest m_WeaponCollectionContentRequest;	//WeaponCollectionContentUI的请求
	private int m_NowBuffProportion = 0;	//目前buff数量
	private int m_MaxBuffProportion = 0;	//最大buff数量
	
	public WeaponCollectionItemTemplate m_WeaponCollectionItemTemplate;	//WeaponCollectionItem样板
	public UISprite m_BuffIconUISprite;	//左上Buff插图
	public UISprite m_BuffStateUISprite;	//左上Buff状态插图
	public UILabel m_BuffProportionUILabel;	//Buff比例
	public UILabel m_WeaponNameLabel;	//武器名称
	public UISprite m_NewWeaponUISprite;	//新武器NEW
	public ABUI2DSpriteRenderer m_WeaponIconABUI2DSpriteRenderer;	//图鉴武器插图
	public UIGrid m_WeaponCollectionUIGrid;	//WeaponCollectionItem排列表格
	public GameObject m_WeaponIconUIButton;	//武器图示按钮
	public GameObject m_DefaultIconUISprite;	//载体
	public UISprite m_BGLineUISprite;	//底线
	private Vector3 m_Offset = new Vector3(150,100,0);	//偏移值
	/// <summary>
	/// Weapon icon positions for the normal layout and for when LobbyStage has a nonzero equipment
	/// card ID; ReflashUI picks one on each refresh.
	/// </summary>
	private Vector3 m_WeaponIconUIButtonPos = new Vector3(-371,-206,0);
	private Vector3 m_WeaponIconUIButtonPosByEquipment = new Vector3(-371,-37,0);
	/// <summary>
	/// Bottom line widths for the same two layouts.
	/// </summary>
	private int m_BGLine = 14;
	private int m_BGLineByEquipment = 44;
	
	
	private static bool m_IsShowLog = false;				///是否显示Log
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
    /// 第一步初始化
    /// </summary>
    public override void InitByAwake(){
		
	}
	
	 /// <summary>
    /// 检查在Unity里的GameObject赋值
    /// </summary>
    public override bool CheckGameObject(){
		string log_name = LOG_SCOPE + "CheckGameObject:";
        if(m_IsShowLog){ Debug.Log(log_name);}

        //GameObject UI
        if (m_WeaponCollectionItemTemplate == null 
			|| m_BuffIconUISprite == null || m_WeaponIconABUI2DSpriteRenderer == null 
			|| m_WeaponCollectionUIGrid == null || m_BuffProportionUILabel == null 
		 	|| m_WeaponNameLabel == null || m_BuffStateUISprite == null){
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
        if (m_WeaponCollectionContentRequest == null){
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
		m_WeaponCollectionContentRequest = null;
		m_NowBuffProportion = 0;
		m_MaxBuffProportion = 0;
	}
	//----------------------------- Logic Function -----------------------------
	
	/// <summary>
    /// 显示WeaponCollectionContentUI
    /// </summary>
    /// <param name="Msg">WeaponCollectionContentRequest</param>
    public void OnShowWeaponCollectionContentUI(WeaponCollectionContentRequest Msg){
		// Stored before the checks so IsCheckSuccess and ReflashUI read this request.
		m_WeaponCollectionContentRequest = Msg;	//WeaponCollectionContentUI的请求
		if (false == IsCheckSuccess()){
			return;
		}
		ReflashUI();	//刷新画面
	}
	
	/// <summary>
    /// OnClick的Buff插图
    /// </summary>
    public void OnClicBuffIconUIButton(){
		string log_name = LOG_SCOPE + "OnClicBuffIconUIButton:";
        if(m_IsShowLog){ Debug.Log(log_name);}
		
		if (false == IsCheckSuccess()){
			return;
		}
		// The buff name comes from the buff template's own Type and ArmAttr, not directly from the
		// request's weapon type.
		WeaponBuffTemplate _WeaponBuffTemplate = WeaponSystem.GetInstance().GetWeaponBuffTemplate(m_WeaponCollectionContentRequest.WeaponType, m_WeaponCollectionContentRequest.ArmStar);
		int _TimeCost = 1;	//解锁buff的分钟
		EWeaponType _EWeaponType = WeaponSystem.GetInstance().GetEWeaponType(_WeaponBuffTemplate.Type, _WeaponBuffTemplate.ArmAttr);
		string _BuffName = WeaponSystem.GetInstance().GetBuffName(_EWeaponType);
		string _BuffIcon = _WeaponBuffTemplate.BuffInco;
		EBuffFlag _State = EBuffFlag.EBF_ON;
        // The state is set to EBF_ON just above, so this branch always runs. If the client already
        // lists the buff, the tap does nothing; otherwise a request to switch it on is built.
        if (_State == EBuffFlag.EBF_ON) {
            ///检验本地数据是否开启
            APIResult.ArmsBuff _list = GameClient.GetGameClient().FindArmsBuffByList(_WeaponBuffTemplate.ID);
            if (_list == null) {
				_State = EBuffFlag.EBF_ON;
            }
            else {
                return;
            }
        }
		///处理网络要求
		CollectBuffWebClientRequest _WebMsg = new CollectBuffWebClientRequest((int)_WeaponBuffTemplate.ID, (int)_State);
		WeaponRewardUIRequest _Msg = new WeaponRewardUIRequest(WeaponRewardUIRequest.Type.ET_BUFF, _BuffName, _BuffIcon, _TimeCost);
		// The popup gets the collection UI's GameObject, the method name OnCollectBuffAPI and the
		// web request as its callback data.
		_Msg.CallBackGameObject = WeaponCollectionStage.GetInstance().m_WeaponCollectionUI.gameObject;
		_Msg.CallbackFunctionName = "OnCollectBuffAPI";
		_Msg.Msg = _WebMsg;
		WeaponCollectionStage.GetInstance().m_WeaponRewardUI.OnShowWeaponRewardUI(_Msg);
	}
	
	/// <summary>
    /// OnClick的武器插图
    /// </summary>
    public void OnClicWeaponIconUIButton(){
		string log_name = LOG_SCOPE + "OnClicWeaponIconUIButton:";
        if(m_IsShowLog){ Debug.Log(log_name);}
		if (false == IsCheckSuccess()){
			return;
		}
		// A weapon icon tap only shows a translated popup text; nothing is changed.
		Main.GetInstance().m_PopUpTextFXUI.OnShowPopUpTextUI(StringTranslator.GetText("ARM_COLLECTION_NO_ATT_NO_SELL"), 0);
	}
	
	/// <summary>
    /// OnPress开始按下Buff Icon Button
    /// </summary>
    public void OnPressStartBuffIconButton(GameObject TouchObj){
        string log_name = LOG_SCOPE + "OnPressStartBuffIconButton:";
        if (m_IsShowLog){ Debug.Log(log_name + "TouchObj:" + TouchObj.name);}
		if (false == IsCheckSuccess()){
			return;
		}
		TipUIRequest _TipUIRequest = new TipUIRequest();
		// The tip is anchored at the touched object's world position plus m_Offset and shows the
		// buff name and effect for the request's weapon type.
		_TipUIRequest.F_Position = TouchObj.transform.position;
		_TipUIRequest.F_Offset = m_Offset;
		_TipUIRequest.F_Content = WeaponSystem.GetInstance().GetBuffName(m_WeaponCollectionContentRequest.WeaponType) + " " + 
								  WeaponSystem.GetInstance().GetBuffEffectSting(m_WeaponCollectionContentRequest.WeaponType);
		Main.GetInstance().m_TipUI.OnShowTipUI(_TipUIRequest);
    }
	
    /// <summary>
    /// OnPress离开材料Button
    /// </summary>
    public void OnPressEndBuffIconButton()
    {
        string log_name = LOG_SCOPE + "OnPressEndBuffIconButton:";
        if (m_IsShowLog){ Debug.Log(log_name);}
		if (false == IsCheckSuccess()){
			return;
		}
        // Releasing the press hides the shared tip.
        Main.GetInstance().m_TipUI.OnHideTipUI();
    }

	
	/// <summary>
    /// 刷新画面
    /// </summary>
	private void ReflashUI(){
		// The grid must be rebuilt before the buff icon, because ReflashBuffIcon shows the
		// counters the grid just computed.
		ReflashMenuUI(m_WeaponCollectionContentRequest.WeaponType, m_WeaponCollectionContentRequest.ArmStar);	//刷新MenuUI
		ReflashGridUI(m_WeaponCollectionContentRequest.WeaponType, m_WeaponCollectionContentRequest.ArmStar);	//刷新GridUI
		ReflashBuffIcon(m_WeaponCollectionContentRequest.WeaponType, m_WeaponCollectionContentRequest.ArmStar);	//刷新BuffIcon
		// The default layout is applied first and then overridden when an equipment card is set,
		// so each refresh leaves the layout matching the current state.
		m_BuffIconUISprite.gameObject.SetActive(true);
		m_WeaponIconUIButton.transform.localPosition = m_WeaponIconUIButtonPos;
		m_DefaultIconUISprite.transform.localPosition = m_WeaponIconUIButtonPos;
		m_BGLineUISprite.width = m_BGLine;
		if(LobbyStage.GetInstance().m_EquipmentServerCardID != 0){
			m_BuffIconUISprite.gameObject.SetActive(false);
			m_WeaponIconUIButton.transform.localPosition = m_WeaponIconUIButtonPosByEquipment;
			m_DefaultIconUISprite.transform.localPosition = m_WeaponIconUIButtonPosByEquipment;	
			m_BGLineUISprite.width = m_BGLineByEquipment;
		}
	}
	
	/// <summary>
    /// 刷新MenuUI
    /// </summary>
    /// <param name="WeaponType">武器类型</param>
	/// <param name="ArmStar">武器完整星级</param>
	private void ReflashMenuUI(EWeaponType WeaponType, uint ArmStar){		
		string log_name = LOG_SCOPE + "ReflashMenuUI:";
		if (m_IsShowLog){ Debug.Log(log_name + "WeaponType:" + WeaponType.ToString() + ", ArmStar:" + ArmStar);}
		WeaponTemplate _WeaponTemplate = WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, ArmStar, 0, 0);
		if (m_IsShowLog){ Debug.Log(log_name + "Name:" + _WeaponTemplate.Name);}
		
		///检查武器是否收集
		if (CheckArmCollected(_WeaponTemplate)){
			m_WeaponIconABUI2DSpriteRenderer.transform.parent.gameObject.SetActive(true);
			m_WeaponIconABUI2DSpriteRenderer.SpriteName = _WeaponTemplate.ArmPic;
			///检查新武器
			if (WeaponCollectionStage.GetInstance().m_VerifyOrderWebClientRequest != null && WeaponCollectionStage.GetInstance().m_VerifyOrderWebClientRequest.m_IsNewWeapon && 
				_WeaponTemplate.ID == WeaponCollectionStage.GetInstance().m_VerifyOrderWebClientRequest.m_WeaponID){	
				m_NewWeaponUISprite.gameObject.SetActive(true);
				UIHelper.ChangePicAndMakePixelPerfect (m_NewWeaponUISprite, "Collect019", true);
			} else{
				m_NewWeaponUISprite.gameObject.SetActive(false);
			}
		} else{
			m_WeaponIconABUI2DSpriteRenderer.transform.parent.gameObject.SetActive(false);
		}
		
		WeaponBuffTemplate _WeaponBuffTemplate = WeaponSystem.GetInstance().GetWeaponBuffTemplate(WeaponType, ArmStar);
		// The buff icon picture changes only when a buff template exists for this type and star.
		if (_WeaponBuffTemplate != null){
			UIHelper.ChangePicAndMakePixelPerfect (m_BuffIconUISprite, _WeaponBuffTemplate.BuffInco, true);	//换插图
		}
	}
	
	/// <summary>
	/// True while TrainManager.Instance.ShowCollectTrain1 is set; otherwise only when the client's
	/// collection list holds this weapon's ID. A null template counts as not collected.
	/// </summary>
	private bool CheckArmCollected(EntityLibrary.WeaponTemplate _WeaponTemplate){
		if(TrainManager.Instance.ShowCollectTrain1){
			return true;
		}
		if(_WeaponTemplate != null && GameClient.GetGameClient().FindArmCollectByList(_WeaponTemplate.ID) != null){
			return true;
		}
		return false;
	}
	
	/// <summary>
    /// 刷新GridUI
    /// </summary>
    /// <param name="WeaponType">武器类型</param>
	/// <param name="ArmStar">武器完整星级</param>
	private void ReflashGridUI(EWeaponType WeaponType, uint ArmStar){
		string log_name = LOG_SCOPE + "ReflashGridUI:";
		if (m_IsShowLog){ Debug.Log(log_name + "WeaponType:" + WeaponType.ToString() + ", ArmStar:" + ArmStar);}
		// Old rows are destroyed first so a refresh does not stack duplicates.
		UIHelper.DestoryChilds(m_WeaponCollectionUIGrid.gameObject);	//清除所有的GridUI child
		WeaponBuffTemplate _WeaponBuffTemplate = WeaponSystem.GetInstance().GetWeaponBuffTemplate(WeaponType, ArmStar);	//武器buff表
		Dictionary<uint, WeaponCollectRewardTemplate> _ArmStarMap = WeaponSystem.GetInstance().GetWeaponCollectArmStarMap(WeaponType, ArmStar);	//取得武器收集按武器星被分类的Map
		int _Index = 0;	//Index
		m_NowBuffProportion = 0;	//目前buff数量
		// The max starts at 1 for the weapon itself, and now becomes 1 when it is collected.
		// Example: collected weapon, rows needing 3 and 4, first row shown with 3 owned, second
		// not shown → 4/8.
		m_MaxBuffProportion = 1;	//最大buff数量
		///检测武器是否收集
		WeaponTemplate _WeaponTemplate = WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, ArmStar, 0, 0);
		if (CheckArmCollected(_WeaponTemplate)){
			m_NowBuffProportion = 1;
		}
		///依收集数量做出相对应的WeaponCollectionItemTemplateUI物件
		foreach(KeyValuePair<uint, WeaponCollectRewardTemplate> _KeyValue in _ArmStarMap) {
			GameObject _GameObject = NGUITools.AddChild(m_WeaponCollectionUIGrid.gameObject, m_WeaponCollectionItemTemplate.gameObject);
			_GameObject.name = _Index.ToString();
			WeaponCollectRewardTemplate _WeaponCollectRewardTemplate = _KeyValue.Value;	//武器收集奖励表
            WeaponCollectionItemTemplateRequest _WeaponCollectionItemTemplateRequest = new WeaponCollectionItemTemplateRequest(_WeaponBuffTemplate, _WeaponCollectRewardTemplate);
            WeaponCollectionItemTemplate _WeaponCollectionItemTemplate = _GameObject.GetComponent<WeaponCollectionItemTemplate>();
			// The first row gets IsFirst and the last gets IsFinal; with a single row only IsFirst
			// is set, because the two tests form an else-if.
			if (_Index == 0){
				_WeaponCollectionItemTemplate.IsFirst = true;
			} else if (_Index == (_ArmStarMap.Count-1)){
				_WeaponCollectionItemTemplate.IsFinal = true;
			} 
            // The row's m_IsShowAttrUI flag and counts are read only after this show call.
            _WeaponCollectionItemTemplate.OnShowWeaponCollectionItemTemplateUI(_WeaponCollectionItemTemplateRequest);
			///检测是否已收集该武器
			if (_WeaponCollectionItemTemplate.m_IsShowAttrUI){
				m_NowBuffProportion += _WeaponCollectionItemTemplate.m_HaveWeaponTypeCount;
			}
			m_MaxBuffProportion += _WeaponCollectionItemTemplate.m_NeedWeaponTypeCount;
			_Index++;
		}
		// Rows are repositioned once, after all are added.
		UIHelper.UIGridRePosition(m_WeaponCollectionUIGrid);
	}
	
	/// <summary>
    /// 刷新Buff icon
    /// </summary>
    /// <param name="ArmStar">武器完整星级</param>
	private void ReflashBuffIcon(EWeaponType WeaponType, uint ArmStar){
		string log_name = LOG_SCOPE + "ReflashBuffIcon:";
		WeaponBuffTemplate _WeaponBuffTemplate = WeaponSystem.GetInstance().GetWeaponBuffTemplate(WeaponType, ArmStar);
		// Without a buff template, the name, ratio and state sprite keep their previous contents.
		if (_WeaponBuffTemplate == null){
			Debug.LogError(log_name + "_WeaponBuffTemplate is null");			
			return;
		}
		ReflashWeaponNameLabel(WeaponType, ArmStar);
		ReflashBuffProportionUILabel();
		// Long press is enabled by default and turned off only in the EBF_NULL case below.
		UIHelper.EnableLongPressButtonEventDelegateAndColor(m_BuffIconUISprite.gameObject, true);
		///检查是否已设定buff
		EBuffFlag _EBuffFlag = GetBuffFlag(_WeaponBuffTemplate);
		switch (_EBuffFlag){
		///有解放条件
		case EBuffFlag.EBF_CAN_BE_ON:
			UIHelper.ChangePicAndMakePixelPerfect (m_BuffStateUISprite, "Collect007", true);
			break;
		///尚未解放
		case EBuffFlag.EBF_NULL:
			UIHelper.ChangePicAndMakePixelPerfect (m_BuffStateUISprite, string.Empty, true);
			UIHelper.EnableLongPressButtonEventDelegateAndColor(m_BuffIconUISprite.gameObject, false);
			break;
		///已解放-未装备
		case EBuffFlag.EBF_OFF:
			UIHelper.ChangePicAndMakePixelPerfect (m_BuffStateUISprite, "Collect008", true);
			break;
		///已解放-装备中
		case EBuffFlag.EBF_ON:
			UIHelper.ChangePicAndMakePixelPerfect (m_BuffStateUISprite, "Collect006", true);
			break;
		default:
			Debug.LogError("out of range, _EBuffFlag:" + _EBuffFlag + ", _WeaponBuffTemplate.ID:" + _WeaponBuffTemplate.ID);
			break;
		}
	}
	
	/// <summary>
	/// Reports EBF_ON while the TrainManager flag is set; otherwise it asks WeaponSystem for the
	/// buff's state by ID.
	/// </summary>
	private EBuffFlag GetBuffFlag(WeaponBuffTemplate _WeaponBuffTemplate){
		if(TrainManager.Instance.ShowCollectTrain1){
			return EBuffFlag.EBF_ON;
		}
		return WeaponSystem.GetInstance().GetBuffState(_WeaponBuffTemplate.ID);	
	}
	
	/// <summary>
    /// 刷新Buff grid文件
    /// </summary>
	private void ReflashBuffProportionUILabel(){
		if(TrainManager.Instance.ShowCollectTrain1){
			// A fixed 8/8 while the flag is set, ignoring the computed counters.
			m_BuffProportionUILabel.text = "8/8";
			return;
		}
		m_BuffProportionUILabel.text = m_NowBuffProportion + "/" + m_MaxBuffProportion;
	}
	
	/// <summary>
    /// 刷新武器名称Label
    /// </summary>
	private void ReflashWeaponNameLabel(EWeaponType WeaponType, uint ArmStar){
		string log_name = LOG_SCOPE + "ReflashWeaponNameLabel:";
		WeaponTemplate _WeaponTemplate = WeaponSystem.GetInstance().GetWeaponTemplate(WeaponType, ArmStar, 0, 0);
		// A missing template logs an error and keeps the old name.
		if (_WeaponTemplate == null){
			Debug.LogError(log_name + "_WeaponTable is null");			
			return;
		}
		m_WeaponNameLabel.text = _WeaponTemplate.Name;
	}
}
