/*
 * Shows one system mail row: a reward icon, the mail name and a countdown to expiry, plus a claim
 * button. OnShowMailItemTemplateUI stores the mail ID, fetches the mail from GameClient and its
 * template from TableManager, checks them with IsCheckSuccess, then fills the row through
 * ReflashUI. Update keeps the countdown running, and once the mail has expired the whole mail list
 * is redrawn through MailUI.
 */
using System;
using EntityLibrary;
using UnityEngine;

public class MailItemTemplate : QuamezoItemUI 
{	
	#region [LOG data members]
	public const string LOG_SCOPE = "MailItemTemplate:";
	private static bool m_IsShowLog = false;
	#endregion

	#region [Private data members]
	/// <summary>
	/// Zero means no mail is assigned, and CheckData rejects it.
	/// </summary>
	private int m_SystemMailID = 0;
	public APIResult.SystemMail m_SystemMail;
	private SystemMailTemplate m_SystemMailTemplate;
	#endregion
	#region [Component UI]
	public UISprite m_IconUISprite;
	public UILabel m_TimeUILabel;
	public UILabel m_ContentUILabel;
	#endregion
	
	#region [Delegate functions]
	/// <summary>
	/// Seconds accumulated since the countdown last refreshed.
	/// </summary>
	private float m_Timer;
	void Start () 
	{
	}

	void Update() 
	{	
		ReflashTime();
	}
	#endregion

	public override void InitByAwake()
	{}
	
	public override bool CheckGameObject()
	{
		string sScope = LOG_SCOPE;
		if (m_IsShowLog)
		{
			Debug.Log(sScope);
		}
		
		if (m_IconUISprite == false || 
		    m_TimeUILabel == false || 
		    m_ContentUILabel == false)
		{
			Debug.LogError(sScope + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		
		return true;
	}

	public override bool CheckData()
	{
		string sScope = LOG_SCOPE;
		if (m_IsShowLog)
		{
			Debug.Log(sScope);
		}
		if (m_SystemMailID == 0 ||
		    m_SystemMail == null || 
		    m_SystemMailTemplate == null)
		{
			Debug.LogError(sScope + "Data == null, m_SystemMailID:" + m_SystemMailID);
			return false;
		}
		return true;
	}
	#region [UI function]
	public override void DefaultUI()
	{
		string sScope = LOG_SCOPE;
		if (m_IsShowLog)
		{
			Debug.Log(sScope);
		}
		
		// Check Game Object
		if (!CheckGameObject())
		{
			return;
		}
		
		m_IconUISprite.gameObject.SetActive(false);
		m_TimeUILabel.text = string.Empty;
		m_ContentUILabel.text = string.Empty;
	}
	#endregion

	#region [Protocol parameter function]
	public override void DefaultParameter()
	{}
	#endregion
	
	#region [Protocol Function]

	public void OnShowMailItemTemplateUI(int SystemMailID)
	{
		string sScope = LOG_SCOPE + "OnShowMailItemTemplateUI, ";
		if (m_IsShowLog)
		{
			Debug.Log(sScope);
		}

		m_SystemMailID = SystemMailID;
		// The parameterless overload re-reads both the mail and its template for the stored ID, so
		// it can also refresh an existing row.
		OnShowMailItemTemplateUI();
	}
	
	public void OnShowMailItemTemplateUI()
	{
		string sScope = LOG_SCOPE + "OnShowMailItemTemplateUI, ";
		if (m_IsShowLog)
		{
			Debug.Log(sScope);
		}

		m_SystemMail = GameClient.GetGameClient().GetSystemMail(m_SystemMailID);
		m_SystemMailTemplate = EntityLibrary.TableManager.GetSystemMailTemplate((uint)m_SystemMailID);
		
		if (IsCheckSuccess(true) == false)
		{
			return;
		}
		
		ReflashUI();
	}

	#endregion

	#region [Func UI Event function(CallBack)]

	public void OnClickGetRewardUIButton()
	{
		string sScope = LOG_SCOPE + "OnClickAdvertureMapUIButton, ";
		if (m_IsShowLog)
		{
			Debug.Log(sScope);
		}

		if (IsCheckSuccess(true) == false)
		{
			return;
		}

		// Hands the mail record to the mail screen, which sends the claim request.
		MailStage.GetInstance().m_MailUI.OnSystemMailGetAPI(m_SystemMail);
	}
	#endregion

	#region [Private function]
	private void ReflashUI()
	{
		string sScope = LOG_SCOPE;
		if (m_IsShowLog)
		{
			Debug.Log(sScope);
		}
		// If the mail has expired, the icon and name are left unchanged because the list is being
		// redrawn. The time label may also be left unchanged here, since ReflashTime updates it
		// only once the timer passes one second.
		if (!ReflashTime())
		{
			return;
		}

		//--> Reflash Icon
		string sItemSpriteName = QuamezoHelper.GetItemSpriteName(m_SystemMailTemplate.GetItem1);
		UIHelper.ChangePicAndMakePixelPerfect (m_IconUISprite, sItemSpriteName, true);

		//--> Contents
		m_ContentUILabel.text = m_SystemMailTemplate.Name;
	}

	/// <summary>
	/// Refreshes roughly once per second: the timer must exceed 1 before it resets. It returns
	/// false only when the mail is found expired. For example, 90061 seconds left passes 1 day, 1
	/// hour, 1 minute and 1 second to MAIL_TIME.
	/// </summary>
	private bool ReflashTime()
	{
		m_Timer += Time.deltaTime;
		if (m_SystemMail != null &&
		    m_Timer > 1)
		{
			m_Timer = 0;
			TimeSpan timeSpan = QuamezoHelper.GetTimeSpanByEndTime((m_SystemMail.Expired).ToString());
			if (timeSpan.TotalSeconds <= 0)
			{
				MailStage.GetInstance().m_MailUI.OnShowMailUI();
				return false;
			}
			m_TimeUILabel.text = (StringTranslator.GetText("MAIL_TIME", timeSpan.Days.ToString(), timeSpan.Hours.ToString(), timeSpan.Minutes.ToString(), timeSpan.Seconds.ToString()));
		}
		return true;
	}
	#endregion
}
