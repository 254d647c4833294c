/*
 * Represents one shop table row of ten unsigned columns, from ID through ExtraGetNum1, identified
 * by ID. GenericTable uses a CreateEntry() instance to run OnVerifyHeader once per stream. It then
 * creates one fresh instance per row, calls OnDeserialize to fill it, and stores it under GetKey.
 * The JSON path instead calls CreateEntry(Text, Key) for each dictionary entry and takes the ID
 * from the key.
 */
using System;

namespace EntityLibrary
{
    public class ShopTemplate : Peldevio.TableEntry
    {
        public ShopTemplate()
        {
        }

        //	<column=ID/>    <type=NUM/>
		public uint ID { get; set; }//遊戲實體#ShopTable_PK
	    //	<column=Type/>    <type=NUM/>
		public uint Type { get; set; }
		//	<column=Sort/>    <type=NUM/>
		public uint Sort { get; set; }
		//	<column=PayID/>    <type=NUM/>
		public uint PayID { get; set; }
		//	<column=PayNum/>    <type=NUM/>
		public uint PayNum { get; set; }
		//	<column=DisCount/>    <type=NUM/>
		public uint DisCount { get; set; }
		//	<column=GetItem1/>    <type=NUM/>
		public uint GetItem1 { get; set; }
		//	<column=GetNum1/>    <type=NUM/>
		public uint GetNum1 { get; set; }
		//	<column=ExtraGetItem1/>    <type=NUM/>
		public uint ExtraGetItem1 { get; set; }
		//	<column=ExtraGetNum1/>    <type=NUM/>
		public uint ExtraGetNum1 { get; set; }
		
		/// <summary>
		/// GenericTable keys its dictionary by this value. If two rows share an ID, the binary
		/// loader keeps the first and logs the second, while the JSON loader stops and returns
		/// false.
		/// </summary>
		public override uint GetKey()
        {
			return ID; 
		}
		
		/// <summary>
		/// Twenty header strings are read, two per column. The first wrong name or type returns
		/// false and leaves the stream part-way through the header.
		/// </summary>
		public override bool OnVerifyHeader(Peldevio.MemoryStreamDecoder DataStream)
        {
            if( DataStream.DecodeString() != "ID" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "Type" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "Sort" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "PayID" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "PayNum" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "DisCount" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "GetItem1" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "GetNum1" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "ExtraGetItem1" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "ExtraGetNum1" || DataStream.DecodeString() != "NUM")
                return false;
			
            return true;
        }
		
		/// <summary>
		/// Reads ten unsigned values per row with no separators, so this order must match
		/// OnVerifyHeader and the data file exactly.
		/// </summary>
		public override bool OnDeserialize(Peldevio.MemoryStreamDecoder DataStream)
        {
            ID = DataStream.DecodeUInt();
			Type = DataStream.DecodeUInt();
			Sort = DataStream.DecodeUInt();
			PayID = DataStream.DecodeUInt();
			PayNum = DataStream.DecodeUInt();
			DisCount = DataStream.DecodeUInt();
			GetItem1 = DataStream.DecodeUInt();
			GetNum1 = DataStream.DecodeUInt();
			ExtraGetItem1 = DataStream.DecodeUInt();
			ExtraGetNum1 = DataStream.DecodeUInt();
			
            return true;
        }
		
		public override Peldevio.TableEntry CreateEntry()
        {
            return new ShopTemplate();
        }

        /// <summary>
        /// Properties missing from the JSON keep their default of 0.
        /// </summary>
        public override Peldevio.TableEntry CreateEntry(string Text, string Key)
        {
            ShopTemplate TemplateObject = Newtonsoft.Json.JsonConvert.DeserializeObject<ShopTemplate>(Text);
            TemplateObject.ID = uint.Parse(Key);
            return TemplateObject;
        }
    }
}
