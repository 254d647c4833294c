/*
 * Describes one reward band: an ID, a group type and index, a signed rank range and percent range,
 * and five reward ID and count pairs. Rows load either from a binary stream or from JSON. For the
 * stream, OnVerifyHeader checks all seventeen columns by name and type, and OnDeserialize then
 * reads the values in the same order. For JSON, CreateEntry(Text, Key) builds the row and takes
 * the ID from the key. GetKey returns ID so rows can be looked up by it. Nothing here checks how
 * the range fields relate, such as Begin not exceeding End.
 */
using Peldevio;

namespace EntityLibrary
{
    /******************************************/
    /*	Class	: AssetRaceRewardTemplate 
	/*	Describe:	Define Static Class 
	/******************************************/
    public class AssetRaceRewardTemplate : TableEntry
    {

        /************************************/
        /* Static Member definition.
        /************************************/

        /************************************/
        /* Constructor && Destructor
        /************************************/
        public AssetRaceRewardTemplate()
        {

        }

        /************************************/
        /* Public Member definition.
        /************************************/
        public uint ID { get; set; }
        public uint GroupType { get; set; }
        public uint idx { get; set; }
        /// <summary>
        /// Rank and percent bounds are signed int (column type "INT"), unlike the unsigned "NUM"
        /// columns, so they can hold negative values.
        /// </summary>
        public int BeginRank { get; set; }
        public int EndRank { get; set; }
        public int BeginPercent { get; set; }
        public int EndPercent { get; set; }
        /// <summary>
        /// Rewards are stored as five fixed slots, each an ID followed by its count; both the
        /// header check and decoding walk them as ID1, NUM1, ID2, NUM2 and so on.
        /// </summary>
        public uint RewardID1 { get; set; }
        public uint RewardNUM1 { get; set; }
        public uint RewardID2 { get; set; }
        public uint RewardNUM2 { get; set; }
        public uint RewardID3 { get; set; }
        public uint RewardNUM3 { get; set; }
        public uint RewardID4 { get; set; }
        public uint RewardNUM4 { get; set; }
        public uint RewardID5 { get; set; }
        public uint RewardNUM5 { get; set; }

        /************************************/
        /* Internal Member definition.
        /************************************/


        /************************************/
        /* Utility Function
        /************************************/
        public override uint GetKey()
        {
            return ID;
        }

        /// <summary>
        /// Checks seventeen name/type pairs in fixed order and stops with false on the first
        /// mismatch, so adding, removing or reordering a column here needs the same change in
        /// OnDeserialize and in whatever produces the stream.
        /// </summary>
        public override bool OnVerifyHeader(MemoryStreamDecoder DataStream)
        {
            string sFieldName = "";
            string sFieldType = "";
            // ID
            sFieldName = DataStream.DecodeString();
            sFieldType = DataStream.DecodeString();
            if (sFieldName != "ID" || sFieldType != "NUM")
            {
                return false;
            }

            // GroupType
            sFieldName = DataStream.DecodeString();
            sFieldType = DataStream.DecodeString();
            if (sFieldName != "GroupType" || sFieldType != "NUM")
            {
                return false;
            }

            // idx
            sFieldName = DataStream.DecodeString();
            sFieldType = DataStream.DecodeString();
            if (sFieldName != "idx" || sFieldType != "NUM")
            {
                return false;
            }

            // BeginRank
            sFieldName = DataStream.DecodeString();
            sFieldType = DataStream.DecodeString();
            if (sFieldName != "BeginRank" || sFieldType != "INT")
            {
                return false;
            }

            // EndRank
            sFieldName = DataStream.DecodeString();
            sFieldType = DataStream.DecodeString();
            if (sFieldName != "EndRank" || sFieldType != "INT")
            {
                return false;
            }

            // BeginPercent
            sFieldName = DataStream.DecodeString();
            sFieldType = DataStream.DecodeString();
            if (sFieldName != "BeginPercent" || sFieldType != "INT")
            {
                return false;
            }

            // EndPercent
            sFieldName = DataStream.DecodeString();
            sFieldType = DataStream.DecodeString();
            if (sFieldName != "EndPercent" || sFieldType != "INT")
            {
                return false;
            }

            // RewardID1
            sFieldName = DataStream.DecodeString();
            sFieldType = DataStream.DecodeString();
            if (sFieldName != "RewardID1" || sFieldType != "NUM")
            {
                return false;
            }

            // RewardNUM1
            sFieldName = DataStream.DecodeString();
            sFieldType = DataStream.DecodeString();
            if (sFieldName != "RewardNUM1" || sFieldType != "NUM")
            {
                return false;
            }

            // RewardID2
            sFieldName = DataStream.DecodeString();
            sFieldType = DataStream.DecodeString();
            if (sFieldName != "RewardID2" || sFieldType != "NUM")
            {
                return false;
            }

            // RewardNUM2
            sFieldName = DataStream.DecodeString();
            sFieldType = DataStream.DecodeString();
            if (sFieldName != "RewardNUM2" || sFieldType != "NUM")
            {
                return false;
            }

            // RewardID3
            sFieldName = DataStream.DecodeString();
            sFieldType = DataStream.DecodeString();
            if (sFieldName != "RewardID3" || sFieldType != "NUM")
            {
                return false;
            }

            // RewardNUM3
            sFieldName = DataStream.DecodeString();
            sFieldType = DataStream.DecodeString();
            if (sFieldName != "RewardNUM3" || sFieldType != "NUM")
            {
                return false;
            }

            // RewardID4
            sFieldName = DataStream.DecodeString();
            sFieldType = DataStream.DecodeString();
            if (sFieldName != "RewardID4" || sFieldType != "NUM")
            {
                return false;
            }

            // RewardNUM4
            sFieldName = DataStream.DecodeString();
            sFieldType = DataStream.DecodeString();
            if (sFieldName != "RewardNUM4" || sFieldType != "NUM")
            {
                return false;
            }

            // RewardID5
            sFieldName = DataStream.DecodeString();
            sFieldType = DataStream.DecodeString();
            if (sFieldName != "RewardID5" || sFieldType != "NUM")
            {
                return false;
            }

            // RewardNUM5
            sFieldName = DataStream.DecodeString();
            sFieldType = DataStream.DecodeString();
            if (sFieldName != "RewardNUM5" || sFieldType != "NUM")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads values positionally in the header's order: unsigned fields through DecodeUInt and
        /// the four range bounds through DecodeInt. This method itself never reports failure; it
        /// returns true unconditionally.
        /// </summary>
        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
            ID = DataStream.DecodeUInt();
            GroupType = DataStream.DecodeUInt();
            idx = DataStream.DecodeUInt();
            // These four use DecodeInt to match their "INT" header tags and int properties.
            BeginRank = DataStream.DecodeInt();
            EndRank = DataStream.DecodeInt();
            BeginPercent = DataStream.DecodeInt();
            EndPercent = DataStream.DecodeInt();
            RewardID1 = DataStream.DecodeUInt();
            RewardNUM1 = DataStream.DecodeUInt();
            RewardID2 = DataStream.DecodeUInt();
            RewardNUM2 = DataStream.DecodeUInt();
            RewardID3 = DataStream.DecodeUInt();
            RewardNUM3 = DataStream.DecodeUInt();
            RewardID4 = DataStream.DecodeUInt();
            RewardNUM4 = DataStream.DecodeUInt();
            RewardID5 = DataStream.DecodeUInt();
            RewardNUM5 = DataStream.DecodeUInt();
            return true;
        }

        /// <summary>
        /// Returns a blank row for OnDeserialize to fill.
        /// </summary>
        public override TableEntry CreateEntry()
        {
            return new AssetRaceRewardTemplate();
        }

        /// <summary>
        /// Newtonsoft maps JSON properties by name onto the public properties. ID then comes from
        /// Key, so Key "7" yields ID 7 whatever the JSON held, and a non-numeric key makes
        /// uint.Parse throw.
        /// </summary>
        public override TableEntry CreateEntry(string Text, string Key)
        {
            AssetRaceRewardTemplate Result;

            // Deserialize
            Result = Newtonsoft.Json.JsonConvert.DeserializeObject<AssetRaceRewardTemplate>(Text);
            Result.ID = uint.Parse(Key);

            return Result;
        }
    }
}
