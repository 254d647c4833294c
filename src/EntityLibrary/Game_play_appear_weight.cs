/*
 * Holds one three-column row made of an unsigned ID, a CardSPool string and an unsigned
 * TotalWeight. OnVerifyHeader checks the header's name and type tag for each column, and
 * OnDeserialize reads the values in that order. GetKey returns ID, and CreateEntry creates an
 * empty or JSON-filled instance.
 */
using UnityEngine; 
using System; 
using Peldevio;
 
namespace EntityLibrary{
	public class Game_play_appear_weight : Peldevio.TableEntry {		
		//Auto Generate Below
		
       
        public Game_play_appear_weight()
        {
            
        }
        public UInt32 ID
        {
            get;
            set;
        }
        
        public string CardSPool
        {
            get;
            set;
        }
        
        public UInt32 TotalWeight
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
            string HeaderFieldName_CardSPool = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_CardSPool = DataStream.DecodeString();
            // CardSPool must be tagged STRING, matching the DecodeString call in OnDeserialize;
            // NUM here returns false.
            if(HeaderFieldName_CardSPool != "CardSPool" ||HeaderFieldDataType_CardSPool != "STRING")
                return false;
            
            //字段名
            string HeaderFieldName_TotalWeight = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_TotalWeight = DataStream.DecodeString();
            if(HeaderFieldName_TotalWeight != "TotalWeight" ||HeaderFieldDataType_TotalWeight != "NUM")
                return false;
            
        
            return true;
        }

        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
            this.ID = DataStream.DecodeUInt();
            
            // Read as a string between two unsigned reads, so its position must stay in step with
            // the header.
            this.CardSPool = DataStream.DecodeString();
            
            this.TotalWeight = DataStream.DecodeUInt();
            
        
            return true;
        }
        
        public override TableEntry CreateEntry()
        {
            return new Game_play_appear_weight();
        }

        public override Peldevio.TableEntry CreateEntry(string Text,string Key)
        {
            EntityLibrary.Game_play_appear_weight Data = Newtonsoft.Json.JsonConvert.DeserializeObject<EntityLibrary.Game_play_appear_weight>(Text);
            // Key replaces any ID from the JSON. A JSON without CardSPool leaves it null, and
            // TotalWeight stays zero if absent.
            Data.ID = uint.Parse(Key);
            return Data;
        }
		
    }
}
