/*
 * Weapon rack table row with 15 columns, mostly unsigned numbers plus three strings: NAME, ShopPic
 * and Pic1. OnVerifyHeader first checks a binary stream column by column, reading a name and a
 * type tag for each and returning false at the first mismatch. OnDeserialize then reads values in
 * that same sequence. The JSON overload of CreateEntry fills properties by name and then sets ID
 * from the key.
 */
namespace EntityLibrary
{
    using UnityEngine;
    using Peldevio;

	public class WeaponRackTemplate : TableEntry
	{
		public WeaponRackTemplate()
		{

		}

		/// <summary>
		/// Column order in the binary table: ID, NAME, ItemSort, SellFlag, ShopPic, Pic1, then the
		/// level, cost, unlock and selling numbers.
		/// </summary>
		public uint ID { get; set; }
		/// <summary>
		/// NAME is upper case in both the property and the header check. Newtonsoft matches JSON
		/// property names case-insensitively by default, but the binary header comparison is exact.
		/// </summary>
		public string NAME { get; set; }
		public uint ItemSort { get; set; }
		public uint SellFlag { get; set; }
		public string ShopPic { get; set; }
		public string Pic1 { get; set; }
		public uint LvLimit { get; set; }
		public uint CostIdx { get; set; }
		public uint CostNum { get; set; }
		public uint UnlockLv { get; set; }
		public uint UnlockCostIdx { get; set; }
		public uint UnlockCostNum { get; set; }
		public uint HangSellLimit { get; set; }
		public uint MoneySave { get; set; }
		public uint SellTime { get; set; }


		public override uint GetKey()
		{
			return this.ID;
		}

		/// <summary>
		/// Consumes fifteen name/type pairs when the header is valid, and fewer when it stops early
		/// at a mismatch.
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
		
			//NAME
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			// The STRING tag here pairs with DecodeString for NAME. The three string columns are
			// NAME, ShopPic and Pic1.
			if (_NameNow != "NAME" || _TypeNow != "STRING")
			{
					return false;
			}
			}

			//ItemSort
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "ItemSort" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//SellFlag
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "SellFlag" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//ShopPic
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "ShopPic" || _TypeNow != "STRING")
			{
					return false;
			}
			}

			//Pic1
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "Pic1" || _TypeNow != "STRING")
			{
					return false;
			}
			}

			//LvLimit
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "LvLimit" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//CostIdx
			{
			// CostIdx/CostNum and UnlockCostIdx/UnlockCostNum are adjacent NUM pairs. A pair
			// exported in the other order fails at its first column, because names are compared
			// and not just tags.
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "CostIdx" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//CostNum
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "CostNum" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//UnlockLv
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "UnlockLv" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//UnlockCostIdx
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "UnlockCostIdx" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//UnlockCostNum
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "UnlockCostNum" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//HangSellLimit
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "HangSellLimit" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//MoneySave
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "MoneySave" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//SellTime
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "SellTime" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			return true;
		}

		/// <summary>
		/// Each DecodeUInt and DecodeString call must stay aligned with the header sequence. The
		/// method itself returns true in every case.
		/// </summary>
		public override bool OnDeserialize(MemoryStreamDecoder DataStream)
		{
			this.ID = DataStream.DecodeUInt();
			this.NAME = DataStream.DecodeString();
			this.ItemSort = DataStream.DecodeUInt();
			this.SellFlag = DataStream.DecodeUInt();
			this.ShopPic = DataStream.DecodeString();
			this.Pic1 = DataStream.DecodeString();
			this.LvLimit = DataStream.DecodeUInt();
			this.CostIdx = DataStream.DecodeUInt();
			this.CostNum = DataStream.DecodeUInt();
			this.UnlockLv = DataStream.DecodeUInt();
			this.UnlockCostIdx = DataStream.DecodeUInt();
			this.UnlockCostNum = DataStream.DecodeUInt();
			this.HangSellLimit = DataStream.DecodeUInt();
			this.MoneySave = DataStream.DecodeUInt();
			this.SellTime = DataStream.DecodeUInt();

			return true;
		}

		public override TableEntry CreateEntry()
		{
			return (new WeaponRackTemplate());
		}

		/// <summary>
		/// ID comes from the key via uint.Parse, which throws on text that is not a non-negative
		/// number within uint range.
		/// </summary>
		public override TableEntry CreateEntry(string Text, string Key)
		{
			WeaponRackTemplate NewEntry = Newtonsoft.Json.JsonConvert.DeserializeObject<WeaponRackTemplate>(Text);
			NewEntry.ID = uint.Parse(Key);

			return NewEntry;
		}
	}

}
