/*
 * Holds the imprinter export settings, restores them from a versioned binary stream, writes them
 * back in the newest layout, and lets the user edit them in a setup dialog. Deserialize builds an
 * instance through the private constructor, which reads a leading version number and then the
 * fields in that version's order. Any exception inside that read falls back to a full set of
 * defaults instead of reaching the caller. Serialize always writes version 5, so its field order
 * must stay in step with case 5 of the reader. The image path passes through TagPath on write and
 * ExpandPathTag on read, which turn special-folder prefixes into tags and back. Setup copies every
 * field into the dialog and copies the values back only when the user accepts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Kofax.Eclipse.Base;
using System.IO;
using CB_ProductInfo;
using GALRANIA.Common;
using Dialog = CB_DigitalImprinter_3._3.Dialogs;

namespace CB_DigitalImprinter
{
	/// ************************************************************************
	/// <summary>
	/// ImprinterSettings -- Structure for the setup parameters of the Digital Imprinter
	/// export connector.  This structure is serializable.
	/// </summary>
	// --------------------------------------------------------------------------
	internal class ImprinterSettings
	{
		/// <summary>
		/// Written as an int from version 2 on; versions 0 and 1 store a boolean instead, which the
		/// reader maps to 1 or 0.
		/// </summary>
		internal int				Selection			= 0;
		/// <summary>
		/// Exchanged with the dialog's SelectSides property; version 0 stores no value for it and
		/// derives it from Selection.
		/// </summary>
		internal int				SelectPages			= 0;
		internal bool				TopEdge				= false;
		internal float				TopEdgeSize;
		internal Color				TopEdgeColor;
		
		internal bool				BottomEdge			= false;
		internal float				BottomEdgeSize;
		internal Color				BottomEdgeColor;
		
		internal string				Text;
		internal BitmapExt.ImprintLocation TextLocation;
		/// <summary>
		/// Culture name kept with the margin strings; only the version 4 and later layouts store
		/// it.
		/// </summary>
		internal string				CultureInfoName;
		/// <summary>
		/// Margins are kept as strings, not floats; streams older than version 3 held floats, which
		/// the reader turns into invariant-culture text.
		/// </summary>
		internal string				TextTopMargin;
		internal string				TextLeftMargin;
		internal string				TextBottomMargin;
		internal string				TextRightMargin;
		/// <summary>
		/// The fallback font is Arial Narrow, 10 point, regular.
		/// </summary>
		internal Font				TextFont;
		internal Color				TextColor;
		internal bool				Outline;
		internal Color				OutlineColor;
		
		/// <summary>
		/// Expected to begin with a double quote: older layouts wrap the read path in quotes, and
		/// TagPath only matches prefixes that start with one.
		/// </summary>
		internal string				ImageFileName;
		internal BitmapExt.ImprintLocation ImageLocation;
		internal string				ImageTopMargin;
		internal string				ImageLeftMargin;
		internal string				ImageBottomMargin;
		internal string				ImageRightMargin;
		
		/// <summary>
		/// Guid.Empty until read; the fallback block replaces it with a fixed connector Guid.
		/// </summary>
		internal Guid				Connector			= Guid.Empty;
		/// <summary>
		/// Per-connector setting blobs keyed by Guid; handed to the setup dialog and replaced by
		/// the dialog's dictionary when the user accepts.
		/// </summary>
		internal IDictionary<Guid, byte[]> ConnectorSettings = new Dictionary<Guid, byte[]>();

		/// ====================================================================
		/// <summary>
		/// ImprinterSettings
		/// </summary>
		// --------------------------------------------------------------------
		private ImprinterSettings ( string stringId, Stream input )
		{
			// The deserializer is created outside the try, so a failure here reaches the caller
			// instead of producing defaults; it is disposed once reading or the fallback has
			// finished.
			using ( Deserializer deserializer = new Deserializer( input ) )
			{
				try
				{
					// Assigned before the version is read, and the fallback block never resets it,
					// so a failed read keeps the current culture unless a version 4 or 5 stream
					// had already replaced it.
					CultureInfoName			= Thread.CurrentThread.CurrentCulture.Name;

					// The leading int selects the field layout; each case must consume values in
					// exactly the order they were written, since the stream carries no field
					// names.
					switch ( deserializer.ReadInt32() )
					{
						case 0:							
							// Version 0 stores only a boolean for the selection; true maps to 1
							// and false to 0.
							Selection			= deserializer.ReadBoolean() ? 1 : 0;
							// With no stored page selection, it follows the selection: Selection 1
							// gives SelectPages 1, and 0 gives 0.
							SelectPages			= ( 1 == Selection ) ? 1 : 0;
							TopEdge				= deserializer.ReadBoolean();
							TopEdgeSize			= deserializer.ReadSingle();
							TopEdgeColor		= deserializer.ReadColor();
							BottomEdge			= deserializer.ReadBoolean();
							BottomEdgeSize		= deserializer.ReadSingle();
							BottomEdgeColor		= deserializer.ReadColor();							
							Text				= deserializer.ReadString();
							TextLocation		= (BitmapExt.ImprintLocation) deserializer.ReadInt32();
							// Version 0 stored margins as floats; they become invariant-culture
							// strings, so 0.5f turns into "0.5" whatever decimal separator the
							// current culture uses.
							TextTopMargin		= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							TextLeftMargin		= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							TextBottomMargin	= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							TextRightMargin		= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							TextFont			= deserializer.ReadFont();
							TextColor			= deserializer.ReadColor();
							Outline				= deserializer.ReadBoolean();
							OutlineColor		= deserializer.ReadColor();
							// Wrapped in double quotes, the form TagPath expects when the settings
							// are written back.
							ImageFileName		= "\"" + deserializer.ReadPath() + "\"";
							ImageLocation		= (BitmapExt.ImprintLocation) deserializer.ReadInt32();
							ImageTopMargin		= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							ImageLeftMargin		= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							ImageBottomMargin	= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							ImageRightMargin	= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							Connector			= deserializer.ReadGuid();
							ConnectorSettings	= deserializer.ReadConnectorSettings();
							break;
						
						case 1:							
							Selection			= deserializer.ReadBoolean() ? 1 : 0;
							// Version 1 adds a stored page-selection int, while the selection
							// itself is still a boolean.
							SelectPages			= deserializer.ReadInt32();
							TopEdge				= deserializer.ReadBoolean();
							TopEdgeSize			= deserializer.ReadSingle();
							TopEdgeColor		= deserializer.ReadColor();
							BottomEdge			= deserializer.ReadBoolean();
							BottomEdgeSize		= deserializer.ReadSingle();
							BottomEdgeColor		= deserializer.ReadColor();							
							Text				= deserializer.ReadString();
							TextLocation		= (BitmapExt.ImprintLocation) deserializer.ReadInt32();
							TextTopMargin		= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							TextLeftMargin		= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							TextBottomMargin	= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							TextRightMargin		= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							TextFont			= deserializer.ReadFont();
							TextColor			= deserializer.ReadColor();
							Outline				= deserializer.ReadBoolean();
							OutlineColor		= deserializer.ReadColor();
							ImageFileName		= "\"" + deserializer.ReadPath() + "\"";
							ImageLocation		= (BitmapExt.ImprintLocation) deserializer.ReadInt32();
							ImageTopMargin		= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							ImageLeftMargin		= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							ImageBottomMargin	= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							ImageRightMargin	= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							Connector			= deserializer.ReadGuid();
							ConnectorSettings	= deserializer.ReadConnectorSettings();
							break;
						
						case 2:							
							// From version 2 on, the selection is a stored int, so values other
							// than 0 and 1 survive a round trip.
							Selection			= deserializer.ReadInt32();
							SelectPages			= deserializer.ReadInt32();
							TopEdge				= deserializer.ReadBoolean();
							TopEdgeSize			= deserializer.ReadSingle();
							TopEdgeColor		= deserializer.ReadColor();
							BottomEdge			= deserializer.ReadBoolean();
							BottomEdgeSize		= deserializer.ReadSingle();
							BottomEdgeColor		= deserializer.ReadColor();							
							Text				= deserializer.ReadString();
							TextLocation		= (BitmapExt.ImprintLocation) deserializer.ReadInt32();
							TextTopMargin		= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							TextLeftMargin		= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							TextBottomMargin	= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							TextRightMargin		= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							TextFont			= deserializer.ReadFont();
							TextColor			= deserializer.ReadColor();
							Outline				= deserializer.ReadBoolean();
							OutlineColor		= deserializer.ReadColor();
							ImageFileName		= "\"" + deserializer.ReadPath() + "\"";
							ImageLocation		= (BitmapExt.ImprintLocation) deserializer.ReadInt32();
							ImageTopMargin		= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							ImageLeftMargin		= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							ImageBottomMargin	= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							ImageRightMargin	= Convert.ToString( deserializer.ReadSingle(), System.Globalization.CultureInfo.InvariantCulture );
							Connector			= deserializer.ReadGuid();
							ConnectorSettings	= deserializer.ReadConnectorSettings();
							break;
						
						case 3:							
							Selection			= deserializer.ReadInt32();
							SelectPages			= deserializer.ReadInt32();
							TopEdge				= deserializer.ReadBoolean();
							TopEdgeSize			= deserializer.ReadSingle();
							TopEdgeColor		= deserializer.ReadColor();
							BottomEdge			= deserializer.ReadBoolean();
							BottomEdgeSize		= deserializer.ReadSingle();
							BottomEdgeColor		= deserializer.ReadColor();							
							Text				= deserializer.ReadString();
							TextLocation		= (BitmapExt.ImprintLocation) deserializer.ReadInt32();
							// Version 3 stores margins as strings, which are read back unchanged.
							TextTopMargin		= deserializer.ReadString();
							TextLeftMargin		= deserializer.ReadString();
							TextBottomMargin	= deserializer.ReadString();
							TextRightMargin		= deserializer.ReadString();
							TextFont			= deserializer.ReadFont();
							TextColor			= deserializer.ReadColor();
							Outline				= deserializer.ReadBoolean();
							OutlineColor		= deserializer.ReadColor();
							ImageFileName		= "\"" + deserializer.ReadPath() + "\"";
							ImageLocation		= (BitmapExt.ImprintLocation) deserializer.ReadInt32();
							ImageTopMargin		= deserializer.ReadString();
							ImageLeftMargin		= deserializer.ReadString();
							ImageBottomMargin	= deserializer.ReadString();
							ImageRightMargin	= deserializer.ReadString();
							Connector			= deserializer.ReadGuid();
							ConnectorSettings	= deserializer.ReadConnectorSettings();
							break;
						
						case 4:							
							Selection			= deserializer.ReadInt32();
							SelectPages			= deserializer.ReadInt32();
							TopEdge				= deserializer.ReadBoolean();
							TopEdgeSize			= deserializer.ReadSingle();
							TopEdgeColor		= deserializer.ReadColor();
							BottomEdge			= deserializer.ReadBoolean();
							BottomEdgeSize		= deserializer.ReadSingle();
							BottomEdgeColor		= deserializer.ReadColor();							
							Text				= deserializer.ReadString();
							TextLocation		= (BitmapExt.ImprintLocation) deserializer.ReadInt32();
							// Version 4 adds the culture name right after the text location,
							// overwriting the value set before the switch.
							CultureInfoName		= deserializer.ReadString();
							TextTopMargin		= deserializer.ReadString();
							TextLeftMargin		= deserializer.ReadString();
							TextBottomMargin	= deserializer.ReadString();
							TextRightMargin		= deserializer.ReadString();
							TextFont			= deserializer.ReadFont();
							TextColor			= deserializer.ReadColor();
							Outline				= deserializer.ReadBoolean();
							OutlineColor		= deserializer.ReadColor();
							ImageFileName		= "\"" + deserializer.ReadPath() + "\"";
							ImageLocation		= (BitmapExt.ImprintLocation) deserializer.ReadInt32();
							ImageTopMargin		= deserializer.ReadString();
							ImageLeftMargin		= deserializer.ReadString();
							ImageBottomMargin	= deserializer.ReadString();
							ImageRightMargin	= deserializer.ReadString();
							Connector			= deserializer.ReadGuid();
							ConnectorSettings	= deserializer.ReadConnectorSettings();
							break;

						case 5:							
							Selection			= deserializer.ReadInt32();
							SelectPages			= deserializer.ReadInt32();
							TopEdge				= deserializer.ReadBoolean();
							TopEdgeSize			= deserializer.ReadSingle();
							TopEdgeColor		= deserializer.ReadColor();
							BottomEdge			= deserializer.ReadBoolean();
							BottomEdgeSize		= deserializer.ReadSingle();
							BottomEdgeColor		= deserializer.ReadColor();							
							Text				= deserializer.ReadString();
							TextLocation		= (BitmapExt.ImprintLocation) deserializer.ReadInt32();
							CultureInfoName		= deserializer.ReadString();
							TextTopMargin		= deserializer.ReadString();
							TextLeftMargin		= deserializer.ReadString();
							TextBottomMargin	= deserializer.ReadString();
							TextRightMargin		= deserializer.ReadString();
							TextFont			= deserializer.ReadFont();
							TextColor			= deserializer.ReadColor();
							Outline				= deserializer.ReadBoolean();
							OutlineColor		= deserializer.ReadColor();
							// Version 5 stores the image path as a tagged string; ExpandPathTag
							// restores the special-folder path, and an unknown tag throws, which
							// sends the whole read into the default block below.
							ImageFileName		= ExpandPathTag( deserializer.ReadString() );
							ImageLocation		= (BitmapExt.ImprintLocation) deserializer.ReadInt32();
							ImageTopMargin		= deserializer.ReadString();
							ImageLeftMargin		= deserializer.ReadString();
							ImageBottomMargin	= deserializer.ReadString();
							ImageRightMargin	= deserializer.ReadString();
							Connector			= deserializer.ReadGuid();
							ConnectorSettings	= deserializer.ReadConnectorSettings();
							break;
						
						default:
							// Thrown inside the try, so an unknown version is caught below and
							// yields default settings rather than an error for the caller.
							throw new Exception( stringId + ": Deserialization: Unexpected version." );
					}
				}
				catch ( Exception )
				{
					// Any exception during reading lands here; every field except CultureInfoName
					// is reset, so values read before the failure do not leak into the result.
					Selection			= 0;
					SelectPages			= 0;
					TopEdge				= false;
					// Opaque white edge colours; the text defaults to opaque black with an opaque
					// white outline.
					TopEdgeColor		= Color.FromArgb( 255, 255, 255, 255 );
					BottomEdge			= false;
					BottomEdgeColor		= Color.FromArgb( 255, 255, 255, 255 );
					Text				= "<DocImageNumber>";
					TextLocation		= BitmapExt.ImprintLocation.BottomCenter;
					TextFont			= new Font( "Arial Narrow", 10, FontStyle.Regular );
					TextColor			= Color.FromArgb( 255, 0, 0, 0 );
					Outline				= true;
					OutlineColor		= Color.FromArgb( 255, 255, 255, 255 );
					// Empty, unlike paths read from a stream, which carry surrounding quotes.
					ImageFileName		= string.Empty;
					ImageLocation		= BitmapExt.ImprintLocation.BottomCenter;
					
					// Edge sizes and margins depend on whether the current region uses the metric
					// system: 0.7 and 0.2 when it does, 0.762 and 0.254 otherwise.
					if ( System.Globalization.RegionInfo.CurrentRegion.IsMetric )
					{
						TopEdgeSize			= 0.7F;
						BottomEdgeSize		= 0.7F;
						// Like the margins above, these defaults are invariant-culture strings,
						// since the export reads a literal margin with the invariant culture.
						TextTopMargin		= 0.2F.ToString( System.Globalization.CultureInfo.InvariantCulture );
						TextLeftMargin		= 0.2F.ToString( System.Globalization.CultureInfo.InvariantCulture );
						TextBottomMargin	= 0.2F.ToString( System.Globalization.CultureInfo.InvariantCulture );
						TextRightMargin		= 0.2F.ToString( System.Globalization.CultureInfo.InvariantCulture );
						ImageTopMargin		= 0.2F.ToString( System.Globalization.CultureInfo.InvariantCulture );
						ImageLeftMargin		= 0.2F.ToString( System.Globalization.CultureInfo.InvariantCulture );
						ImageBottomMargin	= 0.2F.ToString( System.Globalization.CultureInfo.InvariantCulture );
						ImageRightMargin	= 0.2F.ToString( System.Globalization.CultureInfo.InvariantCulture );
					}
					else
					{
						TopEdgeSize			= 0.762F;
						BottomEdgeSize		= 0.762F;
						TextTopMargin		= 0.254F.ToString( System.Globalization.CultureInfo.InvariantCulture );
						TextLeftMargin		= 0.254F.ToString( System.Globalization.CultureInfo.InvariantCulture );
						TextBottomMargin	= 0.254F.ToString( System.Globalization.CultureInfo.InvariantCulture );
						TextRightMargin		= 0.254F.ToString( System.Globalization.CultureInfo.InvariantCulture );
						ImageTopMargin		= 0.254F.ToString( System.Globalization.CultureInfo.InvariantCulture );
						ImageLeftMargin		= 0.254F.ToString( System.Globalization.CultureInfo.InvariantCulture );
						ImageBottomMargin	= 0.254F.ToString( System.Globalization.CultureInfo.InvariantCulture );
						ImageRightMargin	= 0.254F.ToString( System.Globalization.CultureInfo.InvariantCulture );
					}
					
					// A fixed connector Guid replaces Guid.Empty, and the connector settings start
					// as an empty dictionary.
					Connector				= new Guid( "{9AC3FD0C-5753-42fc-907A-587948AC9585}" );
					ConnectorSettings		= new Dictionary<Guid, byte[]>();
				}
			}
		}
		
		/// ====================================================================
		/// <summary>
		/// Deserialize
		/// </summary>
		// --------------------------------------------------------------------
		internal static ImprinterSettings Deserialize ( string stringId, Stream input )
		{
			// All versioned reading and the fallback to defaults happen in the private
			// constructor; this method only exposes it.
			return ( new ImprinterSettings( stringId, input ) );
		}
		
		/// ====================================================================
		/// <summary>
		/// Serialize
		/// </summary>
		// --------------------------------------------------------------------
		internal void Serialize ( string stringId, Stream output )
		{
			using ( Serializer serializer = new Serializer( output ) )
			{
				// Always writes the version 5 layout; the writes below must match case 5 in the
				// constructor field for field, or the reader misaligns every later value.
				serializer.Write( 5 );
				serializer.Write( Selection );
				serializer.Write( SelectPages );
				serializer.Write( TopEdge );
				serializer.Write( TopEdgeSize ); 
				serializer.Write( TopEdgeColor ); 
				serializer.Write( BottomEdge );
				serializer.Write( BottomEdgeSize ); 
				serializer.Write( BottomEdgeColor ); 
				serializer.Write( Text );
				serializer.Write( (int) TextLocation );
				// The culture name goes between the text location and the text margins, the
				// position that version 4 and 5 readers expect.
				serializer.Write( CultureInfoName );
				serializer.Write( TextTopMargin );
				serializer.Write( TextLeftMargin );
				serializer.Write( TextBottomMargin );
				serializer.Write( TextRightMargin );
				serializer.Write( TextFont );
				serializer.Write( TextColor ); 
				serializer.Write( Outline );
				serializer.Write( OutlineColor ); 
				// The image path is written with any special-folder prefix replaced by a tag,
				// which case 5 expands again on reading.
				serializer.Write( TagPath( ImageFileName ) );
				serializer.Write( (int) ImageLocation );
				serializer.Write( ImageTopMargin );
				serializer.Write( ImageLeftMargin );
				serializer.Write( ImageBottomMargin );
				serializer.Write( ImageRightMargin );
				serializer.Write( Connector );
				serializer.WriteConnectorSettings( ConnectorSettings );
			}
		}

		/// ************************************************************************
		/// <summary>
		/// TagPath -- Tags a path by replacing special folder paths with special tags.
		/// </summary>
		/// <returns>
		///  If no replacement is possible, the path string is returned as given.
		///  Otherwise, the path string is returned with special-folder path replaced.
		/// </returns>
		// --------------------------------------------------------------------------
		static private string TagPath ( string path )
		{
			string							expand;
			// Only these three folders are tagged on write, while ExpandPathTag accepts a tag for
			// any SpecialFolder name.
			Environment.SpecialFolder[]		specials			= { Environment.SpecialFolder.CommonApplicationData,
																	Environment.SpecialFolder.DesktopDirectory,
																	Environment.SpecialFolder.Personal };

			foreach ( Environment.SpecialFolder special in specials )
			{
				// The prefix includes the opening quote, matching the quoted form in which
				// ImageFileName is stored.
				expand							= "\"" + Environment.GetFolderPath( special );

				// Compares only the first expand.Length characters, ignoring case, so the path
				// must begin with the quoted folder path; the first folder in the list that
				// matches wins.
				if ( string.Compare( expand, 0, path, 0, expand.Length, true ) == 0 )
				{
					// Example: with a desktop folder of C:\Desk, the quoted path
					// "C:\Desk\logo.png" becomes "%DesktopDirectory%\logo.png", keeping the
					// closing quote from the original.
					return ( string.Format( "\"%{0}%", special ) + path.Substring( expand.Length ) );
				}
			}

			// Paths outside the three folders, including an empty path, are stored as given.
			return ( path );
		}
		
		/// ====================================================================
		/// <summary>
		/// ExpandPathTag
		/// </summary>
		// --------------------------------------------------------------------
		internal static string ExpandPathTag ( string taggedPath )
		{
			string expand;
			
			// Only a string starting with a double quote followed by a percent sign is treated as
			// tagged; anything else, including an empty string, is returned unchanged.
			if ( 0 < taggedPath.Length && '"' == taggedPath[ 0 ] && '%' == taggedPath[ 1 ] )
			{
				// Tries every SpecialFolder name, so tags written by TagPath and any other valid
				// folder name both expand.
				foreach ( Environment.SpecialFolder special in Enum.GetValues( typeof( Environment.SpecialFolder ) ) )
				{
					expand	= string.Format( "\"%{0}%", special );

					if ( string.Compare( expand, 0, taggedPath, 0, expand.Length, true ) == 0 )
					{
						// The tag is replaced by the quoted folder path and the rest of the
						// string, including its closing quote, is kept; in the TagPath example,
						// "%DesktopDirectory%\logo.png" turns back into "C:\Desk\logo.png".
						return ( "\"" + Environment.GetFolderPath( special ) + taggedPath.Substring( expand.Length ) );
					}
				}
				
				// A tagged string that names no known folder throws; when this is called from the
				// constructor, the exception is caught and the settings fall back to defaults.
				throw new Exception( string.Format( "Unexpected path tag: {0}", taggedPath ) );
			}
			
			return ( taggedPath );
		}

		/// ************************************************************************
		/// <summary>
		/// Setup -- Invokes the export connector setup dialog for settings changes.
		/// </summary>
		// --------------------------------------------------------------------------
		internal void Setup ( string stringId, IList<IExporter> exporters, IJob job, IDictionary<string, string> releaseData, IApplication licenseData )
		{
			// Creates the connector settings instance from the license serial number and level,
			// before the Save call below uses ExportConnectorSettings.Instance.
			ExportConnectorSettings.CreateInstance( stringId, licenseData.SerialNumber, licenseData.LicenseLevel );

			// Initialize and save connector settings.

			ExportConnectorSettings.Instance.Save();
			
			// Invoke the settings dialog and save changed settings in response to the OK button.

			Dialog.SetupDialog	dialog			= new Dialog.SetupDialog( exporters, job, releaseData, licenseData, ConnectorSettings );
			
			// Every setting is copied into the dialog so that it opens with the current values;
			// SelectPages goes to the dialog's SelectSides property.
			dialog.Selection					= Selection;
			dialog.SelectSides					= SelectPages;
			dialog.TopEdge						= TopEdge;
			dialog.TopEdgeSize					= TopEdgeSize; 
			dialog.TopEdgeColor					= TopEdgeColor;
			dialog.BottomEdge					= BottomEdge; 
			dialog.BottomEdgeSize				= BottomEdgeSize; 
			dialog.BottomEdgeColor				= BottomEdgeColor; 
			dialog.ImprintText					= Text;
			dialog.TextLocation					= TextLocation;
			dialog.TextTopMargin				= TextTopMargin; 
			dialog.TextLeftMargin				= TextLeftMargin; 
			dialog.TextBottomMargin				= TextBottomMargin; 
			dialog.TextRightMargin				= TextRightMargin; 
			dialog.TextFont						= TextFont; 
			dialog.TextColor					= TextColor; 
			dialog.Outline						= Outline; 
			dialog.OutlineColor					= OutlineColor; 
			dialog.ImageFileName				= ImageFileName;
			dialog.ImageLocation				= ImageLocation; 
			dialog.ImageTopMargin				= ImageTopMargin; 
			dialog.ImageLeftMargin				= ImageLeftMargin; 
			dialog.ImageBottomMargin			= ImageBottomMargin; 
			dialog.ImageRightMargin				= ImageRightMargin;
			dialog.Connector					= Connector;				

			// Fields are updated only on OK; cancelling leaves this object exactly as it was.
			if ( DialogResult.OK == dialog.ShowDialog() )
			{
				Selection						= dialog.Selection;
				SelectPages						= dialog.SelectSides;
				TopEdge							= dialog.TopEdge;
				TopEdgeSize						= dialog.TopEdgeSize; 
				TopEdgeColor					= dialog.TopEdgeColor;
				BottomEdge						= dialog.BottomEdge; 
				BottomEdgeSize					= dialog.BottomEdgeSize; 
				BottomEdgeColor					= dialog.BottomEdgeColor; 
				Text							= dialog.ImprintText;
				TextLocation					= dialog.TextLocation;
				// The culture name is taken from the current thread when the user accepts, so it
				// is recorded alongside the margin strings the dialog returned.
				CultureInfoName					= Thread.CurrentThread.CurrentCulture.Name;
				TextTopMargin					= dialog.TextTopMargin; 
				TextLeftMargin					= dialog.TextLeftMargin; 
				TextBottomMargin				= dialog.TextBottomMargin; 
				TextRightMargin					= dialog.TextRightMargin; 
				TextFont						= dialog.TextFont; 
				TextColor						= dialog.TextColor; 
				Outline							= dialog.Outline; 
				OutlineColor					= dialog.OutlineColor; 
				ImageFileName					= dialog.ImageFileName;
				ImageLocation					= dialog.ImageLocation; 
				ImageTopMargin					= dialog.ImageTopMargin; 
				ImageLeftMargin					= dialog.ImageLeftMargin; 
				ImageBottomMargin				= dialog.ImageBottomMargin; 
				ImageRightMargin				= dialog.ImageRightMargin;
				Connector						= dialog.Connector;
				// The connector settings dictionary is replaced by the dialog's own, not merged
				// into the existing one.
				ConnectorSettings				= dialog.ConnectorSettings;
			}
			// Reached on both the OK and the cancel path, after any values have been copied out.
			dialog.Dispose();
		}
	}
}
