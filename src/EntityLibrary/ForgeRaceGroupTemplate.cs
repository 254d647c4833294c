/*
 * Holds one row of a three-column table, an unsigned ID, a string Pic and an unsigned GroupType,
 * loaded from a binary stream or from JSON. OnVerifyHeader consumes six header strings, a name and
 * a tag per column, before OnDeserialize reads ID, Pic and GroupType in that order.
 * CreateEntry(Text, Key) loads the row from JSON and sets ID from the key.
 */
using Peldevio;
using Newtonsoft.Json;

namespace EntityLibrary
{
    public class ForgeRaceGroupTemplate : TableEntry
    {
		///ID///
		[JsonProperty("___ID")]
        public uint ID
        {
            get;
            set;
        }

		///缇や俊鎭鍥剧墖///
		[JsonProperty("Pic")]
        public string Pic
        {
            get;
            set;
        }

		///缇や俊鎭绫诲瀷///
		[JsonProperty("GroupType")]
        public uint GroupType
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
            if (debugStrColumn3 != "Pic" || debugStrColumn4 != "STRING") return false;

			string debugStrColumn5 = DataStream.DecodeString();
			string debugStrColumn6 = DataStream.DecodeString();
            if (debugStrColumn5 != "GroupType" || debugStrColumn6 != "NUM") return false;

            return true;
        }

        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
			ID = DataStream.DecodeUInt();
			Pic = DataStream.DecodeString();
			GroupType = DataStream.DecodeUInt();

			return true;
		}

        public override TableEntry CreateEntry()
        {
            return new ForgeRaceGroupTemplate();
        }

        /// <summary>
        /// Json.NET fills Pic and GroupType by name, and then ID is set from Key. A key of 7 gives
        /// ID 7 whatever ___ID the text holds.
        /// </summary>
        public override TableEntry CreateEntry(string Text, string Key)
        {
            var entry = JsonConvert.DeserializeObject<ForgeRaceGroupTemplate>(Text);
            entry.ID = uint.Parse(Key);
            return entry;
        }
    }
}
