/*
 * Holds one three-column row: an unsigned ID, a SkuID string and an unsigned TableType.
 * OnVerifyHeader confirms the names and type tags in order, and OnDeserialize reads the values in
 * that same order. GetKey returns ID, and CreateEntry returns an empty instance or one built from
 * JSON with ID taken from the key.
 */
using UnityEngine; 
using System; 
using Peldevio;
 
namespace EntityLibrary{
	public class Game_play_skuitem : Peldevio.TableEntry {		
		//Auto Generate Below
		
       
        public Game_play_skuitem()
        {
            
        }
        public UInt32 ID
        {
            get;
            set;
        }
        
        /// <summary>
        /// Kept as a string and tagged STRING in the header, so it is not interchangeable with the
        /// numeric ID.
        /// </summary>
        public string SkuID
        {
            get;
            set;
        }
        
        public UInt32 TableType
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
            string HeaderFieldName_SkuID = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_SkuID = DataStream.DecodeString();
            // A NUM tag here fails the header, since this column is read with DecodeString.
            if(HeaderFieldName_SkuID != "SkuID" ||HeaderFieldDataType_SkuID != "STRING")
                return false;
            
            //字段名
            string HeaderFieldName_TableType = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_TableType = DataStream.DecodeString();
            if(HeaderFieldName_TableType != "TableType" ||HeaderFieldDataType_TableType != "NUM")
                return false;
            
        
            return true;
        }

        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
            this.ID = DataStream.DecodeUInt();
            
            // This string read must sit between the two unsigned reads to match the header order.
            this.SkuID = DataStream.DecodeString();
            
            this.TableType = DataStream.DecodeUInt();
            
        
            return true;
        }
        
        public override TableEntry CreateEntry()
        {
            return new Game_play_skuitem();
        }

        public override Peldevio.TableEntry CreateEntry(string Text,string Key)
        {
            EntityLibrary.Game_play_skuitem Data = Newtonsoft.Json.JsonConvert.DeserializeObject<EntityLibrary.Game_play_skuitem>(Text);
            // The parsed Key replaces any ID in the JSON. SkuID stays null if the JSON omits it,
            // and a non-numeric Key makes uint.Parse throw.
            Data.ID = uint.Parse(Key);
            return Data;
        }
		
    }
}
