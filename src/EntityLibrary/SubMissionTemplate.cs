/*
 * Holds one sub-mission row for GenericTable's binary and JSON loaders: six columns keyed by ID,
 * with Name as the only string. The binary loader calls OnVerifyHeader once on a throwaway
 * instance, then OnDeserialize once per row on new instances. Both methods must therefore agree on
 * the six-column order.
 */
using System;

namespace EntityLibrary
{
    public class SubMissionTemplate : Peldevio.TableEntry
    {
        public SubMissionTemplate()
        {
        }

        //	<column=ID/>    <type=NUM/>
		public uint ID { get; set; }//遊戲實體#SubMissionTemplatePK
	    //	<column=Type/>    <type=NUM/>
		public uint Type { get; set; }
		//	<column=RequireItem/>    <type=NUM/>
		public uint RequireItem { get; set; }
		//	<column=RequireNum/>    <type=NUM/>
		public uint RequireNum { get; set; }
		//	<column=Name/>    <type=STRING/>
		public string Name { get; set; }
		//	<column=PayNum/>    <type=NUM/>
		public uint PayNum { get; set; }
		
		public override uint GetKey()
        {
			return ID; 
		}
		
		/// <summary>
		/// Twelve strings are consumed. Returning false makes GenericTable log the type name and
		/// load no rows.
		/// </summary>
		public override bool OnVerifyHeader(Peldevio.MemoryStreamDecoder DataStream)
        {
            if( DataStream.DecodeString() != "ID" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "Type" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "RequireItem" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "RequireNum" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "Name" || DataStream.DecodeString() != "STRING")
                return false;
			
			if( DataStream.DecodeString() != "PayNum" || DataStream.DecodeString() != "NUM")
                return false;
			
            return true;
        }
		
		/// <summary>
		/// Name is read fifth, between RequireNum and PayNum, mirroring its place in the header.
		/// </summary>
		public override bool OnDeserialize(Peldevio.MemoryStreamDecoder DataStream)
        {
            ID = DataStream.DecodeUInt();
			Type = DataStream.DecodeUInt();
			RequireItem = DataStream.DecodeUInt();
			RequireNum = DataStream.DecodeUInt();
			Name = DataStream.DecodeString();
			PayNum = DataStream.DecodeUInt();
			
            return true;
        }
		
		public override Peldevio.TableEntry CreateEntry()
        {
            return new SubMissionTemplate();
        }

        /// <summary>
        /// Json.NET leaves any absent property at 0 or null, so a JSON entry without Name gives a
        /// null Name.
        /// </summary>
        public override Peldevio.TableEntry CreateEntry(string Text, string Key)
        {
            SubMissionTemplate TemplateObject = Newtonsoft.Json.JsonConvert.DeserializeObject<SubMissionTemplate>(Text);
            TemplateObject.ID = uint.Parse(Key);
            return TemplateObject;
        }
    }
}
