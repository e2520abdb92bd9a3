using System;
using System.IO;

namespace GALRANIA.Common
{
	/// ************************************************************************
	/// <summary>
	/// TempDirectory -- The temporary folder of one export run. Open makes a new
	/// empty folder below the system's temporary folder, NewShortFileName hands out
	/// unused eight-character file names in it, and Close deletes it with its files.
	/// </summary>
	// -------------------------------------------------------------------------
	internal static class TempDirectory
	{
		/// <summary>
		/// Guards the fields below, so that names are handed out once each.
		/// </summary>
		private static readonly object		m_Lock			= new object();
		
		/// <summary>
		/// The full path of the open folder, or null when none is open.
		/// </summary>
		private static string				m_Path			= null;
		
		/// <summary>
		/// The number the next file name is made from. It only goes up; past the largest
		/// int it wraps, and its eight hexadecimal digits wrap with it.
		/// </summary>
		private static int					m_Counter		= 0;
		
		/// ============================================================
		/// <summary>
		/// Open -- Makes a new empty folder for this export run in the system's
		/// temporary folder, below a folder named <paramref name="name"/>. File names
		/// are then counted from <paramref name="seed"/>.
		/// </summary>
		// -------------------------------------------------------------
		internal static void Open ( string name, int seed )
		{
			lock ( m_Lock )
			{
				// A folder still open from a run that never reached Close is removed first, so
				// one run's files never mix with another's.
				Close();
				
				// Each run gets its own new folder, so runs of several connectors or processes
				// sharing the name never meet.
				string		path		= Path.Combine( Path.GetTempPath(), name, Guid.NewGuid().ToString( "N" ) );
				
				Directory.CreateDirectory( path );
				
				m_Path					= path;
				m_Counter				= seed;
			}
		}
		
		/// ============================================================
		/// <summary>
		/// NewShortFileName -- Returns the full path of a file in the open folder whose
		/// name is eight hexadecimal digits followed by <paramref name="extension"/>,
		/// for example 3047D5FF.tif. The file does not exist yet; numbers whose file
		/// exists are skipped.
		/// </summary>
		// -------------------------------------------------------------
		internal static string NewShortFileName ( string extension )
		{
			lock ( m_Lock )
			{
				if ( null == m_Path )
				{
					throw new InvalidOperationException( "TempDirectory: No temporary folder is open." );
				}
				
				// The extension may be given with or without its leading dot.
				string		suffix		= string.IsNullOrEmpty( extension ) || '.' == extension[ 0 ] ? ( extension ?? string.Empty ) : "." + extension;
				string		fileName;
				
				do
				{
					fileName			= Path.Combine( m_Path, m_Counter.ToString( "X8" ) + suffix );
					m_Counter			= unchecked( m_Counter + 1 );
				}
				while ( File.Exists( fileName ) || Directory.Exists( fileName ) );
				
				return ( fileName );
			}
		}
		
		/// ============================================================
		/// <summary>
		/// Close -- Deletes the open folder with its files. Does nothing when no folder
		/// is open.
		/// </summary>
		// -------------------------------------------------------------
		internal static void Close ()
		{
			lock ( m_Lock )
			{
				string		path		= m_Path;
				
				m_Path					= null;
				
				if ( null == path )
				{
					return;
				}
				
				// Close runs in the connectors' finally blocks: a folder that cannot be removed,
				// for example because another program still holds one of its files, is left
				// behind rather than hiding the outcome of the export.
				try
				{
					if ( Directory.Exists( path ) )
					{
						Directory.Delete( path, true );
					}
				}
				catch ( IOException )
				{
				}
				catch ( UnauthorizedAccessException )
				{
				}
			}
		}
	}
}
