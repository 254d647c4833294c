/*
 * Holds one time-cost row keyed by ID, loaded either from a binary stream or from JSON. A binary
 * load checks the header with OnVerifyHeader and then reads each row with OnDeserialize. Both
 * methods walk the same five numeric columns in the same order.
 */
using System;
using Peldevio;
using Newtonsoft.Json;

namespace EntityLibrary
{
	public class NodeTimeTemplate : TableEntry
	{
		public NodeTimeTemplate()
		{
		}

		public UInt32 ID { get; set; }
		public UInt32 NeedHour { get; set; }
		public UInt32 NeedMin { get; set; }
		public UInt32 SpendTimeGlass { get; set; }
		public UInt32 SpendHP { get; set; }

		public override UInt32 GetKey()
		{
			return ID;
		}

		/// <summary>
		/// Every column here is typed NUM. The check returns false at the first pair whose name or
		/// type differs, after that pair's two strings have already been consumed.
		/// </summary>
		public override bool OnVerifyHeader(MemoryStreamDecoder DataStream)
		{
			string s1, s2;

			// ID
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "ID" || s2 != "NUM")
				return false;

			// NeedHour
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "NeedHour" || s2 != "NUM")
				return false;

			// NeedMin
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "NeedMin" || s2 != "NUM")
				return false;

			// SpendTimeGlass
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "SpendTimeGlass" || s2 != "NUM")
				return false;

			// SpendHP
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "SpendHP" || s2 != "NUM")
				return false;

			return true;
		}

		public override bool OnDeserialize(MemoryStreamDecoder DataStream)
		{
			ID = DataStream.DecodeUInt();

			NeedHour = DataStream.DecodeUInt();

			NeedMin = DataStream.DecodeUInt();

			SpendTimeGlass = DataStream.DecodeUInt();

			SpendHP = DataStream.DecodeUInt();

			return true;
		}

		public override TableEntry CreateEntry()
		{
			return new NodeTimeTemplate();
		}

		/// <summary>
		/// Key overrides any ID in the JSON: for Key "12", the entry's ID is 12 whatever Text
		/// contains. A Key that isn't a valid unsigned 32-bit number makes UInt32.Parse throw.
		/// </summary>
		public override TableEntry CreateEntry(string Text, string Key)
		{
			NodeTimeTemplate Entry;

			Entry = JsonConvert.DeserializeObject<NodeTimeTemplate>(Text);
			Entry.ID = UInt32.Parse(Key);

			return (Entry);
		}
	}
}
