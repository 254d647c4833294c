/*
 * Holds one row keyed by ID with eight unsigned attribute columns and a Context string. It loads
 * either from a binary stream, where OnVerifyHeader checks ten name/type pairs in the order
 * OnDeserialize reads ten values, or from JSON with ID taken from the key.
 */
using Peldevio;
using UnityEngine;
using Newtonsoft.Json;

namespace EntityLibrary
{
	public class MaterialUpgradeBuff : TableEntry
	{
		public MaterialUpgradeBuff()
		{
		}

		public uint ID
		{
			get; set;
		}

		/// <summary>
		/// These eight columns share their names and order with the attribute columns of
		/// MaterialTemplate, but here they start right after ID.
		/// </summary>
		public uint Hardness
		{
			get; set;
		}

		public uint Keen
		{
			get; set;
		}

		public uint Destructive
		{
			get; set;
		}

		public uint Mag
		{
			get; set;
		}

		public uint Good
		{
			get; set;
		}

		public uint Evil
		{
			get; set;
		}

		public uint Luxury
		{
			get; set;
		}

		public uint Legendry
		{
			get; set;
		}

		public string Context
		{
			get; set;
		}

		/// <summary>
		/// Returns ID, which both loading paths fill.
		/// </summary>
		public override uint GetKey()
		{
			return ID;
		}

		/// <summary>
		/// Context is the last pair and the only STRING; all nine pairs before it must be tagged
		/// NUM. The first mismatch returns false and leaves the remaining pairs unread.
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
			if (Field1 != "Hardness" || Type1 != "NUM")
			{
				return false;
			}

			string Field2 = DataStream.DecodeString();
			string Type2 = DataStream.DecodeString();
			if (Field2 != "Keen" || Type2 != "NUM")
			{
				return false;
			}

			string Field3 = DataStream.DecodeString();
			string Type3 = DataStream.DecodeString();
			if (Field3 != "Destructive" || Type3 != "NUM")
			{
				return false;
			}

			string Field4 = DataStream.DecodeString();
			string Type4 = DataStream.DecodeString();
			if (Field4 != "Mag" || Type4 != "NUM")
			{
				return false;
			}

			string Field5 = DataStream.DecodeString();
			string Type5 = DataStream.DecodeString();
			if (Field5 != "Good" || Type5 != "NUM")
			{
				return false;
			}

			string Field6 = DataStream.DecodeString();
			string Type6 = DataStream.DecodeString();
			if (Field6 != "Evil" || Type6 != "NUM")
			{
				return false;
			}

			string Field7 = DataStream.DecodeString();
			string Type7 = DataStream.DecodeString();
			if (Field7 != "Luxury" || Type7 != "NUM")
			{
				return false;
			}

			string Field8 = DataStream.DecodeString();
			string Type8 = DataStream.DecodeString();
			if (Field8 != "Legendry" || Type8 != "NUM")
			{
				return false;
			}

			string Field9 = DataStream.DecodeString();
			string Type9 = DataStream.DecodeString();
			if (Field9 != "Context" || Type9 != "STRING")
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Mirrors the header with nine DecodeUInt reads and then DecodeString for Context,
		/// returning true without checking any value.
		/// </summary>
		public override bool OnDeserialize(MemoryStreamDecoder DataStream)
		{
            ID = DataStream.DecodeUInt();
            Hardness = DataStream.DecodeUInt();
            Keen = DataStream.DecodeUInt();
            Destructive = DataStream.DecodeUInt();
            Mag = DataStream.DecodeUInt();
            Good = DataStream.DecodeUInt();
            Evil = DataStream.DecodeUInt();
            Luxury = DataStream.DecodeUInt();
            Legendry = DataStream.DecodeUInt();
            Context = DataStream.DecodeString();
			return true;
		}

		public override TableEntry CreateEntry()
		{
			return new MaterialUpgradeBuff();
		}

		/// <summary>
		/// JSON binds by property name, then the parsed Key overrides ID, so key "2" gives ID 2
		/// whatever Text holds. Context stays null if the JSON omits it.
		/// </summary>
		public override TableEntry CreateEntry(string Text, string Key)
		{
			MaterialUpgradeBuff Entry = JsonConvert.DeserializeObject<MaterialUpgradeBuff>(Text);
			Entry.ID = uint.Parse(Key);
			return Entry;
		}
	}
}
