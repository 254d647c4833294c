/*
 * Drives a debug panel drawn with Unity's immediate-mode GUILayout, so every Show* method must run
 * inside an OnGUI pass. OnUpdate shows or hides the panel object each frame. ShowDebugBtn picks a
 * page through m_nPage, and the ShowDebugBtnInLine methods draw that page's rows. Page 1 holds log
 * counters and account switching, page 2 holds logging and data dumps, and page 3 holds the server
 * time offset and client speed. All state is static, so the page, account row and time offset last
 * as long as the process. The console is first enabled by a click sequence passed to
 * PlusShowLogClickCount.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using DateTime0 = System.DateTime;

public class DebugFunction
{
	//================================================================================
    // Data
    //================================================================================

	private const int MAX_SHOW_LOG_COUNT0 = 7;
	/// <summary>
	/// Click thresholds for the three unlock steps. With 7, 1 and 7, unlocking takes 8 clicks on
	/// button 0, then 2 on button 1, then 8 on button 2, because the click that reaches a threshold
	/// is consumed without counting.
	/// </summary>
	private const int MAX_SHOW_LOG_COUNT1 = 1;
	private const int MAX_SHOW_LOG_COUNT2 = 7;
	
	/// <summary>
	/// Pages cycle through 0 to 3. Page 0 draws only the page button and a short title.
	/// </summary>
	private const int MAX_PAGE = 4;

    /// <summary>
    /// Turns on the trace log in PlusShowLogClickCount.
    /// </summary>
    static bool m_IsShowLog = false;

    /// <summary>
    /// Account page, 0 to 2. Each page owns a block of table rows: 0–14, 15–29 and 30–43.
    /// </summary>
    static int m_nIDPageFlag = 0;
	/// <summary>
	/// Row index into sIDList or sOfficialIDList. The SwitchIDPasswdBy methods keep it inside the
	/// current page's block.
	/// </summary>
	static int m_nIDFlag = 0;
	
	/// <summary>
	/// Cached login UI component, filled lazily by GetLoginUI.
	/// </summary>
	static LoginUIEvent m_LoginUI = null;

	/// <summary>
	/// Current unlock step and the clicks counted within it.
	/// </summary>
	static int m_nShowLogClickStep = 0;
	static int m_nShowLogClickCount = 0;
	
	/// <summary>
	/// Page selected by ShowDebugBtn. Any value above 0 also keeps the panel visible.
	/// </summary>
	static int m_nPage = 0;
	
	/// <summary>
	/// True while Time.timeScale is set to 3.
	/// </summary>
	static bool m_bTimeScale = false;
	/// <summary>
	/// Seconds of server time offset, added up from the page 3 buttons and copied to
	/// ServerDeltaTime after every change.
	/// </summary>
	static int m_nServerTimePlusSec = 0;
	
	static int m_nCurrentExploreCondition = 0;

    /// <summary>
    /// Rows of name, account ID and password in columns 0, 1 and 2, read by GetSwitchName,
    /// GetSwitchID and the confirm and save methods.
    /// </summary>
    static string[,] sIDList = new string[,] {
        { string.Empty          , string.Empty   , string.Empty          },
    };

    /// <summary>
    /// Same layout as sIDList, used while GameClient targets the official server.
    /// </summary>
    static string[,] sOfficialIDList = new string[,] {
        { string.Empty          , string.Empty   , string.Empty          },
    };

	//================================================================================
	// Function
	//================================================================================

	public static void OnUpdate()
	{
		HandleDebugModePanel();
	}

	/// <summary>
	/// Cycles the page 0→1→2→0 and moves the row index to that page's first row. For example,
	/// reaching page 2 sets row 30.
	/// </summary>
	public static void SwitchIDPage()
	{
		m_nIDPageFlag++;
		if( m_nIDPageFlag >= 3 )
		{
			m_nIDPageFlag = 0;
		}
		switch( m_nIDPageFlag )
		{
		case 0:
			m_nIDFlag = 0;
			break;
		case 1:
			m_nIDFlag = 15;
			break;
		case 2:
			m_nIDFlag = 30;
			break;
		}
	}

    public static void SwitchIDPasswd()
	{
		switch( m_nIDPageFlag )
		{
		case 0:				//切換其它ID
			SwitchIDPasswdByPin();
			break;
		case 1:				//切換創角時的ID
			SwitchIDPasswdByDesign();
			break;
		case 2:
			SwitchIDPasswdByOther();
			break;
		}
	}

	/// <summary>
	/// Steps through rows 0–14 and wraps from 14 back to 0.
	/// </summary>
	public static void SwitchIDPasswdByPin()
	{
		m_nIDFlag++;
		if( m_nIDFlag >= 15 )
		{
			m_nIDFlag = 0;
		}
	}

	/// <summary>
	/// Steps through rows 15–29 and wraps from 29 back to 15.
	/// </summary>
	public static void SwitchIDPasswdByDesign()
	{
		m_nIDFlag++;
		if( m_nIDFlag >= 30 )
		{
			m_nIDFlag = 15;
		}
	}

	/// <summary>
	/// Steps through rows 30–43 and wraps from 43 back to 30, one row fewer than the other blocks.
	/// </summary>
	public static void SwitchIDPasswdByOther()
	{
		m_nIDFlag++;
		if( m_nIDFlag >= 44 )
		{
			m_nIDFlag = 30;
		}
	}

    /// <summary>
    /// Copies the selected row's ID and password into the login screen's fields through GetLoginUI.
    /// </summary>
    public static void ConfirmSwitchIDPasswd()
    {
		string sSwitchID = string.Empty;
		string sSwitchPasswd = string.Empty;
		// The table is chosen by the server flag at call time, so the same row index reads a
		// different table after the server changes.
		if( GameClient.GetGameClient().m_UseOfficialServer )
		{
			sSwitchID = sOfficialIDList[m_nIDFlag, 1];
			sSwitchPasswd = sOfficialIDList[m_nIDFlag, 2];
		}
		else
		{
			sSwitchID = sIDList[m_nIDFlag, 1];
			sSwitchPasswd = sIDList[m_nIDFlag, 2];
		}
		GetLoginUI().SetIDPasswd( sSwitchID, sSwitchPasswd );
    }

    /// <summary>
    /// Stores the selected row through LoginUIEvent.SetConfigForIDPasswd instead of filling the
    /// on-screen fields.
    /// </summary>
    public static void SaveSwitchIDPasswd()
    {
		string sSwitchID = string.Empty;
		string sSwitchPasswd = string.Empty;
		if( GameClient.GetGameClient().m_UseOfficialServer )
		{
			sSwitchID = sOfficialIDList[m_nIDFlag, 1];
			sSwitchPasswd = sOfficialIDList[m_nIDFlag, 2];
		}
		else
		{
			sSwitchID = sIDList[m_nIDFlag, 1];
			sSwitchPasswd = sIDList[m_nIDFlag, 2];
		}
        LoginUIEvent.SetConfigForIDPasswd( sSwitchID, sSwitchPasswd );
    }

	public static string GetSwitchID()
	{
		if( GameClient.GetGameClient().m_UseOfficialServer )
		{
			return sOfficialIDList[m_nIDFlag, 1];
		}
		return sIDList[m_nIDFlag, 1];
	}

	public static string GetSwitchName()
	{
		if( GameClient.GetGameClient().m_UseOfficialServer )
		{
			return sOfficialIDList[m_nIDFlag, 0];
		}
		return sIDList[m_nIDFlag, 0];
	}

	/// <summary>
	/// Returns the cached component while Unity's object bool check still holds, which fails for a
	/// destroyed component as well as null. Otherwise it searches for the active object named
	/// LoginUIPrefab and returns null without caching when none exists, so the search runs again on
	/// the next call.
	/// </summary>
	static LoginUIEvent GetLoginUI()
	{
		if( m_LoginUI )
			return m_LoginUI;
		
		GameObject obj = GameObject.Find( "LoginUIPrefab" );
		if( !obj )
			return null;
		
		m_LoginUI = obj.GetComponent<LoginUIEvent>();
		return m_LoginUI;
	}
	
	//================================================================
	//================================================================
	
	public static void PlusShowLogClickCount( int nBtn )
	{
		// Advances the unlock sequence by one click on button nBtn. Progress is kept in
		// m_nShowLogClickStep and m_nShowLogClickCount.
		if( m_IsShowLog )
		{
			Debug.Log( "PlusShowLogClickCount:btn="+nBtn+", step="+m_nShowLogClickStep+", count="+m_nShowLogClickCount );
		}

		// A click on any button other than the expected one is ignored and does not reset
		// progress.
		if( nBtn != m_nShowLogClickStep )
		{
			return;
		}
		
		// Trace for step 1 with threshold 1: the first click raises the count from 0 to 1, and the
		// second click finds 1 >= 1, moves to step 2 and resets the count.
		switch( m_nShowLogClickStep )
		{
		case 0:
			if( m_nShowLogClickCount >= MAX_SHOW_LOG_COUNT0 )
			{
				m_nShowLogClickStep ++;
				m_nShowLogClickCount = 0;
				return;
			}
			break;
		case 1:
			if( m_nShowLogClickCount >= MAX_SHOW_LOG_COUNT1 )
			{
				m_nShowLogClickStep ++;
				m_nShowLogClickCount = 0;
				return;
			}
			break;
		case 2:
			if( m_nShowLogClickCount >= MAX_SHOW_LOG_COUNT2 )
			{
				// The final step never advances or resets. Once the count is at its threshold,
				// every later click on button 2 enables the console again at once.
				Main.GetInstance().m_DebugConsole.enabled = true;
				return;
			}
			break;
		}
		
		m_nShowLogClickCount ++;
	}

	//================================================================
	//================================================================
	
	public static void ShowDebugBtn()				//btn 秀在首頁
	{
		// Draws the page button only after the console is initialised and has a button style. Each
		// click moves m_nPage on, wrapping from 3 back to 0.
		if( !DebugConsole.IsInit() )
		{
			return;
		}

		DebugConsole console = Main.GetInstance().m_DebugConsole;
		GUIStyle ButtonGuiStyle = console.ButtonGuiStyle;
		if( ButtonGuiStyle == null )
		{
			return;
		}
		
		GUILayoutOption height = GUILayout.Height( 50f );
		string sTxt = "按鈕\n"+m_nPage+"頁";
		if( GUILayout.Button( sTxt, ButtonGuiStyle, height ) )
		{
			m_nPage ++;
			if( m_nPage >= MAX_PAGE )
			{
				m_nPage = 0;
			}
		}
	}

	public static void ShowDebugBtnInLine1()
	{
		ShowDebugBtnForAll( 1 );
	}

	public static void ShowDebugBtnInLine2()
	{
		ShowDebugBtnForAll( 2 );
	}

	public static void ShowDebugBtnInLine3()
	{
		ShowDebugBtnForAll( 3 );
	}

	private static void ShowDebugBtnForAll( int nLine )
	{
		switch( m_nPage )
		{
		case 1:
			switch( nLine )
			{
			case 1:
				ShowEmptyLineBtn();
				ShowPage1InLine1();
				break;
			case 2:
				ShowEmptyLineBtn();
				ShowPage1InLine2();
				break;
			default:
				break;
			}
			break;
		case 2:
			switch( nLine )
			{
			case 1:
				ShowEmptyLineBtn();
				ShowPage2InLine1();
				break;
			case 2:
				ShowEmptyLineBtn();
				ShowPage2InLine2();
				break;
			case 3:
				ShowEmptyLineBtn();
				ShowPage2InLine3();
				break;
			default:
				break;
			}
			break;
		case 3:
			switch( nLine )
			{
			case 1:
				ShowEmptyLineBtn();
				ShowPage3InLine1();
				break;
			case 2:
				ShowEmptyLineBtn();
				ShowPage3InLine2();
				break;
			case 3:
				ShowEmptyLineBtn();
				ShowPage3InLine3();
				break;
			default:
				break;
			}
			break;
		default:
			break;
		}
	}

	//================================================================
	//================================================================
	
	public static void ShowEmptyLineBtn()
	{
		if( !DebugConsole.IsInit() )
		{
			return;
		}
		
		DebugConsole console = Main.GetInstance().m_DebugConsole;
		GUIStyle ButtonGuiStyle = console.ButtonGuiStyle;
		if( ButtonGuiStyle == null )
		{
			return;
		}
		
		GUILayoutOption height = GUILayout.Height( 50f );
		// The press result is dropped, because this button only pads the row.
		GUILayout.Button( " ", ButtonGuiStyle, height );
	}

	public static void ShowTitleBtn()
	{
		if( !DebugConsole.IsInit() )
		{
			return;
		}

		DebugConsole console = Main.GetInstance().m_DebugConsole;
		GUIStyle ButtonGuiStyle = console.ButtonGuiStyle;
		if( ButtonGuiStyle == null )
		{
			return;
		}
		
		// Page 0 shows the short title so the collapsed panel stays small.
		if( m_nPage == 0 )
		{
			GUILayout.Label( "Debug", ButtonGuiStyle );
		}
		else
		{
			GUILayout.Label( " ________________________________ Debug Function ________________________________ ", ButtonGuiStyle );
		}		
	}

	private static void ShowPrefixBtn()
	{
		if( !DebugConsole.IsInit() )
		{
			return;
		}
		
		DebugConsole console = Main.GetInstance().m_DebugConsole;
		GUIStyle ButtonGuiStyle = console.ButtonGuiStyle;
		if( ButtonGuiStyle == null )
		{
			return;
		}
		
		GUILayoutOption height = GUILayout.Height( 50f );
		GUILayout.Button( "____________", ButtonGuiStyle, height );
	}

	//================================================================
	//================================================================
	
	private static void ShowPage1InLine1()
	{
		if( !DebugConsole.IsInit() )			return;
		DebugConsole console = Main.GetInstance().m_DebugConsole;
		GUIStyle btn = console.ButtonGuiStyle;
		if( btn == null )						return;
		
		GUILayoutOption height = GUILayout.Height( 50f );
		string sTxt;

		// Debug
		sTxt = string.Empty;
		// Label shows error, warning and log counts, for example "E2,W5,L40". Clicking the button
		// resets them.
		sTxt += "E" + console.ErrorCount;
		sTxt += ",W" + console.WarningCount;
		sTxt += ",L" + console.LogCount;
		if( GUILayout.Button( sTxt, btn, height ) )
		{
			console.ClearLogCount();
		}
		
		// API Count clear
		string sAPICallCount = "API ";
		sAPICallCount += "T=" + ClientRequest.m_nAPICallCount;
		sAPICallCount += ",F=" + ClientRequest.m_nAPICallFailCount;
		// Shows the total and failed API call counts. Clicking clears both.
		if( GUILayout.Button( sAPICallCount, btn, height ) )
		{
			ClientRequest.DebugClearAPICount();
		}

		// Close FPS
		sTxt = "關FPS";
		if( GUILayout.Button( sTxt, btn, height ) )
		{
			// Disabling the console also hides the panel on the next frame through
			// HandleDebugModePanel. One click on button 2 brings it back, because the unlock state
			// is not reset.
			Main.GetInstance().m_DebugConsole.enabled = false;
		}

		// Train
		if( TrainManager.Instance.IsEnable() )			//  離開教學
		{
			// This slot either leaves the running tutorial or, when no tutorial is running, sends
			// the finish-create-player flag through the tutorial web API.
			sTxt = "exit train";
			if( GUILayout.Button( sTxt, btn, height ) )
			{
				TrainManager.Instance.EnableTrain( false );
			}
		}
		else											//  設定教學    
		{
			sTxt = "設定創角教學FLAG";
			if( GUILayout.Button( sTxt, btn, height ) )
			{
				int state = (int)CTrainCommand.EDBFlagType.EDFT_FINISH_CREATE_PLAYER;										// EDFT_FINISH_CREATE_PLAYER
				TrainManager.Instance.OnTeachingWebAPI( state );
			}
		}
		
		// DEBUG App info
		sTxt = "APP資訊";
		if( GUILayout.Button( sTxt, btn, height ) )
		{
			// Logs Main and GameClient flags, then the bundle strings.
			_LogAppInfo();
		}
		
	}

	private static void ShowPage1InLine2()
	{
		if( !DebugConsole.IsInit() )
		{
			return;
		}

		DebugConsole console = Main.GetInstance().m_DebugConsole;
		GUIStyle ButtonGuiStyle = console.ButtonGuiStyle;
		if( ButtonGuiStyle == null )
		{
			return;
		}
		
		GUILayoutOption height = GUILayout.Height( 50f );
		string sTxt = string.Empty;
		
		// SwitchID
		sTxt = "切換帳號 Page=" + m_nIDPageFlag;
		if( GUILayout.Button( sTxt, ButtonGuiStyle, height ) )
		{
			SwitchIDPage();
		}
		
		// SwitchID
		sTxt = "SwitchID=" + m_nIDFlag;
		sTxt += ", " + GetSwitchName();
		sTxt += ", " + GetSwitchID();
		// Label shows the row index followed by that row's name and ID. Clicking moves to the next
		// row within the current page.
		if( GUILayout.Button( sTxt, ButtonGuiStyle, height ) )
		{
			SwitchIDPasswd();
		}
		
		// Confirm SwitchID
		sTxt = "確定";
		if( GUILayout.Button( sTxt, ButtonGuiStyle, height ) )
		{
			// Applied only on the login stage, where the login UI it fills is expected.
			if( LoginStage.IsCurrentStage() )
			{
				ConfirmSwitchIDPasswd();
			}
		}
		
		// SaveID
		sTxt = "存檔";
		if( GUILayout.Button( sTxt, ButtonGuiStyle, height ) )
		{
			SaveSwitchIDPasswd();
		}

		// ClearID
		sTxt = "ClearID";
		if( GUILayout.Button( sTxt, ButtonGuiStyle, height ) )
		{
			// Clears the stored account through LoginUIEvent.
			LoginUIEvent.ClearAccount();
		}
	}

	private static void ShowPage2InLine1()
	{
		if( !DebugConsole.IsInit() )
		{
			return;
		}
		
		DebugConsole console = Main.GetInstance().m_DebugConsole;
		GUIStyle ButtonGuiStyle = console.ButtonGuiStyle;
		if( ButtonGuiStyle == null )
		{
			return;
		}
		
		GUILayoutOption height = GUILayout.Height( 50f );
		string sTxt = string.Empty;

		// Pref Data
		sTxt = "log player pref";
		if( GUILayout.Button( sTxt, ButtonGuiStyle, height ) )
		{
			QuamezoHelper.Pref.Log();
		}
		
		// Verify client data
		sTxt = "驗證Client資料";
		// Drawn only in town, because the call needs TownStage's TownUI. The save button on the
		// next line of the page passes true instead of false.
		if( TownStage.IsCurrentStage() )
		{
			if( GUILayout.Button( sTxt, ButtonGuiStyle, height ) )
			{
				TownStage.GetInstance().m_TownUI.OnUserInfoAPI( false );
			}
		}
	}

	private static void ShowPage2InLine2()
	{
		if( !DebugConsole.IsInit() )
		{
			return;
		}
		
		DebugConsole console = Main.GetInstance().m_DebugConsole;
		GUIStyle ButtonGuiStyle = console.ButtonGuiStyle;
		if( ButtonGuiStyle == null )
		{
			return;
		}
		
		GUILayoutOption height = GUILayout.Height( 50f );
		string sTxt = string.Empty;

		// Morale
		sTxt = "士氣Log";
		if( GUILayout.Button( sTxt, ButtonGuiStyle, height ) )
		{
			// This button only sets the flag on Main. No button here clears it again.
			Main.ENABLE_MORALE_TEST_MODE = true;
		}

		// ENABLE_VIRTUAL_BTN_BACK
		sTxt = "虛擬鈕back";
		if( GUILayout.Button( sTxt, ButtonGuiStyle, height ) )
		{
			// This button only sets the flag on Main. No button here clears it again.
			Main.ENABLE_VIRTUAL_BTN_BACK = true;
		}

		// Material List
		sTxt = "存素材資料";
		if( GUILayout.Button( sTxt, ButtonGuiStyle, height ) )
		{
			// Writes the material list through GameClient's debug save.
			GameClient.GetGameClient().DebugSaveMaterialListLog();
		}
		
		// Private Data
		sTxt = "存玩家資料";
		if( TownStage.IsCurrentStage() )
		{
			if( GUILayout.Button( sTxt, ButtonGuiStyle, height ) )
			{
				TownStage.GetInstance().m_TownUI.OnUserInfoAPI( true );
			}
		}
	}

	private static void ShowPage2InLine3()
	{
		if( !DebugConsole.IsInit() )
		{
			return;
		}
		
		DebugConsole console = Main.GetInstance().m_DebugConsole;
		GUIStyle ButtonGuiStyle = console.ButtonGuiStyle;
		if( ButtonGuiStyle == null )
		{
			return;
		}
		
		GUILayoutOption height = GUILayout.Height( 50f );
	}

	private static void ShowPage3InLine1()
	{
		if( !DebugConsole.IsInit() )
		{
			return;
		}
		
		DebugConsole console = Main.GetInstance().m_DebugConsole;
		GUIStyle ButtonGuiStyle = console.ButtonGuiStyle;
		if( ButtonGuiStyle == null )
		{
			return;
		}
		
		GUILayoutOption height = GUILayout.Height( 50f );
		string sTxt = string.Empty;

		// Server Time
		sTxt = "server時間(快" + m_nServerTimePlusSec + "秒)";
		// The offset adds up across clicks. For example, +3600 and then -60 leaves 3540 seconds,
		// and every button writes the new total to ServerDeltaTime at once.
		if( GUILayout.Button( sTxt + ", 還原", ButtonGuiStyle, height ) )
		{
			// Resets the offset to 0 and pushes it out, which removes all earlier shifts.
			m_nServerTimePlusSec = 0;
			GameClient.GetGameClient().ServerDeltaTime = m_nServerTimePlusSec;
		}

		// +1分
		if( GUILayout.Button( "+1分", ButtonGuiStyle, height ) )
		{
			m_nServerTimePlusSec += 60;
			GameClient.GetGameClient().ServerDeltaTime = m_nServerTimePlusSec;
		}

		// -1分
		if( GUILayout.Button( "-1分", ButtonGuiStyle, height ) )
		{
			m_nServerTimePlusSec -= 60;
			GameClient.GetGameClient().ServerDeltaTime = m_nServerTimePlusSec;
		}

		// +1時
		if( GUILayout.Button( "+1時", ButtonGuiStyle, height ) )
		{
			m_nServerTimePlusSec += 3600;						//60 * 60
			GameClient.GetGameClient().ServerDeltaTime = m_nServerTimePlusSec;
		}

		// -1時
		if( GUILayout.Button( "-1時", ButtonGuiStyle, height ) )
		{
			m_nServerTimePlusSec -= 3600;
			GameClient.GetGameClient().ServerDeltaTime = m_nServerTimePlusSec;
		}

		// +1天
		if( GUILayout.Button( "+1天", ButtonGuiStyle, height ) )
		{
			m_nServerTimePlusSec += 86400;						//60 * 60 * 24
			GameClient.GetGameClient().ServerDeltaTime = m_nServerTimePlusSec;
		}

		// -1天
		if( GUILayout.Button( "-1天", ButtonGuiStyle, height ) )
		{
			m_nServerTimePlusSec -= 86400;
			GameClient.GetGameClient().ServerDeltaTime = m_nServerTimePlusSec;
		}

		// +1週
		if( GUILayout.Button( "+1週", ButtonGuiStyle, height ) )
		{
			m_nServerTimePlusSec += 604800;		//60 * 60 * 24 * 7
			GameClient.GetGameClient().ServerDeltaTime = m_nServerTimePlusSec;
		}

		// -1週
		if( GUILayout.Button( "-1週", ButtonGuiStyle, height ) )
		{
			m_nServerTimePlusSec -= 604800;
			GameClient.GetGameClient().ServerDeltaTime = m_nServerTimePlusSec;
		}

		sTxt = "CLIENT速度=" + m_bTimeScale.ToString();
		if( GUILayout.Button( sTxt + ", 還原", ButtonGuiStyle, height ) )
		{
			// Flips m_bTimeScale and sets Unity's Time.timeScale to 3 or back to 1. This scales
			// local game time only, not the server offset above.
			NumberFunction.Inverse( ref m_bTimeScale );
			if( m_bTimeScale )
				Time.timeScale = 3f;
			else
				Time.timeScale = 1f;
		}
		
	}

	private static void ShowPage3InLine2()
	{
		if( !DebugConsole.IsInit() )
		{
			return;
		}
		
		DebugConsole console = Main.GetInstance().m_DebugConsole;
		GUIStyle ButtonGuiStyle = console.ButtonGuiStyle;
		if( ButtonGuiStyle == null )
		{
			return;
		}
		
		GUILayoutOption height = GUILayout.Height( 50f );
	}

	private static void ShowPage3InLine3()
	{
		if( !DebugConsole.IsInit() )
		{
			return;
		}
		
		DebugConsole console = Main.GetInstance().m_DebugConsole;
		GUIStyle ButtonGuiStyle = console.ButtonGuiStyle;
		if( ButtonGuiStyle == null )
		{
			return;
		}
		
		GUILayoutOption height = GUILayout.Height( 50f );
	}

	//================================================================
	// Test Function - 測試用途
	//================================================================

	static void HandleDebugModePanel()
	{
		// The panel shows only while the console component is enabled and either the console is
		// open or a page above 0 is selected. Because this runs every frame from OnUpdate,
		// SetActive follows those changes right away.
		bool bShow = false;
		
		// Debug Console
		if( Main.GetInstance().m_DebugConsole.enabled )
		{
			// open
			if( DebugConsole.IsOpen )
			{
				bShow = true;
			}
			// page > 0
			else if( m_nPage > 0 )
			{
				bShow = true;
			}
		}
		
		ShowDebugModePanel( bShow );
	}

	static void ShowDebugModePanel( bool bShow )
	{
		//panel
		Main.GetInstance().m_DebugModePanel.SetActive( bShow );
	}

	static void _LogAppInfo()
	{
		Main.GetInstance().LogFlag();
		GameClient.GetGameClient().LogFlag();
		_LogBundleInfo();
	}

	/// <summary>
	/// Writes fixed literal bundle strings to the log between start and end markers. Nothing is
	/// read from the build here.
	/// </summary>
	static void _LogBundleInfo()
	{
		Debug.Log( "_LogBundleInfo:start" );
		
		Debug.Log( "BUNDLE_IDENTIFIER=com.SELVANOR.WeaponShop" );
		Debug.Log( "BUNDLE_VERSION=1.013.4" );
		
		Debug.Log( "_LogBundleInfo:end" );
	}

}
