/*
 * Holds one level-band row of six unsigned columns, keyed by ID, which GenericTable fills from the
 * binary table format or from JSON. In the binary path OnVerifyHeader must first accept the six
 * name/type pairs; OnDeserialize then reads each row's six values in the same order. Adding or
 * reordering a property means changing both methods and the table data together.
 */
namespace EntityLibrary
{
    public class RaceLVGroupTemplate : Peldevio.TableEntry
    {
        public RaceLVGroupTemplate()
        {
        }

        //	<column=ID/>    <type=NUM/>
		public uint ID { get; set; }//遊戲實體#RaceLVGroup_PK
	    //	<column=BeginLv/>    <type=NUM/>
		public uint BeginLv { get; set; }
		//	<column=EndLv/>    <type=NUM/>
		public uint EndLv { get; set; }
		//	<column=ForgeGroup/>    <type=NUM/>
		public uint ForgeGroup { get; set; }
		//	<column=AssetGroup/>    <type=NUM/>
		public uint AssetGroup { get; set; }
		//	<column=IncomeGroup/>    <type=NUM/>
		public uint IncomeGroup { get; set; }
		
		public override uint GetKey()
        {
			return ID; 
		}
		
		/// <summary>
		/// Consumes twelve header strings. A missing or renamed column returns false before
		/// GenericTable reads a row count.
		/// </summary>
		public override bool OnVerifyHeader(Peldevio.MemoryStreamDecoder DataStream)
        {
            if( DataStream.DecodeString() != "ID" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "BeginLv" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "EndLv" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "ForgeGroup" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "AssetGroup" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "IncomeGroup" || DataStream.DecodeString() != "NUM")
                return false;
			
            return true;
        }
		
		/// <summary>
		/// Values are positional: the stream holds no names here, so a swapped column would fill
		/// the wrong property without any error.
		/// </summary>
		public override bool OnDeserialize(Peldevio.MemoryStreamDecoder DataStream)
        {
            ID = DataStream.DecodeUInt();
			BeginLv = DataStream.DecodeUInt();
			EndLv = DataStream.DecodeUInt();
			ForgeGroup = DataStream.DecodeUInt();
			AssetGroup = DataStream.DecodeUInt();
			IncomeGroup = DataStream.DecodeUInt();
			
            return true;
        }
		
		public override Peldevio.TableEntry CreateEntry()
        {
            return new RaceLVGroupTemplate();
        }

        /// <summary>
        /// Json.NET matches JSON property names to these properties. The ID is then replaced by the
        /// parsed key, and the parse throws on text like "abc" or "-1".
        /// </summary>
        public override Peldevio.TableEntry CreateEntry(string Text, string Key)
        {
            RaceLVGroupTemplate TemplateObject = Newtonsoft.Json.JsonConvert.DeserializeObject<RaceLVGroupTemplate>(Text);
            TemplateObject.ID = uint.Parse(Key);
            return TemplateObject;
        }
    }
}
