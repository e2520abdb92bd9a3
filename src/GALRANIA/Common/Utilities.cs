using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using Kofax.Eclipse.Base;

namespace GALRANIA.Common
{
	/// ************************************************************************
	/// <summary>
	/// Utilities -- Helpers shared by the export connectors: the host's
	/// version, files and connectors, batch counts and unit conversions.
	/// </summary>
	// -------------------------------------------------------------------------
	internal static class Utilities
	{
		/// <summary>
		/// The host's files that GetSpecialName names.
		/// </summary>
		internal enum SpecialName
		{
			ExpressAppProfileName,
		}

		/// ============================================================
		/// <summary>
		/// HostFolder -- The folder of the host's API assembly, where the
		/// host keeps its profile and its export connectors (its code base:
		/// a shadow copy is elsewhere).
		/// </summary>
		// -------------------------------------------------------------
		private static string HostFolder
		{
			get { return ( Path.GetDirectoryName( new Uri( typeof( IReleaseScript2 ).Assembly.CodeBase ).LocalPath ) ); }
		}

		/// ============================================================
		/// <summary>
		/// BatchPageCount -- The number of pages of all documents of a batch.
		/// </summary>
		// -------------------------------------------------------------
		internal static int BatchPageCount ( IBatch batch )
		{
			int count = 0;

			for ( int documentNumber = 1; documentNumber <= batch.DocumentCount; documentNumber++ )
			{
				count += batch.GetDocument( documentNumber ).PageCount;
			}

			return ( count );
		}

		/// ============================================================
		/// <summary>
		/// IsExpectedKofaxExpressVersion -- True when the host's API is of
		/// version 3.1 or 3.2.
		/// </summary>
		// -------------------------------------------------------------
		internal static bool IsExpectedKofaxExpressVersion ()
		{
			Version version = typeof( IReleaseScript2 ).Assembly.GetName().Version;

			return ( 3 == version.Major && ( 1 == version.Minor || 2 == version.Minor ) );
		}

		/// ============================================================
		/// <summary>
		/// LicenseLevel -- The host's licence level, empty when it has none.
		/// </summary>
		// -------------------------------------------------------------
		internal static string LicenseLevel ( IApplication application )
		{
			return ( application.LicenseLevel ?? string.Empty );
		}

		/// ============================================================
		/// <summary>
		/// GetSpecialName -- The full path of one of the host's files; name,
		/// when given, replaces the file's usual name.
		/// </summary>
		// -------------------------------------------------------------
		internal static string GetSpecialName ( SpecialName special, string name )
		{
			switch ( special )
			{
				case SpecialName.ExpressAppProfileName:
					return ( Path.Combine( HostFolder, string.IsNullOrEmpty( name ) ? "AppProfile.xml" : name ) );

				default:
					throw new ArgumentOutOfRangeException( "special" );
			}
		}

		/// ============================================================
		/// <summary>
		/// KofaxExpressMainWindow -- The running host's main window: the open
		/// form that has a ThemesManager. Throws when there is none.
		/// </summary>
		// -------------------------------------------------------------
		internal static dynamic KofaxExpressMainWindow ()
		{
			foreach ( Form form in Application.OpenForms )
			{
				if ( null != form.GetType().GetProperty( "ThemesManager" ) )
				{
					return ( form );
				}
			}

			throw new InvalidOperationException( "The host's main window is not open." );
		}

		/// ============================================================
		/// <summary>
		/// SetThemeName -- Applies the host's theme to the dialogs.
		/// </summary>
		// -------------------------------------------------------------
		internal static void SetThemeName ( string name )
		{
			UserLookAndFeel.Default.SetSkinStyle( name );
		}

		/// ============================================================
		/// <summary>
		/// InstalledConnectors -- One instance of each export connector in
		/// the host's folder: the public IReleaseScript2 classes there.
		/// </summary>
		// -------------------------------------------------------------
		private static IEnumerable<IReleaseScript2> InstalledConnectors ()
		{
			foreach ( string fileName in Directory.GetFiles( HostFolder, "*.dll" ) )
			{
				Type[] types;

				// Files that are no loadable assembly hold no connector.
				try
				{
					types = Assembly.LoadFrom( fileName ).GetExportedTypes();
				}
				catch ( Exception )
				{
					continue;
				}

				foreach ( Type type in types )
				{
					if ( type.IsClass && false == type.IsAbstract && typeof( IReleaseScript2 ).IsAssignableFrom( type ) && null != type.GetConstructor( Type.EmptyTypes ) )
					{
						yield return ( (IReleaseScript2) Activator.CreateInstance( type ) );
					}
				}
			}
		}

		/// ============================================================
		/// <summary>
		/// DeserializeConnector -- Creates the installed connector with this
		/// Id and loads its saved settings.
		/// </summary>
		// -------------------------------------------------------------
		internal static IReleaseScript2 DeserializeConnector ( Guid id, IDictionary<Guid, byte[]> connectorSettings )
		{
			foreach ( IReleaseScript2 script in InstalledConnectors() )
			{
				if ( script.Id == id )
				{
					byte[] settings = null;

					// A connector with no saved settings gets an empty stream.
					if ( null == connectorSettings || false == connectorSettings.TryGetValue( id, out settings ) || null == settings )
					{
						settings = new byte[ 0 ];
					}
					script.DeserializeSettings( new MemoryStream( settings ) );

					return ( script );
				}
			}

			throw new Exception( string.Format( "The export connector {0} is not installed.", id.ToString( "B" ) ) );
		}

		/// ============================================================
		/// <summary>
		/// SerializeConnector -- Stores the connector's settings under its Id.
		/// </summary>
		// -------------------------------------------------------------
		internal static void SerializeConnector ( IReleaseScript2 script, ref IDictionary<Guid, byte[]> connectorSettings )
		{
			using ( MemoryStream output = new MemoryStream() )
			{
				script.SerializeSettings( output );

				if ( null == connectorSettings )
				{
					connectorSettings = new Dictionary<Guid, byte[]>();
				}
				connectorSettings[ script.Id ] = output.ToArray();
			}
		}

		/// ============================================================
		/// <summary>
		/// LoadConnectorInfo -- The installed connectors but those named
		/// stringId, so a connector can't pick itself.
		/// </summary>
		// -------------------------------------------------------------
		internal static List<ConnectorInfo> LoadConnectorInfo ( string stringId )
		{
			List<ConnectorInfo> infos = new List<ConnectorInfo>();

			foreach ( IReleaseScript2 script in InstalledConnectors() )
			{
				if ( script.Name != stringId )
				{
					infos.Add( new ConnectorInfo( script.Id, script.Name ) );
				}
			}

			return ( infos );
		}

		/// ============================================================
		/// <summary>
		/// LocalToCm -- A length in the region's unit (centimetres, or inches
		/// where the region is not metric) in centimetres.
		/// </summary>
		// -------------------------------------------------------------
		internal static float LocalToCm ( decimal value )
		{
			return ( (float) ( RegionInfo.CurrentRegion.IsMetric ? value : value * 2.54m ) );
		}

		/// ============================================================
		/// <summary>
		/// CmToLocal -- A length in centimetres in the region's unit.
		/// </summary>
		// -------------------------------------------------------------
		internal static decimal CmToLocal ( float value )
		{
			return ( RegionInfo.CurrentRegion.IsMetric ? (decimal) value : (decimal) value / 2.54m );
		}

		/// ============================================================
		/// <summary>
		/// ShowMenu -- Opens the popup menu just below the button.
		/// </summary>
		// -------------------------------------------------------------
		internal static void ShowMenu ( Form form, Control button, PopupMenu popupMenu )
		{
			popupMenu.ShowPopup( button.PointToScreen( new Point( 0, button.Height ) ) );
		}

		/// ============================================================
		/// <summary>
		/// GetAssemblyVersion -- The version of the type's assembly.
		/// </summary>
		// -------------------------------------------------------------
		internal static string GetAssemblyVersion ( Type type )
		{
			return ( type.Assembly.GetName().Version.ToString() );
		}
	}
}
