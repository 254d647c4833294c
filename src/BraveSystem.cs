/*
 * Keeps the town's pool of heroes that the player can meet and answers lookups about them: morale
 * state and icon, forge rewards, talk lines, card frames and player capacity checks. Init caches
 * the player info and sorts every NPC template by level against the player's level into a fixed
 * list and a random list. It then draws the team from those lists and fills the type maps once.
 * GetNewWalkingBrave hands out team members that are not already walking, and
 * RemoveBraveFromWalkingBraveIDList returns them to the pool. The capacity and HP checks read the
 * player info cached by Init, so Init must run before them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Peldevio;
using LitJson;
using EntityLibrary;

public class BraveSystem
{
	private const string LOG_SCOPE = "BraveSystem:";
	
	private const int UNIT_COUNT = 4;
	private const int UNIT_ORDER = -40;

	private static BraveSystem m_Instance = null;
	
	private bool m_IsShowLog = false;
	
	private APIResult.PlayerInfo m_PlayerInfo;
	
	/// <summary>
	/// Every NPC template keyed by its ID, filled once by ClassifyBrave; the three maps below hold
	/// the same templates split by EBraveType.
	/// </summary>
	public Dictionary<uint, NPCTemplate> m_BraveMap = new Dictionary<uint, NPCTemplate> ();
	public Dictionary<uint, NPCTemplate> m_BraveAdventureMap = new Dictionary<uint, NPCTemplate> ();
	public Dictionary<uint, NPCTemplate> m_BraveRareMap = new Dictionary<uint, NPCTemplate> ();
	public Dictionary<uint, NPCTemplate> m_BraveLegendMap = new Dictionary<uint, NPCTemplate> ();

	
	/// <summary>
	/// IDs handed out by GetNewWalkingBrave that have not yet been removed; they are kept out of
	/// later draws.
	/// </summary>
	private List<uint>				m_WalkingBraveIDList = new List<uint>();
	/// <summary>
	/// The encounter team that ResetTownBraveTeam rebuilds from the fixed and random lists;
	/// GetRandomNpc and GetNewWalkingBrave draw from it.
	/// </summary>
	public List<NPCTemplate> 		m_TeamBraveIDList = new List<NPCTemplate>();
	
	/// <summary>
	/// Templates whose level lies inside the player-relative window; ClassifyTownBrave refills this
	/// list and the random list on each call.
	/// </summary>
	private List<NPCTemplate> 	m_FixedBraveIDList = new List<NPCTemplate>();
	private List<NPCTemplate> 	m_RandomBraveIDList = new List<NPCTemplate>();
	
	/// <summary>
	/// Lazily creates the single shared instance on first call; there is no locking.
	/// </summary>
	public static BraveSystem GetInstance()
	{
		if (m_Instance == null)
			m_Instance = new BraveSystem();
		
		return m_Instance;
	}
	
	private bool m_bInit;
	/// <summary>
	/// Runs only once per instance because of m_bInit. The order matters: ResetTownBraveTeam draws
	/// from the lists that ClassifyTownBrave has just filled.
	/// </summary>
	public void Init()
	{
		string LogScope = LOG_SCOPE + "Init:";
		if (m_bInit) return;
		m_bInit = true;
		
		if (m_IsShowLog)
		{
			Debug.Log(LogScope);
		}
		
		m_PlayerInfo = GameClient.GetGameClient().PlayerInfoData;

		ClassifyTownBrave(m_PlayerInfo.Lv);
		ResetTownBraveTeam();
		
		ClassifyBrave();
	}
	
	/// <summary>
	/// Empties the walking, team, fixed and random lists but leaves the type maps, m_PlayerInfo and
	/// m_bInit as they are.
	/// </summary>
	public void Release()
	{
		if (m_IsShowLog)
		{
			Debug.Log(LOG_SCOPE + "Release");
		}
		
		m_WalkingBraveIDList.Clear();
		m_TeamBraveIDList.Clear();
		m_FixedBraveIDList.Clear();
		m_RandomBraveIDList.Clear();
	}
	
	//1.分類表
	private void ClassifyTownBrave(int PlayerLv)
	{
		string LogScope = LOG_SCOPE + "ResetBraveIDList, ";
		
		if (m_IsShowLog)
		{
			Debug.Log(LogScope + "PlayerLv:"+ PlayerLv);
		}
		
		m_FixedBraveIDList.Clear();
		m_RandomBraveIDList.Clear();

		// Builds the window [PlayerLv - below gap, PlayerLv + above gap]; for example, with
		// PlayerLv 10, a below gap of 5 and an above gap of 2 the window is 5..12.
		int WalkNpcFixedLvBlowGap_Min = PlayerLv - TableManager.GetParameterData().WalkNpcFixedLvBlowGap;
		int WalkNpcFixedLvAboveGap_Max = PlayerLv + TableManager.GetParameterData().WalkNpcFixedLvAboveGap;
		
		// Each bound is clamped: negative values become 0. A minimum above SpriteBraveLimit
		// becomes the limit minus the below gap, and a maximum above the limit becomes the limit.
		if (WalkNpcFixedLvBlowGap_Min < 0)
		{
			WalkNpcFixedLvBlowGap_Min = 0;
		}else if (WalkNpcFixedLvBlowGap_Min > TableManager.GetParameterData().SpriteBraveLimit)
		{
			WalkNpcFixedLvBlowGap_Min = TableManager.GetParameterData().SpriteBraveLimit - TableManager.GetParameterData().WalkNpcFixedLvBlowGap;
		}
		
		if (WalkNpcFixedLvAboveGap_Max < 0)
		{
			WalkNpcFixedLvAboveGap_Max = 0;
		}else if (WalkNpcFixedLvAboveGap_Max > TableManager.GetParameterData().SpriteBraveLimit)
		{
			WalkNpcFixedLvAboveGap_Max = TableManager.GetParameterData().SpriteBraveLimit;
		}
		
		if (m_IsShowLog)
		{
			Debug.Log(LogScope + "WalkNpc LV Range (<固定出現勇者列表>範圍，取得高於玩家2等級的勇者，和低於玩家5等級的勇者):" + WalkNpcFixedLvAboveGap_Max + "~" + WalkNpcFixedLvBlowGap_Min);
		}
		
		foreach(KeyValuePair<Peldevio.TableKey, NPCTemplate> Template in TableManager.GetNPCTemplateTable().m_Container)
		{
			NPCTemplate _NPCTemplate = Template.Value; 
			uint NPCLv = _NPCTemplate.Lv;
			
			// NPCs inside the window become fixed candidates and NPCs below the minimum become
			// random candidates; NPCs above the maximum go into neither list. With the 5..12
			// window, a level 3 NPC is random and a level 14 NPC is dropped.
			if (WalkNpcFixedLvBlowGap_Min <= NPCLv &&  NPCLv <= WalkNpcFixedLvAboveGap_Max)
			{			
				if (m_IsShowLog)
				{
					Debug.Log(LogScope + "m_FixedBraveIDList.Add(加入<固定出現勇者列表>):" + Template.Key.Key);
				}
				
				m_FixedBraveIDList.Add(Template.Value);
			}else if (_NPCTemplate.Lv <WalkNpcFixedLvBlowGap_Min)
			{
				if (m_IsShowLog)
				{
					Debug.Log(LogScope + "m_RandomBraveIDList.Add(加入<隨機出現勇者列表>.add):" + Template.Key.Key);
				}
				
				m_RandomBraveIDList.Add(Template.Value);
			}
		}
	}

	//為玩家取得可被遇到的勇者(8位)
	private void AddBraveToTownBraveTeam(NPCTemplate[] SourceAry, int OutputLength)
	{
		string LogScope = LOG_SCOPE + "AddBraveToTownBraveTeam, ";
		
		if (m_IsShowLog)
		{
			Debug.Log(LogScope);
		}
		
		if (SourceAry.Length > OutputLength)
		{
			NPCTemplate[] RandomAry = QuamezoHelper.GetRandomArray<EntityLibrary.NPCTemplate>(SourceAry,OutputLength);
			
			for (int i = 0 ; i < RandomAry.Length; i++)
			{
				if (m_IsShowLog)
				{
					Debug.Log(LogScope + "m_TeamBraveIDList.Add(將的勇者加入<可被遇到的勇者團隊><8位>):" + RandomAry[i]);
				}
				
				m_TeamBraveIDList.Add(RandomAry[i]);
			}
		}else
		{
			for (int i = 0 ; i < SourceAry.Length; i++)
			{
				if (m_IsShowLog)
				{
					Debug.Log(LogScope + "m_TeamBraveIDList.Add(將的勇者加入<可被遇到的勇者團隊><8位>):" + SourceAry[i]);
				}
				
				m_TeamBraveIDList.Add(SourceAry[i] as NPCTemplate);
			}
		}
	}
	
	/// <summary>
	/// Clears the team, then adds up to WalkNpcFixedLvCount fixed candidates followed by up to
	/// WalkNpcRandomLvCount random candidates, so the team size is at most the sum of both
	/// parameters.
	/// </summary>
	private void ResetTownBraveTeam()
	{
		string LogScope = LOG_SCOPE + "ResetTownBraveTeam(取得<可被遇到的勇者團隊>), ";
		
		if (m_IsShowLog)
		{
			Debug.Log(LogScope);
		}
		
		m_TeamBraveIDList.Clear();
		
		AddBraveToTownBraveTeam(m_FixedBraveIDList.ToArray(),TableManager.GetParameterData().WalkNpcFixedLvCount);
		AddBraveToTownBraveTeam(m_RandomBraveIDList.ToArray(),TableManager.GetParameterData().WalkNpcRandomLvCount);
	}
	
	//3.取得尚未在城鎮中走路的勇者
	private List<uint> GetNoWalkingBraveIDListFromTownBraveTeam()
	{
		string LogScope = LOG_SCOPE + "GetNoWalkingBraveIDListFromTownBraveTeam(取得可被遇到的勇者團隊中還沒有在城鎮中走路的勇者列表), ";
		
		if (m_IsShowLog)
		{
			Debug.Log(LogScope);
		}
		
		List<uint> _NoWalkingBraveIDList = new List<uint>();
		
		if (m_TeamBraveIDList.Count == 0)
		{
			Debug.LogError(LogScope + " m_BraveIDList.Count == 0");
			
			return null;
		}

		for (int i = 0; i < m_TeamBraveIDList.Count; i++)
		{
			bool IsNeedToAddToNewBraveOriginalList = true;
			
			foreach(uint _WalkingBraveID in m_WalkingBraveIDList)
			{
				if (m_TeamBraveIDList[i].ID == _WalkingBraveID)
				{
					IsNeedToAddToNewBraveOriginalList = false;
				}
			}
			
			if (IsNeedToAddToNewBraveOriginalList)
			{
				if (m_IsShowLog)
				{
					Debug.Log(LogScope + "_NoWalkingBraveIDList.Add:(加入還沒有在城鎮中走路的勇者列表)" + m_TeamBraveIDList[i].ID);
				}
				
				_NoWalkingBraveIDList.Add(m_TeamBraveIDList[i].ID);
			}
		}
		
		return _NoWalkingBraveIDList;
	}
	
	//4.取得還沒遇見的勇者
	public uint GetNewWalkingBrave()
	{		
		string LogScope = LOG_SCOPE + "GetNewWalkingBrave(取得還沒遇見的BraveID), ";
		
		if (m_IsShowLog)
		{
			Debug.Log(LogScope);
		}
		
		List<uint> _NoWalkingBraveIDList = GetNoWalkingBraveIDListFromTownBraveTeam();
		
		if (_NoWalkingBraveIDList == null)
		{
			Debug.LogError(LogScope + "_NoWalkingBraveIDList == null");
			
			return 0;
		}
		
		if (_NoWalkingBraveIDList.Count > 0)
		{
			// The int overload of Random.Range excludes its maximum, so the index is always valid
			// for the list.
			int RandomValue =  UnityEngine.Random.Range(0, _NoWalkingBraveIDList.Count);
			if (m_IsShowLog)
			{
				Debug.Log(LogScope + "_RandomValue:" + RandomValue + ", _NoWalkingBraveIDList.Count(還沒在走路的勇者數量(15-4=11)):" + _NoWalkingBraveIDList.Count);
			}
			uint NoWalkingBraveID = _NoWalkingBraveIDList[RandomValue];
			
			m_WalkingBraveIDList.Add(NoWalkingBraveID);
			
			return NoWalkingBraveID;
		}
		
		return 0;
	}
	
	public void RemoveBraveFromWalkingBraveIDList(uint BraveID)
	{
		if (m_IsShowLog)
		{
			Debug.Log(LOG_SCOPE + "RemoveBraveFromWalkingBraveIDList , BraveID:" + BraveID);
		}		
		// List.Remove drops only the first matching ID and does nothing if the ID is absent.
		m_WalkingBraveIDList.Remove(BraveID);
	}
	
	/// <summary>
	/// Returns a uniformly chosen team member without marking it as walking, or null when the team
	/// is empty.
	/// </summary>
	public EntityLibrary.NPCTemplate GetRandomNpc()
	{
		if(m_TeamBraveIDList.Count > 0)
		{
			int RandomBraveIndex = UnityEngine.Random.Range(0, m_TeamBraveIDList.Count);		
			return m_TeamBraveIDList[RandomBraveIndex];
		}
		return null;
	}
	
	/// <summary>
	/// Finds the morale config band that contains the NPC's level and maps the server morale number
	/// into one of five state ranges. The result is an icon name and a fill fraction for that
	/// range. The first matching band decides. If no band or state applies, Pic stays empty and
	/// Percentage stays 0.
	/// </summary>
	public void GetBraveMoraleData(uint BraveID,out string Pic ,out float Percentage)
	{
		string LogScope = LOG_SCOPE + "GetBraveMoraleData, ";
		
		Pic = string.Empty;
		Percentage = 0;
		
		EntityLibrary.NPCTemplate _NPCTemplate = EntityLibrary.TableManager.GetNPCTemplate(BraveID);
		APIResult.NpcMorale _NpcMorale = GameClient.GetGameClient().FindNpcMoraleByList(BraveID);
		
		// Without a morale entry from the game client there is nothing to grade, so both outputs
		// keep their defaults.
		if (_NpcMorale == null)
		{
			Debug.LogError(LogScope + "_NpcMorale == null, BraveID:" + BraveID);
			return;
		}
		
		foreach (KeyValuePair<Peldevio.TableKey, EntityLibrary.NPCMoraleConfigTemplate> NPCMoraleTamplte in TableManager.GetNPCMoraleConfigTemplateTable().m_Container)
		{
			EntityLibrary.NPCMoraleConfigTemplate _NPCMoraleTamplte = NPCMoraleTamplte.Value;
		   
			if (_NPCTemplate.Lv >= _NPCMoraleTamplte.BeginLv && _NPCTemplate.Lv <= _NPCMoraleTamplte.EndLv)
			{
				if (m_IsShowLog)
				{
					Debug.Log(LogScope + "BraveID:" + BraveID + "NPCLv:" + _NPCTemplate.Lv + ",  NpcMorale.Num::" + _NpcMorale.Num);
				}
				
				if (_NpcMorale.Num >= _NPCMoraleTamplte.State1Begin && _NpcMorale.Num <= _NPCMoraleTamplte.State1End)
				{
					Pic = "menu036";
					Percentage = GetMoralePercentage(_NPCMoraleTamplte.State1Begin, _NPCMoraleTamplte.State1End, _NpcMorale.Num);
					return;
				}else if (_NpcMorale.Num >= _NPCMoraleTamplte.State2Begin  && _NpcMorale.Num <= _NPCMoraleTamplte.State2End)
				{
					Pic = "menu035";
					Percentage = GetMoralePercentage(_NPCMoraleTamplte.State2Begin, _NPCMoraleTamplte.State2End,_NpcMorale.Num);
					return;
				}else if (_NpcMorale.Num >= _NPCMoraleTamplte.State3Begin && _NpcMorale.Num <= _NPCMoraleTamplte.State3End)
				{
					Pic = "menu034";
					Percentage = GetMoralePercentage(_NPCMoraleTamplte.State3Begin, _NPCMoraleTamplte.State3End,_NpcMorale.Num);
					return;
				}else if (_NpcMorale.Num >= _NPCMoraleTamplte.State4Begin && _NpcMorale.Num <= _NPCMoraleTamplte.State4End)
				{
					Pic = "menu033";
					Percentage = GetMoralePercentage(_NPCMoraleTamplte.State4Begin, _NPCMoraleTamplte.State4End,_NpcMorale.Num);
					return;
				}else if (_NpcMorale.Num >= _NPCMoraleTamplte.State5Begin && _NpcMorale.Num <= _NPCMoraleTamplte.State5End)
				{
					Pic = "menu032";
					// The fifth state is always shown as full instead of being scaled within its
					// range.
					Percentage = 1f;
					return;
				}else if (_NpcMorale.Num > _NPCMoraleTamplte.State5End)
				{
					Debug.LogError(LogScope + "out of range,BraveID:" + BraveID + ", _NpcMorale.Num:" + _NpcMorale.Num + ", State5End:" + _NPCMoraleTamplte.State5End);
					return;
				}else if (_NpcMorale.Num < _NPCMoraleTamplte.BeginLv)
				{
					Debug.LogError(LogScope + "out of range,BraveID:" + BraveID + ", _NpcMorale.Num:" + _NpcMorale.Num + ", BeginLv:" + _NPCMoraleTamplte.BeginLv);
					return;
				}
			}
		}
		
		Debug.LogError(LogScope + "out of range BraveID:" + BraveID + ", NpcMorale.Num:" +_NpcMorale.Num + ", NPCLv:" + _NPCTemplate.Lv);
	}
	
	/// <summary>
	/// Classifies a morale value given by the caller (not the server value) into EMoraleType. The
	/// default is GENERAL. The loop does not stop at a match, so if several level bands contain the
	/// NPC's level, the last one iterated decides.
	/// </summary>
	public EMoraleType GetBraveMoraleType(uint unBraveID , uint unMorale)
	{
		string LogScope = LOG_SCOPE + "GetBraveMoraleType:";
		
		if (m_IsShowLog)
		{
			Debug.Log(LogScope + "unBraveID:" + unBraveID + ", unMorale:" + unMorale);
		}
		
		EntityLibrary.NPCTemplate _NPCTemplate = EntityLibrary.TableManager.GetNPCTemplate(unBraveID);
		
		EMoraleType _EMoraleType = EMoraleType.EMT_MORALE_TYPE_GENERAL;
		
		foreach (KeyValuePair<Peldevio.TableKey, EntityLibrary.NPCMoraleConfigTemplate> NPCMoraleTamplte in TableManager.GetNPCMoraleConfigTemplateTable().m_Container)
		{
			EntityLibrary.NPCMoraleConfigTemplate _NPCMoraleTamplte = NPCMoraleTamplte.Value;
		   
			if (_NPCTemplate.Lv >= _NPCMoraleTamplte.BeginLv && _NPCTemplate.Lv <= _NPCMoraleTamplte.EndLv)
			{
				if (m_IsShowLog)
				{
					Debug.Log(LogScope + "NPCLv:" +_NPCTemplate.Lv);
				}
				
				if (unMorale >= _NPCMoraleTamplte.State1Begin && unMorale <= _NPCMoraleTamplte.State1End)
				{
					_EMoraleType = EMoraleType.EMT_MORALE_TYPE_ANXIETY;
				}else if (unMorale >= _NPCMoraleTamplte.State2Begin  && unMorale <= _NPCMoraleTamplte.State2End)
				{
					_EMoraleType = EMoraleType.EMT_MORALE_TYPE_GENERAL;
				}else if (unMorale >= _NPCMoraleTamplte.State3Begin && unMorale <= _NPCMoraleTamplte.State3End)
				{
					_EMoraleType = EMoraleType.EMT_MORALE_TYPE_HAPPY;
				}else if (unMorale >= _NPCMoraleTamplte.State4Begin && unMorale <= _NPCMoraleTamplte.State4End)
				{
					_EMoraleType = EMoraleType.EMT_MORALE_TYPE_EXCITED;
				}else if (unMorale >= _NPCMoraleTamplte.State5Begin && unMorale <= _NPCMoraleTamplte.State5End)
				{
					_EMoraleType = EMoraleType.EMT_MORALE_TYPE_ECSTASY;
				}else
				{
					Debug.LogError(LogScope + "out of range , _NPCTemplateID:" + _NPCTemplate.ID);
				}
			}
		}
		
		return _EMoraleType;
	}
	
	/// <summary>
	/// Converts a morale value into a fraction of its state range. For example, a range of 10..17
	/// gives Base 7; a value of 13 gives Different 3, which the +1 step makes 4, so the result is
	/// 4/7, about 0.57. The value 10 gives 0.
	/// </summary>
	private float GetMoralePercentage(uint StateBegin , uint StateEnd,int Value)
	{
		string LogScope = LOG_SCOPE + "GetMoralePercentage, ";

		if (m_IsShowLog)
		{
			Debug.Log(LogScope + "StateBegin:" + StateBegin + ", StateEnd:" + StateEnd + ", Value:" + Value);
		}
		
		//差距值(如7分)
		uint Base = StateEnd - StateBegin;
		
		// Base is unsigned, so this branch is taken only when StateBegin equals StateEnd; it
		// returns 0 instead of dividing by zero.
		if (Base <= 0)
		{
			Debug.LogError(LogScope + "_BaseMorale <= 0");
			return 0;
		}
		int Different = Value - (int)StateBegin;
		
		if (Different > 0)
		{
			Different += 1;
		}

		float _Percentage = (float)Different / (float)Base;
		
		if (m_IsShowLog)
		{
			string PercentageValue = string.Format("MorleValue={0}, Range{1}~{2}, _Percentage={3} ={4}/{5}", Value, StateBegin, StateEnd, _Percentage, (float)Different,  (float)Base);
				
			Debug.Log(LogScope + PercentageValue);
		}
				
		return _Percentage;
	}
	
	/// <summary>
	/// Looks up the forge score row for the grade and returns that row's morale bonus for the
	/// hero's current morale state. The state is derived from the BraveMorale argument through
	/// GetBraveMoraleType.
	/// </summary>
	public int GetMoraleRewardByForge(uint BraveID,EForgeGrade ForgeGrade,int BraveMorale)
	{
		string LogScope = LOG_SCOPE + "GetBraveMoraleData, ";
		if (m_IsShowLog)
		{
			Debug.Log(LogScope + "BraveID:" + BraveID + ",ForgeGrade:" + ForgeGrade.ToString() + ", BraveMorale:" + BraveMorale);
		}
		
		EntityLibrary.ForgeScoreTemplate _ForgeScoreTemplate = EntityLibrary.TableManager.GetForgeScoreTemplate((uint)ForgeGrade);
		
		// The morale entry fetched here is read only by the log line below; the reward itself
		// depends on BraveMorale.
		APIResult.NpcMorale _NpcMorale = GameClient.GetGameClient().FindNpcMoraleByList(BraveID);
		
		EMoraleType _MoraleType = BraveSystem.GetInstance().GetBraveMoraleType(BraveID,(uint)BraveMorale);
		
		int Value = 0;
		
		//+讓勇者開心值
		switch (_MoraleType)
		{
			case EMoraleType.EMT_MORALE_TYPE_ANXIETY:
				Value = _ForgeScoreTemplate.State1Morale;
				break;
			
			case EMoraleType.EMT_MORALE_TYPE_GENERAL:
				Value = _ForgeScoreTemplate.State2Morale;
				break;
				
			case EMoraleType.EMT_MORALE_TYPE_HAPPY:
				Value = _ForgeScoreTemplate.State3Morale;
				break;
			
			case EMoraleType.EMT_MORALE_TYPE_EXCITED:
				Value = _ForgeScoreTemplate.State4Morale;
				break;
				
			case EMoraleType.EMT_MORALE_TYPE_ECSTASY:
				Value = _ForgeScoreTemplate.State5Morale;
				break;
				
			default:
				Debug.LogError("out of range , _MoraleType:" + _MoraleType + ", BraveID:" + BraveID);
				Value = 0;
				break;
		}
		
		if (m_IsShowLog)
		{
			Debug.Log(LogScope + "_ForgeScoreTemplate.ID:" + _ForgeScoreTemplate.ID + ",_NpcMorale.Num:" + _NpcMorale.Num + ", _MoraleType:" + _MoraleType + ", _Value:" + Value);
		}
		
		return Value;
	}
	
	/// <summary>
	/// Fills the talk text and head expression for one situation from the NPC's talk template. Both
	/// outputs keep their defaults (EH_SMILE and empty) when the template is missing or the talk
	/// type has no case below.
	/// </summary>
	public void GetBraveTalk(uint BraveID, EBraveTalkType BraveTalkType, out EHead Head, out string Content)
	{	
		if (m_IsShowLog)
		{
			Debug.Log(LOG_SCOPE + "GetBraveTalk , BraveID:" + BraveID + ", BraveTalkType:" + BraveTalkType);
		}
		
		Head = EHead.EH_SMILE;
		Content = string.Empty;
		
		EntityLibrary.NPCTalkTemplate _NPCTalkTemplate = EntityLibrary.TableManager.GetNPCTalkTemplate(BraveID);
		
		if (_NPCTalkTemplate == null)
		{
			Debug.LogError(LOG_SCOPE + "_NPCTalkTemplate == null, ID:" + BraveID);
			return;
		}
		
		switch (BraveTalkType)
		{
			case EBraveTalkType.EBT_ADV_FAIL: //NPC派遣冒險失敗
				Content = _NPCTalkTemplate.AdvFail;
				Head = StringTranlateEHand(_NPCTalkTemplate.AdvFailPic);
				break;
				
			case EBraveTalkType.EBT_ADV_SUCESS: //NPC派遣冒險成功
				Content = _NPCTalkTemplate.AdvSuc;
				Head = StringTranlateEHand(_NPCTalkTemplate.AdvSucPic);
				break;
				
			case EBraveTalkType.EBT_ORDER_END_ANGRY: //委託(警衛):對話
				Content = _NPCTalkTemplate.OrderEndTalk3;
				Head = StringTranlateEHand(_NPCTalkTemplate.OrderEndTalk3Pic);
				break;
				
			case EBraveTalkType.EBT_ORDER_END_HAPPY:	//委託(警衛) 回來
				Content = _NPCTalkTemplate.OrderEndTalk1;
				Head = StringTranlateEHand(_NPCTalkTemplate.OrderEndTalk1Pic);
				break;
				
			case EBraveTalkType.EBT_ORDER_END_SIMLE: //委託(商店街、冒險者公會) 回來
				Content = _NPCTalkTemplate.OrderEndTalk2;
				Head = StringTranlateEHand(_NPCTalkTemplate.OrderEndTalk2Pic);
				break;
				
			case EBraveTalkType.EBT_ORDER_REFUSE: //拒絕委託
				Content = _NPCTalkTemplate.OrderRefuse;
				Head = StringTranlateEHand(_NPCTalkTemplate.OrderRefusePic);
				break;
				
			case EBraveTalkType.EBT_ORDER_TALK: //詢問派遣(逆委託)
				Content = _NPCTalkTemplate.OrderTalk;
				Head = StringTranlateEHand(_NPCTalkTemplate.OrderTalkPic);
				break;
		}
	}
	
	/// <summary>
	/// Maps a forge grade to a talk situation: grades C, B and A use the smile ending, D the angry
	/// ending and S the happy ending. Any other grade leaves the defaults.
	/// </summary>
	public void GetBraveTalkByForge(uint BraveID, EForgeGrade ForgeGrade ,out EHead Head, out string Content)
	{	
		if (m_IsShowLog)
		{
			Debug.Log(LOG_SCOPE + "GetBraveTalkByForge , BraveID:" + BraveID + ", EForgeGrade:" + ForgeGrade);
		}
		
		Head = EHead.EH_SMILE;
		Content = string.Empty;
		
		switch (ForgeGrade)
		{
			case EForgeGrade.EFG_C:
			case EForgeGrade.EFG_B:
			case EForgeGrade.EFG_A:
				GetBraveTalk(BraveID,EBraveTalkType.EBT_ORDER_END_SIMLE, out Head, out Content);
				break;
			case EForgeGrade.EFG_D:
				GetBraveTalk(BraveID,EBraveTalkType.EBT_ORDER_END_ANGRY, out Head, out Content);
				break;
			case EForgeGrade.EFG_S:
				GetBraveTalk(BraveID,EBraveTalkType.EBT_ORDER_END_HAPPY, out Head, out Content);
				break;
		}
	}
	
	/// <summary>
	/// Takes the text after the last underscore of a picture name as the EHead number. For example,
	/// "x_3" yields (EHead)3. A name without an underscore is parsed whole, and a part that cannot
	/// be parsed gives (EHead)0.
	/// </summary>
	private EHead StringTranlateEHand(string Name)
	{
		int Number = 0;
		
		string[] pices = Name.Split('_') ; 
		
		int.TryParse(pices[pices.Length -1],out Number);

		return (EHead)Number;
	}
	
    //取得勇者完成獎金
    public void GetRewardByForge(uint BraveID,uint BuildID ,EForgeGrade ForgeGrade, out uint Exp, out uint Money)
    {
		string LogScope = LOG_SCOPE +  "GetRewardByForge, ";

		if (m_IsShowLog)
		{
			Debug.Log(LogScope + "BraveID:" + BraveID + ", BuildID:" + BuildID + ", EForgeGrade:" + ForgeGrade);
		}
		
		Exp = 0;
		Money = 0;
		
		EntityLibrary.NPCTemplate _NPCTemplate = EntityLibrary.TableManager.GetNPCTemplate(BraveID);
		
		float ExpPercentage = 0.0f;
		float MoneyPercentage = 0.0f;
		
		float BuildExpPercentage = 0.0f;
		float BuildMonrePcentage = 0.0f;
		
		float ExpRate = (float)EntityLibrary.TableManager.GetForgeScoreTemplate((uint)ForgeGrade).ExpRate / 100.0f;
        float MoneyRate = (float)EntityLibrary.TableManager.GetForgeScoreTemplate((uint)ForgeGrade).CoinRate / 100.0f;
		
		//取得建築知名度百分比 
		QuamezoHelper.BuildTranlatePercentage(BuildID, out BuildExpPercentage, out BuildMonrePcentage);
		
        //知名度收入＝基本知名度*(1+建築能力加成)*評價百分比
        if (m_IsShowLog)
		{
			Debug.Log(LogScope + "基本知名度:" + _NPCTemplate.FeedExp + ", 評價加成:" + ExpRate + ", 建築知名度加成:" + BuildExpPercentage);
		}
		
		Exp = (uint)( (float)(_NPCTemplate.FeedExp) * ExpRate * (1 + BuildExpPercentage));
		
        //金錢收入＝基本金錢收入×(1+建築能力加成)*評價百分比 
		if (m_IsShowLog)
		{
			Debug.Log(LogScope + "基本最高付費金額:" + _NPCTemplate.FeedMoney + ", 評價加成:" + MoneyRate + ", 建築知名度加成:"+ BuildMonrePcentage);
		}
			
		Money = (uint)( (float)(_NPCTemplate.FeedMoney) * MoneyRate * (1 + BuildMonrePcentage));

		// Type 2 heroes get half the money, truncated, when the forge stage's luxury goal is not
		// reached; experience is unaffected.
		if (_NPCTemplate.Type == 2 && ForgeStage.GetInstance().IsReachGoal(EForgeQualityType.EFQT_LUXURY) == false)
		{
			if (m_IsShowLog)
			{
				Debug.Log(LogScope + "賞金勇者華麗度 沒有達到需求 ,金錢減半");
			}
			
			//如果無法達到商品滿足度就取得金錢的一半
			Money = (uint)((float)Money * 0.5f);
		}
    }
	
	/// <summary>
	/// Compares the HP in the player info cached by Init with the NPC's NeedHP; it returns false
	/// only when the player has less than NeedHP.
	/// </summary>
	public bool CheckHPIsAdequacy(uint BraveID)
	{
		EntityLibrary.NPCTemplate _NPCTemplate = EntityLibrary.TableManager.GetNPCTemplate(BraveID);
			
		if (m_IsShowLog)
		{
			Debug.Log("m_PlayerInfo.Hp:" + m_PlayerInfo.Hp + ", _NPCTemplate.NeedHP:" +_NPCTemplate.NeedHP);
		}
		//超過體力限制
		if (m_PlayerInfo.Hp < _NPCTemplate.NeedHP)
		{
			if (m_IsShowLog)
			{
				Debug.Log("沒體力");
			}
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Reports the own-hero slots as full when the current count has reached or passed the maximum
	/// in the cached player info.
	/// </summary>
	public bool CheckMyBraveIsFull()
	{
		if (m_PlayerInfo.NowMyBrave >= m_PlayerInfo.MyBrave)
		{
			if (m_IsShowLog)
			{
				Debug.Log("勇者冒險人數:額滿");
			}
			
			return true;
		}
		return false;
	}
	
	public bool CheckMyBraveIsEmpty()
	{
		if (m_PlayerInfo.NowMyBrave <= 0)
		{
			if (m_IsShowLog)
			{
				Debug.Log("勇者冒險人數:0");	
			}
			
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Same check as CheckMyBraveIsFull, but on the friend-hero counts.
	/// </summary>
	public bool CheckFriBraveIsFull()
	{
		if (m_PlayerInfo.NowFriBrave >= m_PlayerInfo.FriBrave)
		{
			if (m_IsShowLog)
			{
				Debug.Log("勇者冒險人數:額滿");
			}
			return true;
		}
		return false;
	}
	
	public bool CheckFriBraveIsEmpty()
	{
		if (m_PlayerInfo.NowFriBrave <= 0)
		{
			if (m_IsShowLog)
			{
				Debug.Log("勇者冒險人數:0");
			}
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Returns an empty string for any card type other than 0, 1 or 2.
	/// </summary>
	public string GetBraveBGFrameColorPic(uint CardType)
	{
		string Pic = string.Empty;
		
		switch (CardType)
		{
			case 0: //Adventure
				Pic = "CardTable03";
				break;
			
			case 1: //Rare
				Pic = "CardTable04";
				break;
			
			case 2: //Legend
				Pic = "CardTable05";
				break;
		}
		
		return Pic;
	}
	
	/// <summary>
	/// Grade D deliberately yields an empty name without an error. SSS picks its frame by Half.
	/// Grades with no case log an error and also return an empty string.
	/// </summary>
	public string GetBraveBGFramePic(ECardGrade CardGrade, bool Half)
	{
		string Pic = string.Empty;
		
		switch (CardGrade)
		{
			case ECardGrade.ECG_D:
				break;
			case ECardGrade.ECG_C:
				Pic = "CardTable06";
				break;
			case ECardGrade.ECG_B:
				Pic = "CardTable07";
				break;
			case ECardGrade.ECG_A:
				Pic = "CardTable08";
				break;
			case ECardGrade.ECG_S:
				Pic = "CardTable09";
				break;
			case ECardGrade.ECG_SS:
				Pic = "CardTable12";
				break;
			case ECardGrade.ECG_SSS:
				if (Half == true)
				{
					Pic = "CardTable11";
				}else
				{
					Pic = "CardTable10";
				}
				break;
			default:
				Debug.LogError("out of range");
				break;		
		}
		
		return Pic;
	}
	
	/// <summary>
	/// Runs only while m_BraveMap is empty, so the maps are built at most once. Every template
	/// enters m_BraveMap, including those with an unknown type. Dictionary.Add throws if two
	/// templates share an ID.
	/// </summary>
	private void ClassifyBrave()
	{
		string LogScope = LOG_SCOPE + "ClassifyBrave, ";
		
		if (m_IsShowLog)
		{
			Debug.Log(LogScope);
		}
		
		if (m_BraveMap.Count != 0)
		{
			return;
		}
		
		foreach(KeyValuePair<Peldevio.TableKey, NPCTemplate> Template in TableManager.GetNPCTemplateTable().m_Container)
		{
			switch((EBraveType)Template.Value.Type)
			{
				case EBraveType.EBT_ADVENTURE:
					m_BraveAdventureMap.Add(Template.Value.ID , Template.Value);
					break;
				case EBraveType.EBT_LEGEND:
					m_BraveLegendMap.Add(Template.Value.ID , Template.Value);
					break;
				case EBraveType.EBT_RARE:
					m_BraveRareMap.Add(Template.Value.ID , Template.Value); 
					break;
				default:
					Debug.LogError(LogScope + "BraveType out of Range, NPCID:" + Template.Value.ID);
					break;
			}
			
			m_BraveMap.Add(Template.Value.ID , Template.Value);
		}
	}
}
