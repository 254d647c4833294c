namespace Peldevio
{
	using System;
	using System.IO;
	
	/// <summary>
	/// Message contract. Deserialize must read fields in exactly the order Serialize wrote them.
	/// </summary>
	public abstract class NetMessage
	{
		public abstract void		Serialize( StreamEncoder Encoder );
		public abstract void		Deserialize( StreamDecoder Decoder );
	};
	
	/// <summary>
	/// Encoder over a fixed byte array. A MemoryStream built on an array cannot grow, so writing
	/// past the buffer size throws.
	/// </summary>
	public class MemoryStreamEncoder : StreamEncoder
	{

		//Members
		public const	int		DEFAULT_SIZE = 1024;
		private	byte	[]		m_Buffer;
		/// <summary>
		/// Position tells how many bytes have been written so far. The array itself stays at its
		/// full size.
		/// </summary>
		public	MemoryStream	TargetStream;
		
		//Functions
		public MemoryStreamEncoder( )
		{
			//Initialize the Buffer
			m_Buffer = new byte[DEFAULT_SIZE];
			
			//Memory Stream
			TargetStream = new MemoryStream( m_Buffer );
			
			//Writer
			m_Writer = new BinaryWriter( TargetStream );
		}
		
		//Functions
		public MemoryStreamEncoder( int BufferSize)
		{
			//Initialize the Buffer
			m_Buffer = new byte[BufferSize];
			
			//Memory Stream
			TargetStream = new MemoryStream( m_Buffer );
			
			//Writer
			m_Writer = new BinaryWriter( TargetStream );
		}
	};
	
	/// <summary>
	/// Decoder over a MemoryStream. The size-only constructors start from an all-zero buffer, so
	/// there is nothing meaningful to read until the stream's contents are replaced or written.
	/// </summary>
	public class MemoryStreamDecoder : StreamDecoder
	{
		//Members
		public const	int		DEFAULT_SIZE = 1024;
		private	byte	[]		m_Buffer;
		public	MemoryStream	TargetStream;
		
		//Functions
		public MemoryStreamDecoder( )
		{
			//Initialize the Buffer
			m_Buffer = new byte[DEFAULT_SIZE];
			
			//Memory Stream
			TargetStream = new MemoryStream( m_Buffer );
			
			//Reader
			m_Reader = new BinaryReader( TargetStream );
		}
		
		//Functions
		public MemoryStreamDecoder( int BufferSize )
		{
			//Initialize the Buffer
			m_Buffer = new byte[BufferSize];
			
			//Memory Stream
			TargetStream = new MemoryStream( m_Buffer );
			
			//Reader
			m_Reader = new BinaryReader( TargetStream );
		}
		
		/// <summary>
		/// Wraps a stream the caller already has and reads from its current position. The caller
		/// keeps ownership of the stream.
		/// </summary>
		public MemoryStreamDecoder( MemoryStream Stream )
		{
			//Memory Stream
			TargetStream = Stream ;
			
			//Reader
			m_Reader = new BinaryReader( TargetStream );
		}
		
	};
}
