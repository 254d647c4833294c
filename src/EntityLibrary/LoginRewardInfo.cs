/*
 * Holds one row keyed by ID with three item/amount pairs, all unsigned. OnVerifyHeader checks
 * seven name/type pairs in the order OnDeserialize reads the values. CreateEntry(Text, Key) is the
 * JSON path and sets ID from the key.
 */
using Peldevio;
using UnityEngine;
using Newtonsoft.Json;

namespace EntityLibrary
{
	public class LoginRewardInfo : TableEntry
	{
		public LoginRewardInfo()
		{
		}

		public uint ID
		{
			get; set;
		}

		/// <summary>
		/// GetItemN and GetNumN form slot N; the slots alternate item then amount in both the
		/// header and the stream.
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

		public override uint GetKey()
		{
			return ID;
		}

		/// <summary>
		/// Any pair whose name or tag differs returns false at once. Every tag must be NUM because
		/// every value is read with DecodeUInt.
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
			if (Field1 != "GetItem1" || Type1 != "NUM")
			{
				return false;
			}

			string Field2 = DataStream.DecodeString();
			string Type2 = DataStream.DecodeString();
			if (Field2 != "GetNum1" || Type2 != "NUM")
			{
				return false;
			}

			string Field3 = DataStream.DecodeString();
			string Type3 = DataStream.DecodeString();
			if (Field3 != "GetItem2" || Type3 != "NUM")
			{
				return false;
			}

			string Field4 = DataStream.DecodeString();
			string Type4 = DataStream.DecodeString();
			if (Field4 != "GetNum2" || Type4 != "NUM")
			{
				return false;
			}

			string Field5 = DataStream.DecodeString();
			string Type5 = DataStream.DecodeString();
			if (Field5 != "GetItem3" || Type5 != "NUM")
			{
				return false;
			}

			string Field6 = DataStream.DecodeString();
			string Type6 = DataStream.DecodeString();
			if (Field6 != "GetNum3" || Type6 != "NUM")
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Reads seven unsigned values in header order: the ID first, then the three slots, each
		/// item before its amount.
		/// </summary>
		public override bool OnDeserialize(MemoryStreamDecoder DataStream)
		{
            ID = DataStream.DecodeUInt();
            GetItem1 = DataStream.DecodeUInt();
            GetNum1 = DataStream.DecodeUInt();
            GetItem2 = DataStream.DecodeUInt();
            GetNum2 = DataStream.DecodeUInt();
            GetItem3 = DataStream.DecodeUInt();
            GetNum3 = DataStream.DecodeUInt();
			return true;
		}

		public override TableEntry CreateEntry()
		{
			return new LoginRewardInfo();
		}

		/// <summary>
		/// A key such as "7" sets ID 7 after JSON binding, so the row is indexed by the key even if
		/// Text carries another ID. A negative or non-numeric key makes uint.Parse throw.
		/// </summary>
		public override TableEntry CreateEntry(string Text, string Key)
		{
			LoginRewardInfo Entry = JsonConvert.DeserializeObject<LoginRewardInfo>(Text);
			Entry.ID = uint.Parse(Key);
			return Entry;
		}
	}
}
