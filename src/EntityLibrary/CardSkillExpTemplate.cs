/*
 * Holds one row of a table made of an unsigned ID and nineteen unsigned values, RequireExp1 to
 * RequireExp19, loaded from a binary stream or from JSON. The binary path is two calls in order.
 * First OnVerifyHeader consumes forty header strings, a name and a NUM tag for each of the twenty
 * columns. Then OnDeserialize reads twenty unsigned values in that same column order.
 * CreateEntry(Text, Key) maps JSON properties by their JsonProperty names, replaces ID with the
 * parsed key, and GetKey exposes that ID as the row's key.
 */
using Peldevio;
using Newtonsoft.Json;

namespace EntityLibrary
{
    /// <summary>
    /// Every property is a uint, so each value lies between 0 and 4294967295 and no column can
    /// carry a negative amount.
    /// </summary>
    public class CardSkillExpTemplate : TableEntry
    {
		///ID///
		[JsonProperty("___ID")]
        public uint ID
        {
            // ID is mapped to the JSON name ___ID, but CreateEntry(Text, Key) overwrites it with
            // the parsed key afterwards. On the binary path it is the first value read.
            get;
            set;
        }

		///等级1需求///
		[JsonProperty("RequireExp1")]
        public uint RequireExp1
        {
            // RequireExp1 to RequireExp19 are separate properties, not an array. Adding a
            // twentieth one means a new property, a new name and tag pair in OnVerifyHeader and a
            // new DecodeUInt in OnDeserialize, each at the same position in its sequence.
            get;
            set;
        }

		///等级2需求///
		[JsonProperty("RequireExp2")]
        public uint RequireExp2
        {
            get;
            set;
        }

		///等级3需求///
		[JsonProperty("RequireExp3")]
        public uint RequireExp3
        {
            get;
            set;
        }

		///等级4需求///
		[JsonProperty("RequireExp4")]
        public uint RequireExp4
        {
            get;
            set;
        }

		///等级5需求///
		[JsonProperty("RequireExp5")]
        public uint RequireExp5
        {
            get;
            set;
        }

		///等级6需求///
		[JsonProperty("RequireExp6")]
        public uint RequireExp6
        {
            get;
            set;
        }

		///等级7需求///
		[JsonProperty("RequireExp7")]
        public uint RequireExp7
        {
            get;
            set;
        }

		///等级8需求///
		[JsonProperty("RequireExp8")]
        public uint RequireExp8
        {
            get;
            set;
        }

		///等级9需求///
		[JsonProperty("RequireExp9")]
        public uint RequireExp9
        {
            get;
            set;
        }

		///等级10需求///
		[JsonProperty("RequireExp10")]
        public uint RequireExp10
        {
            get;
            set;
        }

		///等级11需求///
		[JsonProperty("RequireExp11")]
        public uint RequireExp11
        {
            get;
            set;
        }

		///等级12需求///
		[JsonProperty("RequireExp12")]
        public uint RequireExp12
        {
            get;
            set;
        }

		///等级13需求///
		[JsonProperty("RequireExp13")]
        public uint RequireExp13
        {
            get;
            set;
        }

		///等级14需求///
		[JsonProperty("RequireExp14")]
        public uint RequireExp14
        {
            get;
            set;
        }

		///等级15需求///
		[JsonProperty("RequireExp15")]
        public uint RequireExp15
        {
            get;
            set;
        }

		///等级16需求///
		[JsonProperty("RequireExp16")]
        public uint RequireExp16
        {
            get;
            set;
        }

		///等级17需求///
		[JsonProperty("RequireExp17")]
        public uint RequireExp17
        {
            get;
            set;
        }

		///等级18需求///
		[JsonProperty("RequireExp18")]
        public uint RequireExp18
        {
            get;
            set;
        }

		///等级19需求///
		[JsonProperty("RequireExp19")]
        public uint RequireExp19
        {
            get;
            set;
        }

		/// <summary>
		/// Returns ID unchanged, so the key is whatever the stream's first column or the key string
		/// given to CreateEntry(Text, Key) supplied.
		/// </summary>
		public override uint GetKey()
	    {
		    return ID;
	    }

        /// <summary>
        /// Reads the header as pairs of strings, a column name and then its tag, and compares them
        /// with the expected schema in order. The first mismatch returns false at once and leaves
        /// the rest of the header unread. For example, a stream whose second column is named
        /// RequireExp2 fails on the second pair, after four strings have been consumed.
        /// </summary>
        public override bool OnVerifyHeader(MemoryStreamDecoder DataStream)
        {

			string debugStrColumn1 = DataStream.DecodeString();
			string debugStrColumn2 = DataStream.DecodeString();
            if (debugStrColumn1 != "ID" || debugStrColumn2 != "NUM") return false;

			string debugStrColumn3 = DataStream.DecodeString();
			string debugStrColumn4 = DataStream.DecodeString();
            // Names and tags are compared exactly with !=, so a different case such as
            // requireexp1, or a trailing space, fails the check.
            if (debugStrColumn3 != "RequireExp1" || debugStrColumn4 != "NUM") return false;

			string debugStrColumn5 = DataStream.DecodeString();
			string debugStrColumn6 = DataStream.DecodeString();
            if (debugStrColumn5 != "RequireExp2" || debugStrColumn6 != "NUM") return false;

			string debugStrColumn7 = DataStream.DecodeString();
			string debugStrColumn8 = DataStream.DecodeString();
            if (debugStrColumn7 != "RequireExp3" || debugStrColumn8 != "NUM") return false;

			string debugStrColumn9 = DataStream.DecodeString();
			string debugStrColumn10 = DataStream.DecodeString();
            if (debugStrColumn9 != "RequireExp4" || debugStrColumn10 != "NUM") return false;

			string debugStrColumn11 = DataStream.DecodeString();
			string debugStrColumn12 = DataStream.DecodeString();
            if (debugStrColumn11 != "RequireExp5" || debugStrColumn12 != "NUM") return false;

			string debugStrColumn13 = DataStream.DecodeString();
			string debugStrColumn14 = DataStream.DecodeString();
            if (debugStrColumn13 != "RequireExp6" || debugStrColumn14 != "NUM") return false;

			string debugStrColumn15 = DataStream.DecodeString();
			string debugStrColumn16 = DataStream.DecodeString();
            if (debugStrColumn15 != "RequireExp7" || debugStrColumn16 != "NUM") return false;

			string debugStrColumn17 = DataStream.DecodeString();
			string debugStrColumn18 = DataStream.DecodeString();
            if (debugStrColumn17 != "RequireExp8" || debugStrColumn18 != "NUM") return false;

			string debugStrColumn19 = DataStream.DecodeString();
			string debugStrColumn20 = DataStream.DecodeString();
            if (debugStrColumn19 != "RequireExp9" || debugStrColumn20 != "NUM") return false;

			string debugStrColumn21 = DataStream.DecodeString();
			string debugStrColumn22 = DataStream.DecodeString();
            if (debugStrColumn21 != "RequireExp10" || debugStrColumn22 != "NUM") return false;

			string debugStrColumn23 = DataStream.DecodeString();
			string debugStrColumn24 = DataStream.DecodeString();
            if (debugStrColumn23 != "RequireExp11" || debugStrColumn24 != "NUM") return false;

			string debugStrColumn25 = DataStream.DecodeString();
			string debugStrColumn26 = DataStream.DecodeString();
            if (debugStrColumn25 != "RequireExp12" || debugStrColumn26 != "NUM") return false;

			string debugStrColumn27 = DataStream.DecodeString();
			string debugStrColumn28 = DataStream.DecodeString();
            if (debugStrColumn27 != "RequireExp13" || debugStrColumn28 != "NUM") return false;

			string debugStrColumn29 = DataStream.DecodeString();
			string debugStrColumn30 = DataStream.DecodeString();
            if (debugStrColumn29 != "RequireExp14" || debugStrColumn30 != "NUM") return false;

			string debugStrColumn31 = DataStream.DecodeString();
			string debugStrColumn32 = DataStream.DecodeString();
            if (debugStrColumn31 != "RequireExp15" || debugStrColumn32 != "NUM") return false;

			string debugStrColumn33 = DataStream.DecodeString();
			string debugStrColumn34 = DataStream.DecodeString();
            if (debugStrColumn33 != "RequireExp16" || debugStrColumn34 != "NUM") return false;

			string debugStrColumn35 = DataStream.DecodeString();
			string debugStrColumn36 = DataStream.DecodeString();
            if (debugStrColumn35 != "RequireExp17" || debugStrColumn36 != "NUM") return false;

			string debugStrColumn37 = DataStream.DecodeString();
			string debugStrColumn38 = DataStream.DecodeString();
            if (debugStrColumn37 != "RequireExp18" || debugStrColumn38 != "NUM") return false;

			string debugStrColumn39 = DataStream.DecodeString();
			string debugStrColumn40 = DataStream.DecodeString();
            // This is the last pair checked, and nothing after it is read here. A header with
            // further columns after RequireExp19 still returns true from this method.
            if (debugStrColumn39 != "RequireExp19" || debugStrColumn40 != "NUM") return false;

            return true;
        }

        /// <summary>
        /// Reads one row's twenty values with DecodeUInt, in the column order OnVerifyHeader
        /// checked. It returns true with no range or order checks, so the values need not rise from
        /// RequireExp1 to RequireExp19 and any of them may be 0.
        /// </summary>
        public override bool OnDeserialize(MemoryStreamDecoder DataStream)
        {
			ID = DataStream.DecodeUInt();
			RequireExp1 = DataStream.DecodeUInt();
			RequireExp2 = DataStream.DecodeUInt();
			RequireExp3 = DataStream.DecodeUInt();
			RequireExp4 = DataStream.DecodeUInt();
			RequireExp5 = DataStream.DecodeUInt();
			RequireExp6 = DataStream.DecodeUInt();
			RequireExp7 = DataStream.DecodeUInt();
			RequireExp8 = DataStream.DecodeUInt();
			RequireExp9 = DataStream.DecodeUInt();
			RequireExp10 = DataStream.DecodeUInt();
			RequireExp11 = DataStream.DecodeUInt();
			RequireExp12 = DataStream.DecodeUInt();
			RequireExp13 = DataStream.DecodeUInt();
			RequireExp14 = DataStream.DecodeUInt();
			RequireExp15 = DataStream.DecodeUInt();
			RequireExp16 = DataStream.DecodeUInt();
			RequireExp17 = DataStream.DecodeUInt();
			RequireExp18 = DataStream.DecodeUInt();
			RequireExp19 = DataStream.DecodeUInt();

			return true;
		}

        /// <summary>
        /// Returns a new instance with ID and every RequireExp value at 0, ready for OnDeserialize
        /// to fill.
        /// </summary>
        public override TableEntry CreateEntry()
        {
            return new CardSkillExpTemplate();
        }

        /// <summary>
        /// Deserializes Text with Json.NET, which matches properties by their JsonProperty names
        /// and leaves absent ones at 0, then sets ID from Key. uint.Parse throws FormatException
        /// for a key such as abc, and OverflowException for -1 or 4294967296. Text must deserialize
        /// to an object for ID to be set on it.
        /// </summary>
        public override TableEntry CreateEntry(string Text, string Key)
        {
            var entry = JsonConvert.DeserializeObject<CardSkillExpTemplate>(Text);
            entry.ID = uint.Parse(Key);
            return entry;
        }
    }
}
