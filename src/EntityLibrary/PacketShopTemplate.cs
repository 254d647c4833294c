/*
 * Holds one shop row keyed by ID: eight leading columns followed by six repeated groups of three
 * numbers each. A row arrives either as a binary stream or as JSON through CreateEntry(Text, Key).
 * In the binary case, OnVerifyHeader checks the header column by column before OnDeserialize reads
 * the values. The two binary methods share one column order, so any change to the columns must be
 * made in both.
 */
using System;
using Peldevio;
using Newtonsoft.Json;

namespace EntityLibrary
{
	public class PacketShopTemplate : TableEntry
	{
		public PacketShopTemplate()
		{
		}

		public UInt32 ID { get; set; }
		public string Name { get; set; }
		public UInt32 Sort { get; set; }
		public UInt32 PayID { get; set; }
		public UInt32 PayNum { get; set; }
		public UInt32 DailyBuy { get; set; }
		public string Pic { get; set; }
		public string SellTime { get; set; }
		/// <summary>
		/// The six groups share one layout (GetItemN, GetNumN, BonusFlagN) and follow SellTime in
		/// the stream in group order 1 to 6. Every group is always present in the stream, whatever
		/// its values.
		/// </summary>
		public UInt32 GetItem1 { get; set; }
		public UInt32 GetNum1 { get; set; }
		public UInt32 BonusFlag1 { get; set; }
		public UInt32 GetItem2 { get; set; }
		public UInt32 GetNum2 { get; set; }
		public UInt32 BonusFlag2 { get; set; }
		public UInt32 GetItem3 { get; set; }
		public UInt32 GetNum3 { get; set; }
		public UInt32 BonusFlag3 { get; set; }
		public UInt32 GetItem4 { get; set; }
		public UInt32 GetNum4 { get; set; }
		public UInt32 BonusFlag4 { get; set; }
		public UInt32 GetItem5 { get; set; }
		public UInt32 GetNum5 { get; set; }
		public UInt32 BonusFlag5 { get; set; }
		public UInt32 GetItem6 { get; set; }
		public UInt32 GetNum6 { get; set; }
		public UInt32 BonusFlag6 { get; set; }

		public override UInt32 GetKey()
		{
			return ID;
		}

		/// <summary>
		/// Expects 26 name/type pairs. Name, Pic and SellTime are typed STRING and all the rest are
		/// NUM. If a single type differs, for example Pic declared as NUM, the check fails at that
		/// pair and returns false with the earlier pairs already consumed.
		/// </summary>
		public override bool OnVerifyHeader(MemoryStreamDecoder DataStream)
		{
			string s1, s2;

			// ID
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "ID" || s2 != "NUM")
				return false;

			// Name
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "Name" || s2 != "STRING")
				return false;

			// Sort
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "Sort" || s2 != "NUM")
				return false;

			// PayID
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "PayID" || s2 != "NUM")
				return false;

			// PayNum
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "PayNum" || s2 != "NUM")
				return false;

			// DailyBuy
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "DailyBuy" || s2 != "NUM")
				return false;

			// Pic
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "Pic" || s2 != "STRING")
				return false;

			// SellTime
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "SellTime" || s2 != "STRING")
				return false;

			// GetItem1
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "GetItem1" || s2 != "NUM")
				return false;

			// GetNum1
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "GetNum1" || s2 != "NUM")
				return false;

			// BonusFlag1
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "BonusFlag1" || s2 != "NUM")
				return false;

			// GetItem2
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "GetItem2" || s2 != "NUM")
				return false;

			// GetNum2
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "GetNum2" || s2 != "NUM")
				return false;

			// BonusFlag2
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "BonusFlag2" || s2 != "NUM")
				return false;

			// GetItem3
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "GetItem3" || s2 != "NUM")
				return false;

			// GetNum3
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "GetNum3" || s2 != "NUM")
				return false;

			// BonusFlag3
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "BonusFlag3" || s2 != "NUM")
				return false;

			// GetItem4
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "GetItem4" || s2 != "NUM")
				return false;

			// GetNum4
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "GetNum4" || s2 != "NUM")
				return false;

			// BonusFlag4
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "BonusFlag4" || s2 != "NUM")
				return false;

			// GetItem5
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "GetItem5" || s2 != "NUM")
				return false;

			// GetNum5
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "GetNum5" || s2 != "NUM")
				return false;

			// BonusFlag5
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "BonusFlag5" || s2 != "NUM")
				return false;

			// GetItem6
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "GetItem6" || s2 != "NUM")
				return false;

			// GetNum6
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "GetNum6" || s2 != "NUM")
				return false;

			// BonusFlag6
			s1 = DataStream.DecodeString();
			s2 = DataStream.DecodeString();

			if (s1 != "BonusFlag6" || s2 != "NUM")
				return false;

			return true;
		}

		/// <summary>
		/// Reads 26 values in header order, using DecodeString only for the 2nd, 7th and 8th values
		/// (Name, Pic, SellTime). Nothing here checks the types again, so each decode call must
		/// match the column type the header declared at that position.
		/// </summary>
		public override bool OnDeserialize(MemoryStreamDecoder DataStream)
		{
			ID = DataStream.DecodeUInt();

			Name = DataStream.DecodeString();

			Sort = DataStream.DecodeUInt();

			PayID = DataStream.DecodeUInt();

			PayNum = DataStream.DecodeUInt();

			DailyBuy = DataStream.DecodeUInt();

			Pic = DataStream.DecodeString();

			SellTime = DataStream.DecodeString();

			// Group 1 starts here. Each group is three DecodeUInt calls in item, count, flag
			// order, repeated six times.
			GetItem1 = DataStream.DecodeUInt();

			GetNum1 = DataStream.DecodeUInt();

			BonusFlag1 = DataStream.DecodeUInt();

			GetItem2 = DataStream.DecodeUInt();

			GetNum2 = DataStream.DecodeUInt();

			BonusFlag2 = DataStream.DecodeUInt();

			GetItem3 = DataStream.DecodeUInt();

			GetNum3 = DataStream.DecodeUInt();

			BonusFlag3 = DataStream.DecodeUInt();

			GetItem4 = DataStream.DecodeUInt();

			GetNum4 = DataStream.DecodeUInt();

			BonusFlag4 = DataStream.DecodeUInt();

			GetItem5 = DataStream.DecodeUInt();

			GetNum5 = DataStream.DecodeUInt();

			BonusFlag5 = DataStream.DecodeUInt();

			GetItem6 = DataStream.DecodeUInt();

			GetNum6 = DataStream.DecodeUInt();

			BonusFlag6 = DataStream.DecodeUInt();

			return true;
		}

		public override TableEntry CreateEntry()
		{
			return new PacketShopTemplate();
		}

		/// <summary>
		/// Builds the entry from JSON instead of the binary stream, so the header check and column
		/// order play no part here. ID is then set from Key, which replaces any ID in Text. A Key
		/// that isn't a valid unsigned 32-bit number makes UInt32.Parse throw.
		/// </summary>
		public override TableEntry CreateEntry(string Text, string Key)
		{
			PacketShopTemplate Entry;

			Entry = JsonConvert.DeserializeObject<PacketShopTemplate>(Text);
			Entry.ID = UInt32.Parse(Key);

			return (Entry);
		}
	}
}
