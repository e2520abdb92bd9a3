using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace GALRANIA.Common
{
	/// ************************************************************************
	/// <summary>
	/// Serializer -- Writes settings to a stream in the binary layout that
	/// Deserializer reads: little-endian numbers and length-prefixed UTF-8 strings,
	/// as BinaryWriter writes them. The caller's stream stays open; Dispose
	/// flushes what was written.
	/// </summary>
	// -------------------------------------------------------------------------
	internal class Serializer : IDisposable
	{
		/// <summary>
		/// The writer on the caller's stream, or null once disposed.
		/// </summary>
		private BinaryWriter			m_Writer;
		
		/// ============================================================
		/// <summary>
		/// Serializer -- Construction
		/// </summary>
		// -------------------------------------------------------------
		internal Serializer ( Stream output )
		{
			m_Writer			= new BinaryWriter( output, new UTF8Encoding( false, true ), true );
		}
		
		/// ============================================================
		/// <summary>
		/// Write -- Writes an int as four bytes.
		/// </summary>
		// -------------------------------------------------------------
		internal void Write ( int value )
		{
			Writer.Write( value );
		}
		
		/// ============================================================
		/// <summary>
		/// Write -- Writes a bool as one byte, 1 for true.
		/// </summary>
		// -------------------------------------------------------------
		internal void Write ( bool value )
		{
			Writer.Write( value );
		}
		
		/// ============================================================
		/// <summary>
		/// Write -- Writes a float as four bytes.
		/// </summary>
		// -------------------------------------------------------------
		internal void Write ( float value )
		{
			Writer.Write( value );
		}
		
		/// ============================================================
		/// <summary>
		/// Write -- Writes a string as its UTF-8 length then its UTF-8 bytes. Null is
		/// written as an empty string.
		/// </summary>
		// -------------------------------------------------------------
		internal void Write ( string value )
		{
			Writer.Write( value ?? string.Empty );
		}
		
		/// ============================================================
		/// <summary>
		/// Write -- Writes a colour as its ARGB value, an int. A named colour is
		/// written as its value, and reads back as an unnamed colour of that value.
		/// </summary>
		// -------------------------------------------------------------
		internal void Write ( Color value )
		{
			Writer.Write( value.ToArgb() );
		}
		
		/// ============================================================
		/// <summary>
		/// Write -- Writes a font as its family name (a string), its size in points (a
		/// float) and its style (an int). The name is the one the font was asked for,
		/// so a font missing on this computer is still kept for one that has it.
		/// </summary>
		// -------------------------------------------------------------
		internal void Write ( Font value )
		{
			if ( null == value )
			{
				throw new ArgumentNullException( "value" );
			}
			
			string		name		= string.IsNullOrEmpty( value.OriginalFontName ) ? value.Name : value.OriginalFontName;
			
			Writer.Write( name );
			Writer.Write( value.SizeInPoints );
			Writer.Write( (int) value.Style );
		}
		
		/// ============================================================
		/// <summary>
		/// Write -- Writes a Guid as its 16 bytes.
		/// </summary>
		// -------------------------------------------------------------
		internal void Write ( Guid value )
		{
			Writer.Write( value.ToByteArray() );
		}
		
		/// ============================================================
		/// <summary>
		/// WriteConnectorSettings -- Writes the saved settings of export connectors:
		/// their count (an int), then for each its Guid (16 bytes), the length of its
		/// settings (an int) and the settings' bytes. Null is written as no settings,
		/// and so is a connector's null settings.
		/// </summary>
		// -------------------------------------------------------------
		internal void WriteConnectorSettings ( IDictionary<Guid, byte[]> connectorSettings )
		{
			if ( null == connectorSettings )
			{
				Writer.Write( 0 );
				return;
			}
			
			Writer.Write( connectorSettings.Count );
			
			foreach ( KeyValuePair<Guid, byte[]> entry in connectorSettings )
			{
				byte[]		bytes		= entry.Value ?? new byte[ 0 ];
				
				Write( entry.Key );
				Writer.Write( bytes.Length );
				Writer.Write( bytes );
			}
		}
		
		/// ============================================================
		/// <summary>
		/// Dispose -- Flushes what was written. The caller's stream stays open.
		/// </summary>
		// -------------------------------------------------------------
		public void Dispose ()
		{
			if ( null != m_Writer )
			{
				m_Writer.Flush();
				m_Writer.Dispose();
				m_Writer			= null;
			}
		}
		
		/// ============================================================
		/// <summary>
		/// Writer -- The writer, which must not be disposed yet.
		/// </summary>
		// -------------------------------------------------------------
		private BinaryWriter Writer
		{
			get
			{
				if ( null == m_Writer )
				{
					throw new ObjectDisposedException( "Serializer" );
				}
				
				return ( m_Writer );
			}
		}
	}
}
