/*
 * Shows the player's system mails in a grid, using the game client's SystemMailList. When that
 * list is null, OnShowMailUI sends an info request, and on success it runs OnShowMailUI again.
 * Claiming one mail or all of them sends a SystemMailGetWebClientRequest. On success it shows a
 * reward box for the first returned mail and refreshes the window. ReflashGridUI updates the grid
 * by difference, destroying rows whose mail is gone or expired and adding rows for new mails. The
 * close button and the virtual back key both hide the window and change to the town stage.
 */
using UnityEngine;
using System.Collections.Generic;
using EntityLibrary;

public class MailUI : QuamezoRootUI
{
	//log訊息顯示類別
	public const string LOG_SCOPE = "MailUI:";
	/// <summary>
	/// Static, so it is shared by every instance; it only gates Debug.Log output.
	/// </summary>
	static bool m_IsShowLog = false;

	//Button
	public GameObject m_GetAllUIButton;

	//Grid
	public MailItemTemplate m_MailItemTemplate;
	public UIGrid m_MailUIGrid;

	//信件
	private List<APIResult.SystemMail> m_SystemMailList;

	//信件數量
	public UILabel m_InfoUILabel;

	/// <summary>
	/// Callback method names handed to the web requests along with this gameObject. They must match
	/// the method names below.
	/// </summary>
	private const string SystemMailInfoAPIFunctionName = "OnSystemMailInfoAPI";
	private const string SystemMailInfoAPISuccessFunctionName = "OnSystemMailInfoAPISuccess";
	private const string SystemMailInfoAPIFailFunctionName = "OnSystemMailInfoAPIFail";
	private const string SystemMailGetAPIFunctionName = "OnSystemMailGetAPI";
	private const string SystemMailGetAllAPIFunctionName = "OnSystemMailGetAllAPI";
	private const string SystemMailGetAPISuccessFunctionName = "OnSystemMailGetAPISuccess";
	private const string SystemMailGetAPIFailFunctionName = "OnSystemMailGetAPIFail";
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		// The virtual back key is polled every frame.
		_HandleVirtualBackKey();
	}

	public override void InitByAwake()
	{
		m_IsEnableBackgroundUI = true;
	}

	/// <summary>
	/// Besides checking the references, every call hides the get-all button, and nothing in this
	/// class turns it back on.
	/// </summary>
	public override bool CheckGameObject()
	{
		string _LogString = LOG_SCOPE + "CheckGameObject:";
		if (m_IsShowLog)
		{
			Debug.Log(_LogString);
		}
		//CheckGameObject
		if (null == m_MailItemTemplate ||
			null == m_GetAllUIButton ||
			null == m_InfoUILabel ||
			null == m_MailUIGrid)
		{
			Debug.LogError(_LogString + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		m_GetAllUIButton.SetActive(false);
		return true;
	}

	/// <summary>
	/// Fails while m_SystemMailList is null, which is why the fetch path in OnShowMailUI checks
	/// only the game objects.
	/// </summary>
	public override bool CheckData()
	{
		string _LogString = LOG_SCOPE + "CheckData:";
		if (m_IsShowLog)
		{
			Debug.Log(_LogString);
		}
		if ( null == m_SystemMailList )
		{
			Debug.LogError(_LogString + "Data == null");
			return false;
		}
		return true;
	}

	public override void DefaultUI()
	{
		string _LogString = LOG_SCOPE + "DefaultUI:";
		if (m_IsShowLog)
		{
			Debug.Log(_LogString);
		}
		//CheckGameObject
		if ( false == CheckGameObject() )
		{
			return;
		}

		m_InfoUILabel.text = string.Empty;
	}

	public override void DefaultParameter()
	{
	}

	/// <summary>
	/// The cached list decides the path: null triggers a server fetch without showing the window,
	/// and otherwise the window is shown and refreshed.
	/// </summary>
	public void OnShowMailUI()
	{
		string _LogString = LOG_SCOPE + "OnShowMailUI, ";
		if ( m_IsShowLog )
		{
			Debug.Log(_LogString);
		}
		m_SystemMailList = GameClient.GetGameClient().SystemMailList;
		if ( null == m_SystemMailList )
		{
			//CheckGameObject
			if ( false == CheckGameObject() )
			{
				return;
			}
			OnSystemMailInfoAPI();
		}
		else
		{
			if (false == IsCheckSuccess(true))
			{
				return;
			}
			ShowHideUI(true);
			ReflashUI();
		}
	}

	public void OnHideMailUI()
	{
		string _LogString = LOG_SCOPE + "OnHideMailUI, ";
		if ( m_IsShowLog )
		{
			Debug.Log(_LogString);
		}
		ShowHideUI( false );
	}

	public void OnClickGetAllUIButton()
	{
		string _LogString = LOG_SCOPE + "OnClickGetAllUIButton, ";
		if ( m_IsShowLog )
		{
			Debug.Log(_LogString);
		}
		if (false == IsCheckSuccess(true))
		{
			return;
		}
		// An empty list sends no request.
		if ( m_SystemMailList.Count != 0 )
		{
			OnSystemMailGetAllAPI();
		}
	}

	public void OnClickCloseWindowUIButton()
	{
		string _LogString = LOG_SCOPE + "OnClickCloseWindowUIButton, ";
		if ( m_IsShowLog )
		{
			Debug.Log(_LogString);
		}
		if (false == IsCheckSuccess(true))
		{
			return;
		}
		OnHideMailUI();
		// Closing also leaves for the town stage, not just hiding the window.
		Main.GetInstance().ChangeStage( TownStage.GetInstance() );
	}

	void _HandleVirtualBackKey()
	{
		string _LogString = LOG_SCOPE + "_HandleVirtualBackKey:";
		// Does nothing unless the helper accepts the back button for this UI.
		if ( false == QuamezoHelper.IsUIAcceptVirtualBackBtn(this) ) { return; }

		if ( m_IsShowLog ) 
		{		
			Debug.Log( _LogString + "press" ); 
		}

		OnClickCloseWindowUIButton();
	}

	#region API
	#region API_InfoAPI
	public void OnSystemMailInfoAPI()
	{
		if ( m_IsShowLog )
		{
			Debug.Log(LOG_SCOPE + "OnSystemMailInfoAPI");
		}
		SystemMailInfoWebClientRequest Request = new SystemMailInfoWebClientRequest();
		Request.TargetGameObject = gameObject;
		Request.SuccessCallback = SystemMailInfoAPISuccessFunctionName;
		Request.FailCallback = SystemMailInfoAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest( Request );
	}

	public void OnSystemMailInfoAPISuccess( WebClientRequest Req )
	{
		if ( m_IsShowLog )
		{
			Debug.Log(LOG_SCOPE + "OnSystemMailInfoAPISuccess");
		}
		SystemMailInfoWebClientRequest Request = ( SystemMailInfoWebClientRequest )Req;
		// A Result of 1 is success, and any other code goes to the error message box.
		if ( Request.m_Result.Result == 1 )
		{
			OnShowMailUI();
		}
		else
		{
			Main.GetInstance().ShowErrorMessageBox( Req , Request.m_Result.Result );
		}
	}

	public void OnSystemMailInfoAPIFail( WebClientRequest Req )
	{
		Debug.LogError(LOG_SCOPE + "OnSystemMailInfoAPIFail");
		Main.GetInstance().ShowLinkErrorMessageBox();
	}
	#endregion
	#region API_GetAPI
	/// <summary>
	/// Passes one mail to the request constructor. OnSystemMailGetAllAPI uses the parameterless
	/// constructor and shares the same success and fail callbacks.
	/// </summary>
	public void OnSystemMailGetAPI( APIResult.SystemMail SystemMail )
	{
		if ( m_IsShowLog )
		{
			Debug.Log(LOG_SCOPE + "OnSystemMailGetAPI");
		}
		SystemMailGetWebClientRequest Request = new SystemMailGetWebClientRequest( SystemMail );
		Request.TargetGameObject = gameObject;
		Request.SuccessCallback = SystemMailGetAPISuccessFunctionName;
		Request.FailCallback = SystemMailGetAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest( Request );
	}

	public void OnSystemMailGetAllAPI()
	{
		if ( m_IsShowLog )
		{
			Debug.Log(LOG_SCOPE + "OnSystemMailGetAPI");
		}
		SystemMailGetWebClientRequest Request = new SystemMailGetWebClientRequest();
		Request.TargetGameObject = gameObject;
		Request.SuccessCallback = SystemMailGetAPISuccessFunctionName;
		Request.FailCallback = SystemMailGetAPIFailFunctionName;
		GameClient.GetGameClient().HandleRequest( Request );
	}

	public void OnSystemMailGetAPISuccess( WebClientRequest Req )
	{
		if ( m_IsShowLog )
		{
			Debug.Log(LOG_SCOPE + "OnSystemMailGetAPISuccess");
		}
		SystemMailGetWebClientRequest Request = ( SystemMailGetWebClientRequest )Req;
		if ( Request.m_Result.Result == 1 )
		{
			// An empty reward list is logged and returns without refreshing the window.
			if ( Request.m_GetRewardSystemMailList.Count <= 0 )
			{
				Debug.LogError( LOG_SCOPE + "count <= 0" );
				return;
			}
			// Even after a get-all claim, only the first returned mail's template feeds the
			// message box, and only its GetItem1 and GetNum1.
			APIResult.SystemMail _GetSystemMail = Request.m_GetRewardSystemMailList[0];
			SystemMailTemplate _SystemMailTemplate = TableManager.GetSystemMailTemplate( (uint)_GetSystemMail.Id );
			if ( null == _SystemMailTemplate )
			{
				Debug.LogError( LOG_SCOPE + "_MailTable is null" );
				return;
			}

			//OnShowMessageBoxUI
			GetInviteRewardMsgBoxRequest _GetInviteRewardMsgBoxRequest = new GetInviteRewardMsgBoxRequest();
			_GetInviteRewardMsgBoxRequest.m_eType = InviteFriendUI.ERewardType.ERT_MAIL;
			_GetInviteRewardMsgBoxRequest.m_nPostID = 0;
			_GetInviteRewardMsgBoxRequest.m_unRewardID = _SystemMailTemplate.GetItem1;
			_GetInviteRewardMsgBoxRequest.m_nRewardCount = (int)_SystemMailTemplate.GetNum1;
			Main.GetInstance().m_GetInviteRewardMessageBoxUI.OnShowMessageBoxUI( _GetInviteRewardMsgBoxRequest );			
			
			// Re-runs OnShowMailUI so the label and grid reflect the list after the claim.
			OnShowMailUI();
		}
		else
		{
			Main.GetInstance().ShowErrorMessageBox( Req , Request.m_Result.Result );
		}
	}

	public void OnSystemMailGetAPIFail( WebClientRequest Req )
	{
		Debug.LogError(LOG_SCOPE + "OnSystemMailGetAPIFail");
		Main.GetInstance().ShowLinkErrorMessageBox();
	}
	#endregion
	#endregion

	private void ReflashUI()
	{
		string _LogString = LOG_SCOPE + "ReflashUI:";
		if( m_IsShowLog )
		{
			Debug.Log(_LogString);
		}
		// Example: 3 mails with MailMax 20 passes "3/20" into the MAIL_INFO text.
		m_InfoUILabel.text = StringTranslator.GetText( "MAIL_INFO" , m_SystemMailList.Count + "/" + TableManager.GetParameterData().MailMax );
		ReflashGridUI();
	}

	/// <summary>
	/// Two passes over the same grid. First, any row with no matching unexpired mail is destroyed.
	/// Second, each unexpired mail with no row gets a new row cloned from the template. Mails and
	/// rows are matched with ==.
	/// </summary>
	private void ReflashGridUI()
	{
		string _LogString = LOG_SCOPE + "ReflashGridUI, ";
		if( m_IsShowLog )
		{
			Debug.Log(_LogString);
		}
		UIGrid _UIGrid = m_MailUIGrid;
		List<APIResult.SystemMail> _SystemMailList = m_SystemMailList;
		MailItemTemplate _Template = m_MailItemTemplate;

		if( m_IsShowLog )
		{
			Debug.Log( _LogString + "原本UIGrid數量:" + _UIGrid.transform.childCount + ", 新的UIGrid要的數量:" + _SystemMailList.Count);
		}
		//先檢查原來的UIGrid裡面,若不存在於新的UIGrid要建立的陣列裡面，要先刪除。
		List<MailItemTemplate> _DestroyMailItemTemplateList = new List<MailItemTemplate>();
		for ( int i = 0 ; i < _UIGrid.transform.childCount ; i++ )
		{
			GameObject _Obj = _UIGrid.transform.GetChild(i).gameObject;
			MailItemTemplate _MailItemTemplate = _Obj.GetComponent<MailItemTemplate>();
			APIResult.SystemMail _CurrentSystemMail = _MailItemTemplate.m_SystemMail;
			// A row is kept (not destroyed) only while its mail is in the list and not expired.
			bool _Check = true;

			for ( int j = 0 ; j < _SystemMailList.Count ;j++)
			{
				APIResult.SystemMail _NewSystemMail = _SystemMailList[ j ];
				// The expiry is passed to the helper as a string, and a remaining TotalSeconds of
				// 0 or less counts as expired.
				System.TimeSpan _TimeSpan = QuamezoHelper.GetTimeSpanByEndTime( _NewSystemMail.Expired.ToString() );
				if ( _TimeSpan.TotalSeconds <= 0 )
				{
					continue;
				}
				if ( _CurrentSystemMail == _NewSystemMail )
				{				
					_Check = false;
					continue;
				}
			}
			if ( _Check )
			{
				_DestroyMailItemTemplateList.Add( _MailItemTemplate );
			}
		}
		//刪除
		for ( int i = 0 ; i < _DestroyMailItemTemplateList.Count ; i++ )
		{
			if( m_IsShowLog )
			{
				Debug.Log( _LogString + ", Delete:" + _DestroyMailItemTemplateList[i].m_SystemMail.Id);
			}
			NGUITools.Destroy( _DestroyMailItemTemplateList[i].gameObject );
		}

		//再將真正不存在於UIGrid，但是存在於新的UIGrid新的訊息加入進去
		List<APIResult.SystemMail> _InsertNewSystemMailList = new List<APIResult.SystemMail>();
		// Expired mails are skipped here too, so they never get a row.
		for ( int i = 0 ; i < _SystemMailList.Count ; i++ )
		{
			APIResult.SystemMail _NewSystemMail = _SystemMailList[ i ];
			System.TimeSpan _TimeSpan = QuamezoHelper.GetTimeSpanByEndTime( _NewSystemMail.Expired.ToString() );
			if ( _TimeSpan.TotalSeconds <= 0 )
			{
				continue;
			}
			bool _Check = true;
			for ( int j = 0 ; j < _UIGrid.transform.childCount ; j++ )
			{
				GameObject _Obj = _UIGrid.transform.GetChild(j).gameObject;
				MailItemTemplate _MailItemTemplate = _Obj.GetComponent<MailItemTemplate>();
				APIResult.SystemMail _CurrentSystemMail = _MailItemTemplate.m_SystemMail;
				if (_CurrentSystemMail == _NewSystemMail)
				{
					_Check = false;
					continue;
				}				
			}
			if( _Check )
			{
				_InsertNewSystemMailList.Add( _NewSystemMail );
			}
		}
		//加入
		for ( int i = 0 ; i < _InsertNewSystemMailList.Count ; i++ )
		{
			APIResult.SystemMail _NewSystemMail = _InsertNewSystemMailList[ i ];
			// The row is cloned from the template under the grid and named by the mail id.
			GameObject _NewObj = NGUITools.AddChild( _UIGrid.gameObject , _Template.gameObject );			
			MailItemTemplate _NewMailItemTemplate = _NewObj.GetComponent<MailItemTemplate>();
			if ( m_IsShowLog )
			{
				Debug.Log(_LogString + ", Add:" + _NewSystemMail.Id);
			}
			_NewMailItemTemplate.OnShowMailItemTemplateUI( _NewSystemMail.Id );
			_NewObj.name = _NewSystemMail.Id.ToString();
		}

		// Every row, old or new, is refreshed with the parameterless call before the grid is
		// repositioned.
		for ( int i = 0 ; i < _UIGrid.transform.childCount ; i++ )
		{
			GameObject _Obj = _UIGrid.transform.GetChild(i).gameObject;
			MailItemTemplate _MailItemTemplate = _Obj.GetComponent<MailItemTemplate>();
			_MailItemTemplate.OnShowMailItemTemplateUI();
		}
		UIHelper.UIGridRePosition( _UIGrid );
	}
}
