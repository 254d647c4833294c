/*
 * Represents one seven-column row: an unsigned ID followed by six unsigned values, Weight1 to
 * Weight6. All seven columns are tagged NUM, so OnVerifyHeader checks seven name/tag pairs and
 * OnDeserialize reads seven values with DecodeUInt in the same order. GetKey returns ID as the row
 * key, and CreateEntry either makes a blank instance or parses JSON and then sets ID from the key
 * string.
 */
using UnityEngine; 
using System; 
using Peldevio;
 
namespace EntityLibrary{
	public class Game_play_card_star_weight : Peldevio.TableEntry {		
		//Auto Generate Below
		
       
        public Game_play_card_star_weight()
        {
            
        }
        public UInt32 ID
        {
            get;
            set;
        }
        
        /// <summary>
        /// Weight1 to Weight6 are separate UInt32 properties. Nothing here sums them or requires
        /// any of them to be nonzero.
        /// </summary>
        public UInt32 Weight1
        {
            get;
            set;
        }
        
        public UInt32 Weight2
        {
            get;
            set;
        }
        
        public UInt32 Weight3
        {
            get;
            set;
        }
        
        public UInt32 Weight4
        {
            get;
            set;
        }
        
        public UInt32 Weight5
        {
            get;
            set;
        }
        
        public UInt32 Weight6
        {
            get;
            set;
        }
        


        public override uint GetKey()
        {
            return this.ID;
        }

        /// <summary>
        /// Checks fourteen strings as seven name/tag pairs. A header whose second pair is Weight1,
        /// INT fails there after four strings, even though the name matches, because the tag must
        /// be NUM.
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
            string HeaderFieldName_Weight1 = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_Weight1 = DataStream.DecodeString();
            if(HeaderFieldName_Weight1 != "Weight1" ||HeaderFieldDataType_Weight1 != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_Weight2 = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_Weight2 = DataStream.DecodeString();
            if(HeaderFieldName_Weight2 != "Weight2" ||HeaderFieldDataType_Weight2 != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_Weight3 = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_Weight3 = DataStream.DecodeString();
            if(HeaderFieldName_Weight3 != "Weight3" ||HeaderFieldDataType_Weight3 != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_Weight4 = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_Weight4 = DataStream.DecodeString();
            if(HeaderFieldName_Weight4 != "Weight4" ||HeaderFieldDataType_Weight4 != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_Weight5 = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_Weight5 = DataStream.DecodeString();
            if(HeaderFieldName_Weight5 != "Weight5" ||HeaderFieldDataType_Weight5 != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_Weight6 = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_Weight6 = DataStream.DecodeString();
            if(HeaderFieldName_Weight6 != "Weight6" ||HeaderFieldDataType_Weight6 != "NUM")
                return false;
            
        
            // Reached only after all seven pairs matched.
            return true;
        }

        /// <summary>
        /// Seven unsigned reads in header order. Because all of them use the same decoder, swapping
        /// two lines would not fail; it would silently swap the two weights.
        /// </summary>
        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
            this.ID = DataStream.DecodeUInt();
            
            this.Weight1 = DataStream.DecodeUInt();
            
            this.Weight2 = DataStream.DecodeUInt();
            
            this.Weight3 = DataStream.DecodeUInt();
            
            this.Weight4 = DataStream.DecodeUInt();
            
            this.Weight5 = DataStream.DecodeUInt();
            
            this.Weight6 = DataStream.DecodeUInt();
            
        
            // Returns true without inspecting the weights.
            return true;
        }
        
        public override TableEntry CreateEntry()
        {
            // Blank instance with ID and all six weights zero.
            return new Game_play_card_star_weight();
        }

        public override Peldevio.TableEntry CreateEntry(string Text,string Key)
        {
            EntityLibrary.Game_play_card_star_weight Data = Newtonsoft.Json.JsonConvert.DeserializeObject<EntityLibrary.Game_play_card_star_weight>(Text);
            // Key overrides the JSON ID. With Key "3" and Text {"Weight2": 50}, the result has ID
            // 3, Weight2 50 and the other weights zero. uint.Parse throws on keys that are not
            // unsigned integers.
            Data.ID = uint.Parse(Key);
            return Data;
        }
		
    }
}
