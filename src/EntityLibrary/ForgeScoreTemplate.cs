/*
 * Models a twelve-column row: seven unsigned values from ID through RewardRate, followed by five
 * signed State1Morale to State5Morale values. Loading from a binary stream is a header check
 * followed by a value read, and both follow the same column order and the same NUM versus INT
 * split. GetKey keys the row by ID, and the CreateEntry overloads return a blank instance or one
 * built from JSON whose ID comes from the key argument.
 */
using UnityEngine; 
using System; 
using Peldevio;
 
namespace EntityLibrary{
	public class ForgeScoreTemplate : Peldevio.TableEntry {		
		//Auto Generate Below
		
       
        public ForgeScoreTemplate()
        {
            
        }
        /// <summary>
        /// This is the lookup key returned by GetKey, and the value overwritten from the Key
        /// argument when the entry is built from JSON.
        /// </summary>
        public UInt32 ID
        {
            get;
            set;
        }
        
        public UInt32 Score
        {
            get;
            set;
        }
        
        public UInt32 ExpRate
        {
            get;
            set;
        }
        
        public UInt32 CoinRate
        {
            get;
            set;
        }
        
        public UInt32 AdvFlag
        {
            get;
            set;
        }
        
        public UInt32 PassRate
        {
            get;
            set;
        }
        
        public UInt32 RewardRate
        {
            get;
            set;
        }
        
        /// <summary>
        /// The five morale columns are Int32 and tagged INT, so they may hold negative values,
        /// unlike the UInt32 columns above them.
        /// </summary>
        public Int32 State1Morale
        {
            get;
            set;
        }
        
        public Int32 State2Morale
        {
            get;
            set;
        }
        
        public Int32 State3Morale
        {
            get;
            set;
        }
        
        public Int32 State4Morale
        {
            get;
            set;
        }
        
        public Int32 State5Morale
        {
            get;
            set;
        }
        


        public override uint GetKey()
        {
            return this.ID;
        }

        /// <summary>
        /// Walks the header pair by pair, returning false at the first name or type tag that
        /// differs from the expected literal. The comparison is ordinal and case-sensitive. A
        /// header listing CoinRate before ExpRate fails at the third pair, after six strings have
        /// been read.
        /// </summary>
        public override bool OnVerifyHeader(MemoryStreamDecoder DataStream)
        {
            //字段名
            string HeaderFieldName_ID = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_ID = DataStream.DecodeString();
            if(HeaderFieldName_ID != "ID" ||HeaderFieldDataType_ID != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_Score = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_Score = DataStream.DecodeString();
            if(HeaderFieldName_Score != "Score" ||HeaderFieldDataType_Score != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_ExpRate = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_ExpRate = DataStream.DecodeString();
            if(HeaderFieldName_ExpRate != "ExpRate" ||HeaderFieldDataType_ExpRate != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_CoinRate = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_CoinRate = DataStream.DecodeString();
            if(HeaderFieldName_CoinRate != "CoinRate" ||HeaderFieldDataType_CoinRate != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_AdvFlag = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_AdvFlag = DataStream.DecodeString();
            if(HeaderFieldName_AdvFlag != "AdvFlag" ||HeaderFieldDataType_AdvFlag != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_PassRate = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_PassRate = DataStream.DecodeString();
            if(HeaderFieldName_PassRate != "PassRate" ||HeaderFieldDataType_PassRate != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_RewardRate = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_RewardRate = DataStream.DecodeString();
            if(HeaderFieldName_RewardRate != "RewardRate" ||HeaderFieldDataType_RewardRate != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_State1Morale = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_State1Morale = DataStream.DecodeString();
            // This is the first INT check. Every morale column must carry INT, and a NUM tag on
            // any of them fails the header.
            if(HeaderFieldName_State1Morale != "State1Morale" ||HeaderFieldDataType_State1Morale != "INT")
                return false;
            
            //字段名
            string HeaderFieldName_State2Morale = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_State2Morale = DataStream.DecodeString();
            if(HeaderFieldName_State2Morale != "State2Morale" ||HeaderFieldDataType_State2Morale != "INT")
                return false;
            
            //字段名
            string HeaderFieldName_State3Morale = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_State3Morale = DataStream.DecodeString();
            if(HeaderFieldName_State3Morale != "State3Morale" ||HeaderFieldDataType_State3Morale != "INT")
                return false;
            
            //字段名
            string HeaderFieldName_State4Morale = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_State4Morale = DataStream.DecodeString();
            if(HeaderFieldName_State4Morale != "State4Morale" ||HeaderFieldDataType_State4Morale != "INT")
                return false;
            
            //字段名
            string HeaderFieldName_State5Morale = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_State5Morale = DataStream.DecodeString();
            if(HeaderFieldName_State5Morale != "State5Morale" ||HeaderFieldDataType_State5Morale != "INT")
                return false;
            
        
            // Reached only after all twelve pairs matched.
            return true;
        }

        /// <summary>
        /// Reads the twelve values in header order, seven with DecodeUInt and then five with
        /// DecodeInt. The decoder chosen for each line must match its header tag, or later values
        /// are read from the wrong place.
        /// </summary>
        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
            this.ID = DataStream.DecodeUInt();
            
            this.Score = DataStream.DecodeUInt();
            
            this.ExpRate = DataStream.DecodeUInt();
            
            this.CoinRate = DataStream.DecodeUInt();
            
            this.AdvFlag = DataStream.DecodeUInt();
            
            this.PassRate = DataStream.DecodeUInt();
            
            this.RewardRate = DataStream.DecodeUInt();
            
            // Switches to signed reads, matching the first INT header check.
            this.State1Morale = DataStream.DecodeInt();
            
            this.State2Morale = DataStream.DecodeInt();
            
            this.State3Morale = DataStream.DecodeInt();
            
            this.State4Morale = DataStream.DecodeInt();
            
            this.State5Morale = DataStream.DecodeInt();
            
        
            // Always reports success; the values are not range-checked here.
            return true;
        }
        
        public override TableEntry CreateEntry()
        {
            // Blank instance with every number zero, ready for OnDeserialize.
            return new ForgeScoreTemplate();
        }

        /// <summary>
        /// Parses the JSON into a new instance, then overwrites ID with the parsed Key. With Key
        /// "12" and Text {"Score": 300}, the result has ID 12, Score 300 and every other number
        /// zero. A Key such as "x" or "4294967296" makes uint.Parse throw.
        /// </summary>
        public override Peldevio.TableEntry CreateEntry(string Text,string Key)
        {
            EntityLibrary.ForgeScoreTemplate Data = Newtonsoft.Json.JsonConvert.DeserializeObject<EntityLibrary.ForgeScoreTemplate>(Text);
            Data.ID = uint.Parse(Key);
            return Data;
        }
		
    }
}
