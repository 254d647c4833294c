/*
 * Describes one row of a two-column table, an unsigned ID and a Context string. GenericTable
 * builds it either from the binary table stream, after OnVerifyHeader has checked the column list,
 * or from one JSON object keyed by its ID.
 */
namespace EntityLibrary
{
    public class PrivacyTemplate : Peldevio.TableEntry
    {
        public PrivacyTemplate()
        {
        }

        //	<column=ID/>    <type=NUM/>
		public uint ID { get; set; }//遊戲實體#PrivacyTablePK
	    //	<column=Context/>    <type=STRING/>
		public string Context { get; set; }
		
        public override uint GetKey()
        {
			return ID; 
		}
		
		/// <summary>
		/// Reads the header as name/type string pairs in column order; OnDeserialize must read the
		/// values in that same order.
		/// </summary>
		public override bool OnVerifyHeader(Peldevio.MemoryStreamDecoder DataStream)
        {
            if( DataStream.DecodeString() != "ID" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "Context" || DataStream.DecodeString() != "STRING")
                return false;
			
            return true;
        }
		
		public override bool OnDeserialize(Peldevio.MemoryStreamDecoder DataStream)
        {
            ID = DataStream.DecodeUInt();
			Context = DataStream.DecodeString();
			
            return true;
        }
		
		public override Peldevio.TableEntry CreateEntry()
        {
            return new PrivacyTemplate();
        }

        public override Peldevio.TableEntry CreateEntry(string Text, string Key)
        {
            PrivacyTemplate TemplateObject = Newtonsoft.Json.JsonConvert.DeserializeObject<PrivacyTemplate>(Text);
            TemplateObject.ID = uint.Parse(Key);
            return TemplateObject;
        }
    }
}
