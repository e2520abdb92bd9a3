using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace GALRANIA.Common
{
	/// ************************************************************************
	/// <summary>
	/// Deserializer -- Reads settings that Serializer wrote, and those that the
	/// versions before it wrote in the same layout. A read past the end of the
	/// stream throws an EndOfStreamException, and damaged data a FormatException
	/// or an ArgumentException; the settings catch them all and fall back to their
	/// defaults. The caller's stream stays open.
	/// </summary>
	// -------------------------------------------------------------------------
	internal class Deserializer : IDisposable
	{
		/// <summary>
		/// The reader on the caller's stream, or null once disposed.
		/// </summary>
		private BinaryReader			m_Reader;
		
		/// ============================================================
		/// <summary>
		/// Deserializer -- Construction
		/// </summary>
		// -------------------------------------------------------------
		internal Deserializer ( Stream input )
		{
			m_Reader			= new BinaryReader( input, new UTF8Encoding( false, false ), true );
		}
		
		/// ============================================================
		/// <summary>
		/// ReadInt32 -- Reads an int of four bytes.
		/// </summary>
		// -------------------------------------------------------------
		internal int ReadInt32 ()
		{
			return ( Reader.ReadInt32() );
		}
		
		/// ============================================================
		/// <summary>
		/// ReadBoolean -- Reads a bool of one byte; any byte but 0 is true.
		/// </summary>
		// -------------------------------------------------------------
		internal bool ReadBoolean ()
		{
			return ( Reader.ReadBoolean() );
		}
		
		/// ============================================================
		/// <summary>
		/// ReadSingle -- Reads a float of four bytes.
		/// </summary>
		// -------------------------------------------------------------
		internal float ReadSingle ()
		{
			return ( Reader.ReadSingle() );
		}
		
		/// ============================================================
		/// <summary>
		/// ReadString -- Reads a string of its UTF-8 length then its UTF-8 bytes.
		/// </summary>
		// -------------------------------------------------------------
		internal string ReadString ()
		{
			return ( Reader.ReadString() );
		}
		
		/// ============================================================
		/// <summary>
		/// ReadPath -- Reads a file path as the versions 0 to 4 wrote it, which is the
		/// same as a string.
		/// </summary>
		// -------------------------------------------------------------
		internal string ReadPath ()
		{
			return ( Reader.ReadString() );
		}
		
		/// ============================================================
		/// <summary>
		/// ReadColor -- Reads a colour of its ARGB value, an int.
		/// </summary>
		// -------------------------------------------------------------
		internal Color ReadColor ()
		{
			return ( Color.FromArgb( Reader.ReadInt32() ) );
		}
		
		/// ============================================================
		/// <summary>
		/// ReadFont -- Reads a font of its family name, its size in points and its
		/// style. A family missing on this computer gives the system's substitute; a
		/// size that is not above zero throws an ArgumentException.
		/// </summary>
		// -------------------------------------------------------------
		internal Font ReadFont ()
		{
			string		name		= Reader.ReadString();
			float		size		= Reader.ReadSingle();
			FontStyle	style		= (FontStyle) Reader.ReadInt32();
			
			return ( new Font( name, size, style, GraphicsUnit.Point ) );
		}
		
		/// ============================================================
		/// <summary>
		/// ReadGuid -- Reads a Guid of 16 bytes.
		/// </summary>
		// -------------------------------------------------------------
		internal Guid ReadGuid ()
		{
			return ( new Guid( ReadBytes( 16 ) ) );
		}
		
		/// ============================================================
		/// <summary>
		/// ReadConnectorSettings -- Reads the saved settings of export connectors, as
		/// WriteConnectorSettings wrote them, into a new dictionary. When a Guid comes
		/// twice, the later settings are kept.
		/// </summary>
		// -------------------------------------------------------------
		internal IDictionary<Guid, byte[]> ReadConnectorSettings ()
		{
			int								count		= Reader.ReadInt32();
			IDictionary<Guid, byte[]>		settings	= new Dictionary<Guid, byte[]>();
			
			if ( 0 > count )
			{
				throw new FormatException( "Deserialization: Negative count of connector settings." );
			}
			
			for ( int index = 0; index < count; index++ )
			{
				Guid		id			= ReadGuid();
				int			length		= Reader.ReadInt32();
				
				settings[ id ]			= ReadBytes( length );
			}
			
			return ( settings );
		}
		
		/// ============================================================
		/// <summary>
		/// Dispose -- Releases the reader. The caller's stream stays open.
		/// </summary>
		// -------------------------------------------------------------
		public void Dispose ()
		{
			if ( null != m_Reader )
			{
				m_Reader.Dispose();
				m_Reader			= null;
			}
		}
		
		/// ============================================================
		/// <summary>
		/// ReadBytes -- Reads exactly the given number of bytes, or throws an
		/// EndOfStreamException when the stream has fewer left.
		/// </summary>
		// -------------------------------------------------------------
		private byte[] ReadBytes ( int count )
		{
			if ( 0 > count )
			{
				throw new FormatException( "Deserialization: Negative length." );
			}
			
			// A damaged length is caught before a large buffer is allocated for it, where the
			// stream can tell how much it has left.
			Stream		stream		= Reader.BaseStream;
			
			if ( stream.CanSeek && count > stream.Length - stream.Position )
			{
				throw new EndOfStreamException();
			}
			
			byte[]		bytes		= Reader.ReadBytes( count );
			
			if ( bytes.Length != count )
			{
				throw new EndOfStreamException();
			}
			
			return ( bytes );
		}
		
		/// ============================================================
		/// <summary>
		/// Reader -- The reader, which must not be disposed yet.
		/// </summary>
		// -------------------------------------------------------------
		private BinaryReader Reader
		{
			get
			{
				if ( null == m_Reader )
				{
					throw new ObjectDisposedException( "Deserializer" );
				}
				
				return ( m_Reader );
			}
		}
	}
}
