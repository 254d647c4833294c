/*
 * Encodes primitive values and length-prefixed UTF-8 strings through a BinaryWriter and decodes
 * them through a BinaryReader in matching pairs. Each DecodeX reads exactly what the matching
 * EncodeX wrote, in call order. Both classes hold the writer or reader in a protected field that
 * the parameterless constructors leave null, so a derived class must assign it first.
 */
namespace Peldevio
{
	//System
	using System;
	
	//IO
	using System.IO;
	
	//Text
	using Newtonsoft.Json;
	
	public class StreamEncoder
	{
		protected BinaryWriter m_Writer;
		
		public StreamEncoder( )
		{
		}
		
		public StreamEncoder( BinaryWriter Writer )
		{
			m_Writer = Writer;
		}
		
		public BinaryWriter GetWriter( )
		{
			return m_Writer;
		}
		
		public void EncodeByte( byte Data )
		{
			m_Writer.Write( Data );
		}
		
		public void EncodeBool( bool Data )
		{
			// Written as a single 0 or 1 byte; DecodeBool also treats any other non-zero byte as
			// true.
			if( Data )
			{
				EncodeByte( 1 );
			}
			else
			{
				EncodeByte( 0 );
			}
		}
		
		public void EncodeShort( short Data )
		{
			m_Writer.Write( Data );
		}
		
		public void EncodeInt( int Data )
		{
			m_Writer.Write( Data );
		}
		
		public void EncodeInt64( long Data )
		{
			m_Writer.Write( Data );
		}
		
		public void EncodeUShort( ushort Data )
		{
			m_Writer.Write( Data );
		}
		
		public void EncodeUInt( uint Data )
		{
			m_Writer.Write( Data );
		}
		
		public void EncodeUInt64( ulong Data )
		{
			m_Writer.Write( Data );
		}
		
		public void EncodeFloat( float Data )
		{
			m_Writer.Write( Data );
		}
		
		public void EncodeString( string Data )
		{
			//Convert to UTF8
			byte[] ConvertedBytes = System.Text.Encoding.UTF8.GetBytes (Data);
			
			//Length
			ushort	Length = (ushort)( ConvertedBytes.Length );
			// The prefix counts UTF-8 bytes, so "héllo" is written as length 6 followed by six
			// bytes.
			m_Writer.Write( Length );
			
			//Content
			m_Writer.Write( ConvertedBytes );
		}
	}
	
	public class StreamDecoder
	{
		protected BinaryReader m_Reader;
		
		public StreamDecoder( )
		{
		}
		
		public StreamDecoder( BinaryReader Reader )
		{
			m_Reader = Reader;
		}
		
		public void SeekBegin( )
		{
			m_Reader.BaseStream.Seek( 0, System.IO.SeekOrigin.Begin );
		}
		
		public void Seek( int Pos )
		{
			m_Reader.BaseStream.Seek( Pos, System.IO.SeekOrigin.Begin );
		}
		
		public byte DecodeByte( )
		{
			return m_Reader.ReadByte( );
		}
		
		public bool DecodeBool( )
		{
			byte B = DecodeByte( );
			if( B == 0 )
			{
				return false;
			}
			return true;
		}
		
		public short DecodeShort( )
		{
			return m_Reader.ReadInt16( );
		}
		
		public int DecodeInt( )
		{
			return m_Reader.ReadInt32( );
		}
		
		public long DecodeInt64( )
		{
			return m_Reader.ReadInt64( );
		}
		
		public ushort DecodeUShort( )
		{
			return m_Reader.ReadUInt16( );
		}
		
		public uint DecodeUInt( )
		{
			return m_Reader.ReadUInt32( );
		}
		
		public ulong DecodeUInt64( )
		{
			return m_Reader.ReadUInt64( );
		}
		
		public float DecodeFloat( )
		{
			return m_Reader.ReadSingle( );
		}
		
		public string DecodeString( )
		{
			//Length
			ushort Length = m_Reader.ReadUInt16( );

			//Content
			byte	[] CharBytes = new byte[Length+1];
			// At end of stream ReadBytes returns fewer bytes instead of throwing.
			CharBytes = m_Reader.ReadBytes( Length );
		
			//Convert to Unicode
			return System.Text.Encoding.UTF8.GetString (CharBytes);
		}
	}
	
	
}
