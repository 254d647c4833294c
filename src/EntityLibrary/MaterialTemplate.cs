/*
 * Holds one table row keyed by ID with twenty unsigned columns and two strings, Name and Pic. Rows
 * can come from a binary stream, where OnVerifyHeader checks twenty-two name/type pairs in the
 * same order that OnDeserialize reads twenty-two values. Rows can also come from JSON, where
 * CreateEntry(Text, Key) binds properties by name and then sets ID from the key.
 */
using Peldevio;
using UnityEngine;
using Newtonsoft.Json;

namespace EntityLibrary
{
	public class MaterialTemplate : TableEntry
	{
		public MaterialTemplate()
		{
		}

		public uint ID
		{
			get; set;
		}

		/// <summary>
		/// PageType and ItemSort come right after ID in the stream, while ShopSort comes after Name
		/// and Pic; this order must match the header check.
		/// </summary>
		public uint PageType
		{
			get; set;
		}

		public uint ItemSort
		{
			get; set;
		}

		public string Name
		{
			get; set;
		}

		public string Pic
		{
			get; set;
		}

		public uint ShopSort
		{
			get; set;
		}

		public uint LvLimit
		{
			get; set;
		}

		/// <summary>
		/// CostIdx and CostNum are read as a pair, index before amount, in both the header and the
		/// stream.
		/// </summary>
		public uint CostIdx
		{
			get; set;
		}

		public uint CostNum
		{
			get; set;
		}

		public uint MaxLv
		{
			get; set;
		}

		public uint LvToStar
		{
			get; set;
		}

		/// <summary>
		/// Hardness through Legendry are eight unsigned columns whose names, in the same order,
		/// also form the attribute columns of MaterialUpgradeBuff.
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

		public uint TempSet
		{
			get; set;
		}

		public uint SellPrice
		{
			get; set;
		}

		public uint Morale
		{
			get; set;
		}

		/// <summary>
		/// Same value as ID, which both loading paths set.
		/// </summary>
		public override uint GetKey()
		{
			return ID;
		}

		/// <summary>
		/// This is the longest header among these rows at twenty-two pairs. It returns false at the
		/// first mismatch, so a wrong name at Pic stops before ShopSort is read. Name and Pic, at
		/// positions 3 and 4 counting from 0, are the only STRING columns; all the others are NUM.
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
			if (Field1 != "PageType" || Type1 != "NUM")
			{
				return false;
			}

			string Field2 = DataStream.DecodeString();
			string Type2 = DataStream.DecodeString();
			if (Field2 != "ItemSort" || Type2 != "NUM")
			{
				return false;
			}

			string Field3 = DataStream.DecodeString();
			string Type3 = DataStream.DecodeString();
			if (Field3 != "Name" || Type3 != "STRING")
			{
				return false;
			}

			string Field4 = DataStream.DecodeString();
			string Type4 = DataStream.DecodeString();
			if (Field4 != "Pic" || Type4 != "STRING")
			{
				return false;
			}

			string Field5 = DataStream.DecodeString();
			string Type5 = DataStream.DecodeString();
			if (Field5 != "ShopSort" || Type5 != "NUM")
			{
				return false;
			}

			string Field6 = DataStream.DecodeString();
			string Type6 = DataStream.DecodeString();
			if (Field6 != "LvLimit" || Type6 != "NUM")
			{
				return false;
			}

			string Field7 = DataStream.DecodeString();
			string Type7 = DataStream.DecodeString();
			if (Field7 != "CostIdx" || Type7 != "NUM")
			{
				return false;
			}

			string Field8 = DataStream.DecodeString();
			string Type8 = DataStream.DecodeString();
			if (Field8 != "CostNum" || Type8 != "NUM")
			{
				return false;
			}

			string Field9 = DataStream.DecodeString();
			string Type9 = DataStream.DecodeString();
			if (Field9 != "MaxLv" || Type9 != "NUM")
			{
				return false;
			}

			string Field10 = DataStream.DecodeString();
			string Type10 = DataStream.DecodeString();
			if (Field10 != "LvToStar" || Type10 != "NUM")
			{
				return false;
			}

			string Field11 = DataStream.DecodeString();
			string Type11 = DataStream.DecodeString();
			if (Field11 != "Hardness" || Type11 != "NUM")
			{
				return false;
			}

			string Field12 = DataStream.DecodeString();
			string Type12 = DataStream.DecodeString();
			if (Field12 != "Keen" || Type12 != "NUM")
			{
				return false;
			}

			string Field13 = DataStream.DecodeString();
			string Type13 = DataStream.DecodeString();
			if (Field13 != "Destructive" || Type13 != "NUM")
			{
				return false;
			}

			string Field14 = DataStream.DecodeString();
			string Type14 = DataStream.DecodeString();
			if (Field14 != "Mag" || Type14 != "NUM")
			{
				return false;
			}

			string Field15 = DataStream.DecodeString();
			string Type15 = DataStream.DecodeString();
			if (Field15 != "Good" || Type15 != "NUM")
			{
				return false;
			}

			string Field16 = DataStream.DecodeString();
			string Type16 = DataStream.DecodeString();
			if (Field16 != "Evil" || Type16 != "NUM")
			{
				return false;
			}

			string Field17 = DataStream.DecodeString();
			string Type17 = DataStream.DecodeString();
			if (Field17 != "Luxury" || Type17 != "NUM")
			{
				return false;
			}

			string Field18 = DataStream.DecodeString();
			string Type18 = DataStream.DecodeString();
			if (Field18 != "Legendry" || Type18 != "NUM")
			{
				return false;
			}

			string Field19 = DataStream.DecodeString();
			string Type19 = DataStream.DecodeString();
			if (Field19 != "TempSet" || Type19 != "NUM")
			{
				return false;
			}

			string Field20 = DataStream.DecodeString();
			string Type20 = DataStream.DecodeString();
			if (Field20 != "SellPrice" || Type20 != "NUM")
			{
				return false;
			}

			string Field21 = DataStream.DecodeString();
			string Type21 = DataStream.DecodeString();
			if (Field21 != "Morale" || Type21 != "NUM")
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Reads twenty-two values in header order, with DecodeString for Name and Pic and
		/// DecodeUInt for the rest. A new column needs its pair added to OnVerifyHeader and its
		/// read added here at the same position, or every later property loads the wrong value.
		/// </summary>
		public override bool OnDeserialize(MemoryStreamDecoder DataStream)
		{
            ID = DataStream.DecodeUInt();
            PageType = DataStream.DecodeUInt();
            ItemSort = DataStream.DecodeUInt();
            Name = DataStream.DecodeString();
            Pic = DataStream.DecodeString();
            ShopSort = DataStream.DecodeUInt();
            LvLimit = DataStream.DecodeUInt();
            CostIdx = DataStream.DecodeUInt();
            CostNum = DataStream.DecodeUInt();
            MaxLv = DataStream.DecodeUInt();
            LvToStar = DataStream.DecodeUInt();
            Hardness = DataStream.DecodeUInt();
            Keen = DataStream.DecodeUInt();
            Destructive = DataStream.DecodeUInt();
            Mag = DataStream.DecodeUInt();
            Good = DataStream.DecodeUInt();
            Evil = DataStream.DecodeUInt();
            Luxury = DataStream.DecodeUInt();
            Legendry = DataStream.DecodeUInt();
            TempSet = DataStream.DecodeUInt();
            SellPrice = DataStream.DecodeUInt();
            Morale = DataStream.DecodeUInt();
			return true;
		}

		public override TableEntry CreateEntry()
		{
			return new MaterialTemplate();
		}

		/// <summary>
		/// Properties missing from Text keep defaults of zero or null. ID alone comes from Key, so
		/// key "101" yields ID 101 and GetKey 101.
		/// </summary>
		public override TableEntry CreateEntry(string Text, string Key)
		{
			MaterialTemplate Entry = JsonConvert.DeserializeObject<MaterialTemplate>(Text);
			Entry.ID = uint.Parse(Key);
			return Entry;
		}
	}
}
