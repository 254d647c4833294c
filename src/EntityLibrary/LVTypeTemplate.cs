/*
 * Holds a five-column row keyed by ID, with Pic its only string. It loads from a binary stream
 * after the header is checked, or from JSON with ID set from the key. OnVerifyHeader and
 * OnDeserialize share the column order ID, MaxLv, Pic, SkillUse, ExtraCost.
 */
using Peldevio;
using UnityEngine;
using Newtonsoft.Json;

namespace EntityLibrary
{
	public class LVTypeTemplate : TableEntry
	{
		public LVTypeTemplate()
		{
		}

		public uint ID
		{
			get; set;
		}

		public uint MaxLv
		{
			get; set;
		}

		public string Pic
		{
			get; set;
		}

		public uint SkillUse
		{
			get; set;
		}

		public uint ExtraCost
		{
			get; set;
		}

		public override uint GetKey()
		{
			return ID;
		}

		/// <summary>
		/// Returns false at the first name or tag mismatch; Pic must be tagged STRING at the third
		/// position and every other column NUM.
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
			if (Field1 != "MaxLv" || Type1 != "NUM")
			{
				return false;
			}

			string Field2 = DataStream.DecodeString();
			string Type2 = DataStream.DecodeString();
			if (Field2 != "Pic" || Type2 != "STRING")
			{
				return false;
			}

			string Field3 = DataStream.DecodeString();
			string Type3 = DataStream.DecodeString();
			if (Field3 != "SkillUse" || Type3 != "NUM")
			{
				return false;
			}

			string Field4 = DataStream.DecodeString();
			string Type4 = DataStream.DecodeString();
			if (Field4 != "ExtraCost" || Type4 != "NUM")
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Pic sits between two unsigned values, so DecodeString is called third; moving Pic in the
		/// header means moving this line too.
		/// </summary>
		public override bool OnDeserialize(MemoryStreamDecoder DataStream)
		{
            ID = DataStream.DecodeUInt();
            MaxLv = DataStream.DecodeUInt();
            Pic = DataStream.DecodeString();
            SkillUse = DataStream.DecodeUInt();
            ExtraCost = DataStream.DecodeUInt();
			return true;
		}

		public override TableEntry CreateEntry()
		{
			return new LVTypeTemplate();
		}

		/// <summary>
		/// Key "5" gives ID 5 regardless of any ID field inside Text.
		/// </summary>
		public override TableEntry CreateEntry(string Text, string Key)
		{
			LVTypeTemplate Entry = JsonConvert.DeserializeObject<LVTypeTemplate>(Text);
			Entry.ID = uint.Parse(Key);
			return Entry;
		}
	}
}
