/*
 * Plays out a five-slot card battle as a singleton stage. OnEnter builds one BattleResult per slot
 * from BattleDataBridge, creates the battle UI prefab, spawns braves, weapons and eyes, then
 * creates the nested GameState objects and starts WaitLoadingState; OnUpdate only advances
 * StateManager. Each state hands over to the next through timers, tween callbacks and the state
 * fields, reading the timing fields and the current slot on the shared instance. After the card
 * intro and the multi-target skills, rounds run from slot 4 down to 0 (intro, slide-in, weapons,
 * single skills, fight, result, slide-out), then victory and finish.
 */
using UnityEngine;
using System.Collections.Generic;
using EntityLibrary;

public class BattleStage : IStage
{
	private const string LOG_SCOPE = "BattleStage ";
	/// <summary>
	/// Name of the prefab that OnEnter instantiates in the camera; every UI lookup in this class
	/// goes through the object created from it.
	/// </summary>
	private const string BATTLE_UI = "BattleUI";

	/// <summary>
	/// Picks the state WaitLoadingState switches to once loading settles: FastBattle jumps straight
	/// to the finish state and skips every round, otherwise the card frame slides in first.
	/// </summary>
	private GameState GetBeginState()
	{
	if( FastBattle){
			return m_BattleFinishState;
		}
		return m_CardFrameSlideInState;
	}

	public float CardFrameSlideInOutDuration=0.5f;	
	public float CardSlideInOutDuration=0.4f;	// ref. battle_ui.prefab, each card duration = 0.2, delay = 0.1f, duration += 0.1
	/// <summary>
	/// SlideBarve writes this onto both brave position tweens before every slide in or out.
	/// </summary>
	public float BraveInOutDuration=0.5f;
	/// <summary>
	/// ReadyGoState adds these, with WaitReadyToGoDuration, as cumulative thresholds: with the
	/// defaults Ready hides after 1.0 s and Go hides after 1.9 s.
	/// </summary>
	public float ShowReadyDuration=1.0f;
	public float ShowGoDuration=0.9f;
	/// <summary>
	/// BattleShowVictory waits this long before its sound and fade, then fades for
	/// VistoryFadeoutDuration; adding WaitToBattleFinishStateDuration, the defaults reach the
	/// finish state after 1.5 + 1.5 + 1.0 = 4.0 s.
	/// </summary>
	public float WaitVistoryDuration=1.5f;
	public float VistoryFadeoutDuration=1.5f;
	
	/// <summary>
	/// Each delay is measured on the owning state's own timer; the brave-in delay also gates
	/// CardFrameSlideInState's change to ReadyGoState.
	/// </summary>
	public float WaitATKSoundDuration=0.3f, WaitBraveInSoundDuration=0.3f, WaitBraveOutSoundDuration=1.0f;	// ref. battle.aseprite
	
	/// <summary>
	/// Per-state waits read by the nested states; WaitToBattleWaveIntroStateDuration serves both
	/// BattleBraveSlideOut's advance and the extra argument BraveFallback passes to ChangeState,
	/// and WaitToWeaponEffectStateDuration both ends BattleBraveSlideIn and bounds each
	/// BattleWeaponEffect pass.
	/// </summary>
	public float WaitLoadingStateDuration=1.0f, WaitToReadyGoStateDuration=2.0f, WaitToMultiTargetSkillFramePlayState=1.5f, WaitToBattleWaveIntroStateDuration=2.5f, WaitToBattleBraveSlideOutStateStateDuration=1.5f, WaitToBattleBraveSlideInStateStateDuration=2.5f, WaitToWeaponEffectStateDuration=1.5f,  WaitToBattleShowResultStateDuration=1.5f, WaitToBattleFinishStateDuration=1.0f ;
	
	/// <summary>
	/// Five entries, one per slot, rebuilt by InitBattleResult on every OnEnter; entry i pairs my
	/// unit and the enemy unit of slot i, and its Win flag says whether my side won that round.
	/// </summary>
	public List<BattleResult> BattleResultList = new List<BattleResult>();
	/// <summary>
	/// Multi-target skills shown one after another by MultiTargetSkillFrameState before the first
	/// round; refilled by FillBattleUnitSkill.
	/// </summary>
	public List<SkillEffect> MultiTargetSkillList = new List<SkillEffect>();
	public GameStateManager StateManager = new GameStateManager();
	/// <summary>
	/// Slot of the round being played; rounds count down from 4 to 0, see NextNpcIndex.
	/// </summary>
	private int m_CurrentNpcIndex = 4;
	
	// GM flags
	public float WaitReadyToGoDuration;
	public float WaitVSInOutSoundDuration;
	/// <summary>
	/// FastBattle skips all rounds and shows only my slot 0 brave with the fast result dialog;
	/// DebugBattle makes Exit re-enter this stage instead of returning to town.
	/// </summary>
	public bool FastBattle, DebugBattle;

	/// <summary>
	/// Gates the optional Debug.Log calls of this class and its nested states.
	/// </summary>
	public static bool m_IsShowLog = false;
	/// <summary>
	/// Stays null until the first GetInstance call; the static helpers dereference it directly.
	/// </summary>
	private static BattleStage s_Instance=null;
	private BattleUI 		m_BattleUI;
	private GameObject 		m_BattleUIObject;
	private BattleFinishUI 	m_BattleFinishUI;
	private FastBattleFinishDialog	m_FastBattleFinishDialog;
	/// <summary>
	/// Last direction passed to SlideBarve, reported by IsBraveSlideIntoScene.
	/// </summary>
	private bool 			m_BraveSlideIntoScene=false;
	
	/// <summary>
	/// State objects created by InitGameState; the nested states switch between one another through
	/// these fields.
	/// </summary>
	private MultiTargetSkillFrameState	m_MultiTargetSkillFramePlayState;
	private WaitLoadingState			m_WaitLoadingState;
	private ReadyGoState				m_ReadyGoState;
	private CardFrameSlideInState		m_CardFrameSlideInState;
	private BattleWaveIntro				m_BattleWaveIntroState;
	private BraveFallback				m_BraveFallbackState;
	private BattleShowVictory			m_BattleShowVictory;
	private BattleFinish				m_BattleFinishState;
	private BattleSingleSkill			m_BattleSingleSkillState;
	private BattleBraveSlideIn			m_BattleBraveSlideInState;
	private BattleWeaponEffect			m_BattleWeaponEffectState;
	private BattleFightState			m_BattleFightState;
	private BattleShowResultState		m_BattleShowResultState;
	private BattleBraveSlideOut			m_BattleBraveSlideOutState;
	
	/// <summary>
	/// Scale of a masked or unfocused card, paired with the enlarged scale given to the unmasked
	/// cards of the current round.
	/// </summary>
	private static Vector3 CARD_SIZE = new Vector3(0.58f, 0.58f, 1f);
	private static Vector3 CARD_BIG_SIZE = new Vector3(0.68f, 0.68f, 1f);
	/// <summary>
	/// Local position used to hide objects by moving them away; unlike ShowObjectWithTween(false),
	/// the object stays active.
	/// </summary>
	public static Vector3 HIDE_POSITION=new Vector3(0f, 2000f, 0f);
	
	/// <summary>
	/// Creates the shared instance on the first call; later calls return the same object.
	/// </summary>
	public static BattleStage GetInstance()
	{
		if (s_Instance == null) {
			s_Instance = new BattleStage();
		}
		return s_Instance;
	}
	// IStage ===================================================================================
	
	public void OnEnter()
	{
		string ScopeName_OnEnter = LOG_SCOPE + "OnEnter:";
		
		if(m_IsShowLog)
			Debug.Log(ScopeName_OnEnter);

		// Reset the round slot to 4 so a re-entered battle, as Exit does under DebugBattle, starts
		// again from the first round.
		_InitCurrentNpcIndex();
		// Results must exist before the UI work below, because LoadBraveEye and LoadCardsAndUnits
		// read BattleResultList.
		InitBattleResult();

		m_BattleUIObject = UIHelper.CreatePrefabInCamera( BATTLE_UI );
		// On a missing prefab or child component this returns before InitGameState, so no battle
		// state is created on this entry.
		if (!m_BattleUIObject) {
			Debug.LogError(ScopeName_OnEnter + "UI Component is null");
			return;
		}
		
		m_BattleUI = m_BattleUIObject.GetComponent<BattleUI>();
		m_FastBattleFinishDialog = UIHelper.GetChildComponentWithName<FastBattleFinishDialog>(m_BattleUIObject, "FastBattleFinishDialog");
		
		m_BattleFinishUI = UIHelper.GetChildComponentWithName<BattleFinishUI>(m_BattleUIObject, "BattleFinishDialog");
		if (!m_BattleUI || !m_FastBattleFinishDialog || !m_BattleFinishUI) {
			Debug.LogError(ScopeName_OnEnter + "UI Component is null");
			return;
		}

		m_BattleUI.InitUI();
		// Pass false to the card and frame tween helpers and deactivate the Ready, Go and Fight
		// banners before the states start playing them.
		m_BattleUI.PlayAllCradUITweener(false);
		m_BattleUI.PlayCardFrameUITweener(false);
		ShowGoTweener(false);
		ShowReadyTweener(false);
		ShowFightTweener(false);
		// Creates every state and enters WaitLoadingState; it follows the UI lookups because the
		// states reach the UI through GetBattleUI.
		InitGameState();

		// Eye prefabs load only for slots that hold a card.
		LoadBraveEye();
		
		// Spawns brave units and card widgets from the results built above.
		GetInstance().LoadCardsAndUnits();
		
		SoundManager.GetInstance().PlayMusic(QuamezoHelper.EMusicType.EMT_BG_FORGE, true, true);
		
	}
	
	static public bool IsCurrentStage()
	{
		// Compares by reference against the stage Main reports as current.
		return (GetInstance() == Main.GetInstance().GetCurrentStage())?true:false;
	}
	
	public void OnLoadSuccess()
	{
		Debug.Log("OnLoadSuccess");
	}

	public void OnLoadFail()
	{
		Debug.Log("OnLoadFail");
	}
	
	public void OnUpdate()
	{
		// Each frame advances whichever nested GameState is current.
		StateManager.UpdateState();
	}
	
	public void OnLeave()
	{
		Debug.Log("BattleStage OnLeave");
		// Destroys the whole UI prefab created in OnEnter, together with every child dialog found
		// in it.
		UIHelper.DestroyObject(m_BattleUIObject);
	}
	
	public void OnGUI()
	{
		
	}
	
	public void OnLevelLoaded()
	{
		Debug.Log("BattleStage OnLevelLoaded");
	}

	public bool IsTopUIByVBack(MonoBehaviour CurrentMono)
	{
		// Gathers the shared message boxes plus this stage's dialogs and lets the helper decide
		// whether CurrentMono is the topmost of them.
		List<MonoBehaviour> list = new List<MonoBehaviour>();
		list.Add(Main.GetInstance().m_SystemMsgBox);
		list.Add(Main.GetInstance().m_MessageBoxYesNoUI);
		list.Add(Main.GetInstance().m_MessageBoxUI);
		list.Add(Main.GetInstance().m_MessageBoxInputUI);
		list.Add(m_FastBattleFinishDialog);
		list.Add(m_BattleFinishUI);
		list.Add(m_BattleUI);
		
		bool isTopUI = QuamezoHelper.IsTopUIOfStageByVBack(CurrentMono, list);
		return isTopUI;
	}
	// UI =================================================================	
	public static BattleUI GetBattleUI()
	{
		// Needs the singleton: s_Instance stays null until GetInstance runs, and this dereference
		// would then throw.
		return s_Instance.m_BattleUI;
	}
	
	public static void SetBraveUITweenerOnFinished(EventDelegate.Callback CallbackFun)
	{
		// Hooks only my brave position's tween; SlideBarve starts both sides together with the
		// same duration.
		TweenPosition tp=GetBravePosition(true).GetComponent<TweenPosition>();
		tp.SetOnFinished(CallbackFun);
	}

	public static void SetCardFrameUITweenerOnFinished(EventDelegate.Callback CallbackFun)
	{
		TweenPosition tp=s_Instance.m_BattleUI.MyCardFrame.GetComponent<TweenPosition>();
		tp.SetOnFinished(CallbackFun);
	}
	
	public static void SetCardUITweenerOnFinished(EventDelegate.Callback CallbackFun)
	{
		// Only card 0's tween is hooked, so CardFrameSlideInState's OnCardsTweenFinish fires when
		// that card's tween finishes.
		TweenPosition tp=s_Instance.m_BattleUI.MyCardList[0].GetComponent<TweenPosition>();
		tp.SetOnFinished(CallbackFun);
	}
	
	public static void ShowAllCardMask(bool Show)
	{
		// Masks or unmasks every card on both sides and resets each to CARD_SIZE; MyCardList and
		// EnemyCardList must be at least as long as their mask lists.
		for(int i=0;i<s_Instance.m_BattleUI.MyCardMaskList.Count;++i)
		{
			s_Instance.m_BattleUI.MyCardMaskList[i].SetMask(Show);
			s_Instance.m_BattleUI.MyCardList[i].transform.localScale=CARD_SIZE;
		}
		for(int i=0;i<s_Instance.m_BattleUI.EnemyCardMaskList.Count;++i)
		{
			s_Instance.m_BattleUI.EnemyCardMaskList[i].SetMask(Show);
			s_Instance.m_BattleUI.EnemyCardList[i].transform.localScale=CARD_SIZE;
		}
	}
	
	public static void ShowCardMask(int Index)
	{
		// Highlights one round: masks every card, then unmasks and enlarges the card at Index on
		// both sides. For Index 4 every card ends masked at 0.58 scale except the two slot 4
		// cards, unmasked at 0.68.
		ShowAllCardMask(true);
		
		HideCardMask(true, Index);
		HideCardMask(false, Index);
	}
	
	public static CardMaskUI GetCardMaskUI(bool MyCard, int Index){
		// Index is checked against MyCardMaskList for both sides; out of range logs and returns
		// null.
		if(Index>=0 && Index<s_Instance.m_BattleUI.MyCardMaskList.Count)
		{
			if(MyCard)
				return s_Instance.m_BattleUI.MyCardMaskList[Index];
			return s_Instance.m_BattleUI.EnemyCardMaskList[Index];
		}else{
			Debug.LogError("BattleStage.GetCardMaskUI fail, out of range!");
		}
		return null;
	}
	
	public static void HideCardMask(bool MyCard, int Index)
	{
		// Unmasks one card and scales it to CARD_BIG_SIZE; an out-of-range Index only logs.
		if(Index>=0 && Index<s_Instance.m_BattleUI.MyCardMaskList.Count)
		{
			if(MyCard)
			{
				s_Instance.m_BattleUI.MyCardMaskList[Index].SetMask(false);
				s_Instance.m_BattleUI.MyCardList[Index].transform.localScale=CARD_BIG_SIZE;
			}else{
				s_Instance.m_BattleUI.EnemyCardMaskList[Index].SetMask(false);
				s_Instance.m_BattleUI.EnemyCardList[Index].transform.localScale=CARD_BIG_SIZE;
			}
		}else{
			Debug.LogError("BattleStage.HideCardMask  fail, out of range!");
		}
	}

	public static void SetCardMarker(bool MyCard, int Index, bool Win)
	{
		// Sets the win or lose marker on one card after its round; BattleBraveSlideOut calls this
		// with opposite flags for the two sides.
		if(Index>=0 && Index<s_Instance.m_BattleUI.MyCardMaskList.Count)
		{
			if(MyCard)
			{
				s_Instance.m_BattleUI.MyCardMaskList[Index].SetMarker(Win);
			}else{
				s_Instance.m_BattleUI.EnemyCardMaskList[Index].SetMarker(Win);
			}
		}else{
			Debug.LogError("BattleStage.HideCardMask  fail, out of range!");
		}
		
	}
	
	public bool IsBraveSlideIntoScene() { return m_BraveSlideIntoScene; }
	
	public void SlideBarve(bool SlideIntoScene)
	{
		// Sets the duration on both brave position tweens, then plays them forward to slide in or
		// in reverse to slide out.
		m_BraveSlideIntoScene = SlideIntoScene;
		GetBravePosition(true).GetComponent<TweenPosition>().duration=BraveInOutDuration;
		GetBravePosition(false).GetComponent<TweenPosition>().duration=BraveInOutDuration;
		if(SlideIntoScene)
		{
			GetBravePosition(true).GetComponent<TweenPosition>().PlayForward();
			GetBravePosition(false).GetComponent<TweenPosition>().PlayForward();
		}else{
			GetBravePosition(true).GetComponent<TweenPosition>().PlayReverse();
			GetBravePosition(false).GetComponent<TweenPosition>().PlayReverse();
		}
	}
	
	public static void HideBattleIntro()
	{
		// Moves the Ready, Go and Fight objects away by position without deactivating them or
		// touching their tweens.
		ShowObjectWithPosition(s_Instance.m_BattleUI.ReadyTweener, false);
		ShowObjectWithPosition(s_Instance.m_BattleUI.GoTweener, false);
		ShowObjectWithPosition(s_Instance.m_BattleUI.FightTweener, false);
	}
	// Tweener
	
	public static void ShowReadyTweener(bool Option)
	{
		ShowObjectWithTween(GetBattleUI().ReadyTweener, Option);
	}
	
	public static void ShowGoTweener(bool Option)
	{
		ShowObjectWithTween(GetBattleUI().GoTweener, Option);
	}

	public static void ShowFightTweener(bool Option)
	{
		ShowObjectWithTween(GetBattleUI().FightTweener, Option);
	}
	
	public static void ShowObjectWithPosition(Component Comp , bool Option)
	{
		ShowObjectWithPosition(Comp.gameObject, Option);
	}
	
	public static void ShowObjectWithPosition(GameObject Obj , bool Option)
	{
		// Option true puts the object at its parent's origin, false moves it to HIDE_POSITION; the
		// active flag is left alone.
		if(Option){
			Obj.transform.localPosition=Vector3.zero;
		}else{
			Obj.transform.localPosition=HIDE_POSITION;
		}
	}

	public static void ShowObjectWithTween(GameObject Obj , bool Option)
	{
		// Each of the position, alpha and scale tweens restarts from the beginning only when its
		// component is disabled, so calling this every frame, as ReadyGoState does, leaves a tween
		// whose component is still enabled running; the object is then activated. Option false
		// only deactivates the object.
		if(Option){
			TweenPosition tweenPosi=Obj.GetComponent<TweenPosition>();
			if(tweenPosi !=null && tweenPosi.enabled==false) 
			{
				tweenPosi.enabled=true;
				tweenPosi.ResetToBeginning();
				tweenPosi.PlayForward();
			}
			
			TweenAlpha tweenAlph=Obj.GetComponent<TweenAlpha>();
			if(tweenAlph!=null && tweenAlph.enabled==false)
			{
				tweenAlph.enabled=true;
				tweenAlph.ResetToBeginning();
				tweenAlph.PlayForward();
			}
			
			TweenScale tweenScal=Obj.GetComponent<TweenScale>();
			if(tweenScal!=null && tweenScal.enabled==false)
			{
				tweenScal.enabled=true;
				tweenScal.ResetToBeginning();
				tweenScal.PlayForward();
			}
			Obj.SetActive(true);
		}else{
			Obj.SetActive(false);
		}
	}
	
	public void HideAllWeapon()
	{
		// Resets all five weapon slots on both sides: moved away, effect and shader components
		// off, and the grandchild effect object made inactive with playAutomatically set on its
		// Animation.
		for(int i=0;i<5;++i)
		{
			m_BattleUI.MyBraveWeapons[i].gameObject.transform.localPosition=HIDE_POSITION;
			m_BattleUI.MyBraveWeapons[i].gameObject.GetComponent<BattleWeaponUIEffect>().enabled=false;
			m_BattleUI.MyBraveWeapons[i].gameObject.GetComponent<BattleSpriteShader>().enabled=false;
			m_BattleUI.MyBraveWeapons[i].transform.GetChild (0).GetChild(0).gameObject.SetActive(false);
			m_BattleUI.MyBraveWeapons[i].transform.GetChild (0).GetChild(0).GetComponent<Animation>().playAutomatically=true;
			
			m_BattleUI.EnemyBraveWeapons[i].gameObject.transform.localPosition=HIDE_POSITION;
			m_BattleUI.EnemyBraveWeapons[i].gameObject.GetComponent<BattleWeaponUIEffect>().enabled=false;
			m_BattleUI.EnemyBraveWeapons[i].gameObject.GetComponent<BattleSpriteShader>().enabled=false;
			m_BattleUI.EnemyBraveWeapons[i].transform.GetChild (0).GetChild(0).gameObject.SetActive(false);
			m_BattleUI.EnemyBraveWeapons[i].transform.GetChild (0).GetChild(0).GetComponent<Animation>().playAutomatically=true;
		}
	}
	
	public void ShowWeapon(bool MyBrave, int Index)
	{
		// Shows the weapon at Index on one side and hides the other four; the chosen weapon
		// appears only when its ABSpriteRenderer is enabled, which SpawnBraveWeapon turns off when
		// the slot has no weapon template.
		for(int i=0;i<5;++i)
		{
			if(MyBrave)
			{
				if(i==Index){
					
					if(m_BattleUI.MyBraveWeapons[i].gameObject.GetComponent<ABSpriteRenderer>().enabled)
					{
						m_BattleUI.MyBraveWeapons[i].gameObject.transform.localPosition=Vector3.zero;
						m_BattleUI.MyBraveWeapons[i].gameObject.GetComponent<BattleWeaponUIEffect>().enabled=true;
						m_BattleUI.MyBraveWeapons[i].gameObject.GetComponent<BattleSpriteShader>().enabled=true;
						m_BattleUI.MyBraveWeapons[i].transform.GetChild (0).GetChild(0).gameObject.SetActive(true);
					}
				}else{
					m_BattleUI.MyBraveWeapons[i].gameObject.transform.localPosition=HIDE_POSITION;
					m_BattleUI.MyBraveWeapons[i].gameObject.GetComponent<BattleWeaponUIEffect>().enabled=false;
					m_BattleUI.MyBraveWeapons[i].gameObject.GetComponent<BattleSpriteShader>().enabled=false;
					m_BattleUI.MyBraveWeapons[i].transform.GetChild (0).GetChild(0).gameObject.SetActive(false);
				}
			}else{
				
				if(i==Index){
					
					if(m_BattleUI.EnemyBraveWeapons[i].gameObject.GetComponent<ABSpriteRenderer>().enabled)
					{
						m_BattleUI.EnemyBraveWeapons[i].gameObject.transform.localPosition=Vector3.zero;
						m_BattleUI.EnemyBraveWeapons[i].gameObject.GetComponent<BattleWeaponUIEffect>().enabled=true;
						m_BattleUI.EnemyBraveWeapons[i].gameObject.GetComponent<BattleSpriteShader>().enabled=true;
						m_BattleUI.EnemyBraveWeapons[i].transform.GetChild (0).GetChild(0).gameObject.SetActive(true);
					}
				}else{
					m_BattleUI.EnemyBraveWeapons[i].gameObject.transform.localPosition=HIDE_POSITION;
					m_BattleUI.EnemyBraveWeapons[i].gameObject.GetComponent<BattleWeaponUIEffect>().enabled=false;
					m_BattleUI.EnemyBraveWeapons[i].gameObject.GetComponent<BattleSpriteShader>().enabled=false;
					m_BattleUI.EnemyBraveWeapons[i].transform.GetChild (0).GetChild(0).gameObject.SetActive(false);
				}
			}
		}
		
		// Enables the effect component on the chosen slot even when the renderer check above left
		// that weapon hidden.
		if(MyBrave){
			m_BattleUI.MyBraveWeapons[Index].GetComponent<BattleWeaponUIEffect>().enabled=true;
		}else{
			m_BattleUI.EnemyBraveWeapons[Index].GetComponent<BattleWeaponUIEffect>().enabled=true;
		}
	}
	
	static GameObject GetBravePosition(bool MyBrave)
	{
		// Returns the anchor object that holds the currently shown card body for one side.
		if(MyBrave) return s_Instance.m_BattleUI.PlayerBravePosition;
		return s_Instance.m_BattleUI.EnemyBravePosition;
	}

	private ImgBraveUnit GetBraveUnit(bool MyBrave, int Index)
	{
		if(MyBrave) return m_BattleUI.MyBraveUint[Index];
		return m_BattleUI.EnemyBraveUint[Index];
	}
	
	/// <summary>
	/// With ShowTotalValue, name and values are the team's shop name and the sum over all five
	/// slots; otherwise the slot's own card, and an empty slot (CardID 0) shows zeros.
	/// </summary>
	public void ShowBrave(bool MyBrave, int Index, bool ShowTotalValue = false)
	{
		string ScopeName_SpawnBrave = LOG_SCOPE + "ShowBrave:";
		
		GameObject BraveObject = GetBravePosition(MyBrave);
		GameObject CardBody= GetBraveUnit(MyBrave, Index).gameObject;
		// Only one card body sits under the brave position: a body already there is moved back
		// under the new body's current parent before the new one is attached; if the new body is
		// already that child, the move leaves it in place and it is attached again.
		if(BraveObject.transform.childCount>0){
			GameObject frontObj = BraveObject.transform.GetChild(0).gameObject;
			frontObj.transform.parent = CardBody.transform.parent;
			frontObj.transform.localPosition = Vector3.zero;
		}
		CardBody.transform.parent = BraveObject.transform;
		CardBody.transform.localPosition = Vector3.zero;
		
		// bu comes from slot Index even in total mode, and the frame is written only when bu is
		// non-null.
		BattleInfoFrame bif = m_BattleUI.GetBattleInfoFrame(MyBrave);
		BattleUnit bu = BattleResultList[Index].GetUint(MyBrave);
		float atk=0, def=0, mag=0;
		string name = string.Empty;
		// Total mode sums Att, Def and Mag over all five slots of one side; Att values 10, 0, 20,
		// 5 and 5 show 40.
		if(ShowTotalValue)
		{
			name=BattleDataBridge.GetShopName(MyBrave);
			for(int i=0;i<5;++i)
			{
				float tmp_atk = BattleResultList[i].GetUint(MyBrave).Att;
				float tmp_def = BattleResultList[i].GetUint(MyBrave).Def;
				float tmp_mag = BattleResultList[i].GetUint(MyBrave).Mag;
				atk += tmp_atk;
				def += tmp_def;
				mag += tmp_mag;
				
				if(m_IsShowLog)
					Debug.Log(ScopeName_SpawnBrave+"single attr:"+tmp_atk+"_"+tmp_def+"_"+tmp_mag);
			}
			if(m_IsShowLog)
				Debug.Log(ScopeName_SpawnBrave+"total attr:"+atk+"_"+def+"_"+mag);
			
		}else{
			// A unit without CardTemp keeps the empty name and zero values.
			if(bu!=null){
				if(bu.CardTemp!=null)
				{
					name = bu.CardTemp.Name;
					atk = bu.Att;
					def = bu.Def;
					mag = bu.Mag;
				}
			}
		}
		
		if(bu!=null)
		{
			bif.NameLabel.text=name;
			// An empty slot shows zeros whatever its unit holds; total mode skips this check so
			// the team sum still shows.
			if(bu.CardID==0 && !ShowTotalValue){
				bif.SetBattlePos(Index);
				bif.AttackSlot.SetValue(0);
				bif.DefenceSlot.SetValue(0);
				bif.MagicSlot.SetValue(0);
			}else{
				bif.SetBattlePos(Index);
				bif.AttackSlot.SetValue(atk);
				bif.DefenceSlot.SetValue(def);
				bif.MagicSlot.SetValue(mag);
			}
		}
	}
	
	public void SpawnBraveWeapon(bool MyBrave, int Index)
	{
		// Looks up the weapon template by the slot's WeaponID; with no template both the
		// SpriteRenderer and the ABSpriteRenderer are disabled, which later makes ShowWeapon keep
		// that slot hidden.
		ABSpriteRenderer atkWeap=null;
		if(MyBrave){
			atkWeap = m_BattleUI.MyBraveWeapons[Index];
		}else{
			atkWeap = m_BattleUI.EnemyBraveWeapons[Index];
		}
		WeaponTemplate weapTemp = TableManager.GetWeaponTemplate(BattleResultList[Index].GetUint(MyBrave).WeaponID);
		if(weapTemp!=null)
		{
			atkWeap.GetComponent<SpriteRenderer>().enabled = true;
			atkWeap.enabled=true;
			atkWeap.SpriteName = weapTemp.ArmPic;
		}else{
			atkWeap.GetComponent<SpriteRenderer>().enabled = false;
			atkWeap.enabled=false;
		}
	}
	
	public void SpawnBrave(bool MyBrave, int CardID, int Index)
	{
		// 如果存在卡片先摧毀
		GetBraveUnit(MyBrave, Index).DestroyUnit();	
		// 如果創造新卡片
		if( CardID!=0 )
			GetBraveUnit(MyBrave, Index).LoadUnit( QuamezoHelper.GetImgBraveName((uint)CardID), EHead.EH_SMILE);
	}
	
	public void SetBraveHead(bool MyBrave, int Index, EHead Head)
	{
		GetBraveUnit(MyBrave, Index).ChangeHead(Head);
	}
	//==================================================================
	
	void FillBattleUnitSkill()
	{
		// Copies skill effects from BattleDataBridge: each slot's single-target list is cleared
		// and refilled, then the shared multi-target list; BattleResultList must already hold five
		// entries.
		for(int i=0;i<5;++i)
		{
			BattleResult br=BattleResultList[i];
			br.SingleTargetSkillList.Clear();
			for(uint j=0;j<BattleDataBridge.GetSingleSkillCount(i);++j)
			{
				SkillEffect se = BattleDataBridge.GetSingleSkillEffect(i, (int)j);
				br.SingleTargetSkillList.Add( se );
			}
		}
		
		MultiTargetSkillList.Clear();
		for(uint i=0;i<BattleDataBridge.GetMultiSkillCount();++i)
		{
			SkillEffect se = BattleDataBridge.GetMultiSkillEffect( (int)i );
			MultiTargetSkillList.Add( se );
		}
	}
	
	public void ShowSkillFrame(bool MyBrave, int NpcIndex, CardSkillTemplate _CardSkillTemp)
	{
		// Moves the brave eyes to NpcIndex, restarts the frame's tweens and fills the labels; a
		// null skill template shows Unknown in both labels.
		GetInstance().ShowBraveEye(NpcIndex);
		GameObject CardFrameObj = MyBrave? m_BattleUI.MySkillFrame:m_BattleUI.EnemySkillFrame;
		UILabel InfoLabel = MyBrave? m_BattleUI.MySkillInfoLabel:m_BattleUI.EnemySkillInfoLabel;
		UILabel TitleLabel = MyBrave? m_BattleUI.MySkillNameLabel:m_BattleUI.EnemySkillNameLabel;
		
		ShowObjectWithTween(CardFrameObj, true);
		if(  _CardSkillTemp==null)
		{
			InfoLabel.text="Unknown";
			TitleLabel.text="Unknown";
		}else{
			InfoLabel.text=_CardSkillTemp.Context;
			TitleLabel.text=_CardSkillTemp.Name;
		}
	}
	
	public void HideSkillFrame()
	{
		// Hides both skill frames by position, whichever side showed one.
		m_BattleUI.MySkillFrame.transform.localPosition=HIDE_POSITION;
		m_BattleUI.EnemySkillFrame.transform.localPosition=HIDE_POSITION;
	}

	// BraveEye
	private void LoadBraveEye()
	{
		// Loads the eye prefab named by each unit's BraveEye, for slots with a card only.
		for(int i=0;i<5;++i)
		{
			if(BattleResultList[i].MyUnit.CardID!=0)
			{
				m_BattleUI.GetBraveEye(true, i).LoadPrefab(GetBraveEyeName(true, i));
			}
			if(BattleResultList[i].EnemyUnit.CardID!=0)
			{
				m_BattleUI.GetBraveEye(false, i).LoadPrefab(GetBraveEyeName(false, i));
			}
		}
	}
	public void ShowBraveEye(int Index)
	{
		// Moves every eye away, then brings back both sides' eyes for Index; an Index outside 0 to
		// 4 leaves all eyes where they are.
		if(Index>=0&&Index<5)
		{
		for(int i=0;i<5;++i)
		{
			m_BattleUI.GetBraveEye(true, i).gameObject.transform.localPosition=HIDE_POSITION;
			m_BattleUI.GetBraveEye(false, i).gameObject.transform.localPosition=HIDE_POSITION;
		}
		m_BattleUI.GetBraveEye(true, Index).gameObject.transform.localPosition=Vector3.zero;
		m_BattleUI.GetBraveEye(false, Index).gameObject.transform.localPosition=Vector3.zero;
		}
	}
	
	private string GetBraveEyeName(bool IsMyBrave, int Index)
	{
		return BattleResultList[Index].GetUint(IsMyBrave).BraveEye;
	}
	
	// Load Cards
	public void LoadCardsAndUnits()
	{
		// FastBattle spawns only my slot 0 brave, the one BattleFinish shows in that mode;
		// otherwise each slot gets both braves, card widgets and weapons.
		if( FastBattle)
		{
			SpawnBrave(true, (int)BattleResultList[0].MyUnit.CardID, 0);
		}else{
			for(int i=0;i<5;++i)
			{
				BattleResult br=BattleResultList[i];
				SpawnBrave(true, (int)br.MyUnit.CardID, i);
				GetCardComponent(true, i).OnShowTeamItemTemplateUIByFight(br.MyUnit.CardID, br.MyUnit.Star, br.MyUnit.Grade, br.MyUnit.Level, br.MyUnit.WeaponID);
				SpawnBrave(false, (int)br.EnemyUnit.CardID, i);
				GetCardComponent(false, i).OnShowTeamItemTemplateUIByFight(br.EnemyUnit.CardID, br.EnemyUnit.Star, br.EnemyUnit.Grade, br.EnemyUnit.Level, br.EnemyUnit.WeaponID);
				
				SpawnBraveWeapon(true, i);
				SpawnBraveWeapon(false, i);
				
				// For an empty slot of mine the skill-state sprite is disabled and the lounge card
				// is filled with zeros.
				if(br.MyUnit.CardID==0){
					m_BattleUI.CardSkillStateList[i].enabled=false;
					GetLoungeCardComponent(i).OnShowLoungeItemTemplateUIByFight(0, 0, 0);
				}else{
					m_BattleUI.CardSkillStateList[i].spriteName=BattleDataBridge.GetSkillStateSpriteName(i);
					m_BattleUI.CardSkillStateList[i].MakePixelPerfect();
					GetLoungeCardComponent(i).OnShowLoungeItemTemplateUIByFight(br.MyUnit.CardID, (int)br.MyUnit.Level, (int)br.MyUnit.Grade);
				}
			}
		}
	}
	
	public LoungeItemTemplate GetLoungeCardComponent(int Index)
	{
		// Returns null when Index is outside the lounge item list.
		if(Index>=0 && Index<m_BattleUI.LoungeItemList.Count) return m_BattleUI.LoungeItemList[Index];
		return null;
	}
	
	public TeamItemTemplate GetCardComponent(bool IsMyCard, int Index)
	{
		// Both sides are checked against the length of my card list; out of range returns null.
		if(Index>=0 && Index<m_BattleUI.MyCardComponentList.Count){
			if(IsMyCard) return m_BattleUI.MyCardComponentList[Index];
			else return m_BattleUI.EnemyComponentList[Index]; 
		}
		return null;
	}
	//	===========================================================================
	public void InitBattleResult()
	{
		// Null team entries get a default object with CardId 0, so the per-slot lookups below find
		// an entry for every index.
		for(int i=0;i<BattleDataBridge.Environment.AtkRaceTeam.Length;++i)
		{
			if(BattleDataBridge.Environment.AtkRaceTeam[i]==null)
			{
				BattleDataBridge.Environment.AtkRaceTeam[i] = new APIResult.AtkRaceTeam();
				BattleDataBridge.Environment.AtkRaceTeam[i].CardId=0;
				BattleDataBridge.Environment.AtkRaceTeam[i].Weapon="0,";
			}
		}
		for(int i=0;i<BattleDataBridge.Environment.DefRaceTeam.Length;++i)
		{
			if(BattleDataBridge.Environment.DefRaceTeam[i]==null)
			{
				BattleDataBridge.Environment.DefRaceTeam[i] = new APIResult.DefRaceTeam();
				BattleDataBridge.Environment.DefRaceTeam[i].CardId=0;
				BattleDataBridge.Environment.DefRaceTeam[i].Weapon="0,";
			}
		}
		
		// Builds five results from BattleDataBridge and hands them to SkillFormula; this must
		// happen before the UI spawning in OnEnter and before any state reads BattleResultList.
		BattleResultList.Clear();
		for(int i=0;i<5;++i)
		{
			BattleResult br = new BattleResult();
			
			br.MyUnit = new BattleUnit();
			br.EnemyUnit = new BattleUnit();
			
			br.MyUnit.CardID = BattleDataBridge.GetCardNpcID(true, i);
			br.MyUnit.Grade = BattleDataBridge.GetCardGrade(true, i);
			br.MyUnit.Level = BattleDataBridge.GetCardLv(true, i);
			br.MyUnit.WeaponID = BattleDataBridge.GetWeaponID(true, i);
			br.MyUnit.WeaponBattleEffect = BattleDataBridge.GetWeaponBattleEffect(true, i);
			// InitAttribute runs only after the card, grade, level and weapon fields of that unit
			// are set.
			br.MyUnit.InitAttribute();
			
			br.EnemyUnit.CardID = BattleDataBridge.GetCardNpcID(false, i);
			br.EnemyUnit.Grade = BattleDataBridge.GetCardGrade(false, i);
			br.EnemyUnit.Level = BattleDataBridge.GetCardLv(false, i);
			br.EnemyUnit.WeaponID = BattleDataBridge.GetWeaponID(false, i);
			br.EnemyUnit.WeaponBattleEffect = BattleDataBridge.GetWeaponBattleEffect(false, i);
			br.EnemyUnit.InitAttribute();
			
			// The round outcome comes from BattleDataBridge here; the states only read it.
			br.Win = BattleDataBridge.IsWinBattle(i);
			BattleResultList.Add(br);
		}
		
		// Needs the five entries just added, since it indexes BattleResultList[0] to [4].
		FillBattleUnitSkill();
		
		SkillFormula.GetInstance().SetBattleResultList(BattleResultList);
		
		// reset BattleResult
		List<BattleResult> NewBattleDataBridge=new List<BattleResult>();
		NewBattleDataBridge.Clear();
		for(int i=0;i<5;++i)
		{
			BattleResult br = new BattleResult();
			br.MyUnit = new BattleUnit();
			br.EnemyUnit = new BattleUnit();
			
			NewBattleDataBridge.Add(br);
		}
		
		// Set BattleResult as template
		SkillFormula.GetInstance().SetBattleResultListForRound(NewBattleDataBridge);
	
	}
	
	private int GetBattleResultIndex()
	{
		// Index 0 for an overall win and 1 for a loss, passed to ShowBattleResultIcon.
		if( IsWinBattle() ) return 0;
		else return 1;
	}
	
	public void ShowBattleFinishUI()
	{
		// Hides the enemy card frame and shows either the fast dialog, with the opposing shop
		// name, or the normal finish dialog.
		m_BattleUI.ShowBattleResultIcon(GetBattleResultIndex());
		m_BattleUI.EnemyCardFrame.SetActive(false);
		
		if(FastBattle)
		{
			
			ShowObjectWithPosition(m_BattleUI.FastBattleFinishDialog, true);
			m_BattleUI.FastBattleFinishDialog.CompetitorName.text=BattleDataBridge.GetShopName(false);
		}else{
			ShowObjectWithPosition(m_BattleUI.BattleFinish, true);
        }
	}

	public void Exit()
	{
		// DebugBattle re-enters this same stage, so OnEnter rebuilds the results and restarts the
		// states; otherwise the player returns to town and the arena UI opens.
		if( DebugBattle )
		{
			Main.GetInstance().ChangeStage(this);
		}else{
			Main.GetInstance().ChangeStage(TownStage.GetInstance());

            ArenaUISystem.GetInstance().OpenArenaUI();
		}
	}
	// 大於等於三勝利
	public bool IsWinBattle()
	{
		// Counts wins over every entry; with five rounds 3 wins give true and 2 give false, and an
		// empty list gives false.
		int winCount=0;
		for(int i=0;i<BattleResultList.Count;++i)
		{
			if(BattleResultList[i].Win) winCount += 1;
		}
		return winCount>2;
	}
	
	public bool IsWinRound(int Index)
	{
		// Throws for an Index outside the list.
		return BattleResultList[Index].Win;
	}

	//===========================================================================
	
	
	private void InitGameState()
	{
		// Creates one instance of each state and stores it in the fields the states use to hand
		// over to one another; the start is always WaitLoadingState, which picks the real first
		// state through GetBeginState.
		m_WaitLoadingState = StateManager.CreateState<WaitLoadingState>();
		m_MultiTargetSkillFramePlayState = StateManager.CreateState<MultiTargetSkillFrameState>();
		m_CardFrameSlideInState = StateManager.CreateState<CardFrameSlideInState>();
		m_ReadyGoState = StateManager.CreateState<ReadyGoState>();
		m_BattleWaveIntroState = StateManager.CreateState<BattleWaveIntro>();
		m_BraveFallbackState = StateManager.CreateState<BraveFallback>();
		m_BattleFinishState = StateManager.CreateState<BattleFinish>();
		m_BattleBraveSlideInState = StateManager.CreateState<BattleBraveSlideIn>();
		m_BattleWeaponEffectState = StateManager.CreateState<BattleWeaponEffect>();
		m_BattleSingleSkillState = StateManager.CreateState<BattleSingleSkill>();
		m_BattleFightState = StateManager.CreateState<BattleFightState>();
		m_BattleShowResultState = StateManager.CreateState<BattleShowResultState>();
		m_BattleBraveSlideOutState = StateManager.CreateState<BattleBraveSlideOut>();
		m_BattleShowVictory = StateManager.CreateState<BattleShowVictory>();

		StateManager.ChangeState(m_WaitLoadingState);
	}
	
	private void _InitCurrentNpcIndex()
	{
		m_CurrentNpcIndex = 4;
	}
	
	public static int GetCurrentNpcIndex()
	{
		return s_Instance.m_CurrentNpcIndex;
	}
	
	public static void SetCurrentNpcIndex(int i)
	{
		s_Instance.m_CurrentNpcIndex = i;
	}
	
	public static bool IsLastNpc()
	{
		// True during the slot 0 round, the last one played.
		return s_Instance.m_CurrentNpcIndex == 0;
	}
	
	public static bool NextNpcIndex()
	{
		// Steps to the previous slot and returns true; past slot 0 it wraps to 4 and returns
		// false, which BattleBraveSlideOut takes as the end of the rounds. From 1 it gives 0 and
		// true; from 0 it gives 4 and false.
		s_Instance.m_CurrentNpcIndex--;
		if(s_Instance.m_CurrentNpcIndex < 0)
		{
			s_Instance.m_CurrentNpcIndex = 4;
			return false;
		}
		return true;
	}
	
	public void FastFinish()
	{
		// Jumps straight to the finish state from whatever state is running.
		StateManager.ChangeState(GetInstance().m_BattleFinishState);
	}
	
	/// <summary>
	/// Waits until asset bundles stop loading, then stays idle for WAITING_TIME before starting the
	/// battle.
	/// </summary>
	class WaitLoadingState : GameState
	{
		/// <summary>
		/// Overwritten from WaitLoadingStateDuration on each OnEnter.
		/// </summary>
		private float WAITING_TIME = 2.0f;
		private float m_Timer=0;
		/// <summary>
		/// Not reset in OnEnter, so HideObject runs at most once per state instance.
		/// </summary>
		private bool m_HideObject=false;
		
		public WaitLoadingState() { 
		}
		
		public override void OnEnter()
		{
			Debug.Log("WaitLoadingState OnEnter");
			WAITING_TIME=  (GetInstance() as BattleStage).WaitLoadingStateDuration;
			m_Timer = 0f;
		}
		
		public override void OnUpdate()
		{
			// The timer restarts whenever a load is running, so the wait needs continuous idle
			// time: with a 1.0 s wait, a load that starts after 0.8 s idle sends the count back to
			// zero.
			if(!AssetBundleManager.GetInstance().IsAsyncLoading())
			{
				if(!m_HideObject){
					m_HideObject=true;
					HideObject();
				}
				m_Timer+=Time.deltaTime;
			}else{
				m_Timer =0;
			}
			
			if (!AssetBundleManager.GetInstance().IsAsyncLoading() && m_Timer > WAITING_TIME)
			{
				StateManager.ChangeState( (GetInstance() as BattleStage).GetBeginState() );
			}
		}
		private void HideObject()
		{
			// Zeroes both info frames and hides the finish dialogs, the wave intro and every
			// weapon before the first visible state.
			GetBattleUI().GetBattleInfoFrame(true).SetInitValue(0,0,0);
			GetBattleUI().GetBattleInfoFrame(false).SetInitValue(0,0,0);
			BattleStage.ShowObjectWithPosition(GetBattleUI().BattleFinish, false);
			GetBattleUI().HideBattleWaveIntro();
			GetInstance().HideAllWeapon();
			BattleStage.ShowObjectWithPosition(GetBattleUI().FastBattleFinishDialog, false);
		}
		
		public override void OnLeave()
		{
		}
	}
	
	/// <summary>
	/// Chains three steps through tween callbacks: the frame tween finishing plays the card sound
	/// and starts the card tweens; the card tween finishing slides both braves in with team totals;
	/// then, after WaitBraveInSoundDuration, the move sound plays and ReadyGoState follows.
	/// </summary>
	class CardFrameSlideInState : GameState
	{
		private TweenPosition m_TweenPosition;
		private float m_Timer = 0f;
		private bool m_IsPlaySoundRequest = false;
		private bool m_IsCardsTweenFinish = false;
		
		public CardFrameSlideInState() { 
		}
		
		public override void OnEnter()
		{
			Debug.Log("CardFrameSlideInState OnEnter");
			// The flags reset so a fresh pass waits for the callbacks again.
			m_Timer = 0f;
			m_IsPlaySoundRequest = false;
			m_IsCardsTweenFinish = false;
			GetBattleUI().PlayCardFrameUITweener(true);
			BattleStage.SetCardFrameUITweenerOnFinished( OnCardFrameTweenFinish);
			BattleStage.SetCardUITweenerOnFinished(OnCardsTweenFinish);
		}
		public void OnCardFrameTweenFinish()
		{
			SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BATTLE_CARD);
			GetBattleUI().PlayAllCradUITweener(true);
		}
		public void OnCardsTweenFinish()
		{
			(GetInstance() as BattleStage).SlideBarve(true);
			(GetInstance() as BattleStage).ShowBrave(true, 0, true);
			(GetInstance() as BattleStage).ShowBrave(false, 0, true);
			
			// The ShowBrave calls above use total mode, so slot 0 only picks the card body;
			// OnUpdate's timer starts counting from here.
			m_IsPlaySoundRequest = true;
			m_IsCardsTweenFinish = true;
			
		}
		
		public override void OnUpdate()
		{
			// Time counts only after the card tweens finish; with WaitBraveInSoundDuration at 0.3
			// the move sound and the change to ReadyGoState come on the first update past 0.3 s.
			if(m_IsCardsTweenFinish) {
				m_Timer+=Time.deltaTime;
				
				// play sound
				if( m_IsPlaySoundRequest )
				{
					
					if(m_Timer >(GetInstance() as BattleStage).WaitBraveInSoundDuration)
					{
						SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BATTLE_MOVE);
						m_IsPlaySoundRequest=false;
						
						StateManager.ChangeState( (GetInstance() as BattleStage).m_ReadyGoState, (GetInstance() as BattleStage).WaitToReadyGoStateDuration );
					}
				}
			}
		}
		
		public override void OnLeave()
		{
		}	
	}
	
	/// <summary>
	/// Runs the Ready and Go banners on cumulative thresholds, checked from the latest down so only
	/// one branch runs per frame.
	/// </summary>
	class ReadyGoState : GameState
	{
		private float m_Timer=0;
		/// <summary>
		/// Set once the change to the multi-target state is requested; OnEnter does not reset it.
		/// </summary>
		private bool m_Change=false;
		public ReadyGoState() { 
		}
		
		public override void OnEnter()
		{
			Debug.Log("ReadyGoState OnEnter");
			ShowReadyTweener(true);
			ShowGoTweener(false);
			SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BATTLE_READY);
			m_Timer=0;
		}
		
		public override void OnUpdate()
		{
			m_Timer+=Time.deltaTime;
			// With the defaults 1.0, 0, 0.9 and 1.5, Ready shows until 1.0 s, Go from 1.0 s to 1.9
			// s, both are hidden after that, and the state changes once past 3.4 s.
			if( !m_Change && m_Timer>(GetInstance() as BattleStage).ShowReadyDuration+(GetInstance() as BattleStage).WaitReadyToGoDuration+(GetInstance() as BattleStage).ShowGoDuration+ (GetInstance() as BattleStage).WaitToMultiTargetSkillFramePlayState)
			{
				m_Change=true;
				BattleStage.ShowGoTweener(false);
				BattleStage.ShowReadyTweener(false);
				
				StateManager.ChangeState( (GetInstance() as BattleStage).m_MultiTargetSkillFramePlayState );
			}else if( m_Timer>(GetInstance() as BattleStage).ShowReadyDuration+(GetInstance() as BattleStage).WaitReadyToGoDuration+(GetInstance() as BattleStage).ShowGoDuration)
			{
				BattleStage.ShowGoTweener(false);
				BattleStage.ShowReadyTweener(false);
			
			}else if(m_Timer>(GetInstance() as BattleStage).ShowReadyDuration+(GetInstance() as BattleStage).WaitReadyToGoDuration)
			{
				BattleStage.ShowGoTweener(true);
				BattleStage.ShowReadyTweener(false);
			}else if(m_Timer>(GetInstance() as BattleStage).ShowReadyDuration)
			{
				BattleStage.ShowReadyTweener(false);
			}
		}
		
		public override void OnLeave()
		{
			BattleStage.ShowReadyTweener(false);
			BattleStage.ShowGoTweener(false);
		}
		
	}

	/// <summary>
	/// Shows each multi-target skill for SKILL_FRAME_SHOW_TIME by re-entering itself once per
	/// skill, then leaves for BraveFallback and applies every effect at once to show the team
	/// totals.
	/// </summary>
	class MultiTargetSkillFrameState : GameState
	{
		private const string LOG_SCOPE = "MultiTargetSkillFrameState:";
		private const float SKILL_FRAME_SHOW_TIME = 1.1f;
		/// <summary>
		/// Index into MultiTargetSkillList; NextOne advances it.
		/// </summary>
		private int m_MultiSkillIndex = 0;
		public bool MySkill = true;
		private float m_Timer=3f;
		private int m_NpcIndex = 4;
		public MultiTargetSkillFrameState() { 
		}
		
		//strict those are multi ==================================
		private List<SkillEffect> GetSkillList()
		{
			return (GetInstance() as BattleStage).MultiTargetSkillList;
		}
		private SkillEffect GetSkillEffect()
		{
			return GetSkillList()[m_MultiSkillIndex];
		}
		public int GetSkillCount()
		{
			return GetSkillList().Count;
		}
		public bool HasSkill()
		{
			return (m_MultiSkillIndex<GetSkillCount());
		}
		public bool IsLastSkill() {return m_MultiSkillIndex == GetSkillCount()-1;}
		/// <summary>
		/// Re-enters this state for the next skill, passing SKILL_FRAME_SHOW_TIME to ChangeState,
		/// or moves on to BraveFallback once the list is used up.
		/// </summary>
		public void NextOne()
		{
			m_MultiSkillIndex++;
			if(HasSkill()){
				StateManager.ChangeState(this, SKILL_FRAME_SHOW_TIME);
			}else{
				StateManager.ChangeState(GetInstance().m_BraveFallbackState);
			}
		}
		// ==================================================
		
		public override void OnEnter()
		{
			if(BattleStage.m_IsShowLog)
				Debug.Log("MultiTargetSkillFrameState:OnEnter:");
			
			// Each skill gets its own countdown from 1.1 s.
			m_Timer = SKILL_FRAME_SHOW_TIME;
			
			if(HasSkill())
			{
				if(BattleStage.m_IsShowLog)
					Debug.Log("MultiTargetSkillFrameState:OnEnter:MySkill=" + MySkill + ", m_NpcIndex=" + m_NpcIndex + ", m_MultiSkillIndex=" + m_MultiSkillIndex + ", skillid="+GetSkillEffect().SkillTemp.ID);
				bool MyBrave = GetSkillEffect().MyBrave;
				GetInstance().ShowSkillFrame(MyBrave, GetSkillEffect().Index, GetSkillEffect().SkillTemp);
				// The per-skill call passes false as the second argument; the final pass in
				// _ApplyAllSkillEffect uses the call without it.
				SkillFormula.GetInstance().ApplySkillEffect(GetSkillEffect(), false);
				SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BATTLE_SKILL);
			}
		}
		
		public override void OnUpdate()
		{
			m_Timer-=Time.deltaTime;
			
			// With an empty list the first update hides the frame and NextOne moves the index to
			// 1, so the state goes straight to BraveFallback.
			if(m_Timer<0 || !HasSkill())
			{
				GetInstance().HideSkillFrame();
				
				// change for next multi skill
				NextOne();
			}
		}
		
		public override void OnLeave()
		{
			// Effects are applied in full only once the index has passed the end, so leaving with
			// skills still pending applies nothing.
			if(BattleStage.m_IsShowLog)
				Debug.Log("MultiTargetSkillFrameState:OnLeave:");
			// pump all skill effcet
			if(!HasSkill()) _ApplyAllSkillEffect();
		}
		
		/// <summary>
		/// Totals both sides before and after applying every multi-target effect, shows the
		/// difference on each info frame, then redraws the team totals; an attack total of 100
		/// before and 130 after shows a difference of 30.
		/// </summary>
		private void _ApplyAllSkillEffect()
		{
			if(BattleStage.m_IsShowLog)
				Debug.Log("MultiTargetSkillFrameState:_ApplyAllSkillEffect:");
			
			BattleBase old_my_total=SkillFormula.GetInstance().CalcTotalAttrib(true);
			BattleBase old_enemy_total=SkillFormula.GetInstance().CalcTotalAttrib(false);
			for(int i=0;i<GetSkillList().Count;++i)
			{
				m_MultiSkillIndex = i;
				SkillFormula.GetInstance().ApplySkillEffect(GetSkillEffect());
			}
			BattleBase new_my_total=SkillFormula.GetInstance().CalcTotalAttrib(true);
			BattleBase new_enemy_total=SkillFormula.GetInstance().CalcTotalAttrib(false);
			
			
			BattleBase my_total=new_my_total-old_my_total;
			BattleBase enemy_total=new_enemy_total-old_enemy_total;
			GetBattleUI().GetBattleInfoFrame(true).ShowEffect(my_total);
			GetBattleUI().GetBattleInfoFrame(false).ShowEffect(enemy_total);
			
			GetInstance().ShowBrave(true, 0, true);
			GetInstance().ShowBrave(false, 0, true);
		}
		
	}

	/// <summary>
	/// Slides both braves out after the multi-target phase, then after WaitBraveOutSoundDuration
	/// plays the move sound and hands over to the first wave intro.
	/// </summary>
	class BraveFallback : GameState
	{
		private float m_Timer = 0f;
		private bool m_IsPlaySoundRequest = false;
		
		public BraveFallback() { 
		}
		
		public override void OnEnter()
		{
			Debug.Log("BraveFallback OnEnter");
			(GetInstance() as BattleStage).SlideBarve(false);
			
			m_Timer = 0f;
			m_IsPlaySoundRequest = true;
		}
		
		public override void OnUpdate()
		{
			m_Timer+=Time.deltaTime;
			// play 2nd sound
			if( m_IsPlaySoundRequest )
			{
				
				// 1.0 s with the defaults; the sound and the change happen on the same frame.
				if(m_Timer >(GetInstance() as BattleStage).WaitBraveOutSoundDuration)
				{
					SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BATTLE_MOVE);
					m_IsPlaySoundRequest=false;
					
					StateManager.ChangeState( GetInstance().m_BattleWaveIntroState, (GetInstance() as BattleStage).WaitToBattleWaveIntroStateDuration);
				}
			}
		}
	}
	
	/// <summary>
	/// Opens the round for the current slot: highlights its cards, shows the wave intro and hides
	/// both info frames until OnLeave.
	/// </summary>
	class BattleWaveIntro : GameState
	{
		private float m_Timer = 0f;
		bool m_IsPlayVSSound=false;
		
		public BattleWaveIntro() { 
		}
		
		public override void OnEnter()
		{
			Debug.Log("BattleWaveIntro OnEnter");
			m_Timer = 0f;
			m_IsPlayVSSound = true;
			
			BattleStage.ShowCardMask( (int)BattleStage.GetCurrentNpcIndex() );
			BattleStage.GetBattleUI().ShowBattleWaveIntro((int)BattleStage.GetCurrentNpcIndex());
			
			BattleStage.GetBattleUI().GetBattleInfoFrame(true).ShowUI(false);
			BattleStage.GetBattleUI().GetBattleInfoFrame(false).ShowUI(false);
		}
		
		public override void OnUpdate()
		{
			m_Timer+=Time.deltaTime;
			// Changes after 2.5 s with the defaults; the VS sound check below still runs on that
			// frame.
			if(m_Timer > (GetInstance() as BattleStage).WaitToBattleBraveSlideInStateStateDuration )
				StateManager.ChangeState( (GetInstance() as BattleStage).m_BattleBraveSlideInState );
			
			// play sound
			if( m_Timer > (GetInstance() as BattleStage).WaitVSInOutSoundDuration && m_IsPlayVSSound)
			{
				SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BATTLE_VS);
				m_IsPlayVSSound = false;
			}
		}
		
		public override void OnLeave() 
		{
			BattleStage.GetBattleUI().HideBattleWaveIntro();
			BattleStage.GetBattleUI().GetBattleInfoFrame(true).ShowUI(true);
			BattleStage.GetBattleUI().GetBattleInfoFrame(false).ShowUI(true);
		}
	}
	
	/// <summary>
	/// Brings in both braves for the current slot with their per-slot attributes from SkillFormula,
	/// then after WaitToWeaponEffectStateDuration (1.5 s) starts the weapon effects.
	/// </summary>
	class BattleBraveSlideIn : GameState
	{
		private float m_Timer = 0f;
		bool m_IsPlaySoundRequest=false;
		
        public BattleBraveSlideIn()
		{ 
		}
		
		public override void OnEnter()
		{
			Debug.Log("BattleBraveSlideIn OnEnter");
			
			int CurNpcIndex = (int)BattleStage.GetCurrentNpcIndex();
			
			GetInstance().SlideBarve(true);
			
			BattleBase my_total=SkillFormula.GetInstance().GetAttrib(true, CurNpcIndex);
			BattleBase enemy_total=SkillFormula.GetInstance().GetAttrib(false, CurNpcIndex);
			BattleStage.GetBattleUI().GetBattleInfoFrame(true).SetInitValue(my_total);
			BattleStage.GetBattleUI().GetBattleInfoFrame(false).SetInitValue(enemy_total);
			
			// Not total mode, so each frame shows the slot's own card, with zeros for an empty
			// slot.
			GetInstance().ShowBrave(true, CurNpcIndex);
			GetInstance().ShowBrave(false, CurNpcIndex);
			
			(GetInstance() as BattleStage).m_BattleWeaponEffectState.MyBrave= true;
			
			// MyBrave was set true just above so the weapon state begins with my side.
			m_IsPlaySoundRequest = true;
			m_Timer = 0f;
		}
		
		public override void OnUpdate()
		{
			m_Timer+=Time.deltaTime;
			
			// play sound
			if( m_IsPlaySoundRequest )
			{
				if(m_Timer >(GetInstance() as BattleStage).WaitBraveInSoundDuration)
				{
					SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BATTLE_MOVE);
					m_IsPlaySoundRequest=false;
				}
			}
			
			if(m_Timer >(GetInstance() as BattleStage).WaitToWeaponEffectStateDuration )
				StateManager.ChangeState( (GetInstance() as BattleStage).m_BattleWeaponEffectState );
		}
		
		public override void OnLeave()
		{
		}
	}
	
	/// <summary>
	/// Runs twice per round by re-entering itself: first for my side, then with MyBrave false for
	/// the enemy, before the single-target skills.
	/// </summary>
	class BattleWeaponEffect : GameState
	{
		private float m_Timer = 0f;
		bool m_IsPlaySoundRequest=false;
		public bool MyBrave = true;
		
		public BattleWeaponEffect() { 
		}
		
		public override void OnEnter()
		{
			Debug.Log("BattleWeaponEffect OnEnter");
			m_Timer = 0f;
			
			// An empty slot, or a weapon renderer with no sprite name, skips the sound and presets
			// the timer to the end, so the first update (1.5 + deltaTime > 1.5) moves on at once.
			if( BattleStage.GetInstance().BattleResultList[ (int)BattleStage.GetCurrentNpcIndex() ].GetUint(MyBrave).CardID!=0 )
			{
				GetInstance().ShowWeapon(MyBrave, (int)BattleStage.GetCurrentNpcIndex());
				ABSpriteRenderer Test=null;
				if(MyBrave){
					Debug.Log("自己 Index:"+(int)BattleStage.GetCurrentNpcIndex());
					    Test = GetBattleUI().MyBraveWeapons[(int)BattleStage.GetCurrentNpcIndex()];
				}else{
					Debug.Log("敵方Index:"+(int)BattleStage.GetCurrentNpcIndex());
						Test= GetBattleUI().EnemyBraveWeapons[(int)BattleStage.GetCurrentNpcIndex()];
				}
				if(Test.SpriteName!="")
				{
					m_IsPlaySoundRequest=true;
				}else{
					m_IsPlaySoundRequest=false;
					m_Timer = (GetInstance() as BattleStage).WaitToWeaponEffectStateDuration;
				}
			}
			else
			{
				m_IsPlaySoundRequest=false;
				m_Timer = (GetInstance() as BattleStage).WaitToWeaponEffectStateDuration;
			}
		}
		
		public override void OnUpdate()
		{
			m_Timer+=Time.deltaTime;
			// play sound
			if( m_Timer >(GetInstance() as BattleStage).WaitATKSoundDuration && m_IsPlaySoundRequest)
			{
				SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BATTLE_ATK);
				m_IsPlaySoundRequest=false;
			}
			
			if(m_Timer > (GetInstance() as BattleStage).WaitToWeaponEffectStateDuration )
			{ 
				// After my pass, flip to the enemy side and re-enter; after the enemy pass, start
				// the single-target skills from my side.
				if(MyBrave)
				{
					MyBrave = false;
					StateManager.ChangeState( (GetInstance() as BattleStage).m_BattleWeaponEffectState );
				}else{
					(GetInstance() as BattleStage).m_BattleSingleSkillState.MySkill = true;
					StateManager.ChangeState( (GetInstance() as BattleStage).m_BattleSingleSkillState );
				}
			}
		}
		
		public override void OnLeave()
		{
			// Hides every weapon whenever this state is left.
			GetInstance().HideAllWeapon();
		}
	}

	/// <summary>
	/// Shows the current slot's single-target skills one at a time by re-entering itself, then
	/// applies all of them and hands over to the fight.
	/// </summary>
	class BattleSingleSkill : GameState
	{
		private const string LOG_SCOPE = "BattleSingleSkill:";
		private const float SKILL_FRAME_SHOW_TIME = 1.0f;
		private int m_SkillIndex = 0;
		public bool MySkill = true;
		private float m_Timer=3f;
		
		public BattleSingleSkill() { 
		}
		
		/// <summary>
		/// Returns null with an error log when the slot or the skill index is out of range.
		/// </summary>
		private SkillEffect GetSkillEffect() {	int CurNpcIndex = (int)BattleStage.GetCurrentNpcIndex();
			if(CurNpcIndex<0 || CurNpcIndex>=(GetInstance() as BattleStage).BattleResultList.Count)
			{
				Debug.LogError("GetSkillEffect: out of range, i=" + CurNpcIndex);
				return null;
			}
			BattleResult br = (GetInstance() as BattleStage).BattleResultList[CurNpcIndex];
			if(m_SkillIndex<0 || m_SkillIndex>=br.SingleTargetSkillList.Count)
			{
				Debug.LogError("GetSkillEffect: out of range, i="+CurNpcIndex+", m_SkillIndex="+m_SkillIndex);
				return null;
			}
			return br.SingleTargetSkillList[m_SkillIndex];
		}
		public bool HasSkill()
		{
			return (m_SkillIndex<GetSkillCount());
		}
		public bool IsLastSkill(int i) {return i == GetSkillCount()-1;}
		public int GetSkillCount()
		{
			int CurNpcIndex = (int)BattleStage.GetCurrentNpcIndex();
			return (GetInstance() as BattleStage).BattleResultList[CurNpcIndex].SingleTargetSkillList.Count;
		}
		/// <summary>
		/// Once the list is used up the index resets to 0, because the same state object serves
		/// every later round.
		/// </summary>
		public void NextOne()
		{
			m_SkillIndex++;
			if(HasSkill()){
				StateManager.ChangeState(this, SKILL_FRAME_SHOW_TIME);
			}else{
				_ApplyAllSkillEffectByAssign();
				m_SkillIndex = 0;
				StateManager.ChangeState(GetInstance().m_BattleFightState);
			}
		}
		// ==================================================
		
		public override void OnEnter()
		{
			if(BattleStage.m_IsShowLog)
				Debug.Log("BattleSingleSkill:OnEnter:");
			
			m_Timer = SKILL_FRAME_SHOW_TIME;
			if(HasSkill())
			{
				if(BattleStage.m_IsShowLog)
					Debug.Log("BattleSingleSkill:OnEnter:MySkill=" + MySkill + ", m_SkillIndex=" + m_SkillIndex + ", GetSkillCount()=" + GetSkillCount()+", skillid="+GetSkillEffect().SkillTemp.ID);
				bool MyBrave = GetSkillEffect().MyBrave;
				GetInstance().ShowSkillFrame(MyBrave, GetSkillEffect().Index, GetSkillEffect().SkillTemp);
				SkillFormula.GetInstance().ApplySkillEffect(GetSkillEffect(), false);
				// The launcher's side frame gets GetMyValue(true) and the other side's frame gets
				// GetMyValue(false).
				BattleStage.GetBattleUI().GetBattleInfoFrame(MyBrave).ShowEffectAndSetValue(GetSkillEffect().GetMyValue(true));
				BattleStage.GetBattleUI().GetBattleInfoFrame(!MyBrave).ShowEffectAndSetValue(GetSkillEffect().GetMyValue(false));
				
				// The voice follows the launcher's card template: Sex 0 plays the male voice, any
				// other value the female one, then the common skill sound plays.
				if( TableManager.GetCardNPCTemplate(SkillFormula.GetInstance().GetLauncherUnit(GetSkillEffect()).CardID).Sex==0)
				{
					SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BATTLE_SKILL_MAN);
				}else{
					SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BATTLE_SKILL_WOMAN);
				}
				SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BATTLE_SKILL);
			}
		}
		
		public override void OnUpdate()
		{
			m_Timer-=Time.deltaTime;
			
			// A slot with no single skills moves on at the first update, as in
			// MultiTargetSkillFrameState.
			if(m_Timer<0 || !HasSkill())
			{
				GetInstance().HideSkillFrame();
				
				NextOne();
			}
		}
		
		public override void OnLeave()
		{
			if(BattleStage.m_IsShowLog)
				Debug.Log("BattleSingleSkill:OnLeave:");
		}

		private void _ApplyAllSkillEffect()
		{
			if(BattleStage.m_IsShowLog)
				Debug.Log("BattleSingleSkill:_ApplyAllSkillEffect:");
			// Walks every slot from 4 down to 0 and leaves the current slot at 0 afterwards.
			for(int i=4;i>=0;--i)
			{
				BattleStage.SetCurrentNpcIndex(i);
				
				for(int j=0;j<GetSkillCount();++j)
				{
					m_SkillIndex = j;
					SkillFormula.GetInstance().ApplySkillEffect(GetSkillEffect());
				}
			}
		}
		
		// assign role
		private void _ApplyAllSkillEffectByAssign()
		{
			// Applies only the current slot's skills, with the default form of ApplySkillEffect.
			if(BattleStage.m_IsShowLog)
				Debug.Log("BattleSingleSkill:_ApplyAllSkillEffect:");
			if(BattleStage.m_IsShowLog)
				Debug.Log("BattleSingleSkill:_ApplyAllSkillEffect:count="+GetSkillCount());
			
			for(int j=0;j<GetSkillCount();++j)
			{
				m_SkillIndex = j;
				SkillFormula.GetInstance().ApplySkillEffect(GetSkillEffect());
			}
		}
		/// <summary>
		/// Same loop as _ApplyAllSkillEffectByAssign, but through ApplySkillEffectForRound.
		/// </summary>
		private void _ApplySkillEffectForRound()
		{
			if(BattleStage.m_IsShowLog)
				Debug.Log("BattleSingleSkill:_ApplySkillEffectAssignRole:");

			for(int j=0;j<GetSkillCount();++j)
			{
				m_SkillIndex = j;
				SkillFormula.GetInstance().ApplySkillEffectForRound(GetSkillEffect());
			}
		}
		
	}
	
	/// <summary>
	/// Moves both braves to the centre and back over DURATION while the Fight banner shows, then
	/// hands over to the result.
	/// </summary>
	class BattleFightState : GameState
	{
		private const float DURATION=1.0f;
		private float m_Timer = 0f;
		private Vector3 m_MyBravePos;
		private Vector3 m_EnemyBravePos;
		private Vector3 m_NowMyBravePos;
		private Vector3 m_NowEnemyBravePos;
		private Vector3 m_CenterPos;
		bool m_IsPlaySoundRequest=false;
		bool m_IsApplyCustomShaderRequest=false;
		
		public BattleFightState() { 
		}
		
		public override void OnEnter()
		{
			Debug.Log("BattleFightState OnEnter");
			m_Timer = 0f;
			
			m_MyBravePos = GetBattleUI().PlayerBravePosition.transform.position;
			m_EnemyBravePos = GetBattleUI().EnemyBravePosition.transform.position;
			
			BattleStage.ShowFightTweener(true);
			// My brave's world position with x set to 0, so both braves meet on x = 0 at my
			// brave's height.
			m_CenterPos=m_MyBravePos;
			m_CenterPos.x=0;
			m_NowMyBravePos=m_MyBravePos;
			m_NowEnemyBravePos=m_EnemyBravePos;
			
			m_IsPlaySoundRequest = true;
			m_IsApplyCustomShaderRequest=true;
		}
		
		public override void OnUpdate()
		{
			m_Timer+=Time.deltaTime;
			
			// First quarter: both braves approach the centre; at 0.125 s fact is 0.5, halfway.
			if(m_Timer <= DURATION*0.25f)
			{
				float fact = m_Timer/(DURATION*0.25f);
				m_NowMyBravePos = Vector3.Lerp(m_MyBravePos, m_CenterPos, fact);
				m_NowEnemyBravePos = Vector3.Lerp(m_EnemyBravePos, m_CenterPos, fact);

				// The collection sound plays during the approach only when my side lost this
				// round.
				if( !GetInstance().BattleResultList[(int)BattleStage.GetCurrentNpcIndex()].Win  && m_IsPlaySoundRequest )
				{
					SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BATTLE_COLLECTION);
					m_IsPlaySoundRequest = false;
				}
				
			}else if(m_Timer >= DURATION*0.75f && m_Timer <= DURATION){
				// Last quarter: back from the centre; at 0.875 s fact is (0.875 - 0.75) / 0.25 =
				// 0.5.
				float fact = (m_Timer-DURATION*0.75f)/(DURATION*0.25f);
				m_NowMyBravePos = Vector3.Lerp(m_CenterPos, m_MyBravePos, fact);
				m_NowEnemyBravePos = Vector3.Lerp(m_CenterPos, m_EnemyBravePos, fact);
				
			}else if(m_Timer > DURATION){
				// Past DURATION the banner hides and the result state follows.
				BattleStage.ShowFightTweener(false);
				StateManager.ChangeState(GetInstance().m_BattleShowResultState, (GetInstance() as BattleStage).WaitToBattleShowResultStateDuration);
			}else if( m_IsApplyCustomShaderRequest ){
				// Reached only between 0.25 and 0.75 s, where no earlier branch matches; the
				// shader is applied once per entry.
				GetBattleUI().PlayerBravePosition.GetComponent<BattleSpriteShader>().ApplyCustomShader(0.5f);
				GetBattleUI().EnemyBravePosition.GetComponent<BattleSpriteShader>().ApplyCustomShader(0.5f);
				m_IsApplyCustomShaderRequest=false;
			}
			
			// Positions are written every frame, including the transition frame, where they keep
			// the last interpolated values.
			GetBattleUI().PlayerBravePosition.transform.position=m_NowMyBravePos;
			GetBattleUI().EnemyBravePosition.transform.position=m_NowEnemyBravePos;
		}
		
		public override void OnLeave()
		{
		}
	}
	
	/// <summary>
	/// Marks the round's winner and loser: smiling and hurt heads, Win and Lose markers at their
	/// positions, the loser faded out, then the slide-out state after DURATION.
	/// </summary>
	class BattleShowResultState : GameState
	{
		float m_Timer = 0f;
		float DURATION=0.5f;
		public BattleShowResultState() { 
		}
		/// <summary>
		/// Maps a winner or loser request to a side: if my side won, true means my side; if it
		/// lost, GetWinUnit(true) returns false, the enemy.
		/// </summary>
		private bool GetWinUnit(bool WinUnit)
		{
			if(GetInstance().BattleResultList[(int)BattleStage.GetCurrentNpcIndex()].Win)
				return WinUnit;
			
			return !WinUnit;
		}
		private ImgBraveUnit GetImgBraveUint(bool WinUnit)
		{
			return BattleStage.GetInstance().GetBraveUnit(GetWinUnit(WinUnit), (int)BattleStage.GetCurrentNpcIndex());
		}
		private Vector3 GetMarkerWorldPosition(bool WinUnit)
		{
			return BattleStage.GetBravePosition(GetWinUnit(WinUnit)).transform.position;
		}
		
		public override void OnEnter()
		{
			Debug.Log("BattleShowResultState OnEnter");
			m_Timer = 0f;
			
			// Replaces the 0.5 initial value on every entry; 1.5 s with the defaults.
			DURATION = (GetInstance() as BattleStage).WaitToBattleBraveSlideOutStateStateDuration;
			
			GetImgBraveUint(true).ChangeHead(EHead.EH_SMILE);
			GetImgBraveUint(false).ChangeHead(EHead.EH_HURT);
			
			GetBattleUI().Win.transform.position = GetMarkerWorldPosition(true);
			GetBattleUI().Lose.transform.position = GetMarkerWorldPosition(false);
			
			BattleStage.GetBravePosition(GetWinUnit(false)).GetComponent<BattleSpriteShader>().ApplyFadeOut(DURATION);
			
			// GetWinUnit(true) is true only when my side won, so the win sound means my victory.
			if(GetWinUnit(true)){
				SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BATTLE_WIN);
			}else{
				SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BATTLE_LOSE);
			}
		}
		
		public override void OnUpdate()
		{
			m_Timer+=Time.deltaTime;
			
			
			if(m_Timer > DURATION )
				StateManager.ChangeState( GetInstance().m_BattleBraveSlideOutState );
		}
		
		public override void OnLeave()
		{
			BattleStage.ShowObjectWithPosition(GetBattleUI().Win , false);
			BattleStage.ShowObjectWithPosition(GetBattleUI().Lose , false);
		}
	}

	/// <summary>
	/// Slides both braves out, marks the two cards of the round, then moves to the next slot or,
	/// after slot 0, to the victory screen.
	/// </summary>
	class BattleBraveSlideOut : GameState
	{
		float m_Timer = 0f;
		bool m_IsPlayerSound = false;
		public BattleBraveSlideOut() { 
		}
		
		public override void OnEnter()
		{
			Debug.Log("BattleBraveSlideOut OnEnter");
			m_Timer = 0f;
			m_IsPlayerSound = true;
			GetInstance().SlideBarve(false);
			
			BattleResult br = GetInstance().BattleResultList[(int)BattleStage.GetCurrentNpcIndex()];
			BattleStage.SetCardMarker(true, (int)BattleStage.GetCurrentNpcIndex() , br.Win);
			BattleStage.SetCardMarker(false, (int)BattleStage.GetCurrentNpcIndex() , !br.Win);
				
		}
		
		public override void OnUpdate()
		{
			m_Timer+=Time.deltaTime;
			
			// play sound
			if(m_Timer > (GetInstance() as BattleStage).WaitBraveOutSoundDuration && m_IsPlayerSound)
			{
				SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BATTLE_MOVE);
				m_IsPlayerSound=false;
			}
			
			// 2.5 s with the defaults; NextNpcIndex both advances the slot and reports whether any
			// round is left.
			if(m_Timer > (GetInstance() as BattleStage).WaitToBattleWaveIntroStateDuration )
			{
				if( BattleStage.NextNpcIndex()){
					StateManager.ChangeState( (GetInstance() as BattleStage).m_BattleWaveIntroState );
				}else{
					StateManager.ChangeState( (GetInstance() as BattleStage).m_BattleShowVictory);
				}
			}
		}
		
		/// <summary>
		/// Clears the loser fade from BattleShowResultState before the next round or the victory
		/// screen shows these positions again.
		/// </summary>
		public override void OnLeave()
		{
			// Reset Color
			BattleStage.GetBravePosition(true).GetComponent<BattleSpriteShader>().ResetColor();
			BattleStage.GetBravePosition(false).GetComponent<BattleSpriteShader>().ResetColor();
		}
	}
	
	/// <summary>
	/// Shows the slot 0 braves with heads set by the overall result, then after WaitVistoryDuration
	/// plays the victory or defeat sound once, fades the enemy brave position and shows the win
	/// marker.
	/// </summary>
	class BattleShowVictory : GameState
	{
		float m_Timer = 0f;
		bool m_ApplyFade=false;

		public BattleShowVictory() { 
		}
		
		public override void OnEnter()
		{
			Debug.Log("BattleShowVictory OnEnter");
			
			// Slot 0 is shown in per-card mode, not as totals.
			GetInstance().ShowBrave(true , 0);
			GetInstance().ShowBrave(false, 0);
			
			GetInstance().SlideBarve(true);
			
			
			bool IsWin=GetInstance().IsWinBattle();
			GetInstance().GetBraveUnit(true, 0).ChangeHead(IsWin?EHead.EH_SMILE:EHead.EH_HURT);
			GetInstance().GetBraveUnit(false, 0).ChangeHead(IsWin?EHead.EH_HURT:EHead.EH_SMILE);
			m_ApplyFade=false;
			m_Timer = 0f;
		}
		
		public override void OnUpdate()
		{
			m_Timer+=Time.deltaTime;
			
			// m_ApplyFade limits the sound, the fade and the marker to a single frame.
			if(m_Timer > (GetInstance() as BattleStage).WaitVistoryDuration && !m_ApplyFade)
			{
				if(!m_ApplyFade){
					bool IsWin=GetInstance().IsWinBattle();
					if(IsWin) {
						SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BATTLE_VICTORY);
					} else {
						SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BATTLE_DEFEAT);
					}
				}
				m_ApplyFade=true;
				
				BattleStage.GetBravePosition(false).GetComponent<BattleSpriteShader>().ApplyFadeOut((GetInstance() as BattleStage).VistoryFadeoutDuration);
				
				BattleStage.GetBattleUI().ShowWinMarker(GetInstance().IsWinBattle());
			}
			
			// Measured from entry, so the full fade time passes before
			// WaitToBattleFinishStateDuration starts to count.
			if(m_Timer > (GetInstance() as BattleStage).WaitVistoryDuration + (GetInstance() as BattleStage).VistoryFadeoutDuration + (GetInstance() as BattleStage).WaitToBattleFinishStateDuration )
				StateManager.ChangeState( (GetInstance() as BattleStage).m_BattleFinishState );
		}
		
		public override void OnLeave()
		{
			BattleStage.GetBattleUI().HideWinMarker();
		}
	}

	/// <summary>
	/// Last state: shows the finish UI and plays the end sound; under FastBattle it also brings in
	/// my slot 0 brave with a head for the result and tells the fast dialog whether the battle was
	/// won. OnUpdate is empty, so nothing in this state changes to another one.
	/// </summary>
	class BattleFinish : GameState
	{
		public BattleFinish() 
		{ 
		}
		
		public override void OnEnter()
		{
			Debug.Log("BattleFinish OnEnter");
			
			GetInstance().ShowBattleFinishUI();
			
			if( BattleStage.GetInstance().FastBattle)
			{
				GetInstance().ShowBrave(true , 0);
				GetInstance().GetBraveUnit(true, 0).ChangeHead( BattleStage.GetInstance().IsWinBattle()?EHead.EH_SMILE:EHead.EH_HURT);
				
				BattleStage.GetInstance().SlideBarve(true);
				
				BattleStage.GetBattleUI().FastBattleFinishDialog.ShowWin( BattleStage.GetInstance().IsWinBattle());
			}
			
			SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BATTLE_END);
		}
		
			public override void OnUpdate()
		{
		}
		
		public override void OnLeave()
		{
		}
	}

}
