/*
 * Represents one five-column row: an unsigned ID, a PIC string and three unsigned MatchArm values.
 * OnVerifyHeader checks each column's name and type tag in order, and OnDeserialize then reads the
 * values in the same order. GetKey returns ID, and CreateEntry produces an empty instance or one
 * parsed from JSON with ID set from a key string.
 */
using UnityEngine; 
using System; 
using Peldevio;
 
namespace EntityLibrary{
	public class ForgeRaceScheduleTemplate : Peldevio.TableEntry {		
		//Auto Generate Below
		
       
        public ForgeRaceScheduleTemplate()
        {
            
        }
        public UInt32 ID
        {
            get;
            set;
        }
        
        public string PIC
        {
            get;
            set;
        }
        
        public UInt32 MatchArm1
        {
            get;
            set;
        }
        
        public UInt32 MatchArm2
        {
            get;
            set;
        }
        
        public UInt32 MatchArm3
        {
            get;
            set;
        }
        


        public override uint GetKey()
        {
            return this.ID;
        }

        public override bool OnVerifyHeader(MemoryStreamDecoder DataStream)
        {
            //字段名
            string HeaderFieldName_ID = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_ID = DataStream.DecodeString();
            if(HeaderFieldName_ID != "ID" ||HeaderFieldDataType_ID != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_PIC = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_PIC = DataStream.DecodeString();
            // PIC is the only STRING-tagged column, so its value is read with DecodeString rather
            // than DecodeUInt. Changing the tag here without changing the decode call misaligns
            // the stream.
            if(HeaderFieldName_PIC != "PIC" ||HeaderFieldDataType_PIC != "STRING")
                return false;
            
            //字段名
            string HeaderFieldName_MatchArm1 = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_MatchArm1 = DataStream.DecodeString();
            if(HeaderFieldName_MatchArm1 != "MatchArm1" ||HeaderFieldDataType_MatchArm1 != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_MatchArm2 = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_MatchArm2 = DataStream.DecodeString();
            if(HeaderFieldName_MatchArm2 != "MatchArm2" ||HeaderFieldDataType_MatchArm2 != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_MatchArm3 = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_MatchArm3 = DataStream.DecodeString();
            if(HeaderFieldName_MatchArm3 != "MatchArm3" ||HeaderFieldDataType_MatchArm3 != "NUM")
                return false;
            
        
            // Reached only after all five name/tag pairs matched.
            return true;
        }

        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
            this.ID = DataStream.DecodeUInt();
            
            // This string read sits between two unsigned reads; moving it would put MatchArm1 to
            // MatchArm3 onto the wrong values.
            this.PIC = DataStream.DecodeString();
            
            this.MatchArm1 = DataStream.DecodeUInt();
            
            this.MatchArm2 = DataStream.DecodeUInt();
            
            this.MatchArm3 = DataStream.DecodeUInt();
            
        
            // Returns true without inspecting what was read.
            return true;
        }
        
        public override TableEntry CreateEntry()
        {
            // Blank instance with ID and the MatchArm values zero and PIC null.
            return new ForgeRaceScheduleTemplate();
        }

        public override Peldevio.TableEntry CreateEntry(string Text,string Key)
        {
            EntityLibrary.ForgeRaceScheduleTemplate Data = Newtonsoft.Json.JsonConvert.DeserializeObject<EntityLibrary.ForgeRaceScheduleTemplate>(Text);
            // Key replaces any ID from the JSON. A JSON without PIC leaves it null, while missing
            // MatchArm values stay zero; a non-numeric Key makes uint.Parse throw.
            Data.ID = uint.Parse(Key);
            return Data;
        }
		
    }
}
