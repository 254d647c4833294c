/*
 * Defines five row types for data tables, each deriving from TableEntry and keyed by its ID. For
 * the binary form, OnVerifyHeader reads one string pair per property, a column name and a type
 * tag. It compares each pair with a hard-coded list, where "NUM" marks a uint and "STRING" a
 * string. OnDeserialize then reads one row's values through MemoryStreamDecoder in that same
 * column order, reading no names per row, so both methods and the stored data must agree exactly
 * on column order; adding, removing or moving a column means editing both methods together. For
 * the JSON form, CreateEntry(Text, Key) lets Json.NET fill properties by name and then replaces ID
 * with the parsed key.
 */
namespace EntityLibrary
{
	using System;

	using Peldevio;	

	using UnityEngine;
	using Newtonsoft.Json;
	
	//Template
	public class MaterialUpgradeConf : TableEntry {
		/// <summary>
		/// A binary row holds 14 uint columns and one string, BuffIDList, in the order checked
		/// below. Its size is 14 × 4 + 2 bytes plus the UTF-8 byte count of BuffIDList, so with a
		/// 5-byte BuffIDList a row takes 63 bytes.
		/// </summary>
		public uint ID { get; set; }
		public uint AttribIncreaseMin { get; set; }
		public uint AttribIncreaseMax { get; set; }
		public string BuffIDList { get; set; }
		public uint CostItemID1 { get; set; }
		public uint CostItemCount1 { get; set; }
		public uint CostItemID2 { get; set; }
		public uint CostItemCount2 { get; set; }
		public uint MaximunItemID { get; set; }
		public uint MaximunItemCount { get; set; }
		public uint MaximunBuffID { get; set; }
		public uint ReverseCostItemID1 { get; set; }
		public uint ReverseCostItemCount1 { get; set; }
		public uint InitialCostItemID1 { get; set; }
		public uint InitialCostItemCount1 { get; set; }
		/// <summary>
		/// The table key is ID; after CreateEntry(Text, Key) it equals the parsed key, not any ID
		/// written in the JSON.
		/// </summary>
		public override uint GetKey() {
			return ID;
		}
		/// <summary>
		/// Returns false at the first pair whose name or type differs, leaving the rest of the
		/// header unread in the stream; the comparison is exact and case-sensitive. Each pair costs
		/// two 2-byte length prefixes plus its text, so the pair "ID","NUM" takes 2+2+2+3 = 9
		/// bytes.
		/// </summary>
		public override bool OnVerifyHeader(Peldevio.MemoryStreamDecoder DataStream) {
			string name_ID = DataStream.DecodeString();
			string type_ID = DataStream.DecodeString();
			if( name_ID != "ID" || type_ID != "NUM" ){
				return false;
			}
			// The second pair must be AttribIncreaseMin; a header naming AttribIncreaseMax first
			// fails here even though both carry the same "NUM" tag.
			string name_AttribIncreaseMin = DataStream.DecodeString();
			string type_AttribIncreaseMin = DataStream.DecodeString();
			if( name_AttribIncreaseMin != "AttribIncreaseMin" || type_AttribIncreaseMin != "NUM" ){
				return false;
			}
			string name_AttribIncreaseMax = DataStream.DecodeString();
			string type_AttribIncreaseMax = DataStream.DecodeString();
			if( name_AttribIncreaseMax != "AttribIncreaseMax" || type_AttribIncreaseMax != "NUM" ){
				return false;
			}
			string name_BuffIDList = DataStream.DecodeString();
			string type_BuffIDList = DataStream.DecodeString();
			// BuffIDList is the only column of this row tagged "STRING", matching the single
			// DecodeString call in OnDeserialize.
			if( name_BuffIDList != "BuffIDList" || type_BuffIDList != "STRING" ){
				return false;
			}
			string name_CostItemID1 = DataStream.DecodeString();
			string type_CostItemID1 = DataStream.DecodeString();
			if( name_CostItemID1 != "CostItemID1" || type_CostItemID1 != "NUM" ){
				return false;
			}
			string name_CostItemCount1 = DataStream.DecodeString();
			string type_CostItemCount1 = DataStream.DecodeString();
			if( name_CostItemCount1 != "CostItemCount1" || type_CostItemCount1 != "NUM" ){
				return false;
			}
			string name_CostItemID2 = DataStream.DecodeString();
			string type_CostItemID2 = DataStream.DecodeString();
			if( name_CostItemID2 != "CostItemID2" || type_CostItemID2 != "NUM" ){
				return false;
			}
			string name_CostItemCount2 = DataStream.DecodeString();
			string type_CostItemCount2 = DataStream.DecodeString();
			if( name_CostItemCount2 != "CostItemCount2" || type_CostItemCount2 != "NUM" ){
				return false;
			}
			string name_MaximunItemID = DataStream.DecodeString();
			string type_MaximunItemID = DataStream.DecodeString();
			if( name_MaximunItemID != "MaximunItemID" || type_MaximunItemID != "NUM" ){
				return false;
			}
			string name_MaximunItemCount = DataStream.DecodeString();
			string type_MaximunItemCount = DataStream.DecodeString();
			if( name_MaximunItemCount != "MaximunItemCount" || type_MaximunItemCount != "NUM" ){
				return false;
			}
			string name_MaximunBuffID = DataStream.DecodeString();
			string type_MaximunBuffID = DataStream.DecodeString();
			if( name_MaximunBuffID != "MaximunBuffID" || type_MaximunBuffID != "NUM" ){
				return false;
			}
			string name_ReverseCostItemID1 = DataStream.DecodeString();
			string type_ReverseCostItemID1 = DataStream.DecodeString();
			if( name_ReverseCostItemID1 != "ReverseCostItemID1" || type_ReverseCostItemID1 != "NUM" ){
				return false;
			}
			string name_ReverseCostItemCount1 = DataStream.DecodeString();
			string type_ReverseCostItemCount1 = DataStream.DecodeString();
			if( name_ReverseCostItemCount1 != "ReverseCostItemCount1" || type_ReverseCostItemCount1 != "NUM" ){
				return false;
			}
			string name_InitialCostItemID1 = DataStream.DecodeString();
			string type_InitialCostItemID1 = DataStream.DecodeString();
			if( name_InitialCostItemID1 != "InitialCostItemID1" || type_InitialCostItemID1 != "NUM" ){
				return false;
			}
			string name_InitialCostItemCount1 = DataStream.DecodeString();
			string type_InitialCostItemCount1 = DataStream.DecodeString();
			if( name_InitialCostItemCount1 != "InitialCostItemCount1" || type_InitialCostItemCount1 != "NUM" ){
				return false;
			}
			// Reaching here means all 15 pairs matched in order; any further header pair would be
			// left in the stream for whatever reads next.
			return true;
		}
		/// <summary>
		/// Reads 15 values straight from the current stream position with no per-row check. This
		/// never returns false, so a decoding problem can only surface as an exception from the
		/// decoder.
		/// </summary>
		public override bool OnDeserialize(Peldevio.MemoryStreamDecoder DataStream) {
			ID = DataStream.DecodeUInt();
			 AttribIncreaseMin = DataStream.DecodeUInt();
			 AttribIncreaseMax = DataStream.DecodeUInt();
			 BuffIDList = DataStream.DecodeString();
			 CostItemID1 = DataStream.DecodeUInt();
			 CostItemCount1 = DataStream.DecodeUInt();
			 CostItemID2 = DataStream.DecodeUInt();
			 CostItemCount2 = DataStream.DecodeUInt();
			 MaximunItemID = DataStream.DecodeUInt();
			 MaximunItemCount = DataStream.DecodeUInt();
			 MaximunBuffID = DataStream.DecodeUInt();
			 ReverseCostItemID1 = DataStream.DecodeUInt();
			 ReverseCostItemCount1 = DataStream.DecodeUInt();
			 InitialCostItemID1 = DataStream.DecodeUInt();
			 InitialCostItemCount1 = DataStream.DecodeUInt();
			return true;
		}
		/// <summary>
		/// Returns a new instance with every uint at 0 and every string null; none of this
		/// instance's values are carried over.
		/// </summary>
		public override TableEntry CreateEntry() {
			return new MaterialUpgradeConf();
		}
		public override TableEntry CreateEntry( string Text, string Key )
		{
			// Json.NET matches JSON keys to the public properties, so a missing key leaves 0 or
			// null. A JSON literal null yields a null Entry, which makes the next line throw.
			MaterialUpgradeConf Entry = JsonConvert.DeserializeObject<MaterialUpgradeConf>( Text );
			// uint.Parse throws FormatException for a non-numeric key and OverflowException for
			// one outside 0 to 4294967295, such as "-1"; the key "42" sets ID to 42 whatever the
			// JSON held.
			Entry.ID = uint.Parse (Key);
			return Entry;
		}
	}//MaterialUpgradeConf
	
	//Template
	public class MissionPathTemplate : TableEntry {
		/// <summary>
		/// A binary row has 20 columns: 14 uints and 6 strings, Name through FinishTalk, which form
		/// one block after NextMission. A row therefore takes 56 + 12 = 68 bytes plus the UTF-8
		/// bytes of the six strings.
		/// </summary>
		public uint ID { get; set; }
		public uint Type { get; set; }
		public uint RequireLv { get; set; }
		public uint NextMission { get; set; }
		public string Name { get; set; }
		public string Pic { get; set; }
		public string LittlePic { get; set; }
		public string BeginTalk { get; set; }
		public string AcessTalk { get; set; }
		public string FinishTalk { get; set; }
		public uint MissionIdx1 { get; set; }
		public uint MissionIdx2 { get; set; }
		public uint MissionIdx3 { get; set; }
		public uint MissionIdx4 { get; set; }
		public uint RewardItem1 { get; set; }
		public uint RewardNum1 { get; set; }
		public uint RewardItem2 { get; set; }
		public uint RewardNum2 { get; set; }
		public uint RewardItem3 { get; set; }
		public uint RewardNum3 { get; set; }
		public override uint GetKey() {
			return ID;
		}
		/// <summary>
		/// Checks 20 name/type pairs. A header listing Name before NextMission, or tagging Pic as
		/// "NUM", fails here even though the values might otherwise decode.
		/// </summary>
		public override bool OnVerifyHeader(Peldevio.MemoryStreamDecoder DataStream) {
			string name_ID = DataStream.DecodeString();
			string type_ID = DataStream.DecodeString();
			if( name_ID != "ID" || type_ID != "NUM" ){
				return false;
			}
			string name_Type = DataStream.DecodeString();
			string type_Type = DataStream.DecodeString();
			if( name_Type != "Type" || type_Type != "NUM" ){
				return false;
			}
			string name_RequireLv = DataStream.DecodeString();
			string type_RequireLv = DataStream.DecodeString();
			if( name_RequireLv != "RequireLv" || type_RequireLv != "NUM" ){
				return false;
			}
			string name_NextMission = DataStream.DecodeString();
			string type_NextMission = DataStream.DecodeString();
			if( name_NextMission != "NextMission" || type_NextMission != "NUM" ){
				return false;
			}
			// From here six consecutive columns are tagged "STRING"; the first uint after them is
			// MissionIdx1.
			string name_Name = DataStream.DecodeString();
			string type_Name = DataStream.DecodeString();
			if( name_Name != "Name" || type_Name != "STRING" ){
				return false;
			}
			string name_Pic = DataStream.DecodeString();
			string type_Pic = DataStream.DecodeString();
			if( name_Pic != "Pic" || type_Pic != "STRING" ){
				return false;
			}
			string name_LittlePic = DataStream.DecodeString();
			string type_LittlePic = DataStream.DecodeString();
			if( name_LittlePic != "LittlePic" || type_LittlePic != "STRING" ){
				return false;
			}
			string name_BeginTalk = DataStream.DecodeString();
			string type_BeginTalk = DataStream.DecodeString();
			if( name_BeginTalk != "BeginTalk" || type_BeginTalk != "STRING" ){
				return false;
			}
			string name_AcessTalk = DataStream.DecodeString();
			string type_AcessTalk = DataStream.DecodeString();
			if( name_AcessTalk != "AcessTalk" || type_AcessTalk != "STRING" ){
				return false;
			}
			string name_FinishTalk = DataStream.DecodeString();
			string type_FinishTalk = DataStream.DecodeString();
			if( name_FinishTalk != "FinishTalk" || type_FinishTalk != "STRING" ){
				return false;
			}
			string name_MissionIdx1 = DataStream.DecodeString();
			string type_MissionIdx1 = DataStream.DecodeString();
			if( name_MissionIdx1 != "MissionIdx1" || type_MissionIdx1 != "NUM" ){
				return false;
			}
			string name_MissionIdx2 = DataStream.DecodeString();
			string type_MissionIdx2 = DataStream.DecodeString();
			if( name_MissionIdx2 != "MissionIdx2" || type_MissionIdx2 != "NUM" ){
				return false;
			}
			string name_MissionIdx3 = DataStream.DecodeString();
			string type_MissionIdx3 = DataStream.DecodeString();
			if( name_MissionIdx3 != "MissionIdx3" || type_MissionIdx3 != "NUM" ){
				return false;
			}
			string name_MissionIdx4 = DataStream.DecodeString();
			string type_MissionIdx4 = DataStream.DecodeString();
			if( name_MissionIdx4 != "MissionIdx4" || type_MissionIdx4 != "NUM" ){
				return false;
			}
			string name_RewardItem1 = DataStream.DecodeString();
			string type_RewardItem1 = DataStream.DecodeString();
			if( name_RewardItem1 != "RewardItem1" || type_RewardItem1 != "NUM" ){
				return false;
			}
			string name_RewardNum1 = DataStream.DecodeString();
			string type_RewardNum1 = DataStream.DecodeString();
			if( name_RewardNum1 != "RewardNum1" || type_RewardNum1 != "NUM" ){
				return false;
			}
			string name_RewardItem2 = DataStream.DecodeString();
			string type_RewardItem2 = DataStream.DecodeString();
			if( name_RewardItem2 != "RewardItem2" || type_RewardItem2 != "NUM" ){
				return false;
			}
			string name_RewardNum2 = DataStream.DecodeString();
			string type_RewardNum2 = DataStream.DecodeString();
			if( name_RewardNum2 != "RewardNum2" || type_RewardNum2 != "NUM" ){
				return false;
			}
			string name_RewardItem3 = DataStream.DecodeString();
			string type_RewardItem3 = DataStream.DecodeString();
			if( name_RewardItem3 != "RewardItem3" || type_RewardItem3 != "NUM" ){
				return false;
			}
			// After RewardNum3 the method stops reading, so the header must end exactly at the
			// 20th pair.
			string name_RewardNum3 = DataStream.DecodeString();
			string type_RewardNum3 = DataStream.DecodeString();
			if( name_RewardNum3 != "RewardNum3" || type_RewardNum3 != "NUM" ){
				return false;
			}
			return true;
		}
		/// <summary>
		/// Type, RequireLv and NextMission come before the strings, and the MissionIdx1–4 and
		/// RewardItem/RewardNum pairs come after, exactly as the header lists them. Swapping two
		/// DecodeUInt lines silently swaps their values with no error, since only the header
		/// carries names.
		/// </summary>
		public override bool OnDeserialize(Peldevio.MemoryStreamDecoder DataStream) {
			ID = DataStream.DecodeUInt();
			 Type = DataStream.DecodeUInt();
			 RequireLv = DataStream.DecodeUInt();
			 NextMission = DataStream.DecodeUInt();
			 // Each DecodeString consumes a 2-byte length and then that many bytes, so an empty
			 // text costs just the prefix and decodes to an empty string, not null.
			 Name = DataStream.DecodeString();
			 Pic = DataStream.DecodeString();
			 LittlePic = DataStream.DecodeString();
			 BeginTalk = DataStream.DecodeString();
			 AcessTalk = DataStream.DecodeString();
			 FinishTalk = DataStream.DecodeString();
			 MissionIdx1 = DataStream.DecodeUInt();
			 MissionIdx2 = DataStream.DecodeUInt();
			 MissionIdx3 = DataStream.DecodeUInt();
			 MissionIdx4 = DataStream.DecodeUInt();
			 RewardItem1 = DataStream.DecodeUInt();
			 RewardNum1 = DataStream.DecodeUInt();
			 RewardItem2 = DataStream.DecodeUInt();
			 RewardNum2 = DataStream.DecodeUInt();
			 RewardItem3 = DataStream.DecodeUInt();
			 RewardNum3 = DataStream.DecodeUInt();
			return true;
		}
		public override TableEntry CreateEntry() {
			return new MissionPathTemplate();
		}
		public override TableEntry CreateEntry( string Text, string Key )
		{
			// Keys are matched to the property names as spelled here, such as AcessTalk, and JSON
			// keys with no matching property are ignored under Json.NET's default settings.
			MissionPathTemplate Entry = JsonConvert.DeserializeObject<MissionPathTemplate>( Text );
			// ID comes only from Key, so the JSON object itself can omit an ID field entirely.
			Entry.ID = uint.Parse (Key);
			return Entry;
		}
	}//MissionPathTemplate
	
	//Template
	public class NPCMoraleConfigTemplate : TableEntry {
		/// <summary>
		/// All 14 columns are uints, so each binary row is a fixed 4 × 14 = 56 bytes whatever its
		/// contents.
		/// </summary>
		public uint ID { get; set; }
		public uint BeginLv { get; set; }
		public uint EndLv { get; set; }
		public uint DefaultMorale { get; set; }
		public uint State1Begin { get; set; }
		public uint State1End { get; set; }
		public uint State2Begin { get; set; }
		public uint State2End { get; set; }
		public uint State3Begin { get; set; }
		public uint State3End { get; set; }
		public uint State4Begin { get; set; }
		public uint State4End { get; set; }
		public uint State5Begin { get; set; }
		public uint State5End { get; set; }
		public override uint GetKey() {
			return ID;
		}
		/// <summary>
		/// All 14 header pairs must carry the "NUM" tag; a "STRING" tag on any of them rejects the
		/// header.
		/// </summary>
		public override bool OnVerifyHeader(Peldevio.MemoryStreamDecoder DataStream) {
			string name_ID = DataStream.DecodeString();
			string type_ID = DataStream.DecodeString();
			if( name_ID != "ID" || type_ID != "NUM" ){
				return false;
			}
			string name_BeginLv = DataStream.DecodeString();
			string type_BeginLv = DataStream.DecodeString();
			if( name_BeginLv != "BeginLv" || type_BeginLv != "NUM" ){
				return false;
			}
			string name_EndLv = DataStream.DecodeString();
			string type_EndLv = DataStream.DecodeString();
			if( name_EndLv != "EndLv" || type_EndLv != "NUM" ){
				return false;
			}
			string name_DefaultMorale = DataStream.DecodeString();
			string type_DefaultMorale = DataStream.DecodeString();
			if( name_DefaultMorale != "DefaultMorale" || type_DefaultMorale != "NUM" ){
				return false;
			}
			// The five state ranges follow as Begin/End pairs, State1Begin then State1End and so
			// on to State5End. Values are stored as read, with no check that a Begin is at most
			// its End or that a range lies within BeginLv to EndLv.
			string name_State1Begin = DataStream.DecodeString();
			string type_State1Begin = DataStream.DecodeString();
			if( name_State1Begin != "State1Begin" || type_State1Begin != "NUM" ){
				return false;
			}
			string name_State1End = DataStream.DecodeString();
			string type_State1End = DataStream.DecodeString();
			if( name_State1End != "State1End" || type_State1End != "NUM" ){
				return false;
			}
			string name_State2Begin = DataStream.DecodeString();
			string type_State2Begin = DataStream.DecodeString();
			if( name_State2Begin != "State2Begin" || type_State2Begin != "NUM" ){
				return false;
			}
			string name_State2End = DataStream.DecodeString();
			string type_State2End = DataStream.DecodeString();
			if( name_State2End != "State2End" || type_State2End != "NUM" ){
				return false;
			}
			string name_State3Begin = DataStream.DecodeString();
			string type_State3Begin = DataStream.DecodeString();
			if( name_State3Begin != "State3Begin" || type_State3Begin != "NUM" ){
				return false;
			}
			string name_State3End = DataStream.DecodeString();
			string type_State3End = DataStream.DecodeString();
			if( name_State3End != "State3End" || type_State3End != "NUM" ){
				return false;
			}
			string name_State4Begin = DataStream.DecodeString();
			string type_State4Begin = DataStream.DecodeString();
			if( name_State4Begin != "State4Begin" || type_State4Begin != "NUM" ){
				return false;
			}
			string name_State4End = DataStream.DecodeString();
			string type_State4End = DataStream.DecodeString();
			if( name_State4End != "State4End" || type_State4End != "NUM" ){
				return false;
			}
			string name_State5Begin = DataStream.DecodeString();
			string type_State5Begin = DataStream.DecodeString();
			if( name_State5Begin != "State5Begin" || type_State5Begin != "NUM" ){
				return false;
			}
			string name_State5End = DataStream.DecodeString();
			string type_State5End = DataStream.DecodeString();
			if( name_State5End != "State5End" || type_State5End != "NUM" ){
				return false;
			}
			return true;
		}
		/// <summary>
		/// Reads 14 consecutive 4-byte little-endian values. Because every column shares the "NUM"
		/// tag, only the name checks in OnVerifyHeader catch a reordered column.
		/// </summary>
		public override bool OnDeserialize(Peldevio.MemoryStreamDecoder DataStream) {
			ID = DataStream.DecodeUInt();
			 BeginLv = DataStream.DecodeUInt();
			 EndLv = DataStream.DecodeUInt();
			 DefaultMorale = DataStream.DecodeUInt();
			 State1Begin = DataStream.DecodeUInt();
			 State1End = DataStream.DecodeUInt();
			 State2Begin = DataStream.DecodeUInt();
			 State2End = DataStream.DecodeUInt();
			 State3Begin = DataStream.DecodeUInt();
			 State3End = DataStream.DecodeUInt();
			 State4Begin = DataStream.DecodeUInt();
			 State4End = DataStream.DecodeUInt();
			 State5Begin = DataStream.DecodeUInt();
			 State5End = DataStream.DecodeUInt();
			return true;
		}
		public override TableEntry CreateEntry() {
			return new NPCMoraleConfigTemplate();
		}
		public override TableEntry CreateEntry( string Text, string Key )
		{
			// Unlike the binary path, JSON entries need no column order; only the property names
			// matter.
			NPCMoraleConfigTemplate Entry = JsonConvert.DeserializeObject<NPCMoraleConfigTemplate>( Text );
			Entry.ID = uint.Parse (Key);
			return Entry;
		}
	}//NPCMoraleConfigTemplate
	
	//Template
	public class NPCTalkTemplate : TableEntry {
		/// <summary>
		/// Apart from the uint ID, all 14 columns are strings. A binary row is therefore 4 + 14 × 2
		/// = 32 bytes plus the UTF-8 text, and a row with every string empty takes exactly 32
		/// bytes.
		/// </summary>
		public uint ID { get; set; }
		public string OrderTalk { get; set; }
		public string OrderTalkPic { get; set; }
		public string OrderRefuse { get; set; }
		public string OrderRefusePic { get; set; }
		public string OrderEndTalk1 { get; set; }
		public string OrderEndTalk1Pic { get; set; }
		public string OrderEndTalk2 { get; set; }
		public string OrderEndTalk2Pic { get; set; }
		public string OrderEndTalk3 { get; set; }
		public string OrderEndTalk3Pic { get; set; }
		public string AdvSuc { get; set; }
		public string AdvSucPic { get; set; }
		public string AdvFail { get; set; }
		public string AdvFailPic { get; set; }
		public override uint GetKey() {
			return ID;
		}
		/// <summary>
		/// Expects ID tagged "NUM", then 14 pairs tagged "STRING" that alternate a text column with
		/// its picture column, from OrderTalk and OrderTalkPic through AdvFail and AdvFailPic.
		/// </summary>
		public override bool OnVerifyHeader(Peldevio.MemoryStreamDecoder DataStream) {
			string name_ID = DataStream.DecodeString();
			string type_ID = DataStream.DecodeString();
			if( name_ID != "ID" || type_ID != "NUM" ){
				return false;
			}
			string name_OrderTalk = DataStream.DecodeString();
			string type_OrderTalk = DataStream.DecodeString();
			if( name_OrderTalk != "OrderTalk" || type_OrderTalk != "STRING" ){
				return false;
			}
			string name_OrderTalkPic = DataStream.DecodeString();
			string type_OrderTalkPic = DataStream.DecodeString();
			if( name_OrderTalkPic != "OrderTalkPic" || type_OrderTalkPic != "STRING" ){
				return false;
			}
			string name_OrderRefuse = DataStream.DecodeString();
			string type_OrderRefuse = DataStream.DecodeString();
			if( name_OrderRefuse != "OrderRefuse" || type_OrderRefuse != "STRING" ){
				return false;
			}
			string name_OrderRefusePic = DataStream.DecodeString();
			string type_OrderRefusePic = DataStream.DecodeString();
			if( name_OrderRefusePic != "OrderRefusePic" || type_OrderRefusePic != "STRING" ){
				return false;
			}
			string name_OrderEndTalk1 = DataStream.DecodeString();
			string type_OrderEndTalk1 = DataStream.DecodeString();
			if( name_OrderEndTalk1 != "OrderEndTalk1" || type_OrderEndTalk1 != "STRING" ){
				return false;
			}
			string name_OrderEndTalk1Pic = DataStream.DecodeString();
			string type_OrderEndTalk1Pic = DataStream.DecodeString();
			if( name_OrderEndTalk1Pic != "OrderEndTalk1Pic" || type_OrderEndTalk1Pic != "STRING" ){
				return false;
			}
			string name_OrderEndTalk2 = DataStream.DecodeString();
			string type_OrderEndTalk2 = DataStream.DecodeString();
			if( name_OrderEndTalk2 != "OrderEndTalk2" || type_OrderEndTalk2 != "STRING" ){
				return false;
			}
			string name_OrderEndTalk2Pic = DataStream.DecodeString();
			string type_OrderEndTalk2Pic = DataStream.DecodeString();
			if( name_OrderEndTalk2Pic != "OrderEndTalk2Pic" || type_OrderEndTalk2Pic != "STRING" ){
				return false;
			}
			string name_OrderEndTalk3 = DataStream.DecodeString();
			string type_OrderEndTalk3 = DataStream.DecodeString();
			if( name_OrderEndTalk3 != "OrderEndTalk3" || type_OrderEndTalk3 != "STRING" ){
				return false;
			}
			string name_OrderEndTalk3Pic = DataStream.DecodeString();
			string type_OrderEndTalk3Pic = DataStream.DecodeString();
			if( name_OrderEndTalk3Pic != "OrderEndTalk3Pic" || type_OrderEndTalk3Pic != "STRING" ){
				return false;
			}
			string name_AdvSuc = DataStream.DecodeString();
			string type_AdvSuc = DataStream.DecodeString();
			if( name_AdvSuc != "AdvSuc" || type_AdvSuc != "STRING" ){
				return false;
			}
			string name_AdvSucPic = DataStream.DecodeString();
			string type_AdvSucPic = DataStream.DecodeString();
			if( name_AdvSucPic != "AdvSucPic" || type_AdvSucPic != "STRING" ){
				return false;
			}
			string name_AdvFail = DataStream.DecodeString();
			string type_AdvFail = DataStream.DecodeString();
			if( name_AdvFail != "AdvFail" || type_AdvFail != "STRING" ){
				return false;
			}
			string name_AdvFailPic = DataStream.DecodeString();
			string type_AdvFailPic = DataStream.DecodeString();
			if( name_AdvFailPic != "AdvFailPic" || type_AdvFailPic != "STRING" ){
				return false;
			}
			return true;
		}
		/// <summary>
		/// Each length prefix counts UTF-8 bytes, not characters, so a talk line holding a 3-byte
		/// character uses 3 of its count for that one character.
		/// </summary>
		public override bool OnDeserialize(Peldevio.MemoryStreamDecoder DataStream) {
			ID = DataStream.DecodeUInt();
			 OrderTalk = DataStream.DecodeString();
			 OrderTalkPic = DataStream.DecodeString();
			 OrderRefuse = DataStream.DecodeString();
			 OrderRefusePic = DataStream.DecodeString();
			 OrderEndTalk1 = DataStream.DecodeString();
			 OrderEndTalk1Pic = DataStream.DecodeString();
			 OrderEndTalk2 = DataStream.DecodeString();
			 OrderEndTalk2Pic = DataStream.DecodeString();
			 OrderEndTalk3 = DataStream.DecodeString();
			 OrderEndTalk3Pic = DataStream.DecodeString();
			 AdvSuc = DataStream.DecodeString();
			 AdvSucPic = DataStream.DecodeString();
			 AdvFail = DataStream.DecodeString();
			 AdvFailPic = DataStream.DecodeString();
			return true;
		}
		public override TableEntry CreateEntry() {
			return new NPCTalkTemplate();
		}
		public override TableEntry CreateEntry( string Text, string Key )
		{
			// Any talk field absent from the JSON stays null, unlike the binary path, where an
			// empty text becomes an empty string.
			NPCTalkTemplate Entry = JsonConvert.DeserializeObject<NPCTalkTemplate>( Text );
			Entry.ID = uint.Parse (Key);
			return Entry;
		}
	}//NPCTalkTemplate
	
	//Template
	public class NPCTemplate : TableEntry {
		/// <summary>
		/// A binary row has 26 columns: 24 uints and two strings, Name and TargetBoss. It takes 96
		/// + 4 = 100 bytes plus the UTF-8 bytes of those two strings.
		/// </summary>
		public uint ID { get; set; }
		public uint Lv { get; set; }
		public uint Type { get; set; }
		/// <summary>
		/// Pic is a uint column here, unlike the string Pic of MissionPathTemplate; the header
		/// check below insists on "NUM" for it.
		/// </summary>
		public uint Pic { get; set; }
		public uint Sex { get; set; }
		public string Name { get; set; }
		public uint Hardness { get; set; }
		public uint Keen { get; set; }
		public uint Destructive { get; set; }
		public uint Mag { get; set; }
		public uint Good { get; set; }
		public uint Evil { get; set; }
		public uint Luxury { get; set; }
		public uint Legendry { get; set; }
		public uint NeedHP { get; set; }
		public uint ForgingBox { get; set; }
		public uint FeedExp { get; set; }
		public uint FeedMoney { get; set; }
		public string TargetBoss { get; set; }
		public uint RewardIdx { get; set; }
		public uint RewardNum { get; set; }
		public uint SearchHP { get; set; }
		public uint SearchGold { get; set; }
		public uint BonusItemID { get; set; }
		public uint BonusItemNum { get; set; }
		public uint BonusWeight { get; set; }
		public override uint GetKey() {
			return ID;
		}
		/// <summary>
		/// Checks 26 pairs. Counting ID as 1, the two "STRING" tags sit at positions 6 (Name) and
		/// 19 (TargetBoss).
		/// </summary>
		public override bool OnVerifyHeader(Peldevio.MemoryStreamDecoder DataStream) {
			string name_ID = DataStream.DecodeString();
			string type_ID = DataStream.DecodeString();
			if( name_ID != "ID" || type_ID != "NUM" ){
				return false;
			}
			string name_Lv = DataStream.DecodeString();
			string type_Lv = DataStream.DecodeString();
			if( name_Lv != "Lv" || type_Lv != "NUM" ){
				return false;
			}
			string name_Type = DataStream.DecodeString();
			string type_Type = DataStream.DecodeString();
			if( name_Type != "Type" || type_Type != "NUM" ){
				return false;
			}
			string name_Pic = DataStream.DecodeString();
			string type_Pic = DataStream.DecodeString();
			if( name_Pic != "Pic" || type_Pic != "NUM" ){
				return false;
			}
			string name_Sex = DataStream.DecodeString();
			string type_Sex = DataStream.DecodeString();
			if( name_Sex != "Sex" || type_Sex != "NUM" ){
				return false;
			}
			string name_Name = DataStream.DecodeString();
			string type_Name = DataStream.DecodeString();
			if( name_Name != "Name" || type_Name != "STRING" ){
				return false;
			}
			string name_Hardness = DataStream.DecodeString();
			string type_Hardness = DataStream.DecodeString();
			if( name_Hardness != "Hardness" || type_Hardness != "NUM" ){
				return false;
			}
			string name_Keen = DataStream.DecodeString();
			string type_Keen = DataStream.DecodeString();
			if( name_Keen != "Keen" || type_Keen != "NUM" ){
				return false;
			}
			string name_Destructive = DataStream.DecodeString();
			string type_Destructive = DataStream.DecodeString();
			if( name_Destructive != "Destructive" || type_Destructive != "NUM" ){
				return false;
			}
			string name_Mag = DataStream.DecodeString();
			string type_Mag = DataStream.DecodeString();
			if( name_Mag != "Mag" || type_Mag != "NUM" ){
				return false;
			}
			string name_Good = DataStream.DecodeString();
			string type_Good = DataStream.DecodeString();
			if( name_Good != "Good" || type_Good != "NUM" ){
				return false;
			}
			string name_Evil = DataStream.DecodeString();
			string type_Evil = DataStream.DecodeString();
			if( name_Evil != "Evil" || type_Evil != "NUM" ){
				return false;
			}
			string name_Luxury = DataStream.DecodeString();
			string type_Luxury = DataStream.DecodeString();
			if( name_Luxury != "Luxury" || type_Luxury != "NUM" ){
				return false;
			}
			string name_Legendry = DataStream.DecodeString();
			string type_Legendry = DataStream.DecodeString();
			if( name_Legendry != "Legendry" || type_Legendry != "NUM" ){
				return false;
			}
			string name_NeedHP = DataStream.DecodeString();
			string type_NeedHP = DataStream.DecodeString();
			if( name_NeedHP != "NeedHP" || type_NeedHP != "NUM" ){
				return false;
			}
			string name_ForgingBox = DataStream.DecodeString();
			string type_ForgingBox = DataStream.DecodeString();
			if( name_ForgingBox != "ForgingBox" || type_ForgingBox != "NUM" ){
				return false;
			}
			string name_FeedExp = DataStream.DecodeString();
			string type_FeedExp = DataStream.DecodeString();
			if( name_FeedExp != "FeedExp" || type_FeedExp != "NUM" ){
				return false;
			}
			string name_FeedMoney = DataStream.DecodeString();
			string type_FeedMoney = DataStream.DecodeString();
			if( name_FeedMoney != "FeedMoney" || type_FeedMoney != "NUM" ){
				return false;
			}
			// TargetBoss is kept as one raw string; nothing in this class splits or parses it.
			string name_TargetBoss = DataStream.DecodeString();
			string type_TargetBoss = DataStream.DecodeString();
			if( name_TargetBoss != "TargetBoss" || type_TargetBoss != "STRING" ){
				return false;
			}
			string name_RewardIdx = DataStream.DecodeString();
			string type_RewardIdx = DataStream.DecodeString();
			if( name_RewardIdx != "RewardIdx" || type_RewardIdx != "NUM" ){
				return false;
			}
			string name_RewardNum = DataStream.DecodeString();
			string type_RewardNum = DataStream.DecodeString();
			if( name_RewardNum != "RewardNum" || type_RewardNum != "NUM" ){
				return false;
			}
			string name_SearchHP = DataStream.DecodeString();
			string type_SearchHP = DataStream.DecodeString();
			if( name_SearchHP != "SearchHP" || type_SearchHP != "NUM" ){
				return false;
			}
			string name_SearchGold = DataStream.DecodeString();
			string type_SearchGold = DataStream.DecodeString();
			if( name_SearchGold != "SearchGold" || type_SearchGold != "NUM" ){
				return false;
			}
			string name_BonusItemID = DataStream.DecodeString();
			string type_BonusItemID = DataStream.DecodeString();
			if( name_BonusItemID != "BonusItemID" || type_BonusItemID != "NUM" ){
				return false;
			}
			string name_BonusItemNum = DataStream.DecodeString();
			string type_BonusItemNum = DataStream.DecodeString();
			if( name_BonusItemNum != "BonusItemNum" || type_BonusItemNum != "NUM" ){
				return false;
			}
			// BonusWeight must be the 26th pair; any column listed after it is not read by this
			// method and stays in the stream.
			string name_BonusWeight = DataStream.DecodeString();
			string type_BonusWeight = DataStream.DecodeString();
			if( name_BonusWeight != "BonusWeight" || type_BonusWeight != "NUM" ){
				return false;
			}
			return true;
		}
		/// <summary>
		/// Reads the 26 values in header order. The two DecodeString calls must stay at Name and
		/// TargetBoss, because reading a uint where a string is stored would shift every later
		/// column.
		/// </summary>
		public override bool OnDeserialize(Peldevio.MemoryStreamDecoder DataStream) {
			ID = DataStream.DecodeUInt();
			 Lv = DataStream.DecodeUInt();
			 Type = DataStream.DecodeUInt();
			 Pic = DataStream.DecodeUInt();
			 Sex = DataStream.DecodeUInt();
			 Name = DataStream.DecodeString();
			 Hardness = DataStream.DecodeUInt();
			 Keen = DataStream.DecodeUInt();
			 Destructive = DataStream.DecodeUInt();
			 Mag = DataStream.DecodeUInt();
			 Good = DataStream.DecodeUInt();
			 Evil = DataStream.DecodeUInt();
			 Luxury = DataStream.DecodeUInt();
			 Legendry = DataStream.DecodeUInt();
			 NeedHP = DataStream.DecodeUInt();
			 ForgingBox = DataStream.DecodeUInt();
			 FeedExp = DataStream.DecodeUInt();
			 FeedMoney = DataStream.DecodeUInt();
			 TargetBoss = DataStream.DecodeString();
			 RewardIdx = DataStream.DecodeUInt();
			 RewardNum = DataStream.DecodeUInt();
			 SearchHP = DataStream.DecodeUInt();
			 SearchGold = DataStream.DecodeUInt();
			 BonusItemID = DataStream.DecodeUInt();
			 BonusItemNum = DataStream.DecodeUInt();
			 BonusWeight = DataStream.DecodeUInt();
			return true;
		}
		public override TableEntry CreateEntry() {
			return new NPCTemplate();
		}
		public override TableEntry CreateEntry( string Text, string Key )
		{
			// Fields are filled from JSON by name, so JSON key order is irrelevant here.
			NPCTemplate Entry = JsonConvert.DeserializeObject<NPCTemplate>( Text );
			Entry.ID = uint.Parse (Key);
			return Entry;
		}
	}//NPCTemplate
	
}
