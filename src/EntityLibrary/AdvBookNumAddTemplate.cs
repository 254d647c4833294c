/*
 * Describes one table row keyed by a numeric ID with a single unsigned RequestNum value. A row
 * comes either from a binary stream or from JSON text. For the stream, OnVerifyHeader first checks
 * the column list, and OnDeserialize then reads the values in that same column order. For JSON,
 * CreateEntry(Text, Key) builds the row and takes the ID from the key instead of the JSON. GetKey
 * exposes ID so rows can be stored and looked up by it.
 */
using Peldevio;

namespace EntityLibrary
{
    /******************************************/
    /*	Class	: AdvBookNumAddTemplate 
	/*	Describe:	Define Static Class 
	/******************************************/
    public class AdvBookNumAddTemplate : TableEntry
    {

        /************************************/
        /* Static Member definition.
        /************************************/

        /************************************/
        /* Constructor && Destructor
        /************************************/
        public AdvBookNumAddTemplate()
        {

        }

        /************************************/
        /* Public Member definition.
        /************************************/
        public uint ID { get; set; }
        public uint RequestNum { get; set; }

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
        /// Reads name/type string pairs in order and returns false on the first mismatch, so a
        /// reordered, renamed or retyped column rejects the whole header; "NUM" columns are the
        /// ones OnDeserialize reads with DecodeUInt.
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

            // RequestNum
            sFieldName = DataStream.DecodeString();
            sFieldType = DataStream.DecodeString();
            if (sFieldName != "RequestNum" || sFieldType != "NUM")
            {
                return false;
            }

            return true;
        }

        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
            ID = DataStream.DecodeUInt();
            RequestNum = DataStream.DecodeUInt();
            return true;
        }

        public override TableEntry CreateEntry()
        {
            return new AdvBookNumAddTemplate();
        }

        public override TableEntry CreateEntry(string Text, string Key)
        {
            AdvBookNumAddTemplate Result;

            // Deserialize
            Result = Newtonsoft.Json.JsonConvert.DeserializeObject<AdvBookNumAddTemplate>(Text);
            // The key overwrites any ID in the JSON; uint.Parse throws on a key that is empty,
            // negative, non-numeric or above uint.MaxValue.
            Result.ID = uint.Parse(Key);

            return Result;
        }
    }
}
