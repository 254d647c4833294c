/*
 * Holds one row of a two-column table, an unsigned ID and an unsigned Score, and fills it from a
 * binary stream or from JSON. On the binary path, OnVerifyHeader checks the stream's column names
 * and type tags first. OnDeserialize then reads the two values in that same order.
 * CreateEntry(Text, Key) builds the row from JSON and takes ID from the key rather than from the
 * text.
 */
using Peldevio;
using Newtonsoft.Json;

namespace EntityLibrary
{
    public class CardRaceWinBonusTemplate : TableEntry
    {
		///ID///
		[JsonProperty("___ID")]
        public uint ID
        {
            get;
            set;
        }

		///采集中竞速达成奖励///
		[JsonProperty("Score")]
        public uint Score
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
            // Each header column is two strings, a name and then a type tag. The NUM tag is the
            // one paired with DecodeUInt in OnDeserialize.
            if (debugStrColumn1 != "ID" || debugStrColumn2 != "NUM") return false;

			string debugStrColumn3 = DataStream.DecodeString();
			string debugStrColumn4 = DataStream.DecodeString();
            if (debugStrColumn3 != "Score" || debugStrColumn4 != "NUM") return false;

            return true;
        }

        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
			ID = DataStream.DecodeUInt();
			Score = DataStream.DecodeUInt();

			return true;
		}

        public override TableEntry CreateEntry()
        {
            return new CardRaceWinBonusTemplate();
        }

        public override TableEntry CreateEntry(string Text, string Key)
        {
            var entry = JsonConvert.DeserializeObject<CardRaceWinBonusTemplate>(Text);
            entry.ID = uint.Parse(Key);
            return entry;
        }
    }
}
