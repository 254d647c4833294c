/*
 * Holds one reward-table row keyed by ID and fills it either from a binary stream or from JSON
 * text. A binary load calls OnVerifyHeader first, which consumes the header's column name and type
 * strings, and then OnDeserialize for each row, which reads the values in the same column order.
 * Adding, removing or reordering a column therefore means changing both methods together.
 * CreateEntry() returns a blank instance to load into, while CreateEntry(Text, Key) builds a
 * filled one from JSON.
 */
using System;
using Peldevio;
using Newtonsoft.Json;

namespace EntityLibrary
{
	public class NodeRewardTemplate : TableEntry
	{
		public NodeRewardTemplate()
		{
		}

		public UInt32 ID { get; set; }
		public UInt32 Node { get; set; }
		public UInt32 Score { get; set; }
		public string NornMonsName { get; set; }
		public UInt32 NornRewardIdx { get; set; }
		public UInt32 NornRewardNum { get; set; }
		public string LegMonsName { get; set; }
		public UInt32 LegRewardIdx { get; set; }
		public UInt32 LegRewardNum { get; set; }

		public override UInt32 GetKey()
		{
			return ID;
		}

		/// <summary>
		/// Reads nine pairs of strings, each a column name followed by its type, and compares them
		/// with case-sensitive ordinal equality. It returns false at the first mismatch, leaving
		/// the stream partly read, so the caller can't retry from the same position. For example,
		/// if the fourth pair is NornMonsName/NUM, the check fails there after eight strings have
		/// been consumed.
		/// </summary>
		public override bool OnVerifyHeader(MemoryStreamDecoder DataStream)
		{
			string s1, s2;

			// ID
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "ID" || s2 != "NUM")
				return false;

			// Node
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "Node" || s2 != "NUM")
				return false;

			// Score
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "Score" || s2 != "NUM")
				return false;

			// NornMonsName
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "NornMonsName" || s2 != "STRING")
				return false;

			// NornRewardIdx
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "NornRewardIdx" || s2 != "NUM")
				return false;

			// NornRewardNum
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "NornRewardNum" || s2 != "NUM")
				return false;

			// LegMonsName
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "LegMonsName" || s2 != "STRING")
				return false;

			// LegRewardIdx
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "LegRewardIdx" || s2 != "NUM")
				return false;

			// LegRewardNum
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "LegRewardNum" || s2 != "NUM")
				return false;

			return true;
		}

		/// <summary>
		/// The reads follow the header checked above: three numbers, a string, two numbers, a
		/// string, then two numbers. The method returns true on every path, so a layout mismatch
		/// shows up only as wrong values, never as a false result.
		/// </summary>
		public override bool OnDeserialize(MemoryStreamDecoder DataStream)
		{
			ID = DataStream.DecodeUInt();

			Node = DataStream.DecodeUInt();

			Score = DataStream.DecodeUInt();

			NornMonsName = DataStream.DecodeString();

			NornRewardIdx = DataStream.DecodeUInt();

			NornRewardNum = DataStream.DecodeUInt();

			LegMonsName = DataStream.DecodeString();

			LegRewardIdx = DataStream.DecodeUInt();

			LegRewardNum = DataStream.DecodeUInt();

			return true;
		}

		public override TableEntry CreateEntry()
		{
			return new NodeRewardTemplate();
		}

		/// <summary>
		/// Any ID present in the JSON is replaced by Key parsed as an unsigned 32-bit number, so
		/// the key always wins. UInt32.Parse throws on text such as "-1" or "4294967296".
		/// </summary>
		public override TableEntry CreateEntry(string Text, string Key)
		{
			NodeRewardTemplate Entry;

			Entry = JsonConvert.DeserializeObject<NodeRewardTemplate>(Text);
			Entry.ID = UInt32.Parse(Key);

			return (Entry);
		}
	}
}
