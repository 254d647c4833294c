/*
 * Weapon definition row with 35 columns. They hold six leading numbers, a Name and four picture
 * strings, a SellPrice, four cost groups, forge values, EquipFlag, and the WeaponAtk, Atk, Def and
 * Mag values. The binary load has two phases. OnVerifyHeader walks the column header as name/type
 * pairs and returns false at the first column whose name or tag differs. OnDeserialize then reads
 * one row's values in exactly that order. CreateEntry() supplies an empty instance for the binary
 * path, while CreateEntry(Text, Key) builds one from JSON and takes ID from the key.
 */
namespace EntityLibrary
{
    using UnityEngine;
    using Peldevio;

	public class WeaponTemplate : TableEntry
	{
		public WeaponTemplate()
		{

		}

		/// <summary>
		/// ID through TitleStar are six NUM columns that open both the header and each row.
		/// </summary>
		public uint ID { get; set; }
		public uint Type { get; set; }
		public uint ArmAttr { get; set; }
		public uint ArmStar { get; set; }
		public uint TitleAttr { get; set; }
		public uint TitleStar { get; set; }
		/// <summary>
		/// Name and the four picture columns are the only STRING columns, in the order Name,
		/// ArmPic, TitlePic, ColArmPic, ColTitlePic.
		/// </summary>
		public string Name { get; set; }
		public string ArmPic { get; set; }
		public string TitlePic { get; set; }
		public string ColArmPic { get; set; }
		public string ColTitlePic { get; set; }
		public uint SellPrice { get; set; }
		/// <summary>
		/// Four cost groups follow SellPrice, each made of four NUM columns: type, index, count and
		/// output. The third group names its index column CostItem3 in both the property and the
		/// header. Renaming only the property stops JSON from filling it, and changing only the
		/// header string fails the binary check.
		/// </summary>
		public uint CostType1 { get; set; }
		public uint CostIdx1 { get; set; }
		public uint CostNum1 { get; set; }
		public uint OutputNum1 { get; set; }
		public uint CostType2 { get; set; }
		public uint CostIdx2 { get; set; }
		public uint CostNum2 { get; set; }
		public uint OutputNum2 { get; set; }
		public uint CostType3 { get; set; }
		public uint CostItem3 { get; set; }
		public uint CostNum3 { get; set; }
		public uint OutputNum3 { get; set; }
		public uint CostType4 { get; set; }
		public uint CostIdx4 { get; set; }
		public uint CostNum4 { get; set; }
		public uint OutputNum4 { get; set; }
		/// <summary>
		/// FirstForge and ForgeSocre follow the last cost group in this order. ForgeSocre is
		/// spelled the same way in the header check, so the exported column must use that spelling.
		/// </summary>
		public uint FirstForge { get; set; }
		public uint ForgeSocre { get; set; }
		public uint EquipFlag { get; set; }
		/// <summary>
		/// WeaponAtk, Atk, Def and Mag close the row, and Mag is the last column checked and read.
		/// </summary>
		public uint WeaponAtk { get; set; }
		public uint Atk { get; set; }
		public uint Def { get; set; }
		public uint Mag { get; set; }


		public override uint GetKey()
		{
			return this.ID;
		}

		/// <summary>
		/// Reads thirty-five string pairs on success. Each block declares its own _NameNow and
		/// _TypeNow inside braces so the same names can be reused.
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

			//TitleAttr
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "TitleAttr" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//TitleStar
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "TitleStar" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//Name
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			// First STRING column. Tags switch from NUM to STRING here and back to NUM at
			// SellPrice.
			if (_NameNow != "Name" || _TypeNow != "STRING")
			{
					return false;
			}
			}

			//ArmPic
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "ArmPic" || _TypeNow != "STRING")
			{
					return false;
			}
			}

			//TitlePic
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "TitlePic" || _TypeNow != "STRING")
			{
					return false;
			}
			}

			//ColArmPic
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "ColArmPic" || _TypeNow != "STRING")
			{
					return false;
			}
			}

			//ColTitlePic
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "ColTitlePic" || _TypeNow != "STRING")
			{
					return false;
			}
			}

			//SellPrice
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "SellPrice" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//CostType1
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			// Start of the first cost group. Each group is checked as type, index, count, output,
			// so a group missing from the export fails on the next name.
			if (_NameNow != "CostType1" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//CostIdx1
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "CostIdx1" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//CostNum1
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "CostNum1" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//OutputNum1
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "OutputNum1" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//CostType2
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "CostType2" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//CostIdx2
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "CostIdx2" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//CostNum2
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "CostNum2" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//OutputNum2
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "OutputNum2" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//CostType3
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "CostType3" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//CostItem3
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			// The third group's index column is checked as CostItem3, not CostIdx3.
			if (_NameNow != "CostItem3" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//CostNum3
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "CostNum3" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//OutputNum3
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "OutputNum3" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//CostType4
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "CostType4" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//CostIdx4
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "CostIdx4" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//CostNum4
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "CostNum4" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//OutputNum4
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "OutputNum4" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//FirstForge
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "FirstForge" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//ForgeSocre
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "ForgeSocre" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//EquipFlag
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "EquipFlag" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//WeaponAtk
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "WeaponAtk" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//Atk
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "Atk" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//Def
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "Def" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//Mag
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			// Last header column: reaching the return below means all 35 name/tag pairs matched.
			if (_NameNow != "Mag" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			return true;
		}

		/// <summary>
		/// Has no checks of its own, so it depends on OnVerifyHeader having accepted this exact
		/// order. If a line here is moved, values land in the wrong properties without any error.
		/// It returns true in every case.
		/// </summary>
		public override bool OnDeserialize(MemoryStreamDecoder DataStream)
		{
			this.ID = DataStream.DecodeUInt();
			this.Type = DataStream.DecodeUInt();
			this.ArmAttr = DataStream.DecodeUInt();
			this.ArmStar = DataStream.DecodeUInt();
			this.TitleAttr = DataStream.DecodeUInt();
			this.TitleStar = DataStream.DecodeUInt();
			// Five DecodeString calls read Name and the picture columns, matching their STRING
			// tags.
			this.Name = DataStream.DecodeString();
			this.ArmPic = DataStream.DecodeString();
			this.TitlePic = DataStream.DecodeString();
			this.ColArmPic = DataStream.DecodeString();
			this.ColTitlePic = DataStream.DecodeString();
			this.SellPrice = DataStream.DecodeUInt();
			// Cost groups are read one group at a time, four values each, in the same order as the
			// header.
			this.CostType1 = DataStream.DecodeUInt();
			this.CostIdx1 = DataStream.DecodeUInt();
			this.CostNum1 = DataStream.DecodeUInt();
			this.OutputNum1 = DataStream.DecodeUInt();
			this.CostType2 = DataStream.DecodeUInt();
			this.CostIdx2 = DataStream.DecodeUInt();
			this.CostNum2 = DataStream.DecodeUInt();
			this.OutputNum2 = DataStream.DecodeUInt();
			this.CostType3 = DataStream.DecodeUInt();
			this.CostItem3 = DataStream.DecodeUInt();
			this.CostNum3 = DataStream.DecodeUInt();
			this.OutputNum3 = DataStream.DecodeUInt();
			this.CostType4 = DataStream.DecodeUInt();
			this.CostIdx4 = DataStream.DecodeUInt();
			this.CostNum4 = DataStream.DecodeUInt();
			this.OutputNum4 = DataStream.DecodeUInt();
			this.FirstForge = DataStream.DecodeUInt();
			this.ForgeSocre = DataStream.DecodeUInt();
			this.EquipFlag = DataStream.DecodeUInt();
			this.WeaponAtk = DataStream.DecodeUInt();
			this.Atk = DataStream.DecodeUInt();
			this.Def = DataStream.DecodeUInt();
			this.Mag = DataStream.DecodeUInt();

			return true;
		}

		public override TableEntry CreateEntry()
		{
			return (new WeaponTemplate());
		}

		/// <summary>
		/// Fills properties by name from Text, then sets ID from Key, so the key overrides any ID
		/// in the text. uint.Parse throws on a non-numeric, negative or too large key.
		/// </summary>
		public override TableEntry CreateEntry(string Text, string Key)
		{
			WeaponTemplate NewEntry = Newtonsoft.Json.JsonConvert.DeserializeObject<WeaponTemplate>(Text);
			NewEntry.ID = uint.Parse(Key);

			return NewEntry;
		}
	}
}
