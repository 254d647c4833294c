/*
 * Weapon buff table row with six columns: ID, Type, ArmAttr, ArmStar, BuffType and the BuffInco
 * string. It follows the same two-phase binary load as the other templates, a header check and
 * then a row read in the same column order. It also has a JSON path that takes the ID from the
 * key.
 */
namespace EntityLibrary
{
    using UnityEngine;
    using Peldevio;

	public class WeaponBuffTemplate : TableEntry
	{
		public WeaponBuffTemplate()
		{

		}

		public uint ID { get; set; }
		public uint Type { get; set; }
		public uint ArmAttr { get; set; }
		public uint ArmStar { get; set; }
		public uint BuffType { get; set; }
		public string BuffInco { get; set; }


		public override uint GetKey()
		{
			return this.ID;
		}

		/// <summary>
		/// Five NUM columns come first and BuffInco is the STRING column last. The spelling
		/// BuffInco must match the exported header exactly.
		/// </summary>
		public override bool OnVerifyHeader(MemoryStreamDecoder DataStream)
		{
			//ID
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "ID" || _TypeNow != "NUM")
			{
					return false;
			}
			}
		
			//Type
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "Type" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//ArmAttr
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "ArmAttr" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//ArmStar
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "ArmStar" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//BuffType
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "BuffType" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//BuffInco
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "BuffInco" || _TypeNow != "STRING")
			{
					return false;
			}
			}

			return true;
		}

		/// <summary>
		/// Reads the six values in header order. Swapping lines here without changing the header
		/// shifts every later value into the wrong property.
		/// </summary>
		public override bool OnDeserialize(MemoryStreamDecoder DataStream)
		{
			this.ID = DataStream.DecodeUInt();
			this.Type = DataStream.DecodeUInt();
			this.ArmAttr = DataStream.DecodeUInt();
			this.ArmStar = DataStream.DecodeUInt();
			this.BuffType = DataStream.DecodeUInt();
			this.BuffInco = DataStream.DecodeString();

			return true;
		}

		public override TableEntry CreateEntry()
		{
			return (new WeaponBuffTemplate());
		}

		/// <summary>
		/// The key string becomes ID after JSON deserialization, overriding any ID in the text.
		/// </summary>
		public override TableEntry CreateEntry(string Text, string Key)
		{
			WeaponBuffTemplate NewEntry = Newtonsoft.Json.JsonConvert.DeserializeObject<WeaponBuffTemplate>(Text);
			NewEntry.ID = uint.Parse(Key);

			return NewEntry;
		}
	}
}
