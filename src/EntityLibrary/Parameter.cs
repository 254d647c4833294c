/*
 * Holds one row of a settings table as typed properties and fills them either from a binary stream
 * read through MemoryStreamDecoder or from JSON text plus a separate key. On the binary path,
 * OnVerifyHeader reads name and type-tag string pairs and checks them against a fixed list.
 * OnDeserialize then reads bare values in that same fixed order, so the list in both methods and
 * each property's type must change together. GetKey exposes Index as the row key. The two
 * CreateEntry overloads build new instances: one empty, one from JSON with Index taken from the
 * key string.
 */
using Peldevio;
using System;

namespace EntityLibrary
{
	/// <summary>
	/// Every value is a plain auto-property with no range or null checks, so whatever the decoder
	/// or JSON supplies is stored as is, including negative ints, and a string nobody sets stays
	/// null. The declaration order matches the order both methods read the stream, which makes the
	/// three lists easy to compare. Only the read order inside the two methods governs how stream
	/// data lands in properties.
	/// </summary>
	public class Parameter : TableEntry
	{
		//params Start
		public uint Index{ get;set; }
		/// <summary>
		/// BaseHP opens the first int block, which runs through SetNameRange. Each field in it is
		/// tagged INT in the header and read with DecodeInt. Changing one of them to another
		/// numeric type means editing both the tag literal in OnVerifyHeader and the decoder call
		/// in OnDeserialize, because the check and the read must agree with what the stream holds.
		/// </summary>
		public int BaseHP{ get;set; }
		public int BaseLvToHP{ get;set; }
		public int HpRecover{ get;set; }
		public int PlayerDefaultHP{ get;set; }
		public int PlayerDefaultCoin{ get;set; }
		public int PlayerDefaultGold{ get;set; }
		public int PlayerDefaultBuilding{ get;set; }
		public int PlayerDefaultIron{ get;set; }
		public int PlayerDefaultHammer{ get;set; }
		public int PlayerDefaultWeaponRank{ get;set; }
		/// <summary>
		/// The five material slots alternate item and count: Material1, MaterialNum1, Material2,
		/// MaterialNum2 and so on up to 5. Both methods read them in that alternating order rather
		/// than all items first.
		/// </summary>
		public int PlayerDefaultMaterial1{ get;set; }
		public int PlayerDefaultMaterialNum1{ get;set; }
		public int PlayerDefaultMaterial2{ get;set; }
		public int PlayerDefaultMaterialNum2{ get;set; }
		public int PlayerDefaultMaterial3{ get;set; }
		public int PlayerDefaultMaterialNum3{ get;set; }
		public int PlayerDefaultMaterial4{ get;set; }
		public int PlayerDefaultMaterialNum4{ get;set; }
		public int PlayerDefaultMaterial5{ get;set; }
		public int PlayerDefaultMaterialNum5{ get;set; }
		/// <summary>
		/// PlayerDefaultCard1 and PlayerDefaultCard2 are plain ints like the material fields.
		/// Nothing in this class links them to another table, so zero or a negative value passes
		/// through both loading paths unchanged.
		/// </summary>
		public int PlayerDefaultCard1{ get;set; }
		public int PlayerDefaultCard2{ get;set; }
		/// <summary>
		/// The buff parameters come in uneven groups: Norm1 to Norm6 have one Para each, Norm7 has
		/// three, Norm8 two, Multi1 three and Multi2 one. The stream lists them group by group in
		/// that sequence. Adding a Para to one group means inserting its name, tag and read at that
		/// exact spot in both methods, not at the end.
		/// </summary>
		public int Norm1BuffPara1{ get;set; }
		public int Norm2BuffPara1{ get;set; }
		public int Norm3BuffPara1{ get;set; }
		public int Norm4BuffPara1{ get;set; }
		public int Norm5BuffPara1{ get;set; }
		public int Norm6BuffPara1{ get;set; }
		public int Norm7BuffPara1{ get;set; }
		public int Norm7BuffPara2{ get;set; }
		public int Norm7BuffPara3{ get;set; }
		public int Norm8BuffPara1{ get;set; }
		public int Norm8BuffPara2{ get;set; }
		public int Multi1BuffPara1{ get;set; }
		public int Multi1BuffPara2{ get;set; }
		public int Multi1BuffPara3{ get;set; }
		public int Multi2BuffPara1{ get;set; }
		/// <summary>
		/// SearchNpcLvLimit through WalkNpcMaxCount are seven ints read back to back. No value is
		/// compared with another here, so any combination of these numbers loads.
		/// </summary>
		public int SearchNpcLvLimit{ get;set; }
		public int SearchNpcLvGap{ get;set; }
		public int WalkNpcFixedLvAboveGap{ get;set; }
		public int WalkNpcFixedLvBlowGap{ get;set; }
		public int WalkNpcFixedLvCount{ get;set; }
		public int WalkNpcRandomLvCount{ get;set; }
		public int WalkNpcMaxCount{ get;set; }
		/// <summary>
		/// These four are read in the order MyBraveDfeault, MyBraveMax, FriBraveDfeault,
		/// FriBraveMax. The header literals carry the same spelling as the property names. Renaming
		/// a property alone leaves the binary check untouched, but it changes which JSON key
		/// CreateEntry(string, string) binds to it.
		/// </summary>
		public int MyBraveDfeault{ get;set; }
		public int MyBraveMax{ get;set; }
		public int FriBraveDfeault{ get;set; }
		public int FriBraveMax{ get;set; }
		/// <summary>
		/// AdvRewardMorale1 to AdvRewardMorale5 are five separate properties, not an array. Code
		/// that wants one of them by number has to map the number to the property itself.
		/// </summary>
		public int AdvRewardMorale1{ get;set; }
		public int AdvRewardMorale2{ get;set; }
		public int AdvRewardMorale3{ get;set; }
		public int AdvRewardMorale4{ get;set; }
		public int AdvRewardMorale5{ get;set; }
		/// <summary>
		/// SetNameCost and SetNameRange are the last two ints before the first type switch. After
		/// SetNameRange the stream moves to a STRING value and then to a run of FLOAT values.
		/// </summary>
		public int SetNameCost{ get;set; }
		public int SetNameRange{ get;set; }
		/// <summary>
		/// MoneySymbol is the first of the four string properties. It is tagged STRING and read
		/// with DecodeString. It stays null on an instance made by CreateEntry() or built from JSON
		/// that lacks the key.
		/// </summary>
		public string MoneySymbol{ get;set; }
		/// <summary>
		/// LongPressIntervalTime begins a run of fourteen floats ending at BuyWeaponNPC_Time. Each
		/// is tagged FLOAT and read with DecodeFloat.
		/// </summary>
		public float LongPressIntervalTime{ get;set; }
		/// <summary>
		/// The walking settings are grouped by kind, not by number: all four _Speed values, then
		/// all four _Scale values, then all four _YPosition values. For example, WalkNPC02_Scale is
		/// the sixth float read after LongPressIntervalTime. Adding a fifth entry means inserting
		/// it in three separate places in each method.
		/// </summary>
		public float WalkNPC01_Speed{ get;set; }
		public float WalkNPC02_Speed{ get;set; }
		public float WalkNPC03_Speed{ get;set; }
		public float WalkNPC04_Speed{ get;set; }
		public float WalkNPC01_Scale{ get;set; }
		public float WalkNPC02_Scale{ get;set; }
		public float WalkNPC03_Scale{ get;set; }
		public float WalkNPC04_Scale{ get;set; }
		public float WalkNPC01_YPosition{ get;set; }
		public float WalkNPC02_YPosition{ get;set; }
		public float WalkNPC03_YPosition{ get;set; }
		public float WalkNPC04_YPosition{ get;set; }
		/// <summary>
		/// BuyWeaponNPC_Time closes this float run. The next field, HPFullPayID, returns to INT.
		/// </summary>
		public float BuyWeaponNPC_Time{ get;set; }
		public int HPFullPayID{ get;set; }
		public int HPFullPayNum{ get;set; }
		public int CardNumAdd{ get;set; }
		public int FriendNumAdd{ get;set; }
		public int CardRaceNumAdd{ get;set; }
		/// <summary>
		/// TeamBaseCost, LvToExtraCost and LvBuyTeamCost are stored as separate ints. No cost is
		/// computed from them in this class.
		/// </summary>
		public int TeamBaseCost{ get;set; }
		public int LvToExtraCost{ get;set; }
		public int LvBuyTeamCost{ get;set; }
		public int FeedSameNpcType{ get;set; }
		/// <summary>
		/// FeedStatProbability and FedStatAdd are kept as raw strings with a STRING tag. This class
		/// never splits or parses them, so any format inside them is interpreted only by code that
		/// reads these properties.
		/// </summary>
		public string FeedStatProbability{ get;set; }
		public string FedStatAdd{ get;set; }
		/// <summary>
		/// PassSkillNum begins the second long int block, which runs through DailyVistNum with no
		/// type change.
		/// </summary>
		public int PassSkillNum{ get;set; }
		public int SameSkillGive1{ get;set; }
		public int SameSkillGive2{ get;set; }
		public int SameSkillGive3{ get;set; }
		public int OpenLobbyLvLimit{ get;set; }
		public int BuyTeamCostItem{ get;set; }
		public int BuyTeamCostItemNum{ get;set; }
		/// <summary>
		/// The five SkillFightVal ints are read in the order User, Mob, Boss, Win, Lose. Both
		/// methods depend on that order.
		/// </summary>
		public int SkillFightValUser{ get;set; }
		public int SkillFightValMob{ get;set; }
		public int SkillFightValBoss{ get;set; }
		public int SkillFightValWin{ get;set; }
		public int SkillFightValLose{ get;set; }
		public int PlayerDefaultCardRaceCount{ get;set; }
		public int SpriteBraveLimit{ get;set; }
		/// <summary>
		/// The six recruit ints follow in declaration order. RecruitFreeBaseButton is read last of
		/// the group even though it sits beside the others by name.
		/// </summary>
		public int RecruitBaseButton01{ get;set; }
		public int RecruitBaseButton02{ get;set; }
		public int RecruitClassicButton01{ get;set; }
		public int RecruitClassicButton02{ get;set; }
		public int RecruitRayalButton01{ get;set; }
		public int RecruitFreeBaseButton{ get;set; }
		public int MailMax{ get;set; }
		public int MailExpired{ get;set; }
		public int SocialMailMax{ get;set; }
		/// <summary>
		/// The stream order is StartMissionType1, StartMissionType3, StartMissionType4, then
		/// MissionLvOffsetType2. The digits in the names do not follow the stream order, so the
		/// header list, not the suffix, is the guide when inserting a field.
		/// </summary>
		public int StartMissionType1{ get;set; }
		public int StartMissionType3{ get;set; }
		public int StartMissionType4{ get;set; }
		public int MissionLvOffsetType2{ get;set; }
		public int VisitGap{ get;set; }
		public int InvitedRewardItem{ get;set; }
		public int InvitedRewardNum{ get;set; }
		public int FriendForgeCoinValue{ get;set; }
		public int FriendForgeExpValue{ get;set; }
		public int DailyVistNum{ get;set; }
		/// <summary>
		/// CardFrameSlideInOutDuration starts the longest float run, twenty-one values through
		/// WaitToBattleFinishStateDuration, all tagged FLOAT and read with DecodeFloat.
		/// </summary>
		public float CardFrameSlideInOutDuration{ get;set; }
		public float CardSlideInOutDuration{ get;set; }
		public float BraveInOutDuration{ get;set; }
		public float ShowReadyDuration{ get;set; }
		public float WaitReadyToGoDuration{ get;set; }
		public float ShowGoDuration{ get;set; }
		public float WaitVistoryDuration{ get;set; }
		public float VistoryFadeoutDuration{ get;set; }
		public float WaitATKSoundDuration{ get;set; }
		public float WaitBraveInSoundDuration{ get;set; }
		public float WaitBraveOutSoundDuration{ get;set; }
		public float WaitVSInOutSoundDuration{ get;set; }
		public float WaitLoadingStateDuration{ get;set; }
		public float WaitToReadyGoStateDuration{ get;set; }
		/// <summary>
		/// WaitToMultiTargetSkillFramePlayState has no Duration suffix, unlike its neighbours. The
		/// header literal uses the same name, so the stream must carry it exactly this way.
		/// </summary>
		public float WaitToMultiTargetSkillFramePlayState{ get;set; }
		public float WaitToBattleWaveIntroStateDuration{ get;set; }
		public float WaitToBattleBraveSlideOutStateStateDuration{ get;set; }
		public float WaitToBattleBraveSlideInStateStateDuration{ get;set; }
		public float WaitToWeaponEffectStateDuration{ get;set; }
		public float WaitToBattleShowResultStateDuration{ get;set; }
		public float WaitToBattleFinishStateDuration{ get;set; }
		/// <summary>
		/// FeedPicLink is the last string field. Only two ints follow it.
		/// </summary>
		public string FeedPicLink{ get;set; }
		/// <summary>
		/// BindingRewardID and BindingRewardNUM are the last values both methods handle. A field
		/// added after them must be appended at the same position in both lists.
		/// </summary>
		public int BindingRewardID{ get;set; }
		public int BindingRewardNUM{ get;set; }
		//params End

		public override UInt32 GetKey ()
		{
			// Index is returned unchanged, so two rows with the same Index give the same key, and
			// nothing here detects that. Index comes from DecodeUInt in OnDeserialize or from
			// UInt32.Parse of the key string in CreateEntry(string, string). It is zero on a fresh
			// CreateEntry() instance.
			return Index;
		}

		/// <summary>
		/// Reads the column descriptions as name then type tag, two DecodeString calls per
		/// property, and compares each pair with the expected literals in fixed order. It stores
		/// nothing on the instance. It returns false at the first pair whose name or tag differs,
		/// and true only after every pair matches. C# string inequality is ordinal and
		/// case-sensitive, so "baseHP" or "Int" would fail.
		/// </summary>
		public override bool OnVerifyHeader( MemoryStreamDecoder DataStream )
		{
			//params Verify Start
			string param__Index = DataStream.DecodeString( );
			string param__Index_TYPE = DataStream.DecodeString( );
			// Index is the only field tagged NUM rather than INT, matching its uint type and the
			// DecodeUInt read in OnDeserialize. A null name or tag also compares unequal to the
			// literal and is rejected.
			if( param__Index != "Index" || param__Index_TYPE != "NUM" )
				return false;
			string param__BaseHP = DataStream.DecodeString( );
			string param__BaseHP_TYPE = DataStream.DecodeString( );
			// For example, a stream starting "Index","NUM","BaseHP","FLOAT" passes the first check
			// and fails here, after four strings have been read. Both strings of a pair are read
			// before the test, so the tag is consumed even when the name is already wrong.
			if( param__BaseHP != "BaseHP" || param__BaseHP_TYPE != "INT" )
				return false;
			string param__BaseLvToHP = DataStream.DecodeString( );
			string param__BaseLvToHP_TYPE = DataStream.DecodeString( );
			// Every later block has the same shape: read name, read tag, reject on mismatch. A new
			// field needs its own three-line block inserted at the position where the stream lists
			// it.
			if( param__BaseLvToHP != "BaseLvToHP" || param__BaseLvToHP_TYPE != "INT" )
				return false;
			string param__HpRecover = DataStream.DecodeString( );
			string param__HpRecover_TYPE = DataStream.DecodeString( );
			if( param__HpRecover != "HpRecover" || param__HpRecover_TYPE != "INT" )
				return false;
			string param__PlayerDefaultHP = DataStream.DecodeString( );
			string param__PlayerDefaultHP_TYPE = DataStream.DecodeString( );
			if( param__PlayerDefaultHP != "PlayerDefaultHP" || param__PlayerDefaultHP_TYPE != "INT" )
				return false;
			string param__PlayerDefaultCoin = DataStream.DecodeString( );
			string param__PlayerDefaultCoin_TYPE = DataStream.DecodeString( );
			if( param__PlayerDefaultCoin != "PlayerDefaultCoin" || param__PlayerDefaultCoin_TYPE != "INT" )
				return false;
			string param__PlayerDefaultGold = DataStream.DecodeString( );
			string param__PlayerDefaultGold_TYPE = DataStream.DecodeString( );
			if( param__PlayerDefaultGold != "PlayerDefaultGold" || param__PlayerDefaultGold_TYPE != "INT" )
				return false;
			string param__PlayerDefaultBuilding = DataStream.DecodeString( );
			string param__PlayerDefaultBuilding_TYPE = DataStream.DecodeString( );
			if( param__PlayerDefaultBuilding != "PlayerDefaultBuilding" || param__PlayerDefaultBuilding_TYPE != "INT" )
				return false;
			string param__PlayerDefaultIron = DataStream.DecodeString( );
			string param__PlayerDefaultIron_TYPE = DataStream.DecodeString( );
			if( param__PlayerDefaultIron != "PlayerDefaultIron" || param__PlayerDefaultIron_TYPE != "INT" )
				return false;
			string param__PlayerDefaultHammer = DataStream.DecodeString( );
			string param__PlayerDefaultHammer_TYPE = DataStream.DecodeString( );
			if( param__PlayerDefaultHammer != "PlayerDefaultHammer" || param__PlayerDefaultHammer_TYPE != "INT" )
				return false;
			string param__PlayerDefaultWeaponRank = DataStream.DecodeString( );
			string param__PlayerDefaultWeaponRank_TYPE = DataStream.DecodeString( );
			if( param__PlayerDefaultWeaponRank != "PlayerDefaultWeaponRank" || param__PlayerDefaultWeaponRank_TYPE != "INT" )
				return false;
			string param__PlayerDefaultMaterial1 = DataStream.DecodeString( );
			string param__PlayerDefaultMaterial1_TYPE = DataStream.DecodeString( );
			// Names must match literally, including the trailing digit and order. A stream listing
			// PlayerDefaultMaterialNum1 before PlayerDefaultMaterial1 fails at this pair even
			// though both properties exist.
			if( param__PlayerDefaultMaterial1 != "PlayerDefaultMaterial1" || param__PlayerDefaultMaterial1_TYPE != "INT" )
				return false;
			string param__PlayerDefaultMaterialNum1 = DataStream.DecodeString( );
			string param__PlayerDefaultMaterialNum1_TYPE = DataStream.DecodeString( );
			if( param__PlayerDefaultMaterialNum1 != "PlayerDefaultMaterialNum1" || param__PlayerDefaultMaterialNum1_TYPE != "INT" )
				return false;
			string param__PlayerDefaultMaterial2 = DataStream.DecodeString( );
			string param__PlayerDefaultMaterial2_TYPE = DataStream.DecodeString( );
			if( param__PlayerDefaultMaterial2 != "PlayerDefaultMaterial2" || param__PlayerDefaultMaterial2_TYPE != "INT" )
				return false;
			string param__PlayerDefaultMaterialNum2 = DataStream.DecodeString( );
			string param__PlayerDefaultMaterialNum2_TYPE = DataStream.DecodeString( );
			if( param__PlayerDefaultMaterialNum2 != "PlayerDefaultMaterialNum2" || param__PlayerDefaultMaterialNum2_TYPE != "INT" )
				return false;
			string param__PlayerDefaultMaterial3 = DataStream.DecodeString( );
			string param__PlayerDefaultMaterial3_TYPE = DataStream.DecodeString( );
			if( param__PlayerDefaultMaterial3 != "PlayerDefaultMaterial3" || param__PlayerDefaultMaterial3_TYPE != "INT" )
				return false;
			string param__PlayerDefaultMaterialNum3 = DataStream.DecodeString( );
			string param__PlayerDefaultMaterialNum3_TYPE = DataStream.DecodeString( );
			if( param__PlayerDefaultMaterialNum3 != "PlayerDefaultMaterialNum3" || param__PlayerDefaultMaterialNum3_TYPE != "INT" )
				return false;
			string param__PlayerDefaultMaterial4 = DataStream.DecodeString( );
			string param__PlayerDefaultMaterial4_TYPE = DataStream.DecodeString( );
			if( param__PlayerDefaultMaterial4 != "PlayerDefaultMaterial4" || param__PlayerDefaultMaterial4_TYPE != "INT" )
				return false;
			string param__PlayerDefaultMaterialNum4 = DataStream.DecodeString( );
			string param__PlayerDefaultMaterialNum4_TYPE = DataStream.DecodeString( );
			if( param__PlayerDefaultMaterialNum4 != "PlayerDefaultMaterialNum4" || param__PlayerDefaultMaterialNum4_TYPE != "INT" )
				return false;
			string param__PlayerDefaultMaterial5 = DataStream.DecodeString( );
			string param__PlayerDefaultMaterial5_TYPE = DataStream.DecodeString( );
			if( param__PlayerDefaultMaterial5 != "PlayerDefaultMaterial5" || param__PlayerDefaultMaterial5_TYPE != "INT" )
				return false;
			string param__PlayerDefaultMaterialNum5 = DataStream.DecodeString( );
			string param__PlayerDefaultMaterialNum5_TYPE = DataStream.DecodeString( );
			if( param__PlayerDefaultMaterialNum5 != "PlayerDefaultMaterialNum5" || param__PlayerDefaultMaterialNum5_TYPE != "INT" )
				return false;
			string param__PlayerDefaultCard1 = DataStream.DecodeString( );
			string param__PlayerDefaultCard1_TYPE = DataStream.DecodeString( );
			if( param__PlayerDefaultCard1 != "PlayerDefaultCard1" || param__PlayerDefaultCard1_TYPE != "INT" )
				return false;
			string param__PlayerDefaultCard2 = DataStream.DecodeString( );
			string param__PlayerDefaultCard2_TYPE = DataStream.DecodeString( );
			if( param__PlayerDefaultCard2 != "PlayerDefaultCard2" || param__PlayerDefaultCard2_TYPE != "INT" )
				return false;
			string param__Norm1BuffPara1 = DataStream.DecodeString( );
			string param__Norm1BuffPara1_TYPE = DataStream.DecodeString( );
			if( param__Norm1BuffPara1 != "Norm1BuffPara1" || param__Norm1BuffPara1_TYPE != "INT" )
				return false;
			string param__Norm2BuffPara1 = DataStream.DecodeString( );
			string param__Norm2BuffPara1_TYPE = DataStream.DecodeString( );
			if( param__Norm2BuffPara1 != "Norm2BuffPara1" || param__Norm2BuffPara1_TYPE != "INT" )
				return false;
			string param__Norm3BuffPara1 = DataStream.DecodeString( );
			string param__Norm3BuffPara1_TYPE = DataStream.DecodeString( );
			if( param__Norm3BuffPara1 != "Norm3BuffPara1" || param__Norm3BuffPara1_TYPE != "INT" )
				return false;
			string param__Norm4BuffPara1 = DataStream.DecodeString( );
			string param__Norm4BuffPara1_TYPE = DataStream.DecodeString( );
			if( param__Norm4BuffPara1 != "Norm4BuffPara1" || param__Norm4BuffPara1_TYPE != "INT" )
				return false;
			string param__Norm5BuffPara1 = DataStream.DecodeString( );
			string param__Norm5BuffPara1_TYPE = DataStream.DecodeString( );
			if( param__Norm5BuffPara1 != "Norm5BuffPara1" || param__Norm5BuffPara1_TYPE != "INT" )
				return false;
			string param__Norm6BuffPara1 = DataStream.DecodeString( );
			string param__Norm6BuffPara1_TYPE = DataStream.DecodeString( );
			if( param__Norm6BuffPara1 != "Norm6BuffPara1" || param__Norm6BuffPara1_TYPE != "INT" )
				return false;
			string param__Norm7BuffPara1 = DataStream.DecodeString( );
			string param__Norm7BuffPara1_TYPE = DataStream.DecodeString( );
			if( param__Norm7BuffPara1 != "Norm7BuffPara1" || param__Norm7BuffPara1_TYPE != "INT" )
				return false;
			string param__Norm7BuffPara2 = DataStream.DecodeString( );
			string param__Norm7BuffPara2_TYPE = DataStream.DecodeString( );
			if( param__Norm7BuffPara2 != "Norm7BuffPara2" || param__Norm7BuffPara2_TYPE != "INT" )
				return false;
			string param__Norm7BuffPara3 = DataStream.DecodeString( );
			string param__Norm7BuffPara3_TYPE = DataStream.DecodeString( );
			if( param__Norm7BuffPara3 != "Norm7BuffPara3" || param__Norm7BuffPara3_TYPE != "INT" )
				return false;
			string param__Norm8BuffPara1 = DataStream.DecodeString( );
			string param__Norm8BuffPara1_TYPE = DataStream.DecodeString( );
			// Norm8 has only two Para entries in the expected list. A stream carrying a third
			// Norm8 value would put an unexpected name where Multi1BuffPara1 is expected and fail
			// there.
			if( param__Norm8BuffPara1 != "Norm8BuffPara1" || param__Norm8BuffPara1_TYPE != "INT" )
				return false;
			string param__Norm8BuffPara2 = DataStream.DecodeString( );
			string param__Norm8BuffPara2_TYPE = DataStream.DecodeString( );
			if( param__Norm8BuffPara2 != "Norm8BuffPara2" || param__Norm8BuffPara2_TYPE != "INT" )
				return false;
			string param__Multi1BuffPara1 = DataStream.DecodeString( );
			string param__Multi1BuffPara1_TYPE = DataStream.DecodeString( );
			if( param__Multi1BuffPara1 != "Multi1BuffPara1" || param__Multi1BuffPara1_TYPE != "INT" )
				return false;
			string param__Multi1BuffPara2 = DataStream.DecodeString( );
			string param__Multi1BuffPara2_TYPE = DataStream.DecodeString( );
			if( param__Multi1BuffPara2 != "Multi1BuffPara2" || param__Multi1BuffPara2_TYPE != "INT" )
				return false;
			string param__Multi1BuffPara3 = DataStream.DecodeString( );
			string param__Multi1BuffPara3_TYPE = DataStream.DecodeString( );
			if( param__Multi1BuffPara3 != "Multi1BuffPara3" || param__Multi1BuffPara3_TYPE != "INT" )
				return false;
			string param__Multi2BuffPara1 = DataStream.DecodeString( );
			string param__Multi2BuffPara1_TYPE = DataStream.DecodeString( );
			if( param__Multi2BuffPara1 != "Multi2BuffPara1" || param__Multi2BuffPara1_TYPE != "INT" )
				return false;
			string param__SearchNpcLvLimit = DataStream.DecodeString( );
			string param__SearchNpcLvLimit_TYPE = DataStream.DecodeString( );
			if( param__SearchNpcLvLimit != "SearchNpcLvLimit" || param__SearchNpcLvLimit_TYPE != "INT" )
				return false;
			string param__SearchNpcLvGap = DataStream.DecodeString( );
			string param__SearchNpcLvGap_TYPE = DataStream.DecodeString( );
			if( param__SearchNpcLvGap != "SearchNpcLvGap" || param__SearchNpcLvGap_TYPE != "INT" )
				return false;
			string param__WalkNpcFixedLvAboveGap = DataStream.DecodeString( );
			string param__WalkNpcFixedLvAboveGap_TYPE = DataStream.DecodeString( );
			if( param__WalkNpcFixedLvAboveGap != "WalkNpcFixedLvAboveGap" || param__WalkNpcFixedLvAboveGap_TYPE != "INT" )
				return false;
			string param__WalkNpcFixedLvBlowGap = DataStream.DecodeString( );
			string param__WalkNpcFixedLvBlowGap_TYPE = DataStream.DecodeString( );
			if( param__WalkNpcFixedLvBlowGap != "WalkNpcFixedLvBlowGap" || param__WalkNpcFixedLvBlowGap_TYPE != "INT" )
				return false;
			string param__WalkNpcFixedLvCount = DataStream.DecodeString( );
			string param__WalkNpcFixedLvCount_TYPE = DataStream.DecodeString( );
			if( param__WalkNpcFixedLvCount != "WalkNpcFixedLvCount" || param__WalkNpcFixedLvCount_TYPE != "INT" )
				return false;
			string param__WalkNpcRandomLvCount = DataStream.DecodeString( );
			string param__WalkNpcRandomLvCount_TYPE = DataStream.DecodeString( );
			if( param__WalkNpcRandomLvCount != "WalkNpcRandomLvCount" || param__WalkNpcRandomLvCount_TYPE != "INT" )
				return false;
			string param__WalkNpcMaxCount = DataStream.DecodeString( );
			string param__WalkNpcMaxCount_TYPE = DataStream.DecodeString( );
			if( param__WalkNpcMaxCount != "WalkNpcMaxCount" || param__WalkNpcMaxCount_TYPE != "INT" )
				return false;
			string param__MyBraveDfeault = DataStream.DecodeString( );
			string param__MyBraveDfeault_TYPE = DataStream.DecodeString( );
			if( param__MyBraveDfeault != "MyBraveDfeault" || param__MyBraveDfeault_TYPE != "INT" )
				return false;
			string param__MyBraveMax = DataStream.DecodeString( );
			string param__MyBraveMax_TYPE = DataStream.DecodeString( );
			if( param__MyBraveMax != "MyBraveMax" || param__MyBraveMax_TYPE != "INT" )
				return false;
			string param__FriBraveDfeault = DataStream.DecodeString( );
			string param__FriBraveDfeault_TYPE = DataStream.DecodeString( );
			if( param__FriBraveDfeault != "FriBraveDfeault" || param__FriBraveDfeault_TYPE != "INT" )
				return false;
			string param__FriBraveMax = DataStream.DecodeString( );
			string param__FriBraveMax_TYPE = DataStream.DecodeString( );
			if( param__FriBraveMax != "FriBraveMax" || param__FriBraveMax_TYPE != "INT" )
				return false;
			string param__AdvRewardMorale1 = DataStream.DecodeString( );
			string param__AdvRewardMorale1_TYPE = DataStream.DecodeString( );
			if( param__AdvRewardMorale1 != "AdvRewardMorale1" || param__AdvRewardMorale1_TYPE != "INT" )
				return false;
			string param__AdvRewardMorale2 = DataStream.DecodeString( );
			string param__AdvRewardMorale2_TYPE = DataStream.DecodeString( );
			if( param__AdvRewardMorale2 != "AdvRewardMorale2" || param__AdvRewardMorale2_TYPE != "INT" )
				return false;
			string param__AdvRewardMorale3 = DataStream.DecodeString( );
			string param__AdvRewardMorale3_TYPE = DataStream.DecodeString( );
			if( param__AdvRewardMorale3 != "AdvRewardMorale3" || param__AdvRewardMorale3_TYPE != "INT" )
				return false;
			string param__AdvRewardMorale4 = DataStream.DecodeString( );
			string param__AdvRewardMorale4_TYPE = DataStream.DecodeString( );
			if( param__AdvRewardMorale4 != "AdvRewardMorale4" || param__AdvRewardMorale4_TYPE != "INT" )
				return false;
			string param__AdvRewardMorale5 = DataStream.DecodeString( );
			string param__AdvRewardMorale5_TYPE = DataStream.DecodeString( );
			if( param__AdvRewardMorale5 != "AdvRewardMorale5" || param__AdvRewardMorale5_TYPE != "INT" )
				return false;
			string param__SetNameCost = DataStream.DecodeString( );
			string param__SetNameCost_TYPE = DataStream.DecodeString( );
			if( param__SetNameCost != "SetNameCost" || param__SetNameCost_TYPE != "INT" )
				return false;
			string param__SetNameRange = DataStream.DecodeString( );
			string param__SetNameRange_TYPE = DataStream.DecodeString( );
			if( param__SetNameRange != "SetNameRange" || param__SetNameRange_TYPE != "INT" )
				return false;
			string param__MoneySymbol = DataStream.DecodeString( );
			string param__MoneySymbol_TYPE = DataStream.DecodeString( );
			// MoneySymbol is the first pair whose tag must be STRING. The tag is only compared
			// here and selects nothing at run time. It must still agree with the DecodeString call
			// used for this position in OnDeserialize.
			if( param__MoneySymbol != "MoneySymbol" || param__MoneySymbol_TYPE != "STRING" )
				return false;
			string param__LongPressIntervalTime = DataStream.DecodeString( );
			string param__LongPressIntervalTime_TYPE = DataStream.DecodeString( );
			// FLOAT tags start here and continue through BuyWeaponNPC_Time. A stream that declared
			// LongPressIntervalTime as INT would be rejected at this pair.
			if( param__LongPressIntervalTime != "LongPressIntervalTime" || param__LongPressIntervalTime_TYPE != "FLOAT" )
				return false;
			string param__WalkNPC01_Speed = DataStream.DecodeString( );
			string param__WalkNPC01_Speed_TYPE = DataStream.DecodeString( );
			if( param__WalkNPC01_Speed != "WalkNPC01_Speed" || param__WalkNPC01_Speed_TYPE != "FLOAT" )
				return false;
			string param__WalkNPC02_Speed = DataStream.DecodeString( );
			string param__WalkNPC02_Speed_TYPE = DataStream.DecodeString( );
			if( param__WalkNPC02_Speed != "WalkNPC02_Speed" || param__WalkNPC02_Speed_TYPE != "FLOAT" )
				return false;
			string param__WalkNPC03_Speed = DataStream.DecodeString( );
			string param__WalkNPC03_Speed_TYPE = DataStream.DecodeString( );
			if( param__WalkNPC03_Speed != "WalkNPC03_Speed" || param__WalkNPC03_Speed_TYPE != "FLOAT" )
				return false;
			string param__WalkNPC04_Speed = DataStream.DecodeString( );
			string param__WalkNPC04_Speed_TYPE = DataStream.DecodeString( );
			if( param__WalkNPC04_Speed != "WalkNPC04_Speed" || param__WalkNPC04_Speed_TYPE != "FLOAT" )
				return false;
			string param__WalkNPC01_Scale = DataStream.DecodeString( );
			string param__WalkNPC01_Scale_TYPE = DataStream.DecodeString( );
			if( param__WalkNPC01_Scale != "WalkNPC01_Scale" || param__WalkNPC01_Scale_TYPE != "FLOAT" )
				return false;
			string param__WalkNPC02_Scale = DataStream.DecodeString( );
			string param__WalkNPC02_Scale_TYPE = DataStream.DecodeString( );
			if( param__WalkNPC02_Scale != "WalkNPC02_Scale" || param__WalkNPC02_Scale_TYPE != "FLOAT" )
				return false;
			string param__WalkNPC03_Scale = DataStream.DecodeString( );
			string param__WalkNPC03_Scale_TYPE = DataStream.DecodeString( );
			if( param__WalkNPC03_Scale != "WalkNPC03_Scale" || param__WalkNPC03_Scale_TYPE != "FLOAT" )
				return false;
			string param__WalkNPC04_Scale = DataStream.DecodeString( );
			string param__WalkNPC04_Scale_TYPE = DataStream.DecodeString( );
			if( param__WalkNPC04_Scale != "WalkNPC04_Scale" || param__WalkNPC04_Scale_TYPE != "FLOAT" )
				return false;
			string param__WalkNPC01_YPosition = DataStream.DecodeString( );
			string param__WalkNPC01_YPosition_TYPE = DataStream.DecodeString( );
			if( param__WalkNPC01_YPosition != "WalkNPC01_YPosition" || param__WalkNPC01_YPosition_TYPE != "FLOAT" )
				return false;
			string param__WalkNPC02_YPosition = DataStream.DecodeString( );
			string param__WalkNPC02_YPosition_TYPE = DataStream.DecodeString( );
			if( param__WalkNPC02_YPosition != "WalkNPC02_YPosition" || param__WalkNPC02_YPosition_TYPE != "FLOAT" )
				return false;
			string param__WalkNPC03_YPosition = DataStream.DecodeString( );
			string param__WalkNPC03_YPosition_TYPE = DataStream.DecodeString( );
			if( param__WalkNPC03_YPosition != "WalkNPC03_YPosition" || param__WalkNPC03_YPosition_TYPE != "FLOAT" )
				return false;
			string param__WalkNPC04_YPosition = DataStream.DecodeString( );
			string param__WalkNPC04_YPosition_TYPE = DataStream.DecodeString( );
			if( param__WalkNPC04_YPosition != "WalkNPC04_YPosition" || param__WalkNPC04_YPosition_TYPE != "FLOAT" )
				return false;
			string param__BuyWeaponNPC_Time = DataStream.DecodeString( );
			string param__BuyWeaponNPC_Time_TYPE = DataStream.DecodeString( );
			if( param__BuyWeaponNPC_Time != "BuyWeaponNPC_Time" || param__BuyWeaponNPC_Time_TYPE != "FLOAT" )
				return false;
			string param__HPFullPayID = DataStream.DecodeString( );
			string param__HPFullPayID_TYPE = DataStream.DecodeString( );
			// The tag returns to INT at HPFullPayID. Tags change per field, so these literals are
			// the only place that records which decoder each position needs.
			if( param__HPFullPayID != "HPFullPayID" || param__HPFullPayID_TYPE != "INT" )
				return false;
			string param__HPFullPayNum = DataStream.DecodeString( );
			string param__HPFullPayNum_TYPE = DataStream.DecodeString( );
			if( param__HPFullPayNum != "HPFullPayNum" || param__HPFullPayNum_TYPE != "INT" )
				return false;
			string param__CardNumAdd = DataStream.DecodeString( );
			string param__CardNumAdd_TYPE = DataStream.DecodeString( );
			if( param__CardNumAdd != "CardNumAdd" || param__CardNumAdd_TYPE != "INT" )
				return false;
			string param__FriendNumAdd = DataStream.DecodeString( );
			string param__FriendNumAdd_TYPE = DataStream.DecodeString( );
			if( param__FriendNumAdd != "FriendNumAdd" || param__FriendNumAdd_TYPE != "INT" )
				return false;
			string param__CardRaceNumAdd = DataStream.DecodeString( );
			string param__CardRaceNumAdd_TYPE = DataStream.DecodeString( );
			if( param__CardRaceNumAdd != "CardRaceNumAdd" || param__CardRaceNumAdd_TYPE != "INT" )
				return false;
			string param__TeamBaseCost = DataStream.DecodeString( );
			string param__TeamBaseCost_TYPE = DataStream.DecodeString( );
			if( param__TeamBaseCost != "TeamBaseCost" || param__TeamBaseCost_TYPE != "INT" )
				return false;
			string param__LvToExtraCost = DataStream.DecodeString( );
			string param__LvToExtraCost_TYPE = DataStream.DecodeString( );
			if( param__LvToExtraCost != "LvToExtraCost" || param__LvToExtraCost_TYPE != "INT" )
				return false;
			string param__LvBuyTeamCost = DataStream.DecodeString( );
			string param__LvBuyTeamCost_TYPE = DataStream.DecodeString( );
			if( param__LvBuyTeamCost != "LvBuyTeamCost" || param__LvBuyTeamCost_TYPE != "INT" )
				return false;
			string param__FeedSameNpcType = DataStream.DecodeString( );
			string param__FeedSameNpcType_TYPE = DataStream.DecodeString( );
			if( param__FeedSameNpcType != "FeedSameNpcType" || param__FeedSameNpcType_TYPE != "INT" )
				return false;
			string param__FeedStatProbability = DataStream.DecodeString( );
			string param__FeedStatProbability_TYPE = DataStream.DecodeString( );
			// FeedStatProbability and FedStatAdd are the second and third STRING pairs and are
			// checked back to back.
			if( param__FeedStatProbability != "FeedStatProbability" || param__FeedStatProbability_TYPE != "STRING" )
				return false;
			string param__FedStatAdd = DataStream.DecodeString( );
			string param__FedStatAdd_TYPE = DataStream.DecodeString( );
			if( param__FedStatAdd != "FedStatAdd" || param__FedStatAdd_TYPE != "STRING" )
				return false;
			string param__PassSkillNum = DataStream.DecodeString( );
			string param__PassSkillNum_TYPE = DataStream.DecodeString( );
			if( param__PassSkillNum != "PassSkillNum" || param__PassSkillNum_TYPE != "INT" )
				return false;
			string param__SameSkillGive1 = DataStream.DecodeString( );
			string param__SameSkillGive1_TYPE = DataStream.DecodeString( );
			if( param__SameSkillGive1 != "SameSkillGive1" || param__SameSkillGive1_TYPE != "INT" )
				return false;
			string param__SameSkillGive2 = DataStream.DecodeString( );
			string param__SameSkillGive2_TYPE = DataStream.DecodeString( );
			if( param__SameSkillGive2 != "SameSkillGive2" || param__SameSkillGive2_TYPE != "INT" )
				return false;
			string param__SameSkillGive3 = DataStream.DecodeString( );
			string param__SameSkillGive3_TYPE = DataStream.DecodeString( );
			if( param__SameSkillGive3 != "SameSkillGive3" || param__SameSkillGive3_TYPE != "INT" )
				return false;
			string param__OpenLobbyLvLimit = DataStream.DecodeString( );
			string param__OpenLobbyLvLimit_TYPE = DataStream.DecodeString( );
			if( param__OpenLobbyLvLimit != "OpenLobbyLvLimit" || param__OpenLobbyLvLimit_TYPE != "INT" )
				return false;
			string param__BuyTeamCostItem = DataStream.DecodeString( );
			string param__BuyTeamCostItem_TYPE = DataStream.DecodeString( );
			if( param__BuyTeamCostItem != "BuyTeamCostItem" || param__BuyTeamCostItem_TYPE != "INT" )
				return false;
			string param__BuyTeamCostItemNum = DataStream.DecodeString( );
			string param__BuyTeamCostItemNum_TYPE = DataStream.DecodeString( );
			if( param__BuyTeamCostItemNum != "BuyTeamCostItemNum" || param__BuyTeamCostItemNum_TYPE != "INT" )
				return false;
			string param__SkillFightValUser = DataStream.DecodeString( );
			string param__SkillFightValUser_TYPE = DataStream.DecodeString( );
			if( param__SkillFightValUser != "SkillFightValUser" || param__SkillFightValUser_TYPE != "INT" )
				return false;
			string param__SkillFightValMob = DataStream.DecodeString( );
			string param__SkillFightValMob_TYPE = DataStream.DecodeString( );
			if( param__SkillFightValMob != "SkillFightValMob" || param__SkillFightValMob_TYPE != "INT" )
				return false;
			string param__SkillFightValBoss = DataStream.DecodeString( );
			string param__SkillFightValBoss_TYPE = DataStream.DecodeString( );
			if( param__SkillFightValBoss != "SkillFightValBoss" || param__SkillFightValBoss_TYPE != "INT" )
				return false;
			string param__SkillFightValWin = DataStream.DecodeString( );
			string param__SkillFightValWin_TYPE = DataStream.DecodeString( );
			if( param__SkillFightValWin != "SkillFightValWin" || param__SkillFightValWin_TYPE != "INT" )
				return false;
			string param__SkillFightValLose = DataStream.DecodeString( );
			string param__SkillFightValLose_TYPE = DataStream.DecodeString( );
			if( param__SkillFightValLose != "SkillFightValLose" || param__SkillFightValLose_TYPE != "INT" )
				return false;
			string param__PlayerDefaultCardRaceCount = DataStream.DecodeString( );
			string param__PlayerDefaultCardRaceCount_TYPE = DataStream.DecodeString( );
			// PlayerDefaultCardRaceCount is checked here, well after the other PlayerDefault
			// fields. Its position in the stream, not its name prefix, decides where it belongs.
			if( param__PlayerDefaultCardRaceCount != "PlayerDefaultCardRaceCount" || param__PlayerDefaultCardRaceCount_TYPE != "INT" )
				return false;
			string param__SpriteBraveLimit = DataStream.DecodeString( );
			string param__SpriteBraveLimit_TYPE = DataStream.DecodeString( );
			if( param__SpriteBraveLimit != "SpriteBraveLimit" || param__SpriteBraveLimit_TYPE != "INT" )
				return false;
			string param__RecruitBaseButton01 = DataStream.DecodeString( );
			string param__RecruitBaseButton01_TYPE = DataStream.DecodeString( );
			if( param__RecruitBaseButton01 != "RecruitBaseButton01" || param__RecruitBaseButton01_TYPE != "INT" )
				return false;
			string param__RecruitBaseButton02 = DataStream.DecodeString( );
			string param__RecruitBaseButton02_TYPE = DataStream.DecodeString( );
			if( param__RecruitBaseButton02 != "RecruitBaseButton02" || param__RecruitBaseButton02_TYPE != "INT" )
				return false;
			string param__RecruitClassicButton01 = DataStream.DecodeString( );
			string param__RecruitClassicButton01_TYPE = DataStream.DecodeString( );
			if( param__RecruitClassicButton01 != "RecruitClassicButton01" || param__RecruitClassicButton01_TYPE != "INT" )
				return false;
			string param__RecruitClassicButton02 = DataStream.DecodeString( );
			string param__RecruitClassicButton02_TYPE = DataStream.DecodeString( );
			if( param__RecruitClassicButton02 != "RecruitClassicButton02" || param__RecruitClassicButton02_TYPE != "INT" )
				return false;
			string param__RecruitRayalButton01 = DataStream.DecodeString( );
			string param__RecruitRayalButton01_TYPE = DataStream.DecodeString( );
			if( param__RecruitRayalButton01 != "RecruitRayalButton01" || param__RecruitRayalButton01_TYPE != "INT" )
				return false;
			string param__RecruitFreeBaseButton = DataStream.DecodeString( );
			string param__RecruitFreeBaseButton_TYPE = DataStream.DecodeString( );
			if( param__RecruitFreeBaseButton != "RecruitFreeBaseButton" || param__RecruitFreeBaseButton_TYPE != "INT" )
				return false;
			string param__MailMax = DataStream.DecodeString( );
			string param__MailMax_TYPE = DataStream.DecodeString( );
			if( param__MailMax != "MailMax" || param__MailMax_TYPE != "INT" )
				return false;
			string param__MailExpired = DataStream.DecodeString( );
			string param__MailExpired_TYPE = DataStream.DecodeString( );
			if( param__MailExpired != "MailExpired" || param__MailExpired_TYPE != "INT" )
				return false;
			string param__SocialMailMax = DataStream.DecodeString( );
			string param__SocialMailMax_TYPE = DataStream.DecodeString( );
			if( param__SocialMailMax != "SocialMailMax" || param__SocialMailMax_TYPE != "INT" )
				return false;
			string param__StartMissionType1 = DataStream.DecodeString( );
			string param__StartMissionType1_TYPE = DataStream.DecodeString( );
			if( param__StartMissionType1 != "StartMissionType1" || param__StartMissionType1_TYPE != "INT" )
				return false;
			string param__StartMissionType3 = DataStream.DecodeString( );
			string param__StartMissionType3_TYPE = DataStream.DecodeString( );
			if( param__StartMissionType3 != "StartMissionType3" || param__StartMissionType3_TYPE != "INT" )
				return false;
			string param__StartMissionType4 = DataStream.DecodeString( );
			string param__StartMissionType4_TYPE = DataStream.DecodeString( );
			if( param__StartMissionType4 != "StartMissionType4" || param__StartMissionType4_TYPE != "INT" )
				return false;
			string param__MissionLvOffsetType2 = DataStream.DecodeString( );
			string param__MissionLvOffsetType2_TYPE = DataStream.DecodeString( );
			if( param__MissionLvOffsetType2 != "MissionLvOffsetType2" || param__MissionLvOffsetType2_TYPE != "INT" )
				return false;
			string param__VisitGap = DataStream.DecodeString( );
			string param__VisitGap_TYPE = DataStream.DecodeString( );
			// VisitGap through DailyVistNum close the second INT run. The next pair switches to
			// FLOAT.
			if( param__VisitGap != "VisitGap" || param__VisitGap_TYPE != "INT" )
				return false;
			string param__InvitedRewardItem = DataStream.DecodeString( );
			string param__InvitedRewardItem_TYPE = DataStream.DecodeString( );
			if( param__InvitedRewardItem != "InvitedRewardItem" || param__InvitedRewardItem_TYPE != "INT" )
				return false;
			string param__InvitedRewardNum = DataStream.DecodeString( );
			string param__InvitedRewardNum_TYPE = DataStream.DecodeString( );
			if( param__InvitedRewardNum != "InvitedRewardNum" || param__InvitedRewardNum_TYPE != "INT" )
				return false;
			string param__FriendForgeCoinValue = DataStream.DecodeString( );
			string param__FriendForgeCoinValue_TYPE = DataStream.DecodeString( );
			if( param__FriendForgeCoinValue != "FriendForgeCoinValue" || param__FriendForgeCoinValue_TYPE != "INT" )
				return false;
			string param__FriendForgeExpValue = DataStream.DecodeString( );
			string param__FriendForgeExpValue_TYPE = DataStream.DecodeString( );
			if( param__FriendForgeExpValue != "FriendForgeExpValue" || param__FriendForgeExpValue_TYPE != "INT" )
				return false;
			string param__DailyVistNum = DataStream.DecodeString( );
			string param__DailyVistNum_TYPE = DataStream.DecodeString( );
			if( param__DailyVistNum != "DailyVistNum" || param__DailyVistNum_TYPE != "INT" )
				return false;
			string param__CardFrameSlideInOutDuration = DataStream.DecodeString( );
			string param__CardFrameSlideInOutDuration_TYPE = DataStream.DecodeString( );
			// Floats resume with CardFrameSlideInOutDuration and run unbroken to
			// WaitToBattleFinishStateDuration.
			if( param__CardFrameSlideInOutDuration != "CardFrameSlideInOutDuration" || param__CardFrameSlideInOutDuration_TYPE != "FLOAT" )
				return false;
			string param__CardSlideInOutDuration = DataStream.DecodeString( );
			string param__CardSlideInOutDuration_TYPE = DataStream.DecodeString( );
			if( param__CardSlideInOutDuration != "CardSlideInOutDuration" || param__CardSlideInOutDuration_TYPE != "FLOAT" )
				return false;
			string param__BraveInOutDuration = DataStream.DecodeString( );
			string param__BraveInOutDuration_TYPE = DataStream.DecodeString( );
			if( param__BraveInOutDuration != "BraveInOutDuration" || param__BraveInOutDuration_TYPE != "FLOAT" )
				return false;
			string param__ShowReadyDuration = DataStream.DecodeString( );
			string param__ShowReadyDuration_TYPE = DataStream.DecodeString( );
			if( param__ShowReadyDuration != "ShowReadyDuration" || param__ShowReadyDuration_TYPE != "FLOAT" )
				return false;
			string param__WaitReadyToGoDuration = DataStream.DecodeString( );
			string param__WaitReadyToGoDuration_TYPE = DataStream.DecodeString( );
			if( param__WaitReadyToGoDuration != "WaitReadyToGoDuration" || param__WaitReadyToGoDuration_TYPE != "FLOAT" )
				return false;
			string param__ShowGoDuration = DataStream.DecodeString( );
			string param__ShowGoDuration_TYPE = DataStream.DecodeString( );
			if( param__ShowGoDuration != "ShowGoDuration" || param__ShowGoDuration_TYPE != "FLOAT" )
				return false;
			string param__WaitVistoryDuration = DataStream.DecodeString( );
			string param__WaitVistoryDuration_TYPE = DataStream.DecodeString( );
			if( param__WaitVistoryDuration != "WaitVistoryDuration" || param__WaitVistoryDuration_TYPE != "FLOAT" )
				return false;
			string param__VistoryFadeoutDuration = DataStream.DecodeString( );
			string param__VistoryFadeoutDuration_TYPE = DataStream.DecodeString( );
			if( param__VistoryFadeoutDuration != "VistoryFadeoutDuration" || param__VistoryFadeoutDuration_TYPE != "FLOAT" )
				return false;
			string param__WaitATKSoundDuration = DataStream.DecodeString( );
			string param__WaitATKSoundDuration_TYPE = DataStream.DecodeString( );
			if( param__WaitATKSoundDuration != "WaitATKSoundDuration" || param__WaitATKSoundDuration_TYPE != "FLOAT" )
				return false;
			string param__WaitBraveInSoundDuration = DataStream.DecodeString( );
			string param__WaitBraveInSoundDuration_TYPE = DataStream.DecodeString( );
			if( param__WaitBraveInSoundDuration != "WaitBraveInSoundDuration" || param__WaitBraveInSoundDuration_TYPE != "FLOAT" )
				return false;
			string param__WaitBraveOutSoundDuration = DataStream.DecodeString( );
			string param__WaitBraveOutSoundDuration_TYPE = DataStream.DecodeString( );
			if( param__WaitBraveOutSoundDuration != "WaitBraveOutSoundDuration" || param__WaitBraveOutSoundDuration_TYPE != "FLOAT" )
				return false;
			string param__WaitVSInOutSoundDuration = DataStream.DecodeString( );
			string param__WaitVSInOutSoundDuration_TYPE = DataStream.DecodeString( );
			if( param__WaitVSInOutSoundDuration != "WaitVSInOutSoundDuration" || param__WaitVSInOutSoundDuration_TYPE != "FLOAT" )
				return false;
			string param__WaitLoadingStateDuration = DataStream.DecodeString( );
			string param__WaitLoadingStateDuration_TYPE = DataStream.DecodeString( );
			if( param__WaitLoadingStateDuration != "WaitLoadingStateDuration" || param__WaitLoadingStateDuration_TYPE != "FLOAT" )
				return false;
			string param__WaitToReadyGoStateDuration = DataStream.DecodeString( );
			string param__WaitToReadyGoStateDuration_TYPE = DataStream.DecodeString( );
			if( param__WaitToReadyGoStateDuration != "WaitToReadyGoStateDuration" || param__WaitToReadyGoStateDuration_TYPE != "FLOAT" )
				return false;
			string param__WaitToMultiTargetSkillFramePlayState = DataStream.DecodeString( );
			string param__WaitToMultiTargetSkillFramePlayState_TYPE = DataStream.DecodeString( );
			// The expected name here has no Duration suffix, and the stream must carry the same
			// name for this pair to pass.
			if( param__WaitToMultiTargetSkillFramePlayState != "WaitToMultiTargetSkillFramePlayState" || param__WaitToMultiTargetSkillFramePlayState_TYPE != "FLOAT" )
				return false;
			string param__WaitToBattleWaveIntroStateDuration = DataStream.DecodeString( );
			string param__WaitToBattleWaveIntroStateDuration_TYPE = DataStream.DecodeString( );
			if( param__WaitToBattleWaveIntroStateDuration != "WaitToBattleWaveIntroStateDuration" || param__WaitToBattleWaveIntroStateDuration_TYPE != "FLOAT" )
				return false;
			string param__WaitToBattleBraveSlideOutStateStateDuration = DataStream.DecodeString( );
			string param__WaitToBattleBraveSlideOutStateStateDuration_TYPE = DataStream.DecodeString( );
			if( param__WaitToBattleBraveSlideOutStateStateDuration != "WaitToBattleBraveSlideOutStateStateDuration" || param__WaitToBattleBraveSlideOutStateStateDuration_TYPE != "FLOAT" )
				return false;
			string param__WaitToBattleBraveSlideInStateStateDuration = DataStream.DecodeString( );
			string param__WaitToBattleBraveSlideInStateStateDuration_TYPE = DataStream.DecodeString( );
			if( param__WaitToBattleBraveSlideInStateStateDuration != "WaitToBattleBraveSlideInStateStateDuration" || param__WaitToBattleBraveSlideInStateStateDuration_TYPE != "FLOAT" )
				return false;
			string param__WaitToWeaponEffectStateDuration = DataStream.DecodeString( );
			string param__WaitToWeaponEffectStateDuration_TYPE = DataStream.DecodeString( );
			if( param__WaitToWeaponEffectStateDuration != "WaitToWeaponEffectStateDuration" || param__WaitToWeaponEffectStateDuration_TYPE != "FLOAT" )
				return false;
			string param__WaitToBattleShowResultStateDuration = DataStream.DecodeString( );
			string param__WaitToBattleShowResultStateDuration_TYPE = DataStream.DecodeString( );
			if( param__WaitToBattleShowResultStateDuration != "WaitToBattleShowResultStateDuration" || param__WaitToBattleShowResultStateDuration_TYPE != "FLOAT" )
				return false;
			string param__WaitToBattleFinishStateDuration = DataStream.DecodeString( );
			string param__WaitToBattleFinishStateDuration_TYPE = DataStream.DecodeString( );
			if( param__WaitToBattleFinishStateDuration != "WaitToBattleFinishStateDuration" || param__WaitToBattleFinishStateDuration_TYPE != "FLOAT" )
				return false;
			string param__FeedPicLink = DataStream.DecodeString( );
			string param__FeedPicLink_TYPE = DataStream.DecodeString( );
			// FeedPicLink is the last STRING pair. After it, only two INT pairs remain.
			if( param__FeedPicLink != "FeedPicLink" || param__FeedPicLink_TYPE != "STRING" )
				return false;
			string param__BindingRewardID = DataStream.DecodeString( );
			string param__BindingRewardID_TYPE = DataStream.DecodeString( );
			if( param__BindingRewardID != "BindingRewardID" || param__BindingRewardID_TYPE != "INT" )
				return false;
			string param__BindingRewardNUM = DataStream.DecodeString( );
			string param__BindingRewardNUM_TYPE = DataStream.DecodeString( );
			// This is the last pair checked. The method reads nothing after BindingRewardNUM, so
			// extra trailing columns in the stream are left unread and do not cause a false
			// result.
			if( param__BindingRewardNUM != "BindingRewardNUM" || param__BindingRewardNUM_TYPE != "INT" )
				return false;
			//params Verify End
			return true;
		}

		/// <summary>
		/// Reads one row's values with no names or tags, one decoder call per property, in the
		/// order OnVerifyHeader checks them. The stream carries positions only, so a swapped or
		/// missing line here shifts every later value into the wrong property or the wrong decoder.
		/// It assigns each property as it goes and returns true after the last read, applying no
		/// check to any value. Behaviour on a short stream is left to MemoryStreamDecoder.
		/// </summary>
		public override bool OnDeserialize( MemoryStreamDecoder DataStream )
		{

			//params Deserialize Start
			Index = DataStream.DecodeUInt( );
			// Index was just read with DecodeUInt to match its NUM tag. From BaseHP on, INT fields
			// use DecodeInt until MoneySymbol.
			BaseHP = DataStream.DecodeInt( );
			BaseLvToHP = DataStream.DecodeInt( );
			HpRecover = DataStream.DecodeInt( );
			PlayerDefaultHP = DataStream.DecodeInt( );
			PlayerDefaultCoin = DataStream.DecodeInt( );
			PlayerDefaultGold = DataStream.DecodeInt( );
			PlayerDefaultBuilding = DataStream.DecodeInt( );
			PlayerDefaultIron = DataStream.DecodeInt( );
			PlayerDefaultHammer = DataStream.DecodeInt( );
			PlayerDefaultWeaponRank = DataStream.DecodeInt( );
			PlayerDefaultMaterial1 = DataStream.DecodeInt( );
			// Item and count alternate here exactly as in the header: Material1, MaterialNum1,
			// Material2, and so on.
			PlayerDefaultMaterialNum1 = DataStream.DecodeInt( );
			PlayerDefaultMaterial2 = DataStream.DecodeInt( );
			PlayerDefaultMaterialNum2 = DataStream.DecodeInt( );
			PlayerDefaultMaterial3 = DataStream.DecodeInt( );
			PlayerDefaultMaterialNum3 = DataStream.DecodeInt( );
			PlayerDefaultMaterial4 = DataStream.DecodeInt( );
			PlayerDefaultMaterialNum4 = DataStream.DecodeInt( );
			PlayerDefaultMaterial5 = DataStream.DecodeInt( );
			PlayerDefaultMaterialNum5 = DataStream.DecodeInt( );
			PlayerDefaultCard1 = DataStream.DecodeInt( );
			PlayerDefaultCard2 = DataStream.DecodeInt( );
			// The buff groups are read Norm1 to Norm8, then Multi1 and Multi2, with each group's
			// Para values in numeric order. This matches the uneven counts checked in the header.
			Norm1BuffPara1 = DataStream.DecodeInt( );
			Norm2BuffPara1 = DataStream.DecodeInt( );
			Norm3BuffPara1 = DataStream.DecodeInt( );
			Norm4BuffPara1 = DataStream.DecodeInt( );
			Norm5BuffPara1 = DataStream.DecodeInt( );
			Norm6BuffPara1 = DataStream.DecodeInt( );
			Norm7BuffPara1 = DataStream.DecodeInt( );
			Norm7BuffPara2 = DataStream.DecodeInt( );
			Norm7BuffPara3 = DataStream.DecodeInt( );
			Norm8BuffPara1 = DataStream.DecodeInt( );
			Norm8BuffPara2 = DataStream.DecodeInt( );
			Multi1BuffPara1 = DataStream.DecodeInt( );
			Multi1BuffPara2 = DataStream.DecodeInt( );
			Multi1BuffPara3 = DataStream.DecodeInt( );
			Multi2BuffPara1 = DataStream.DecodeInt( );
			SearchNpcLvLimit = DataStream.DecodeInt( );
			SearchNpcLvGap = DataStream.DecodeInt( );
			WalkNpcFixedLvAboveGap = DataStream.DecodeInt( );
			WalkNpcFixedLvBlowGap = DataStream.DecodeInt( );
			WalkNpcFixedLvCount = DataStream.DecodeInt( );
			WalkNpcRandomLvCount = DataStream.DecodeInt( );
			WalkNpcMaxCount = DataStream.DecodeInt( );
			// The four default and maximum values are read mine first, then friend's, matching the
			// header order.
			MyBraveDfeault = DataStream.DecodeInt( );
			MyBraveMax = DataStream.DecodeInt( );
			FriBraveDfeault = DataStream.DecodeInt( );
			FriBraveMax = DataStream.DecodeInt( );
			AdvRewardMorale1 = DataStream.DecodeInt( );
			AdvRewardMorale2 = DataStream.DecodeInt( );
			AdvRewardMorale3 = DataStream.DecodeInt( );
			AdvRewardMorale4 = DataStream.DecodeInt( );
			AdvRewardMorale5 = DataStream.DecodeInt( );
			SetNameCost = DataStream.DecodeInt( );
			SetNameRange = DataStream.DecodeInt( );
			// MoneySymbol switches to DecodeString, mirroring the STRING tag checked for this
			// position. Each decoder call must mirror the tag for the same position.
			MoneySymbol = DataStream.DecodeString( );
			// Fourteen DecodeFloat calls follow, from LongPressIntervalTime to BuyWeaponNPC_Time,
			// in the speed, scale, then YPosition grouping.
			LongPressIntervalTime = DataStream.DecodeFloat( );
			WalkNPC01_Speed = DataStream.DecodeFloat( );
			WalkNPC02_Speed = DataStream.DecodeFloat( );
			WalkNPC03_Speed = DataStream.DecodeFloat( );
			WalkNPC04_Speed = DataStream.DecodeFloat( );
			WalkNPC01_Scale = DataStream.DecodeFloat( );
			WalkNPC02_Scale = DataStream.DecodeFloat( );
			WalkNPC03_Scale = DataStream.DecodeFloat( );
			WalkNPC04_Scale = DataStream.DecodeFloat( );
			WalkNPC01_YPosition = DataStream.DecodeFloat( );
			WalkNPC02_YPosition = DataStream.DecodeFloat( );
			WalkNPC03_YPosition = DataStream.DecodeFloat( );
			WalkNPC04_YPosition = DataStream.DecodeFloat( );
			BuyWeaponNPC_Time = DataStream.DecodeFloat( );
			// DecodeInt resumes at HPFullPayID, matching the header's switch back to INT.
			HPFullPayID = DataStream.DecodeInt( );
			HPFullPayNum = DataStream.DecodeInt( );
			CardNumAdd = DataStream.DecodeInt( );
			FriendNumAdd = DataStream.DecodeInt( );
			CardRaceNumAdd = DataStream.DecodeInt( );
			TeamBaseCost = DataStream.DecodeInt( );
			LvToExtraCost = DataStream.DecodeInt( );
			LvBuyTeamCost = DataStream.DecodeInt( );
			FeedSameNpcType = DataStream.DecodeInt( );
			// The two feed strings are read raw, and nothing parses them here.
			FeedStatProbability = DataStream.DecodeString( );
			FedStatAdd = DataStream.DecodeString( );
			// PassSkillNum begins the second long DecodeInt run, which ends at DailyVistNum.
			PassSkillNum = DataStream.DecodeInt( );
			SameSkillGive1 = DataStream.DecodeInt( );
			SameSkillGive2 = DataStream.DecodeInt( );
			SameSkillGive3 = DataStream.DecodeInt( );
			OpenLobbyLvLimit = DataStream.DecodeInt( );
			BuyTeamCostItem = DataStream.DecodeInt( );
			BuyTeamCostItemNum = DataStream.DecodeInt( );
			SkillFightValUser = DataStream.DecodeInt( );
			SkillFightValMob = DataStream.DecodeInt( );
			SkillFightValBoss = DataStream.DecodeInt( );
			SkillFightValWin = DataStream.DecodeInt( );
			SkillFightValLose = DataStream.DecodeInt( );
			// PlayerDefaultCardRaceCount is read at this late position, matching where the header
			// expects it rather than beside the other PlayerDefault fields.
			PlayerDefaultCardRaceCount = DataStream.DecodeInt( );
			SpriteBraveLimit = DataStream.DecodeInt( );
			RecruitBaseButton01 = DataStream.DecodeInt( );
			RecruitBaseButton02 = DataStream.DecodeInt( );
			RecruitClassicButton01 = DataStream.DecodeInt( );
			RecruitClassicButton02 = DataStream.DecodeInt( );
			RecruitRayalButton01 = DataStream.DecodeInt( );
			RecruitFreeBaseButton = DataStream.DecodeInt( );
			MailMax = DataStream.DecodeInt( );
			MailExpired = DataStream.DecodeInt( );
			SocialMailMax = DataStream.DecodeInt( );
			StartMissionType1 = DataStream.DecodeInt( );
			StartMissionType3 = DataStream.DecodeInt( );
			StartMissionType4 = DataStream.DecodeInt( );
			MissionLvOffsetType2 = DataStream.DecodeInt( );
			VisitGap = DataStream.DecodeInt( );
			InvitedRewardItem = DataStream.DecodeInt( );
			InvitedRewardNum = DataStream.DecodeInt( );
			FriendForgeCoinValue = DataStream.DecodeInt( );
			FriendForgeExpValue = DataStream.DecodeInt( );
			DailyVistNum = DataStream.DecodeInt( );
			// Twenty-one DecodeFloat calls follow, from CardFrameSlideInOutDuration to
			// WaitToBattleFinishStateDuration.
			CardFrameSlideInOutDuration = DataStream.DecodeFloat( );
			CardSlideInOutDuration = DataStream.DecodeFloat( );
			BraveInOutDuration = DataStream.DecodeFloat( );
			ShowReadyDuration = DataStream.DecodeFloat( );
			WaitReadyToGoDuration = DataStream.DecodeFloat( );
			ShowGoDuration = DataStream.DecodeFloat( );
			WaitVistoryDuration = DataStream.DecodeFloat( );
			VistoryFadeoutDuration = DataStream.DecodeFloat( );
			WaitATKSoundDuration = DataStream.DecodeFloat( );
			WaitBraveInSoundDuration = DataStream.DecodeFloat( );
			WaitBraveOutSoundDuration = DataStream.DecodeFloat( );
			WaitVSInOutSoundDuration = DataStream.DecodeFloat( );
			WaitLoadingStateDuration = DataStream.DecodeFloat( );
			WaitToReadyGoStateDuration = DataStream.DecodeFloat( );
			// This float is read like its neighbours. Its shorter name affects only the header
			// literal and JSON binding, not decoding.
			WaitToMultiTargetSkillFramePlayState = DataStream.DecodeFloat( );
			WaitToBattleWaveIntroStateDuration = DataStream.DecodeFloat( );
			WaitToBattleBraveSlideOutStateStateDuration = DataStream.DecodeFloat( );
			WaitToBattleBraveSlideInStateStateDuration = DataStream.DecodeFloat( );
			WaitToWeaponEffectStateDuration = DataStream.DecodeFloat( );
			WaitToBattleShowResultStateDuration = DataStream.DecodeFloat( );
			WaitToBattleFinishStateDuration = DataStream.DecodeFloat( );
			// FeedPicLink is the last DecodeString call.
			FeedPicLink = DataStream.DecodeString( );
			BindingRewardID = DataStream.DecodeInt( );
			// This is the final decoder call. The method reports true whatever values were decoded
			// into the fields.
			BindingRewardNUM = DataStream.DecodeInt( );
			//params Deserialize End
			return true;
		}

		/// <summary>
		/// Builds an empty Parameter: ints and Index are zero, floats 0, and the four strings null
		/// until OnDeserialize or JSON fills them. It uses no data from the current instance, so
		/// any instance, even an empty one, can serve as the factory.
		/// </summary>
		public override TableEntry CreateEntry ()
		{
			return new Parameter();
		}

		/// <summary>
		/// Builds a Parameter from JSON text with Newtonsoft.Json, binding JSON properties to the
		/// public properties by name. With default settings, unknown keys are ignored, name
		/// matching is case-insensitive, and missing keys leave defaults. Neither the header check
		/// nor OnDeserialize is involved, so fields may appear in any order.
		/// </summary>
		public override TableEntry CreateEntry(string Text, string Key)
		{
			// DeserializeObject returns null when Text is the JSON literal null, and the next line
			// then throws NullReferenceException. Malformed text makes Newtonsoft throw a
			// JsonException before that point.
			Parameter newItem = Newtonsoft.Json.JsonConvert.DeserializeObject<Parameter>(Text);
			// Index comes from Key, not from the JSON, so any Index inside Text is overwritten.
			// Example: Text {"Index":7,"BaseHP":100} with Key "3" gives Index 3 and BaseHP 100.
			// UInt32.Parse throws FormatException for "abc", OverflowException for "-1" or
			// "4294967296", and ArgumentNullException for null.
			newItem.Index = UInt32.Parse(Key);
			// The result is typed TableEntry but is the Parameter built above, so GetKey on it
			// returns the parsed key.
			return newItem;
		}
	};
}
