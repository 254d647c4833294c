/*
 * Defines row types for keyed configuration tables. Each type is a TableEntry subclass that can be
 * filled either from a binary stream or from JSON. Stream loading has two steps. OnVerifyHeader
 * reads one column-name string and one type-tag string per property and rejects the table at the
 * first mismatch. OnDeserialize then reads each row's values in that same column order.
 * CreateEntry() returns a blank instance to fill, CreateEntry(Text, Key) builds one from JSON and
 * sets its key from the Key string, and GetKey returns that key property.
 */
using System;
using UnityEngine;
using Peldevio;

namespace EntityLibrary //名字空间	
{
    /// <summary>
    /// 建筑配置表
    /// </summary>	
    public class BuildingTemplate : TableEntry
    {
        /// <summary>
        /// The parameterless constructor leaves every number at 0 and every string null.
        /// CreateEntry() uses it to produce the empty row that OnDeserialize then fills.
        /// </summary>
        public BuildingTemplate()
        {
        }
        /// <summary>
        /// Key
        /// </summary>	
        public uint ID { get; set; }
        /// <summary>
        /// 建筑名称
        /// </summary>	
        public string NAME { get; set; }
        /// <summary>
        /// 商店排序
        /// </summary>	
        public uint ItemSort { get; set; }
        /// <summary>
        /// 商店售卖状态
        /// </summary>	
        public uint SellFlag { get; set; }
        /// <summary>
        /// 商店图片
        /// </summary>	
        public string ShopPic { get; set; }
        /// <summary>
        /// 建筑图片
        /// </summary>	
        public string Pic1 { get; set; }
        /// <summary>
        /// 建筑建筑时图片
        /// </summary>	
        public string Pic2 { get; set; }
        /// <summary>
        /// 建筑可升级的最大等级
        /// </summary>	
        public uint LvLimit { get; set; }
        /// <summary>
        /// 建筑升级消耗类型
        /// </summary>	
        public uint CostIdx { get; set; }
        /// <summary>
        /// 建筑升级消耗数量
        /// </summary>	
        public uint CostNum { get; set; }
        /// <summary>
        /// 建筑解锁消耗等级
        /// </summary>	
        public uint UnlockLv { get; set; }
        /// <summary>
        /// 建筑解锁消耗类型
        /// </summary>	
        public uint UnlockCostIdx { get; set; }
        /// <summary>
        /// 建筑解锁消耗数量
        /// </summary>	
        public uint UnlockCostNum { get; set; }
        /// <summary>
        /// 收益提升类型/数量
        /// </summary>	
        public uint ExpAdd { get; set; }
        /// <summary>
        /// MoneyAdd is the last column of this table: it is checked last in OnVerifyHeader and read
        /// last in OnDeserialize. A new column has to be added at the same position in both
        /// methods, or every value after it will be read under the wrong name.
        /// </summary>
        public uint MoneyAdd { get; set; }
        /// <summary>
        /// Returns ID, the value that CreateEntry(Text, Key) overwrites from its Key argument. A
        /// JSON-built row is therefore keyed by the Key string, not by any ID inside the JSON.
        /// </summary>
        public override uint GetKey()
        {
            return ID;
        }

        /// <summary>
        /// Consumes fifteen name/type string pairs, one per property, and returns true only if
        /// every pair matches exactly, in the order OnDeserialize reads them. The first mismatch
        /// returns false at once, and the remaining header pairs are left unread in the stream.
        /// </summary>
        public override bool OnVerifyHeader(MemoryStreamDecoder DataStream)
        {
            // Reused for every pair; each new read overwrites the previous column's strings.
            string CheckColumn;
            string CheckDataType;

            // Each pair is read name first, then type tag. Both reads happen before the
            // comparison, so the stream advances by a full pair even when the name alone already
            // fails.
            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            // The tag NUM goes with DecodeUInt in OnDeserialize and STRING goes with DecodeString.
            // For example, a header pair ("ID", "STRING") fails here because ID is read as a
            // number.
            if ((CheckColumn != "ID") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            // NAME is written in capitals here and in the property, unlike Name in the other
            // tables. The != comparison is ordinal and case-sensitive, so the header must use
            // exactly this casing.
            if ((CheckColumn != "NAME") || (CheckDataType != "STRING")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "ItemSort") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "SellFlag") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "ShopPic") || (CheckDataType != "STRING")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "Pic1") || (CheckDataType != "STRING")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "Pic2") || (CheckDataType != "STRING")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "LvLimit") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "CostIdx") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "CostNum") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "UnlockLv") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "UnlockCostIdx") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "UnlockCostNum") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "ExpAdd") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            // This is the last expected pair. This method reads no header pairs after it.
            if ((CheckColumn != "MoneyAdd") || (CheckDataType != "NUM")) return false;

            // Reaching this line means all fifteen pairs matched, in order.
            return true;
        }

        /// <summary>
        /// Reads one row in exactly the header's column order, using DecodeUInt for NUM columns and
        /// DecodeString for STRING columns. The method has no false path, so a short or mismatched
        /// row is not reported through its result.
        /// </summary>
        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
            // ID comes first, matching the first header pair; it is the value GetKey returns.
            ID = DataStream.DecodeUInt();
            NAME = DataStream.DecodeString();
            ItemSort = DataStream.DecodeUInt();
            SellFlag = DataStream.DecodeUInt();
            // The three image columns are consecutive strings between SellFlag and LvLimit. Moving
            // any of these reads without moving its header check would shift every later column.
            ShopPic = DataStream.DecodeString();
            Pic1 = DataStream.DecodeString();
            Pic2 = DataStream.DecodeString();
            LvLimit = DataStream.DecodeUInt();
            CostIdx = DataStream.DecodeUInt();
            CostNum = DataStream.DecodeUInt();
            UnlockLv = DataStream.DecodeUInt();
            UnlockCostIdx = DataStream.DecodeUInt();
            UnlockCostNum = DataStream.DecodeUInt();
            ExpAdd = DataStream.DecodeUInt();
            MoneyAdd = DataStream.DecodeUInt();

            return true;
        }

        /// <summary>
        /// Returns a new blank BuildingTemplate rather than this instance, so each row gets its own
        /// object; OnDeserialize fills it afterwards.
        /// </summary>
        public override TableEntry CreateEntry()
        {
            return new BuildingTemplate();
        }

        /// <summary>
        /// Builds a row from JSON text through Json.NET, then sets the key from Key.
        /// </summary>
        public override TableEntry CreateEntry(string Text, string Key)
        {
            // Json.NET binds JSON members to these properties by name. Properties with no matching
            // member in Text keep their defaults of 0 or null.
            BuildingTemplate retTemplate = Newtonsoft.Json.JsonConvert.DeserializeObject<BuildingTemplate>(Text);
            // uint.Parse throws if Key is null or is not a whole number from 0 to 4294967295. For
            // example, Key "305" gives ID 305 even if Text contains "ID": 12.
            retTemplate.ID = uint.Parse(Key);
            return retTemplate;
        }
    }
    /// <summary>
    /// 卡牌图集配置表
    /// </summary>	
    public class CardBraveAtlasTemplate : TableEntry
    {
        /// <summary>
        /// This constructor produces the blank row that CreateEntry() returns; all eight coordinate
        /// properties start at 0.
        /// </summary>
        public CardBraveAtlasTemplate()
        {
        }
        /// <summary>
        /// Key索引
        /// </summary>	
        public uint Index { get; set; }
        /// <summary>
        /// 名字
        /// </summary>	
        public string Name { get; set; }
        /// <summary>
        /// 半身坐标系
        /// </summary>	
        public uint HalfX { get; set; }
        /// <summary>
        /// HalfX, HalfY, HalfW and HalfH form one group of four unsigned values, checked and read
        /// in that X, Y, W, H order. Because they are uint, none of them can hold a negative value.
        /// </summary>
        public uint HalfY { get; set; }
        public uint HalfW { get; set; }
        public uint HalfH { get; set; }
        /// <summary>
        /// 头像坐标系
        /// </summary>	
        public uint SmallX { get; set; }
        /// <summary>
        /// SmallY, SmallW and SmallH, together with SmallX, use the same X, Y, W, H order as the
        /// Half group and come right after HalfH in both the header and the row.
        /// </summary>
        public uint SmallY { get; set; }
        public uint SmallW { get; set; }
        public uint SmallH { get; set; }
        /// <summary>
        /// In this table the key is Index, not ID, and CreateEntry(Text, Key) writes Key into
        /// Index.
        /// </summary>
        public override uint GetKey()
        {
            return Index;
        }

        /// <summary>
        /// Expects ten pairs: Index and Name, then the eight NUM coordinate columns. It returns
        /// false at the first name or tag that differs.
        /// </summary>
        public override bool OnVerifyHeader(MemoryStreamDecoder DataStream)
        {
            string CheckColumn;
            string CheckDataType;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            // The key column is named Index here, so a header whose first column is ID is
            // rejected, even though other tables in this file use that name.
            if ((CheckColumn != "Index") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            // Name is tagged STRING; it is the only non-numeric column in this table.
            if ((CheckColumn != "Name") || (CheckDataType != "STRING")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "HalfX") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "HalfY") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "HalfW") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "HalfH") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "SmallX") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "SmallY") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "SmallW") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            // SmallH ends the header, and its read in OnDeserialize is likewise the last.
            if ((CheckColumn != "SmallH") || (CheckDataType != "NUM")) return false;

            return true;
        }

        /// <summary>
        /// Follows the header order: one DecodeString for Name and nine DecodeUInt reads for the
        /// rest. It always returns true.
        /// </summary>
        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
            Index = DataStream.DecodeUInt();
            Name = DataStream.DecodeString();
            // The coordinate reads follow the header order exactly. Swapping the HalfW and HalfH
            // reads would silently exchange their values, because both columns have the NUM tag
            // and the header check would still pass.
            HalfX = DataStream.DecodeUInt();
            HalfY = DataStream.DecodeUInt();
            HalfW = DataStream.DecodeUInt();
            HalfH = DataStream.DecodeUInt();
            SmallX = DataStream.DecodeUInt();
            SmallY = DataStream.DecodeUInt();
            SmallW = DataStream.DecodeUInt();
            SmallH = DataStream.DecodeUInt();

            return true;
        }

        /// <summary>
        /// Returns a new empty instance of this same type for the caller to fill.
        /// </summary>
        public override TableEntry CreateEntry()
        {
            return new CardBraveAtlasTemplate();
        }

        public override TableEntry CreateEntry(string Text, string Key)
        {
            // JSON members are bound to properties by name, and properties with no matching member
            // stay at 0 or null.
            CardBraveAtlasTemplate retTemplate = Newtonsoft.Json.JsonConvert.DeserializeObject<CardBraveAtlasTemplate>(Text);
            // Index is set from Key after deserializing, so it overrides any Index given in Text.
            retTemplate.Index = uint.Parse(Key);
            return retTemplate;
        }
    }
    /// <summary>
    /// 武将突破配置表
    /// </summary>	
    public class CardBreakthroughTemplate : TableEntry
    {
        /// <summary>
        /// This constructor produces the blank row that CreateEntry() returns; ID and Probability
        /// both start at 0.
        /// </summary>
        public CardBreakthroughTemplate()
        {
        }
        /// <summary>
        /// Key索引
        /// </summary>	
        public uint ID { get; set; }
        /// <summary>
        /// 概率
        /// </summary>	
        public uint Probability { get; set; }
        /// <summary>
        /// In this table ID is both the first column and the key.
        /// </summary>
        public override uint GetKey()
        {
            return ID;
        }

        /// <summary>
        /// The smallest check in this file: two NUM pairs, ID then Probability. A header that lists
        /// them the other way round is rejected at the first pair.
        /// </summary>
        public override bool OnVerifyHeader(MemoryStreamDecoder DataStream)
        {
            string CheckColumn;
            string CheckDataType;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "ID") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            // Probability is tagged NUM, so it is read as an unsigned integer, not a fraction;
            // this class applies no scaling to it.
            if ((CheckColumn != "Probability") || (CheckDataType != "NUM")) return false;

            return true;
        }

        /// <summary>
        /// Reads ID and then Probability as unsigned integers and always returns true.
        /// </summary>
        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
            ID = DataStream.DecodeUInt();
            Probability = DataStream.DecodeUInt();

            return true;
        }

        public override TableEntry CreateEntry()
        {
            // Returns a fresh blank instance, independent of this one.
            return new CardBreakthroughTemplate();
        }

        public override TableEntry CreateEntry(string Text, string Key)
        {
            CardBreakthroughTemplate retTemplate = Newtonsoft.Json.JsonConvert.DeserializeObject<CardBreakthroughTemplate>(Text);
            // Example: Key "7" with Text {"Probability":50} gives ID 7 and Probability 50.
            retTemplate.ID = uint.Parse(Key);
            return retTemplate;
        }
    }
    /// <summary>
    /// 卡牌抽卡配置表
    /// </summary>	
    public class CardDrawTemplate : TableEntry
    {
        /// <summary>
        /// This constructor produces the blank row that CreateEntry() returns; the IdxType string
        /// starts null and every number starts at 0.
        /// </summary>
        public CardDrawTemplate()
        {
        }
        /// <summary>
        /// Key索引
        /// </summary>	
        public uint ID { get; set; }
        /// <summary>
        /// 获得卡牌点数
        /// </summary>	
        public uint GetNum { get; set; }
        /// <summary>
        /// 抽满200张后额外获得的道具类型
        /// </summary>	
        public string IdxType { get; set; }
        /// <summary>
        /// 抽卡消耗type
        /// </summary>	
        public uint PayID { get; set; }
        /// <summary>
        /// 抽卡消耗数量
        /// </summary>	
        public uint PayNum { get; set; }
        /// <summary>
        /// 返金币type
        /// </summary>	
        public uint FeedBackID { get; set; }
        /// <summary>
        /// 返金币数量
        /// </summary>	
        public uint FeedBackNum { get; set; }
        /// <summary>
        /// 重置下限 重置经过天/次数
        /// </summary>	
        public uint ResetDay { get; set; }
        /// <summary>
        /// 重置上限 额外获得卡池外卡牌上限
        /// </summary>	
        public uint GetLimit { get; set; }
        /// <summary>
        /// GetKey returns ID, the column that CreateEntry(Text, Key) fills from Key.
        /// </summary>
        public override uint GetKey()
        {
            return ID;
        }

        /// <summary>
        /// Checks nine pairs in order. IdxType is the only STRING column and sits third, between
        /// GetNum and PayID.
        /// </summary>
        public override bool OnVerifyHeader(MemoryStreamDecoder DataStream)
        {
            string CheckColumn;
            string CheckDataType;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "ID") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "GetNum") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            // IdxType is a string even though its name looks like the numeric ID columns. A header
            // that tags it NUM fails here, and OnDeserialize reads it with DecodeString.
            if ((CheckColumn != "IdxType") || (CheckDataType != "STRING")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "PayID") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "PayNum") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            // FeedBackID and FeedBackNum come after PayID and PayNum. Each ID/number pair is
            // adjacent in both the header and the row.
            if ((CheckColumn != "FeedBackID") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "FeedBackNum") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            // ResetDay and GetLimit close the header, in that order, and both are NUM.
            if ((CheckColumn != "ResetDay") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "GetLimit") || (CheckDataType != "NUM")) return false;

            return true;
        }

        /// <summary>
        /// Decodes the nine values in header order and always returns true. The third read must
        /// stay DecodeString for IdxType. If that position were decoded as a number, the later
        /// columns would no longer line up with their reads.
        /// </summary>
        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
            ID = DataStream.DecodeUInt();
            GetNum = DataStream.DecodeUInt();
            // This is the only string read in this row, matching the STRING tag checked third in
            // the header.
            IdxType = DataStream.DecodeString();
            PayID = DataStream.DecodeUInt();
            PayNum = DataStream.DecodeUInt();
            FeedBackID = DataStream.DecodeUInt();
            FeedBackNum = DataStream.DecodeUInt();
            ResetDay = DataStream.DecodeUInt();
            GetLimit = DataStream.DecodeUInt();

            return true;
        }

        public override TableEntry CreateEntry()
        {
            return new CardDrawTemplate();
        }

        /// <summary>
        /// Builds the row from JSON, then replaces ID with the parsed Key.
        /// </summary>
        public override TableEntry CreateEntry(string Text, string Key)
        {
            CardDrawTemplate retTemplate = Newtonsoft.Json.JsonConvert.DeserializeObject<CardDrawTemplate>(Text);
            // Example: Key "2" with Text {"PayNum":10,"IdxType":"x"} gives ID 2, PayNum 10 and
            // IdxType "x"; the other numbers stay 0.
            retTemplate.ID = uint.Parse(Key);
            return retTemplate;
        }
    }
    /// <summary>
    /// 卡牌升级经验配置表
    /// </summary>	
    public class CardLVExpTemplate : TableEntry
    {
        /// <summary>
        /// This constructor produces the blank row that CreateEntry() returns; all three values
        /// start at 0.
        /// </summary>
        public CardLVExpTemplate()
        {
        }
        /// <summary>
        /// Key索引
        /// </summary>	
        public uint ID { get; set; }
        /// <summary>
        /// 需要的卡牌经验
        /// </summary>	
        public uint RequireExp { get; set; }
        /// <summary>
        /// 需要的金币
        /// </summary>	
        public uint RequireCoin { get; set; }
        /// <summary>
        /// The key is ID, which CreateEntry(Text, Key) sets from Key.
        /// </summary>
        public override uint GetKey()
        {
            return ID;
        }

        /// <summary>
        /// Checks three NUM pairs: ID, RequireExp, RequireCoin. The first mismatch returns false.
        /// </summary>
        public override bool OnVerifyHeader(MemoryStreamDecoder DataStream)
        {
            string CheckColumn;
            string CheckDataType;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "ID") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "RequireExp") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "RequireCoin") || (CheckDataType != "NUM")) return false;

            return true;
        }

        /// <summary>
        /// Reads the three unsigned values in header order and always returns true. Because
        /// RequireExp and RequireCoin are uint, neither can be negative.
        /// </summary>
        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
            ID = DataStream.DecodeUInt();
            RequireExp = DataStream.DecodeUInt();
            RequireCoin = DataStream.DecodeUInt();

            return true;
        }

        /// <summary>
        /// Returns a new empty row for OnDeserialize to fill.
        /// </summary>
        public override TableEntry CreateEntry()
        {
            return new CardLVExpTemplate();
        }

        public override TableEntry CreateEntry(string Text, string Key)
        {
            CardLVExpTemplate retTemplate = Newtonsoft.Json.JsonConvert.DeserializeObject<CardLVExpTemplate>(Text);
            // Example: Key "12" with Text {"RequireExp":500,"RequireCoin":200} gives ID 12,
            // RequireExp 500 and RequireCoin 200.
            retTemplate.ID = uint.Parse(Key);
            return retTemplate;
        }
    }
    /// <summary>
    /// NPC配置表
    /// </summary>	
    public class CardNPCTemplate : TableEntry
    {
        /// <summary>
        /// This constructor produces the blank row that CreateEntry() returns; Name starts null and
        /// all twenty-eight numbers start at 0.
        /// </summary>
        public CardNPCTemplate()
        {
        }
        /// <summary>
        /// CardID of the experience card among the item cards (Type 999), which cannot be used as
        /// training material.
        /// </summary>
        public enum ECardID
        {
            /// <summary>
            /// ECID_EXP has the explicit value 1. Comparing it with the uint CardID needs a cast,
            /// because C# does not compare an enum with a uint implicitly.
            /// </summary>
            ECID_EXP = 1,
        }
        /// <summary>
        /// Key
        /// </summary>	
        public uint ID { get; set; }
        /// <summary>
        /// 卡牌ID
        /// </summary>	
        public uint CardID { get; set; }
        /// <summary>
        /// 卡牌类别
        /// </summary>	
        public uint Type { get; set; }
        /// <summary>
        /// 卡牌性别
        /// </summary>	
        public uint Sex { get; set; }
        /// <summary>
        /// 卡牌名字
        /// </summary>	
        public string Name { get; set; }
        /// <summary>
        /// 卡牌星级
        /// </summary>	
        public uint Star { get; set; }
        /// <summary>
        /// 初始占位
        /// </summary>	
        public uint Cost { get; set; }
        /// <summary>
        /// 初始基础攻击力
        /// </summary>	
        public uint BaseAtk { get; set; }
        /// <summary>
        /// 初始基础防御力
        /// </summary>	
        public uint BaseDef { get; set; }
        /// <summary>
        /// 初始基础法术力
        /// </summary>	
        public uint BaseMag { get; set; }
        /// <summary>
        /// 攻击成长系数
        /// </summary>	
        public uint AtkAdd { get; set; }
        /// <summary>
        /// 防御成长系数
        /// </summary>	
        public uint DefAdd { get; set; }
        /// <summary>
        /// 法术成长系数
        /// </summary>	
        public uint MagAdd { get; set; }
        /// <summary>
        /// 卡牌技能1-1SkillID
        /// </summary>	
        public uint Skill1_1 { get; set; }
        /// <summary>
        /// 卡牌技能1-2SkillID
        /// </summary>	
        public uint Skill1_2 { get; set; }
        /// <summary>
        /// 卡牌技能1-3SkillID
        /// </summary>	
        public uint Skill1_3 { get; set; }
        /// <summary>
        /// 卡牌技能1-4SkillID
        /// </summary>	
        public uint Skill1_4 { get; set; }
        /// <summary>
        /// 卡牌技能2-1SkillID
        /// </summary>	
        public uint Skill2_1 { get; set; }
        /// <summary>
        /// 卡牌技能2-2SkillID
        /// </summary>	
        public uint Skill2_2 { get; set; }
        /// <summary>
        /// 卡牌技能2-3SkillID
        /// </summary>	
        public uint Skill2_3 { get; set; }
        /// <summary>
        /// 卡牌技能2-4SkillID
        /// </summary>	
        public uint Skill2_4 { get; set; }
        /// <summary>
        /// 卡牌技能3-1SkillID
        /// </summary>	
        public uint Skill3_1 { get; set; }
        /// <summary>
        /// 卡牌技能3-2SkillID
        /// </summary>	
        public uint Skill3_2 { get; set; }
        /// <summary>
        /// 卡牌技能3-3SkillID
        /// </summary>	
        public uint Skill3_3 { get; set; }
        /// <summary>
        /// 卡牌技能3-4SkillID
        /// </summary>	
        public uint Skill3_4 { get; set; }
        /// <summary>
        /// 卡牌基础进化Exp（1进2）
        /// </summary>	
        public uint BaseOfferExp { get; set; }
        /// <summary>
        /// NPC标识
        /// </summary>	
        public uint Flags { get; set; }
        /// <summary>
        /// 类别最大等级
        /// </summary>	
        public uint LvTypeMax { get; set; }
        /// <summary>
        /// 升级对应类别保护等级
        /// </summary>	
        public uint LvTypeUpProtect { get; set; }
        /// <summary>
        /// GetKey returns ID. CardID is a separate column and plays no part in the key.
        /// </summary>
        public override uint GetKey()
        {
            return ID;
        }

        /// <summary>
        /// Checks twenty-nine pairs in order: ten base columns with Name as the only STRING, then
        /// the three growth columns, then the twelve skill columns from Skill1_1 to Skill3_4, then
        /// four trailing NUM columns.
        /// </summary>
        public override bool OnVerifyHeader(MemoryStreamDecoder DataStream)
        {
            string CheckColumn;
            string CheckDataType;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "ID") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "CardID") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "Type") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "Sex") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            // Name is the fifth column and the only STRING; Type and Sex before it are numbers.
            if ((CheckColumn != "Name") || (CheckDataType != "STRING")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "Star") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "Cost") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "BaseAtk") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "BaseDef") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "BaseMag") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "AtkAdd") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "DefAdd") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "MagAdd") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            // The skill columns run group by group: Skill1_1 to Skill1_4, then Skill2_1 to
            // Skill2_4, then Skill3_1 to Skill3_4. The header must list them in exactly that
            // order.
            if ((CheckColumn != "Skill1_1") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "Skill1_2") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "Skill1_3") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "Skill1_4") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "Skill2_1") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "Skill2_2") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "Skill2_3") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "Skill2_4") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "Skill3_1") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "Skill3_2") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "Skill3_3") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "Skill3_4") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            // BaseOfferExp and the three columns after it follow directly after the last skill
            // column, Skill3_4.
            if ((CheckColumn != "BaseOfferExp") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "Flags") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "LvTypeMax") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "LvTypeUpProtect") || (CheckDataType != "NUM")) return false;

            // True here means all twenty-nine name and tag pairs matched.
            return true;
        }

        /// <summary>
        /// Reads all twenty-nine values in header order, twenty-eight through DecodeUInt and Name
        /// through DecodeString, and always returns true.
        /// </summary>
        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
            ID = DataStream.DecodeUInt();
            CardID = DataStream.DecodeUInt();
            Type = DataStream.DecodeUInt();
            Sex = DataStream.DecodeUInt();
            Name = DataStream.DecodeString();
            Star = DataStream.DecodeUInt();
            Cost = DataStream.DecodeUInt();
            BaseAtk = DataStream.DecodeUInt();
            BaseDef = DataStream.DecodeUInt();
            BaseMag = DataStream.DecodeUInt();
            AtkAdd = DataStream.DecodeUInt();
            DefAdd = DataStream.DecodeUInt();
            MagAdd = DataStream.DecodeUInt();
            // The twelve skill reads follow the header order. Every skill column is NUM, so
            // reordering these reads would pass the header check and swap skill IDs between slots.
            Skill1_1 = DataStream.DecodeUInt();
            Skill1_2 = DataStream.DecodeUInt();
            Skill1_3 = DataStream.DecodeUInt();
            Skill1_4 = DataStream.DecodeUInt();
            Skill2_1 = DataStream.DecodeUInt();
            Skill2_2 = DataStream.DecodeUInt();
            Skill2_3 = DataStream.DecodeUInt();
            Skill2_4 = DataStream.DecodeUInt();
            Skill3_1 = DataStream.DecodeUInt();
            Skill3_2 = DataStream.DecodeUInt();
            Skill3_3 = DataStream.DecodeUInt();
            Skill3_4 = DataStream.DecodeUInt();
            BaseOfferExp = DataStream.DecodeUInt();
            // The this. qualifier is plain member access; the line writes the Flags property that
            // matches the header's Flags column.
            this.Flags = DataStream.DecodeUInt();
            LvTypeMax = DataStream.DecodeUInt();
            LvTypeUpProtect = DataStream.DecodeUInt();

            return true;
        }

        public override TableEntry CreateEntry()
        {
            // Returns a new blank CardNPCTemplate, separate from this instance.
            return new CardNPCTemplate();
        }

        public override TableEntry CreateEntry(string Text, string Key)
        {
            CardNPCTemplate retTemplate = Newtonsoft.Json.JsonConvert.DeserializeObject<CardNPCTemplate>(Text);
            // ID comes from Key, not from Text, so an ID in the JSON is replaced. CardID is still
            // taken from Text.
            retTemplate.ID = uint.Parse(Key);
            return retTemplate;
        }
    }
    /// <summary>
    /// 卡牌数量增加配置表
    /// </summary>	
    public class CardNumAddTemplate : TableEntry
    {
        /// <summary>
        /// This constructor produces the blank row that CreateEntry() returns; all three values
        /// start at 0.
        /// </summary>
        public CardNumAddTemplate()
        {
        }
        /// <summary>
        /// Key
        /// </summary>	
        public uint ID { get; set; }
        /// <summary>
        /// 增加数量消耗type
        /// </summary>	
        public uint PayID { get; set; }
        /// <summary>
        /// 增加数量消耗数量
        /// </summary>	
        public uint PayNum { get; set; }
        /// <summary>
        /// The key is ID, which CreateEntry(Text, Key) sets from Key.
        /// </summary>
        public override uint GetKey()
        {
            return ID;
        }

        /// <summary>
        /// Checks three NUM pairs: ID, PayID, PayNum. CardRaceAddTimesTemplate checks the same
        /// names in the same order, so a header that passes here also passes its check.
        /// </summary>
        public override bool OnVerifyHeader(MemoryStreamDecoder DataStream)
        {
            string CheckColumn;
            string CheckDataType;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "ID") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "PayID") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "PayNum") || (CheckDataType != "NUM")) return false;

            return true;
        }

        /// <summary>
        /// Reads ID, PayID and PayNum as unsigned integers and always returns true.
        /// </summary>
        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
            ID = DataStream.DecodeUInt();
            PayID = DataStream.DecodeUInt();
            PayNum = DataStream.DecodeUInt();

            return true;
        }

        public override TableEntry CreateEntry()
        {
            // Returns a new empty instance for the caller to fill.
            return new CardNumAddTemplate();
        }

        public override TableEntry CreateEntry(string Text, string Key)
        {
            CardNumAddTemplate retTemplate = Newtonsoft.Json.JsonConvert.DeserializeObject<CardNumAddTemplate>(Text);
            // Example: Key "4" with Text {"PayID":1,"PayNum":30} gives ID 4, PayID 1 and PayNum
            // 30.
            retTemplate.ID = uint.Parse(Key);
            return retTemplate;
        }
    }
    /// <summary>
    /// 排行榜增加次数配置表
    /// </summary>	
    public class CardRaceAddTimesTemplate : TableEntry
    {
        /// <summary>
        /// This constructor produces the blank row that CreateEntry() returns; all three values
        /// start at 0.
        /// </summary>
        public CardRaceAddTimesTemplate()
        {
        }
        /// <summary>
        /// Key索引
        /// </summary>	
        public uint ID { get; set; }
        /// <summary>
        /// 增加次数消耗type
        /// </summary>	
        public uint PayID { get; set; }
        /// <summary>
        /// 增加次数消耗数量
        /// </summary>	
        public uint PayNum { get; set; }
        /// <summary>
        /// The key is ID, which CreateEntry(Text, Key) sets from Key.
        /// </summary>
        public override uint GetKey()
        {
            return ID;
        }

        /// <summary>
        /// The column list matches CardNumAddTemplate exactly. Only the type of object that the
        /// CreateEntry methods produce differs.
        /// </summary>
        public override bool OnVerifyHeader(MemoryStreamDecoder DataStream)
        {
            string CheckColumn;
            string CheckDataType;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "ID") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "PayID") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "PayNum") || (CheckDataType != "NUM")) return false;

            return true;
        }

        /// <summary>
        /// Reads the three unsigned values in header order and always returns true.
        /// </summary>
        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
            ID = DataStream.DecodeUInt();
            PayID = DataStream.DecodeUInt();
            PayNum = DataStream.DecodeUInt();

            return true;
        }

        public override TableEntry CreateEntry()
        {
            // Returns a new blank instance of this type.
            return new CardRaceAddTimesTemplate();
        }

        public override TableEntry CreateEntry(string Text, string Key)
        {
            CardRaceAddTimesTemplate retTemplate = Newtonsoft.Json.JsonConvert.DeserializeObject<CardRaceAddTimesTemplate>(Text);
            // Key overrides any ID in Text. A Key that is not a whole number in uint range makes
            // uint.Parse throw before the row is returned.
            retTemplate.ID = uint.Parse(Key);
            return retTemplate;
        }
    }
    /// <summary>
    /// 武将赛排行分组配置表
    /// </summary>	
    public class CardRaceGroupTemplate : TableEntry
    {
        /// <summary>
        /// This constructor produces the blank row that CreateEntry() returns; both image strings
        /// start null.
        /// </summary>
        public CardRaceGroupTemplate()
        {
        }
        /// <summary>
        /// Key索引
        /// </summary>	
        public uint ID { get; set; }
        /// <summary>
        /// 分组类型
        /// </summary>	
        public uint GroupType { get; set; }
        /// <summary>
        /// 显示图片
        /// </summary>	
        public string BigPic1 { get; set; }
        /// <summary>
        /// 活动选择页使用
        /// </summary>	
        public string Pic { get; set; }
        /// <summary>
        /// The key is ID, which CreateEntry(Text, Key) sets from Key.
        /// </summary>
        public override uint GetKey()
        {
            return ID;
        }

        /// <summary>
        /// Checks four pairs: two NUM columns, then two STRING image columns, with BigPic1 before
        /// Pic.
        /// </summary>
        public override bool OnVerifyHeader(MemoryStreamDecoder DataStream)
        {
            string CheckColumn;
            string CheckDataType;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "ID") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "GroupType") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            // BigPic1 is the first STRING column; a header that gives Pic here fails because the
            // names differ, even though both are strings.
            if ((CheckColumn != "BigPic1") || (CheckDataType != "STRING")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "Pic") || (CheckDataType != "STRING")) return false;

            return true;
        }

        /// <summary>
        /// Reads two unsigned values and then two strings, in header order, and always returns
        /// true.
        /// </summary>
        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
            ID = DataStream.DecodeUInt();
            GroupType = DataStream.DecodeUInt();
            BigPic1 = DataStream.DecodeString();
            Pic = DataStream.DecodeString();

            return true;
        }

        public override TableEntry CreateEntry()
        {
            // Returns a new empty row for OnDeserialize to fill.
            return new CardRaceGroupTemplate();
        }

        public override TableEntry CreateEntry(string Text, string Key)
        {
            CardRaceGroupTemplate retTemplate = Newtonsoft.Json.JsonConvert.DeserializeObject<CardRaceGroupTemplate>(Text);
            // Example: Key "9" with Text {"GroupType":2,"Pic":"a"} gives ID 9, GroupType 2, Pic
            // "a" and BigPic1 null.
            retTemplate.ID = uint.Parse(Key);
            return retTemplate;
        }
    }
    /// <summary>
    /// 武将赛排行排名配置表
    /// </summary>	
    public class CardRaceRewardTemplate : TableEntry
    {
        /// <summary>
        /// This constructor produces the blank row that CreateEntry() returns. The signed rank and
        /// percent values start at 0, as do all the reward values.
        /// </summary>
        public CardRaceRewardTemplate()
        {
        }
        /// <summary>
        /// Key索引
        /// </summary>	
        public uint ID { get; set; }
        /// <summary>
        /// 分组类型
        /// </summary>	
        public uint GroupType { get; set; }
        /// <summary>
        /// 用来保留客户端的排列顺序,便于客户端显示
        /// </summary>	
        public uint idx { get; set; }
        /// <summary>
        /// 开始名次
        /// </summary>	
        public int BeginRank { get; set; }
        /// <summary>
        /// 结束名次
        /// </summary>	
        public int EndRank { get; set; }
        /// <summary>
        /// 开始位置
        /// </summary>	
        public int BeginPercent { get; set; }
        /// <summary>
        /// 结束位置
        /// </summary>	
        public int EndPercent { get; set; }
        /// <summary>
        /// 奖励ID1
        /// </summary>	
        public uint RewardID1 { get; set; }
        /// <summary>
        /// 奖励Num1
        /// </summary>	
        public uint RewardNUM1 { get; set; }
        /// <summary>
        /// 奖励ID2
        /// </summary>	
        public uint RewardID2 { get; set; }
        /// <summary>
        /// 奖励Num2
        /// </summary>	
        public uint RewardNUM2 { get; set; }
        /// <summary>
        /// 奖励ID3
        /// </summary>	
        public uint RewardID3 { get; set; }
        /// <summary>
        /// 奖励Num3
        /// </summary>	
        public uint RewardNUM3 { get; set; }
        /// <summary>
        /// 奖励ID4
        /// </summary>	
        public uint RewardID4 { get; set; }
        /// <summary>
        /// 奖励Num4
        /// </summary>	
        public uint RewardNUM4 { get; set; }
        /// <summary>
        /// 奖励ID5
        /// </summary>	
        public uint RewardID5 { get; set; }
        /// <summary>
        /// 奖励Num5
        /// </summary>	
        public uint RewardNUM5 { get; set; }
        /// <summary>
        /// GetKey returns ID; idx is a separate column and plays no part in the key.
        /// </summary>
        public override uint GetKey()
        {
            return ID;
        }

        /// <summary>
        /// Checks seventeen pairs. This is the only check in this file that expects the INT tag,
        /// which it uses for the four rank and percent columns.
        /// </summary>
        public override bool OnVerifyHeader(MemoryStreamDecoder DataStream)
        {
            string CheckColumn;
            string CheckDataType;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "ID") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "GroupType") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            // idx is lower-case in both the header and the property, and the comparison is exact,
            // so a column named Idx fails.
            if ((CheckColumn != "idx") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            // INT columns are read with DecodeInt into signed int properties, so a header that
            // tags BeginRank as NUM fails here.
            if ((CheckColumn != "BeginRank") || (CheckDataType != "INT")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "EndRank") || (CheckDataType != "INT")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "BeginPercent") || (CheckDataType != "INT")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "EndPercent") || (CheckDataType != "INT")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            // Five RewardID/RewardNUM pairs follow, numbered 1 to 5, with the ID before the amount
            // each time.
            if ((CheckColumn != "RewardID1") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "RewardNUM1") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "RewardID2") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "RewardNUM2") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "RewardID3") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "RewardNUM3") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "RewardID4") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "RewardNUM4") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "RewardID5") || (CheckDataType != "NUM")) return false;

            CheckColumn = DataStream.DecodeString(); CheckDataType = DataStream.DecodeString();
            if ((CheckColumn != "RewardNUM5") || (CheckDataType != "NUM")) return false;

            return true;
        }

        /// <summary>
        /// Reads seventeen values: three unsigned, then four signed, then ten unsigned for the
        /// reward pairs. It always returns true.
        /// </summary>
        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
            ID = DataStream.DecodeUInt();
            GroupType = DataStream.DecodeUInt();
            idx = DataStream.DecodeUInt();
            // DecodeInt matches the INT tag. These four reads are the only signed values in this
            // file.
            BeginRank = DataStream.DecodeInt();
            EndRank = DataStream.DecodeInt();
            BeginPercent = DataStream.DecodeInt();
            EndPercent = DataStream.DecodeInt();
            // Reward values are read ID then NUM, from 1 to 5. Every one is tagged NUM, so
            // swapping two of these reads would not be caught by the header check.
            RewardID1 = DataStream.DecodeUInt();
            RewardNUM1 = DataStream.DecodeUInt();
            RewardID2 = DataStream.DecodeUInt();
            RewardNUM2 = DataStream.DecodeUInt();
            RewardID3 = DataStream.DecodeUInt();
            RewardNUM3 = DataStream.DecodeUInt();
            RewardID4 = DataStream.DecodeUInt();
            RewardNUM4 = DataStream.DecodeUInt();
            RewardID5 = DataStream.DecodeUInt();
            RewardNUM5 = DataStream.DecodeUInt();

            return true;
        }

        public override TableEntry CreateEntry()
        {
            // Returns a new blank instance, separate from this one.
            return new CardRaceRewardTemplate();
        }

        public override TableEntry CreateEntry(string Text, string Key)
        {
            CardRaceRewardTemplate retTemplate = Newtonsoft.Json.JsonConvert.DeserializeObject<CardRaceRewardTemplate>(Text);
            // Example: Key "3" with Text {"BeginRank":1,"EndRank":10} gives ID 3, BeginRank 1 and
            // EndRank 10; missing fields stay 0.
            retTemplate.ID = uint.Parse(Key);
            return retTemplate;
        }
    }

} //namespace EntityLibrary
