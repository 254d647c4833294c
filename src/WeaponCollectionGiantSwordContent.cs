/*
 * Shows and handles one weapon type's collection panel, here m_WeaponType, with fourteen weapon
 * slots, a buff icon, a "now/max" progress label and a buff state sprite. On Start,
 * OnShowWeaponCollectionGiantSwordContentUI checks that WeaponSystem is initialized and that the
 * object checks pass, then calls ReflashUI. ReflashUI resets the two proportion counters, fills
 * every slot through ReflashIcon (which increments them), writes the label, and picks the state
 * picture from the buff's EBuffFlag. The press and click handlers read the same weapon and buff
 * templates. They show or hide Main's tip UI, toggle or request the buff, and open the info or
 * sell UI on WeaponCollectionStage depending on its m_Mode.
 */
using UnityEngine;
using EntityLibrary;

public class WeaponCollectionGiantSwordContent: QuamezoItemUI
{
    /// <summary>
    /// Prefix for every log line this class writes, sometimes followed by the method name.
    /// </summary>
    public const string LOG_SCOPE 							= "WeaponCollectionGiantSwordContent:";
    /// <summary>
    /// Number of slots whose weapon was found in the client's collection list during the last
    /// ReflashUI; reset there and incremented only at the end of ReflashIcon.
    /// </summary>
    private int m_NowBuffProportion							= 0;
    /// <summary>
    /// Number of slots that received a non-null template during the last ReflashUI, so 10 templates
    /// with 7 collected shows "7/10".
    /// </summary>
    private int m_MaxBuffProportion							= 0;

	/// <summary>
	/// Buff icon; its picture comes from the buff template, and its long-press events are enabled
	/// or disabled by ReflashUI.
	/// </summary>
	public UISprite m_GiantSwordBuffIconUISprite;

	/// <summary>
	/// Slot icons 01 to 14, paired by number with the sale state sprites and count labels below;
	/// slots 01 to 10 show the template fetched with second argument 2 to 11, and slots 11 to 14
	/// always get the placeholder.
	/// </summary>
	public UISprite m_GiantSwordWeaponIcon01UISprite;
	public UISprite m_GiantSwordWeaponIcon02UISprite;
	public UISprite m_GiantSwordWeaponIcon03UISprite;
	public UISprite m_GiantSwordWeaponIcon04UISprite;
	public UISprite m_GiantSwordWeaponIcon05UISprite;
	public UISprite m_GiantSwordWeaponIcon06UISprite;
	public UISprite m_GiantSwordWeaponIcon07UISprite;
	public UISprite m_GiantSwordWeaponIcon08UISprite;
	public UISprite m_GiantSwordWeaponIcon09UISprite;
	public UISprite m_GiantSwordWeaponIcon10UISprite;
	public UISprite m_GiantSwordWeaponIcon11UISprite;
	public UISprite m_GiantSwordWeaponIcon12UISprite;
	public UISprite m_GiantSwordWeaponIcon13UISprite;
	public UISprite m_GiantSwordWeaponIcon14UISprite;

	/// <summary>
	/// Shown only when the slot's weapon is collected and has a hang-sell entry; its picture
	/// depends on that entry's Num.
	/// </summary>
	public UISprite m_GiantSwordWeaponSaleState01UISprite;
	public UISprite m_GiantSwordWeaponSaleState02UISprite;
	public UISprite m_GiantSwordWeaponSaleState03UISprite;
	public UISprite m_GiantSwordWeaponSaleState04UISprite;
	public UISprite m_GiantSwordWeaponSaleState05UISprite;
	public UISprite m_GiantSwordWeaponSaleState06UISprite;
	public UISprite m_GiantSwordWeaponSaleState07UISprite;
	public UISprite m_GiantSwordWeaponSaleState08UISprite;
	public UISprite m_GiantSwordWeaponSaleState09UISprite;
	public UISprite m_GiantSwordWeaponSaleState10UISprite;
	public UISprite m_GiantSwordWeaponSaleState11UISprite;
	public UISprite m_GiantSwordWeaponSaleState12UISprite;
	public UISprite m_GiantSwordWeaponSaleState13UISprite;
	public UISprite m_GiantSwordWeaponSaleState14UISprite;

	/// <summary>
	/// Shows the collected Num for the slot, or an empty string when the slot has no template or
	/// nothing collected.
	/// </summary>
	public UILabel m_GiantSwordWeaponCount01UILabel;
	public UILabel m_GiantSwordWeaponCount02UILabel;
	public UILabel m_GiantSwordWeaponCount03UILabel;
	public UILabel m_GiantSwordWeaponCount04UILabel;
	public UILabel m_GiantSwordWeaponCount05UILabel;
	public UILabel m_GiantSwordWeaponCount06UILabel;
	public UILabel m_GiantSwordWeaponCount07UILabel;
	public UILabel m_GiantSwordWeaponCount08UILabel;
	public UILabel m_GiantSwordWeaponCount09UILabel;
	public UILabel m_GiantSwordWeaponCount10UILabel;
	public UILabel m_GiantSwordWeaponCount11UILabel;
	public UILabel m_GiantSwordWeaponCount12UILabel;
	public UILabel m_GiantSwordWeaponCount13UILabel;
	public UILabel m_GiantSwordWeaponCount14UILabel;

	/// <summary>
	/// Receives the text m_NowBuffProportion + "/" + m_MaxBuffProportion.
	/// </summary>
	public UILabel m_GiantSwordBuffProportionUILabel;
	public UISprite m_GiantSwordBuffStateUISprite;
	/// <summary>
	/// Added to the touched object's position when the buff tip is shown.
	/// </summary>
	private Vector3 m_Offset 								= new Vector3(150, 100, 0);
	/// <summary>
	/// Every WeaponSystem lookup in this class uses this one weapon type.
	/// </summary>
	private EWeaponType m_WeaponType 						= EWeaponType.EWT_GIANT_SWORD;

	/// <summary>
	/// Static and false, so the Debug.Log traces stay silent; the LogError in CheckGameObject is
	/// not guarded by it.
	/// </summary>
	private static bool m_IsShowLog 						= false;
	// Use this for initialization
	void Start()
	{
		// Draws the panel once when the object starts; nothing is drawn if WeaponSystem is not yet
		// initialized or the checks fail.
		OnShowWeaponCollectionGiantSwordContentUI();
	}

	public override void InitByAwake()
	{
	}

	/// <summary>
	/// 检查设定在Unity中的属性值是否非法
	/// </summary>
	public override bool CheckGameObject()
	{
		string strLogHead	 								= LOG_SCOPE;
		if(m_IsShowLog)
		{
			Debug.Log(strLogHead);
		}

		       // Fails if any one of the 45 inspector references (buff icon, 14 icons, 14 sale
		       // sprites, 14 count labels, the proportion label and the state sprite) is
		       // unassigned; ReflashUI and ReflashIcon dereference all of them without further
		       // checks.
		       if(null == m_GiantSwordBuffIconUISprite 									||
 			null == m_GiantSwordWeaponIcon01UISprite 									||
			null == m_GiantSwordWeaponIcon02UISprite 									||
			null == m_GiantSwordWeaponIcon03UISprite 									||
			null == m_GiantSwordWeaponIcon04UISprite 									||
			null == m_GiantSwordWeaponIcon05UISprite 									||
			null == m_GiantSwordWeaponIcon06UISprite 									||
			null == m_GiantSwordWeaponIcon07UISprite 									||
			null == m_GiantSwordWeaponIcon08UISprite 									||
			null == m_GiantSwordWeaponIcon09UISprite 									||
			null == m_GiantSwordWeaponIcon10UISprite 									||
			null == m_GiantSwordWeaponIcon11UISprite 									||
			null == m_GiantSwordWeaponIcon12UISprite 									||
			null == m_GiantSwordWeaponIcon13UISprite 									||
			null == m_GiantSwordWeaponIcon14UISprite 									||
 			null == m_GiantSwordWeaponSaleState01UISprite								||
 			null == m_GiantSwordWeaponSaleState02UISprite								||
 			null == m_GiantSwordWeaponSaleState03UISprite								||
 			null == m_GiantSwordWeaponSaleState04UISprite								||
 			null == m_GiantSwordWeaponSaleState05UISprite								||
 			null == m_GiantSwordWeaponSaleState06UISprite								||
 			null == m_GiantSwordWeaponSaleState07UISprite								||
 			null == m_GiantSwordWeaponSaleState08UISprite								||
 			null == m_GiantSwordWeaponSaleState09UISprite								||
 			null == m_GiantSwordWeaponSaleState10UISprite								||
 			null == m_GiantSwordWeaponSaleState11UISprite								||
 			null == m_GiantSwordWeaponSaleState12UISprite								||
 			null == m_GiantSwordWeaponSaleState13UISprite								||
 			null == m_GiantSwordWeaponSaleState14UISprite								||
			null == m_GiantSwordWeaponCount01UILabel 									||
			null == m_GiantSwordWeaponCount02UILabel 									||
			null == m_GiantSwordWeaponCount03UILabel 									||
			null == m_GiantSwordWeaponCount04UILabel 									||
			null == m_GiantSwordWeaponCount05UILabel 									||
			null == m_GiantSwordWeaponCount06UILabel 									||
			null == m_GiantSwordWeaponCount07UILabel 									||
			null == m_GiantSwordWeaponCount08UILabel 									||
			null == m_GiantSwordWeaponCount09UILabel 									||
			null == m_GiantSwordWeaponCount10UILabel 									||
			null == m_GiantSwordWeaponCount11UILabel 									||
			null == m_GiantSwordWeaponCount12UILabel 									||
			null == m_GiantSwordWeaponCount13UILabel 									||
			null == m_GiantSwordWeaponCount14UILabel 									||
 			null == m_GiantSwordBuffProportionUILabel									||
 			null == m_GiantSwordBuffStateUISprite										)
		{
			Debug.LogError(strLogHead + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}

		return true;
	}

	/// <summary>
	/// 检查设定在UIConfig中的数据是否非法
	/// </summary>
	public override bool CheckData()
	{
		string strLogHead	 								= LOG_SCOPE;
		if(m_IsShowLog)
		{
			Debug.Log(strLogHead);
		}

		// Nothing is read from config here, so the data check always passes.
		return true;
	}

	/// <summary>
	/// 设置默认的UI显示状态
	/// </summary>
	public override void DefaultUI()
	{
		string strLogHead	 								= LOG_SCOPE;
		if(m_IsShowLog)
		{
			Debug.Log(strLogHead);
		}

		// Only validates the references; no default state is set afterwards.
		if (!CheckGameObject())
		{
			return;
		}
	}

	public override void DefaultParameter()
	{
	}

	/// <summary>
	/// Public entry point used by Start; calling it again redraws the whole panel, since ReflashUI
	/// resets its counters first.
	/// </summary>
	public void OnShowWeaponCollectionGiantSwordContentUI()
    {
		string strLogHead	 								= LOG_SCOPE + "OnShowWeaponCollectionGiantSwordContentUI";
		if(m_IsShowLog)
		{
			Debug.Log(strLogHead);
		}

		// Templates cannot be read until WeaponSystem reports a successful init, so the panel is
		// left as is until then.
		if(!WeaponSystem.GetInstance().IsInitSuccess())
		{
			return;
		}

		if(!IsCheckSuccess(true))
		{
			return;
		}

		ReflashUI();
	}

	/// <summary>
	/// Long-press start on the buff icon: the tip is placed at the touched object's position plus
	/// m_Offset and reads "&lt;buff name&gt; &lt;buff effect&gt;" for this weapon type.
	/// </summary>
	public void OnPressStartBuffIconButton(GameObject TouchObj)
	{
		string strLogHead	 								= LOG_SCOPE + "OnPressStartBuffIconButton, ";
		if(m_IsShowLog)
		{
			// TouchObj.name is only read when logging is on.
			Debug.Log(strLogHead + "TouchObj:" + TouchObj.name);
		}

		if(!IsCheckSuccess(true))
		{
			return;
		}

		TipUIRequest TipUIRequestTemp 						= new TipUIRequest();
        TipUIRequestTemp.F_Position 						= TouchObj.transform.position;
        TipUIRequestTemp.F_Offset 							= m_Offset;

		TipUIRequestTemp.F_Content 							= WeaponSystem.GetInstance().GetBuffName(m_WeaponType 				) +
									  						  " " +
															  WeaponSystem.GetInstance().GetBuffEffectSting(m_WeaponType		);

		// The shared tip UI stays visible until OnPressEndBuffIconButton hides it.
		Main.GetInstance().m_TipUI.OnShowTipUI(TipUIRequestTemp);
	}

	public void OnPressEndBuffIconButton()
	{
		string strLogHead	 								= LOG_SCOPE + "OnPressEndBuffIconButton, ";
		if(m_IsShowLog)
		{
			Debug.Log(strLogHead);
		}

		if(!IsCheckSuccess(true))
		{
			return;
		}

		Main.GetInstance().m_TipUI.OnHideTipUI();
	}

	/// <summary>
	/// Clicking the buff icon has two paths: with no ArmsBuff record for the template's ID, it
	/// opens the reward UI carrying a request to turn the buff on; with a record, it flips the
	/// record's Flag and sends the request directly.
	/// </summary>
	public void OnClicBuffIconUIButton()
	{
		string strLogHead	 								= LOG_SCOPE + "OnClicBuffIconUIButton, ";
		if(m_IsShowLog)
		{
			Debug.Log(strLogHead);
		}

		if(!IsCheckSuccess(true))
		{
			return;
		}

		WeaponBuffTemplate WeaponBuffTemplateTemp			= WeaponSystem.GetInstance().GetWeaponBuffTemplate(m_WeaponType, 99);

		// The reward UI shows the buff as a reward of quantity 1.
		int NumberTemp										= 1;

		string strNameTemp									= WeaponSystem.GetInstance().GetBuffName(m_WeaponType);

		string strIconTemp									= WeaponBuffTemplateTemp.BuffInco;

		EBuffFlag EBuffFlagTemp								= EBuffFlag.EBF_ON;

		APIResult.ArmsBuff ArmsBuffTemp						= GameClient.GetGameClient().FindArmsBuffByList(WeaponBuffTemplateTemp.ID);

		if(null == ArmsBuffTemp)
		{
			EBuffFlagTemp									= EBuffFlag.EBF_ON;

			// Template ID and flag are cast to int for the web request.
			CollectBuffWebClientRequest WebClientRequestTemp= new CollectBuffWebClientRequest((int)WeaponBuffTemplateTemp.ID, (int)EBuffFlagTemp);

			WeaponRewardUIRequest RequestTemp               = new WeaponRewardUIRequest(WeaponRewardUIRequest.Type.ET_BUFF, strNameTemp, strIconTemp, NumberTemp);

			RequestTemp.CallBackGameObject					= WeaponCollectionStage.GetInstance().m_WeaponCollectionUI.gameObject;
			// The callback is found by this name on m_WeaponCollectionUI's GameObject, so renaming
			// OnCollectBuffAPI there would break it without a compile error.
			RequestTemp.CallbackFunctionName				= "OnCollectBuffAPI";
			RequestTemp.Msg 								= WebClientRequestTemp;
			
			WeaponCollectionStage.GetInstance().m_WeaponRewardUI.OnShowWeaponRewardUI(RequestTemp);
		}
		else
		{
			// Flag 0 becomes 1 and any other value becomes 0; the local record is changed before
			// the request is sent.
			if(ArmsBuffTemp.Flag == 0)
			{
				ArmsBuffTemp.Flag							= 1;
			}
			else
			{
				ArmsBuffTemp.Flag							= 0;
			}

			CollectBuffWebClientRequest WebClientRequestTemp= new CollectBuffWebClientRequest((int)ArmsBuffTemp.Id, (int)ArmsBuffTemp.Flag);
			// Sent without going through the reward UI.
			WeaponCollectionStage.GetInstance().m_WeaponCollectionUI.OnCollectBuffAPI(WebClientRequestTemp);
		}
	}

	/// <summary>
	/// Clicking a weapon icon finds the slot from the touched object's name, then shows weapon info
	/// or the sell UI.
	/// </summary>
	public void OnClickWeaponIconUIButton()
	{
		string strLogHead	 								= LOG_SCOPE + "OnClickWeaponIconUIButton, ";
		if(m_IsShowLog)
		{
			Debug.Log(strLogHead);
		}

		if(!IsCheckSuccess(true))
		{
			return;
		}

		uint 		NonWeaponTemplateID 					= 0;
 	 	bool 		NonWeaponWeaponIsOnSell  				= false;

		// Names are tested in order "01" to "10" and the first match wins; slot "01" maps to
		// second argument 2 and "10" to 11, the same mapping ReflashUI uses. If no name matches,
		// the ID stays 0 and is looked up as is.
		if(UICamera.currentTouch.current.name.Contains("01"))
		{
			NonWeaponTemplateID 							= WeaponSystem.GetInstance().GetWeaponTemplate(m_WeaponType, 2, 0, 0).ID;
		}
		else if(UICamera.currentTouch.current.name.Contains("02"))
		{
			NonWeaponTemplateID 							= WeaponSystem.GetInstance().GetWeaponTemplate(m_WeaponType, 3, 0, 0).ID;
		}
		else if(UICamera.currentTouch.current.name.Contains("03"))
		{
			NonWeaponTemplateID 							= WeaponSystem.GetInstance().GetWeaponTemplate(m_WeaponType, 4, 0, 0).ID;
		}
		else if(UICamera.currentTouch.current.name.Contains("04"))
		{
			NonWeaponTemplateID 							= WeaponSystem.GetInstance().GetWeaponTemplate(m_WeaponType, 5, 0, 0).ID;
		}
		else if(UICamera.currentTouch.current.name.Contains("05"))
		{
			NonWeaponTemplateID 							= WeaponSystem.GetInstance().GetWeaponTemplate(m_WeaponType, 6, 0, 0).ID;
		}
		else if(UICamera.currentTouch.current.name.Contains("06"))
		{
			NonWeaponTemplateID 							= WeaponSystem.GetInstance().GetWeaponTemplate(m_WeaponType, 7, 0, 0).ID;
		}
		else if(UICamera.currentTouch.current.name.Contains("07"))
		{
			NonWeaponTemplateID 							= WeaponSystem.GetInstance().GetWeaponTemplate(m_WeaponType, 8, 0, 0).ID;
		}
		else if(UICamera.currentTouch.current.name.Contains("08"))
		{
			NonWeaponTemplateID 							= WeaponSystem.GetInstance().GetWeaponTemplate(m_WeaponType, 9, 0, 0).ID;
		}
		else if(UICamera.currentTouch.current.name.Contains("09"))
		{
			NonWeaponTemplateID 							= WeaponSystem.GetInstance().GetWeaponTemplate(m_WeaponType, 10, 0, 0).ID;
		}
		else if(UICamera.currentTouch.current.name.Contains("10"))
		{
			NonWeaponTemplateID 							= WeaponSystem.GetInstance().GetWeaponTemplate(m_WeaponType, 11, 0, 0).ID;
		}

		APIResult.ArmCollect ArmCollectTemp         		= GameClient.GetGameClient().FindArmCollectByList(NonWeaponTemplateID);

		// Weapons not in the collection list react to the click with nothing.
		if(null == ArmCollectTemp)
		{
			return;
		}

		// In EM_SELECT_WEAPON mode the click only shows info; in any other mode it goes to the
		// sale path.
		if(WeaponCollectionStage.GetInstance().m_Mode == WeaponCollectionStage.EMode.EM_SELECT_WEAPON)
		{
			WeaponCollectionStage.GetInstance().m_WeaponInfoUI.OnShowWeaponInfoUI(NonWeaponTemplateID);
		}
		else
		{
			// The sell UI opens only when there is no hang-sell entry, so a weapon already on sale
			// does nothing on click, and the request is always built with false.
			APIResult.HangSellArm ArmCollectSell         	= GameClient.GetGameClient().FindHangSellArmByList(NonWeaponTemplateID);
			if(null != ArmCollectSell)
			{
				NonWeaponWeaponIsOnSell 					= true;
			}

			if(!NonWeaponWeaponIsOnSell)
			{
				APIResult.ArmCollect Msg 					= GameClient.GetGameClient().FindArmCollectByList(NonWeaponTemplateID);
				WeaponSellUIRequest SellRequest     		= new WeaponSellUIRequest(NonWeaponWeaponIsOnSell, Msg.Num, (uint)Msg.Id);
				WeaponCollectionStage.GetInstance().m_WeaponSellUI.OnShowWeaponSellUI(SellRequest);
			}
		}
	}
	#region private
	/// <summary>
	/// Redraws the buff icon, all fourteen slots, the proportion label and the buff state; the
	/// counters must be reset before the ReflashIcon calls and read only after all of them.
	/// </summary>
	private void ReflashUI()
	{
		string strLogHead	 								= LOG_SCOPE;
		if(m_IsShowLog)
		{
			Debug.Log(strLogHead);
		}

		// Without this reset, every redraw would add to the previous totals.
		m_NowBuffProportion									= 0;
		m_MaxBuffProportion									= 0;
		WeaponBuffTemplate WeaponBuffTemplateTemp			= WeaponSystem.GetInstance().GetWeaponBuffTemplate(m_WeaponType, 99);
		UIHelper.ChangePicAndMakePixelPerfect(m_GiantSwordBuffIconUISprite, 	WeaponBuffTemplateTemp.BuffInco, true);


		// Slot N (01 to 10) gets the template with second argument N+1; each non-null template
		// raises m_MaxBuffProportion.
		ReflashIcon(WeaponSystem.GetInstance().GetWeaponTemplate(m_WeaponType, 2, 0, 0), 	m_GiantSwordWeaponIcon01UISprite, m_GiantSwordWeaponCount01UILabel, m_GiantSwordWeaponSaleState01UISprite);
		ReflashIcon(WeaponSystem.GetInstance().GetWeaponTemplate(m_WeaponType, 3, 0, 0), 	m_GiantSwordWeaponIcon02UISprite, m_GiantSwordWeaponCount02UILabel, m_GiantSwordWeaponSaleState02UISprite);
		ReflashIcon(WeaponSystem.GetInstance().GetWeaponTemplate(m_WeaponType, 4, 0, 0), 	m_GiantSwordWeaponIcon03UISprite, m_GiantSwordWeaponCount03UILabel, m_GiantSwordWeaponSaleState03UISprite);
		ReflashIcon(WeaponSystem.GetInstance().GetWeaponTemplate(m_WeaponType, 5, 0, 0), 	m_GiantSwordWeaponIcon04UISprite, m_GiantSwordWeaponCount04UILabel, m_GiantSwordWeaponSaleState04UISprite);
		ReflashIcon(WeaponSystem.GetInstance().GetWeaponTemplate(m_WeaponType, 6, 0, 0), 	m_GiantSwordWeaponIcon05UISprite, m_GiantSwordWeaponCount05UILabel, m_GiantSwordWeaponSaleState05UISprite);
		ReflashIcon(WeaponSystem.GetInstance().GetWeaponTemplate(m_WeaponType, 7, 0, 0), 	m_GiantSwordWeaponIcon06UISprite, m_GiantSwordWeaponCount06UILabel, m_GiantSwordWeaponSaleState06UISprite);
		ReflashIcon(WeaponSystem.GetInstance().GetWeaponTemplate(m_WeaponType, 8, 0, 0), 	m_GiantSwordWeaponIcon07UISprite, m_GiantSwordWeaponCount07UILabel, m_GiantSwordWeaponSaleState07UISprite);
		ReflashIcon(WeaponSystem.GetInstance().GetWeaponTemplate(m_WeaponType, 9, 0, 0), 	m_GiantSwordWeaponIcon08UISprite, m_GiantSwordWeaponCount08UILabel, m_GiantSwordWeaponSaleState08UISprite);
		ReflashIcon(WeaponSystem.GetInstance().GetWeaponTemplate(m_WeaponType, 10, 0, 0), 	m_GiantSwordWeaponIcon09UISprite, m_GiantSwordWeaponCount09UILabel, m_GiantSwordWeaponSaleState09UISprite);
		ReflashIcon(WeaponSystem.GetInstance().GetWeaponTemplate(m_WeaponType, 11, 0, 0), 	m_GiantSwordWeaponIcon10UISprite, m_GiantSwordWeaponCount10UILabel, m_GiantSwordWeaponSaleState10UISprite);

		// Slots 11 to 14 get no template: they show the placeholder, are disabled and count toward
		// neither total.
		ReflashIcon(null,																	m_GiantSwordWeaponIcon11UISprite, m_GiantSwordWeaponCount11UILabel, m_GiantSwordWeaponSaleState11UISprite);
		ReflashIcon(null,																	m_GiantSwordWeaponIcon12UISprite, m_GiantSwordWeaponCount12UILabel, m_GiantSwordWeaponSaleState12UISprite);
		ReflashIcon(null,																	m_GiantSwordWeaponIcon13UISprite, m_GiantSwordWeaponCount13UILabel, m_GiantSwordWeaponSaleState13UISprite);
		ReflashIcon(null,																	m_GiantSwordWeaponIcon14UISprite, m_GiantSwordWeaponCount14UILabel, m_GiantSwordWeaponSaleState14UISprite);

		// For example, 10 templates found and 6 collected gives "6/10".
		m_GiantSwordBuffProportionUILabel.text				= m_NowBuffProportion + "/" + m_MaxBuffProportion;
		
		// The icon is enabled and the state sprite shown first; only EBF_NULL then clears the
		// picture and disables the icon, and a flag not listed in the switch leaves the previous
		// picture.
		UIHelper.EnableLongPressButtonEventDelegateAndColor(m_GiantSwordBuffIconUISprite.gameObject, true);
		m_GiantSwordBuffStateUISprite.enabled				= true;
		EBuffFlag EBuffFlagTemp								= WeaponSystem.GetInstance().GetBuffState(WeaponBuffTemplateTemp.ID);
		switch(EBuffFlagTemp)
		{
			case EBuffFlag.EBF_CAN_BE_ON:
			UIHelper.ChangePicAndMakePixelPerfect(m_GiantSwordBuffStateUISprite, "Collect007", true);
			break;
			case EBuffFlag.EBF_NULL:
			UIHelper.ChangePicAndMakePixelPerfect(m_GiantSwordBuffStateUISprite, string.Empty, true);
			UIHelper.EnableLongPressButtonEventDelegateAndColor(m_GiantSwordBuffIconUISprite.gameObject, false);
			break;
			case EBuffFlag.EBF_OFF:
			UIHelper.ChangePicAndMakePixelPerfect(m_GiantSwordBuffStateUISprite, "Collect008", true);
			break;
			case EBuffFlag.EBF_ON:
			UIHelper.ChangePicAndMakePixelPerfect(m_GiantSwordBuffStateUISprite, "Collect006", true);
			break;
		}

		return;
	}

	/// <summary>
	/// Fills one slot in one of three ways: placeholder for no template, placeholder but counted in
	/// the maximum for an uncollected weapon, and picture, count and sale state for a collected
	/// weapon.
	/// </summary>
	private void ReflashIcon(WeaponTemplate WeaponTemp, UISprite IconUISprite, UILabel CountUILabel,UISprite SaleStateUISprite)
	{
		// No template: disabled placeholder, hidden sale state, empty count, and neither counter
		// changes.
		if(null == WeaponTemp)
		{
			UIHelper.EnableUIButton(IconUISprite.gameObject, false);
			UIHelper.ChangePicAndMakePixelPerfect(IconUISprite, "CollectWJ00", true);
			SaleStateUISprite.gameObject.SetActive(false);
			CountUILabel.text								= string.Empty;
			return;
		}

		// Counted in the denominator before the collection lookup, so uncollected weapons still
		// raise the maximum.
		m_MaxBuffProportion++;
		// Looked up by the template's ID; a null result means the weapon is not collected.
		APIResult.ArmCollect ArmCollectTemp					= GameClient.GetGameClient().FindArmCollectByList(WeaponTemp.ID);
		if(null == ArmCollectTemp)
		{
			UIHelper.EnableUIButton(IconUISprite.gameObject, false);
			UIHelper.ChangePicAndMakePixelPerfect(IconUISprite, "CollectWJ00", true);
			SaleStateUISprite.gameObject.SetActive(false);
			CountUILabel.text								= string.Empty;
			return;
		}

		// Activated here, then hidden again below when there is no hang-sell entry.
		SaleStateUISprite.gameObject.SetActive(true);
		APIResult.HangSellArm HangSellArmTemp				= GameClient.GetGameClient().FindHangSellArmByList(WeaponTemp.ID);
		if(null != HangSellArmTemp)
		{
			// Num 0 and any other Num pick between two different sale pictures.
			if(HangSellArmTemp.Num == 0)
			{
				UIHelper.ChangePicAndMakePixelPerfect(SaleStateUISprite, "Collect021", true);
			}
			else
			{
				UIHelper.ChangePicAndMakePixelPerfect(SaleStateUISprite, "Collect020", true);
			}
		}
		else
		{
			SaleStateUISprite.gameObject.SetActive(false);
		}

		UIHelper.ChangePicAndMakePixelPerfect(IconUISprite, 	WeaponTemp.ColArmPic, true);
		// Only collected icons get their long-press delegate enabled here.
		UIHelper.EnableLongPressButtonEventDelegate(IconUISprite.gameObject, true);

		UIHelper.ChangePicAndMakePixelPerfect(IconUISprite, 	WeaponTemp.ColArmPic, true);
		CountUILabel.text									= ArmCollectTemp.Num.ToString();
		
		// Raised only for collected weapons, so it never exceeds m_MaxBuffProportion.
		m_NowBuffProportion++;
	}
	#endregion
}
