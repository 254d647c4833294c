/*
 * Carries one three-column row: an unsigned ID, a Pic string and an unsigned GroupType.
 * OnVerifyHeader checks each column's name and type tag in order, and OnDeserialize reads the
 * values in that order. GetKey returns ID, and CreateEntry builds a blank instance or one filled
 * from JSON with ID taken from the key string.
 */
using UnityEngine; 
using System; 
using Peldevio;
 
namespace EntityLibrary{
	public class IncomeRaceGroupTemplate : Peldevio.TableEntry {		
		//Auto Generate Below
		
       
        public IncomeRaceGroupTemplate()
        {
            
        }
        public UInt32 ID
        {
            get;
            set;
        }
        
        public string Pic
        {
            get;
            set;
        }
        
        public UInt32 GroupType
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
            string HeaderFieldName_Pic = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_Pic = DataStream.DecodeString();
            // Pic must carry the STRING tag, in step with the DecodeString call that reads it.
            if(HeaderFieldName_Pic != "Pic" ||HeaderFieldDataType_Pic != "STRING")
                return false;
            
            //字段名
            string HeaderFieldName_GroupType = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_GroupType = DataStream.DecodeString();
            if(HeaderFieldName_GroupType != "GroupType" ||HeaderFieldDataType_GroupType != "NUM")
                return false;
            
        
            return true;
        }

        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
            this.ID = DataStream.DecodeUInt();
            
            // The string read sits between the two unsigned reads, exactly as in the header.
            this.Pic = DataStream.DecodeString();
            
            this.GroupType = DataStream.DecodeUInt();
            
        
            return true;
        }
        
        public override TableEntry CreateEntry()
        {
            return new IncomeRaceGroupTemplate();
        }

        public override Peldevio.TableEntry CreateEntry(string Text,string Key)
        {
            EntityLibrary.IncomeRaceGroupTemplate Data = Newtonsoft.Json.JsonConvert.DeserializeObject<EntityLibrary.IncomeRaceGroupTemplate>(Text);
            // Key overrides any JSON ID. A missing Pic stays null and a missing GroupType stays
            // zero; a non-numeric Key makes uint.Parse throw.
            Data.ID = uint.Parse(Key);
            return Data;
        }
		
    }
}
