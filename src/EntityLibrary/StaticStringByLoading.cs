/*
 * Has the same four columns and the same binary and JSON loading as StaticString, but is a
 * separate type. Loading it through GenericTable<StaticStringByLoading> with a StaticString
 * template would fail the (T) cast on the first row.
 */
using System;

namespace EntityLibrary
{
    public class StaticStringByLoading : Peldevio.TableEntry
    {
        public StaticStringByLoading()
        {
        }

        //	<column=Index/>    <type=NUM/>
		public uint Index { get; set; }//遊戲實體#StaticStringByLoadingPK
	    //	<column=Key/>    <type=STRING/>
		public string Key { get; set; }
		//	<column=TraditionalText/>    <type=STRING/>
		public string TraditionalText { get; set; }
		//	<column=EnglishText/>    <type=STRING/>
		public string EnglishText { get; set; }
		
		public override uint GetKey()
        {
			return Index; 
		}
		
		/// <summary>
		/// Reads four name/type pairs; each of the three text columns must carry the type STRING.
		/// </summary>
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
		
		/// <summary>
		/// Each row is one unsigned value followed by three strings. A text column added to the
		/// header also needs a decode step here at the same position.
		/// </summary>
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
            return new StaticStringByLoading();
        }

        /// <summary>
        /// Key "3" gives Index 3 even if the JSON body has a different Index; the Key property is
        /// taken from the body.
        /// </summary>
        public override Peldevio.TableEntry CreateEntry(string Text, string Key)
        {
            StaticStringByLoading TemplateObject = Newtonsoft.Json.JsonConvert.DeserializeObject<StaticStringByLoading>(Text);
            TemplateObject.Index = uint.Parse(Key);
            return TemplateObject;
        }
    }
}
