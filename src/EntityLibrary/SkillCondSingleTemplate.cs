/*
 * Holds one single-card skill condition row of eleven columns, keyed by ID: ten unsigned columns
 * and one Context string in ninth position. The binary header check and the row decoder must agree
 * column by column with each other and with the table data. A type string of STRING in the header
 * corresponds to a DecodeString call, and NUM to DecodeUInt. The JSON factory fills the same
 * properties by name and takes the ID from the dictionary key.
 */
namespace EntityLibrary
{
    public class SkillCondSingleTemplate : Peldevio.TableEntry
    {
        public SkillCondSingleTemplate()
        {
        }

        //	<column=ID/>    <type=NUM/>
		public uint ID { get; set; }//遊戲實體#SkillCondSingleTemplatePK
	    //	<column=BattleRes/>    <type=NUM/>
		public uint BattleRes { get; set; }
		//	<column=Times/>    <type=NUM/>
		public uint Times { get; set; }
		//	<column=RefTimes/>    <type=NUM/>
		public uint RefTimes { get; set; }
		//	<column=RequireFlag/>    <type=NUM/>
		public uint RequireFlag { get; set; }
		//	<column=AtkRequire/>    <type=NUM/>
		public uint AtkRequire { get; set; }
		//	<column=DefRequire/>    <type=NUM/>
		public uint DefRequire { get; set; }
		//	<column=MagRequire/>    <type=NUM/>
		public uint MagRequire { get; set; }
		//	<column=Context/>    <type=STRING/>
		public string Context { get; set; }
		//	<column=CostRequireMin/>    <type=NUM/>
		public uint CostRequireMin { get; set; }
		//	<column=CostRequireMax/>    <type=NUM/>
		public uint CostRequireMax { get; set; }
		
		/// <summary>
		/// Returned as the row's table key. GenericTable.GetData(ID) finds this entry through
		/// TableKeyComparer, which compares only this number.
		/// </summary>
		public override uint GetKey()
        {
			return ID; 
		}
		
		/// <summary>
		/// Checks 22 strings; Context is the only column whose type must read STRING rather than
		/// NUM. CostRequireMin and CostRequireMax are checked only as names and types here, not
		/// against each other.
		/// </summary>
		public override bool OnVerifyHeader(Peldevio.MemoryStreamDecoder DataStream)
        {
            if( DataStream.DecodeString() != "ID" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "BattleRes" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "Times" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "RefTimes" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "RequireFlag" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "AtkRequire" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "DefRequire" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "MagRequire" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "Context" || DataStream.DecodeString() != "STRING")
                return false;
			
			if( DataStream.DecodeString() != "CostRequireMin" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "CostRequireMax" || DataStream.DecodeString() != "NUM")
                return false;
			
            return true;
        }
		
		/// <summary>
		/// The Context string sits between MagRequire and CostRequireMin in the stream, so it is
		/// decoded there with DecodeString. Moving it would shift every later value.
		/// </summary>
		public override bool OnDeserialize(Peldevio.MemoryStreamDecoder DataStream)
        {
            ID = DataStream.DecodeUInt();
			BattleRes = DataStream.DecodeUInt();
			Times = DataStream.DecodeUInt();
			RefTimes = DataStream.DecodeUInt();
			RequireFlag = DataStream.DecodeUInt();
			AtkRequire = DataStream.DecodeUInt();
			DefRequire = DataStream.DecodeUInt();
			MagRequire = DataStream.DecodeUInt();
			Context = DataStream.DecodeString();
			CostRequireMin = DataStream.DecodeUInt();
			CostRequireMax = DataStream.DecodeUInt();
			
            return true;
        }
		
		public override Peldevio.TableEntry CreateEntry()
        {
            return new SkillCondSingleTemplate();
        }

        /// <summary>
        /// The JSON is deserialized first and the ID overwritten after: a body {"ID":5,"Times":3}
        /// stored under key "12" yields ID 12 and Times 3.
        /// </summary>
        public override Peldevio.TableEntry CreateEntry(string Text, string Key)
        {
            SkillCondSingleTemplate TemplateObject = Newtonsoft.Json.JsonConvert.DeserializeObject<SkillCondSingleTemplate>(Text);
            TemplateObject.ID = uint.Parse(Key);
            return TemplateObject;
        }
    }
}
