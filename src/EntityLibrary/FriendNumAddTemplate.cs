/*
 * Carries one row of three unsigned columns: ID, PayID and PayNum. A stream load first confirms
 * the header names and NUM tags with OnVerifyHeader, then OnDeserialize reads the three values in
 * the same order. GetKey keys the row by ID, and CreateEntry gives a blank instance or one filled
 * from JSON with its ID taken from the key string.
 */
using UnityEngine; 
using System; 
using Peldevio;
 
namespace EntityLibrary{
	public class FriendNumAddTemplate : Peldevio.TableEntry {		
		//Auto Generate Below
		
       
        public FriendNumAddTemplate()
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
            // Name and tag must both equal the literals exactly. The method stops at the first
            // mismatch, leaving the stream just past the strings it has read.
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
            // Value order mirrors the header checks; changing one without the other reads PayID
            // into the wrong property or past the row.
            this.ID = DataStream.DecodeUInt();
            
            this.PayID = DataStream.DecodeUInt();
            
            this.PayNum = DataStream.DecodeUInt();
            
        
            return true;
        }
        
        public override TableEntry CreateEntry()
        {
            return new FriendNumAddTemplate();
        }

        public override Peldevio.TableEntry CreateEntry(string Text,string Key)
        {
            EntityLibrary.FriendNumAddTemplate Data = Newtonsoft.Json.JsonConvert.DeserializeObject<EntityLibrary.FriendNumAddTemplate>(Text);
            // The ID from Key overrides the JSON. uint.Parse throws on non-numeric or negative
            // text such as "abc" or "-3".
            Data.ID = uint.Parse(Key);
            return Data;
        }
		
    }
}
