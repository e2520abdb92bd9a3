using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;

namespace GALRANIA.Common
{
	/// ************************************************************************
	/// <summary>
	/// BitmapExt -- Drawing on page images: the imprint of edges, text and a picture,
	/// and the demonstration stamp. Sizes and margins are given in centimetres and
	/// turned into pixels with the page's own resolution, so an imprint has the same
	/// physical size on pages scanned at any resolution.
	/// </summary>
	// -------------------------------------------------------------------------
	internal static class BitmapExt
	{
		/// ============================================================
		/// <summary>
		/// ImprintLocation -- Where text or a picture is placed inside its margins. The
		/// order is stored in the settings and must not change: the value divided by
		/// three is the row (top, middle, bottom), the remainder the column (left,
		/// center, right).
		/// </summary>
		// -------------------------------------------------------------
		internal enum ImprintLocation
		{
			TopLeft,
			TopCenter,
			TopRight,
			MiddleLeft,
			MiddleCenter,
			MiddleRight,
			BottomLeft,
			BottomCenter,
			BottomRight
		}
		
		/// <summary>
		/// The resolution assumed for an image that states none.
		/// </summary>
		private const float			DefaultDpi			= 96F;
		
		/// <summary>
		/// The word drawn across the pages of a connector that is not activated.
		/// </summary>
		private const string		StampText			= "DEMONSTRATION";
		
		/// ============================================================
		/// <summary>
		/// Imprint -- Returns a new 32 bpp colour image made of the given one, taller by
		/// the chosen edges, with the text and then the picture drawn on it at their
		/// locations inside their margins. The given image is left unchanged, and may be
		/// in any pixel format, 1 bpp included.
		/// </summary>
		/// <param name="bitmap">The page image.</param>
		/// <param name="topEdge">True to add a band above the page.</param>
		/// <param name="topEdgeSize">The height of the top band, in centimetres.</param>
		/// <param name="topEdgeColor">The colour of the top band.</param>
		/// <param name="bottomEdge">True to add a band below the page.</param>
		/// <param name="bottomEdgeSize">The height of the bottom band, in centimetres.</param>
		/// <param name="bottomEdgeColor">The colour of the bottom band.</param>
		/// <param name="text">The text to draw; empty or null draws none.</param>
		/// <param name="textLocation">Where the text goes inside its margins.</param>
		/// <param name="textTopMargin">The text's top margin, in centimetres.</param>
		/// <param name="textLeftMargin">The text's left margin, in centimetres.</param>
		/// <param name="textBottomMargin">The text's bottom margin, in centimetres.</param>
		/// <param name="textRightMargin">The text's right margin, in centimetres.</param>
		/// <param name="textFont">The font; its size is in points on the page.</param>
		/// <param name="textColor">The colour of the text.</param>
		/// <param name="outline">True to ring the text in the outline colour.</param>
		/// <param name="outlineColor">The colour of the ring round the text.</param>
		/// <param name="imageFileName">The picture file to draw; empty, null or a missing file draws none.</param>
		/// <param name="imageLocation">Where the picture goes inside its margins.</param>
		/// <param name="imageTopMargin">The picture's top margin, in centimetres.</param>
		/// <param name="imageLeftMargin">The picture's left margin, in centimetres.</param>
		/// <param name="imageBottomMargin">The picture's bottom margin, in centimetres.</param>
		/// <param name="imageRightMargin">The picture's right margin, in centimetres.</param>
		/// <returns>The new image, with the resolution of the given one.</returns>
		// -------------------------------------------------------------
		internal static Bitmap Imprint ( Bitmap bitmap,
										bool topEdge, float topEdgeSize, Color topEdgeColor,
										bool bottomEdge, float bottomEdgeSize, Color bottomEdgeColor,
										string text, ImprintLocation textLocation,
										float textTopMargin, float textLeftMargin, float textBottomMargin, float textRightMargin,
										Font textFont, Color textColor, bool outline, Color outlineColor,
										string imageFileName, ImprintLocation imageLocation,
										float imageTopMargin, float imageLeftMargin, float imageBottomMargin, float imageRightMargin )
		{
			if ( null == bitmap )
			{
				throw new ArgumentNullException( "bitmap" );
			}
			
			float		dpiX		= Dpi( bitmap.HorizontalResolution );
			float		dpiY		= Dpi( bitmap.VerticalResolution );
			int			top			= topEdge ? Pixels( topEdgeSize, dpiY ) : 0;
			int			bottom		= bottomEdge ? Pixels( bottomEdgeSize, dpiY ) : 0;
			Bitmap		canvas		= NewCanvas( bitmap, top, bottom );
			
			try
			{
				using ( Graphics graphics = Graphics.FromImage( canvas ) )
				{
					if ( 0 < top )
					{
						using ( SolidBrush brush = new SolidBrush( topEdgeColor ) )
						{
							graphics.FillRectangle( brush, 0, 0, canvas.Width, top );
						}
					}
					
					if ( 0 < bottom )
					{
						using ( SolidBrush brush = new SolidBrush( bottomEdgeColor ) )
						{
							graphics.FillRectangle( brush, 0, canvas.Height - bottom, canvas.Width, bottom );
						}
					}
					
					graphics.SmoothingMode			= SmoothingMode.AntiAlias;
					graphics.InterpolationMode		= InterpolationMode.HighQualityBicubic;
					graphics.PixelOffsetMode		= PixelOffsetMode.HighQuality;
					
					// The margins are measured from the edges of the whole new image, bands
					// included, so text can sit in a band.
					if ( !string.IsNullOrEmpty( text ) && null != textFont )
					{
						RectangleF	area	= Area( canvas, dpiX, dpiY, textTopMargin, textLeftMargin, textBottomMargin, textRightMargin );
						
						DrawText( graphics, text, textFont, textColor, outline, outlineColor, area, textLocation, dpiX, dpiY );
					}
					
					if ( !string.IsNullOrEmpty( imageFileName ) && File.Exists( imageFileName ) )
					{
						RectangleF	area	= Area( canvas, dpiX, dpiY, imageTopMargin, imageLeftMargin, imageBottomMargin, imageRightMargin );
						
						DrawPicture( graphics, imageFileName, area, imageLocation, dpiX, dpiY );
					}
				}
			}
			catch
			{
				canvas.Dispose();
				throw;
			}
			
			return ( canvas );
		}
		
		/// ============================================================
		/// <summary>
		/// Stamp -- Draws the word DEMONSTRATION large and half transparent in red
		/// across the image, from its bottom left to its top right corner. An image in
		/// a format that cannot be drawn on, such as 1 bpp, is first copied to a new
		/// 32 bpp colour image; otherwise the given image itself is drawn on.
		/// </summary>
		/// <returns>The stamped image: the given one, or its new colour copy.</returns>
		// -------------------------------------------------------------
		internal static Bitmap Stamp ( Bitmap bitmap )
		{
			if ( null == bitmap )
			{
				throw new ArgumentNullException( "bitmap" );
			}
			
			Bitmap		result		= CanDrawOn( bitmap ) ? bitmap : NewCanvas( bitmap, 0, 0 );
			
			using ( Graphics graphics = Graphics.FromImage( result ) )
			{
				using ( GraphicsPath path = new GraphicsPath() )
				{
					using ( FontFamily family = new FontFamily( GenericFontFamilies.SansSerif ) )
					{
						using ( StringFormat format = new StringFormat( StringFormat.GenericTypographic ) )
						{
							path.AddString( StampText, family, (int) FontStyle.Bold, 100F, PointF.Empty, format );
						}
					}
					
					RectangleF	bounds		= path.GetBounds();
					
					if ( 0F >= bounds.Width || 0F >= bounds.Height )
					{
						return ( result );
					}
					
					// The word is centred on the image and turned along its rising diagonal, and
					// spans four fifths of that diagonal.
					double		diagonal	= Math.Sqrt( (double) result.Width * result.Width + (double) result.Height * result.Height );
					float		angle		= (float) ( Math.Atan2( result.Height, result.Width ) * 180.0 / Math.PI );
					float		scale		= (float) ( 0.8 * diagonal / bounds.Width );
					
					using ( Matrix matrix = new Matrix() )
					{
						matrix.Translate( -( bounds.X + bounds.Width / 2F ), -( bounds.Y + bounds.Height / 2F ), MatrixOrder.Append );
						matrix.Scale( scale, scale, MatrixOrder.Append );
						matrix.Rotate( -angle, MatrixOrder.Append );
						matrix.Translate( result.Width / 2F, result.Height / 2F, MatrixOrder.Append );
						path.Transform( matrix );
					}
					
					graphics.SmoothingMode		= SmoothingMode.AntiAlias;
					
					using ( SolidBrush brush = new SolidBrush( Color.FromArgb( 96, 255, 0, 0 ) ) )
					{
						graphics.FillPath( brush, path );
					}
					
					using ( Pen pen = new Pen( Color.FromArgb( 160, 255, 0, 0 ), Math.Max( 1F, scale * 2F ) ) )
					{
						graphics.DrawPath( pen, path );
					}
				}
			}
			
			return ( result );
		}
		
		/// ============================================================
		/// <summary>
		/// DrawText -- Draws text so that its visible shape, ring included, lies at its
		/// location inside the area.
		/// </summary>
		// -------------------------------------------------------------
		private static void DrawText ( Graphics graphics, string text, Font font, Color color, bool outline, Color outlineColor,
									   RectangleF area, ImprintLocation location, float dpiX, float dpiY )
		{
			// The font size is in points on the page: a 10 point font is 10/72 inch high
			// whatever the page's resolution.
			float		emSize		= font.SizeInPoints / 72F * dpiY;
			float		penWidth	= outline ? Math.Max( 2F, emSize / 8F ) : 0F;
			
			using ( GraphicsPath path = new GraphicsPath() )
			{
				using ( StringFormat format = new StringFormat( StringFormat.GenericTypographic ) )
				{
					path.AddString( text, font.FontFamily, (int) font.Style, emSize, PointF.Empty, format );
				}
				
				// Pages whose horizontal and vertical resolutions differ get the text widened
				// or narrowed, so it keeps its shape on paper.
				if ( dpiX != dpiY )
				{
					using ( Matrix matrix = new Matrix() )
					{
						matrix.Scale( dpiX / dpiY, 1F );
						path.Transform( matrix );
					}
				}
				
				RectangleF	bounds		= path.GetBounds();
				
				// Text of nothing but spaces has no shape to draw.
				if ( 0F >= bounds.Width && 0F >= bounds.Height )
				{
					return;
				}
				
				bounds.Inflate( penWidth / 2F, penWidth / 2F );
				
				PointF		at			= Place( area, bounds.Size, location );
				
				using ( Matrix matrix = new Matrix() )
				{
					matrix.Translate( at.X - bounds.X, at.Y - bounds.Y );
					path.Transform( matrix );
				}
				
				// The ring is the outer half of a wide pen drawn along the letters' outlines;
				// the letters filled on top cover its inner half.
				if ( outline )
				{
					using ( Pen pen = new Pen( outlineColor, penWidth ) )
					{
						pen.LineJoin				= LineJoin.Round;
						graphics.DrawPath( pen, path );
					}
				}
				
				using ( SolidBrush brush = new SolidBrush( color ) )
				{
					graphics.FillPath( brush, path );
				}
			}
		}
		
		/// ============================================================
		/// <summary>
		/// DrawPicture -- Draws a picture file at its own physical size, from its own
		/// resolution, at its location inside the area. The file is not kept open.
		/// </summary>
		// -------------------------------------------------------------
		private static void DrawPicture ( Graphics graphics, string fileName, RectangleF area, ImprintLocation location, float dpiX, float dpiY )
		{
			// A file that is not a picture throws here, and the page fails rather than being
			// exported without the picture it was set up with.
			using ( MemoryStream stream = new MemoryStream( File.ReadAllBytes( fileName ) ) )
			{
				using ( Image picture = Image.FromStream( stream ) )
				{
					SizeF	size	= new SizeF( picture.Width / Dpi( picture.HorizontalResolution ) * dpiX,
												 picture.Height / Dpi( picture.VerticalResolution ) * dpiY );
					PointF	at		= Place( area, size, location );
					
					graphics.DrawImage( picture, new RectangleF( at, size ) );
				}
			}
		}
		
		/// ============================================================
		/// <summary>
		/// NewCanvas -- Returns a new 32 bpp colour image with the resolution of the
		/// given one, taller by the top and bottom pixel counts, with the given image
		/// drawn pixel for pixel below the top band, on white.
		/// </summary>
		// -------------------------------------------------------------
		private static Bitmap NewCanvas ( Bitmap bitmap, int top, int bottom )
		{
			Bitmap		canvas		= new Bitmap( bitmap.Width, bitmap.Height + top + bottom, PixelFormat.Format32bppArgb );
			
			try
			{
				canvas.SetResolution( Dpi( bitmap.HorizontalResolution ), Dpi( bitmap.VerticalResolution ) );
				
				using ( Graphics graphics = Graphics.FromImage( canvas ) )
				{
					graphics.Clear( Color.White );
					graphics.InterpolationMode		= InterpolationMode.NearestNeighbor;
					graphics.PixelOffsetMode		= PixelOffsetMode.Half;
					// Source and target rectangles in pixels, so the two resolutions cannot scale
					// the copy.
					graphics.DrawImage( bitmap,
										new Rectangle( 0, top, bitmap.Width, bitmap.Height ),
										new Rectangle( 0, 0, bitmap.Width, bitmap.Height ),
										GraphicsUnit.Pixel );
				}
			}
			catch
			{
				canvas.Dispose();
				throw;
			}
			
			return ( canvas );
		}
		
		/// ============================================================
		/// <summary>
		/// CanDrawOn -- True when Graphics.FromImage accepts the image's pixel format.
		/// It refuses indexed formats, such as 1 bpp black and white, and a few others.
		/// </summary>
		// -------------------------------------------------------------
		private static bool CanDrawOn ( Bitmap bitmap )
		{
			PixelFormat		format		= bitmap.PixelFormat;
			
			return ( 0 == ( format & PixelFormat.Indexed ) &&
					 PixelFormat.Format16bppGrayScale != format &&
					 PixelFormat.Format16bppArgb1555 != format &&
					 PixelFormat.Undefined != format );
		}
		
		/// ============================================================
		/// <summary>
		/// Area -- The part of the image inside the given margins, in pixels. Margins
		/// are in centimetres.
		/// </summary>
		// -------------------------------------------------------------
		private static RectangleF Area ( Bitmap canvas, float dpiX, float dpiY, float topMargin, float leftMargin, float bottomMargin, float rightMargin )
		{
			float		left		= leftMargin / 2.54F * dpiX;
			float		top			= topMargin / 2.54F * dpiY;
			float		right		= canvas.Width - rightMargin / 2.54F * dpiX;
			float		bottom		= canvas.Height - bottomMargin / 2.54F * dpiY;
			
			return ( new RectangleF( left, top, right - left, bottom - top ) );
		}
		
		/// ============================================================
		/// <summary>
		/// Place -- The top left corner of a shape of the given size at a location in
		/// the area. A shape larger than the area overflows it on the side away from
		/// its location, or on both sides when centred.
		/// </summary>
		// -------------------------------------------------------------
		private static PointF Place ( RectangleF area, SizeF size, ImprintLocation location )
		{
			int			column		= (int) location % 3;
			int			row			= (int) location / 3;
			float		x			= ( 0 == column ) ? area.Left : ( 1 == column ) ? area.Left + ( area.Width - size.Width ) / 2F : area.Right - size.Width;
			float		y			= ( 0 == row ) ? area.Top : ( 1 == row ) ? area.Top + ( area.Height - size.Height ) / 2F : area.Bottom - size.Height;
			
			return ( new PointF( x, y ) );
		}
		
		/// ============================================================
		/// <summary>
		/// Pixels -- A length in centimetres as a whole number of pixels at a
		/// resolution. Lengths below zero count as zero.
		/// </summary>
		// -------------------------------------------------------------
		private static int Pixels ( float centimetres, float dpi )
		{
			return ( Math.Max( 0, (int) Math.Round( centimetres / 2.54F * dpi ) ) );
		}
		
		/// ============================================================
		/// <summary>
		/// Dpi -- A resolution as stated, or 96 dpi where an image states none.
		/// </summary>
		// -------------------------------------------------------------
		internal static float Dpi ( float dpi )
		{
			return ( ( 0F < dpi && !float.IsNaN( dpi ) && !float.IsInfinity( dpi ) ) ? dpi : DefaultDpi );
		}
	}
}
