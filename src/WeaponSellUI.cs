/*
 * Drives a panel for putting an owned weapon up for sale, paid with either gold or HP.
 * OnShowWeaponSellUI stores a WeaponSellUIRequest. ReflashUI then reads the weapon template, fills
 * the labels and, through ReflashSellUI, caches each currency's cost and output count in the m_Gem
 * and m_HP fields. The HP and gem buttons check ownership and rack space and build an
 * AddSellWebClientRequest from those cached values. OnAddSellAPI checks the balance and sends the
 * request through GameClient, and the reply arrives by name at OnAddSellAPISuccess or
 * OnAddSellAPIFail. Both buttons hide the panel at once, without waiting for the reply.
 */
using System;
using UnityEngine;
using EntityLibrary;

/// <summary>
/// IsSelling picks the remove-button layout; CanBeUseWeapomCount chooses between the sale and stock
/// text and is also displayed as is.
/// </summary>
public class WeaponSellUIRequest
{
	/// <summary>
	/// 是否正在出售
	/// </summary>
	public bool IsSelling;
	/// <summary>
	/// 還可裝備數量
	/// </summary>
	public int CanBeUseWeapomCount;
	/// <summary>
	/// 武器ＩＤ
	/// </summary>
	public uint WeapomID;

	public WeaponSellUIRequest(bool F_IsSelling,int F_CanBeUseWeapomCount,uint F_WeapomID)
	{
		IsSelling = F_IsSelling;
		CanBeUseWeapomCount = F_CanBeUseWeapomCount;
		WeapomID = F_WeapomID;
	}
}

public class WeaponSellUI : QuamezoRootUI
{
	public const string LOG_SCOPE = "WeaponSellUI:";

	/// <summary>
	/// Set by OnShowWeaponSellUI before its checks; CheckData fails while it is null. The cost and
	/// output fields below are filled only by ReflashSellUI, from this request's weapon template.
	/// </summary>
	private WeaponSellUIRequest m_WeaponSellUIRequest;

	// 寶石需求數量
	private int m_GemNeedValue = 0;
	// HP需求數量
	private int m_HPNeedValue = 0;
	// 寶石獲得武器數量
	private int m_GemOutputWeaponCount = 0;
	// HP獲得武器數量
	private int m_HPOutputWeaponCount = 0;

	private const string AddSellAPIFunctionName = "OnAddSellAPI";
	/// <summary>
	/// The request calls back by these method names on this GameObject, so they must match
	/// OnAddSellAPISuccess and OnAddSellAPIFail.
	/// </summary>
	private const string AddSellAPISuccessFunctionName = "OnAddSellAPISuccess";
	private const string AddSellAPIFailFunctionName = "OnAddSellAPIFail";

	public UILabel m_HPNeedCountUILabel;
	public UILabel m_UseHPProduceWeaponCountCountUILabel;
	public UILabel m_GemNeedCountUILabel;
	public UILabel m_UseGemProduceWeaponCountCountUILabel;
	public UILabel m_PriceUILabel;
	public UILabel m_CanBeUseWeapomCountUILabel;
	public UILabel m_CanBeSoldUILabel;
	public UILabel m_WeaponNameUILabel;

	public ABUI2DSpriteRenderer m_WeaponBGABUI2DSpriteRenderer;
	public ABUI2DSpriteRenderer m_WeaponABUI2DSpriteRenderer;

	public UIButton m_UseHPUIButton;
	public UIButton m_UseGemUIButton;
	public UIButton m_RemoveUIButton;

	private static bool m_IsShowLog = false;

	/// <summary>
	/// 初始化
	/// </summary>
	void Start()
	{
	}

	/// <summary>
	/// 視窗顯示時
	/// </summary>
	void Update()
	{
		//虛擬實體按鍵
		this._HandleVirtualBackKey();
	}

	/// <summary>
	/// 一開始
	/// </summary>
	public override void InitByAwake()
	{
	}

	/// <summary>
	/// 檢查遊戲物件
	/// </summary>
	public override bool CheckGameObject()
	{
		string _ErrorMessage = "WeaponSellUI:CheckGameObject:";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		if (null == m_HPNeedCountUILabel ||
			null == m_UseHPProduceWeaponCountCountUILabel ||
			null == m_GemNeedCountUILabel ||
			null == m_UseGemProduceWeaponCountCountUILabel ||
			null == m_PriceUILabel ||
			null == m_CanBeUseWeapomCountUILabel ||
			null == m_CanBeSoldUILabel ||
			null == m_WeaponNameUILabel ||
			null == m_WeaponBGABUI2DSpriteRenderer ||
			null == m_WeaponABUI2DSpriteRenderer ||
			null == m_UseHPUIButton ||
			null == m_UseGemUIButton ||
			null == m_RemoveUIButton)
		{
			Debug.LogError(_ErrorMessage + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}

		return true;
	}

	/// <summary>
	/// 檢查資料
	/// </summary>
	public override bool CheckData()
	{
		string _ErrorMessage = "WeaponSellUI:CheckData:";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		if (m_WeaponSellUIRequest == null)
		{
			Debug.LogError(_ErrorMessage + "Data == null");
			return false;
		}

		return true;
	}

	/// <summary>
	/// 讓ＵＩ回到預設狀態
	/// </summary>
	public override void DefaultUI()
	{
		string _ErrorMessage = "WeaponSellUI:DefaultUI:";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		if (this.CheckGameObject() == false)
		{
			return;
		}
	}

	/// <summary>
	/// 讓參數回到預設
	/// </summary>
	public override void DefaultParameter()
	{
		// Also zeroes the cached costs and outputs, so a currency that ReflashSellUI doesn't fill
		// for the next weapon sends 0 rather than the previous weapon's values.
		m_WeaponSellUIRequest = null;
		m_GemNeedValue = 0;
		m_HPNeedValue = 0;
		m_GemOutputWeaponCount = 0;
		m_HPOutputWeaponCount = 0;
	}

	/// <summary>
	/// Opens this panel through WeaponCollectionStage's instance with a fixed request: not selling,
	/// one usable copy and a hard-coded weapon ID.
	/// </summary>
	public void ShowWeaponSellByTrain()
	{
		bool F_IsSelling = false;
		int F_CanBeUseWeapomCount = 1;
		uint F_WeapomID = 103050204;

		WeaponSellUIRequest _WeaponSellUIRequest = new WeaponSellUIRequest(F_IsSelling, F_CanBeUseWeapomCount, F_WeapomID);

		WeaponCollectionStage.GetInstance().m_WeaponSellUI.OnShowWeaponSellUI(_WeaponSellUIRequest);
	}

	/// <summary>
	/// 顯示
	/// </summary>
	public void OnShowWeaponSellUI(WeaponSellUIRequest Msg)
	{
		string _ErrorMessage = "WeaponSellUI:OnShowWeaponSellUI, ";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		m_WeaponSellUIRequest = Msg;
		if (this.IsCheckSuccess(true) == false)
		{
			return;
		}

		this.ShowHideUI(true);
		this.ReflashUI();
	}

	/// <summary>
	/// 隱藏
	/// </summary>
	public void OnHideWeaponSellUI()
	{
		string _ErrorMessage = "WeaponSellUI:OnHideWeaponSellUI, ";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		this.ShowHideUI(false);
	}

	/// <summary>
	/// 按下HP按鈕
	/// </summary>
	public void OnClickUseHPUIButton()
	{
		string _ErrorMessage = "WeaponSellUI:OnClickUseHPUIButton, ";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		if (this.IsCheckSuccess(true) == false)
		{
			return;
		}

		// Sends nothing when the weapon is not owned or the rack is full; the panel hides either
		// way.
		if (this.CheckWeaponData(m_WeaponSellUIRequest.WeapomID))
		{
			// Sell type 2 goes with the HP cost and output cached by ReflashSellUI; OnAddSellAPI
			// checks type 2 against the HP balance.
			AddSellWebClientRequest _AddSellWebClientRequest = new AddSellWebClientRequest((int)m_WeaponSellUIRequest.WeapomID, 2, m_HPNeedValue, m_HPOutputWeaponCount);
			this.OnAddSellAPI(_AddSellWebClientRequest);
		}

		OnHideWeaponSellUI();
	}

	/// <summary>
	/// 按下寶石按鈕
	/// </summary>
	public void OnClickUseGemUIButton()
	{
		string _ErrorMessage = "WeaponSellUI:OnClickUseGemUIButton, ";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		if (this.IsCheckSuccess(true) == false)
		{
			return;
		}

		if (this.CheckWeaponData(m_WeaponSellUIRequest.WeapomID))
		{
			// Sell type 1 goes with the gem fields, which ReflashSellUI fills for ESIT_GOLD costs;
			// OnAddSellAPI checks type 1 against the gold balance.
			AddSellWebClientRequest _AddSellWebClientRequest = new AddSellWebClientRequest((int)m_WeaponSellUIRequest.WeapomID, 1, m_GemNeedValue, m_GemOutputWeaponCount);
			this.OnAddSellAPI(_AddSellWebClientRequest);
		}

		OnHideWeaponSellUI();
	}

	/// <summary>
	/// 按下關閉
	/// </summary>
	public void OnClickCloseUIButton()
	{
		string _ErrorMessage = "WeaponSellUI:OnClickCloseUIButton:";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		if (this.IsCheckSuccess(true) == false)
		{
			return;
		}

		this.OnHideWeaponSellUI();
	}

	private void _HandleVirtualBackKey()
	{
		string _ErrorMessage = "WeaponSellUI:_HandleVirtualBackKey:";

		if (false == QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
		{
			return;
		}

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage + "press");
		}

		this.OnClickCloseUIButton();
	}
	#region API

	/// <summary>
	/// 武器出售API
	/// </summary>
	public void OnAddSellAPI(AddSellWebClientRequest Request)
	{
		if (m_IsShowLog == true)
		{
			Debug.Log("WeaponSellUI:OnAddSellAPI");
		}

		bool _IsOK = false;

		// Type 1 checks the ESIT_GOLD balance and type 2 the ESIT_HP balance against m_NeedValue.
		// Any other type only logs an error, and the request is not sent.
		if (Request.m_sell_type == 1)
		{
			if (QuamezoHelper.CheckItemIsEnoughAndShowErrorMsg((uint)ESpecailItemID.ESIT_GOLD, Request.m_NeedValue) == true)
			{
				_IsOK = true;
			}
		}
		else if (Request.m_sell_type == 2)
		{
			if (QuamezoHelper.CheckItemIsEnoughAndShowErrorMsg((uint)ESpecailItemID.ESIT_HP, Request.m_NeedValue) == true)
			{
				_IsOK = true;
			}
		}
		else
		{
			Debug.LogError("out of range");
		}

		// Callbacks are named by string and received on this GameObject, so renaming a handler
		// means changing its constant too.
		if (_IsOK == true)
		{
			// 回呼的Game Object
			Request.TargetGameObject = this.gameObject;
			// 成功顯示方法
			Request.SuccessCallback = WeaponSellUI.AddSellAPISuccessFunctionName;
			// 失敗顯示方法
			Request.FailCallback = WeaponSellUI.AddSellAPIFailFunctionName;
			GameClient.GetGameClient().HandleRequest(Request);
		}
	}

	/// <summary>
	/// 武器出售API成功
	/// </summary>
	/// <param name="Req">請求</param>
	public void OnAddSellAPISuccess(WebClientRequest Req)
	{
		if (m_IsShowLog == true)
		{
			Debug.Log("WeaponSellUI:OnAddSellAPISuccess");
		}

		// 強制轉型
		AddSellWebClientRequest _Request = (AddSellWebClientRequest)Req;
		// 如果成功
		if (_Request.m_Result.Result == 1)
		{
			WeaponCollectionStage.GetInstance().m_WeaponCollectionUI.OnShowWeaponCollectionUI();
		}
		else
		{
			Main.GetInstance().ShowErrorMessageBox(Req, _Request.m_Result.Result);
		}
	}

	/// <summary>
	/// 武器出售API失敗
	/// </summary>
	/// <param name="Req">請求</param>
	public void OnAddSellAPIFail(WebClientRequest Req)
	{
		// Handles a request that failed outright, as distinct from a reply with a non-1 result,
		// and shows the connection error box.
		Debug.LogError("WeaponSellUI:OnAddSellAPIFail");
		Main.GetInstance().ShowLinkErrorMessageBox();
	}

	#endregion

	/// <summary>
	/// 更新介面
	/// </summary>
	private void ReflashUI()
	{
		string _ErrorMessage = "WeaponSellUI:ReflashUI:";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		// The ID must exist in the weapon table, because the template is used without a null
		// check.
		WeaponTemplate _WeaponTemplate = TableManager.GetWeaponTemplate(m_WeaponSellUIRequest.WeapomID);

		m_WeaponABUI2DSpriteRenderer.SpriteName = _WeaponTemplate.ArmPic;
		m_WeaponBGABUI2DSpriteRenderer.SpriteName = _WeaponTemplate.TitlePic;
		m_PriceUILabel.text = _WeaponTemplate.SellPrice.ToString();
		m_CanBeUseWeapomCountUILabel.text = m_WeaponSellUIRequest.CanBeUseWeapomCount.ToString();
		m_WeaponNameUILabel.text = _WeaponTemplate.Name;

		// The bonus from WeaponSystem is added to both output counts. Example: an OutputNum1 of 3
		// with a bonus of 2 is shown, and later sent, as 5.
		int _Count = WeaponSystem.GetInstance().GetWeaponSellPlusCount();
		// Each cost slot is routed by its item ID, so slot order doesn't matter. If both slots
		// name the same currency, slot 2's values replace slot 1's.
		this.ReflashSellUI((ESpecailItemID)_WeaponTemplate.CostIdx1, _WeaponTemplate.CostNum1, _WeaponTemplate.OutputNum1 + (uint)_Count);
		this.ReflashSellUI((ESpecailItemID)_WeaponTemplate.CostIdx2, _WeaponTemplate.CostNum2, _WeaponTemplate.OutputNum2 + (uint)_Count);

		// 如果已經在出售了
		if (m_WeaponSellUIRequest.IsSelling == true)
		{
			// An item already on sale only offers removal; the HP and gem buttons are hidden.
			m_CanBeSoldUILabel.text = StringTranslator.GetText("ARM_COLLECTION_SELLING");
			m_UseHPUIButton.gameObject.SetActive(false);
			m_UseGemUIButton.gameObject.SetActive(false);
			m_RemoveUIButton.gameObject.SetActive(true);
		}
		else
		{
			m_UseHPUIButton.gameObject.SetActive(true);
			m_UseGemUIButton.gameObject.SetActive(true);
			m_RemoveUIButton.gameObject.SetActive(false);

			// A count of zero or less shows the stock text instead of the sale text.
			if (m_WeaponSellUIRequest.CanBeUseWeapomCount > 0)
			{
				m_CanBeSoldUILabel.text = StringTranslator.GetText("ARM_COLLECTION_SALE");
				m_CanBeUseWeapomCountUILabel.text = m_WeaponSellUIRequest.CanBeUseWeapomCount.ToString();
			}
			else
			{
				m_CanBeSoldUILabel.text = StringTranslator.GetText("ARM_COLLECTION_STOCK");
				m_CanBeUseWeapomCountUILabel.text = m_WeaponSellUIRequest.CanBeUseWeapomCount.ToString();
			}
		}
	}

	/// <summary>
	/// 更新出售介面
	/// </summary>
	private void ReflashSellUI(ESpecailItemID SpecailItemType, uint CostNum, uint OutputNum)
	{
		if (SpecailItemType == ESpecailItemID.ESIT_GOLD)
		{
			// The uint values are cast to int, which is the form the sell request takes them in.
			m_GemNeedValue = (int)CostNum;
			m_GemOutputWeaponCount = (int)OutputNum;
			m_GemNeedCountUILabel.text = CostNum.ToString();
			m_UseGemProduceWeaponCountCountUILabel.text = OutputNum.ToString();
		}
		else if (SpecailItemType == ESpecailItemID.ESIT_HP)
		{
			m_HPNeedValue = (int)CostNum;
			m_HPOutputWeaponCount = (int)OutputNum;
			m_HPNeedCountUILabel.text = CostNum.ToString();
			m_UseHPProduceWeaponCountCountUILabel.text = OutputNum.ToString();
		}
		else
		{
			// A cost in any other currency is only logged, and that slot's cached values are left
			// as they were.
			Debug.LogError("out of range SpecailItemType:" + SpecailItemType.ToString());
		}
	}

	/// <summary>
	/// 確認武器資料
	/// </summary>
	private bool CheckWeaponData(uint WeaponID)
	{
		APIResult.ArmCollect ForgeWeaponItem = GameClient.GetGameClient().FindArmCollectByList(WeaponID);

		// Num below 1 means there is no owned copy to sell; a message box explains and false is
		// returned.
		if (ForgeWeaponItem.Num < 1)
		{
			MessageBoxUIRequest _MessageBoxUIRequest = new MessageBoxUIRequest();
			_MessageBoxUIRequest.Content = StringTranslator.GetText("ARM_COLLECTION_NEED_WEAPON");
			Main.GetInstance().m_MessageBoxUI.OnShowMessageBoxUI(_MessageBoxUIRequest);
			return false;
		}

		// A full weapon rack also blocks selling, with its own message.
		if (GameClient.GetGameClient().IsWeaponRackFull() == true)
		{
			MessageBoxUIRequest _MessageBoxUIRequest = new MessageBoxUIRequest();
			_MessageBoxUIRequest.Content = StringTranslator.GetText("ARM_COLLECTION_RACK_FULL");
			Main.GetInstance().m_MessageBoxUI.OnShowMessageBoxUI(_MessageBoxUIRequest);
			return false;
		}

		return true;
	}
}
