/*
 * Holds one announcement row: a numeric ID followed by four text columns. Binary loading takes two
 * steps: OnVerifyHeader checks that the stream lists exactly these five columns by name and type,
 * and OnDeserialize then decodes their values in that same order, so the two methods must be
 * changed together. CreateEntry(Text, Key) builds a row from JSON instead and takes the ID from
 * the key.
 */
using Peldevio;

namespace EntityLibrary
{
    /******************************************/
    /*	Class	: AnnouncementTemplate 
	/*	Describe:	Define Static Class 
	/******************************************/
    public class AnnouncementTemplate : TableEntry
    {

        /************************************/
        /* Static Member definition.
        /************************************/

        /************************************/
        /* Constructor && Destructor
        /************************************/
        public AnnouncementTemplate()
        {

        }

        /************************************/
        /* Public Member definition.
        /************************************/
        public uint ID { get; set; }
        public string Date { get; set; }
        public string Title { get; set; }
        public string TopPicture { get; set; }
        public string Context { get; set; }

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
        /// Each column is two strings, name then type; any mismatch returns false at once, leaving
        /// the stream part-read. Only "NUM" and "STRING" tags occur here, matched by DecodeUInt and
        /// DecodeString below.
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

            // Date
            sFieldName = DataStream.DecodeString();
            sFieldType = DataStream.DecodeString();
            if (sFieldName != "Date" || sFieldType != "STRING")
            {
                return false;
            }

            // Title
            sFieldName = DataStream.DecodeString();
            sFieldType = DataStream.DecodeString();
            if (sFieldName != "Title" || sFieldType != "STRING")
            {
                return false;
            }

            // TopPicture
            sFieldName = DataStream.DecodeString();
            sFieldType = DataStream.DecodeString();
            if (sFieldName != "TopPicture" || sFieldType != "STRING")
            {
                return false;
            }

            // Context
            sFieldName = DataStream.DecodeString();
            sFieldType = DataStream.DecodeString();
            if (sFieldName != "Context" || sFieldType != "STRING")
            {
                return false;
            }

            return true;
        }

        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
            ID = DataStream.DecodeUInt();
            // Date is kept as the raw decoded string; no date parsing happens here.
            Date = DataStream.DecodeString();
            Title = DataStream.DecodeString();
            TopPicture = DataStream.DecodeString();
            Context = DataStream.DecodeString();
            return true;
        }

        /// <summary>
        /// Returns an empty instance, which OnDeserialize can then fill.
        /// </summary>
        public override TableEntry CreateEntry()
        {
            return new AnnouncementTemplate();
        }

        public override TableEntry CreateEntry(string Text, string Key)
        {
            AnnouncementTemplate Result;

            // Deserialize
            Result = Newtonsoft.Json.JsonConvert.DeserializeObject<AnnouncementTemplate>(Text);
            // The key wins over any ID in the JSON; for example Key "12" gives ID 12, while a
            // non-numeric or negative key makes uint.Parse throw.
            Result.ID = uint.Parse(Key);

            return Result;
        }
    }
}
