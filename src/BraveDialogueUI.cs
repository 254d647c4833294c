/*
 * Shows a brave's dialogue window built from a BraveDialogueUIRequest: the portrait, a name and
 * level label, morale and money reward pop-ups, and text split into pages on "<p>".
 * OnShowBraveDialogueUI resets the UI and state, stores the request, then either finishes at once
 * (when the client has dialogue display off) or shows the window and its first page. Each OnClick
 * moves to the next page, and a click after the last page calls FinishDialog. FinishDialog hides
 * the window and either starts the timed end effect, which Update ends after one second, or acts
 * right away by sending the request's callback message or changing to the social stage. The
 * exp/coin sound plays at most once until DefaultParameter resets m_PlayExpCoinSoundRequest.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using EntityLibrary;

/// <summary>
/// Input for one dialogue: Exp is shown as the morale reward, Money as the money reward, and either
/// attached web-client request makes FinishDialog run the end effect instead of calling back at
/// once.
/// </summary>
public class BraveDialogueUIRequest
{
	public uint BraveID;
	public EHead Head = EHead.EH_SMILE;
	public string Content = string.Empty;
	/// <summary>
	/// The callback fires only when both the target and a non-empty CallbackFunctionName are set;
	/// Msg is passed as the SendMessage argument.
	/// </summary>
	public UnityEngine.GameObject CallBackGameObject;
	public string CallbackFunctionName = string.Empty;
	public object Msg;
	public uint Exp;
	public uint Money;
	public VerifyOrderWebClientRequest m_VerifyOrderWebClientRequest;
	public FriendForgeWebClientRequest m_FriendForgeWebClientRequest;
	
	public BraveDialogueUIRequest( uint F_BraveID , EHead F_Head , string F_Content )
	{
		BraveID = F_BraveID;
		Head = F_Head;
		Content = F_Content;
	}
}

public class BraveDialogueUI : QuamezoRootUI 
{
	//log訊息顯示類別
	public const string LOG_SCOPE = "BraveDialogueUI:";
	/// <summary>
	/// Static, so it is shared by every instance; it only gates the Debug.Log calls.
	/// </summary>
	static bool m_IsShowLog = false;

	//事件
	public const string SHOW_BRAVE_DIALOGUE_UI_FUNCTION_NAME = "OnShowBraveDialogueUI";

	//Brave頭像
	public UILabel m_DialogueContentUILabel;
	public UISprite m_DialogueUISprite;
	public ImgBraveUnit m_ImgBraveUnit;
	public UILabel m_MoraleUILabel;
	public UILabel m_MoneyUILabel;
	public UISprite m_MoraleSprite;
	public UISprite m_MoneySprite;
	public GameObject m_ExpPosition;
	public GameObject m_CoinPosition;
	public UILabel m_NameUILabel;
	/// <summary>
	/// The four clones are made by ReflashUI for the pop effect and destroyed again in DefaultUI or
	/// before each re-clone.
	/// </summary>
	private GameObject m_CloneMoraleLable;
	private GameObject m_CloneMoraleSprite;
	private GameObject m_CloneMoneyLable;
	private GameObject m_CloneMoneySprite;
	/// <summary>
	/// Reset to true by DefaultParameter and cleared by PlayExpCoinSound after its first play.
	/// </summary>
	[HideInInspector]public bool m_PlayExpCoinSoundRequest = true;

	//特效設置
	private const float m_FXEndTime = 1.0f;//停留時間
	private float m_FXEndTimer = 0.0f;
	/// <summary>
	/// Set by PlayEndFX and polled each frame by EndFXReciprocalUpdate until m_FXEndTimer passes
	/// m_FXEndTime.
	/// </summary>
	private bool m_FXEndReciprocal = false;

	/// <summary>
	/// Null between DefaultParameter and the assignment in OnShowBraveDialogueUI, which is what
	/// CheckData rejects.
	/// </summary>
	private BraveDialogueUIRequest m_BraveDialogueRequest;
	
	//對話列表
	private List<string> m_OrderTalkRowList = new List<string>();
	/// <summary>
	/// Index of the next page to show; it equals m_OrderTalkRowList.Count once every page has been
	/// shown.
	/// </summary>
	private int m_NowOrderTalkRow = 0;

	// Use this for initialization
	void Start() 
	{

	}

	// Update is called once per frame
	void Update() 
	{
		EndFXReciprocalUpdate();
	}

	/// <summary>
	/// Pop-ups are built only for a verify-order request: a morale text with m_AddMorale, the brave
	/// icon at local x -120, and a fresh BraveWalkUnitMarkUI under m_PopTextEffect. A friend-forge
	/// request only reaches the fade and timer at the end.
	/// </summary>
	private void PlayEndFX()
	{
		if (null != m_BraveDialogueRequest.m_VerifyOrderWebClientRequest)
		{
			VerifyOrderWebClientRequest _HandOverItemsWebClientRequest = m_BraveDialogueRequest.m_VerifyOrderWebClientRequest;
			// The order's NPC id serves as the brave id for the icon and the morale lookup.
			uint _BraveID = ( uint )_HandOverItemsWebClientRequest.m_NpcID;
			Main.GetInstance().m_PopUpTextFXUI.OnShowPopUpTextUI( StringTranslator.GetText( "ITEM_MORALE" ) + 
				QuamezoHelper.GetNumString( _HandOverItemsWebClientRequest.m_AddMorale ) , 0 );
			Main.GetInstance().m_PopUpSpriteFXUI.OnShowPopUpSpriteUIByLocalPosition( QuamezoHelper.GetIconBraveName( _BraveID ) , new Vector3( -120.0f , 0.0f ));
			if (null == Main.GetInstance().m_PopUpChildObjFXUI)
			{
				Debug.LogError("Main.GetInstance().m_PopUpChildObjFXUI == null");
			}
			if (null == Main.GetInstance().m_PopUpChildObjFXUI.m_PopTextEffect.gameObject)
			{
				Debug.LogError("Main.GetInstance().m_PopUpChildObjFXUI.m_PopTextEffect.gameObject == null");
			}
			// Old children are removed first so repeated end effects don't stack marks under the
			// same parent.
			UIHelper.DestoryChilds( Main.GetInstance().m_PopUpChildObjFXUI.m_PopTextEffect.gameObject );
			BraveWalkUnitMarkUI _BraveWalkUnitMarkUI = UIHelper.CreatePrefab("BraveWalkUnitMarkUIPrefab", Main.GetInstance().m_PopUpChildObjFXUI.m_PopTextEffect.gameObject, false).GetComponent<BraveWalkUnitMarkUI>();	
			string _MoralePicFunctionName = string.Empty;
			float _MoraleValue = 0;
			BraveSystem.GetInstance().GetBraveMoraleData( _BraveID, out _MoralePicFunctionName , out _MoraleValue );
			//傳遞數值
			BraveWalkUnitMarkUIRequest _Request = new BraveWalkUnitMarkUIRequest();
			_Request.m_nOrder = 200;
			_Request.m_fScale = 1.0f;
			_Request.m_sMoralePic = _MoralePicFunctionName;
			_Request.m_fMoraleValue = _MoraleValue;
			_Request.m_sBraveName = string.Empty;
			_Request.m_eBraveType = EBraveType.EBT_ADVENTURE;
			// In morale test mode the otherwise empty name gets the raw morale number appended.
			if (Main.ENABLE_MORALE_TEST_MODE)
			{	
				APIResult.NpcMorale _NpcMorale = GameClient.GetGameClient().FindNpcMoraleByList(_BraveID);
				if (null != _NpcMorale)
				{
					_Request.m_sBraveName += "(士氣=" + _NpcMorale.Num + ")";
				}
			}
			_BraveWalkUnitMarkUI.OnShowBraveWalkUnitMarkUI(_Request);
			Main.GetInstance().m_PopUpChildObjFXUI.OnShowPopUpChildObjFXUI( -150 );
			PlayExpCoinSound();
		}

		Main.GetInstance().m_FadeUI.SetActive( true );
		m_FXEndReciprocal = true;
	}
	
	/// <summary>
	/// Adds Time.deltaTime each frame. The check is strictly greater, so a total of exactly 1.0
	/// waits one more frame. It then runs the deferred finish once and resets the flag, timer and
	/// fade.
	/// </summary>
	void EndFXReciprocalUpdate()
	{
		if ( m_FXEndReciprocal )
		{
			m_FXEndTimer += Time.deltaTime;
			if ( m_FXEndTimer > m_FXEndTime )
			{
				// A friend visit takes precedence, and in that case the request's callback is not
				// sent at all.
				if (FriendVisitResultPrefs.GetInstance().IsVisit)
				{
					Main.GetInstance().ChangeStage(SocialStage.GetInstance());
				}
				else
				if (null != m_BraveDialogueRequest && 
					null != m_BraveDialogueRequest.CallBackGameObject && 
					string.Empty != m_BraveDialogueRequest.CallbackFunctionName)
				{
					m_BraveDialogueRequest.CallBackGameObject.SendMessage( m_BraveDialogueRequest.CallbackFunctionName , m_BraveDialogueRequest.Msg );
				}
				m_FXEndReciprocal = false;
				m_FXEndTimer = 0;
				Main.GetInstance().m_FadeUI.SetActive( false );
			}
		}
	}

	public override void InitByAwake()
	{

	}

	public override bool CheckGameObject()
	{
		string _LogString = LOG_SCOPE;
		if (m_IsShowLog)
		{
			Debug.Log(_LogString);
		}

		//CheckGameObject
		if ( null == m_DialogueContentUILabel || 
			null == m_ImgBraveUnit ||
			null == m_MoraleUILabel ||
			null == m_MoneyUILabel ||
			null == m_DialogueUISprite )
		{
			Debug.LogError( _LogString + "GameObject UIButton Or UISprite Or UILabel is null" );
			return false;
		}

		return true;
	}

	public override bool CheckData()
	{
		string _LogString = LOG_SCOPE;
		if (m_IsShowLog)
		{
			Debug.Log(_LogString);
		}

		//CheckData
		if ( null == m_BraveDialogueRequest )
		{
			Debug.LogError( _LogString + "Data == null" );
			return false;
		}

		return true;
	}
	
	/// <summary>
	/// Returns early if the widget references fail the check. Otherwise it hides the reward labels
	/// and sprites, destroys any popped clones, blanks the text and unloads the portrait.
	/// </summary>
	public override void DefaultUI()
	{
		string _LogString = LOG_SCOPE;
		if (m_IsShowLog)
		{
			Debug.Log(_LogString);
		}

		//CheckGameObject
		if ( false == CheckGameObject() )
		{
			return;
		}
		m_NameUILabel.text = string.Empty;
		m_MoraleUILabel.gameObject.SetActive(false);
		m_MoraleSprite.gameObject.SetActive(false);
		m_MoneyUILabel.gameObject.SetActive(false);
		m_MoneySprite.gameObject.SetActive(false);
		NGUITools.Destroy(m_CloneMoraleLable);
		NGUITools.Destroy(m_CloneMoraleSprite);
		NGUITools.Destroy(m_CloneMoneyLable);
		NGUITools.Destroy(m_CloneMoneySprite);
		ConversationContent( string.Empty );
		DestoryImgBraveUnit();
	}

	/// <summary>
	/// Runs after DefaultUI in OnShowBraveDialogueUI and clears the request, so the new request
	/// must be stored after this call.
	/// </summary>
	public override void DefaultParameter()
	{
		ClearTalkData();
		m_BraveDialogueRequest = null;
		m_PlayExpCoinSoundRequest = true;
	}
	
	public bool IsOpen()
	{
		return m_RootGameObject.activeInHierarchy;
	}
	
	/// <summary>
	/// When dialogue display is off, FinishDialog still runs, so effects and callbacks happen
	/// without the window ever showing.
	/// </summary>
	public void OnShowBraveDialogueUI( BraveDialogueUIRequest Msg )
	{
		string _LogString = LOG_SCOPE + "OnShowBraveDialogueUI, ";
		if ( m_IsShowLog ) Debug.Log( _LogString );

		//Default UI
		DefaultUI();

		//Default Parameter
		DefaultParameter();

		//Store New Value
		m_BraveDialogueRequest = Msg;

		//CheckData
		if ( false == IsCheckSuccess( true ) )
		{
			return;
		}
		if (GameClient.GetGameClient().IsShowDialogue == false)
		{
			FinishDialog();
			return;
		}
		ShowHideUI( true );
		ReflashUI();
	}

	public void OnHideBraveDialogueUI()
	{
		string _LogString = LOG_SCOPE + "OnHideBraveDialogueUI, ";
		if ( m_IsShowLog )
		{
			Debug.Log(_LogString);
		}
		ShowHideUI( false );
	}

	/// <summary>
	/// Example with content "A&lt;p&gt;B": showing displays A (index 1), the first click shows B
	/// (index 2), and the second click finds no page left and finishes. With empty content the list
	/// is empty, so the first click finishes.
	/// </summary>
	public void OnClick()
	{
		string _LogString = LOG_SCOPE + "OnClick, ";
		if ( m_IsShowLog )
		{
			Debug.Log(_LogString);
		}
		if (false == IsCheckSuccess(true))
		{
			return;
		}
		if ( IsConversationOver() )
		{
			FinishDialog();
		}
	}

	/// <summary>
	/// Branches are tried in order: verify-order, friend-forge, callback, then visit. In the two
	/// effect branches the callback or stage change is deferred to EndFXReciprocalUpdate.
	/// </summary>
	void FinishDialog()
	{
		string _LogString = LOG_SCOPE + "FinishDialog:";
		if ( m_IsShowLog )
		{
			Debug.Log(_LogString);
		}
		OnHideBraveDialogueUI();
		if (null != m_BraveDialogueRequest.m_VerifyOrderWebClientRequest)
		{
			//取得酒幣酒杯後的FX
			PlayEndFX();			
		}
		else
		if (null != m_BraveDialogueRequest.m_FriendForgeWebClientRequest)
		{
			//假錢交易
			Main.GetInstance().m_WaitingUI.ShowUI(true);
			PlayEndFX();
		}
		else
		if (null != m_BraveDialogueRequest && 
			null != m_BraveDialogueRequest.CallBackGameObject && 
			string.Empty != m_BraveDialogueRequest.CallbackFunctionName)
		{
			m_BraveDialogueRequest.CallBackGameObject.SendMessage( m_BraveDialogueRequest.CallbackFunctionName, m_BraveDialogueRequest.Msg );
		}
		else if (FriendVisitResultPrefs.GetInstance().IsVisit)
		{
			Main.GetInstance().ChangeStage(SocialStage.GetInstance());
		}
	}

	/// <summary>
	/// Routes to PlayExpCoinSound, whose flag keeps the sound to a single play per request.
	/// </summary>
	public void EffectFinish()
	{
		string _LogString = LOG_SCOPE + "OnClick, ";
		if ( m_IsShowLog )
		{
			Debug.Log(_LogString);
		}
		PlayExpCoinSound();
	}

	/// <summary>
	/// Non-empty content is split into pages and the first page is shown. Empty content hides the
	/// bubble sprite and leaves the page list empty.
	/// </summary>
	private void ReflashUI()
	{
		//Reflash Content
		if ( m_BraveDialogueRequest.Content != string.Empty )
		{
			m_DialogueUISprite.enabled = true;
			CreateOrderTalkRowList( m_BraveDialogueRequest.Content );
			ChangeConversationContent();
		}
		else
		{
			m_DialogueUISprite.enabled = false;
		}

		//Reflash Brave圖示
		CreateImgBraveUnit( m_BraveDialogueRequest.BraveID , m_BraveDialogueRequest.Head );
		NPCTemplate _NPCTemplate = TableManager.GetNPCTemplate( m_BraveDialogueRequest.BraveID );
		m_NameUILabel.text = QuamezoHelper.GetBraveNameAndLvString( _NPCTemplate.Name , _NPCTemplate.Lv );

		// ReflashRewardUI fills and shows the original labels, the lines below hide them again,
		// and the pop effect then runs on clones made from them.
		ReflashRewardUI( m_BraveDialogueRequest.Exp, m_BraveDialogueRequest.Money );
		m_MoraleUILabel.gameObject.SetActive(false);
		m_MoraleSprite.gameObject.SetActive(false);
		// Exp, not a separate morale field, decides whether the morale pop appears.
		if (0 != m_BraveDialogueRequest.Exp)
		{
			if ( m_CloneMoraleLable )
			{
				NGUITools.Destroy(m_CloneMoraleLable);
			}
			m_CloneMoraleLable = UIHelper.CloneUIObject( m_MoraleUILabel );
			m_CloneMoraleLable.GetComponent<PopTextEffect>().enabled = true;
			m_CloneMoraleLable.GetComponent<PopTextEffect>().Pop();
			if ( m_CloneMoraleSprite )
			{
				NGUITools.Destroy(m_CloneMoraleSprite);
			}
			m_CloneMoraleSprite = UIHelper.CloneUIObject( m_MoraleSprite );
			m_CloneMoraleSprite.GetComponent<PopTextEffect>().enabled = true;
			m_CloneMoraleSprite.GetComponent<PopTextEffect>().Pop();
		}

		m_MoneyUILabel.gameObject.SetActive(false);
		m_MoneySprite.gameObject.SetActive(false);
		if (0 != m_BraveDialogueRequest.Money)
		{
			if ( m_CloneMoneyLable )
			{
				NGUITools.Destroy(m_CloneMoneyLable);
			}
			m_CloneMoneyLable = UIHelper.CloneUIObject( m_MoneyUILabel );
			m_CloneMoneyLable.GetComponent<PopTextEffect>().enabled = true;
			m_CloneMoneyLable.GetComponent<PopTextEffect>().Pop();
			if ( m_CloneMoneySprite )
			{
				NGUITools.Destroy(m_CloneMoneySprite);
			}
			m_CloneMoneySprite = UIHelper.CloneUIObject( m_MoneySprite );
			m_CloneMoneySprite.GetComponent<PopTextEffect>().enabled = true;
			m_CloneMoneySprite.GetComponent<PopTextEffect>().Pop();
		}
	}

	private void CreateImgBraveUnit( uint BraveID , EHead Head )
	{
		string _LogString = LOG_SCOPE + "CreateImgBraveUnit:";
		if ( m_IsShowLog )
		{
			Debug.Log(_LogString + ", BraveID:" + BraveID + ", Head:" + Head );
		}
		// A BraveID of 0 loads no portrait.
		if( 0 != BraveID )
		{
			string _ImgBraveName = QuamezoHelper.GetImgBraveName( BraveID );
			m_ImgBraveUnit.LoadUnit( _ImgBraveName , Head );
		}
	}
	private void DestoryImgBraveUnit()
	{
		if ( m_IsShowLog )
		{
			Debug.Log(LOG_SCOPE + "DestoryImgBraveUnit");
		}
		if ( m_ImgBraveUnit )
		{
			m_ImgBraveUnit.DestroyUnit();
		}
	}

	//==================================================================================
	/**
	 * 函式名稱: ClearTalkData
	 * 函式功能: ClearTalkData
	 * 參數: 略
	 * 回傳值: 空
	 */
	private void ClearTalkData()
	{
		if ( m_IsShowLog )
		{
			Debug.Log( LOG_SCOPE + "ClearTalkData" );
		}
		m_OrderTalkRowList.Clear();
		m_NowOrderTalkRow = 0;
	}

	// CreateOrderTalkRowList:加入每段對話內容( <p> 分隔 )
	private void CreateOrderTalkRowList( string Text )
	{
		if ( m_IsShowLog )
		{
			Debug.Log( LOG_SCOPE + "CreateOrderTalkRowList Text:" + Text );
		}
		ClearTalkData();
		Regex Seperator = new Regex( "<p>" );
		string[] _OrderTalkRowArray = Seperator.Split( Text );
		for ( int i = 0 ; i < _OrderTalkRowArray.Length; i++ )
		{
			m_OrderTalkRowList.Add( _OrderTalkRowArray[i] );
		}
	}
	
	// IsConversationOver:傳回是否在訊息列表尾端，並且做狀況變更。
	private bool IsConversationOver()
	{
		if ( m_IsShowLog )
		{
			Debug.Log( LOG_SCOPE + "IsConversationOver" );
		}
		if( false == ChangeConversationContent() )
		{
			return true;
		}
		return false;
	}

	// ChangeConversationContent:回傳true 代表成功生出一段對話，傳回false 代表內容結束。
	private bool ChangeConversationContent()
	{
		string _LogString = LOG_SCOPE + "ChangeConversationContent:";
		if ( m_IsShowLog )
		{
			Debug.Log( _LogString + "m_OrderTalkRowList.Count:" + m_OrderTalkRowList.Count );
		}

		if ( null == m_OrderTalkRowList || m_OrderTalkRowList.Count <= 0 )
		{
			return false;
		}

		m_DialogueUISprite.enabled = true;

		//已到對話尾端
		if ( m_NowOrderTalkRow == m_OrderTalkRowList.Count )
		{
			return false;
		}

		//先變更content
		ConversationContent( m_OrderTalkRowList[m_NowOrderTalkRow] );
		m_NowOrderTalkRow++;
		return true;

	}

	private void ConversationContent( string Text )
	{
		string _LogString = LOG_SCOPE + "ConversationContent:";
		if ( m_IsShowLog )
		{
			Debug.Log( _LogString + "Text:" + Text );
		}
		if ( null == m_DialogueContentUILabel )
		{
			Debug.LogError( _LogString + "m_UILabel == null" );
			return;
		}
		m_DialogueContentUILabel.text = Text;
	}

	/// <summary>
	/// A zero amount leaves its label hidden. A non-zero amount is formatted by GetCountString, and
	/// its label is shown.
	/// </summary>
	private void ReflashRewardUI( uint Morale , uint Money )
	{
		string _LogString = LOG_SCOPE + "ReflashRewardUI:";
		if ( m_IsShowLog )
		{
			Debug.Log( _LogString + "Morale:" + Morale + ", Money:" + Money );
		}
		m_MoneySprite.gameObject.SetActive( false );
		m_MoraleSprite.gameObject.SetActive( false );
		m_MoraleUILabel.gameObject.SetActive(false);
		m_MoneyUILabel.gameObject.SetActive(false);
		string _Morale = string.Empty;
		string _Money = string.Empty;
		if ( Morale != 0 )
		{
			_Morale = QuamezoHelper.GetCountString( Morale );
			m_MoraleUILabel.gameObject.SetActive(true);
			m_MoraleUILabel.text = _Morale;
		}
		if ( Money != 0 )
		{
			_Money = QuamezoHelper.GetCountString( Money );
			m_MoneyUILabel.gameObject.SetActive( true );
			m_MoneyUILabel.text = _Money;
		}
	}
	
	/// <summary>
	/// Plays only while the flag is set and at least one reward is non-zero, then clears the flag
	/// so later calls from PlayEndFX or EffectFinish stay silent.
	/// </summary>
	private void PlayExpCoinSound()
	{
		if ( m_PlayExpCoinSoundRequest )
		{
			if (m_BraveDialogueRequest.Exp != 0 || m_BraveDialogueRequest.Money != 0)
			{
				SoundManager.GetInstance().PlaySound( QuamezoHelper.ESoundType.EST_EXP_COIN );
				m_PlayExpCoinSoundRequest = false;
			}
		}
	}
}
