/*
 * Row of a weapon collection reward table with seven unsigned columns: ID, Type, ArmAttr, ArmStar,
 * TitleAttr, RewardIdx and RewardNum. OnVerifyHeader confirms each column name with the NUM tag,
 * and OnDeserialize then reads seven DecodeUInt values in the same order. CreateEntry(Text, Key)
 * offers a JSON alternative keyed by ID.
 */
namespace EntityLibrary
{
    using UnityEngine;
    using Peldevio;

	public class WeaponCollectRewardTemplate : TableEntry
	{
		public WeaponCollectRewardTemplate()
		{

		}

		public uint ID { get; set; }
		public uint Type { get; set; }
		public uint ArmAttr { get; set; }
		public uint ArmStar { get; set; }
		public uint TitleAttr { get; set; }
		public uint RewardIdx { get; set; }
		public uint RewardNum { get; set; }


		public override uint GetKey()
		{
			return this.ID;
		}

		/// <summary>
		/// All seven columns carry the NUM tag. A column exported as INT or STRING makes the whole
		/// header fail even if its name is right.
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

			//RewardIdx
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "RewardIdx" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//RewardNum
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "RewardNum" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			return true;
		}

		/// <summary>
		/// Makes seven DecodeUInt calls in header order. This method cannot detect a missing
		/// column; it would only show up as shifted values.
		/// </summary>
		public override bool OnDeserialize(MemoryStreamDecoder DataStream)
		{
			this.ID = DataStream.DecodeUInt();
			this.Type = DataStream.DecodeUInt();
			this.ArmAttr = DataStream.DecodeUInt();
			this.ArmStar = DataStream.DecodeUInt();
			this.TitleAttr = DataStream.DecodeUInt();
			this.RewardIdx = DataStream.DecodeUInt();
			this.RewardNum = DataStream.DecodeUInt();

			return true;
		}

		public override TableEntry CreateEntry()
		{
			return (new WeaponCollectRewardTemplate());
		}

		/// <summary>
		/// Any ID present in the JSON is replaced by the parsed key. Keys such as "-1" or "abc"
		/// throw from uint.Parse.
		/// </summary>
		public override TableEntry CreateEntry(string Text, string Key)
		{
			WeaponCollectRewardTemplate NewEntry = Newtonsoft.Json.JsonConvert.DeserializeObject<WeaponCollectRewardTemplate>(Text);
			NewEntry.ID = uint.Parse(Key);

			return NewEntry;
		}
	}

}
