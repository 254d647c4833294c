/*
 * Holds a three-column row of unsigned numbers keyed by ID, loaded either from a header-checked
 * binary stream or from JSON with ID set from the key.
 */
using Peldevio;
using UnityEngine;
using Newtonsoft.Json;

namespace EntityLibrary
{
	public class LVTypeStarValTemplate : TableEntry
	{
		public LVTypeStarValTemplate()
		{
		}

		public uint ID
		{
			get; set;
		}

		public uint OfferExpVal
		{
			get; set;
		}

		public uint SkillProtect
		{
			get; set;
		}

		public override uint GetKey()
		{
			return ID;
		}

		/// <summary>
		/// Expects exactly ID, OfferExpVal and SkillProtect, all tagged NUM and in that order. It
		/// reads no further than the third pair.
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
			if (Field1 != "OfferExpVal" || Type1 != "NUM")
			{
				return false;
			}

			string Field2 = DataStream.DecodeString();
			string Type2 = DataStream.DecodeString();
			if (Field2 != "SkillProtect" || Type2 != "NUM")
			{
				return false;
			}

			return true;
		}

		public override bool OnDeserialize(MemoryStreamDecoder DataStream)
		{
            ID = DataStream.DecodeUInt();
            OfferExpVal = DataStream.DecodeUInt();
            SkillProtect = DataStream.DecodeUInt();
			return true;
		}

		public override TableEntry CreateEntry()
		{
			return new LVTypeStarValTemplate();
		}

		/// <summary>
		/// Key "4" sets ID 4 after the JSON is bound, overriding any ID in Text.
		/// </summary>
		public override TableEntry CreateEntry(string Text, string Key)
		{
			LVTypeStarValTemplate Entry = JsonConvert.DeserializeObject<LVTypeStarValTemplate>(Text);
			Entry.ID = uint.Parse(Key);
			return Entry;
		}
	}
}
