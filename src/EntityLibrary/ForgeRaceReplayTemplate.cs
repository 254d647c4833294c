/*
 * Holds one three-column row with unsigned ID, PayID and PayNum values, filled either from a
 * binary stream or from JSON text. OnVerifyHeader checks the stream's column header against the
 * expected names and type tags, and OnDeserialize then reads the values in the same order. GetKey
 * exposes ID as the row key, and the two CreateEntry overloads make a blank instance or one filled
 * from JSON.
 */
using UnityEngine; 
using System; 
using Peldevio;
 
namespace EntityLibrary{
	public class ForgeRaceReplayTemplate : Peldevio.TableEntry {		
		//Auto Generate Below
		
       
        public ForgeRaceReplayTemplate()
        {
            
        }
        public UInt32 ID
        {
            get;
            set;
        }
        
        public UInt32 PayID
        {
            get;
            set;
        }
        
        public UInt32 PayNum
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
            // Each column is a name string followed by a type tag, and both must match exactly,
            // case included. The first mismatch returns false, and the strings read up to that
            // point have already been consumed.
            if(HeaderFieldName_ID != "ID" ||HeaderFieldDataType_ID != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_PayID = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_PayID = DataStream.DecodeString();
            if(HeaderFieldName_PayID != "PayID" ||HeaderFieldDataType_PayID != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_PayNum = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_PayNum = DataStream.DecodeString();
            if(HeaderFieldName_PayNum != "PayNum" ||HeaderFieldDataType_PayNum != "NUM")
                return false;
            
        
            return true;
        }

        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
            // Values are read in the same order the header lists the columns; reordering either
            // method alone shifts every later value.
            this.ID = DataStream.DecodeUInt();
            
            this.PayID = DataStream.DecodeUInt();
            
            this.PayNum = DataStream.DecodeUInt();
            
        
            return true;
        }
        
        public override TableEntry CreateEntry()
        {
            return new ForgeRaceReplayTemplate();
        }

        public override Peldevio.TableEntry CreateEntry(string Text,string Key)
        {
            EntityLibrary.ForgeRaceReplayTemplate Data = Newtonsoft.Json.JsonConvert.DeserializeObject<EntityLibrary.ForgeRaceReplayTemplate>(Text);
            // The Key argument always overrides any ID in the JSON. uint.Parse throws on text such
            // as "abc" or "-1".
            Data.ID = uint.Parse(Key);
            return Data;
        }
		
    }
}
