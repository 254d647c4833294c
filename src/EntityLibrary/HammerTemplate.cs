/*
 * Describes a fifteen-column row with an unsigned ID, three string columns (NAME, ShopPic and
 * Pic1) and eleven further unsigned values. Binary loading is two ordered passes. OnVerifyHeader
 * checks thirty strings as name/type-tag pairs, and OnDeserialize reads each value with
 * DecodeString or DecodeUInt according to that tag. GetKey returns ID, and the CreateEntry
 * overloads give a blank instance or one filled from JSON whose ID comes from the separate key.
 */
using UnityEngine; 
using System; 
using Peldevio;
 
namespace EntityLibrary{
	public class HammerTemplate : Peldevio.TableEntry {		
		//Auto Generate Below
		
       
        public HammerTemplate()
        {
            
        }
        public UInt32 ID
        {
            get;
            set;
        }
        
        /// <summary>
        /// One of three STRING columns. Strings and numbers alternate irregularly in the column
        /// order, so each decode call's type matters as much as its position.
        /// </summary>
        public string NAME
        {
            get;
            set;
        }
        
        public UInt32 ItemSort
        {
            get;
            set;
        }
        
        public UInt32 SellFlag
        {
            get;
            set;
        }
        
        public string ShopPic
        {
            get;
            set;
        }
        
        public string Pic1
        {
            get;
            set;
        }
        
        public UInt32 LvLimit
        {
            get;
            set;
        }
        
        public UInt32 CostIdx
        {
            get;
            set;
        }
        
        public UInt32 CostNum
        {
            get;
            set;
        }
        
        public UInt32 UnlockLv
        {
            get;
            set;
        }
        
        public UInt32 UnlockCostIdx
        {
            get;
            set;
        }
        
        public UInt32 UnlockCostNum
        {
            get;
            set;
        }
        
        /// <summary>
        /// AttrAddMin and AttrAddMax are stored as two independent decoded values.
        /// </summary>
        public UInt32 AttrAddMin
        {
            get;
            set;
        }
        
        public UInt32 AttrAddMax
        {
            get;
            set;
        }
        
        public UInt32 AttrNum
        {
            get;
            set;
        }
        


        public override uint GetKey()
        {
            return this.ID;
        }

        /// <summary>
        /// Compares each name and tag against fixed literals with ordinal, case-sensitive equality
        /// and stops at the first difference. A header of ID, NUM, Name, STRING fails at the second
        /// pair because "Name" is not "NAME"; four strings have been consumed at that point.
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
            string HeaderFieldName_NAME = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_NAME = DataStream.DecodeString();
            // First STRING tag. NAME, ShopPic and Pic1 are the only columns that require it.
            if(HeaderFieldName_NAME != "NAME" ||HeaderFieldDataType_NAME != "STRING")
                return false;
            
            //字段名
            string HeaderFieldName_ItemSort = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_ItemSort = DataStream.DecodeString();
            if(HeaderFieldName_ItemSort != "ItemSort" ||HeaderFieldDataType_ItemSort != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_SellFlag = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_SellFlag = DataStream.DecodeString();
            if(HeaderFieldName_SellFlag != "SellFlag" ||HeaderFieldDataType_SellFlag != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_ShopPic = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_ShopPic = DataStream.DecodeString();
            // ShopPic and Pic1 follow SellFlag as two consecutive STRING columns.
            if(HeaderFieldName_ShopPic != "ShopPic" ||HeaderFieldDataType_ShopPic != "STRING")
                return false;
            
            //字段名
            string HeaderFieldName_Pic1 = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_Pic1 = DataStream.DecodeString();
            if(HeaderFieldName_Pic1 != "Pic1" ||HeaderFieldDataType_Pic1 != "STRING")
                return false;
            
            //字段名
            string HeaderFieldName_LvLimit = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_LvLimit = DataStream.DecodeString();
            if(HeaderFieldName_LvLimit != "LvLimit" ||HeaderFieldDataType_LvLimit != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_CostIdx = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_CostIdx = DataStream.DecodeString();
            if(HeaderFieldName_CostIdx != "CostIdx" ||HeaderFieldDataType_CostIdx != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_CostNum = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_CostNum = DataStream.DecodeString();
            if(HeaderFieldName_CostNum != "CostNum" ||HeaderFieldDataType_CostNum != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_UnlockLv = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_UnlockLv = DataStream.DecodeString();
            if(HeaderFieldName_UnlockLv != "UnlockLv" ||HeaderFieldDataType_UnlockLv != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_UnlockCostIdx = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_UnlockCostIdx = DataStream.DecodeString();
            if(HeaderFieldName_UnlockCostIdx != "UnlockCostIdx" ||HeaderFieldDataType_UnlockCostIdx != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_UnlockCostNum = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_UnlockCostNum = DataStream.DecodeString();
            if(HeaderFieldName_UnlockCostNum != "UnlockCostNum" ||HeaderFieldDataType_UnlockCostNum != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_AttrAddMin = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_AttrAddMin = DataStream.DecodeString();
            if(HeaderFieldName_AttrAddMin != "AttrAddMin" ||HeaderFieldDataType_AttrAddMin != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_AttrAddMax = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_AttrAddMax = DataStream.DecodeString();
            if(HeaderFieldName_AttrAddMax != "AttrAddMax" ||HeaderFieldDataType_AttrAddMax != "NUM")
                return false;
            
            //字段名
            string HeaderFieldName_AttrNum = DataStream.DecodeString();
		    //字段数据类型 
            string HeaderFieldDataType_AttrNum = DataStream.DecodeString();
            if(HeaderFieldName_AttrNum != "AttrNum" ||HeaderFieldDataType_AttrNum != "NUM")
                return false;
            
        
            // Reached only after all fifteen pairs matched.
            return true;
        }

        /// <summary>
        /// Reads the fifteen values in header order. The three DecodeString calls line up with the
        /// three STRING tags, and every other column uses DecodeUInt. Moving a string read past a
        /// numeric one would decode every later value from the wrong position.
        /// </summary>
        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
            this.ID = DataStream.DecodeUInt();
            
            this.NAME = DataStream.DecodeString();
            
            this.ItemSort = DataStream.DecodeUInt();
            
            this.SellFlag = DataStream.DecodeUInt();
            
            // Two string reads in a row, matching ShopPic and Pic1 after SellFlag in the header.
            this.ShopPic = DataStream.DecodeString();
            
            this.Pic1 = DataStream.DecodeString();
            
            this.LvLimit = DataStream.DecodeUInt();
            
            this.CostIdx = DataStream.DecodeUInt();
            
            this.CostNum = DataStream.DecodeUInt();
            
            this.UnlockLv = DataStream.DecodeUInt();
            
            this.UnlockCostIdx = DataStream.DecodeUInt();
            
            this.UnlockCostNum = DataStream.DecodeUInt();
            
            this.AttrAddMin = DataStream.DecodeUInt();
            
            this.AttrAddMax = DataStream.DecodeUInt();
            
            this.AttrNum = DataStream.DecodeUInt();
            
        
            // Returns true for any decoded values.
            return true;
        }
        
        public override TableEntry CreateEntry()
        {
            // Blank instance with strings null and numbers zero.
            return new HammerTemplate();
        }

        /// <summary>
        /// Deserializes the JSON into a new instance and then sets ID from Key, so Key decides the
        /// ID. For Key "501" and Text {"NAME": "a", "CostNum": 20}, ID is 501, CostNum is 20,
        /// ShopPic and Pic1 are null, and the other numbers are zero. uint.Parse throws on a Key
        /// that is not an unsigned 32-bit integer.
        /// </summary>
        public override Peldevio.TableEntry CreateEntry(string Text,string Key)
        {
            EntityLibrary.HammerTemplate Data = Newtonsoft.Json.JsonConvert.DeserializeObject<EntityLibrary.HammerTemplate>(Text);
            Data.ID = uint.Parse(Key);
            return Data;
        }
		
    }
}
