/*
 * Holds one row of a four-column table, an unsigned ID, two strings Name and Pic, and an unsigned
 * Count, loaded from a binary stream or from JSON. OnVerifyHeader must accept the eight header
 * strings before OnDeserialize reads the four values in the same order. CreateEntry(Text, Key)
 * fills the row from JSON and then overwrites ID with the parsed key, which GetKey returns.
 */
using Peldevio;
using Newtonsoft.Json;

namespace EntityLibrary
{
    public class ExpansionItem : TableEntry
    {
		///N_ID///
		[JsonProperty("___ID")]
        public uint ID
        {
            get;
            set;
        }

		///鍚嶅瓧///
		[JsonProperty("Name")]
        public string Name
        {
            get;
            set;
        }

		///图片///
		[JsonProperty("Pic")]
        public string Pic
        {
            get;
            set;
        }

		///数量///
		[JsonProperty("Count")]
        public uint Count
        {
            get;
            set;
        }

		public override uint GetKey()
	    {
		    return ID;
	    }

        public override bool OnVerifyHeader(MemoryStreamDecoder DataStream)
        {

			string debugStrColumn1 = DataStream.DecodeString();
			string debugStrColumn2 = DataStream.DecodeString();
            if (debugStrColumn1 != "ID" || debugStrColumn2 != "NUM") return false;

			string debugStrColumn3 = DataStream.DecodeString();
			string debugStrColumn4 = DataStream.DecodeString();
            if (debugStrColumn3 != "Name" || debugStrColumn4 != "STRING") return false;

			string debugStrColumn5 = DataStream.DecodeString();
			string debugStrColumn6 = DataStream.DecodeString();
            if (debugStrColumn5 != "Pic" || debugStrColumn6 != "STRING") return false;

			string debugStrColumn7 = DataStream.DecodeString();
			string debugStrColumn8 = DataStream.DecodeString();
            if (debugStrColumn7 != "Count" || debugStrColumn8 != "NUM") return false;

            return true;
        }

        /// <summary>
        /// Count is read with DecodeUInt, so it holds a value from 0 up and cannot be negative.
        /// </summary>
        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
			ID = DataStream.DecodeUInt();
			Name = DataStream.DecodeString();
			Pic = DataStream.DecodeString();
			Count = DataStream.DecodeUInt();

			return true;
		}

        public override TableEntry CreateEntry()
        {
            return new ExpansionItem();
        }

        /// <summary>
        /// uint.Parse rejects keys such as 12a or -3 with an exception, so the JSON path needs a
        /// numeric key between 0 and 4294967295.
        /// </summary>
        public override TableEntry CreateEntry(string Text, string Key)
        {
            var entry = JsonConvert.DeserializeObject<ExpansionItem>(Text);
            entry.ID = uint.Parse(Key);
            return entry;
        }
    }
}
