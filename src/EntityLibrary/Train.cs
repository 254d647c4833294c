/*
 * One row of a step table that ties a StoryID and Step to a Type, a jump target, text, a picture
 * and its placement, mirroring and timing. The binary path has two phases. OnVerifyHeader reads
 * the column header as name/type string pairs and rejects the stream if any of the 21 columns is
 * out of place. OnDeserialize then reads each row's values in that same order. CreateEntry() gives
 * a blank instance to deserialize into, while CreateEntry(Text, Key) builds one from JSON and
 * takes the key as the ID.
 */
namespace EntityLibrary
{
    using UnityEngine;
    using Peldevio;

	public class Train : TableEntry
	{
		public Train()
		{

		}

		/// <summary>
		/// GetKey returns ID as the row's key. StoryID and Step come right after it, in this order,
		/// in both the header pass and the row pass.
		/// </summary>
		public uint ID { get; set; }
		public uint StoryID { get; set; }
		public uint Step { get; set; }
		public uint Type { get; set; }
		public uint CallStoryID { get; set; }
		public uint GotoStep { get; set; }
		public string Content { get; set; }
		public string PictureName { get; set; }
		public bool Show { get; set; }
		public uint ObjectIndex { get; set; }
		public bool HideObject { get; set; }
		public uint Anchor { get; set; }
		/// <summary>
		/// PositionX, PositionY and Depth are signed. They use the INT tag and DecodeInt rather
		/// than the unsigned NUM columns, so negative values load intact.
		/// </summary>
		public int PositionX { get; set; }
		public int PositionY { get; set; }
		public int Depth { get; set; }
		/// <summary>
		/// Width and Height are the only FLOAT columns in this row.
		/// </summary>
		public float Width { get; set; }
		public float Height { get; set; }
		public bool HorizonMirror { get; set; }
		public bool VerticalMirror { get; set; }
		public uint MilliSecond { get; set; }
		public uint CommonArgument { get; set; }


		public override uint GetKey()
		{
			return this.ID;
		}

		/// <summary>
		/// Each block below consumes exactly two strings. After a false result, the stream position
		/// is somewhere inside the header.
		/// </summary>
		public override bool OnVerifyHeader(MemoryStreamDecoder DataStream)
		{
			//ID
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			// Both the column name and its type tag must match exactly. A renamed column, or one
			// exported as INT instead of NUM, fails here.
			if (_NameNow != "ID" || _TypeNow != "NUM")
			{
					return false;
			}
			}
		
			//StoryID
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "StoryID" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//Step
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "Step" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//Type
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "Type" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//CallStoryID
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "CallStoryID" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//GotoStep
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "GotoStep" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//Content
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			// Content and PictureName are the two STRING columns, sitting between GotoStep and
			// Show.
			if (_NameNow != "Content" || _TypeNow != "STRING")
			{
					return false;
			}
			}

			//PictureName
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "PictureName" || _TypeNow != "STRING")
			{
					return false;
			}
			}

			//Show
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			// The BOOL columns (Show, HideObject, HorizonMirror, VerticalMirror) are read with
			// DecodeBool in OnDeserialize.
			if (_NameNow != "Show" || _TypeNow != "BOOL")
			{
					return false;
			}
			}

			//ObjectIndex
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "ObjectIndex" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//HideObject
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "HideObject" || _TypeNow != "BOOL")
			{
					return false;
			}
			}

			//Anchor
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "Anchor" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//PositionX
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			// First signed column. Its tag here is INT, which OnDeserialize pairs with DecodeInt.
			if (_NameNow != "PositionX" || _TypeNow != "INT")
			{
					return false;
			}
			}

			//PositionY
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "PositionY" || _TypeNow != "INT")
			{
					return false;
			}
			}

			//Depth
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "Depth" || _TypeNow != "INT")
			{
					return false;
			}
			}

			//Width
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "Width" || _TypeNow != "FLOAT")
			{
					return false;
			}
			}

			//Height
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "Height" || _TypeNow != "FLOAT")
			{
					return false;
			}
			}

			//HorizonMirror
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "HorizonMirror" || _TypeNow != "BOOL")
			{
					return false;
			}
			}

			//VerticalMirror
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "VerticalMirror" || _TypeNow != "BOOL")
			{
					return false;
			}
			}

			//MilliSecond
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			if (_NameNow != "MilliSecond" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			//CommonArgument
			{
			string _NameNow = DataStream.DecodeString();
			string _TypeNow = DataStream.DecodeString();

			// Last column: once it matches, the method returns true.
			if (_NameNow != "CommonArgument" || _TypeNow != "NUM")
			{
					return false;
			}
			}

			return true;
		}

		/// <summary>
		/// Reads one row with no tag checks of its own, so it relies on OnVerifyHeader having
		/// accepted the same column order. It returns true in every case, and decoder failures are
		/// not caught here.
		/// </summary>
		public override bool OnDeserialize(MemoryStreamDecoder DataStream)
		{
			this.ID = DataStream.DecodeUInt();
			this.StoryID = DataStream.DecodeUInt();
			this.Step = DataStream.DecodeUInt();
			this.Type = DataStream.DecodeUInt();
			this.CallStoryID = DataStream.DecodeUInt();
			this.GotoStep = DataStream.DecodeUInt();
			this.Content = DataStream.DecodeString();
			this.PictureName = DataStream.DecodeString();
			this.Show = DataStream.DecodeBool();
			this.ObjectIndex = DataStream.DecodeUInt();
			this.HideObject = DataStream.DecodeBool();
			this.Anchor = DataStream.DecodeUInt();
			// Position and depth come from DecodeInt, matching their INT header tags.
			this.PositionX = DataStream.DecodeInt();
			this.PositionY = DataStream.DecodeInt();
			this.Depth = DataStream.DecodeInt();
			this.Width = DataStream.DecodeFloat();
			this.Height = DataStream.DecodeFloat();
			this.HorizonMirror = DataStream.DecodeBool();
			this.VerticalMirror = DataStream.DecodeBool();
			this.MilliSecond = DataStream.DecodeUInt();
			this.CommonArgument = DataStream.DecodeUInt();

			return true;
		}

		public override TableEntry CreateEntry()
		{
			return (new Train());
		}

		/// <summary>
		/// Fills properties by JSON name, then replaces ID with the parsed key, so any ID inside
		/// the JSON text is ignored. uint.Parse throws FormatException or OverflowException on a
		/// bad key.
		/// </summary>
		public override TableEntry CreateEntry(string Text, string Key)
		{
			Train NewEntry = Newtonsoft.Json.JsonConvert.DeserializeObject<Train>(Text);
			NewEntry.ID = uint.Parse(Key);

			return NewEntry;
		}
	}
}
