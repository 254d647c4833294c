/*
 * Runs a timed forging mini-game as a lazily created singleton stage, either against an NPC order
 * or a forge race, set through the mutually exclusive NpcID and RaceID setters. OnEnter reads the
 * equipped anvil, hammer and workshop, sizes the result slots, builds or reuses the UI and starts
 * a small state machine that goes from init to forging, then finish, then end. OnUpdate drives
 * that machine each frame and, while heating is on and forge mode is active, swings the anvil
 * temperature between 0 and 1. Forge grades a strike by how far the chosen material's best
 * temperature is from the current temperature, adds the attribute gains to the Forger and fills
 * the next free slot. Once every slot is filled, the end state shows the finish UI, which computes
 * the goal rate and grade and records everything in ForgeResultPrefs; the nested states reach the
 * shared fields back through GetInstance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EntityLibrary;

public class ForgeStage : IStage
{
	private const string LOG_SCOPE = "ForgeStage:";
	private const uint MIN_MATERIAL_TEMP = 0;
	/// <summary>
	/// Divisor that maps a material's TempSet onto the same 0 to 1 scale as the anvil temperature,
	/// so a TempSet of 11 means the hottest point of the swing.
	/// </summary>
	private const uint MAX_MATERIAL_TEMP = 11;
	/// <summary>
	/// Created on first use by GetInstance; the nested state classes and several methods go through
	/// it instead of `this`, so there must be exactly one stage object in play.
	/// </summary>
	private static ForgeStage s_Instance = null;
	private GameObject m_ForgeUI = null;
	private GameObject m_ForgeFinishUIPrefab = null;
	private ForgeFinish m_ForgeFinishUI = null;
	private GameObject m_MoraleUI = null;
	/// <summary>
	/// Pause UI object that the Pause setter shows and hides; it is not destroyed in OnLeave, so
	/// GetUI finds and reuses it on the next entry.
	/// </summary>
	private GameObject m_ForgePauseUIPrefab = null;
	private ForgePauseUI m_ForgePauseUI = null;
	/// <summary>
	/// Morale UI component that Forge asks for one morale effect per point gained on a perfect
	/// strike.
	/// </summary>
	private MoraleUI m_MorelaManager = null;
	private ForgePause m_ForgePauseBtn = null;

	/// <summary>
	/// Static, so it stays true for the rest of the session after the first OnEnter; it is exposed
	/// read-only through EVER_EXEC.
	/// </summary>
	private static bool m_bEverExec = false;
	
	//fix for preventing sudden crash by creating too many Forger objects
	private List<Forger> m_ForgetTempList = new List<Forger>();
	
	/// <summary>
	/// Running total of attribute gains for the weapon being forged; Forge adds to it,
	/// ClearForgeResult and OnLeave clear it, and the weapon ID, goal rate and scores are all
	/// derived from it.
	/// </summary>
	private Forger m_Forger = new Forger();
	/// <summary>
	/// Static switch for the per-strike breakdown logged in Forge and the visit-mode message in
	/// _HandleMaterialCost.
	/// </summary>
	public static bool m_IsShowLog = false;

	/// <summary>
	/// Turned on by InitState once the ready-go animation is idle and turned off at OnEnter; while
	/// false, GetForgeTimer returns -1 and OnUpdate keeps the timer and temperature at zero.
	/// </summary>
	private bool m_Heating = false;
	/// <summary>
	/// Seconds since heating started or since the last recorded result, because SetForgeResult sets
	/// it back to zero so each strike gets a full countdown.
	/// </summary>
	private float m_HeatingTimer = 0.0f;
	/// <summary>
	/// Current heat as a value from 0 to 1, written by OnUpdate and compared against the material's
	/// best temperature in Forge.
	/// </summary>
	private float m_AnvilTemperature;
	/// <summary>
	/// Countdown length per strike in seconds; OnEnter replaces it with the anvil template's
	/// ForgingCountdown, and a missing template keeps whatever value the stage held before.
	/// </summary>
	private float FORGE_TIME = 10.0f;
	private UILabel m_DebugText = null;

	/// <summary>
	/// Sprite whose alpha is set to the anvil temperature every heating frame, so it fades in and
	/// out with the heat.
	/// </summary>
	private UI2DSprite m_AnvilHeatingSprite = null;

	private UIEffectPlayer m_ReadyGoEffectPlayer = new UIEffectPlayer();
	private UIEffectPlayer m_HammerEffectPlayer = new UIEffectPlayer();
	private UIEffectPlayer m_AnvilHCEffectPlayer = new UIEffectPlayer();

	private GameObject m_KingPopUp;
	private GameObject m_PerfectPopUp;
	private GameObject m_ExcellentPopUp;
	private GameObject m_BadPopUp;
	private GameObject m_GoodPopUp;
	private GameObject m_GreatPopUp;
	private GameObject m_MissPopUp;

	/// <summary>
	/// Hidden template that PopText clones for every floating message; it stays null until OnEnter
	/// reaches the point where it is looked up.
	/// </summary>
	private PopTextEffect m_PopUpTextTemplate = null;
	
	//friend visit mode
	public bool m_IsVisit = false;
	public uint m_FriendUID = 0;

	/// <summary>
	/// Wraps one Animator found under a parent object by child name; triggering or state checks
	/// with no animator log an error or return false instead of throwing.
	/// </summary>
	public class UIEffectPlayer
	{
		private Animator m_Animator;
		private string m_EffectObjectName = string.Empty;

		public void Init(GameObject ParentObject, string EffectObjectName)
		{
			Init(ParentObject, EffectObjectName, false);
		}

		/// <summary>
		/// Search selects SearchChildComponentWithName rather than GetChildComponentWithName to
		/// find the animator. The name is stored before the null checks so that later error logs
		/// can still report it.
		/// </summary>
		public void Init(GameObject ParentObject, string EffectObjectName, bool Search)
		{
			m_EffectObjectName = EffectObjectName;
			if (ParentObject == null)
			{
				Debug.LogError("UIEffectPlayer.init fail, parent object is null!");
				return;
			}
			if (Search)
			{
				m_Animator = UIHelper.SearchChildComponentWithName<Animator>(ParentObject, EffectObjectName);
			}
			else
			{
				m_Animator = UIHelper.GetChildComponentWithName<Animator>(ParentObject, EffectObjectName);
			}
			if (m_Animator == null)
			{
				Debug.LogError("UIEffectPlayer.Init fail, animator is null, name = " + m_EffectObjectName);
			}
		}

		public void Trigger()
		{
			Trigger("Play");
		}

		public void Trigger(string TriggerName)
		{
			if (m_Animator != null)
			{
				m_Animator.SetTrigger(TriggerName);
			}
			else
			{
				Debug.LogError("UIEffectPlayer.Trigger fail, animator is null, name = " + m_EffectObjectName);
			}
		}

		/// <summary>
		/// True only when layer 0 is not in a transition and its current state carries the given
		/// tag, not name; pollers such as InitState therefore wait until any blend has fully
		/// finished.
		/// </summary>
		public bool IsInState(string StateName)
		{
			if(m_Animator == null)
				return false;

			if(!m_Animator.IsInTransition(0))
			{
				if(m_Animator.GetCurrentAnimatorStateInfo(0).IsTag(StateName))
					return true;
			}
			return false;
		}

	}

	/// <summary>
	/// Looks up an existing instance under the UI camera first and creates one only when the lookup
	/// returns null, so UI kept alive between entries is reused rather than duplicated.
	/// </summary>
	private GameObject GetUI(string UIPrefabName)
	{
		GameObject UIPrefab = UIHelper.GetPrefabInCamera(UIPrefabName);
		if (UIPrefab == null)
		{
			return UIHelper.CreatePrefabInCamera(UIPrefabName);	
		}
		else
		{
			return UIPrefab;
		}
	}

	public static bool EVER_EXEC
	{
		get { return m_bEverExec; }
	}

	/// <summary>
	/// Lazily creates the single stage object; every nested state reaches stage fields through
	/// this.
	/// </summary>
	public static ForgeStage GetInstance()
	{
		if(s_Instance == null)
			s_Instance = new ForgeStage();
		return s_Instance;
	}

	public Forger GetForger()
	{
		return m_Forger;
	}

	/// <summary>
	/// Swaps in a fresh Forger that copies the current one's data and keeps the previous object
	/// referenced in the temp list. The list is emptied when it holds more than 50 entries, so
	/// after the add it holds at most 51: at 50 nothing is cleared and it grows to 51, and the next
	/// call clears it and leaves 1.
	/// </summary>
	private void CreateForger()
	{
		Forger prevForger = m_Forger;
		if (m_ForgetTempList.Count > 50)
		{
			m_ForgetTempList.Clear();
		}
		
		m_ForgetTempList.Add(prevForger);
		Forger forger = new Forger();
		forger.CopyData(prevForger);
		m_Forger = forger;
	}

	/// <summary>
	/// Remaining seconds for the current strike, clamped to 0 through FORGE_TIME, or -1 when not
	/// heating. Example: FORGE_TIME 10 and timer 3.2 give 6.8, and a timer of 12 gives 0, which
	/// OnUpdate treats as a timeout.
	/// </summary>
	public float GetForgeTimer()
	{
		if(m_Heating)
		{
			float _Timer = Mathf.Clamp(FORGE_TIME - m_HeatingTimer, 0.0f, FORGE_TIME);
			return _Timer;
		}
		return -1.0f;
	}

	public void SetText(string Text)
	{
		if (m_DebugText != null)
		{
			m_DebugText.text = Text;
		}
		else
		{
			Debug.LogError("ERR");
		}
	}

	private InitState m_InitState = null;
	private ForgingState m_ForgingState = null;
	private ForgeFinishState m_ForgeFinishState = null;
	private EndState m_EndState = null;
	private GameStateManager m_StateManager = null;

	private static bool m_bStartTrainForge = false; //是否是練武鍛招

	public static bool StartTrainForge
	{
		set 
		{
			m_bStartTrainForge = value;
		}
		get 
		{
			return m_bStartTrainForge;
		}
	}
	/// <summary>
	/// Entry sequence. The order matters because ForgeCount must be settled before ClearForgeResult
	/// sizes the slot lists, and the UI must exist before the state manager starts and before the
	/// popups and sprites are looked up.
	/// </summary>
	public void OnEnter()
	{	
		string LOG = LOG_SCOPE + "OnEnter";

		m_bEverExec = true;

		// In friend-visit mode the anvil, hammer and workshop are not read from the local player,
		// so values set earlier by the caller stand.
		if(!m_IsVisit)
		{
			int _NowIron = GameClient.GetGameClient().PlayerInfoData.NowIron;
			uint _BuildingID = (uint)GameClient.GetGameClient().PlayerInfoData.NowBuliding;
			int _NowHammer = GameClient.GetGameClient().PlayerInfoData.NowHammer;
			AnvilID = _NowIron;
			BuildingWorkshopSpriteName = TableManager.GetBuildingTemplate(_BuildingID).Pic2;
			HammerID = _NowHammer;
		}

		// Heating stays off until InitState sees the ready-go animation finish, so no countdown
		// runs during the intro.
		GetInstance().EnableHeating(false);
		m_HeatingTimer = 0.0f;

		ForceQuit = false;
		Pause = false;
		// Range with int bounds excludes the upper bound, so this picks an NPC from 1 to 100;
		// assigning NpcID also clears any race.
		if(DebugForge)
		{
			NpcID = UnityEngine.Random.Range(0,100)+1;	
		}
		else
		{
			ForgeResultPrefs.GetInstance().SetNpcID(NpcID);
			ForgeResultPrefs.GetInstance().SetIsVisit(m_IsVisit);
			ForgeResultPrefs.GetInstance().SetVisitFriendUID(m_FriendUID);
		}

		// Both per-run counters restart at zero; ForgingCounter is the step index fed to the buff
		// and material-cost checks.
		MoraleCount = 0;

		ForgingCounter = 0;
		// A race template means a fixed 5 slots; otherwise the slot count comes from the NPC's
		// ForgingBox. The setters keep only one of the two templates non-null.
		if(m_ForgeRaceTemplate != null)
		{
			ForgeCount = 5;
			ForgeResultPrefs.GetInstance().SetRaceID(RaceID);
		}
		else
		{
			// Looked up again here so the template matches the current NpcID even if it was set
			// before the tables were ready.
			m_NpcTemplate = TableManager.GetNPCTemplate((uint)NpcID);
			if(m_NpcTemplate == null)
			{
				Debug.LogError(LOG + "m_NpcTemplate is null, id = " + NpcID);
				// Without an NPC template the stage leaves OnEnter early with no UI or state
				// manager, and OnUpdate then skips its per-frame work.
				return;
			}
			ForgeCount = (int)m_NpcTemplate.ForgingBox;
		}

		// Each of these early returns happens before the state manager is created, which leaves
		// OnUpdate with nothing to drive.
		m_ForgeUI = GetUI("ForgeUI");
		m_ForgePauseUIPrefab = GetUI("ForgePauseUI");
		m_ForgeFinishUIPrefab = GetUI("ForgeFinishUI");
		m_MoraleUI = GetUI("MoraleUI");

		if(!m_ForgeUI || !m_ForgePauseUIPrefab || !m_ForgeFinishUIPrefab || !m_MoraleUI)
		{
			Debug.LogError(LOG + "UI Component is null");
			return;
		}

		m_ForgePauseUI = m_ForgePauseUIPrefab.GetComponent<ForgePauseUI>();
		m_ForgeFinishUI = m_ForgeFinishUIPrefab.GetComponent<ForgeFinish>();
		m_MorelaManager = m_MoraleUI.GetComponent<MoraleUI>();
		m_ForgePauseBtn = UIHelper.GetChildComponentWithName<ForgePause>(m_ForgeUI,"Pause");
		
		if(!m_ForgePauseUI || !m_ForgeFinishUI || !m_MorelaManager || !m_ForgePauseBtn)
		{
			Debug.LogError(LOG + "UI Component is null");
			return;
		}

		m_ForgePauseUIPrefab.SetActive(false);
		m_ForgeFinishUI.OnHideUI();

		// Sizes the result and material slots to ForgeCount and empties the Forger and the current
		// selection.
		ClearForgeResult();

		// The states are built once per state manager; OnLeave drops the manager, so the next
		// entry rebuilds them.
		if (m_StateManager == null) 
		{
			m_StateManager = new GameStateManager();
			m_InitState = m_StateManager.CreateState<InitState>();
			m_ForgingState = m_StateManager.CreateState<ForgingState>();
			m_EndState = m_StateManager.CreateState<EndState>();
			m_ForgeFinishState = m_StateManager.CreateState<ForgeFinishState>();
		}

		m_StateManager.ChangeState(m_InitState, 1.0f);

		m_AnvilHeatingSprite = UIHelper.SearchChildComponentWithName<UI2DSprite>(m_ForgeUI, "AnviHotSprite");

		m_ReadyGoEffectPlayer.Init(m_ForgeUI, "ReadyGo", true);
		m_HammerEffectPlayer.Init(m_ForgeUI, "SpriteHand", true);
		m_AnvilHCEffectPlayer.Init(m_ForgeUI, "AnvilHC", true);

		m_KingPopUp = m_ForgeUI.transform.FindChild("KingPopUp").gameObject;
		m_PerfectPopUp = m_ForgeUI.transform.FindChild("PerfectPopUp").gameObject;
		m_ExcellentPopUp = m_ForgeUI.transform.FindChild("ExcellentPopUp").gameObject;
		m_BadPopUp = m_ForgeUI.transform.FindChild("BadPopUp").gameObject;
		m_GoodPopUp = m_ForgeUI.transform.FindChild("GoodPopUp").gameObject;
		m_GreatPopUp = m_ForgeUI.transform.FindChild("GreatPopUp").gameObject;
		m_MissPopUp = m_ForgeUI.transform.FindChild("MissPopUp").gameObject;

		// All grade popups start hidden; PlayForgePopUpEffect shows at most one of them per
		// strike.
		m_KingPopUp.SetActive(false);
		m_PerfectPopUp.SetActive(false);
		m_ExcellentPopUp.SetActive(false);
		m_BadPopUp.SetActive(false);
		m_GoodPopUp.SetActive(false);
		m_GreatPopUp.SetActive(false);
		m_MissPopUp.SetActive(false);

		m_DebugText = UIHelper.SearchChildComponentWithName<UILabel>(m_ForgeUI, "DebugText");

		// Fallback sprite names when neither the building table nor an earlier assignment provided
		// one.
		if (BuildingWorkshopSpriteName == string.Empty)
		{
			BuildingWorkshopSpriteName = "ImgBuildingWorkshop_001";
		}

		UIHelper.GetChildComponentWithName<ABSpriteRenderer>(m_ForgeUI, "SpriteBuildingWorkshop").SpriteName = BuildingWorkshopSpriteName;

		if (AnvilSpriteName == string.Empty)
		{
			AnvilSpriteName = "ImgAnvil_001";
		}

		IronTemplate _AnvilTemplate = TableManager.GetIronTemplate((uint)AnvilID);

		m_AnvilTemplate = _AnvilTemplate;

		// Without an anvil template the countdown and sprite keep their prior values, and
		// GetAnvilHeatingLoopTime falls back to 1.5 seconds.
		if (m_AnvilTemplate != null)
		{
			FORGE_TIME = _AnvilTemplate.ForgingCountdown;
			AnvilSpriteName = _AnvilTemplate.Pic1;
		}

		UIHelper.GetChildComponentWithName<ABSpriteRenderer>(m_ForgeUI, "SpriteAnvil").SpriteName = AnvilSpriteName;

		HammerTemplate _HammerTemplate = TableManager.GetHammerTemplate((uint)HammerID);

		if (_HammerTemplate != null)
		{
			UIHelper.SearchChildComponentWithName<ABSpriteRenderer>(m_ForgeUI, "SpriteHammer").SpriteName = _HammerTemplate.Pic1;
		}

		m_PopUpTextTemplate = UIHelper.SearchChildComponentWithName<PopTextEffect>(m_ForgeUI, "PopUpText");

		// Announces the NPC order or the race ID with a message raised 200 units above the
		// template; only one of the two branches can apply.
		if(m_NpcTemplate!=null)
		{
			PopText(StringTranslator.GetText("FORGE_ARENA_ORDER") + m_NpcTemplate.Name, 200);
		}

		if(m_ForgeRaceTemplate!=null)
		{
			PopText(StringTranslator.GetText("FORGE_ARENA_RACEID") + m_ForgeRaceTemplate.ID, 200);
		}

		SoundManager.GetInstance().PlayMusic(QuamezoHelper.EMusicType.EMT_BG_FORGE, true, true);
	}

	/// <summary>
	/// Per-frame work. A training pause blocks everything, including ForceQuit. The state machine
	/// still runs while paused, but heating and timeout logic are skipped until every slot is
	/// filled.
	/// </summary>
	public void OnUpdate()
	{
		if (m_bPauseByTrain)
		{
			return;
		}

		// ExitForge changes stage, but the rest of this frame still runs.
		if (ForceQuit)
		{
			ExitForge();
		}

		if (m_StateManager == null)
		{
			return;
		}

		m_StateManager.UpdateState();

		if (Pause && ! IsForgeFinish())
		{
			return;
		}

		// Timeout: an expired countdown records an abort with material -1 in the next free slot,
		// which also resets the timer. After forging ends ForgeMode is false, so the else branch
		// below keeps the timer at zero and this check does not fire again.
		if (m_Heating && GetInstance().GetForgeTimer() == 0f)
		{
			GetInstance().SetForgeResult(EForgeResult.EFR_ABORT, -1);
		}

		if (m_Heating && GetInstance().ForgeMode)
		{
			// PingPong makes a 0 to 1 to 0 triangle over twice the loop time. With a loop of 1.5
			// seconds, the heat is 0.5 at 0.75 seconds, 1 at 1.5 seconds and 0 again at 3 seconds;
			// it is sampled before the timer advances.
			m_AnvilTemperature = Mathf.PingPong(m_HeatingTimer / GetAnvilHeatingLoopTime(), 1);

			m_HeatingTimer += Time.deltaTime;
			
			if (m_AnvilHeatingSprite != null)
			{
				m_AnvilHeatingSprite.alpha = m_AnvilTemperature;
			}

			// Each time the anvil effect returns to an Idle-tagged state, a coin flip picks the
			// hot or cold animation and sound, because int Range(0, 2) yields 0 or 1.
			if (m_AnvilHCEffectPlayer.IsInState("Idle"))
			{
				if (UnityEngine.Random.Range(0, 2) == 0)
				{
					SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BG_FORGE_HOT);
					m_AnvilHCEffectPlayer.Trigger("Heating");
				}
				else
				{
					SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_BG_FORGE_COLD);
					m_AnvilHCEffectPlayer.Trigger("Cooling");
				}
			}
		}
		else
		{
			// Outside active forging the heat stays at zero, so a late strike grades against zero
			// heat.
			m_HeatingTimer = 0.0f;
			m_AnvilTemperature = 0.0f;
		}

	}

	/// <summary>
	/// Destroys the forge and finish UI but keeps the pause and morale UI for GetUI to reuse.
	/// Dropping the state manager makes the next OnEnter rebuild the states and makes OnUpdate idle
	/// until then.
	/// </summary>
	public void OnLeave()
	{
		UIHelper.DestroyObject(m_ForgeUI);
		UIHelper.DestroyObject(m_ForgeFinishUIPrefab);
		m_ForgeUI = null;
		m_StateManager = null;
		m_ForgeFinishUIPrefab = null;
		m_ForgeFinishUI = null;
		GetForger().Clear();
	}

	public void OnGUI()
	{
	}

	public void OnLevelLoaded()
	{
	}

	//判斷是否在當前的場景
	public static bool IsCurrentStage()
	{
        // True when the main controller's current stage is this singleton; the buff checks depend
        // on it.
        if (GetInstance() == Main.GetInstance().GetCurrentStage())
        {
            return true;
        }
        else
        {
            return false;
        }
	}

	//判斷是否在最上層的UI
	public bool IsTopUIByVBack(MonoBehaviour CurrentMono)
	{
		// Candidates for the back-key check: the shared message boxes and train effect from Main,
		// plus this stage's pause UI, finish UI and pause button.
		List<MonoBehaviour> monolist = new List<MonoBehaviour>();
		monolist.Add(Main.GetInstance().m_SystemMsgBox);
		monolist.Add(Main.GetInstance().m_TrainEffectUI);
		monolist.Add(Main.GetInstance().m_MessageBoxYesNoUI);
		monolist.Add(Main.GetInstance().m_MessageBoxUI);
		monolist.Add(Main.GetInstance().m_MessageBoxInputUI);
		monolist.Add(this.m_ForgePauseUI);
		monolist.Add(this.m_ForgeFinishUI);
		monolist.Add(this.m_ForgePauseBtn);
		bool returnbool = QuamezoHelper.IsTopUIOfStageByVBack(CurrentMono,monolist);
		return returnbool;
	}

	//get material unlock info
	public bool IsMaterialUnlock(int MaterialID)
	{
		if(DebugForge)
		{
			return true;
		}

		// A count of -2 marks a locked material; every other value, including 0, counts as
		// unlocked.
		return (GetMaterialCount(MaterialID) == -2 ? false : true);
	}

	//get material level text
	public string GetMaterialLV(int nMaterialID)
	{
		return MaterialManager.GetMaterialLvString((uint)nMaterialID);
	}

	//get material icon name
	public string GetMaterialIconBGName(int nMaterialID)
	{
		return MaterialManager.GetMaterialIconBGName(nMaterialID);
	}

	//get material icon name
	public string GetMaterialIconName(int MaterialID)
	{
		// Locked materials and materials with no template both show the same placeholder icon.
		if(!IsMaterialUnlock(MaterialID))
		{
			return "IconMaterial_000";
		}

		MaterialTemplate template = TableManager.GetMaterialTemplate((uint)MaterialID);

		if (template != null)
		{
			return template.Pic;
		}
		else
		{
			return string.Format("IconMaterial_000");
		}
	}

	//材料的數量
	public int GetMaterialCount(int MaterialID)
	{
		int nCount = GameClient.GetGameClient().GetMaterialCount(MaterialID);
		// While visiting a friend, any positive count is reported as -1, which
		// GetMaterialCountText shows as infinity; 0, -1 and -2 pass through unchanged.
		if (FriendVisitResultPrefs.GetInstance().IsVisit && nCount > 0)
		{
			return -1;
		}
		return nCount;
	}

	/// <summary>
	/// Display text: counts of 0 or more as digits, -1 as infinity, any other negative value as
	/// empty text; debug mode shows infinity for everything.
	/// </summary>
	public string GetMaterialCountText(int MaterialID)
	{
		if(DebugForge)
		{
			return "∞";
		}

		int _Count = GetMaterialCount(MaterialID);

		if (_Count >= 0)
		{
			return _Count.ToString();
		}
		else if (_Count == -1)
		{
			return "∞";
		}
		else
		{
			return string.Empty;
		}
	}

	//是不是有用的材料
	public bool IsMaterialHelpful(int MaterialID)
	{
		string LOG = LOG_SCOPE + "IsMaterialHelpful:";

		if(!IsMaterialUnlock(MaterialID))
		{
			return false;
		}

		// Race mode: the race's first match arm is turned into a weapon type and then cast through
		// int to an attribute type. This depends on the two enums sharing numeric values, and the
		// material helps if it has a positive value in that one attribute.
		if(m_ForgeRaceTemplate != null)
		{
			EWeaponType _Type = WeaponSystem.GetInstance().GetEWeaponType(m_ForgeRaceTemplate.MatchArm1);
			EWeaponAttrType EType = (EWeaponAttrType)(int)_Type;
			MaterialTemplate _MaterialTemplate = TableManager.GetMaterialTemplate((uint)MaterialID);
			if(EType == EWeaponAttrType.EAAT_HARDNESS && _MaterialTemplate.Hardness > 0)
				return true;
			else if(EType == EWeaponAttrType.EAAT_KEEN && _MaterialTemplate.Keen > 0)
				return true;
			else if(EType == EWeaponAttrType.EAAT_DESTRUCTIVE && _MaterialTemplate.Destructive > 0)
				return true;
			else if(EType == EWeaponAttrType.EAAT_MAG && _MaterialTemplate.Mag > 0)
				return true;
			else if(EType == EWeaponAttrType.EAAT_GOOD && _MaterialTemplate.Good > 0)
				return true;
			else if(EType == EWeaponAttrType.EAAT_EVIL && _MaterialTemplate.Evil > 0)
				return true;
			else if(EType == EWeaponAttrType.EAAT_LUXURY && _MaterialTemplate.Luxury > 0)
				return true;
			else if(EType == EWeaponAttrType.EAAT_LEGENDRY && _MaterialTemplate.Legendry > 0)
				return true;
		}

		// NPC mode: the material helps if it shares any positive attribute with the NPC's
		// requirements. In race mode this template is null, so an unmatched race material ends up
		// false.
		if(m_NpcTemplate != null)
		{
			MaterialTemplate _MaterialTemplate = TableManager.GetMaterialTemplate((uint)MaterialID);

			if (_MaterialTemplate == null)
			{
				Debug.LogError(LOG + "_MaterialTemplate is null, id=" + MaterialID);
				return false;
			}

			if(_MaterialTemplate.Hardness > 0 && m_NpcTemplate.Hardness > 0)
			{
				return true;
			}

			if(_MaterialTemplate.Keen > 0 && m_NpcTemplate.Keen > 0)
			{
				return true;
			}

			if(_MaterialTemplate.Destructive > 0 && m_NpcTemplate.Destructive > 0)
			{
				return true;
			}

			if(_MaterialTemplate.Mag > 0 && m_NpcTemplate.Mag > 0)
			{
				return true;
			}

			if(_MaterialTemplate.Good > 0 && m_NpcTemplate.Good > 0)
			{
				return true;
			}

			if(_MaterialTemplate.Evil > 0 && m_NpcTemplate.Evil > 0)
			{
				return true;
			}
			
			if(_MaterialTemplate.Luxury > 0 && m_NpcTemplate.Luxury > 0)
			{
				return true;
			}
		
			if(_MaterialTemplate.Legendry > 0 && m_NpcTemplate.Legendry > 0)
			{
				return true;
			}
		}
		
		return false;
	}

	public float GetMaterialBestDegreeAlphaValue(int MaterialID)
	{
		string LOG = LOG_SCOPE + "GetMaterialBestDegreeAlphaValue:";

		MaterialTemplate _MaterialTemplate = TableManager.GetMaterialTemplate((uint)MaterialID);

		if (_MaterialTemplate == null)
		{
			Debug.LogError(LOG + "obj is null, id=" + MaterialID);
			return 0.0f;
		}

		// The material's ideal heat on the 0 to 1 scale; for example, a TempSet of 5 gives 5 / 11,
		// about 0.45. Floating-point division is used because of the float cast.
		return (float)_MaterialTemplate.TempSet / MAX_MATERIAL_TEMP;
	}

	/// <summary>
	/// Seconds for one half of the heat swing; a slower value gives the player a wider window.
	/// </summary>
	public float GetAnvilHeatingLoopTime()
	{
		if (m_AnvilTemplate != null)
		{
			return m_AnvilTemplate.FireSpeed;
		}
		else
		{
			return 1.5f;
		}
	}

	/// <summary>
	/// The weapon is identified by hashing the ID the Forger generates from its current attributes,
	/// so the sprite reflects everything added so far; a literal fallback is used when the table
	/// has no entry.
	/// </summary>
	public string GetWeaponSpriteName()
	{
		uint WeaponID = GetForger().GenerateWeaponID().GetHashValue();
		EntityLibrary.WeaponTemplate _WeaponTemplate = TableManager.GetWeaponTemplate(WeaponID);
		if (_WeaponTemplate == null)
		{
			Debug.LogError("ForgeStage.GetWeaponSpriteName fail, _WeaponTemplate is null, ID = " + WeaponID);
			return "WB01";
		}

		return _WeaponTemplate.ArmPic;
	}

	public string GetWeaponBGSpriteName()
	{
		uint WeaponID = GetForger().GenerateWeaponID().GetHashValue();
		EntityLibrary.WeaponTemplate _WeaponTemplate = TableManager.GetWeaponTemplate(WeaponID);
		if (_WeaponTemplate == null)
		{
			Debug.LogError("ForgeStage.GetWeaponBGSpriteName fail, _WeaponTemplate is null, ID = " + WeaponID);
			return "BackLegend{01}";
		}
		
		return _WeaponTemplate.TitlePic;
	}

	/// <summary>
	/// Setting an NPC clears any race, which keeps the two modes exclusive. Only positive IDs load
	/// a template, so 0 or -1 leaves NPC mode without requirements.
	/// </summary>
	public int NpcID
	{
		get
		{
			return m_NpcID;
		}
		set
		{
			m_RaceID = -1;
			m_ForgeRaceTemplate = null;
			m_NpcID = value;
			if (value > 0)
			{
				m_NpcTemplate = TableManager.GetNPCTemplate((uint)m_NpcID);
			}
			else
			{
				m_NpcTemplate = null;
			}
		}
	}

	/// <summary>
	/// Mirror of NpcID: setting a race clears the NPC, and only positive IDs load the race
	/// schedule.
	/// </summary>
	public int RaceID
	{
		get
		{
			return m_RaceID;
		}
		set
		{
			m_NpcID = -1;
			m_NpcTemplate = null;
			m_RaceID = value;
			if (m_RaceID > 0)
			{
				m_ForgeRaceTemplate = TableManager.GetForgeRaceScheduleTemplate((uint)m_RaceID);
			}
			else
			{
				m_ForgeRaceTemplate = null;
			}
		}
	}

	/// <summary>
	/// Pausing sets the global Time.timeScale to 0, which also freezes Time.deltaTime for the
	/// heating timer, and shows the pause UI; unpausing sets it back to 1. OnEnter assigns false,
	/// so every entry restores normal time.
	/// </summary>
	public bool Pause
	{
		get
		{
			return m_Pause;
		}
		set
		{
			m_Pause = value;
			if (m_Pause)
			{
				Time.timeScale = 0;
				if (m_ForgePauseUIPrefab != null)
				{
					m_ForgePauseUIPrefab.SetActive(true);
				}
			}
			else
			{
				Time.timeScale = 1;
				if (m_ForgePauseUIPrefab != null)
				{
					m_ForgePauseUIPrefab.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// While true, OnUpdate returns at once, so neither the state machine, heating nor ForceQuit is
	/// processed.
	/// </summary>
	public bool PauseByTrain
	{
		get
		{
			return m_bPauseByTrain;
		}
		set
		{
			m_bPauseByTrain = value;
		}
	}

	/// <summary>
	/// Debug run: random NPC, every material unlocked with infinite counts, the goal rate shown in
	/// the weapon name, and exit re-enters this same stage.
	/// </summary>
	public bool DebugForge = false;
	/// <summary>
	/// True only from when InitState is left until ForgingState sees every slot filled; heating
	/// advances only while it is set.
	/// </summary>
	public bool ForgeMode = false;

	/// will be updated by tutorial, get info by outsource
	public int ForgeCount = 6;
	/// <summary>
	/// Incremented for every recorded result, aborts included, and never decremented during a run;
	/// the buff checks use it as a step number.
	/// </summary>
	public int ForgingCounter = 0;
	public string BuildingWorkshopSpriteName = String.Empty;
	public string AnvilSpriteName = String.Empty;
	public int HammerID = 4;
	public int AnvilID = 1;
	public float ReachGoalRate = 0;		//npc or race target reach rate
	public int MoraleCount = 0;			//鍛造所得戰意

	/// <summary>
	/// -1 means no NPC or race; the setters switch between these two.
	/// </summary>
	private int m_NpcID = -1;
	private int m_RaceID = -1;


	private ForgeRaceScheduleTemplate m_ForgeRaceTemplate = null;

	private bool m_Pause = false;
	private bool m_bPauseByTrain = false;

	public bool ForceQuit = false;

	/// <summary>
	/// -1 means nothing selected; only positive IDs put the material into the preview result.
	/// </summary>
	private int m_CurrentSelectMaterial = -1;
	private IronTemplate m_AnvilTemplate = null;
	private ForgeResult m_CurrentSelectMaterialResult = new ForgeResult();

	/// <summary>
	/// Parallel lists with one entry per slot. FREE marks a slot not yet filled, and the material
	/// slot holds the ID used, or -1 for a timeout.
	/// </summary>
	private List<EForgeResult> m_ForgeResult = new List<EForgeResult>();
	private List<int> m_ForgeMaterial = new List<int>();
	private NPCTemplate m_NpcTemplate;

	public ForgeStage()
	{
		
	}
	
	/// <summary>
	/// Rebuilds the preview result from scratch, so it only ever reflects the single selected
	/// material.
	/// </summary>
	public void SetCurrentSelectMaterial(int MaterialID)
	{
		m_CurrentSelectMaterial = MaterialID;
		m_CurrentSelectMaterialResult.Clear();
		if(m_CurrentSelectMaterial > 0)
		{
			m_CurrentSelectMaterialResult.AddMaterial(MaterialID);
		}
	}

	public int GetCurrentSelectMaterial()
	{
		return m_CurrentSelectMaterial;
	}

	public ForgeResult GetCurrentSelectMaterialResult()
	{
		return m_CurrentSelectMaterialResult;
	}

	/// <summary>
	/// Resizes both slot lists to the singleton's ForgeCount. A ForgeCount of 0 leaves them empty,
	/// which makes IsForgeFinish true immediately.
	/// </summary>
	public void ClearForgeResult()
	{
		m_ForgeResult.Clear();
		for(int i =0;i < GetInstance().ForgeCount;i++)
		{
			m_ForgeResult.Add(EForgeResult.EFR_FREE);
		}

		m_ForgeMaterial.Clear ();
		for(int i =0;i < GetInstance().ForgeCount;i++)
		{
			m_ForgeMaterial.Add(0);
		}

		GetForger().Clear ();
		SetCurrentSelectMaterial(-1);
	}

	/// <summary>
	/// Indexes past the end read as FREE rather than failing.
	/// </summary>
	public EForgeResult GetForgeResult(int index)
	{
		if(index < m_ForgeResult.Count)
		{
			return m_ForgeResult[index];
		}
		return EForgeResult.EFR_FREE;
	}

	public int GetForgeMaterial(int index)
	{
		if(index < m_ForgeMaterial.Count)
		{
			return m_ForgeMaterial[index];
		}
		return 0;
	}

	/// <summary>
	/// Finished when no slot is FREE; an empty list counts as finished.
	/// </summary>
	public bool IsForgeFinish()
	{
		for(int i = 0; i < m_ForgeResult.Count; i++)
		{
			if(m_ForgeResult[i] == EForgeResult.EFR_FREE)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Returns 0 without an NPC, as in race mode, and for any type not listed.
	/// </summary>
	public uint GetNpcRequireQuality(EForgeQualityType Type)
	{
		if (m_NpcTemplate == null)
		{
			return 0;
		}
		uint nValue = 0;
		switch(Type)
		{
		case EForgeQualityType.EFQT_HARDNESS:
			nValue = m_NpcTemplate.Hardness;
			break;
		case EForgeQualityType.EFQT_KEEN:
			nValue = m_NpcTemplate.Keen;
			break;
		case EForgeQualityType.EFQT_DESTRUCTIVE:
			nValue = m_NpcTemplate.Destructive;
			break;
		case EForgeQualityType.EFQT_MAG:
			nValue = m_NpcTemplate.Mag;
			break;
		case EForgeQualityType.EFQT_GOOD:
			nValue = m_NpcTemplate.Good;
			break;
		case EForgeQualityType.EFQT_EVIL:
			nValue = m_NpcTemplate.Evil;
			break;
		case EForgeQualityType.EFQT_LUXURY:
			nValue = m_NpcTemplate.Luxury;
			break;
		case EForgeQualityType.EFQT_LEGENDRY:
			nValue = m_NpcTemplate.Legendry;
			break;
		}
		return nValue;
	}

	/// <summary>
	/// A zero requirement is never reported as reached, even though the Forger's value trivially
	/// meets it.
	/// </summary>
	public bool IsReachGoal(EForgeQualityType Type)
	{
		uint nValue = GetNpcRequireQuality(Type);
		if (nValue == 0)
		{
			return false;
		}
		return GetForger().GetQuality(Type).Value >= nValue;
	}
	
	/// <summary>
	/// Sums only the required attributes, capping each at its requirement so surplus in one cannot
	/// cover another. Example: Hardness 10 and Keen 20 required, with 15 and 5 forged, gives (10 +
	/// 5) / 30 = 0.5. The loop relies on the quality enum running contiguously from hardness to
	/// legendry.
	/// </summary>
	public float ComputeReachGoalRate()
	{
		uint RequireSum = 0;
		uint ForgeProgress = 0;

		for (EForgeQualityType Type = EForgeQualityType.EFQT_HARDNESS; Type <= EForgeQualityType.EFQT_LEGENDRY; Type++)
		{
			if (GetNpcRequireQuality(Type) > 0)
			{
				RequireSum += GetNpcRequireQuality(Type);
				ForgeProgress += (uint)Mathf.Clamp(GetForger().GetQuality(Type).Value, 0, (int)GetNpcRequireQuality(Type));
			}
		}

		if(RequireSum == 0)
		{
			return 0;
		}

		return (float)ForgeProgress/(float)RequireSum;
	}

	/// <summary>
	/// Table scores are percentages divided by 100; the hard-coded thresholds apply only when the
	/// table has no row for the grade.
	/// </summary>
	private float GetGradeScore(EForgeGrade Grade)
	{
		ForgeScoreTemplate _ForgeScoreTemplate = TableManager.GetForgeScoreTemplate((uint)(int)Grade);

		if (_ForgeScoreTemplate != null)
		{
			return (float)((float)_ForgeScoreTemplate.Score / 100.0f);
		}

		switch(Grade)
		{
		case EForgeGrade.EFG_D:
			return 0.0f;
		case EForgeGrade.EFG_C:
			return 0.26f;
		case EForgeGrade.EFG_B:
			return 0.56f;
		case EForgeGrade.EFG_A:
			return 0.81f;
		case EForgeGrade.EFG_S:
			return 1.0f;
		default:
			return 0;
		}

	}

	/// <summary>
	/// Walks from S down to D and returns the first grade whose threshold the rate meets. With the
	/// fallback thresholds, a rate of 0.6 skips S (1.0) and A (0.81) and returns B (0.56). This
	/// assumes S is the largest enum value and D the smallest.
	/// </summary>
	public EForgeGrade GetGrade()
	{
		for (EForgeGrade Grade = EForgeGrade.EFG_S; Grade >= EForgeGrade.EFG_D; Grade--)
		{
			if (ReachGoalRate >= GetGradeScore(Grade))
			{
				return Grade;
			}
		}		
		return EForgeGrade.EFG_D;
	}

	private string GetGradeText()
	{
		switch(GetGrade())
		{
		case EForgeGrade.EFG_D:
			return "D";
		case EForgeGrade.EFG_C:
			return "C";
		case EForgeGrade.EFG_B:
			return "B";
		case EForgeGrade.EFG_A:
			return "A";
		case EForgeGrade.EFG_S:
			return "S";
		default:
			return "D";
		}
	}

	private string GetGradeSprite()
	{
		return GetGradeSprite(GetGrade());
	}

	private string GetGradeSprite(EForgeGrade eGrade)
	{
		switch(eGrade)
		{
		case EForgeGrade.EFG_D:
			return "Forging007";
		case EForgeGrade.EFG_C:
			return "Forging008";
		case EForgeGrade.EFG_B:
			return "Forging009";
		case EForgeGrade.EFG_A:
			return "Forging010";
		case EForgeGrade.EFG_S:
			return "Forging011";
		default:
			return "Forging007";
		}
	}

	/// <summary>
	/// ReachGoalRate must be computed first because GetGrade and the debug text read it. Morale
	/// text appears only for NPC, non-visit runs.
	/// </summary>
	public void ShowForgeFinishUI()
	{
		ReachGoalRate = ComputeReachGoalRate();

		if (RaceID <= 0 && !m_IsVisit)
		{
			string strGetMorale = StringTranslator.GetText("ForgeFinishGetMorale") + MoraleCount;

			PopText(strGetMorale, 200);
		}

		m_ForgeFinishUI.OnShowUI();

		uint WeaponID = GetForger().GenerateWeaponID().GetHashValue();

		UILabel WeaponName = UIHelper.SearchChildComponentWithName<UILabel>(m_ForgeFinishUIPrefab, "WeaponName");
		WeaponName.text = TableManager.GetWeaponTemplate(WeaponID).Name;

		if (DebugForge)
		{
			WeaponName.text += "\n達成率 " + ((int)(ReachGoalRate * 100));
		}

		WeaponName.MakePixelPerfect();

		UILabel Grade = UIHelper.SearchChildComponentWithName<UILabel>(m_ForgeFinishUIPrefab, "Grade");
		Grade.text = GetGradeText();
		ABUI2DSpriteRenderer GradeSprite = UIHelper.SearchChildComponentWithName<ABUI2DSpriteRenderer>(m_ForgeFinishUIPrefab, "GradeSprite");
		// Races show no grade sprite or appraisal, since the rate is zero without NPC
		// requirements.
		if (RaceID > 0)
		{
			GradeSprite.enabled = false;
			m_ForgeFinishUI.m_AppraisalUISprite.gameObject.SetActive(false);
		}
		else
		{
			GradeSprite.enabled = true;
			m_ForgeFinishUI.m_AppraisalUISprite.gameObject.SetActive(true);
			GradeSprite.SpriteName = GetGradeSprite();
			GradeSprite.LoadSprite();
		}

		ABUI2DSpriteRenderer Weapon = UIHelper.SearchChildComponentWithName<ABUI2DSpriteRenderer>(m_ForgeFinishUIPrefab, "Weapon");
		Weapon.SpriteName = GetWeaponSpriteName();

		ABUI2DSpriteRenderer WeaponBG = UIHelper.SearchChildComponentWithName<ABUI2DSpriteRenderer>(m_ForgeFinishUIPrefab, "WeaponBG");
		string BGName = GetWeaponBGSpriteName();
		// An empty background name keeps whatever sprite the WeaponBG object already has.
		if (BGName != string.Empty)
		{
			WeaponBG.SpriteName = BGName;
		}

		//筆記 時時皆記
		ForgeResultPrefs.GetInstance().SetWeaponID((int)WeaponID);
		// Records one quality value per type from hardness to legendry, in enum order, followed by
		// one result per slot.
		for(EForgeQualityType type = EForgeQualityType.EFQT_HARDNESS; type <= EForgeQualityType.EFQT_LEGENDRY; type++)
		{
			int _Quality = GetForger().GetQuality(type).Value;
			ForgeResultPrefs.GetInstance().AddForgeAttr(_Quality);
		}

		for (int i = 0; i < m_ForgeResult.Count; i++)
		{
			EForgeResult _Result = GetForgeResult(i);
			ForgeResultPrefs.GetInstance().AddPerfectArray(_Result);
		}

		TownUI.NeedMissionAPI();
	}

	public void HideForgeFinishUI()
	{
		m_ForgeFinishUI.OnHideUI();
	}

	/// <summary>
	/// Race scoring: Score1 is the weapon's forge score, but only when the forged weapon's class
	/// code matches one of the race's three arms; Score2 is the sum of all Forger values.
	/// </summary>
	public void ShowArenaFinishUI()
	{
		WeaponID _WeaponID = GetForger().GenerateWeaponID();
		// Builds the same class code format the race template stores, for example class 3 with
		// classify 2 giving 302.
		int WeaponID = _WeaponID.ClassID*100+_WeaponID.WeaponClassify;
		int Score1 = 0;	//指定題材武器分數
		int Score2 = 0;	//非指定題材武器分數
		bool match = false;
		if(WeaponID == m_ForgeRaceTemplate.MatchArm1 || WeaponID == m_ForgeRaceTemplate.MatchArm2 || WeaponID == m_ForgeRaceTemplate.MatchArm3)
		{
			match = true;
			
			EntityLibrary.WeaponTemplate _WeaponTemplate = TableManager.GetWeaponTemplate(_WeaponID.GetHashValue());
			if (_WeaponTemplate != null)
			{
				Score1 = (int)_WeaponTemplate.ForgeSocre;
			}
			else
			{
				Debug.LogError("ForgeStage.ShowArenaFinishUI error, weapon id invalid, id = " + _WeaponID.GetHashValue());
			}
		}
		
		for(int i =0 ; i < GetForger().GetCount() ; i++)
		{
			Score2 += GetForger().At(i).Value;
		}
		// A non-matching weapon has its attribute sum halved by integer division, so 7 gives 3.
		if(!match)
		{
			Score2 = Mathf.CeilToInt(Score2 / 2);
		}

		GameObject obj = UIHelper.CreatePrefabInCamera("ArenaForgeFinishUI");
		ArenaFinishUI arenaFinishUI = obj.GetComponent<ArenaFinishUI>();
		arenaFinishUI.Score1 = Score1;
		arenaFinishUI.Score2 = Score2;
	}

	/// <summary>
	/// One strike: grade it, play the sound, build the attribute gains in separate parts, add
	/// morale, apply everything to the Forger, fill the slot, then show text and the hammer
	/// animation.
	/// </summary>
	public void Forge(int MaterialID)
	{
		string LOG = LOG_SCOPE + "Forge:";

		MaterialTemplate _MaterialTable = TableManager.GetMaterialTemplate((uint)MaterialID);
		if (_MaterialTable == null)
		{
			Debug.LogError(LOG + "_MaterialTable is null");
			return;
		}

		// Heat distance scaled by 11 and truncated toward zero. Example: best 0.45 and current 0.2
		// differ by 0.25, which is 2.75 scaled, so Delta is 2.
		int _Delta = Mathf.Abs((int)((GetMaterialBestDegreeAlphaValue(MaterialID) - m_AnvilTemperature) * 11));

		EForgeResult _eForgeResult = ComputeForgeResult(_Delta);

		// The click sound serves as a no-sound marker for results outside the switch, such as an
		// abort.
		QuamezoHelper.ESoundType _ResultSound = QuamezoHelper.ESoundType.EST_BTN_CLICK;

		switch (_eForgeResult)
		{
		case EForgeResult.EFR_PERFECT:
			_ResultSound = QuamezoHelper.ESoundType.EST_FORGE_PERFECT;
			break;

		case EForgeResult.EFR_EXCELLENT:
			_ResultSound = QuamezoHelper.ESoundType.EST_FORGE_EXCELLENT;
			break;

		case EForgeResult.EFR_GREAT:
			_ResultSound = QuamezoHelper.ESoundType.EST_FORGE_GREAT;
			break;

		case EForgeResult.EFR_GOOD:
			_ResultSound = QuamezoHelper.ESoundType.EST_FORGE_GOOD;
			break;

		case EForgeResult.EFR_BAD:
			_ResultSound = QuamezoHelper.ESoundType.EST_FORGE_BAD;
			break;

		case EForgeResult.EFR_MISS:
			_ResultSound = QuamezoHelper.ESoundType.EST_FORGE_MISS;
			break;
		}

		if (_ResultSound != QuamezoHelper.ESoundType.EST_BTN_CLICK)
		{
			SoundManager.GetInstance().PlaySound(_ResultSound);
		}

		ForgeResult _StepResult = new ForgeResult();
		ForgeResult _StepResult_PlusAll = new ForgeResult();
		ForgeResult _StepResult_Perfect = new ForgeResult();
		ForgeResult _StepResult_Hammer = new ForgeResult();
		ForgeResult _StepResult_Miss = new ForgeResult();
		ForgeResult _StepResultSum = new ForgeResult();


		// Results up to BAD gain the material's base values, the all-attribute bonus, the grade
		// bonus and the hammer bonus; MISS instead takes the material's values away, and anything
		// else adds nothing.
		if (_eForgeResult <= EForgeResult.EFR_BAD)
		{
			_StepResult.AddMaterial(MaterialID);

			int _PlusAllAttribValue = WeaponSystem.GetInstance().CalcForgeProbAllAttribPlusValue();
			if(_PlusAllAttribValue > 0)
			{
				m_KingPopUp.SetActive(true);
			}
			_StepResult_PlusAll.AddAllAttrib(_PlusAllAttribValue);
			_PlusRandomAttribByStepPerfect(_StepResult_Perfect, MaterialID, _eForgeResult);
			_PlusRandomAttribByHammer(_StepResult_Hammer, MaterialID);
		}
		else if (_eForgeResult == EForgeResult.EFR_MISS)
		{
			_StepResult_Miss.MinusMaterial(MaterialID);
		}

		int _StepMorale = 0;
		// Visit runs earn no morale at all. Otherwise 0 morale is still recorded for a non-perfect
		// strike, so every strike adds one entry.
		if (!m_IsVisit)
		{
			if (_eForgeResult == EForgeResult.EFR_PERFECT && m_MorelaManager != null && m_ForgeRaceTemplate == null)
			{
				// Morale for a perfect NPC strike is one more than the material's positive
				// attributes, capped at 8; for example, 3 attributes give 4 effects and 4 morale.
				List<EForgeQualityType> _QualityTypeList = GetMaterialRandomQuality(MaterialID, 8);
				for(int i = 0; i < (_QualityTypeList.Count+1); i++)
				{
					m_MorelaManager.CreateMoral();
				}
				_StepMorale = _QualityTypeList.Count+1;
			}
			ForgeResultPrefs.GetInstance().AddMorale(_StepMorale);
		}

		// The sum is used only for the log and the popup text; the Forger receives each part
		// separately below.
		_StepResultSum.AddAllAttrib(_StepResult);
		_StepResultSum.AddAllAttrib(_StepResult_PlusAll);
		_StepResultSum.AddAllAttrib(_StepResult_Perfect);
		_StepResultSum.AddAllAttrib(_StepResult_Hammer);
		_StepResultSum.AddAllAttrib(_StepResult_Miss);

		GetForger().Add(_StepResult);
		GetForger().Add(_StepResult_PlusAll);
		GetForger().Add(_StepResult_Perfect);
		GetForger().Add(_StepResult_Hammer);
		GetForger().Add(_StepResult_Miss);

		if (m_IsShowLog)
		{
			string LogContext = "StepResult";
			LogContext += StringFunction.m_sNewLineChar;
			LogContext += _StepResult.GetLogString() + "=> Origin";
			LogContext += StringFunction.m_sNewLineChar;
			LogContext += _StepResult_PlusAll.GetLogString() + "=> AllPlusBuff";
			LogContext += StringFunction.m_sNewLineChar;
			LogContext += _StepResult_Perfect.GetLogString() + "=> Perfect";
			LogContext += StringFunction.m_sNewLineChar;
			LogContext += _StepResult_Hammer.GetLogString() + "=> Hammer";
			LogContext += StringFunction.m_sNewLineChar;
			LogContext += _StepResult_Miss.GetLogString() + "=> Miss";
			LogContext += StringFunction.m_sNewLineChar;
			LogContext += _StepResultSum.GetLogString() + "=> Sum";
			LogContext += StringFunction.m_sNewLineChar;

			Debug.Log(LOG + LogContext);
		}

		// SetForgeResult resets the countdown before PlayHammerAnimation checks it, so the hammer
		// plays whenever heating is on.
		SetForgeResult(_eForgeResult, MaterialID);
		SetCurrentSelectMaterial(-1);
		PopText(_StepResultSum.GetText(), 0);

		PlayHammerAnimation();
	}

	private EForgeResult ComputeForgeResult(int Delta)
	{
		// Distances of 0 and 1 both map to the first grade, and larger ones move one grade further
		// each step until clamped at MISS. The mapping assumes the result enum runs in order from
		// PERFECT to MISS.
		Delta = Delta - 1 > 0 ? Delta - 1 : 0;
		Delta = Mathf.Clamp(Delta, (int)EForgeResult.EFR_PERFECT, (int)EForgeResult.EFR_MISS);
		return (EForgeResult)(EForgeResult.EFR_PERFECT + Delta);
	}

	//追加1或2屬性
	private void _PlusRandomAttribByStepPerfect(ForgeResult StepResult, int nMaterialID, EForgeResult _eResult)
	{
		int nValue = 0;
		// Picks one of the material's positive attributes at random and adds 4 minus the result's
		// enum value to it.
		EForgeQualityType nQuality = GetMaterialRandomQuality(nMaterialID, 1)[0];
		//傷害增幅 4(perfect) 3(excellent) 2(great) 1(good) 0(bad)
		nValue = 4 - (int)_eResult;
		StepResult.AddValue(nQuality, nValue);
	}

	//追加鍛錘的定加屬性
	private void _PlusRandomAttribByHammer(ForgeResult StepResult, int nMaterialID)
	{
		string LOG = LOG_SCOPE + "_PlusRandomAttribByHammer:";

		HammerTemplate _HammerTemplate = TableManager.GetHammerTemplate((uint)HammerID);

		if (_HammerTemplate == null)
		{
			Debug.LogError(LOG + "HammerID is null, id=" + HammerID);
			return;
		}

		// The hammer boosts up to AttrNum distinct attributes of the material, each by a random
		// value from AttrAddMin to AttrAddMax inclusive, because the int Range upper bound is
		// exclusive; min 1 and max 3 give 1 to 3.
		List<EForgeQualityType> _QualityTypeArr = GetMaterialRandomQuality(nMaterialID, (int)_HammerTemplate.AttrNum);

		for(int i = 0; i < _QualityTypeArr.Count; i++)
		{
			int _Base = UnityEngine.Random.Range((int)_HammerTemplate.AttrAddMin, (int)_HammerTemplate.AttrAddMax+1);
			StepResult.AddValue(_QualityTypeArr[i], _Base);
		}
	}

	//指定素材的隨機數
	private List<EForgeQualityType> GetMaterialRandomQuality(int MaterialID, int Count)
	{
		// Shuffles the material's positive attributes and trims from the end down to Count; if the
		// material has fewer attributes than Count, all are returned, and a Count of 0 returns an
		// empty list.
		List<EForgeQualityType> MaterialArray = GetMaterialRequiredQuality(MaterialID);
		UIHelper.ShuffleList(MaterialArray);
		while(MaterialArray.Count > Count)
		{
			MaterialArray.RemoveAt(MaterialArray.Count-1);
		}
		return MaterialArray;
	}

	//指定素的需要
	private List<EForgeQualityType> GetMaterialRequiredQuality(int MaterialID)
	{
		// Attributes are listed in fixed enum order before any shuffling.
		List<EForgeQualityType> Qualitys = new List<EForgeQualityType>();

		MaterialTemplate Material = TableManager.GetMaterialTemplate((uint)MaterialID);

		if(Material.Hardness > 0)
		{
			Qualitys.Add(EForgeQualityType.EFQT_HARDNESS);
		}

		if(Material.Keen > 0)
		{
			Qualitys.Add(EForgeQualityType.EFQT_KEEN);
		}

		if(Material.Destructive > 0)
		{
			Qualitys.Add(EForgeQualityType.EFQT_DESTRUCTIVE);
		}

		if(Material.Mag > 0)
		{
			Qualitys.Add(EForgeQualityType.EFQT_MAG);
		}		
		
		if(Material.Good > 0)
		{
			Qualitys.Add(EForgeQualityType.EFQT_GOOD);
		}
		
		if(Material.Evil > 0)
		{
			Qualitys.Add(EForgeQualityType.EFQT_EVIL);
		}
		
		if(Material.Luxury > 0)
		{
			Qualitys.Add(EForgeQualityType.EFQT_LUXURY);
		}

		if(Material.Legendry > 0)
		{
			Qualitys.Add(EForgeQualityType.EFQT_LEGENDRY);
		}
		return Qualitys;
	}

	/// <summary>
	/// Off outside this stage; a stored race result selects the race buff table, otherwise the NPC
	/// buff table is checked for this step.
	/// </summary>
	public bool IsEnableForgeDecreaseBuff(int nCheckStep)
	{
		if (!ForgeStage.IsCurrentStage())
		{
			return false;
		}

		if (ForgeResultPrefs.GetInstance().HasRaceResult())
		{
			return GameClient.GetGameClient().m_ForgeRaceDecreaseBuff.IsEnable(nCheckStep);
		}
		else
		{
			return GameClient.GetGameClient().m_NpcForgeDecreaseBuff.IsEnable(nCheckStep);
		}
	}

	public bool IsEnableForgeAllPlusBuff()
	{
		if (!ForgeStage.IsCurrentStage())
		{
			return false;
		}
		// Read before the next result increments it, so this is the index of the strike about to
		// be recorded.
		int _PreForgingCounter = this.ForgingCounter;
		if (ForgeResultPrefs.GetInstance().HasRaceResult())
		{
			return GameClient.GetGameClient().m_ForgeRaceAllPlusBuff.IsEnable(_PreForgingCounter);
		}
		else
		{
			return GameClient.GetGameClient().m_NpcForgeAllPlusBuff.IsEnable(_PreForgingCounter);
		}
	}

	/// update by tutorial. get info by outsource
	public void SetForgeResult(EForgeResult Result, int MaterialID)
	{
		string LOG = LOG_SCOPE + "SetForgeResult:";

		// Incremented before the slot search, so a call with no free slot still advances the step
		// count.
		ForgingCounter++;
		int FreeStep = -1;
		// Fills the first FREE slot, so results land in order from slot 0.
		for(int i =0; i < m_ForgeResult.Count; i++)
		{
			if(m_ForgeResult[i] == EForgeResult.EFR_FREE)
			{
				FreeStep = i;
				break;
			}
		}
		if(FreeStep == -1)
		{
			Debug.LogError(LOG + "not found, FreeStep=" + FreeStep);
			return;
		}
		
		m_ForgeResult[FreeStep] = Result;

		PlayForgePopUpEffect(Result);

		m_ForgeMaterial[FreeStep] = MaterialID;
		// A fresh countdown for the next strike.
		m_HeatingTimer = 0.0f;


		//材料的消耗

		_HandleMaterialCost(Result, MaterialID);
	}

	void _HandleMaterialCost(EForgeResult Result, int MaterialID)
	{
		string LOG = LOG_SCOPE + "_HandleMaterialCost:";

		// A timeout records material 0 and costs nothing.
		if (Result == EForgeResult.EFR_ABORT)
		{
			ForgeResultPrefs.GetInstance().AddMaterialArr(0);
		}
		else
		{
			ForgeResultPrefs.GetInstance().AddMaterialArr(MaterialID);
			// Visit runs record the material but never spend it.
			if (m_IsVisit)
			{
				if (m_IsShowLog)
				{
					Debug.Log(LOG + "skip matetial cost by visit ");
				}
				return;
			}
			
			// ForgingCounter was already incremented in SetForgeResult, so subtracting 1 gives the
			// index of the step just recorded; this matches what IsEnableForgeAllPlusBuff saw
			// beforehand.
			int _PreForgingCounter = ForgingCounter-1;
			
			bool bSkip = WeaponSystem.GetInstance().IsForgeProbSkipMaterialCost(_PreForgingCounter);
			
			if(bSkip)
			{
				return;
			}
			
			// One unit is spent per strike, including MISS results.
			GameClient.GetGameClient().AddMaterialCount(MaterialID, -1);
		}
	}

	public void ExitForge()
	{
		if (m_ForgeFinishUI != null)
		{
			m_ForgeFinishUI.OnHideUI();
		}

		// Debug runs restart this stage instead of returning to town.
		if(DebugForge)
		{
			Main.GetInstance().ChangeStage(ForgeStage.GetInstance());
		}
		else
		{
			Main.GetInstance().ChangeStage(TownStage.GetInstance());
		}
	}

	public void PopText(string text, float YDelta)
	{
		if (m_PopUpTextTemplate != null)
		{
			GameObject PopUpText = UnityEngine.Object.Instantiate(m_PopUpTextTemplate.gameObject) as GameObject;
			UILabel Label = PopUpText.GetComponent<UILabel>();
			Label.text = text;
			Label.MakePixelPerfect();
			PopUpText.transform.parent = m_PopUpTextTemplate.transform.parent;
			// The copy keeps the template's parent and scale and sits YDelta units above it; 200
			// places a message above the strike text, which uses 0.
			PopUpText.transform.localPosition = m_PopUpTextTemplate.gameObject.transform.localPosition + new Vector3(0, YDelta, 0);
			PopUpText.transform.localScale = m_PopUpTextTemplate.gameObject.transform.localScale;
			PopUpText.GetComponent<PopTextEffect>().Pop();
		}
		else
		{
			Debug.LogError("PopText fail, template is null!");
		}
	}

	public void PlayHammerAnimation()
	{
		// Runs only while heating with time left, since GetForgeTimer returns -1 when heating is
		// off.
		if (GetForgeTimer() > 0)
		{
			m_HammerEffectPlayer.Trigger("Hammer");
			if(GameClient.GetGameClient().m_bIsMobileVibrate)
				QuamezoPlugin.MobileVibrate();
		}
	}

	public void EnableHeating(bool Option)
	{
		m_Heating = Option;
	}

	private void PlayForgePopUpEffect(EForgeResult Result)
	{
		m_PerfectPopUp.SetActive(false);
		m_ExcellentPopUp.SetActive(false);
		m_BadPopUp.SetActive(false);
		m_GoodPopUp.SetActive(false);
		m_GreatPopUp.SetActive(false);
		m_MissPopUp.SetActive(false);
		m_KingPopUp.SetActive(false);

		// Every popup, including the king one, is hidden first; an abort or any other result not
		// listed leaves all of them hidden.
		switch (Result)
		{
			case EForgeResult.EFR_PERFECT:
				m_PerfectPopUp.SetActive(true);
				break;
			case EForgeResult.EFR_EXCELLENT:
				m_ExcellentPopUp.SetActive(true);
				break;
			case EForgeResult.EFR_GREAT:
				m_GreatPopUp.SetActive(true);
				break;
			case EForgeResult.EFR_GOOD:
				m_GoodPopUp.SetActive(true);
				break;
			case EForgeResult.EFR_BAD:
				m_BadPopUp.SetActive(true);
				break;
			case EForgeResult.EFR_MISS:
				m_MissPopUp.SetActive(true);
				break;
		}
	}

	/// initialized state, play ready go animation
	private class InitState : GameState
	{
		public InitState() : base()
		{
		}

		/// <summary>
		/// Clears the slots again and holds forge mode off while the ready-go animation and sound
		/// play.
		/// </summary>
		public override void OnEnter()
		{
			ForgeStage.GetInstance().ClearForgeResult();
			ForgeStage.GetInstance().ForgeMode = false;

			ForgeStage.GetInstance().m_ReadyGoEffectPlayer.Trigger();
			SoundManager.GetInstance().PlaySound(QuamezoHelper.ESoundType.EST_READYGO);
		}

		/// <summary>
		/// Waits for the ready-go animator to settle in an Idle-tagged state before starting the
		/// forging state and heating.
		/// </summary>
		public override void OnUpdate()
		{
			if (ForgeStage.GetInstance().m_ReadyGoEffectPlayer.IsInState("Idle"))
			{
				ForgeStage.GetInstance().m_StateManager.ChangeState(ForgeStage.GetInstance().m_ForgingState, 1.0f);
				ForgeStage.GetInstance().EnableHeating(true);

				//<fix 因為ReadyGoEffectPlayer.IsInState("Idle")的判斷有問題 重複確認是否正好是Idle狀態>
				ForgeStage.GetInstance().m_HeatingTimer = 0.0f;
			}
		}

		/// <summary>
		/// Leaving the intro is what turns forge mode on, so the heat starts swinging only once the
		/// state manager switches away.
		/// </summary>
		public override void OnLeave()
		{
			ForgeStage.GetInstance().ForgeMode = true;	
		}
	}

	/// during forge, wait until meet ForgeFinish condition
	private class ForgingState : GameState
	{
		public ForgingState() : base()
		{
		}

		public override void OnEnter()
		{
		}

		/// <summary>
		/// Polls for all slots filled, then turns forge mode off so OnUpdate stops heating and
		/// timeouts.
		/// </summary>
		public override void OnUpdate()
		{
			if (ForgeStage.GetInstance().IsForgeFinish())
			{
				ForgeStage.GetInstance().m_StateManager.ChangeState(ForgeStage.GetInstance().m_ForgeFinishState, 2.0f);
				ForgeStage.GetInstance().ForgeMode = false;
			}
		}

		public override void OnLeave()
		{
		}
	}

	/// finish forge, pop end text and move to end state
	private class ForgeFinishState : GameState
	{
		public ForgeFinishState() : base()
		{
		}

		/// <summary>
		/// Shows the end message once when this state starts.
		/// </summary>
		public override void OnEnter()
		{
			ForgeStage.GetInstance().PopText(StringTranslator.GetText("FORGE_ARENA_END"), 200);
		}

		public override void OnUpdate()
		{
			// Requests the end state on its first update, so this state lasts only as long as the
			// manager's change handling allows.
			ForgeStage.GetInstance().m_StateManager.ChangeState(ForgeStage.GetInstance().m_EndState, 2.0f);	
		}

		public override void OnLeave()
		{
		}
	}

	/// end, show popup
	private class EndState : GameState
	{
		public EndState() : base()
		{
		}

		/// <summary>
		/// Entering the end state triggers the grade, weapon display and result recording in
		/// ShowForgeFinishUI.
		/// </summary>
		public override void OnEnter()
		{
			ForgeStage.GetInstance().ShowForgeFinishUI();
		}

		public override void OnUpdate()
		{
		}

		public override void OnLeave()
		{
		}
	}
}
