using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace GALRANIA.Common
{
	/// ************************************************************************
	/// <summary>
	/// Tiff -- A page image held in memory. The file is read whole and closed at
	/// once, so it is never kept locked; the bitmap can then be changed and saved
	/// as a TIFF file with its resolution.
	/// </summary>
	// -------------------------------------------------------------------------
	internal class Tiff
	{
		/// <summary>
		/// The image in memory, or null once disposed.
		/// </summary>
		private Bitmap				m_Bitmap;
		
		/// ============================================================
		/// <summary>
		/// Bitmap -- The image in memory. Setting a different bitmap disposes the one
		/// held before.
		/// </summary>
		// -------------------------------------------------------------
		internal Bitmap Bitmap
		{
			get
			{
				return ( m_Bitmap );
			}
			set
			{
				// The imprint and stamp calls return a new bitmap in place of the one they were
				// given, which nobody else holds, so it is released here at once rather than
				// left to the garbage collector with a whole page of pixels.
				if ( null != m_Bitmap && !ReferenceEquals( m_Bitmap, value ) )
				{
					m_Bitmap.Dispose();
				}
				
				m_Bitmap			= value;
			}
		}
		
		/// ============================================================
		/// <summary>
		/// Tiff -- Construction. Reads the first image of the file into an independent
		/// bitmap that keeps the image's resolution.
		/// </summary>
		// -------------------------------------------------------------
		internal Tiff ( string fileName )
		{
			// GDI+ keeps the stream of an image open for the image's lifetime, so the bitmap is
			// copied out of a memory stream and neither the file nor the stream is kept.
			byte[]		bytes		= File.ReadAllBytes( fileName );
			
			using ( MemoryStream stream = new MemoryStream( bytes ) )
			{
				using ( Image image = Image.FromStream( stream ) )
				{
					m_Bitmap		= new Bitmap( image );
					
					// An image that states no resolution keeps the bitmap's default one.
					if ( 0F < image.HorizontalResolution && 0F < image.VerticalResolution )
					{
						m_Bitmap.SetResolution( image.HorizontalResolution, image.VerticalResolution );
					}
				}
			}
		}
		
		/// ============================================================
		/// <summary>
		/// Save -- Writes the bitmap to a TIFF file: 8-bit RGB, LZW compressed, with the
		/// bitmap's resolution in dots per inch. Transparent pixels are laid on white.
		/// An existing file is replaced.
		/// </summary>
		// -------------------------------------------------------------
		internal void Save ( string fileName )
		{
			if ( null == m_Bitmap )
			{
				throw new ObjectDisposedException( "Tiff" );
			}
			
			// The file is written here rather than by the GDI+ TIFF encoder, which on some
			// systems (libgdiplus) leaves out the resolution and the compression.
			int				width			= m_Bitmap.Width;
			int				height			= m_Bitmap.Height;
			int				rowBytes		= width * 3;
			// Strips of about 64 KiB before compression, at least one row each.
			int				rowsPerStrip	= Math.Max( 1, Math.Min( height, 65536 / Math.Max( 1, rowBytes ) ) );
			int				stripCount		= ( height + rowsPerStrip - 1 ) / rowsPerStrip;
			byte[][]		strips			= new byte[ stripCount ][];
			byte[]			rgb				= ReadRgb( m_Bitmap );
			
			for ( int strip = 0; strip < stripCount; strip++ )
			{
				int			first			= strip * rowsPerStrip;
				int			rows			= Math.Min( rowsPerStrip, height - first );
				
				strips[ strip ]				= LzwEncode( rgb, first * rowBytes, rows * rowBytes );
			}
			
			using ( FileStream stream = new FileStream( fileName, FileMode.Create, FileAccess.Write, FileShare.None ) )
			{
				using ( BinaryWriter writer = new BinaryWriter( stream ) )
				{
					WriteTiff( writer, width, height, rowsPerStrip, strips,
							   BitmapExt.Dpi( m_Bitmap.HorizontalResolution ), BitmapExt.Dpi( m_Bitmap.VerticalResolution ) );
				}
			}
		}
		
		/// ============================================================
		/// <summary>
		/// DisposeBitmap -- Releases the bitmap. Bitmap is null afterwards.
		/// </summary>
		// -------------------------------------------------------------
		internal void DisposeBitmap ()
		{
			if ( null != m_Bitmap )
			{
				m_Bitmap.Dispose();
				m_Bitmap			= null;
			}
		}
		
		/// ============================================================
		/// <summary>
		/// ReadRgb -- The pixels of a bitmap as rows of 8-bit red, green and blue,
		/// top row first. Transparent pixels are laid on white.
		/// </summary>
		// -------------------------------------------------------------
		private static byte[] ReadRgb ( Bitmap bitmap )
		{
			int				width		= bitmap.Width;
			int				height		= bitmap.Height;
			byte[]			rgb			= new byte[ (long) width * height * 3 ];
			byte[]			row			= new byte[ width * 4 ];
			BitmapData		data		= bitmap.LockBits( new Rectangle( 0, 0, width, height ), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb );
			
			try
			{
				int			target		= 0;
				
				for ( int y = 0; y < height; y++ )
				{
					// Each pixel is stored blue, green, red, alpha.
					System.Runtime.InteropServices.Marshal.Copy( new IntPtr( data.Scan0.ToInt64() + (long) y * data.Stride ), row, 0, row.Length );
					
					for ( int x = 0; x < row.Length; x += 4 )
					{
						int		alpha		= row[ x + 3 ];
						
						rgb[ target++ ]		= OnWhite( row[ x + 2 ], alpha );
						rgb[ target++ ]		= OnWhite( row[ x + 1 ], alpha );
						rgb[ target++ ]		= OnWhite( row[ x ], alpha );
					}
				}
			}
			finally
			{
				bitmap.UnlockBits( data );
			}
			
			return ( rgb );
		}
		
		/// ============================================================
		/// <summary>
		/// OnWhite -- One colour part of a pixel laid on white.
		/// </summary>
		// -------------------------------------------------------------
		private static byte OnWhite ( int value, int alpha )
		{
			return ( (byte) ( ( value * alpha + 255 * ( 255 - alpha ) + 127 ) / 255 ) );
		}
		
		/// ============================================================
		/// <summary>
		/// LzwEncode -- Compresses bytes with the LZW scheme of the TIFF specification:
		/// codes of 9 to 12 bits, most significant bit first, starting with a clear code
		/// and ending with an end-of-information code.
		/// </summary>
		// -------------------------------------------------------------
		private static byte[] LzwEncode ( byte[] data, int offset, int count )
		{
			const int						ClearCode		= 256;
			const int						EndCode			= 257;
			const int						FirstCode		= 258;
			const int						TableFull		= 4094;
			
			MemoryStream					output			= new MemoryStream( count / 4 + 16 );
			Dictionary<int, int>			table			= new Dictionary<int, int>( 4096 );
			int								nextCode		= FirstCode;
			int								bits			= 9;
			int								maxCode			= 511;
			int								buffer			= 0;
			int								buffered		= 0;
			int								prefix			= -1;
			
			Action<int>						put				= code =>
			{
				buffer						= ( buffer << bits ) | code;
				buffered					+= bits;
				
				while ( 8 <= buffered )
				{
					output.WriteByte( (byte) ( buffer >> ( buffered - 8 ) ) );
					buffered				-= 8;
					buffer					&= ( 1 << buffered ) - 1;
				}
			};
			
			// The code width grows one code before the decoder needs it, and a full table is
			// cleared, as libtiff does; decoders expect exactly this.
			Action							added			= () =>
			{
				nextCode++;
				
				if ( TableFull == nextCode )
				{
					put( ClearCode );
					table.Clear();
					nextCode				= FirstCode;
					bits					= 9;
					maxCode					= 511;
				}
				else if ( nextCode > maxCode )
				{
					bits++;
					maxCode					= ( 1 << bits ) - 1;
				}
			};
			
			put( ClearCode );
			
			for ( int index = offset; index < offset + count; index++ )
			{
				int							value			= data[ index ];
				int							code;
				
				if ( 0 > prefix )
				{
					prefix					= value;
					continue;
				}
				
				int							key				= ( prefix << 8 ) | value;
				
				if ( table.TryGetValue( key, out code ) )
				{
					prefix					= code;
					continue;
				}
				
				put( prefix );
				table[ key ]				= nextCode;
				prefix						= value;
				added();
			}
			
			if ( 0 <= prefix )
			{
				put( prefix );
				added();
			}
			
			put( EndCode );
			
			if ( 0 < buffered )
			{
				output.WriteByte( (byte) ( buffer << ( 8 - buffered ) ) );
			}
			
			return ( output.ToArray() );
		}
		
		/// ============================================================
		/// <summary>
		/// WriteTiff -- Writes a little-endian baseline TIFF file of one RGB image made
		/// of LZW-compressed strips: the header, the strips, the values too long for
		/// the directory, then the directory.
		/// </summary>
		// -------------------------------------------------------------
		private static void WriteTiff ( BinaryWriter writer, int width, int height, int rowsPerStrip, byte[][] strips, float dpiX, float dpiY )
		{
			List<uint>		offsets			= new List<uint>();
			
			writer.Write( (byte) 'I' );
			writer.Write( (byte) 'I' );
			writer.Write( (ushort) 42 );
			writer.Write( (uint) 0 );
			
			foreach ( byte[] strip in strips )
			{
				offsets.Add( (uint) writer.BaseStream.Position );
				writer.Write( strip );
				
				if ( 0 != ( writer.BaseStream.Position & 1 ) )
				{
					writer.Write( (byte) 0 );
				}
			}
			
			uint			bitsOffset		= (uint) writer.BaseStream.Position;
			
			writer.Write( (ushort) 8 );
			writer.Write( (ushort) 8 );
			writer.Write( (ushort) 8 );
			
			uint			xOffset			= (uint) writer.BaseStream.Position;
			
			writer.Write( (uint) Math.Round( dpiX * 100F ) );
			writer.Write( (uint) 100 );
			
			uint			yOffset			= (uint) writer.BaseStream.Position;
			
			writer.Write( (uint) Math.Round( dpiY * 100F ) );
			writer.Write( (uint) 100 );
			
			uint			offsetsOffset	= (uint) writer.BaseStream.Position;
			
			foreach ( uint offset in offsets )
			{
				writer.Write( offset );
			}
			
			uint			countsOffset	= (uint) writer.BaseStream.Position;
			
			foreach ( byte[] strip in strips )
			{
				writer.Write( (uint) strip.Length );
			}
			
			uint			directory		= (uint) writer.BaseStream.Position;
			bool			single			= 1 == strips.Length;
			
			// Directory entries in ascending tag order: tag, type (3 short, 4 long, 5
			// rational), count, then the value itself or where it is.
			writer.Write( (ushort) 13 );
			WriteEntry( writer, 256, 4, 1, (uint) width );
			WriteEntry( writer, 257, 4, 1, (uint) height );
			WriteEntry( writer, 258, 3, 3, bitsOffset );
			WriteEntry( writer, 259, 3, 1, 5 );
			WriteEntry( writer, 262, 3, 1, 2 );
			WriteEntry( writer, 273, 4, (uint) strips.Length, single ? offsets[ 0 ] : offsetsOffset );
			WriteEntry( writer, 277, 3, 1, 3 );
			WriteEntry( writer, 278, 4, 1, (uint) rowsPerStrip );
			WriteEntry( writer, 279, 4, (uint) strips.Length, single ? (uint) strips[ 0 ].Length : countsOffset );
			WriteEntry( writer, 282, 5, 1, xOffset );
			WriteEntry( writer, 283, 5, 1, yOffset );
			WriteEntry( writer, 284, 3, 1, 1 );
			WriteEntry( writer, 296, 3, 1, 2 );
			writer.Write( (uint) 0 );
			
			writer.BaseStream.Position	= 4;
			writer.Write( directory );
			writer.Flush();
		}
		
		/// ============================================================
		/// <summary>
		/// WriteEntry -- Writes one directory entry. A short value sits in the first two
		/// bytes of the value field.
		/// </summary>
		// -------------------------------------------------------------
		private static void WriteEntry ( BinaryWriter writer, ushort tag, ushort type, uint count, uint value )
		{
			writer.Write( tag );
			writer.Write( type );
			writer.Write( count );
			
			if ( 3 == type && 1 == count )
			{
				writer.Write( (ushort) value );
				writer.Write( (ushort) 0 );
			}
			else
			{
				writer.Write( value );
			}
		}
	}
}
