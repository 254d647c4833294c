/*
 * Shows a reward panel for a buff or an item described by a WeaponRewardUIRequest.
 * OnShowWeaponRewardUI stores the request and, when the checks pass, opens the panel and fills the
 * icon, name and count. OK can forward the request's Msg to a GameObject by SendMessage before
 * hiding the panel. Close, and the virtual back key polled in Update, hide it without that
 * callback. DefaultParameter clears the stored request.
 */
using System;
using UnityEngine;
using EntityLibrary;

/// <summary>
/// Carries what to display plus an optional SendMessage callback. The constructor sets only the
/// display fields, so a caller that wants a callback assigns CallBackGameObject,
/// CallbackFunctionName and Msg afterwards.
/// </summary>
public class WeaponRewardUIRequest
{
	// 類型
	public enum Type
	{
		ET_BUFF, // BUFF
		ET_ITEM, // 道具
	}

	// 內容類型
	public WeaponRewardUIRequest.Type RewardType;
	// 名稱
	public string Name = string.Empty;
	// 圖片
	public string Pic = string.Empty;
	// 獎勵數量
	public int RewardCount;
	// 回呼
	public string CallbackFunctionName = string.Empty;
	// 性通知物件
	public GameObject CallBackGameObject;
	// 訊息
	public object Msg;

	public WeaponRewardUIRequest(WeaponRewardUIRequest.Type F_RewardType,string F_Name,string F_Pic,int F_RewardCount)
	{
		RewardType = F_RewardType;
		Name = F_Name;
		Pic = F_Pic;
		RewardCount = F_RewardCount;
	}
}

/// <summary>
/// 武器獎勵
/// </summary>
public class WeaponRewardUI : QuamezoRootUI
{
	public const string LOG_SCOPE = "WeaponRewardUI:";

	private WeaponRewardUIRequest m_WeaponRewardUIRequest;

	// 材料圖片
	public UISprite m_MaterialIconUISprite;
	// 材料BUFF圖片
	public UISprite m_MaterialBuffIconUISprite;
	// 材料名稱
	public UILabel m_MaterialNameUILabel;
	// 獎勵數量
	public UILabel m_MaterialCountUILabel;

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
		string _ErrorMessage = "WeaponRewardUI:CheckGameObject:";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		if (null == m_MaterialNameUILabel ||
			null == m_MaterialCountUILabel ||
			null == m_MaterialIconUISprite ||
			null == m_MaterialBuffIconUISprite)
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
		string _ErrorMessage = "WeaponRewardUI:CheckData:";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		// Fails while no request is stored, which is why OnShowWeaponRewardUI assigns the request
		// before running its checks.
		if (m_WeaponRewardUIRequest == null)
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
		string _ErrorMessage = "WeaponRewardUI:DefaultUI:";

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
		m_WeaponRewardUIRequest = null;
	}

	/// <summary>
	/// 顯示
	/// </summary>
	public void OnShowWeaponRewardUI(WeaponRewardUIRequest Msg)
	{
		string _ErrorMessage = "WeaponRewardUI:OnShowWeaponRewardUI, ";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		// Stored before IsCheckSuccess so that CheckData sees the new request.
		m_WeaponRewardUIRequest = Msg;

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
	public void OnHideWeaponRewardUI()
	{
		string _ErrorMessage = "WeaponRewardUI:OnHideWeaponRewardUI, ";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		this.ShowHideUI(false);
	}

	/// <summary>
	/// 按下ＯＫ
	/// </summary>
	public void OnClickOKUIButton()
	{
		string _ErrorMessage = "WeaponRewardUI:OnClickOKUIButton:";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		if (this.IsCheckSuccess(true) == false)
		{
			return;
		}

		// CallbackFunctionName defaults to string.Empty, so a request with no name or no target
		// skips the callback and only hides the panel.
		if (m_WeaponRewardUIRequest != null && m_WeaponRewardUIRequest.CallBackGameObject != null && m_WeaponRewardUIRequest.CallbackFunctionName != string.Empty)
		{
			m_WeaponRewardUIRequest.CallBackGameObject.SendMessage(m_WeaponRewardUIRequest.CallbackFunctionName, m_WeaponRewardUIRequest.Msg);
		}

		this.OnHideWeaponRewardUI();
	}

	/// <summary>
	/// 按下關閉
	/// </summary>
	public void OnClickCloseUIButton()
	{
		string _ErrorMessage = "WeaponRewardUI:OnClickCloseUIButton:";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		if (this.IsCheckSuccess(true) == false)
		{
			return;
		}

		this.OnHideWeaponRewardUI();
	}

	private void _HandleVirtualBackKey()
	{
		string _ErrorMessage = "WeaponRewardUI:_HandleVirtualBackKey:";

		if (false == QuamezoHelper.IsUIAcceptVirtualBackBtn(this))
		{
			return;
		}

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage + "press");
		}

		// The back key maps to Close, so it never triggers the OK callback.
		this.OnClickCloseUIButton();
	}

	private void ReflashUI()
	{
		string _ErrorMessage = "WeaponRewardUI:ReflashUI:";

		if (m_IsShowLog == true)
		{
			Debug.Log(_ErrorMessage);
		}

		// Buffs show the buff icon and a blank count. Any other type (ET_ITEM) shows the item icon
		// with RewardCount as text; for example, 3 gives "3".
		if (m_WeaponRewardUIRequest.RewardType == WeaponRewardUIRequest.Type.ET_BUFF)
		{
			m_MaterialIconUISprite.gameObject.SetActive(false);
			m_MaterialBuffIconUISprite.gameObject.SetActive(true);
			UIHelper.ChangePicAndMakePixelPerfect(m_MaterialBuffIconUISprite, m_WeaponRewardUIRequest.Pic, true);
			m_MaterialCountUILabel.text = string.Empty;

		}
		else
		{
			m_MaterialIconUISprite.gameObject.SetActive(true);
			m_MaterialBuffIconUISprite.gameObject.SetActive(false);
			UIHelper.ChangePicAndMakePixelPerfect(m_MaterialIconUISprite, m_WeaponRewardUIRequest.Pic, true);
			m_MaterialCountUILabel.text = m_WeaponRewardUIRequest.RewardCount.ToString();
		}

		// The name is shown the same way for both types.
		m_MaterialNameUILabel.text = m_WeaponRewardUIRequest.Name;
	}
}
