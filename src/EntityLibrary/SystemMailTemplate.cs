/*
 * Holds one system mail row: ID, Name, and a single item and count pair, loaded by GenericTable
 * from either table format. The binary header and the row decoder both follow the order ID, Name,
 * GetItem1, GetNum1.
 */
namespace EntityLibrary
{
    public class SystemMailTemplate : Peldevio.TableEntry
    {
        public SystemMailTemplate()
        {
        }

        //	<column=ID/>    <type=NUM/>
		public uint ID { get; set; }//遊戲實體#SystemMailPK
	    //	<column=Name/>    <type=STRING/>
		public string Name { get; set; }
		//	<column=GetItem1/>    <type=NUM/>
		public uint GetItem1 { get; set; }
		//	<column=GetNum1/>    <type=NUM/>
		public uint GetNum1 { get; set; }
		
		public override uint GetKey()
        {
			return ID; 
		}
		
		/// <summary>
		/// Reads eight header strings; a NUM or STRING swapped on any column makes the whole table
		/// fail to load.
		/// </summary>
		public override bool OnVerifyHeader(Peldevio.MemoryStreamDecoder DataStream)
        {
            if( DataStream.DecodeString() != "ID" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "Name" || DataStream.DecodeString() != "STRING")
                return false;
			
			if( DataStream.DecodeString() != "GetItem1" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "GetNum1" || DataStream.DecodeString() != "NUM")
                return false;
			
            return true;
        }
		
		/// <summary>
		/// Decodes one row's four values; GenericTable calls it once per row on a fresh instance.
		/// </summary>
		public override bool OnDeserialize(Peldevio.MemoryStreamDecoder DataStream)
        {
            ID = DataStream.DecodeUInt();
			Name = DataStream.DecodeString();
			GetItem1 = DataStream.DecodeUInt();
			GetNum1 = DataStream.DecodeUInt();
			
            return true;
        }
		
		public override Peldevio.TableEntry CreateEntry()
        {
            return new SystemMailTemplate();
        }

        /// <summary>
        /// For key "100" the result has ID 100, with Name, GetItem1 and GetNum1 taken from the JSON
        /// body.
        /// </summary>
        public override Peldevio.TableEntry CreateEntry(string Text, string Key)
        {
            SystemMailTemplate TemplateObject = Newtonsoft.Json.JsonConvert.DeserializeObject<SystemMailTemplate>(Text);
            TemplateObject.ID = uint.Parse(Key);
            return TemplateObject;
        }
    }
}
