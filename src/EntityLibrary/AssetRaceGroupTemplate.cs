/*
 * Maps a numeric ID to a picture string and a numeric group type. It loads the same two ways as
 * the other table entries. One way checks the binary header's column names and types, then decodes
 * values in the identical order. The other deserializes JSON and forces the ID from the key.
 * GetKey returns ID for lookups.
 */
using Peldevio;

namespace EntityLibrary
{
    /******************************************/
    /*	Class	: AssetRaceGroupTemplate 
	/*	Describe:	Define Static Class 
	/******************************************/
    public class AssetRaceGroupTemplate : TableEntry
    {

        /************************************/
        /* Static Member definition.
        /************************************/

        /************************************/
        /* Constructor && Destructor
        /************************************/
        public AssetRaceGroupTemplate()
        {

        }

        /************************************/
        /* Public Member definition.
        /************************************/
        public uint ID { get; set; }
        public string Pic { get; set; }
        public uint GroupType { get; set; }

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
        /// Expects exactly ID:NUM, Pic:STRING, GroupType:NUM in that order; the first pair that
        /// differs returns false.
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

            // Pic
            sFieldName = DataStream.DecodeString();
            sFieldType = DataStream.DecodeString();
            if (sFieldName != "Pic" || sFieldType != "STRING")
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

            return true;
        }

        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
            // The decode order must mirror the header order above, since values are read
            // positionally with no name check.
            ID = DataStream.DecodeUInt();
            Pic = DataStream.DecodeString();
            GroupType = DataStream.DecodeUInt();
            return true;
        }

        public override TableEntry CreateEntry()
        {
            return new AssetRaceGroupTemplate();
        }

        public override TableEntry CreateEntry(string Text, string Key)
        {
            AssetRaceGroupTemplate Result;

            // Deserialize
            Result = Newtonsoft.Json.JsonConvert.DeserializeObject<AssetRaceGroupTemplate>(Text);
            // The key replaces any ID in the JSON, and a key that is not a valid uint makes
            // uint.Parse throw before the row is returned.
            Result.ID = uint.Parse(Key);

            return Result;
        }
    }
}
