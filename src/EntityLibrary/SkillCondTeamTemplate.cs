/*
 * Holds one team skill condition row of fourteen columns keyed by ID, all unsigned except Context
 * in eighth place. GenericTable reads it from a binary stream, where OnVerifyHeader first checks
 * the column names and types and OnDeserialize then decodes one row. It can also read it from
 * JSON, where CreateEntry(Text, Key) builds the object by property name. The three members must
 * list the same properties, and the binary pair must also share one order.
 */
namespace EntityLibrary
{
    public class SkillCondTeamTemplate : Peldevio.TableEntry
    {
        public SkillCondTeamTemplate()
        {
        }

        //	<column=ID/>    <type=NUM/>
		public uint ID { get; set; }//遊戲實體#SkillCondTeamTemplatePK
	    //	<column=CardType/>    <type=NUM/>
		public uint CardType { get; set; }
		//	<column=CardTypeNum/>    <type=NUM/>
		public uint CardTypeNum { get; set; }
		//	<column=CardSex/>    <type=NUM/>
		public uint CardSex { get; set; }
		//	<column=CardSexNume/>    <type=NUM/>
		public uint CardSexNume { get; set; }
		//	<column=Weapon/>    <type=NUM/>
		public uint Weapon { get; set; }
		//	<column=WeaponNum/>    <type=NUM/>
		public uint WeaponNum { get; set; }
		//	<column=Context/>    <type=STRING/>
		public string Context { get; set; }
		//	<column=CardStar/>    <type=NUM/>
		public uint CardStar { get; set; }
		//	<column=CardStarNum/>    <type=NUM/>
		public uint CardStarNum { get; set; }
		//	<column=TotalStar/>    <type=NUM/>
		public uint TotalStar { get; set; }
		//	<column=AtkRequire/>    <type=NUM/>
		public uint AtkRequire { get; set; }
		//	<column=DefRequire/>    <type=NUM/>
		public uint DefRequire { get; set; }
		//	<column=MagRequire/>    <type=NUM/>
		public uint MagRequire { get; set; }
		
		/// <summary>
		/// The ID is the only identity GenericTable uses; properties such as CardType may repeat
		/// freely across rows.
		/// </summary>
		public override uint GetKey()
        {
			return ID; 
		}
		
		/// <summary>
		/// Checks 28 header strings in order. Names are compared with ordinal, case-sensitive
		/// string equality, so CardSexNume in the data must be spelled exactly as here.
		/// </summary>
		public override bool OnVerifyHeader(Peldevio.MemoryStreamDecoder DataStream)
        {
            if( DataStream.DecodeString() != "ID" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "CardType" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "CardTypeNum" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "CardSex" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "CardSexNume" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "Weapon" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "WeaponNum" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "Context" || DataStream.DecodeString() != "STRING")
                return false;
			
			if( DataStream.DecodeString() != "CardStar" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "CardStarNum" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "TotalStar" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "AtkRequire" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "DefRequire" || DataStream.DecodeString() != "NUM")
                return false;
			
			if( DataStream.DecodeString() != "MagRequire" || DataStream.DecodeString() != "NUM")
                return false;
			
            return true;
        }
		
		/// <summary>
		/// Fourteen reads per row: seven unsigned values, the Context string, then six more
		/// unsigned values. A mismatch against the data leaves every later row misaligned.
		/// </summary>
		public override bool OnDeserialize(Peldevio.MemoryStreamDecoder DataStream)
        {
            ID = DataStream.DecodeUInt();
			CardType = DataStream.DecodeUInt();
			CardTypeNum = DataStream.DecodeUInt();
			CardSex = DataStream.DecodeUInt();
			CardSexNume = DataStream.DecodeUInt();
			Weapon = DataStream.DecodeUInt();
			WeaponNum = DataStream.DecodeUInt();
			// Context is the only DecodeString call, matching the single STRING column in the
			// header.
			Context = DataStream.DecodeString();
			CardStar = DataStream.DecodeUInt();
			CardStarNum = DataStream.DecodeUInt();
			TotalStar = DataStream.DecodeUInt();
			AtkRequire = DataStream.DecodeUInt();
			DefRequire = DataStream.DecodeUInt();
			MagRequire = DataStream.DecodeUInt();
			
            return true;
        }
		
		/// <summary>
		/// Gives GenericTable a fresh empty row, either to verify the header or to fill; each table
		/// row gets its own instance.
		/// </summary>
		public override Peldevio.TableEntry CreateEntry()
        {
            return new SkillCondTeamTemplate();
        }

        /// <summary>
        /// uint.Parse throws FormatException for a non-numeric key and OverflowException for one
        /// above 4294967295. GenericTable.Load(string) does not catch either.
        /// </summary>
        public override Peldevio.TableEntry CreateEntry(string Text, string Key)
        {
            SkillCondTeamTemplate TemplateObject = Newtonsoft.Json.JsonConvert.DeserializeObject<SkillCondTeamTemplate>(Text);
            TemplateObject.ID = uint.Parse(Key);
            return TemplateObject;
        }
    }
}
