/*
 * Builds lookup trees from the weapon, collection-reward and buff template tables, and answers
 * questions about a player's weapon collection and the buffs it unlocks. Init fills three nested
 * dictionaries keyed first by Type and ArmAttr, then by star and title keys, and only then sets
 * the flag that the map getters check before reading. EWeaponType is converted to and from the
 * (Type, ArmAttr) pair that keys those trees. Buff state combines the trees with per-player
 * records fetched through GameClient. The effect helpers scale TableManager parameter data by the
 * level from GetBuffTypeState to get values for material price, forging, HP regeneration and
 * weapon selling.
 */
using System;
using System.Collections.Generic;
using Peldevio;
using EntityLibrary;

public class WeaponSystem
{
	#region Config

	#region LogSetting
	private const string LOG_SCOPE = "WeaponSystem:";
	
	/// <summary>
	/// Static switch for the verbose Debug.Log calls; error logs are written whatever its value.
	/// </summary>
	private static bool m_IsShowLog = false;
	#endregion

	private const int UNIT_COUNT = 4;
	private const int UNIT_ORDER = -40;

	#endregion

	#region Fields
	/// <summary>
	/// Becomes true only after Init has finished all three Classify steps. Getters that test it log
	/// an error and return null while it is false. Release does not reset it.
	/// </summary>
	private bool m_IsInitSuccess;
	#endregion

	#region 

	/// <summary>
	/// Lazily created shared instance. m_WeaponMap, m_WeaponCollectRewardMap and m_WeaponBuffMap
	/// below are public and are filled by Init; every lookup in this class reads them through this
	/// object.
	/// </summary>
	private static WeaponSystem m_Instance; 
	//unitType, armAttr, armStar, titleAttr, titleStar
	public Dictionary<uint, Dictionary<uint, Dictionary<uint, Dictionary<uint, Dictionary<uint, WeaponTemplate>>>>> m_WeaponMap = new Dictionary<uint, Dictionary<uint, Dictionary<uint, Dictionary<uint, Dictionary<uint, WeaponTemplate>>>>>();
	//unitType, armAttr, armstar, titleAttr
	public Dictionary<uint, Dictionary<uint, Dictionary<uint, Dictionary<uint, WeaponCollectRewardTemplate>>>> m_WeaponCollectRewardMap = new Dictionary<uint, Dictionary<uint, Dictionary<uint, Dictionary<uint, WeaponCollectRewardTemplate>>>>();
	
	//unitType, armAttr, armTempid
	public Dictionary<uint, Dictionary<uint, Dictionary<uint, WeaponBuffTemplate>>> m_WeaponBuffMap = new Dictionary<uint, Dictionary<uint, Dictionary<uint, WeaponBuffTemplate>>>();

	#endregion

	#region Properties2
	/// <summary>
	/// Creates the instance on the first call and returns the same object afterwards. The maps are
	/// still empty until Init runs on it.
	/// </summary>
	public static WeaponSystem GetInstance(){

		if( m_Instance == null ){
			m_Instance = new WeaponSystem();
		}
		return m_Instance;
	}
	#endregion

	#region Public
	/// <summary>
	/// The three Classify calls each build a separate map and do not read one another. The flag is
	/// set last, so if one of them throws, the getters keep refusing to read.
	/// </summary>
	public void Init(){
		if( m_IsShowLog == true ){
			UnityEngine.Debug.Log("WeaponSystem:Init");
		}
		ClassifyWeaponCollectReward();
		ClassifyBuff();
		ClassifyWeapon();

		this.m_IsInitSuccess = true;
	}

	/// <summary>
	/// Shared guard for the getters. It logs the caller's scope text so the error shows which
	/// lookup was attempted before initialization.
	/// </summary>
	private bool IsInitSuccess(string F_LOG_SCOPE)	
	{
		if( this.m_IsInitSuccess == false )	{
			UnityEngine.Debug.LogError(F_LOG_SCOPE+"!m_IsInitSuccess");
			return false;
		}
		return true;
	}

	/// <summary>
	/// Public flag check without logging, for callers that want to test readiness quietly.
	/// </summary>
	public bool IsInitSuccess()	
	{
		return this.m_IsInitSuccess;
	}
	
	/// <summary>
	/// Only logs. The maps and the init flag stay as they are, and because each Classify step skips
	/// a non-empty map, a later Init will not rebuild them.
	/// </summary>
	public void Release(){
		if( m_IsShowLog == true ){
			UnityEngine.Debug.Log("WeaponSystem:Release");
		}
	}

	#region Get Data
	/// <summary>
	/// Returns every collection reward for one weapon type and arm star, keyed by TitleAttr. The
	/// chained indexers throw KeyNotFoundException if any level is absent; unlike
	/// GetWeaponTemplate, this method does not test the keys first.
	/// </summary>
	public Dictionary<uint, WeaponCollectRewardTemplate> GetWeaponCollectArmStarMap(EWeaponType WeaponType, uint ArmStar){
		string F_LOG_SCOPE = "WeaponSystem:GetWeaponCollectArmStarMap, ";
		if( m_IsShowLog == true ){
			UnityEngine.Debug.Log(F_LOG_SCOPE+"WeaponType:"+WeaponType+", ArmStar:"+ArmStar);
		}
		if( IsInitSuccess(F_LOG_SCOPE) == false ){
			return null;
		}

		uint _Type = 0;
		uint _ArmAttr = 0;
		WeaponTypeTranslateAttr(WeaponType ,out _Type ,out _ArmAttr);
		Dictionary<uint, WeaponCollectRewardTemplate> _Map = m_WeaponCollectRewardMap[_Type][_ArmAttr][ArmStar];
		return _Map;
	}

	/// <summary>
	/// Same path as GetWeaponCollectArmStarMap, one level deeper to a single TitleAttr. A missing
	/// key at any of the four levels throws instead of returning null.
	/// </summary>
	public WeaponCollectRewardTemplate GetWeaponCollectRewardTemplate(EWeaponType WeaponType, uint ArmStar, uint TitleAttr){
		string F_LOG_SCOPE = "WeaponSystem:GetWeaponCollectRewardTemplate, ";
		if( m_IsShowLog == true ){
			UnityEngine.Debug.Log(F_LOG_SCOPE+"WeaponType:"+WeaponType+", ArmStar:"+ArmStar);
		}
		if( IsInitSuccess(F_LOG_SCOPE) == false ){
			return null;
		}
		
		uint _Type = 0;
		uint _ArmAttr = 0;
		WeaponTypeTranslateAttr(WeaponType, out _Type, out _ArmAttr);
		WeaponCollectRewardTemplate _WeaponCollectRewardTemplate = m_WeaponCollectRewardMap[_Type][_ArmAttr][ArmStar][TitleAttr];
		return _WeaponCollectRewardTemplate;
	}

	/// <summary>
	/// Turns the player's collected arm list into the distinct weapon types it covers, sorted by
	/// enum value. Entries whose template lookup fails come back as EWT_OTHER and are skipped.
	/// </summary>
	public List<EWeaponType> GetHaveWeaponType(List<APIResult.ArmCollect> ArmCollectList, bool IsCheckTitleAttr = true){
		List<EWeaponType> _EWeaponTypeList = new List<EWeaponType>();
		for(int i=0; i<ArmCollectList.Count; ++i){
			EWeaponType _EWeaponType = GetEWeaponType((uint)ArmCollectList[i].Id);
			if( _EWeaponType == EWeaponType.EWT_OTHER ){
				continue;
			}
			
			// The range test relies on the enum's declared order and keeps only values from
			// EWT_AXE through EWT_GIANT_SWORD. Contains keeps each type once, even when several
			// stars of it are owned.
			if( _EWeaponTypeList.Contains(_EWeaponType) == false && 
			   _EWeaponType >= EWeaponType.EWT_AXE && 
			   _EWeaponType <= EWeaponType.EWT_GIANT_SWORD  ){
				_EWeaponTypeList.Add(_EWeaponType);
			}
		}
		_EWeaponTypeList.Sort();
		return _EWeaponTypeList;
	}

	/// <summary>
	/// Collects the distinct ArmStar values the player owns for one weapon type, sorted ascending.
	/// For example, owned entries with stars 3, 1 and 3 give [1, 3]. Each matching entry's template
	/// is fetched a second time to read its star.
	/// </summary>
	public List<int> GetHaveWeaponArmStar(List<APIResult.ArmCollect> ArmCollectList, EWeaponType WeaponType, bool IsCheckTitleAttr = true){
		List<int> _IntList = new List<int>();

		for(int i=0; i<ArmCollectList.Count; ++i){
			EWeaponType _EWeaponType = GetEWeaponType((uint)ArmCollectList[i].Id);
			if( _EWeaponType == WeaponType ){
				WeaponTemplate _WeaponTemplate = TableManager.GetWeaponTemplate((uint)ArmCollectList[i].Id);
				if( _IntList.Contains((int)_WeaponTemplate.ArmStar) == false ){
					_IntList.Add((int)_WeaponTemplate.ArmStar);
				}
			}
		}
		_IntList.Sort();
		return _IntList;
	}

	/// <summary>
	/// Derives the weapon type from a template's Type and ArmAttr. Type 1 uses ArmAttr directly as
	/// the enum value. Type 2 maps ArmAttr 1 to giant sword and 2 to bow. A missing template gives
	/// EWT_OTHER; any other unexpected value is logged and falls back to EWT_AXE.
	/// </summary>
	public EWeaponType GetEWeaponType(uint WeaponTempID){
		WeaponTemplate _WeaponTemplate = TableManager.GetWeaponTemplate(WeaponTempID);
		if( _WeaponTemplate == null ) {
			UnityEngine.Debug.LogError("_WeaponTemplate == null, WeaponTempID:"+WeaponTempID);
			return EWeaponType.EWT_OTHER;
		}
		EWeaponType _EWeaponType = EWeaponType.EWT_AXE;
		// For the direct cast to round-trip with WeaponTypeTranslateAttr, each single-unit enum
		// value must equal the ArmAttr that method assigns to it.
		if( _WeaponTemplate.Type == 1 ) {
			//units
			_EWeaponType = (EWeaponType)(int)_WeaponTemplate.ArmAttr;
		} else if( _WeaponTemplate.Type == 2 ) {
			//muti-units
			if( _WeaponTemplate.ArmAttr == 1 ){
				_EWeaponType = EWeaponType.EWT_GIANT_SWORD;
			} else if( _WeaponTemplate.ArmAttr == 2 ){
				_EWeaponType = EWeaponType.EWT_BOW;
			} else {
				UnityEngine.Debug.LogError("out of range, WeaponTempID:"+WeaponTempID+",_WeaponTemplate.ArmAttr:"+_WeaponTemplate.ArmAttr);
			}
		} else{
			UnityEngine.Debug.LogError("out of range, WeaponTempID:"+WeaponTempID+",_WeaponTemplate.Type:"+_WeaponTemplate.Type);
		}
		return _EWeaponType;
	}

	/// <summary>
	/// Same mapping as the template overload, applied to raw keys. A Type other than 1 or 2 returns
	/// EWT_AXE without any log, while the template overload logs that case.
	/// </summary>
	public EWeaponType GetEWeaponType(uint Type, uint ArmAttr){

		EWeaponType _EWeaponType = EWeaponType.EWT_AXE;
		if( Type == 1 ) {
			//units
			_EWeaponType = (EWeaponType)(int)ArmAttr;
		} else if( Type == 2 ) {
			//muti-units
			if( ArmAttr == 1 ){
				_EWeaponType = EWeaponType.EWT_GIANT_SWORD;
			} else if( ArmAttr == 2 ){
				_EWeaponType = EWeaponType.EWT_BOW;
			} else {
				UnityEngine.Debug.LogError("out of range ArmAttr:"+ArmAttr);
			}
		}
		return _EWeaponType;
	}

	/// <summary>
	/// Inverse of GetEWeaponType: gives the (Type, ArmAttr) pair that keys all three maps. Bow and
	/// giant sword share Type 2 and are told apart by ArmAttr 2 and 1. An unknown type is logged
	/// and routed to the axe keys (1, 1).
	/// </summary>
	public static void WeaponTypeTranslateAttr(EWeaponType WeaponType, out uint F_Type, out uint F_ArmAttr){
		switch(WeaponType){
		case EWeaponType.EWT_AXE:
			F_Type = 1;
			F_ArmAttr = 1;
			break;
			
		case EWeaponType.EWT_SWORD:
			F_Type = 1;
			F_ArmAttr = 2;
			break;
			
		case EWeaponType.EWT_HAMMER:
			F_Type = 1;
			F_ArmAttr = 3;
			break;
			
		case EWeaponType.EWT_STAFF:
			F_Type = 1;
			F_ArmAttr = 4;
			break;
			
		case EWeaponType.EWT_GLOVE:
			F_Type = 1;
			F_ArmAttr = 5;
			break;
			
		case EWeaponType.EWT_CLAW:
			F_Type = 1;
			F_ArmAttr = 6;
			break;
			
		case EWeaponType.EWT_SCEPTER:
			F_Type = 1;
			F_ArmAttr = 7;
			break;
			
		case EWeaponType.EWT_DOUBLE_EDGED_SWORD:
			F_Type = 1;
			F_ArmAttr = 8;
			break;
			
		case EWeaponType.EWT_BOW:
			F_Type = 2;
			F_ArmAttr = 2;
			break;
			
		case EWeaponType.EWT_GIANT_SWORD:
			F_Type = 2;
			F_ArmAttr = 1;
			break;
			
		default:
			UnityEngine.Debug.LogError("out of range , WeaponType:"+(int)WeaponType);
			F_Type = 1;
			F_ArmAttr = 1;
			break;
		}
	}

	//取得需要多少石頭
	public uint GetWeaponNeedCount(WeaponTemplate WeaponTemp){
		// Result is 16 divided by TitleStar, rounded up. TitleStar 3 gives 16/3 = 5.33, so 6;
		// TitleStar 4 gives 4; TitleStar 16 or more gives 1.
		uint _TitleStarCount = WeaponTemp.TitleStar;
		// A zero star would divide by zero, so it is logged and treated as needing 1.
		if( _TitleStarCount == 0 ){
			UnityEngine.Debug.LogError("WeaponSystem:TitleStar == 0, WeaponTempID:"+WeaponTemp.ID+", Name:"+WeaponTemp.Name);
			return 1;
		}
		return Convert.ToUInt32( Math.Ceiling( 16 / (float)_TitleStarCount ) );
	}

	/// <summary>
	/// Returns the TitleStar-to-template map for one fully specified title attribute. All four keys
	/// must exist, or the indexer throws KeyNotFoundException.
	/// </summary>
	public Dictionary<uint, WeaponTemplate> GetWeaponTitleAttrMap(uint Type, uint ArmAttr, uint ArmStar, uint TitleAttr)
	{
		string F_LOG_SCOPE = "WeaponSystem:GetWeaponTitleAttrMap, ";
		if( m_IsShowLog == true ){
			UnityEngine.Debug.Log(F_LOG_SCOPE+"Type:"+Type+", ArmAttr:"+ArmAttr+", ArmStar:"+ArmStar+", TitleAttr:"+TitleAttr );
		}
		if( IsInitSuccess(F_LOG_SCOPE) == false ){
			return null;
		}
		// When verbose logging is on, the count and every template ID in this slice are written
		// out.
		Dictionary<uint, WeaponTemplate> _Map = m_WeaponMap[Type][ArmAttr][ArmStar][TitleAttr];

		if( m_IsShowLog == true ){
			UnityEngine.Debug.Log(F_LOG_SCOPE+"_Map:Count:"+_Map.Count);
			foreach( KeyValuePair<uint, WeaponTemplate> Entry in _Map){
				UnityEngine.Debug.Log(F_LOG_SCOPE+"WeaponTemplate IDl:"+Entry.Value.ID);
			}
		}
		return _Map;
	}
	/// <summary>
	/// Returns the whole ArmStar -&gt; TitleAttr -&gt; TitleStar subtree for one Type and ArmAttr.
	/// GetBuffState walks it to scan every star of a weapon kind. Both keys must exist, or the
	/// indexer throws.
	/// </summary>
	public Dictionary<uint, Dictionary<uint, Dictionary<uint, WeaponTemplate>>> GetWeaponArmAttrMap(uint Type, uint ArmAttr)
	{
		string F_LOG_SCOPE = "WeaponSystem:GetWeaponTitleAttrMap, ";
		if( m_IsShowLog == true ){
			UnityEngine.Debug.Log(F_LOG_SCOPE+"Type:"+Type+", ArmAttr:"+ArmAttr );
		}
		if( IsInitSuccess(F_LOG_SCOPE) == false ){
			return null;
		}
		Dictionary<uint, Dictionary<uint, Dictionary<uint, WeaponTemplate>>> _Map = m_WeaponMap[Type][ArmAttr];
		
		if( m_IsShowLog == true ){
			UnityEngine.Debug.Log(F_LOG_SCOPE+"_Map:Count:"+_Map.Count);
		}
		return _Map;
	}
	/// <summary>
	/// Looks up one template by weapon type and the three star/title keys. The defaults of 0 for
	/// TitleAttr and TitleStar select the entry that the buff code treats as the base weapon of
	/// that arm star.
	/// </summary>
	public WeaponTemplate GetWeaponTemplate(
		EWeaponType WeaponType, 
		uint ArmStar,
		uint TitleAttr = 0,
		uint TitleStar = 0
		) 
	{

		string F_LOG_SCOPE = "WeaponSystem:GetWeaponTemplate, ";
		if( m_IsShowLog == true ){
			UnityEngine.Debug.Log(F_LOG_SCOPE);
		}
		if( IsInitSuccess(F_LOG_SCOPE) == false ){
			return null;
		}
		
		uint _Type = 0;
		uint _ArmAttr = 0;
		WeaponTypeTranslateAttr(WeaponType ,out _Type ,out _ArmAttr);
		// Each level is tested before it is indexed, so a missing combination returns null with an
		// error log instead of throwing.
		if( m_WeaponMap.ContainsKey(_Type) == true    && 
		   m_WeaponMap[_Type].ContainsKey(_ArmAttr) == true    && 
		   m_WeaponMap[_Type][_ArmAttr].ContainsKey(ArmStar)  == true    && 
		   m_WeaponMap[_Type][_ArmAttr][ArmStar].ContainsKey(TitleAttr)    == true    && 
		   m_WeaponMap[_Type][_ArmAttr][ArmStar][TitleAttr].ContainsKey(TitleStar)    == true   ){
			return m_WeaponMap[_Type][_ArmAttr][ArmStar][TitleAttr][TitleStar];
		}
		UnityEngine.Debug.LogError("WeaponSystem:GetWeaponTemplate, WeaponType:"+WeaponType+", _Type:"+_Type+", _ArmAttr:"+_ArmAttr+", ArmStar:"+ArmStar+", TitleAttr:"+TitleAttr+", TitleStar:"+TitleStar+", WeaponMap.Count:"+m_WeaponMap.Count);
		return null;
	}

	/// <summary>
	/// Maps each weapon type to its collection title image name. An unknown type is logged and
	/// yields an empty string.
	/// </summary>
	public string GetWeaponTypePic(EWeaponType _EWeaponType){
		string strPic = string.Empty;
		
		switch(_EWeaponType){
		case EWeaponType.EWT_AXE:
			strPic = "CollectTitle01";
			break;
			
		case EWeaponType.EWT_SWORD:
			strPic = "CollectTitle02";
			break;
			
		case EWeaponType.EWT_HAMMER:
			strPic = "CollectTitle03";
			break;
			
		case EWeaponType.EWT_STAFF:
			strPic = "CollectTitle04";
			break;
			
		case EWeaponType.EWT_GLOVE:
			strPic = "CollectTitle05";
			break;
			
		case EWeaponType.EWT_CLAW:
			strPic = "CollectTitle06";
			break;
			
		case EWeaponType.EWT_SCEPTER:
			strPic = "CollectTitle07";
			break;
			
		case EWeaponType.EWT_DOUBLE_EDGED_SWORD:
			strPic = "CollectTitle08";
			break;
			
		case EWeaponType.EWT_BOW:
			strPic = "CollectTitle09";
			break;
			
		case EWeaponType.EWT_GIANT_SWORD:
			strPic = "CollectTitle10";
			break;
			
		default:
			UnityEngine.Debug.LogError("out of range , WeaponType:"+ (int)_EWeaponType );
			break;
		}
		return strPic;
	}

	#endregion

	
	#region Private
	
	/// <summary>
	/// Copies every reward template from its table into m_WeaponCollectRewardMap.
	/// </summary>
	private void ClassifyWeaponCollectReward(){
		string F_LOG_SCOPE = "WeaponSystem:ClassifyWeaponCollectReward, ";
		if( m_IsShowLog == true ){
			UnityEngine.Debug.Log(F_LOG_SCOPE);
		}
		// A non-empty map means it was already built, so repeated Init calls neither duplicate nor
		// refresh entries.
		if( m_WeaponCollectRewardMap.Count != 0 ){
			//already classify
			return ;
		}
		foreach (var weaponCollectReward  in TableManager.GetWeaponCollectRewardTemplateTable().m_Container) {
			AddDataInWeaponCollectRewardMap(weaponCollectReward.Value);
		}
		
	}

	/// <summary>
	/// Inserts one reward at Type -&gt; ArmAttr -&gt; ArmStar -&gt; TitleAttr, creating any missing
	/// intermediate dictionaries on the way down. A second reward with the same four keys replaces
	/// the first, so the last one enumerated wins.
	/// </summary>
	private void AddDataInWeaponCollectRewardMap(WeaponCollectRewardTemplate WeaponCollectReward){
		string F_LOG_SCOPE = "WeaponSystem:AddDataInWeaponCollectRewardMap, ";
		if( m_IsShowLog == true ){
			UnityEngine.Debug.Log(F_LOG_SCOPE);
		}
		uint _Type = WeaponCollectReward.Type;
		uint _ArmAttr = WeaponCollectReward.ArmAttr;
		uint _ArmStar = WeaponCollectReward.ArmStar;
		uint _TitleAttr = WeaponCollectReward.TitleAttr;
		if( m_WeaponCollectRewardMap.ContainsKey( _Type) ){
			//has Type 1,2
			if( m_WeaponCollectRewardMap[_Type].ContainsKey( _ArmAttr ) ){
				//unit
				if( m_WeaponCollectRewardMap[_Type][_ArmAttr].ContainsKey( _ArmStar ) ){
					//star1
					if( m_WeaponCollectRewardMap[_Type][_ArmAttr][_ArmStar].ContainsKey( _TitleAttr ) ){
						//title 0,1,2
						m_WeaponCollectRewardMap[_Type][_ArmAttr][_ArmStar][_TitleAttr] = WeaponCollectReward;
						
					}else{
						//create
						m_WeaponCollectRewardMap[_Type][_ArmAttr][_ArmStar].Add(_TitleAttr, WeaponCollectReward);
					}
				} else {
					// The arm star is new under an existing ArmAttr: start its title map with this
					// reward.
					Dictionary<uint,WeaponCollectRewardTemplate> _TitleMap = new Dictionary<uint, WeaponCollectRewardTemplate>();
					_TitleMap.Add(_TitleAttr, WeaponCollectReward);
					m_WeaponCollectRewardMap[_Type][_ArmAttr].Add(_ArmStar, _TitleMap);
				}
			} else {
				//not unit
				Dictionary<uint,WeaponCollectRewardTemplate> _TitleMap = new Dictionary<uint, WeaponCollectRewardTemplate>();
				// New ArmAttr under an existing Type: build the star and title levels together.
				_TitleMap.Add(_TitleAttr, WeaponCollectReward);
				Dictionary<uint, Dictionary<uint, WeaponCollectRewardTemplate>> _StarMap = new Dictionary<uint, Dictionary<uint, WeaponCollectRewardTemplate>>();
				_StarMap.Add(_ArmStar, _TitleMap);
				
				m_WeaponCollectRewardMap[_Type].Add(_ArmAttr, _StarMap);
				
			}
		}else {
			//not type
			Dictionary<uint,WeaponCollectRewardTemplate> _TitleMap = new Dictionary<uint, WeaponCollectRewardTemplate>();
			// New Type: build the whole chain from ArmAttr down before attaching it at the root.
			_TitleMap.Add(_TitleAttr, WeaponCollectReward);
			Dictionary<uint, Dictionary<uint, WeaponCollectRewardTemplate>> _StarMap = new Dictionary<uint, Dictionary<uint, WeaponCollectRewardTemplate>>();
			_StarMap.Add(_ArmStar, _TitleMap);
			Dictionary<uint,Dictionary<uint, Dictionary<uint, WeaponCollectRewardTemplate>>> _ArmMap = new Dictionary<uint, Dictionary<uint, Dictionary<uint, WeaponCollectRewardTemplate>>>();
			_ArmMap.Add(_ArmAttr, _StarMap);
			
			m_WeaponCollectRewardMap.Add(_Type, _ArmMap);
		}
	}

	/// <summary>
	/// Copies every weapon template from its table into m_WeaponMap, unless the map already holds
	/// data.
	/// </summary>
	private void ClassifyWeapon(){
		string F_LOG_SCOPE = "WeaponSystem:ClassifyWeapon, ";
		if( m_IsShowLog == true ){
			UnityEngine.Debug.Log(F_LOG_SCOPE);
		}
		if( m_WeaponMap.Count != 0 ){
			//already classify
			return ;
		}
		foreach (var weapon  in TableManager.GetWeaponTemplateTable().m_Container) {
			AddDataInWeaponMap(weapon.Value);
		}

	}

	/// <summary>
	/// Inserts one template at Type -&gt; ArmAttr -&gt; ArmStar -&gt; TitleAttr -&gt; TitleStar,
	/// creating missing levels from the first absent key downward. Duplicate five-key combinations
	/// keep the last template enumerated.
	/// </summary>
	private void AddDataInWeaponMap(WeaponTemplate Weapon){
		string F_LOG_SCOPE = "WeaponSystem:AddDataInWeaponMap, ";
		if( m_IsShowLog == true ){
			UnityEngine.Debug.Log(F_LOG_SCOPE);
		}

		uint _Type = Weapon.Type;
		uint _ArmAttr = Weapon.ArmAttr;
		uint _ArmStar = Weapon.ArmStar;
		uint _TitleAttr = Weapon.TitleAttr;
		uint _TitleStar = Weapon.TitleStar;
		if( m_WeaponMap.ContainsKey( _Type) ){
			//has Type 1,2
			if( m_WeaponMap[_Type].ContainsKey( _ArmAttr ) ){
				//unit
				if( m_WeaponMap[_Type][_ArmAttr].ContainsKey( _ArmStar ) ){
					//star1
					if( m_WeaponMap[_Type][_ArmAttr][_ArmStar].ContainsKey( _TitleAttr ) ){
						//title 0,1,2
						if( m_WeaponMap[_Type][_ArmAttr][_ArmStar][_TitleAttr].ContainsKey( _TitleStar ) ){
							//star0
							m_WeaponMap[_Type][_ArmAttr][_ArmStar][_TitleAttr][_TitleStar] = Weapon;
							
						} else {
							// The TitleAttr bucket exists but this TitleStar is new.
							m_WeaponMap[_Type][_ArmAttr][_ArmStar][_TitleAttr].Add(_TitleStar, Weapon);
						}
					} else {
						// New TitleAttr: a one-entry TitleStar map is attached under the existing
						// star.
						Dictionary<uint,WeaponTemplate> _TitleStarMap = new Dictionary<uint, WeaponTemplate>();
						_TitleStarMap.Add(_TitleStar, Weapon);
						m_WeaponMap[_Type][_ArmAttr][_ArmStar].Add(_TitleAttr, _TitleStarMap);
					}
				} else {
					// New ArmStar: the TitleAttr and TitleStar levels are built before attaching.
					Dictionary<uint,WeaponTemplate> _TitleStarMap = new Dictionary<uint, WeaponTemplate>();
					_TitleStarMap.Add(_TitleStar, Weapon);
					Dictionary<uint, Dictionary<uint, WeaponTemplate>> _TitleMap = new Dictionary<uint, Dictionary<uint, WeaponTemplate>>();
					_TitleMap.Add(_TitleAttr, _TitleStarMap);
					m_WeaponMap[_Type][_ArmAttr].Add(_ArmStar, _TitleMap);
				}
			} else {
				//not unit
				Dictionary<uint,WeaponTemplate> _TitleStarMap = new Dictionary<uint, WeaponTemplate>();
				// New ArmAttr: three inner levels are built bottom-up, then attached to the
				// existing Type.
				_TitleStarMap.Add(_TitleStar, Weapon);
				Dictionary<uint, Dictionary<uint, WeaponTemplate>> _TitleMap = new Dictionary<uint, Dictionary<uint, WeaponTemplate>>();
				_TitleMap.Add(_TitleAttr, _TitleStarMap);
				Dictionary<uint, Dictionary<uint, Dictionary<uint, WeaponTemplate>>> _ArmStarMap = new Dictionary<uint, Dictionary<uint, Dictionary<uint, WeaponTemplate>>>();
				_ArmStarMap.Add(_ArmStar, _TitleMap);
				
				m_WeaponMap[_Type].Add(_ArmAttr, _ArmStarMap);
			}
		}else {
			//not type
			Dictionary<uint,WeaponTemplate> _TitleStarMap = new Dictionary<uint, WeaponTemplate>();
			// New Type: all four inner levels are built bottom-up, then added at the root.
			_TitleStarMap.Add(_TitleStar, Weapon);
			Dictionary<uint, Dictionary<uint, WeaponTemplate>> _TitleMap = new Dictionary<uint, Dictionary<uint, WeaponTemplate>>();
			_TitleMap.Add(_TitleAttr, _TitleStarMap);
			Dictionary<uint, Dictionary<uint, Dictionary<uint, WeaponTemplate>>> _ArmStarMap = new Dictionary<uint, Dictionary<uint, Dictionary<uint, WeaponTemplate>>>();
			_ArmStarMap.Add(_ArmStar, _TitleMap);
			Dictionary<uint, Dictionary<uint, Dictionary<uint, Dictionary<uint, WeaponTemplate>>>> _ArmAttrmap = new Dictionary<uint, Dictionary<uint, Dictionary<uint, Dictionary<uint, WeaponTemplate>>>>();
			_ArmAttrmap.Add(_ArmAttr, _ArmStarMap);
			
			m_WeaponMap.Add(_Type, _ArmAttrmap);
		}
	}

	#endregion

	#region Collect Buff
	/// <summary>
	/// Finds the buff template for a weapon type and arm star, or returns null. The first chain
	/// only logs which level is missing; the second chain repeats the same tests to decide the
	/// return value.
	/// </summary>
	public WeaponBuffTemplate GetWeaponBuffTemplate(EWeaponType WeaponType, uint ArmStar){
		string F_LOG_SCOPE = "WeaponSystem:GetWeaponBuffTemplate, ";
		if( m_IsShowLog == true ){
			UnityEngine.Debug.Log(F_LOG_SCOPE+"WeaponType:"+WeaponType+", ArmStar:"+ArmStar );
		}
		if( IsInitSuccess(F_LOG_SCOPE) == false ){
			return null;
		}
		
		uint _Type = 0;
		uint _ArmAttr = 0;
		WeaponTypeTranslateAttr(WeaponType ,out _Type ,out _ArmAttr);
		
		// m_WeaponBuffMap is initialized at its declaration, so this branch only matters if it is
		// set to null later.
		if( m_WeaponBuffMap == null ) {
			UnityEngine.Debug.LogError("m_WeaponBuffMap == null");
		} else if( m_WeaponBuffMap.ContainsKey(_Type) == false    ){
			UnityEngine.Debug.LogError("_Type:"+_Type);
		} else if( m_WeaponBuffMap[_Type].ContainsKey(_ArmAttr) == false    ){
			UnityEngine.Debug.LogError("_ArmAttr:"+_ArmAttr );
		} else if( m_WeaponBuffMap[_Type][_ArmAttr].ContainsKey(ArmStar)  == false   ){
			UnityEngine.Debug.LogError("ArmStar:"+ArmStar );
		} 
		
		if( m_WeaponBuffMap != null    && 
		   m_WeaponBuffMap.ContainsKey(_Type) == true    && 
		   m_WeaponBuffMap[_Type].ContainsKey(_ArmAttr) == true    && 
		   m_WeaponBuffMap[_Type][_ArmAttr].ContainsKey(ArmStar)  == true   ){
			return m_WeaponBuffMap[_Type][_ArmAttr][ArmStar];
		}
		return null;
	}

	//取得Buff 狀態
	public EBuffFlag GetBuffState(uint WeaponBuffTemplateID){
		// A stored buff record from GameClient decides the state directly through its Flag. With
		// no record, the buff can only be CAN_BE_ON or NULL, and that is derived from the player's
		// collection below.
		APIResult.ArmsBuff _ArmsBuff = GameClient.GetGameClient().FindArmsBuffByList(WeaponBuffTemplateID);
		if( _ArmsBuff == null ){
			// The buff template's Type and ArmAttr are turned back into a weapon type, so its
			// ArmStar can be used with the type-based getters.
			WeaponBuffTemplate _WeaponBuffTemplate = TableManager.GetWeaponBuffTemplate(WeaponBuffTemplateID);
			EWeaponType _EWeaponType = GetEWeaponType(_WeaponBuffTemplate.Type, _WeaponBuffTemplate.ArmAttr);
			// Giant sword buffs skip the title-set check: owning a positive quantity of any star's
			// base template is enough.
			if( _EWeaponType == EWeaponType.EWT_GIANT_SWORD ){
				//type ,armattr
				Dictionary<uint, Dictionary<uint, Dictionary<uint, WeaponTemplate>>> _Map = GetWeaponArmAttrMap( _WeaponBuffTemplate.Type, _WeaponBuffTemplate.ArmAttr );
				foreach( KeyValuePair<uint, Dictionary<uint, Dictionary<uint, WeaponTemplate>>> KVEntry in _Map ){
					// [0][0] selects TitleAttr 0 and TitleStar 0 under each arm star. The indexer
					// throws if a star lacks that entry.
					WeaponTemplate _WeaponTemplate = KVEntry.Value[0][0];
					APIResult.ArmCollect _ArmCollect = GameClient.GetGameClient().FindArmCollectByList(_WeaponTemplate.ID);
					// Unlike the count in the other branch, a record only counts here when its Num
					// is above zero.
					if( _ArmCollect != null && _ArmCollect.Num > 0){
						return EBuffFlag.EBF_CAN_BE_ON;
					}
				}
				return EBuffFlag.EBF_NULL;
			}
			int _CollectCount = 0;
			int _MaxCollectCount = 0;
			// For other weapon types, every weapon under every title attribute rewarded at this
			// arm star must be collected. For example, 3 title attributes with 4 templates each
			// give a required count of 12.
			Dictionary<uint, WeaponCollectRewardTemplate> _CollectRewardMap = GetWeaponCollectArmStarMap( _EWeaponType, _WeaponBuffTemplate.ArmStar );
			foreach( KeyValuePair<uint, WeaponCollectRewardTemplate> CollectEntry in _CollectRewardMap ){
				WeaponCollectRewardTemplate _CollectTemplate = CollectEntry.Value;
				
				Dictionary<uint, WeaponTemplate> _WeaponMap = GetWeaponTitleAttrMap( _CollectTemplate.Type,
				                                                            _CollectTemplate.ArmAttr,
				                                                            _CollectTemplate.ArmStar,
				                                                            _CollectTemplate.TitleAttr
				                                                            );
				// Each template adds one to the required total, and one to the collected total if
				// a collect record exists for its ID, whatever that record's Num is.
				foreach( KeyValuePair<uint, WeaponTemplate> entry in _WeaponMap ){
					//計算需求數量
					_MaxCollectCount ++;
					
					WeaponTemplate _WeaponTemplate = entry.Value;
					
					APIResult.ArmCollect _ArmCollect  = GameClient.GetGameClient().FindArmCollectByList(_WeaponTemplate.ID);
					
					// A missing record only leaves the collected count unchanged.
					if(_ArmCollect == null){
					} else {
						_CollectCount ++;
					}
				}
			}
			//判断集满
			if( _CollectCount >= _MaxCollectCount ){
				// Collected can only exceed required if one ID were counted twice, so this is
				// logged as an inconsistency but still treated as complete.
				if( _CollectCount > _MaxCollectCount ){
					UnityEngine.Debug.LogError("WeaponSystem:_CollectCount > _MaxCollectCount, _CollectCount:"+_CollectCount+", _MaxCollectCount:"+_MaxCollectCount);
				}
				// Even with the set complete, the base template (title keys 0, 0) of this arm star
				// must also be owned before the buff becomes available.
				WeaponTemplate _WeaponTemplate = GetWeaponTemplate(_EWeaponType, _WeaponBuffTemplate.ArmStar );
				APIResult.ArmCollect _ArmCollect = GameClient.GetGameClient().FindArmCollectByList(_WeaponTemplate.ID);
				if( _ArmCollect != null ){
					return EBuffFlag.EBF_CAN_BE_ON;
				}
			}
			return EBuffFlag.EBF_NULL;
		}
		// The stored flag integer is cast straight to EBuffFlag.
		return (EBuffFlag)_ArmsBuff.Flag;
	}
	//取得Buff 類型 & 狀態
	//獲得條件是否滿足
	public void GetBuffTypeState(EWeaponType WeaponType, out int _Lv, out EBuffFlag _BuffFlag){
		// _Lv counts the buff templates of this weapon kind for which GameClient has a record. Any
		// record with Flag 0 makes the overall state OFF, otherwise one or more records make it
		// ON, otherwise NULL. For example, records for stars 1 and 2 with flags 1 and 0 give _Lv 2
		// and EBF_OFF.
		string F_LOG_SCOPE = "WeaponSystem:GetBuffTypeState:";
		
		uint _Type 		= 0;
		uint _ArmAttr 	= 0;
		WeaponTypeTranslateAttr(WeaponType ,out _Type ,out _ArmAttr);
		
		_Lv = 0;
		bool _IsHaveUNuse = false;
		// The indexer throws if no buff exists for this Type and ArmAttr.
		Dictionary<uint, WeaponBuffTemplate> _BuffMap = GetArmAttrBuffMap( _Type , _ArmAttr );
		foreach( KeyValuePair<uint, WeaponBuffTemplate> entry in _BuffMap ){
			WeaponBuffTemplate _WeaponBuff = entry.Value;
			APIResult.ArmsBuff _ArmsBuff = GameClient.GetGameClient().FindArmsBuffByList(_WeaponBuff.ID);
			if( _ArmsBuff != null ){
				_Lv += 1;
				if( _ArmsBuff.Flag == 0 ){
					_IsHaveUNuse = true;
				}
			}
		}
		_BuffFlag = EBuffFlag.EBF_NULL;
		
		if( _IsHaveUNuse == true ) {
			_BuffFlag = EBuffFlag.EBF_OFF;
		} else if( _Lv > 0 ){
			_BuffFlag = EBuffFlag.EBF_ON;
		} else {
			_BuffFlag = EBuffFlag.EBF_NULL;
		}
		
		// For giant swords the level is replaced, while the flag is kept: it becomes the number of
		// owned base templates over stars 2 through 11, so it ranges from 0 to 10.
		if( WeaponType == EWeaponType.EWT_GIANT_SWORD ){
			_Lv = 0;
			for(uint WeaponStar = 2; WeaponStar < 12; ++WeaponStar){
				WeaponTemplate _WeaponTemp = GetWeaponTemplate( EWeaponType.EWT_GIANT_SWORD, WeaponStar, 0, 0 );
				// A missing star stops the count there, so _Lv holds only the stars counted so
				// far.
				if( _WeaponTemp == null ){
					UnityEngine.Debug.LogError(F_LOG_SCOPE+"WeaponTemp is null, Star"+WeaponStar);
					return;
				}
				APIResult.ArmCollect _ArmCollect = GameClient.GetGameClient().FindArmCollectByList(_WeaponTemp.ID);
				if( _ArmCollect != null ){
					_Lv += 1;
				}
			}
			return;
		}
	}

	/// <summary>
	/// Returns the ArmStar -&gt; buff map for one weapon kind; both keys must exist, or the indexer
	/// throws.
	/// </summary>
	private Dictionary<uint, WeaponBuffTemplate> GetArmAttrBuffMap(uint Type, uint ArmAttr){
		return m_WeaponBuffMap[Type][ArmAttr];
	}

	/// <summary>
	/// Turns the buff level into effect numbers. _Value is a parameter multiplied by the level;
	/// three types divide that by a second parameter. _Value2 is set only for scepter and giant
	/// sword. The flag is passed through unchanged so callers decide whether the effect applies.
	/// </summary>
	private void GetBuffEffectValue(EWeaponType WeaponType, out int _Value, out int _Value2, out EBuffFlag _BuffFlag){
		
		_Value = 0;
		_Value2 = 0;
		int _Lv = 0;
		
		_BuffFlag = EBuffFlag.EBF_NULL;
		// Every case below scales by this _Lv, so a level of 0 makes each _Value 0 regardless of
		// the parameters.
		GetBuffTypeState(WeaponType, out _Lv, out _BuffFlag);
		
		switch(WeaponType) {
		case EWeaponType.EWT_AXE:	//挖礦資源翻1~3倍*自有斧頭武器等級
			_Value = TableManager.GetParameterData().Norm1BuffPara1 * _Lv;
			break;
		case EWeaponType.EWT_SWORD:	//地圖尋寶率+整數*自有劍武器等級
			_Value = TableManager.GetParameterData().Norm2BuffPara1 * _Lv;
			break;
		case EWeaponType.EWT_HAMMER:	//受到敵人SP攻擊時,50%機率降低1~2倍傷害*自有錘武器等級
			_Value = TableManager.GetParameterData().Norm3BuffPara1 * _Lv;
			break;
		case EWeaponType.EWT_STAFF:	//掛賣武器格數+7*自有杖武器等級
			_Value = TableManager.GetParameterData().Norm4BuffPara1 * _Lv;
			break;
		case EWeaponType.EWT_GLOVE:	//體力恢復十分鐘减少0.1~0.2分鐘*自有手套武器等級
			_Value = TableManager.GetParameterData().Norm5BuffPara1 * _Lv;
			break;
		case EWeaponType.EWT_CLAW:	//戰鬥時,傷害+24%~48%*自有爪武器等級
			_Value = TableManager.GetParameterData().Norm6BuffPara1 * _Lv;
			break;
		case EWeaponType.EWT_SCEPTER:	//creat時,50%機率增加實力值2%~4%,上限=5%*自有權杖武器等級
			// The division happens in float and the cast truncates toward zero. For example, a
			// parameter of 3, level 5 and divisor 2 give 15 / 2 = 7.5, stored as 7.
			_Value  = (int)( (float)(TableManager.GetParameterData().Norm7BuffPara1 * _Lv) / TableManager.GetParameterData().Norm7BuffPara2  );
			_Value2 = TableManager.GetParameterData().Norm7BuffPara3;
			break;
		case EWeaponType.EWT_DOUBLE_EDGED_SWORD:	//forge時,10~20%機率消耗素材-1*自有雙刃武器等級
			_Value = (int)( (float)(TableManager.GetParameterData().Norm8BuffPara1 * _Lv) / TableManager.GetParameterData().Norm8BuffPara2  );
			break;
		case EWeaponType.EWT_BOW:	//房屋建造需要的素材減少1%~2%*自有弓武器等級
			_Value = TableManager.GetParameterData().Multi2BuffPara1 * _Lv;
			break;
		case EWeaponType.EWT_GIANT_SWORD:	//forge時,20%機率所有素材點數+1~2,上限3*自有巨劍的武器數量
			// With the level from GetBuffTypeState, this scales with the owned giant sword star
			// count, not with the number of buff records.
			_Value  = (int)( (float)(TableManager.GetParameterData().Multi1BuffPara1 * _Lv) / TableManager.GetParameterData().Multi1BuffPara2  );
			_Value2 = TableManager.GetParameterData().Multi1BuffPara3;
			break;
			
		default:
			UnityEngine.Debug.LogError("out of range, WeaponType:"+(int)WeaponType);
			break;
		}
	}
	/// <summary>
	/// Static, so it goes through the singleton for the bow buff. The material's CostNum is
	/// returned as is unless the buff is exactly ON; OFF and CAN_BE_ON leave the price unchanged.
	/// </summary>
	public static int CalcMaterialBuyPriceByMinus(uint unMaterialID){
		string F_LOG_SCOPE = "WeaponSystem:CalcMaterialBuyPriceByMinus:";
		if( m_IsShowLog == true ){
			UnityEngine.Debug.Log(F_LOG_SCOPE);
		}
		MaterialTemplate _MaterialTable = TableManager.GetMaterialTemplate(unMaterialID);
		if( _MaterialTable == null ){
			UnityEngine.Debug.LogError(F_LOG_SCOPE+"_MaterialTable is null, id="+unMaterialID);
			return 0;
		}
		int nCheckPrice = (int)_MaterialTable.CostNum;

		int _FinalCost = 0;
		int _Value = 0;
		int _Value2 = 0;
		
		EBuffFlag _BuffFlag = EBuffFlag.EBF_NULL;
		// _Value is used as a percentage reduction and _Value2 is ignored.
		WeaponSystem.GetInstance().GetBuffEffectValue(EWeaponType.EWT_BOW, out _Value, out _Value2, out _BuffFlag);
		if( _BuffFlag != EBuffFlag.EBF_ON ){
			_FinalCost = nCheckPrice;
		}else{
			// The reduced price is rounded up. A cost of 99 with _Value 3 gives ratio 0.97 and
			// 96.03, charged as 97. A _Value of 100 or more makes the ratio zero or negative.
			float _Ratio = ( 100 - _Value ) * 0.01f;
			_FinalCost = (int)Math.Ceiling( nCheckPrice * _Ratio );
			if( m_IsShowLog == true ){
				UnityEngine.Debug.Log(F_LOG_SCOPE+"原價:"+nCheckPrice+", 減少比率:"+_Value+", 減少後價格:"+_FinalCost);
			}
		}
		return _FinalCost;
	}

	/// <summary>
	/// Returns the all-attribute bonus for a forge when the giant sword buff is ON and ForgeStage
	/// allows it; otherwise 0.
	/// </summary>
	public int CalcForgeProbAllAttribPlusValue(){
		string F_LOG_SCOPE = "WeaponSystem:CalcForgeProbAllAttribPlusValue:";
		if( m_IsShowLog == true ){
			UnityEngine.Debug.Log(F_LOG_SCOPE);
		}
		int RESULT_AllAttribMPV = 0;

		int _Value = 0;
		int _Value2 = 0;

		EBuffFlag _BuffFlag = EBuffFlag.EBF_NULL;
		GetBuffEffectValue(EWeaponType.EWT_GIANT_SWORD, out _Value, out _Value2, out _BuffFlag);
		// The bonus is _Value2, the parameter from GetBuffEffectValue's giant sword case; _Value
		// is only written to the log.
		if( _BuffFlag == EBuffFlag.EBF_ON ){
			bool _Result = ForgeStage.GetInstance().IsEnableForgeAllPlusBuff();
			if( _Result == true ){
				if( m_IsShowLog == true ){
					UnityEngine.Debug.Log(F_LOG_SCOPE+"鍛造時 機率性 全屬性增加量, 機率="+_Value+", 增加="+_Value2);
				}
				RESULT_AllAttribMPV = _Value2;
			}
		}
		return RESULT_AllAttribMPV;
	}

	/// <summary>
	/// True only when the double-edged sword buff is ON and ForgeStage's check for this step
	/// passes. The level from GetBuffTypeState is not used here.
	/// </summary>
	public bool IsForgeProbSkipMaterialCost(int nCheckStep){
		string F_LOG_SCOPE = "WeaponSystem:IsForgeProbSkipMaterialCost:";
		if( m_IsShowLog == true ){
			UnityEngine.Debug.Log(F_LOG_SCOPE);
		}
		
		bool _Result2 = false;

		int _ForgeBuffLv = 0;
		EBuffFlag _BuffFlag = EBuffFlag.EBF_NULL;
		GetInstance().GetBuffTypeState(EWeaponType.EWT_DOUBLE_EDGED_SWORD, out _ForgeBuffLv, out _BuffFlag);

		// Any other flag, including CAN_BE_ON, leaves the material cost in place.
		if( _BuffFlag == EBuffFlag.EBF_ON ){
			bool _Result = ForgeStage.GetInstance().IsEnableForgeDecreaseBuff(nCheckStep);
			if( _Result == true ){
				if( m_IsShowLog == true ){
					UnityEngine.Debug.Log(F_LOG_SCOPE+"鍛造時 機率性 不會消耗素材");
				}
				return true;
			}
		}
		return _Result2;
	}

	/// <summary>
	/// Returns the glove buff's _Value as the reduction, or 0 unless the buff is ON.
	/// </summary>
	public int GetMinusHPRegenerateSecond(){
		string F_LOG_SCOPE = "WeaponSystem:GetMinusHPRegenerateSecond:";
		if( m_IsShowLog == true ){
			UnityEngine.Debug.Log(F_LOG_SCOPE);
		}
		
		int _Value = 0;
		int _Value2 = 0;
		
		EBuffFlag _BuffFlag = EBuffFlag.EBF_NULL;
		GetBuffEffectValue(EWeaponType.EWT_GLOVE, out _Value, out _Value2, out _BuffFlag);
		if( _BuffFlag == EBuffFlag.EBF_ON ){
			if( m_IsShowLog == true ){
				UnityEngine.Debug.Log(F_LOG_SCOPE+"體力恢復時間縮短, sec="+_Value);
			}
		} else {
			_Value = 0;
		}
		return _Value;
	}

	/// <summary>
	/// Returns the staff buff's _Value as the extra count, or 0 unless the buff is ON.
	/// </summary>
	public int GetWeaponSellPlusCount(){
		string F_LOG_SCOPE = "WeaponSystem:GetWeaponSellPlusCount:";
		if( m_IsShowLog == true ){
			UnityEngine.Debug.Log(F_LOG_SCOPE);
		}

		int _Value = 0;
		int _Value2 = 0;
		
		EBuffFlag _BuffFlag = EBuffFlag.EBF_NULL;
		GetBuffEffectValue(EWeaponType.EWT_STAFF, out _Value, out _Value2, out _BuffFlag);
		if( _BuffFlag == EBuffFlag.EBF_ON ){
			if( m_IsShowLog == true ){
				UnityEngine.Debug.Log(F_LOG_SCOPE+"掛賣武器數量+N, count="+_Value);
			}
		} else {
			_Value = 0;
		}
		return _Value;
	}

	/// <summary>
	/// Same localization keys that GetBuffEffectSting passes to StringTranslator, returned without
	/// formatting. Unknown types are logged and give an empty string.
	/// </summary>
	private string GetBuffEffectStingKey(EWeaponType WeaponType){
		string strStringKey = string.Empty;
		
		switch(WeaponType){
			
		case EWeaponType.EWT_AXE:
			strStringKey = "COLLECT_BUFF_EXPLORE_EFFECT";
			break;
			
		case EWeaponType.EWT_SWORD:
			strStringKey = "COLLECT_BUFF_HIDDEN_EFFECT";
			break;
			
		case EWeaponType.EWT_HAMMER:
			strStringKey = "COLLECT_BUFF_OVERLOAD_EFFECT";
			break;
			
		case EWeaponType.EWT_STAFF:
			strStringKey = "COLLECT_BUFF_MAGIC_EFFECT";
			break;
			
		case EWeaponType.EWT_GLOVE:
			strStringKey = "COLLECT_BUFF_LIGHT_EFFECT";
			break;
			
		case EWeaponType.EWT_CLAW:
			strStringKey = "COLLECT_BUFF_DEMON_EFFECT";
			break;
			
		case EWeaponType.EWT_SCEPTER:
			strStringKey = "COLLECT_BUFF_MAGNIFICENT_EFFECT";
			break;
			
		case EWeaponType.EWT_DOUBLE_EDGED_SWORD:
			strStringKey = "COLLECT_BUFF_SECRET_EFFECT";
			break;
			
		case EWeaponType.EWT_BOW:
			strStringKey = "COLLECT_BUFF_TRADE_EFFECT";
			break;
			
		case EWeaponType.EWT_GIANT_SWORD:
			strStringKey = "COLLECT_BUFF_KING_EFFECT";
			break;
			
		default:
			UnityEngine.Debug.LogError("out of range, WeaponType:"+(int)WeaponType);
			break;
		}
		return strStringKey;
	}

	/// <summary>
	/// Builds the localized effect text with the same level and parameters as GetBuffEffectValue.
	/// It does not check the buff flag.
	/// </summary>
	public string GetBuffEffectSting(EWeaponType WeaponType){
		//採用db格式
		string strSting = string.Empty;
		
		int _Lv = 0;
		EBuffFlag _BuffFlag = EBuffFlag.EBF_NULL;
		GetBuffTypeState(WeaponType, out _Lv, out _BuffFlag);
		
		switch(WeaponType){

		case EWeaponType.EWT_AXE:
			strSting = StringTranslator.GetText("COLLECT_BUFF_EXPLORE_EFFECT", (TableManager.GetParameterData().Norm1BuffPara1 * _Lv ).ToString() );
			break;
			
		case EWeaponType.EWT_SWORD:
			strSting = StringTranslator.GetText("COLLECT_BUFF_HIDDEN_EFFECT", (TableManager.GetParameterData().Norm2BuffPara1 * _Lv ).ToString() );
			break;
			
		case EWeaponType.EWT_HAMMER:
			strSting = StringTranslator.GetText("COLLECT_BUFF_OVERLOAD_EFFECT", (TableManager.GetParameterData().Norm3BuffPara1 * _Lv ).ToString() );
			break;
			
		case EWeaponType.EWT_STAFF:
			strSting = StringTranslator.GetText("COLLECT_BUFF_MAGIC_EFFECT", (TableManager.GetParameterData().Norm4BuffPara1 * _Lv ).ToString() );
			break;
			
		case EWeaponType.EWT_GLOVE:
			strSting = StringTranslator.GetText("COLLECT_BUFF_LIGHT_EFFECT",  (TableManager.GetParameterData().Norm5BuffPara1 * _Lv ).ToString() );
			break;
			
		case EWeaponType.EWT_CLAW:
			strSting = StringTranslator.GetText("COLLECT_BUFF_DEMON_EFFECT", (TableManager.GetParameterData().Norm6BuffPara1 * _Lv ).ToString() );
			break;
			
		case EWeaponType.EWT_SCEPTER:
			// Here the quotient stays a float, so the text can show a fraction where
			// GetBuffEffectValue truncates. With 3 x 5 / 2, the text shows 7.5 while the applied
			// value is 7.
			strSting = StringTranslator.GetText("COLLECT_BUFF_MAGNIFICENT_EFFECT", ( (float)(TableManager.GetParameterData().Norm7BuffPara1 * _Lv) / (float)(TableManager.GetParameterData().Norm7BuffPara2) ).ToString() , TableManager.GetParameterData().Norm7BuffPara3.ToString() );
			break;
			
		case EWeaponType.EWT_DOUBLE_EDGED_SWORD:
			strSting = StringTranslator.GetText("COLLECT_BUFF_SECRET_EFFECT", ( (float)(TableManager.GetParameterData().Norm8BuffPara1 * _Lv) /  (float)(TableManager.GetParameterData().Norm8BuffPara2) ).ToString() );
			break;
			
		case EWeaponType.EWT_BOW:
			strSting = StringTranslator.GetText("COLLECT_BUFF_TRADE_EFFECT", (TableManager.GetParameterData().Multi2BuffPara1 * _Lv ).ToString() );
			break;
			
		case EWeaponType.EWT_GIANT_SWORD:
			strSting = StringTranslator.GetText("COLLECT_BUFF_KING_EFFECT", ( (float)(TableManager.GetParameterData().Multi1BuffPara1 * _Lv) / (float)(TableManager.GetParameterData().Multi1BuffPara2) ).ToString(), TableManager.GetParameterData().Multi1BuffPara3.ToString() );
			break;
			
		default:
			UnityEngine.Debug.LogError("out of range, WeaponType:"+(int)WeaponType);
			break;
		}
		return strSting;
	}

	/// <summary>
	/// Looks up the localized buff title for a weapon type. After an unknown type is logged, the
	/// empty key is still passed to StringTranslator.
	/// </summary>
	public string GetBuffName(EWeaponType WeaponType){
		string strStringKey = string.Empty;
		
		switch(WeaponType){
			
		case EWeaponType.EWT_AXE:
			strStringKey = "COLLECT_BUFF_EXPLORE";
			break;
			
		case EWeaponType.EWT_SWORD:
			strStringKey = "COLLECT_BUFF_HIDDEN";
			break;
			
		case EWeaponType.EWT_HAMMER:
			strStringKey = "COLLECT_BUFF_OVERLOAD";
			break;
			
		case EWeaponType.EWT_STAFF:
			strStringKey = "COLLECT_BUFF_MAGIC";
			break;
			
		case EWeaponType.EWT_GLOVE:
			strStringKey = "COLLECT_BUFF_LIGHT";
			break;
			
		case EWeaponType.EWT_CLAW:
			strStringKey = "COLLECT_BUFF_DEMON";
			break;
			
		case EWeaponType.EWT_SCEPTER:
			strStringKey = "COLLECT_BUFF_MAGNIFICENT";
			break;
			
		case EWeaponType.EWT_DOUBLE_EDGED_SWORD:
			strStringKey = "COLLECT_BUFF_SECRET";
			break;
			
		case EWeaponType.EWT_BOW:
			strStringKey = "COLLECT_BUFF_TRADE";
			break;
			
		case EWeaponType.EWT_GIANT_SWORD:
			strStringKey = "COLLECT_BUFF_KING";
			break;
			
		default:
			UnityEngine.Debug.LogError("out of range, WeaponType:"+(int)WeaponType);
			break;
		}
		return StringTranslator.GetText(strStringKey);
	}

	/// <summary>
	/// Maps each weapon type to its buff icon name. An unknown type is logged and yields an empty
	/// string.
	/// </summary>
	public string GetBuffSpriteName(EWeaponType WeaponType){
		string strSpriteName = string.Empty;
		
		switch(WeaponType){
			
		case EWeaponType.EWT_AXE:
			strSpriteName = "IconBuff_001";
			break;
			
		case EWeaponType.EWT_SWORD:
			strSpriteName = "IconBuff_002";
			break;
			
		case EWeaponType.EWT_HAMMER:
			strSpriteName = "IconBuff_003";
			break;
			
		case EWeaponType.EWT_STAFF:
			strSpriteName = "IconBuff_004";
			break;
			
		case EWeaponType.EWT_GLOVE:
			strSpriteName = "IconBuff_005";
			break;
			
		case EWeaponType.EWT_CLAW:
			strSpriteName = "IconBuff_006";
			break;
			
		case EWeaponType.EWT_SCEPTER:
			strSpriteName = "IconBuff_007";
			break;
			
		case EWeaponType.EWT_DOUBLE_EDGED_SWORD:
			strSpriteName = "IconBuff_008";
			break;
			
		// Bow and giant sword take 010 and 009, the reverse of their order in GetWeaponTypePic's
		// numbering.
		case EWeaponType.EWT_BOW:
			strSpriteName = "IconBuff_010";
			break;
			
		case EWeaponType.EWT_GIANT_SWORD:
			strSpriteName = "IconBuff_009";
			break;
			
		default:
			UnityEngine.Debug.LogError("out of range, WeaponType:"+(int)WeaponType);
			break;
		}
		return strSpriteName;
		
	}

	/// <summary>
	/// Copies every buff template from its table into m_WeaponBuffMap, unless the map already holds
	/// data.
	/// </summary>
	private void ClassifyBuff(){
		string F_LOG_SCOPE = "WeaponSystem:ClassifyBrave, ";
		if( m_IsShowLog == true ){
			UnityEngine.Debug.Log(F_LOG_SCOPE);
		}
		if( m_WeaponBuffMap.Count != 0 ){
			//already classify
			return ;
		}
		foreach (var weaponBuff  in TableManager.GetWeaponBuffTemplateTable().m_Container) {
			AddDataInBuffMap(weaponBuff.Value);
		}

	}
	
	/// <summary>
	/// Inserts one buff at Type -&gt; ArmAttr -&gt; ArmStar, creating missing levels. A second buff
	/// with the same three keys replaces the earlier one.
	/// </summary>
	private void AddDataInBuffMap(WeaponBuffTemplate WeaponBuff){
		string F_LOG_SCOPE = "WeaponSystem:AddDataInBuffMap, ";
		if( m_IsShowLog == true ){
			UnityEngine.Debug.Log(F_LOG_SCOPE);
		}
		uint _Type = WeaponBuff.Type;
		uint _ArmAttr = WeaponBuff.ArmAttr;
		uint _ArmStar = WeaponBuff.ArmStar;
		if( m_WeaponBuffMap.ContainsKey( _Type) ){
			//has Type 1,2
			if( m_WeaponBuffMap[_Type].ContainsKey( _ArmAttr ) ){
				//unit
				if( m_WeaponBuffMap[_Type][_ArmAttr].ContainsKey( _ArmStar ) ){
					// Existing star: overwrite, so the last template enumerated for this key is
					// kept.
					m_WeaponBuffMap[_Type][_ArmAttr][_ArmStar] = WeaponBuff;
					
				} else {
					m_WeaponBuffMap[_Type][_ArmAttr].Add(_ArmStar, WeaponBuff);
				}
			} else {
				//not unit
				Dictionary<uint,WeaponBuffTemplate> _ArmStarMap = new Dictionary<uint, WeaponBuffTemplate>();
				_ArmStarMap.Add(_ArmStar, WeaponBuff);
				m_WeaponBuffMap[_Type].Add(_ArmAttr, _ArmStarMap);
				
			}
		}else {
			//not type
			Dictionary<uint,WeaponBuffTemplate> _ArmStarMap = new Dictionary<uint, WeaponBuffTemplate>();
			_ArmStarMap.Add(_ArmStar, WeaponBuff);
			Dictionary<uint,Dictionary<uint, WeaponBuffTemplate>> _ArmAttrMap = new Dictionary<uint, Dictionary<uint, WeaponBuffTemplate>>();
			_ArmAttrMap.Add(_ArmAttr, _ArmStarMap);
			
			m_WeaponBuffMap.Add(_Type, _ArmAttrMap);
		}
	}

	#endregion

	#endregion
}
