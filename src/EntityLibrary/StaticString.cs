/*
 * Holds one localized text row: a numeric Index, a string Key, and traditional and English text.
 * GenericTable loads it from a binary stream or from JSON. Unlike the ID-keyed entries, its table
 * key is Index.
 */
using System;

namespace EntityLibrary
{
    public class StaticString : Peldevio.TableEntry
    {
        public StaticString()
        {
        }

        //	<column=Index/>    <type=NUM/>
		public uint Index { get; set; }//遊戲實體#StaticStringPK
	    //	<column=Key/>    <type=STRING/>
		public string Key { get; set; }
		//	<column=TraditionalText/>    <type=STRING/>
		public string TraditionalText { get; set; }
		//	<column=EnglishText/>    <type=STRING/>
		public string EnglishText { get; set; }
		
		/// <summary>
		/// Index, not the string Key, decides where GenericTable stores the row and which
		/// duplicates it rejects.
		/// </summary>
		public override uint GetKey()
        {
			return Index; 
		}
		
		public override bool OnVerifyHeader(Peldevio.MemoryStreamDecoder DataStream)
        {
            if( DataStream.DecodeString() != "Index" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "Key" || DataStream.DecodeString() != "STRING")
                return false;
			
			if( DataStream.DecodeString() != "TraditionalText" || DataStream.DecodeString() != "STRING")
                return false;
			
			if( DataStream.DecodeString() != "EnglishText" || DataStream.DecodeString() != "STRING")
                return false;
			
            return true;
        }
		
		public override bool OnDeserialize(Peldevio.MemoryStreamDecoder DataStream)
        {
            Index = DataStream.DecodeUInt();
			Key = DataStream.DecodeString();
			TraditionalText = DataStream.DecodeString();
			EnglishText = DataStream.DecodeString();
			
            return true;
        }
		
		public override Peldevio.TableEntry CreateEntry()
        {
            return new StaticString();
        }

        /// <summary>
        /// The Key parameter is the JSON dictionary key and shadows the Key property inside this
        /// method. It is parsed into Index, while the Key property keeps whatever the JSON body
        /// holds.
        /// </summary>
        public override Peldevio.TableEntry CreateEntry(string Text, string Key)
        {
            StaticString TemplateObject = Newtonsoft.Json.JsonConvert.DeserializeObject<StaticString>(Text);
            TemplateObject.Index = uint.Parse(Key);
            return TemplateObject;
        }
    }
}
