using System;
using Kofax.Eclipse.Base;
using System.Xml;
using System.Windows.Forms;
using GALRANIA.Common.Dialog;

namespace GALRANIA.Common
{
	/// ************************************************************************
	/// <summary>
	/// AppProfileSettings -- Application profile class for reading settings from
	/// the application profile that may affect this connector, such as the
	/// selected theme name.
	/// </summary>
	// -------------------------------------------------------------------------
	internal class AppProfileSettings
	{	
		/// <summary>
		/// The theme name from the profile file. It is used only when the live main window cannot
		/// be reached.
		/// </summary>
		private readonly string			m_ThemeName;
		
		/// ============================================================
		/// <summary>
		/// ThemeName
		/// </summary>
		// -------------------------------------------------------------
		internal string ThemeName
		{
			get
			{
				try
				{
					// Prefers the theme of the running main window. Any failure there falls back
					// to the name read from the profile.
					return ( Utilities.KofaxExpressMainWindow().ThemesManager.CurrentTheme.Name );
				}
				catch ( Exception )
				{					
					return ( m_ThemeName );
				}
			}
		}

		/// ============================================================
		/// <summary>
		/// Instance -- Property constructor for the application profile settings management class.
		/// </summary>
		// -------------------------------------------------------------
		internal static AppProfileSettings Instance 
		{
			get
			{
				// Each access rereads the profile file. A missing file or malformed XML throws to
				// the caller.
				XmlDocument	doc			= new XmlDocument();
				string		profilePath	= Utilities.GetSpecialName( Utilities.SpecialName.ExpressAppProfileName, "" );
				
				doc.Load( profilePath );
				
				XmlNode root = doc.DocumentElement;
				// The root element must be SerializedRoot, or the file is rejected.
				if ( null == root || "SerializedRoot" != root.Name )
				{
					throw new Exception( "Application profile: Unexpected format." );
				}
				
				return ( new AppProfileSettings( root.SelectSingleNode( "AppSettings/Members" ) ) );
			}
		}
		
		/// ============================================================
		/// <summary>
		/// AppSettings -- Construction
		/// </summary>
		// -------------------------------------------------------------
		private AppProfileSettings ( XmlNode members ) 
		{
			// A missing AppSettings/Members or ThemeName node throws a NullReferenceException
			// here.
			m_ThemeName			= members.SelectSingleNode( "ThemeName" ).InnerText;
		}
	}
}
