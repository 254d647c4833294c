/*
 * Holds one row keyed by ID with a signed Type and three strings. It loads either from a
 * header-checked binary stream or from JSON plus a key. OnVerifyHeader and OnDeserialize must
 * agree on the five-column order ID, Type, Idx, Name, Pic.
 */
using System;
using Peldevio;
using UnityEngine;
using Newtonsoft.Json;

namespace EntityLibrary
{
	public class ItemTemplate : TableEntry
	{
		public ItemTemplate()
		{
		}

		public uint ID
		{
			get; set;
		}

		public int Type
		{
			get; set;
		}

		public string Idx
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

		public override uint GetKey()
		{
			return ID;
		}

		/// <summary>
		/// Type is the one INT-tagged column and is read with DecodeInt; every column after it is
		/// tagged STRING.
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
			if (Field1 != "Type" || Type1 != "INT")
			{
				return false;
			}

			string Field2 = DataStream.DecodeString();
			string Type2 = DataStream.DecodeString();
			if (Field2 != "Idx" || Type2 != "STRING")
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

			return true;
		}

		public override bool OnDeserialize(MemoryStreamDecoder DataStream)
		{
            ID = DataStream.DecodeUInt();
            Type = DataStream.DecodeInt();
            Idx = DataStream.DecodeString();
            Name = DataStream.DecodeString();
            Pic = DataStream.DecodeString();
			return true;
		}

		public override TableEntry CreateEntry()
		{
			return new ItemTemplate();
		}

		/// <summary>
		/// Only the key is parsed as a number, so key "3" sets ID 3, while Idx stays whatever
		/// string the JSON gives and stays null if it is missing.
		/// </summary>
		public override TableEntry CreateEntry(string Text, string Key)
		{
			ItemTemplate Entry = JsonConvert.DeserializeObject<ItemTemplate>(Text);
			Entry.ID = uint.Parse(Key);
			return Entry;
		}
	}
}
