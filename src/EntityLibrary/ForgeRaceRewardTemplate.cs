/*
 * Describes one row of seventeen columns: unsigned ID, GroupType and idx, four signed range
 * bounds, and five pairs of unsigned RewardID/RewardNUM values. The row is read from a binary
 * stream in two passes that must agree. OnVerifyHeader confirms the thirty-four header strings, a
 * name and a type tag per column, and OnDeserialize decodes the values in that same order. GetKey
 * returns ID, and CreateEntry builds either an empty instance or one filled from JSON, with its ID
 * taken from a separate key string.
 */
using UnityEngine; 
using System; 
using Peldevio;
 
namespace EntityLibrary{
	public class ForgeRaceRewardTemplate : Peldevio.TableEntry {		
		//Auto Generate Below
		
       
        public ForgeRaceRewardTemplate()
        {
            
        }
        /// <summary>
        /// This is the row key returned by GetKey. When the entry is built from JSON, it is
        /// replaced by the parsed key string rather than whatever the JSON holds.
        /// </summary>
        public UInt32 ID
        {
            get;
            set;
        }
        
        public UInt32 GroupType
        {
            get;
            set;
        }
        
        public UInt32 idx
        {
            get;
            set;
        }
        
        /// <summary>
        /// BeginRank through EndPercent are signed Int32 columns tagged INT in the header, so
        /// unlike the NUM columns they can hold negative values. They are stored exactly as
        /// decoded.
        /// </summary>
        public Int32 BeginRank
        {
            get;
            set;
        }
        
        public Int32 EndRank
        {
            get;
            set;
        }
        
        public Int32 BeginPercent
        {
            get;
            set;
        }
        
        public Int32 EndPercent
        {
            get;
            set;
        }
        
        /// <summary>
        /// RewardID1 to RewardID5 pair with RewardNUM1 to RewardNUM5 by their digit. All ten are
        /// unsigned NUM columns, interleaved ID then NUM in both the header and the stream.
        /// </summary>
        public UInt32 RewardID1
        {
            get;
            set;
        }
        
        public UInt32 RewardNUM1
        {
            get;
            set;
        }
        
        public UInt32 RewardID2
        {
            get;
            set;
        }
        
        public UInt32 RewardNUM2
        {
            get;
            set;
        }
        
        public UInt32 RewardID3
        {
            get;
            set;
        }
        
        public UInt32 RewardNUM3
        {
            get;
            set;
        }
        
        public UInt32 RewardID4
        {
            get;
            set;
        }
        
        public UInt32 RewardNUM4
        {
            get;
            set;
        }
        
        public UInt32 RewardID5
        {
            get;
            set;
        }
        
        public UInt32 RewardNUM5
        {
            get;
            set;
        }
        


        public override uint GetKey()
        {
            return this.ID;
        }

        /// <summary>
        /// Reads the header as consecutive name/type string pairs and compares each with a fixed
        /// literal using ordinal, case-sensitive string equality. For example, a stream beginning
        /// ID, NUM, GroupType, NUM, Idx, NUM passes the first two checks and returns false on the
        /// third, because "Idx" differs from "idx"; six strings have been read at that point.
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
            string HeaderFieldName_GroupType = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_GroupType = DataStream.DecodeString();
            if(HeaderFieldName_GroupType != "GroupType" ||HeaderFieldDataType_GroupType != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_idx = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_idx = DataStream.DecodeString();
            if(HeaderFieldName_idx != "idx" ||HeaderFieldDataType_idx != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_BeginRank = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_BeginRank = DataStream.DecodeString();
            // The type tag switches from NUM to INT here, matching the signed Int32 properties. A
            // NUM tag on any of the four range columns fails verification.
            if(HeaderFieldName_BeginRank != "BeginRank" ||HeaderFieldDataType_BeginRank != "INT")
                return false;
            
            //字段名
            string HeaderFieldName_EndRank = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_EndRank = DataStream.DecodeString();
            if(HeaderFieldName_EndRank != "EndRank" ||HeaderFieldDataType_EndRank != "INT")
                return false;
            
            //字段名
            string HeaderFieldName_BeginPercent = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_BeginPercent = DataStream.DecodeString();
            if(HeaderFieldName_BeginPercent != "BeginPercent" ||HeaderFieldDataType_BeginPercent != "INT")
                return false;
            
            //字段名
            string HeaderFieldName_EndPercent = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_EndPercent = DataStream.DecodeString();
            if(HeaderFieldName_EndPercent != "EndPercent" ||HeaderFieldDataType_EndPercent != "INT")
                return false;
            
            //字段名
            string HeaderFieldName_RewardID1 = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_RewardID1 = DataStream.DecodeString();
            if(HeaderFieldName_RewardID1 != "RewardID1" ||HeaderFieldDataType_RewardID1 != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_RewardNUM1 = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_RewardNUM1 = DataStream.DecodeString();
            if(HeaderFieldName_RewardNUM1 != "RewardNUM1" ||HeaderFieldDataType_RewardNUM1 != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_RewardID2 = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_RewardID2 = DataStream.DecodeString();
            if(HeaderFieldName_RewardID2 != "RewardID2" ||HeaderFieldDataType_RewardID2 != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_RewardNUM2 = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_RewardNUM2 = DataStream.DecodeString();
            if(HeaderFieldName_RewardNUM2 != "RewardNUM2" ||HeaderFieldDataType_RewardNUM2 != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_RewardID3 = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_RewardID3 = DataStream.DecodeString();
            if(HeaderFieldName_RewardID3 != "RewardID3" ||HeaderFieldDataType_RewardID3 != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_RewardNUM3 = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_RewardNUM3 = DataStream.DecodeString();
            if(HeaderFieldName_RewardNUM3 != "RewardNUM3" ||HeaderFieldDataType_RewardNUM3 != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_RewardID4 = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_RewardID4 = DataStream.DecodeString();
            if(HeaderFieldName_RewardID4 != "RewardID4" ||HeaderFieldDataType_RewardID4 != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_RewardNUM4 = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_RewardNUM4 = DataStream.DecodeString();
            if(HeaderFieldName_RewardNUM4 != "RewardNUM4" ||HeaderFieldDataType_RewardNUM4 != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_RewardID5 = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_RewardID5 = DataStream.DecodeString();
            if(HeaderFieldName_RewardID5 != "RewardID5" ||HeaderFieldDataType_RewardID5 != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_RewardNUM5 = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_RewardNUM5 = DataStream.DecodeString();
            if(HeaderFieldName_RewardNUM5 != "RewardNUM5" ||HeaderFieldDataType_RewardNUM5 != "NUM")
                return false;
            
        
            // Reached only when all seventeen pairs matched, so the stream position is just past
            // the header.
            return true;
        }

        /// <summary>
        /// Decodes the values in exactly the header order, using DecodeUInt for NUM columns and
        /// DecodeInt for INT columns. Swapping one decoder for the other, or moving a line,
        /// misreads every value after it.
        /// </summary>
        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
            this.ID = DataStream.DecodeUInt();
            
            this.GroupType = DataStream.DecodeUInt();
            
            this.idx = DataStream.DecodeUInt();
            
            // Four signed reads in a row, mirroring the four INT header checks.
            this.BeginRank = DataStream.DecodeInt();
            
            this.EndRank = DataStream.DecodeInt();
            
            this.BeginPercent = DataStream.DecodeInt();
            
            this.EndPercent = DataStream.DecodeInt();
            
            this.RewardID1 = DataStream.DecodeUInt();
            
            this.RewardNUM1 = DataStream.DecodeUInt();
            
            this.RewardID2 = DataStream.DecodeUInt();
            
            this.RewardNUM2 = DataStream.DecodeUInt();
            
            this.RewardID3 = DataStream.DecodeUInt();
            
            this.RewardNUM3 = DataStream.DecodeUInt();
            
            this.RewardID4 = DataStream.DecodeUInt();
            
            this.RewardNUM4 = DataStream.DecodeUInt();
            
            this.RewardID5 = DataStream.DecodeUInt();
            
            this.RewardNUM5 = DataStream.DecodeUInt();
            
        
            // Returns true regardless of the decoded values; no range or pairing check is done on
            // the rewards.
            return true;
        }
        
        /// <summary>
        /// Gives a blank instance with all numbers zero, usable as a target for OnDeserialize.
        /// </summary>
        public override TableEntry CreateEntry()
        {
            return new ForgeRaceRewardTemplate();
        }

        /// <summary>
        /// Builds an entry from JSON text, then sets ID from Key, so the key string wins over any
        /// ID in the JSON. For Key "2005" and Text containing "ID": 7, the result has ID 2005, and
        /// properties absent from the JSON stay zero. uint.Parse throws on a non-numeric key and on
        /// values outside 0 to 4294967295, such as "-1".
        /// </summary>
        public override Peldevio.TableEntry CreateEntry(string Text,string Key)
        {
            EntityLibrary.ForgeRaceRewardTemplate Data = Newtonsoft.Json.JsonConvert.DeserializeObject<EntityLibrary.ForgeRaceRewardTemplate>(Text);
            // If Text is the JSON literal null, DeserializeObject returns null and this assignment
            // throws NullReferenceException.
            Data.ID = uint.Parse(Key);
            return Data;
        }
		
    }
}
