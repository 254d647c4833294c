/*
 * Holds one row of a skill table with fifty-nine columns and loads it from a binary stream or from
 * JSON. The columns are thirty-seven unsigned numbers, nineteen signed numbers and three strings.
 * On the binary path, OnVerifyHeader walks 118 header strings, a column name followed by its type
 * tag. OnDeserialize then reads fifty-nine values in exactly that column order. The tag fixes the
 * decoder: NUM goes with DecodeUInt, INT with DecodeInt and STRING with DecodeString.
 * CreateEntry(Text, Key) builds the row from JSON and takes ID from the key, GetKey returns ID,
 * and ECanChoose names one bit of Flags.
 */
using System;
using Peldevio;
using Newtonsoft.Json;

namespace EntityLibrary
{
    /// <summary>
    /// Property types mirror the header tags one for one: uint for NUM, int for INT and string for
    /// STRING. Changing a property's type means changing its tag check and its decoder call
    /// together.
    /// </summary>
    public class CardSkillTemplate : TableEntry
    {
        /// <summary>
        /// Bit of Flags marking a skill that can be chosen to learn; it sits beside the bits of
        /// QuamezoDatabaseDefine.QuamezoDatabaseCardSkillFlagType.
        /// </summary>
        public enum ECanChoose : uint
        {
            /// <summary>
            /// Test it with (Flags &amp; (uint)ECanChoose.ECC_YES) != 0. For example, Flags 0x05
            /// has the bit set and 0x03 does not. The enum is based on uint, so the cast matches
            /// the type of Flags without any sign change.
            /// </summary>
            ECC_YES = 0x04,
        }

		///ID///
		[JsonProperty("___ID")]
        public uint ID
        {
            // ID is mapped to ___ID in JSON, yet CreateEntry(Text, Key) replaces it with the
            // parsed key. On the binary path it is the first value read.
            get;
            set;
        }

		///绫诲瀷///
		[JsonProperty("SkillClass")]
        public uint SkillClass
        {
            get;
            set;
        }

		///绫诲瀷///
		[JsonProperty("Type")]
        public uint Type
        {
            get;
            set;
        }

		///绫诲瀷锷ㄧ敾///
		[JsonProperty("TypePic")]
        public string TypePic
        {
            // TypePic is the first of the three string columns. It is STRING-tagged in the header
            // and read with DecodeString. After the JSON path it stays null if the text has no
            // TypePic property.
            get;
            set;
        }

		///鏀炬墦鎻愮ず///
		[JsonProperty("Flags")]
        public uint Flags
        {
            // Flags is read as a single uint bit field. ECanChoose.ECC_YES is the only bit this
            // class names; no other bits are defined here.
            get;
            set;
        }

		///鍚嶅瓧///
		[JsonProperty("Name")]
        public string Name
        {
            // Name is a string column read with DecodeString, and is null after the JSON path when
            // the text has no Name property.
            get;
            set;
        }

		///底力消耗///
		[JsonProperty("GivePL")]
        public uint GivePL
        {
            // GivePL is unsigned, unlike MemberLaunchPL and EnemyLaunchPL further down, which are
            // signed.
            get;
            set;
        }

		///经验索引///
		[JsonProperty("ExpIdx")]
        public uint ExpIdx
        {
            get;
            set;
        }

		///鍙戝姩时间///
		[JsonProperty("LaunchTime")]
        public uint LaunchTime
        {
            get;
            set;
        }

		///概率///
		[JsonProperty("Probability")]
        public uint Probability
        {
            get;
            set;
        }

		///幕后技能///
		[JsonProperty("NextSkill")]
        public uint NextSkill
        {
            get;
            set;
        }

		///说明///
		[JsonProperty("Context")]
        public string Context
        {
            // Context is the third and last string column; every column after it is numeric.
            get;
            set;
        }

		///对方全体条件需求///
		[JsonProperty("EnemyTeamRequire")]
        public uint EnemyTeamRequire
        {
            get;
            set;
        }

		///己方全体条件需求///
		[JsonProperty("MemberTeamRequire")]
        public uint MemberTeamRequire
        {
            get;
            set;
        }

		///对方单体条件需求///
		[JsonProperty("EnemySingleRequire")]
        public uint EnemySingleRequire
        {
            get;
            set;
        }

		///己方单体条件需求///
		[JsonProperty("MemberSingleRequire")]
        public uint MemberSingleRequire
        {
            get;
            set;
        }

		///权重///
		[JsonProperty("Weight")]
        public uint Weight
        {
            get;
            set;
        }

		///鍚告敹灞炴€? 1 || 2 || 3///
		[JsonProperty("AbsorbAttr1")]
        public uint AbsorbAttr1
        {
            // AbsorbAttr1, AbsorbAttr2 and AbsorbAttr3 are three separate unsigned columns read
            // back to back. Their order in the header check and in OnDeserialize must stay 1, 2,
            // 3.
            get;
            set;
        }

		///鍚告敹灞炴€? 1 || 2 || 3///
		[JsonProperty("AbsorbAttr2")]
        public uint AbsorbAttr2
        {
            get;
            set;
        }

		///鍚告敹灞炴€? 1 || 2 || 3///
		[JsonProperty("AbsorbAttr3")]
        public uint AbsorbAttr3
        {
            get;
            set;
        }

		///鏄惁琚皝///
		[JsonProperty("Seal")]
        public uint Seal
        {
            get;
            set;
        }

		///己方底力消耗///
		[JsonProperty("MemberLaunchPL")]
        public int MemberLaunchPL
        {
            // MemberLaunchPL is the first signed column. The header requires the INT tag and
            // OnDeserialize uses DecodeInt, so values below zero can be held here.
            get;
            set;
        }

		///对方底力消耗///
		[JsonProperty("EnemyLaunchPL")]
        public int EnemyLaunchPL
        {
            get;
            set;
        }

		///效果对象///
		[JsonProperty("RefTarget")]
        public uint RefTarget
        {
            get;
            set;
        }

		///属性类型///
		[JsonProperty("RefAttr")]
        public uint RefAttr
        {
            get;
            set;
        }

		///效果加成///
		[JsonProperty("RefAttrAdd")]
        public int RefAttrAdd
        {
            // RefAttrAdd is signed, while RefTarget and RefAttr just before it are unsigned; each
            // uses the decoder that matches its own tag.
            get;
            set;
        }

		///己方参考属性///
		[JsonProperty("RefSelfAttrFlag")]
        public uint RefSelfAttrFlag
        {
            // The Ref*AttrFlag and Ref*Effect columns come in pairs, an unsigned flag column
            // followed by a signed effect column. The pairs run for Self, Member, Enemy and
            // EnemyAll, in that order.
            get;
            set;
        }

		///己方加成///
		[JsonProperty("RefSelfEffect")]
        public int RefSelfEffect
        {
            get;
            set;
        }

		///己方斥候参考属性///
		[JsonProperty("RefMemberAttrFlag")]
        public uint RefMemberAttrFlag
        {
            get;
            set;
        }

		///己方斥候加成///
		[JsonProperty("RefMemberEffect")]
        public int RefMemberEffect
        {
            get;
            set;
        }

		///对方参考属性///
		[JsonProperty("RefEnemyArrtFlag")]
        public uint RefEnemyArrtFlag
        {
            // The spelling Arrt is shared by the property, its JSON name and its header check.
            // Changing only one of the three breaks either JSON matching or header verification.
            get;
            set;
        }

		///对方加成///
		[JsonProperty("RefEnemyEffect")]
        public int RefEnemyEffect
        {
            get;
            set;
        }

		///对方全体参考属性///
		[JsonProperty("RefEnemyAllArrtFlag")]
        public uint RefEnemyAllArrtFlag
        {
            get;
            set;
        }

		///对方全体加成///
		[JsonProperty("RefEnemyAllEffect")]
        public int RefEnemyAllEffect
        {
            get;
            set;
        }

		///自身攻击效果///
		[JsonProperty("SelfAtk")]
        public int SelfAtk
        {
            // SelfAtk through EnemyAllMag are twelve signed columns in groups of three, Atk, Def
            // (ADef for Self and Member) and Mag. The groups run for Self, Member, Enemy and
            // EnemyAll.
            get;
            set;
        }

		///自身防御效果///
		[JsonProperty("SelfADef")]
        public int SelfADef
        {
            get;
            set;
        }

		///自身精神效果///
		[JsonProperty("SelfMag")]
        public int SelfMag
        {
            get;
            set;
        }

		///斥候攻击效果///
		[JsonProperty("MemberAtk")]
        public int MemberAtk
        {
            get;
            set;
        }

		///斥候防御效果///
		[JsonProperty("MemberADef")]
        public int MemberADef
        {
            get;
            set;
        }

		///斥候精神效果///
		[JsonProperty("MemberMag")]
        public int MemberMag
        {
            get;
            set;
        }

		///单体攻击效果///
		[JsonProperty("EnemyAtk")]
        public int EnemyAtk
        {
            get;
            set;
        }

		///单体防御效果///
		[JsonProperty("EnemyDef")]
        public int EnemyDef
        {
            get;
            set;
        }

		///单体精神效果///
		[JsonProperty("EnemyMag")]
        public int EnemyMag
        {
            get;
            set;
        }

		///全体攻击效果///
		[JsonProperty("EnemyAllAtk")]
        public int EnemyAllAtk
        {
            get;
            set;
        }

		///全体防御效果///
		[JsonProperty("EnemyAllDef")]
        public int EnemyAllDef
        {
            get;
            set;
        }

		///全体精神效果///
		[JsonProperty("EnemyAllMag")]
        public int EnemyAllMag
        {
            get;
            set;
        }

		///卡片变换对象///
		[JsonProperty("ExchangeTarget")]
        public uint ExchangeTarget
        {
            // From ExchangeTarget to the end, every column is unsigned again.
            get;
            set;
        }

		///卡片转换属性///
		[JsonProperty("ExchangeAttr")]
        public uint ExchangeAttr
        {
            get;
            set;
        }

		///卡片复制属性///
		[JsonProperty("CpoyAttr")]
        public uint CpoyAttr
        {
            // The spelling Cpoy is shared by the property, its JSON name and its header check, so
            // all three must change together.
            get;
            set;
        }

		///自身血量折半///
		[JsonProperty("AdvSelfHP")]
        public uint AdvSelfHP
        {
            get;
            set;
        }

		///怪物血量折半///
		[JsonProperty("AdvMonsterHP")]
        public uint AdvMonsterHP
        {
            get;
            set;
        }

		///斥候追加条件///
		[JsonProperty("ExtraMemberCond")]
        public uint ExtraMemberCond
        {
            // ExtraMemberCond and ExtraEnemyCond each lead a group of four unsigned columns: Cond,
            // then Atk, Def and Mag. These differ from the signed SelfAtk to EnemyAllMag block
            // above.
            get;
            set;
        }

		///斥候追加攻击///
		[JsonProperty("ExtraMemberAtk")]
        public uint ExtraMemberAtk
        {
            get;
            set;
        }

		///斥候追加防御///
		[JsonProperty("ExtraMemberDef")]
        public uint ExtraMemberDef
        {
            get;
            set;
        }

		///斥候追加精神///
		[JsonProperty("ExtraMemberMag")]
        public uint ExtraMemberMag
        {
            get;
            set;
        }

		///怪物追加条件///
		[JsonProperty("ExtraEnemyCond")]
        public uint ExtraEnemyCond
        {
            get;
            set;
        }

		///怪物追加攻击///
		[JsonProperty("ExtraEnemyAtk")]
        public uint ExtraEnemyAtk
        {
            get;
            set;
        }

		///怪物追加防御///
		[JsonProperty("ExtraEnemyDef")]
        public uint ExtraEnemyDef
        {
            get;
            set;
        }

		///怪物追加精神///
		[JsonProperty("ExtraEnemyMag")]
        public uint ExtraEnemyMag
        {
            get;
            set;
        }

		/// <summary>
		/// Returns ID as read from the stream or as set from the key in CreateEntry(Text, Key).
		/// </summary>
		public override uint GetKey()
	    {
		    return ID;
	    }

        /// <summary>
        /// Compares 59 pairs of strings, a name and a tag, against the expected schema in order.
        /// The first mismatch returns false at once and leaves the remaining header strings unread.
        /// For example, a stream whose Flags column is tagged INT fails after ten strings.
        /// </summary>
        public override bool OnVerifyHeader(MemoryStreamDecoder DataStream)
        {

			string debugStrColumn1 = DataStream.DecodeString();
			string debugStrColumn2 = DataStream.DecodeString();
            if (debugStrColumn1 != "ID" || debugStrColumn2 != "NUM") return false;

			string debugStrColumn3 = DataStream.DecodeString();
			string debugStrColumn4 = DataStream.DecodeString();
            if (debugStrColumn3 != "SkillClass" || debugStrColumn4 != "NUM") return false;

			string debugStrColumn5 = DataStream.DecodeString();
			string debugStrColumn6 = DataStream.DecodeString();
            if (debugStrColumn5 != "Type" || debugStrColumn6 != "NUM") return false;

			string debugStrColumn7 = DataStream.DecodeString();
			string debugStrColumn8 = DataStream.DecodeString();
            // TypePic is the first STRING tag. Moving this column or changing its tag also
            // requires moving or changing the matching DecodeString in OnDeserialize.
            if (debugStrColumn7 != "TypePic" || debugStrColumn8 != "STRING") return false;

			string debugStrColumn9 = DataStream.DecodeString();
			string debugStrColumn10 = DataStream.DecodeString();
            if (debugStrColumn9 != "Flags" || debugStrColumn10 != "NUM") return false;

			string debugStrColumn11 = DataStream.DecodeString();
			string debugStrColumn12 = DataStream.DecodeString();
            if (debugStrColumn11 != "Name" || debugStrColumn12 != "STRING") return false;

			string debugStrColumn13 = DataStream.DecodeString();
			string debugStrColumn14 = DataStream.DecodeString();
            if (debugStrColumn13 != "GivePL" || debugStrColumn14 != "NUM") return false;

			string debugStrColumn15 = DataStream.DecodeString();
			string debugStrColumn16 = DataStream.DecodeString();
            if (debugStrColumn15 != "ExpIdx" || debugStrColumn16 != "NUM") return false;

			string debugStrColumn17 = DataStream.DecodeString();
			string debugStrColumn18 = DataStream.DecodeString();
            if (debugStrColumn17 != "LaunchTime" || debugStrColumn18 != "NUM") return false;

			string debugStrColumn19 = DataStream.DecodeString();
			string debugStrColumn20 = DataStream.DecodeString();
            if (debugStrColumn19 != "Probability" || debugStrColumn20 != "NUM") return false;

			string debugStrColumn21 = DataStream.DecodeString();
			string debugStrColumn22 = DataStream.DecodeString();
            if (debugStrColumn21 != "NextSkill" || debugStrColumn22 != "NUM") return false;

			string debugStrColumn23 = DataStream.DecodeString();
			string debugStrColumn24 = DataStream.DecodeString();
            if (debugStrColumn23 != "Context" || debugStrColumn24 != "STRING") return false;

			string debugStrColumn25 = DataStream.DecodeString();
			string debugStrColumn26 = DataStream.DecodeString();
            if (debugStrColumn25 != "EnemyTeamRequire" || debugStrColumn26 != "NUM") return false;

			string debugStrColumn27 = DataStream.DecodeString();
			string debugStrColumn28 = DataStream.DecodeString();
            if (debugStrColumn27 != "MemberTeamRequire" || debugStrColumn28 != "NUM") return false;

			string debugStrColumn29 = DataStream.DecodeString();
			string debugStrColumn30 = DataStream.DecodeString();
            if (debugStrColumn29 != "EnemySingleRequire" || debugStrColumn30 != "NUM") return false;

			string debugStrColumn31 = DataStream.DecodeString();
			string debugStrColumn32 = DataStream.DecodeString();
            if (debugStrColumn31 != "MemberSingleRequire" || debugStrColumn32 != "NUM") return false;

			string debugStrColumn33 = DataStream.DecodeString();
			string debugStrColumn34 = DataStream.DecodeString();
            if (debugStrColumn33 != "Weight" || debugStrColumn34 != "NUM") return false;

			string debugStrColumn35 = DataStream.DecodeString();
			string debugStrColumn36 = DataStream.DecodeString();
            if (debugStrColumn35 != "AbsorbAttr1" || debugStrColumn36 != "NUM") return false;

			string debugStrColumn37 = DataStream.DecodeString();
			string debugStrColumn38 = DataStream.DecodeString();
            if (debugStrColumn37 != "AbsorbAttr2" || debugStrColumn38 != "NUM") return false;

			string debugStrColumn39 = DataStream.DecodeString();
			string debugStrColumn40 = DataStream.DecodeString();
            if (debugStrColumn39 != "AbsorbAttr3" || debugStrColumn40 != "NUM") return false;

			string debugStrColumn41 = DataStream.DecodeString();
			string debugStrColumn42 = DataStream.DecodeString();
            if (debugStrColumn41 != "Seal" || debugStrColumn42 != "NUM") return false;

			string debugStrColumn43 = DataStream.DecodeString();
			string debugStrColumn44 = DataStream.DecodeString();
            // MemberLaunchPL is the first INT tag. The same tag must line up with a DecodeInt at
            // the same position in OnDeserialize.
            if (debugStrColumn43 != "MemberLaunchPL" || debugStrColumn44 != "INT") return false;

			string debugStrColumn45 = DataStream.DecodeString();
			string debugStrColumn46 = DataStream.DecodeString();
            if (debugStrColumn45 != "EnemyLaunchPL" || debugStrColumn46 != "INT") return false;

			string debugStrColumn47 = DataStream.DecodeString();
			string debugStrColumn48 = DataStream.DecodeString();
            if (debugStrColumn47 != "RefTarget" || debugStrColumn48 != "NUM") return false;

			string debugStrColumn49 = DataStream.DecodeString();
			string debugStrColumn50 = DataStream.DecodeString();
            if (debugStrColumn49 != "RefAttr" || debugStrColumn50 != "NUM") return false;

			string debugStrColumn51 = DataStream.DecodeString();
			string debugStrColumn52 = DataStream.DecodeString();
            if (debugStrColumn51 != "RefAttrAdd" || debugStrColumn52 != "INT") return false;

			string debugStrColumn53 = DataStream.DecodeString();
			string debugStrColumn54 = DataStream.DecodeString();
            if (debugStrColumn53 != "RefSelfAttrFlag" || debugStrColumn54 != "NUM") return false;

			string debugStrColumn55 = DataStream.DecodeString();
			string debugStrColumn56 = DataStream.DecodeString();
            if (debugStrColumn55 != "RefSelfEffect" || debugStrColumn56 != "INT") return false;

			string debugStrColumn57 = DataStream.DecodeString();
			string debugStrColumn58 = DataStream.DecodeString();
            if (debugStrColumn57 != "RefMemberAttrFlag" || debugStrColumn58 != "NUM") return false;

			string debugStrColumn59 = DataStream.DecodeString();
			string debugStrColumn60 = DataStream.DecodeString();
            if (debugStrColumn59 != "RefMemberEffect" || debugStrColumn60 != "INT") return false;

			string debugStrColumn61 = DataStream.DecodeString();
			string debugStrColumn62 = DataStream.DecodeString();
            // The name is compared exactly, so the header must spell this column RefEnemyArrtFlag.
            if (debugStrColumn61 != "RefEnemyArrtFlag" || debugStrColumn62 != "NUM") return false;

			string debugStrColumn63 = DataStream.DecodeString();
			string debugStrColumn64 = DataStream.DecodeString();
            if (debugStrColumn63 != "RefEnemyEffect" || debugStrColumn64 != "INT") return false;

			string debugStrColumn65 = DataStream.DecodeString();
			string debugStrColumn66 = DataStream.DecodeString();
            if (debugStrColumn65 != "RefEnemyAllArrtFlag" || debugStrColumn66 != "NUM") return false;

			string debugStrColumn67 = DataStream.DecodeString();
			string debugStrColumn68 = DataStream.DecodeString();
            if (debugStrColumn67 != "RefEnemyAllEffect" || debugStrColumn68 != "INT") return false;

			string debugStrColumn69 = DataStream.DecodeString();
			string debugStrColumn70 = DataStream.DecodeString();
            // This begins the twelve consecutive INT columns, SelfAtk to EnemyAllMag.
            if (debugStrColumn69 != "SelfAtk" || debugStrColumn70 != "INT") return false;

			string debugStrColumn71 = DataStream.DecodeString();
			string debugStrColumn72 = DataStream.DecodeString();
            if (debugStrColumn71 != "SelfADef" || debugStrColumn72 != "INT") return false;

			string debugStrColumn73 = DataStream.DecodeString();
			string debugStrColumn74 = DataStream.DecodeString();
            if (debugStrColumn73 != "SelfMag" || debugStrColumn74 != "INT") return false;

			string debugStrColumn75 = DataStream.DecodeString();
			string debugStrColumn76 = DataStream.DecodeString();
            if (debugStrColumn75 != "MemberAtk" || debugStrColumn76 != "INT") return false;

			string debugStrColumn77 = DataStream.DecodeString();
			string debugStrColumn78 = DataStream.DecodeString();
            if (debugStrColumn77 != "MemberADef" || debugStrColumn78 != "INT") return false;

			string debugStrColumn79 = DataStream.DecodeString();
			string debugStrColumn80 = DataStream.DecodeString();
            if (debugStrColumn79 != "MemberMag" || debugStrColumn80 != "INT") return false;

			string debugStrColumn81 = DataStream.DecodeString();
			string debugStrColumn82 = DataStream.DecodeString();
            if (debugStrColumn81 != "EnemyAtk" || debugStrColumn82 != "INT") return false;

			string debugStrColumn83 = DataStream.DecodeString();
			string debugStrColumn84 = DataStream.DecodeString();
            if (debugStrColumn83 != "EnemyDef" || debugStrColumn84 != "INT") return false;

			string debugStrColumn85 = DataStream.DecodeString();
			string debugStrColumn86 = DataStream.DecodeString();
            if (debugStrColumn85 != "EnemyMag" || debugStrColumn86 != "INT") return false;

			string debugStrColumn87 = DataStream.DecodeString();
			string debugStrColumn88 = DataStream.DecodeString();
            if (debugStrColumn87 != "EnemyAllAtk" || debugStrColumn88 != "INT") return false;

			string debugStrColumn89 = DataStream.DecodeString();
			string debugStrColumn90 = DataStream.DecodeString();
            if (debugStrColumn89 != "EnemyAllDef" || debugStrColumn90 != "INT") return false;

			string debugStrColumn91 = DataStream.DecodeString();
			string debugStrColumn92 = DataStream.DecodeString();
            if (debugStrColumn91 != "EnemyAllMag" || debugStrColumn92 != "INT") return false;

			string debugStrColumn93 = DataStream.DecodeString();
			string debugStrColumn94 = DataStream.DecodeString();
            if (debugStrColumn93 != "ExchangeTarget" || debugStrColumn94 != "NUM") return false;

			string debugStrColumn95 = DataStream.DecodeString();
			string debugStrColumn96 = DataStream.DecodeString();
            if (debugStrColumn95 != "ExchangeAttr" || debugStrColumn96 != "NUM") return false;

			string debugStrColumn97 = DataStream.DecodeString();
			string debugStrColumn98 = DataStream.DecodeString();
            // The header must spell this column CpoyAttr, exactly as the property and its JSON
            // name do.
            if (debugStrColumn97 != "CpoyAttr" || debugStrColumn98 != "NUM") return false;

			string debugStrColumn99 = DataStream.DecodeString();
			string debugStrColumn100 = DataStream.DecodeString();
            if (debugStrColumn99 != "AdvSelfHP" || debugStrColumn100 != "NUM") return false;

			string debugStrColumn101 = DataStream.DecodeString();
			string debugStrColumn102 = DataStream.DecodeString();
            if (debugStrColumn101 != "AdvMonsterHP" || debugStrColumn102 != "NUM") return false;

			string debugStrColumn103 = DataStream.DecodeString();
			string debugStrColumn104 = DataStream.DecodeString();
            if (debugStrColumn103 != "ExtraMemberCond" || debugStrColumn104 != "NUM") return false;

			string debugStrColumn105 = DataStream.DecodeString();
			string debugStrColumn106 = DataStream.DecodeString();
            if (debugStrColumn105 != "ExtraMemberAtk" || debugStrColumn106 != "NUM") return false;

			string debugStrColumn107 = DataStream.DecodeString();
			string debugStrColumn108 = DataStream.DecodeString();
            if (debugStrColumn107 != "ExtraMemberDef" || debugStrColumn108 != "NUM") return false;

			string debugStrColumn109 = DataStream.DecodeString();
			string debugStrColumn110 = DataStream.DecodeString();
            if (debugStrColumn109 != "ExtraMemberMag" || debugStrColumn110 != "NUM") return false;

			string debugStrColumn111 = DataStream.DecodeString();
			string debugStrColumn112 = DataStream.DecodeString();
            if (debugStrColumn111 != "ExtraEnemyCond" || debugStrColumn112 != "NUM") return false;

			string debugStrColumn113 = DataStream.DecodeString();
			string debugStrColumn114 = DataStream.DecodeString();
            if (debugStrColumn113 != "ExtraEnemyAtk" || debugStrColumn114 != "NUM") return false;

			string debugStrColumn115 = DataStream.DecodeString();
			string debugStrColumn116 = DataStream.DecodeString();
            if (debugStrColumn115 != "ExtraEnemyDef" || debugStrColumn116 != "NUM") return false;

			string debugStrColumn117 = DataStream.DecodeString();
			string debugStrColumn118 = DataStream.DecodeString();
            // This is the last pair checked, and no further header strings are read. Any extra
            // columns after ExtraEnemyMag are not examined here.
            if (debugStrColumn117 != "ExtraEnemyMag" || debugStrColumn118 != "NUM") return false;

            return true;
        }

        /// <summary>
        /// Reads fifty-nine values without checking any tags itself. It depends on this method and
        /// OnVerifyHeader listing the columns in the same order with the same tag-to-decoder
        /// pairing. It returns true regardless of the values read.
        /// </summary>
        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
			ID = DataStream.DecodeUInt();
			SkillClass = DataStream.DecodeUInt();
			Type = DataStream.DecodeUInt();
			// TypePic is fourth in both methods. The decoder sequence here must match the tag
			// sequence in OnVerifyHeader position by position.
			TypePic = DataStream.DecodeString();
			Flags = DataStream.DecodeUInt();
			Name = DataStream.DecodeString();
			GivePL = DataStream.DecodeUInt();
			ExpIdx = DataStream.DecodeUInt();
			LaunchTime = DataStream.DecodeUInt();
			Probability = DataStream.DecodeUInt();
			NextSkill = DataStream.DecodeUInt();
			Context = DataStream.DecodeString();
			EnemyTeamRequire = DataStream.DecodeUInt();
			MemberTeamRequire = DataStream.DecodeUInt();
			EnemySingleRequire = DataStream.DecodeUInt();
			MemberSingleRequire = DataStream.DecodeUInt();
			Weight = DataStream.DecodeUInt();
			AbsorbAttr1 = DataStream.DecodeUInt();
			AbsorbAttr2 = DataStream.DecodeUInt();
			AbsorbAttr3 = DataStream.DecodeUInt();
			Seal = DataStream.DecodeUInt();
			// The decoder switches to DecodeInt for MemberLaunchPL and EnemyLaunchPL, matching
			// their INT tags.
			MemberLaunchPL = DataStream.DecodeInt();
			EnemyLaunchPL = DataStream.DecodeInt();
			RefTarget = DataStream.DecodeUInt();
			RefAttr = DataStream.DecodeUInt();
			RefAttrAdd = DataStream.DecodeInt();
			// From here the decoders alternate between DecodeUInt for each flag column and
			// DecodeInt for the effect column after it, four times.
			RefSelfAttrFlag = DataStream.DecodeUInt();
			RefSelfEffect = DataStream.DecodeInt();
			RefMemberAttrFlag = DataStream.DecodeUInt();
			RefMemberEffect = DataStream.DecodeInt();
			RefEnemyArrtFlag = DataStream.DecodeUInt();
			RefEnemyEffect = DataStream.DecodeInt();
			RefEnemyAllArrtFlag = DataStream.DecodeUInt();
			RefEnemyAllEffect = DataStream.DecodeInt();
			// These are twelve DecodeInt calls in a row, one for each signed Atk, Def or Mag
			// column.
			SelfAtk = DataStream.DecodeInt();
			SelfADef = DataStream.DecodeInt();
			SelfMag = DataStream.DecodeInt();
			MemberAtk = DataStream.DecodeInt();
			MemberADef = DataStream.DecodeInt();
			MemberMag = DataStream.DecodeInt();
			EnemyAtk = DataStream.DecodeInt();
			EnemyDef = DataStream.DecodeInt();
			EnemyMag = DataStream.DecodeInt();
			EnemyAllAtk = DataStream.DecodeInt();
			EnemyAllDef = DataStream.DecodeInt();
			EnemyAllMag = DataStream.DecodeInt();
			// The remaining thirteen columns all use DecodeUInt, matching their NUM tags.
			ExchangeTarget = DataStream.DecodeUInt();
			ExchangeAttr = DataStream.DecodeUInt();
			CpoyAttr = DataStream.DecodeUInt();
			AdvSelfHP = DataStream.DecodeUInt();
			AdvMonsterHP = DataStream.DecodeUInt();
			ExtraMemberCond = DataStream.DecodeUInt();
			ExtraMemberAtk = DataStream.DecodeUInt();
			ExtraMemberDef = DataStream.DecodeUInt();
			ExtraMemberMag = DataStream.DecodeUInt();
			ExtraEnemyCond = DataStream.DecodeUInt();
			ExtraEnemyAtk = DataStream.DecodeUInt();
			ExtraEnemyDef = DataStream.DecodeUInt();
			ExtraEnemyMag = DataStream.DecodeUInt();

			return true;
		}

        /// <summary>
        /// Returns a new instance with every number at 0 and every string null, ready for
        /// OnDeserialize to fill.
        /// </summary>
        public override TableEntry CreateEntry()
        {
            return new CardSkillTemplate();
        }

        /// <summary>
        /// Deserializes Text with Json.NET by the JsonProperty names, leaving absent properties at
        /// 0 or null, then sets ID from Key. uint.Parse throws for a non-numeric key or one outside
        /// 0 to 4294967295.
        /// </summary>
        public override TableEntry CreateEntry(string Text, string Key)
        {
            var entry = JsonConvert.DeserializeObject<CardSkillTemplate>(Text);
            entry.ID = uint.Parse(Key);
            return entry;
        }
    }
}
