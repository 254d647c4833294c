/*
 * Shows every row of the QA table as one scrolling text. OnShowQAUI passes IsCheckSuccess, shows
 * the root through ShowHideUI and then rebuilds the text, so table rows are read fresh on each
 * open. The close button and the back key, polled in Update, both end in OnHideQAUI. DefaultUI
 * only clears the label, which stays empty until the first open.
 */
using System.Collections.Generic;
using EntityLibrary;
using Peldevio;
using UnityEngine;

/**
 * QAUI
 */
public class QAUI : QuamezoRootUI
{
	#region-- const/static variable define --
	public const string LOG_SCOPE = "QAUI:";
	#endregion

	#region-- static variable define --
	private static bool m_IsShowLog = false;
	#endregion

	#region-- define variable --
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

		// Both references are set in the scene. A missing one logs an error and returns false, and
		// DefaultUI then stops before it touches the label.
		if (!m_ContentUILabel || !m_UIScrollView)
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

		m_ContentUILabel.text = string.Empty;
	}
	/**
	 * 設定參數
	 */
	public override void DefaultParameter()
	{
	}
	#endregion

	#region-- public function --
	public void OnShowQAUI()
	{
		string str = "QAUI:OnShowQAUI, ";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		if (!IsCheckSuccess(true)) return;

        ShowHideUI(true);
		// The text is built only after the root is shown, and it is rebuilt in full on every open.
		ReflashUI();
	}

	public void OnHideQAUI()
	{
		string str = "QAUI:OnHideQAUI, ";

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
		string str = "QAUI:OnClickCloseWindowUIButton, ";

		if (m_IsShowLog)
		{
			Debug.Log(str);
		}

		if (!IsCheckSuccess(true)) return;

		OnHideQAUI();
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

		// Every row of the table is one question: its Title, then its Context as the answer, with
		// an empty line between rows. Rows are listed in table order.
		string sContent = string.Empty;
		// Rows come in the container's enumeration order. An empty table leaves the label empty
		// and adds no separators.
		foreach (KeyValuePair<TableKey, QATemplate> kvp in TableManager.GetQATemplateTable().m_Container)
		{
			if (sContent != string.Empty)
			{
				sContent += "\n\n";
			}
			sContent += kvp.Value.Title + "\n" + kvp.Value.Context;
		}
		m_ContentUILabel.text = sContent;
		// The list goes back to the top on every open.
		m_UIScrollView.ResetPosition();
	}

	/**
	 * 處理虛擬 back key
	 */
	private void _HandleVirtualBackKey()
	{
		string str = "QAUI:_HandleVirtualBackKey:";

		// Returns unless the back key was pressed this frame and this screen is the top open UI of
		// the current stage.
		if (!QuamezoHelper.IsUIAcceptVirtualBackBtn(this)) return;

		if (m_IsShowLog)
		{
			Debug.Log(str + "press");
		}

		OnClickCloseWindowUIButton();
	}
	#endregion
}
