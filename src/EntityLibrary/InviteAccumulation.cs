/*
 * Holds one table row keyed by ID: a RequireInvite number and six item/amount slots, all unsigned.
 * A row can be loaded in two ways. From a binary stream, OnVerifyHeader checks fourteen column
 * name/type pairs, and OnDeserialize reads fourteen unsigned values in that same column order.
 * From JSON, CreateEntry(Text, Key) binds the properties by name and then takes ID from the key
 * string rather than from the text.
 */
using Peldevio;
using UnityEngine;
using Newtonsoft.Json;

namespace EntityLibrary
{
	public class InviteAccumulation : TableEntry
	{
		public InviteAccumulation()
		{
		}

		/// <summary>
		/// Row key returned by GetKey; on the JSON path it is overwritten with the parsed key,
		/// whatever the text held.
		/// </summary>
		public uint ID
		{
			get; set;
		}

		public uint RequireInvite
		{
			get; set;
		}

		/// <summary>
		/// GetItemN pairs with GetNumN to form slot N; header and stream both store the slots
		/// interleaved, item before amount.
		/// </summary>
		public uint GetItem1
		{
			get; set;
		}

		public uint GetNum1
		{
			get; set;
		}

		public uint GetItem2
		{
			get; set;
		}

		public uint GetNum2
		{
			get; set;
		}

		public uint GetItem3
		{
			get; set;
		}

		public uint GetNum3
		{
			get; set;
		}

		public uint GetItem4
		{
			get; set;
		}

		public uint GetNum4
		{
			get; set;
		}

		public uint GetItem5
		{
			get; set;
		}

		public uint GetNum5
		{
			get; set;
		}

		public uint GetItem6
		{
			get; set;
		}

		public uint GetNum6
		{
			get; set;
		}

		public override uint GetKey()
		{
			return ID;
		}

		/// <summary>
		/// Reads the header as (column name, type tag) string pairs and returns false at the first
		/// pair that differs, having consumed only the pairs up to that one. Every tag must be NUM,
		/// to match the DecodeUInt calls in OnDeserialize, so renaming, reordering or adding a
		/// property needs the same change in both methods.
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
			if (Field1 != "RequireInvite" || Type1 != "NUM")
			{
				return false;
			}

			string Field2 = DataStream.DecodeString();
			string Type2 = DataStream.DecodeString();
			if (Field2 != "GetItem1" || Type2 != "NUM")
			{
				return false;
			}

			string Field3 = DataStream.DecodeString();
			string Type3 = DataStream.DecodeString();
			if (Field3 != "GetNum1" || Type3 != "NUM")
			{
				return false;
			}

			string Field4 = DataStream.DecodeString();
			string Type4 = DataStream.DecodeString();
			if (Field4 != "GetItem2" || Type4 != "NUM")
			{
				return false;
			}

			string Field5 = DataStream.DecodeString();
			string Type5 = DataStream.DecodeString();
			if (Field5 != "GetNum2" || Type5 != "NUM")
			{
				return false;
			}

			string Field6 = DataStream.DecodeString();
			string Type6 = DataStream.DecodeString();
			if (Field6 != "GetItem3" || Type6 != "NUM")
			{
				return false;
			}

			string Field7 = DataStream.DecodeString();
			string Type7 = DataStream.DecodeString();
			if (Field7 != "GetNum3" || Type7 != "NUM")
			{
				return false;
			}

			string Field8 = DataStream.DecodeString();
			string Type8 = DataStream.DecodeString();
			if (Field8 != "GetItem4" || Type8 != "NUM")
			{
				return false;
			}

			string Field9 = DataStream.DecodeString();
			string Type9 = DataStream.DecodeString();
			if (Field9 != "GetNum4" || Type9 != "NUM")
			{
				return false;
			}

			string Field10 = DataStream.DecodeString();
			string Type10 = DataStream.DecodeString();
			if (Field10 != "GetItem5" || Type10 != "NUM")
			{
				return false;
			}

			string Field11 = DataStream.DecodeString();
			string Type11 = DataStream.DecodeString();
			if (Field11 != "GetNum5" || Type11 != "NUM")
			{
				return false;
			}

			string Field12 = DataStream.DecodeString();
			string Type12 = DataStream.DecodeString();
			if (Field12 != "GetItem6" || Type12 != "NUM")
			{
				return false;
			}

			string Field13 = DataStream.DecodeString();
			string Type13 = DataStream.DecodeString();
			if (Field13 != "GetNum6" || Type13 != "NUM")
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Values carry no names in the stream and are taken purely by position, so each assignment
		/// must stay in header order; swapping two lines would load GetNum1 into GetItem1 and so
		/// on. No decoded value is checked before returning true.
		/// </summary>
		public override bool OnDeserialize(MemoryStreamDecoder DataStream)
		{
            ID = DataStream.DecodeUInt();
            RequireInvite = DataStream.DecodeUInt();
            GetItem1 = DataStream.DecodeUInt();
            GetNum1 = DataStream.DecodeUInt();
            GetItem2 = DataStream.DecodeUInt();
            GetNum2 = DataStream.DecodeUInt();
            GetItem3 = DataStream.DecodeUInt();
            GetNum3 = DataStream.DecodeUInt();
            GetItem4 = DataStream.DecodeUInt();
            GetNum4 = DataStream.DecodeUInt();
            GetItem5 = DataStream.DecodeUInt();
            GetNum5 = DataStream.DecodeUInt();
            GetItem6 = DataStream.DecodeUInt();
            GetNum6 = DataStream.DecodeUInt();
			return true;
		}

		/// <summary>
		/// Returns a new row with every property at its default of zero.
		/// </summary>
		public override TableEntry CreateEntry()
		{
			return new InviteAccumulation();
		}

		/// <summary>
		/// Any ID inside the JSON is replaced by the parsed key, so key "12" gives ID 12 and GetKey
		/// 12. uint.Parse throws on a negative or non-numeric key, or on one above 4294967295.
		/// </summary>
		public override TableEntry CreateEntry(string Text, string Key)
		{
			InviteAccumulation Entry = JsonConvert.DeserializeObject<InviteAccumulation>(Text);
			Entry.ID = uint.Parse(Key);
			return Entry;
		}
	}
}
