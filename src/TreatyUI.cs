/*
 * Shows a terms-of-service window whose title and body are filled from TableManager templates each
 * time it opens. Closing it by the close button or the virtual back key only hides it, and it
 * keeps no state between openings.
 */
using EntityLibrary;
using LitJson;
using UnityEngine;

/**
 * TreatyUI
 */
public class TreatyUI : QuamezoRootUI
{
	#region-- const/static variable define --
	public const string LOG_SCOPE = "TreatyUI:";
	#endregion

	#region-- static variable define --
	private static bool m_IsShowLog = false;
	#endregion

	#region-- define variable --
	public UILabel m_TitleUILabel;
	public UILabel m_ContentUILabel;
	public UIScrollView m_UIScrollView;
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

		// All three widget references must be assigned, otherwise DefaultUI leaves the labels
		// untouched.
		if (!m_TitleUILabel || !m_ContentUILabel || !m_UIScrollView)
		{
			Debug.LogError(str + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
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

		// The labels stay empty until ReflashUI fills them when the window is shown.
		m_TitleUILabel.text = string.Empty;
		m_ContentUILabel.text = string.Empty;
	}
	/**
	 * 設定參數
	 */
	public override void DefaultParameter()
	{
	}
	#endregion

	#region-- handle API send fail eror code virtual function --
	#endregion

	#region-- public function --
	public void OnShowTreatyUI()
	{
		string str = "TreatyUI:OnShowTreatyUI, ";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		if (!IsCheckSuccess(true)) return;

        ShowHideUI(true);
		ReflashUI();
	}

	public void OnHideTreatyUI()
    {
		string str = "TreatyUI:OnHideTreatyUI, ";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		if (!IsCheckSuccess(true)) return;

        ShowHideUI(false);
	}

	/**
	 * 關閉視窗
	 */
	public void OnClickCloseWindowUIButton()
	{
		string str = "TreatyUI:OnClickCloseWindowUIButton, ";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		if (!IsCheckSuccess(true)) return;

		OnHideTreatyUI();
	}
	#endregion

	#region-- internal function --
	/**
	 * 更新資料
	 */
	private void ReflashUI()
	{
		string str = LOG_SCOPE;
		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		// Template 2 supplies the title and template 1 the body text.
		m_TitleUILabel.text = TableManager.GetTernsOfServicesTemplate(2).Context;
		m_ContentUILabel.text = TableManager.GetTernsOfServicesTemplate(1).Context;
		// Scrolls back to the top on each opening and hides the vertical scrollbar by zeroing its
		// alpha.
		m_UIScrollView.ResetPosition();
        m_UIScrollView.verticalScrollBar.alpha = 0;
	}

	/**
	 * 處理虛擬 back key
	 */
	private void _HandleVirtualBackKey()
	{
		string str = "TreatyUI:_HandleVirtualBackKey:";

		// A back press counts only when QuamezoHelper accepts it for this UI; it then closes the
		// window like the close button.
		if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this)) return;

		if (m_IsShowLog)
		{
			Debug.Log(str + "press");
		}

		OnClickCloseWindowUIButton();
	}
	#endregion
}
