/*
 * Row type for a three-column table (ID, Title, Context) that GenericTable fills from a binary
 * stream or a JSON dictionary. GetKey's ID is the dictionary key, so a second row with the same ID
 * is rejected.
 */
namespace EntityLibrary
{
    public class QATemplate : Peldevio.TableEntry
    {
        public QATemplate()
        {
        }

        //	<column=ID/>    <type=NUM/>
		public uint ID { get; set; }//遊戲實體#QAPK
	    //	<column=Title/>    <type=STRING/>
		public string Title { get; set; }
		//	<column=Context/>    <type=STRING/>
		public string Context { get; set; }
		
        public override uint GetKey()
        {
			return ID; 
		}
		
		/// <summary>
		/// Each check consumes a name string, then a type string. On a name mismatch the type is
		/// not read, because || stops early, and the header is rejected.
		/// </summary>
		public override bool OnVerifyHeader(Peldevio.MemoryStreamDecoder DataStream)
        {
            if( DataStream.DecodeString() != "ID" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "Title" || DataStream.DecodeString() != "STRING")
                return false;
			
			if( DataStream.DecodeString() != "Context" || DataStream.DecodeString() != "STRING")
                return false;
			
            return true;
        }
		
		public override bool OnDeserialize(Peldevio.MemoryStreamDecoder DataStream)
        {
            ID = DataStream.DecodeUInt();
			Title = DataStream.DecodeString();
			Context = DataStream.DecodeString();
			
            return true;
        }
		
		public override Peldevio.TableEntry CreateEntry()
        {
            return new QATemplate();
        }

        /// <summary>
        /// Key "7" gives ID 7, whatever ID the JSON body holds.
        /// </summary>
        public override Peldevio.TableEntry CreateEntry(string Text, string Key)
        {
            QATemplate TemplateObject = Newtonsoft.Json.JsonConvert.DeserializeObject<QATemplate>(Text);
            TemplateObject.ID = uint.Parse(Key);
            return TemplateObject;
        }
    }
}
