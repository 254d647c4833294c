/*
 * Holds one row of a three-column table keyed by Index instead of ID: an unsigned Index, a String
 * value and a boolean ShopName. OnVerifyHeader checks the pairs Index NUM, String STRING and
 * ShopName BOOL in that order. OnDeserialize then reads the matching uint, string and bool.
 * CreateEntry(Text, Key) loads the row from JSON and sets Index from the key.
 */
using System;
using Peldevio;
using Newtonsoft.Json;

namespace EntityLibrary
{
    public class Filtering : TableEntry
    {
		///Index///
		[JsonProperty("___Index")]
        public uint Index
        {
            get;
            set;
        }

		///String///
		[JsonProperty("String")]
        public string String
        {
            get;
            set;
        }

		///公会中商话是否屏蔽///
		[JsonProperty("ShopName")]
        public bool ShopName
        {
            // ShopName is a boolean column: the BOOL tag pairs with DecodeBool, and on the JSON
            // path it is false when the text omits it.
            get;
            set;
        }

		/// <summary>
		/// The key is Index, so anything that looks rows up through GetKey uses this column.
		/// </summary>
		public override uint GetKey()
	    {
		    return Index;
	    }

        public override bool OnVerifyHeader(MemoryStreamDecoder DataStream)
        {

			string debugStrColumn1 = DataStream.DecodeString();
			string debugStrColumn2 = DataStream.DecodeString();
            if (debugStrColumn1 != "Index" || debugStrColumn2 != "NUM") return false;

			string debugStrColumn3 = DataStream.DecodeString();
			string debugStrColumn4 = DataStream.DecodeString();
            if (debugStrColumn3 != "String" || debugStrColumn4 != "STRING") return false;

			string debugStrColumn5 = DataStream.DecodeString();
			string debugStrColumn6 = DataStream.DecodeString();
            if (debugStrColumn5 != "ShopName" || debugStrColumn6 != "BOOL") return false;

            return true;
        }

        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
			Index = DataStream.DecodeUInt();
			String = DataStream.DecodeString();
			ShopName = DataStream.DecodeBool();

			return true;
		}

        public override TableEntry CreateEntry()
        {
            return new Filtering();
        }

        public override TableEntry CreateEntry(string Text, string Key)
        {
            var entry = JsonConvert.DeserializeObject<Filtering>(Text);
            // Index, not an ID, takes the parsed key. A key such as x or -1 makes uint.Parse
            // throw.
            entry.Index = uint.Parse(Key);
            return entry;
        }
    }
}
