/*
 * Root UI for scenario events. It holds one group GameObject per kind of element (input blockers,
 * message buttons, texts, messages, sprites, animations, common objects, skip button and a screen
 * touch board) and a list object that wraps each group's children. OnShowTrainUI checks the
 * groups, fills every list once through _InitChild and shows the UI, while HideAllEffect resets
 * everything to hidden. Screen and message-button clicks hide the current message and ask
 * TrainManager for the next command, and the skip button jumps to a sub story. A static flag
 * chooses between NGUIMessageList and MessageList for every message call.
 */
using UnityEngine;

/// <summary>
/// シナリオイベント（会話、エフェクトなど）UI
/// </summary>
public class TrainEffectUI : QuamezoRootUI {
	public const string LOG_SCOPE = "TrainEffectUI:";
	private static bool m_IsShowLog = false;
	
	[HideInInspector]
	public Train.BlockInputList m_BlockInputList = new Train.BlockInputList();
	public GameObject m_BlockInputBoardGroup;
	
	[HideInInspector]
	public Train.MessageBtnList m_MessageBtnList = new Train.MessageBtnList();
	public GameObject m_MessageBtnGroup;
	
	[HideInInspector]
	public Train.TextList m_TextList = new Train.TextList();
	public GameObject m_TextGroup;
	
	[HideInInspector]
	public Train.MessageList m_MessageList = new Train.MessageList();
	[HideInInspector]
	public Train.NGUIMessageList m_NGUIMessageList = new Train.NGUIMessageList();
	/// <summary>
	/// This group is shared by both message lists; only the one selected by IS_USE_NGUI_MESSAGE is
	/// filled from it.
	/// </summary>
	public GameObject m_MessageGroup;
	
	public GameObject m_ScreenEventBoard;
	
	[HideInInspector]
	public Train.ABSpriteList m_ABSpriteList = new Train.ABSpriteList();
	public GameObject m_ABSpriteGroup;

	[HideInInspector]
	public Train.SpriteList m_SpriteList = new Train.SpriteList();
	public GameObject m_SpriteGroup;

	[HideInInspector]
	public Train.AnimatList m_AnimatList = new Train.AnimatList();
	public GameObject m_AnimatGroup;

	public GameObject m_SkipBtnGroup;
	
	[HideInInspector]
	public Train.CommonObjectList m_CommonObjectList = new Train.CommonObjectList();
	public GameObject m_CommonObjectGroup;
	
	///<summary>
	/// 子UIの初期化が完了しているか
	///</summary>
	private bool m_bIsInitChild = false;

	///<summary>
	/// NGUIオブジェクト描画か atlasオブジェクト描画か
	///</summary>
	private static bool m_bIsUseNguiMessage = true;
	/// <summary>
	/// Read-only view of m_bIsUseNguiMessage, which nothing in this class reassigns, so every
	/// message branch here takes the NGUI path.
	/// </summary>
	public static bool IS_USE_NGUI_MESSAGE {
		get { return m_bIsUseNguiMessage; }
	}

	private void Start() {
		if (m_IsShowLog) {
			Debug.Log(LOG_SCOPE + "Start:");
		}
	}
	
	private void Update () {
		if (IS_USE_NGUI_MESSAGE) {
			// Forwards the frame tick to the selected message list only; NGUIMessageList.Update
			// does nothing.
			m_NGUIMessageList.Update();
		} else {
			m_MessageList.Update();
		}
	}

	/// <summary>
	/// awake時に一度だけ行いたい初期化処理
	/// </summary>
	public override void InitByAwake() {
		m_IsEnableBackgroundUI = false;
		// Prepares TrainManager data once, as part of the awake-time initialization.
		TrainManager.Instance.InitData();
	}
	
	/// <summary>
	/// 必須のGameObjectのチェック（アサートとして使用）
	/// </summary>
	public override bool CheckGameObject() {
		string _sScope = LOG_SCOPE + "CheckGameObject";
		if(m_IsShowLog) {
			Debug.Log(_sScope);
		}
		
		// All ten group references must be set; Unity's overloaded bool check also fails for
		// destroyed objects.
		if(!m_BlockInputBoardGroup || !m_MessageBtnGroup || !m_TextGroup || !m_MessageGroup || !m_ScreenEventBoard || !m_ABSpriteGroup || !m_SpriteGroup || !m_AnimatGroup || !m_SkipBtnGroup || !m_CommonObjectGroup) {
			Debug.LogError(_sScope + "GameObject UIButton Or UISprite Or UILabel is null");
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// 必須のDataのチェック（アサートとして使用）
	/// </summary>
	public override bool CheckData()
	{
		string _sScope = LOG_SCOPE + "CheckData";
		if(m_IsShowLog) {
			Debug.Log(_sScope);
		}
		return true;
	}
	
	public override void DefaultUI() {
		string _sScope = LOG_SCOPE + "DefaultUI";
		if(m_IsShowLog) {
			Debug.Log(_sScope);
		}
		
		// Only validates the group references; no default state is applied here.
		if(!CheckGameObject()) {
			return;
		}
	}
	
	/// <summary>
	/// パラメーターの初期化
	/// </summary>
	public override void DefaultParameter() {
	}
	
	/// <summary>
	/// この UI を表示するときに使用してください
	/// </summary>
	public void OnShowTrainUI() {
		string _sScope = LOG_SCOPE + "OnShowFriendUI:";
		if(m_IsShowLog) {
			Debug.Log(_sScope);
		}
		
		// Nothing is initialized or shown if the base check fails.
		if(!IsCheckSuccess(true)) {
			return;
		}
		
		// 子オブジェクトの初期化（時間がかかるので、OnShowUI() では実行しない）
		if(!_InitChild()) {
			Debug.LogError(_sScope + "_InitChild fail");
			return;
		}
		
		ShowHideUI(true);
	}
	
	/// <summary>
	/// この UI を非表示にするときに使用してください
	/// </summary>
	public void OnHideTrainUI() {
		string _sScope = LOG_SCOPE + "OnHideTrainUI:";
		if(m_IsShowLog) {
			Debug.Log(_sScope);
		}
		
		ShowHideUI(false);
	}
	
	/// <summary>
	/// ロード後に初期設定するのに使用してください
	/// </summary>
	public void HideAllEffect() {
		string _sScope = LOG_SCOPE + "HideAllEffect:";
		if(m_IsShowLog) {
			Debug.Log(_sScope);
		}
		
		m_BlockInputList.HideAll();
		m_MessageBtnList.HideAll();
		m_TextList.HideAll();
		// The board and the skip group are plain objects switched off directly, with no null
		// check, unlike ShowScreenEventBoard and HideSkipBtn.
		m_ScreenEventBoard.SetActive(false);
		m_ABSpriteList.HideAll();
		m_SpriteList.HideAll();
		m_AnimatList.HideAll();
		m_SkipBtnGroup.SetActive(false);
		m_CommonObjectList.HideAll();
		
		// Only the selected message list is hidden, matching the one _InitChild filled.
		if (IS_USE_NGUI_MESSAGE) {
			m_NGUIMessageList.HideAll();
		} else {
			m_MessageList.HideAll();
		}
	}
	
	/// <summary>
	/// 画面タッチしたときに使用してください
	/// </summary>
	public void OnClickScreenEventBoard() {
		string _sScope = LOG_SCOPE + "_OnClickScreenEventBoard:";
		if(m_IsShowLog) {
			Debug.Log(_sScope);
		}
		
		if (IS_USE_NGUI_MESSAGE) {
			m_NGUIMessageList.HideAll();
		} else {
			// 開始中に押されたら完了状態にしてから、次・終了にしてください
			if(m_MessageList.IsShow()) {
				m_MessageList.ForceFinishFadein();
			}

			m_MessageList.HideAll();
		}
		// The board is hidden before NextCommand, so if the next command shows it again, this
		// method does not switch it off afterwards.
		HideScreenEventBoard();
		
		TrainManager.Instance.NextCommand();
	}
	
	/// <summary>
	/// 画面タッチボードを表示したときに使用してください
	/// </summary>
	public void ShowScreenEventBoard() {
		string _sScope = LOG_SCOPE + "_OnClickScreenEventBoard:";
		
		if(m_ScreenEventBoard == null) {
			Debug.LogError(_sScope + "!m_ScreenEventBoard");
			return;
		}
		m_ScreenEventBoard.SetActive(true);
	}

	/// <summary>
	/// 画面タッチボードを非表示したときに使用してください
	/// </summary>
	public void HideScreenEventBoard() {
		string _sScope = LOG_SCOPE + "HideScreenEventBoard:";
		
		if(m_ScreenEventBoard == null) {
			Debug.LogError(_sScope + "!m_ScreenEventBoard");
			return;
		}
		m_ScreenEventBoard.SetActive(false);
	}
	
	/// <summary>
	/// シナリオイベントの会話ボダンのタッチした処理
	/// </summary>
	public void OnClickMessageNextBtn() {
		// メッセージのを非表示
		if (IS_USE_NGUI_MESSAGE) {
			m_NGUIMessageList.HideAll();
		} else {
			// Only the non-NGUI branch hides the touch board here; in the NGUI branch the board
			// keeps its state.
			if(_IsShowScreenEventBoard()) {
				HideScreenEventBoard();
			}
			m_MessageList.HideAll();
		}
		
		m_MessageBtnList.HideAll();
		
		// 次へ
		TrainManager.Instance.NextCommand();
	}
	
	
	/// <summary>
	/// スキップボダンのタッチした処理
	/// </summary>
	public void OnClickSkipBtn() {
		// The jump target comes from UICustomData, the same helper ShowSkipBtn uses to store
		// m_nCallStoryID on the button.
		int _nStoryID = UICustomData.GetTouchObjID();
		TrainManager.Instance.GotoSubStory(_nStoryID);
	}
	
	/// <summary>
	/// スキップボダンの表示
	/// </summary>
	public void ShowSkipBtn(CTrainCommand Argu) {
		string _sScope = LOG_SCOPE + "ShowSkipBtn:";

		if(m_SkipBtnGroup == null) {
			Debug.LogError(_sScope + "!m_SkipBtnGroup");
			return;
		}
		
		// The group is activated before the anchor and button lookups, so a failed lookup leaves
		// the skip group visible but unconfigured.
		m_SkipBtnGroup.SetActive(true);
		
		UIAnchor _Anchor = UIHelper.GetChildComponentWithIndex<UIAnchor>(m_SkipBtnGroup.gameObject, 0);
		if(! _Anchor) {
			Debug.LogError(_sScope + "_Anchor is null");
			return;
		}
		_Anchor.side = Argu.m_eAnchor;
		
		UIButton _SkipBtn = UIHelper.GetChildComponentWithIndex<UIButton>(_Anchor.gameObject, 0);
		if(! _SkipBtn) {
			Debug.LogError(_sScope + "_Btn is null");
			return;
		}
		
		UIHelper.SetUIPosition(_SkipBtn.gameObject, Argu.m_vPosition.x, Argu.m_vPosition.y);
		
		// ボタンにIDを設定
		UICustomData.SetID(_SkipBtn.gameObject, Argu.m_nCallStoryID);
	}

	/// <summary>
	/// スキップボダンを非表示したときに使用してください
	/// </summary>
	public void HideSkipBtn() {
		string _sScope = LOG_SCOPE + "HideSkipBtn:";
		
		if(m_SkipBtnGroup == null) {
			Debug.LogError(_sScope + "!m_SkipBtnGroup");
			return;
		}
		m_SkipBtnGroup.SetActive(false);
	}
	
	private bool _InitChild() {
		// The flag is set before any list is filled, so after the first call this returns true at
		// once, and each list's InitChild runs at most once from here.
		if(m_bIsInitChild == true) {
			return true;
		}
		m_bIsInitChild = true;
		
		if(!m_BlockInputList.InitChild(m_BlockInputBoardGroup)) {
			return false;
		}
		if(!m_MessageBtnList.InitChild(m_MessageBtnGroup)) {
			return false;
		}
		if(!m_TextList.InitChild(m_TextGroup)) {
			return false;
		}
		if(!m_ABSpriteList.InitChild(m_ABSpriteGroup)) {
			return false;
		}
		if(!m_SpriteList.InitChild(m_SpriteGroup)) {
			return false;
		}
		if(!m_AnimatList.InitChild(m_AnimatGroup)) {
			return false;
		}
		if(!m_CommonObjectList.InitChild(m_CommonObjectGroup)) {
			return false;
		}
		
		// Only one message list is filled from m_MessageGroup, chosen by the same flag that routes
		// all message calls.
		if (IS_USE_NGUI_MESSAGE) {
			if(!m_NGUIMessageList.InitChild(m_MessageGroup)) {
				return false;
			}
		} else {
			if(!m_MessageList.InitChild(m_MessageGroup)) {
				return false;
			}
		}

		return true;
	}
	
	/// <summary>
	/// シナリオイベントボードを表示中か
	/// </summary>
	private bool _IsShowScreenEventBoard() {
		// activeSelf reads the board's own flag and ignores whether its parents are active.
		return m_ScreenEventBoard.activeSelf;
	}
}
