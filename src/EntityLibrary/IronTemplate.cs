/*
 * Holds one table row keyed by ID. Its fourteen columns are unsigned numbers, three strings, one
 * float and one signed integer. OnVerifyHeader checks the stream's column names and type tags.
 * OnDeserialize reads the values in the same order, using the decode call that matches each tag.
 * CreateEntry(Text, Key) builds a row from JSON and takes ID from the key.
 */
using Peldevio;
using UnityEngine;
using Newtonsoft.Json;

namespace EntityLibrary
{
	public class IronTemplate : TableEntry
	{
		public IronTemplate()
		{
		}

		public uint ID
		{
			get; set;
		}

		public string NAME
		{
			get; set;
		}

		public uint ItemSort
		{
			get; set;
		}

		public uint SellFlag
		{
			get; set;
		}

		public string ShopPic
		{
			get; set;
		}

		public string Pic1
		{
			get; set;
		}

		public uint LvLimit
		{
			get; set;
		}

		public uint CostIdx
		{
			get; set;
		}

		public uint CostNum
		{
			get; set;
		}

		public uint UnlockLv
		{
			get; set;
		}

		public uint UnlockCostIdx
		{
			get; set;
		}

		public uint UnlockCostNum
		{
			get; set;
		}

		public float FireSpeed
		{
			get; set;
		}

		/// <summary>
		/// Signed, unlike the other numeric columns, and read with DecodeInt, so negative values
		/// can be stored.
		/// </summary>
		public int ForgingCountdown
		{
			get; set;
		}

		public override uint GetKey()
		{
			return ID;
		}

		/// <summary>
		/// Each of the fourteen pairs must match exactly, case included, because string != compares
		/// ordinally. The tag decides the later decode call: NUM goes to DecodeUInt, STRING to
		/// DecodeString, FLOAT to DecodeFloat and INT to DecodeInt. Changing a property's C# type
		/// therefore means changing its tag here as well.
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
			if (Field1 != "NAME" || Type1 != "STRING")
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
			if (Field3 != "SellFlag" || Type3 != "NUM")
			{
				return false;
			}

			string Field4 = DataStream.DecodeString();
			string Type4 = DataStream.DecodeString();
			if (Field4 != "ShopPic" || Type4 != "STRING")
			{
				return false;
			}

			string Field5 = DataStream.DecodeString();
			string Type5 = DataStream.DecodeString();
			if (Field5 != "Pic1" || Type5 != "STRING")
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
			if (Field9 != "UnlockLv" || Type9 != "NUM")
			{
				return false;
			}

			string Field10 = DataStream.DecodeString();
			string Type10 = DataStream.DecodeString();
			if (Field10 != "UnlockCostIdx" || Type10 != "NUM")
			{
				return false;
			}

			string Field11 = DataStream.DecodeString();
			string Type11 = DataStream.DecodeString();
			if (Field11 != "UnlockCostNum" || Type11 != "NUM")
			{
				return false;
			}

			string Field12 = DataStream.DecodeString();
			string Type12 = DataStream.DecodeString();
			// FireSpeed and ForgingCountdown are the only columns in this row tagged neither NUM
			// nor STRING.
			if (Field12 != "FireSpeed" || Type12 != "FLOAT")
			{
				return false;
			}

			string Field13 = DataStream.DecodeString();
			string Type13 = DataStream.DecodeString();
			if (Field13 != "ForgingCountdown" || Type13 != "INT")
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Values follow header order, and each one is read with the call that matches its tag;
		/// using the wrong call at one position can put every later read out of step, for example
		/// FireSpeed read with DecodeUInt would misplace ForgingCountdown.
		/// </summary>
		public override bool OnDeserialize(MemoryStreamDecoder DataStream)
		{
            ID = DataStream.DecodeUInt();
            NAME = DataStream.DecodeString();
            ItemSort = DataStream.DecodeUInt();
            SellFlag = DataStream.DecodeUInt();
            ShopPic = DataStream.DecodeString();
            Pic1 = DataStream.DecodeString();
            LvLimit = DataStream.DecodeUInt();
            CostIdx = DataStream.DecodeUInt();
            CostNum = DataStream.DecodeUInt();
            UnlockLv = DataStream.DecodeUInt();
            UnlockCostIdx = DataStream.DecodeUInt();
            UnlockCostNum = DataStream.DecodeUInt();
            FireSpeed = DataStream.DecodeFloat();
            ForgingCountdown = DataStream.DecodeInt();
			return true;
		}

		public override TableEntry CreateEntry()
		{
			return new IronTemplate();
		}

		/// <summary>
		/// JSON binds by property name, and properties absent from Text keep their defaults: zero,
		/// 0f, or null for the strings. ID then comes from Key alone, so key "8" gives ID 8.
		/// </summary>
		public override TableEntry CreateEntry(string Text, string Key)
		{
			IronTemplate Entry = JsonConvert.DeserializeObject<IronTemplate>(Text);
			Entry.ID = uint.Parse(Key);
			return Entry;
		}
	}
}
