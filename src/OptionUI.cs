using UnityEngine;

/**
 * OptionUI
 */
public class OptionUI : QuamezoRootUI
{
	#region-- const/static variable define --
	public const string LOG_SCOPE = "OptionUI:";
	#endregion

	#region-- static variable define --
	private static bool m_IsShowLog = false;
	#endregion

	#region-- UI virtual function --
	void Start()
	{
	}

	void Update()
	{
		_HandleVirtualBackKey();
	}

	/**
	 * UI InitByAwake
	 */
	public override void InitByAwake()
	{
	}

	/**
	 * 檢查 GameObject 函式
	 */
	public override bool CheckGameObject()
	{
		string str = LOG_SCOPE;

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		return true;
	}
	/**
	 * 檢查資料
	 */
	public override bool CheckData()
	{
		string str = LOG_SCOPE;

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		return true;
	}
	/**
	 * 設定畫面
	 */
	public override void DefaultUI()
	{
		string str = LOG_SCOPE;
		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		if (!CheckGameObject()) return;
	}
	/**
	 * 設定參數
	 */
	public override void DefaultParameter()
	{
	}
	#endregion

	#region-- public function --
	public void OnShowOptionUI()
	{
		string str = "OptionUI:OnShowOptionUI, ";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		if (!IsCheckSuccess(true)) return;

        ShowHideUI(true);
	}

	public void OnHideOptionUI()
	{
		string str = "OptionUI:OnHideOptionUI, ";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		if (!IsCheckSuccess(true)) return;

        ShowHideUI(false);
	}

	/**
	 * 系統設定
	 */
	public void OnClickSystemSettingsUIButton()
	{
		string str = "OptionUI:OnClickSystemSettingsUIButton, ";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		if (!IsCheckSuccess(true)) return;

		// The option menu stays open under the opened screen: those screens only hide themselves
		// on close, so the player comes back to this menu.
		TownStage.GetInstance().m_SystemSettingsUI.OnShowSystemSettingsUI();
	}

	/**
	 * 問與答
	 */
	public void OnClickQAUIButton()
	{
		string str = "OptionUI:OnClickQAUIButton, ";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		if (!IsCheckSuccess(true)) return;

		TownStage.GetInstance().m_QAUI.OnShowQAUI();
	}

	/**
	 * 服務條款
	 */
	public void OnClickTreatyUIButton()
	{
		string str = "OptionUI:OnClickTreatyUIButton, ";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		if (!IsCheckSuccess(true)) return;

		TownStage.GetInstance().m_TreatyUI.OnShowTreatyUI();
	}

	/**
	 * 關閉視窗
	 */
	public void OnClickCloseWindowUIButton()
	{
		string str = "OptionUI:OnClickCloseWindowUIButton, ";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		if (!IsCheckSuccess(true)) return;

		OnHideOptionUI();
	}
	#endregion

	#region-- internal function --
	/**
	 * 處理虛擬 back key
	 */
	private void _HandleVirtualBackKey()
	{
		string str = "OptionUI:_HandleVirtualBackKey:";

		// The screens opened from this menu come before it in the town's back key order, so the
		// key closes them first and this menu only when it is on top.
		if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this)) return;

		if (m_IsShowLog)
		{
			Debug.Log(str + "press");
		}

		OnClickCloseWindowUIButton();
	}
	#endregion
}
