/*
 * Table row with a numeric ID and a text Context. It loads either from a binary stream, after its
 * column header is checked, or from JSON text keyed by ID.
 */
namespace EntityLibrary
{
    using UnityEngine;
    using Peldevio;

    public class TernsOfServicesTemplate : TableEntry
    {
		public TernsOfServicesTemplate()
		{

		}

		public uint ID { get; set; }
		public string Context { get; set; }


		public override uint GetKey()
		{
			return this.ID;
		}

		/// <summary>
		/// Reads two name/type string pairs and fails on the first one that differs from ID/NUM and
		/// then Context/STRING. The order must match OnDeserialize.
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
		
			//Context
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "Context" || _TypeNow != "STRING")
			{
					return false;
			}
			}

			return true;
		}

		public override bool OnDeserialize(MemoryStreamDecoder DataStream)
		{
			this.ID = DataStream.DecodeUInt();
			this.Context = DataStream.DecodeString();

			return true;
		}

		public override TableEntry CreateEntry()
		{
			return (new TernsOfServicesTemplate());
		}

		/// <summary>
		/// The ID from the JSON body is overwritten by the key. uint.Parse throws on a non-numeric
		/// or negative key.
		/// </summary>
		public override TableEntry CreateEntry(string Text, string Key)
		{
			TernsOfServicesTemplate NewEntry = Newtonsoft.Json.JsonConvert.DeserializeObject<TernsOfServicesTemplate>(Text);
			NewEntry.ID = uint.Parse(Key);

			return NewEntry;
		}
    }
}
