/*
 * Holds one row of an eight-column table and loads it from a binary stream or from JSON. The
 * columns are an unsigned ID, four strings (Name, Description, Caption and Picture) and three
 * unsigned numbers (DailyReward, GetItem and GetNum). The binary path needs OnVerifyHeader to
 * accept sixteen header strings, a name and a tag per column, before OnDeserialize reads the eight
 * values in that order. CreateEntry(Text, Key) builds the row from JSON by the JsonProperty names
 * and replaces ID with the parsed key, which GetKey then returns.
 */
using Peldevio;
using Newtonsoft.Json;

namespace EntityLibrary
{
    public class FacebookPostConfig : TableEntry
    {
		///无捞败///
		[JsonProperty("___ID")]
        public uint ID
        {
            // ID is mapped to the JSON name ___ID, but the key passed to CreateEntry(Text, Key)
            // overrides whatever the text holds.
            get;
            set;
        }

		///页巩///
		[JsonProperty("Name")]
        public string Name
        {
            get;
            set;
        }

		///鞘夸///
		[JsonProperty("Description")]
        public string Description
        {
            get;
            set;
        }

		///己掘///
		[JsonProperty("Caption")]
        public string Caption
        {
            get;
            set;
        }

		///巴钦什///
		[JsonProperty("Picture")]
        public string Picture
        {
            get;
            set;
        }

		///------沥蔼沛///
		[JsonProperty("DailyReward")]
        public uint DailyReward
        {
            get;
            set;
        }

		///焊惑沛ID///
		[JsonProperty("GetItem")]
        public uint GetItem
        {
            get;
            set;
        }

		///焊惑沛俺荐///
		[JsonProperty("GetNum")]
        public uint GetNum
        {
            get;
            set;
        }

		public override uint GetKey()
	    {
		    return ID;
	    }

        /// <summary>
        /// The first mismatched name or tag returns false and stops reading. For example, a Caption
        /// column tagged NUM fails after eight strings, because the three pairs before it pass.
        /// </summary>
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
            if (debugStrColumn5 != "Description" || debugStrColumn6 != "STRING") return false;

			string debugStrColumn7 = DataStream.DecodeString();
			string debugStrColumn8 = DataStream.DecodeString();
            if (debugStrColumn7 != "Caption" || debugStrColumn8 != "STRING") return false;

			string debugStrColumn9 = DataStream.DecodeString();
			string debugStrColumn10 = DataStream.DecodeString();
            if (debugStrColumn9 != "Picture" || debugStrColumn10 != "STRING") return false;

			string debugStrColumn11 = DataStream.DecodeString();
			string debugStrColumn12 = DataStream.DecodeString();
            if (debugStrColumn11 != "DailyReward" || debugStrColumn12 != "NUM") return false;

			string debugStrColumn13 = DataStream.DecodeString();
			string debugStrColumn14 = DataStream.DecodeString();
            if (debugStrColumn13 != "GetItem" || debugStrColumn14 != "NUM") return false;

			string debugStrColumn15 = DataStream.DecodeString();
			string debugStrColumn16 = DataStream.DecodeString();
            if (debugStrColumn15 != "GetNum" || debugStrColumn16 != "NUM") return false;

            return true;
        }

        /// <summary>
        /// Reads ID, then the four string columns in a row, then the three unsigned ones. It
        /// returns true without checking contents, so an empty Picture or a GetNum of 0 is kept as
        /// read.
        /// </summary>
        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
			ID = DataStream.DecodeUInt();
			Name = DataStream.DecodeString();
			Description = DataStream.DecodeString();
			Caption = DataStream.DecodeString();
			Picture = DataStream.DecodeString();
			DailyReward = DataStream.DecodeUInt();
			GetItem = DataStream.DecodeUInt();
			GetNum = DataStream.DecodeUInt();

			return true;
		}

        public override TableEntry CreateEntry()
        {
            return new FacebookPostConfig();
        }

        /// <summary>
        /// Properties absent from Text stay null for strings and 0 for numbers. Key must parse as a
        /// uint, or uint.Parse throws.
        /// </summary>
        public override TableEntry CreateEntry(string Text, string Key)
        {
            var entry = JsonConvert.DeserializeObject<FacebookPostConfig>(Text);
            entry.ID = uint.Parse(Key);
            return entry;
        }
    }
}
