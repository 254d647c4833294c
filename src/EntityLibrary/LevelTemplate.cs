/*
 * Holds one row keyed by ID: a NeedEXP number, three reward index/amount pairs and a Background
 * string. It loads from a binary stream, whose nine name/type header pairs OnVerifyHeader checks
 * in the exact order OnDeserialize then reads. It can also load from JSON through
 * CreateEntry(Text, Key), where ID comes from the key instead of the text.
 */
using Peldevio;
using UnityEngine;
using Newtonsoft.Json;

namespace EntityLibrary
{
	public class LevelTemplate : TableEntry
	{
		public LevelTemplate()
		{
		}

		public uint ID
		{
			get; set;
		}

		public uint NeedEXP
		{
			get; set;
		}

		/// <summary>
		/// RewardIdxN pairs with RewardNumN; the stream stores them interleaved, index before
		/// amount.
		/// </summary>
		public uint RewardIdx1
		{
			get; set;
		}

		public uint RewardNum1
		{
			get; set;
		}

		public uint RewardIdx2
		{
			get; set;
		}

		public uint RewardNum2
		{
			get; set;
		}

		public uint RewardIdx3
		{
			get; set;
		}

		public uint RewardNum3
		{
			get; set;
		}

		public string Background
		{
			get; set;
		}

		public override uint GetKey()
		{
			return ID;
		}

		/// <summary>
		/// Stops at the first name or tag mismatch and returns false. Background is the last pair
		/// and the only STRING, so a table with an extra or reordered reward column fails before
		/// reaching it.
		/// </summary>
		public override bool OnVerifyHeader(MemoryStreamDecoder DataStream)
		{
			string Field0 = DataStream.DecodeString();
			string Type0 = DataStream.DecodeString();
			if (Field0 != "ID" || Type0 != "NUM")
			{
				return false;
			}

			string Field1 = DataStream.DecodeString();
			string Type1 = DataStream.DecodeString();
			if (Field1 != "NeedEXP" || Type1 != "NUM")
			{
				return false;
			}

			string Field2 = DataStream.DecodeString();
			string Type2 = DataStream.DecodeString();
			if (Field2 != "RewardIdx1" || Type2 != "NUM")
			{
				return false;
			}

			string Field3 = DataStream.DecodeString();
			string Type3 = DataStream.DecodeString();
			if (Field3 != "RewardNum1" || Type3 != "NUM")
			{
				return false;
			}

			string Field4 = DataStream.DecodeString();
			string Type4 = DataStream.DecodeString();
			if (Field4 != "RewardIdx2" || Type4 != "NUM")
			{
				return false;
			}

			string Field5 = DataStream.DecodeString();
			string Type5 = DataStream.DecodeString();
			if (Field5 != "RewardNum2" || Type5 != "NUM")
			{
				return false;
			}

			string Field6 = DataStream.DecodeString();
			string Type6 = DataStream.DecodeString();
			if (Field6 != "RewardIdx3" || Type6 != "NUM")
			{
				return false;
			}

			string Field7 = DataStream.DecodeString();
			string Type7 = DataStream.DecodeString();
			if (Field7 != "RewardNum3" || Type7 != "NUM")
			{
				return false;
			}

			string Field8 = DataStream.DecodeString();
			string Type8 = DataStream.DecodeString();
			if (Field8 != "Background" || Type8 != "STRING")
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Reads eight unsigned values and then Background, mirroring the header; it returns true
		/// without checking any decoded value.
		/// </summary>
		public override bool OnDeserialize(MemoryStreamDecoder DataStream)
		{
            ID = DataStream.DecodeUInt();
            NeedEXP = DataStream.DecodeUInt();
            RewardIdx1 = DataStream.DecodeUInt();
            RewardNum1 = DataStream.DecodeUInt();
            RewardIdx2 = DataStream.DecodeUInt();
            RewardNum2 = DataStream.DecodeUInt();
            RewardIdx3 = DataStream.DecodeUInt();
            RewardNum3 = DataStream.DecodeUInt();
            Background = DataStream.DecodeString();
			return true;
		}

		public override TableEntry CreateEntry()
		{
			return new LevelTemplate();
		}

		/// <summary>
		/// Properties missing from Text keep zero or null; the parsed key then sets ID, so key "10"
		/// gives ID 10.
		/// </summary>
		public override TableEntry CreateEntry(string Text, string Key)
		{
			LevelTemplate Entry = JsonConvert.DeserializeObject<LevelTemplate>(Text);
			Entry.ID = uint.Parse(Key);
			return Entry;
		}
	}
}
