using System;
using System.IO;
using System.Xml;
using GALRANIA.ActivationServer;

namespace GALRANIA.Common
{
	/// ************************************************************************
	/// <summary>
	/// ExportConnectorSettings -- The connector's activation state: the host's
	/// serial number and licence level, and the activation code saved per user
	/// in a settings file named after the connector's string id.
	/// </summary>
	// -------------------------------------------------------------------------
	internal class ExportConnectorSettings
	{
		/// <summary>
		/// Raised when the activation server accepts the code.
		/// </summary>
		internal static event EventHandler	Activated;

		/// <summary>
		/// Raised when the activation server says the code has expired.
		/// </summary>
		internal static event EventHandler	Expired;

		private readonly string				m_StringId;
		private readonly string				m_ExpressId;
		private readonly string				m_LicenseLevel;
		private string						m_ActivationCode	= string.Empty;
		private bool						m_IsActivated;
		private bool						m_IsExpiring;
		private bool						m_IsExpired;

		/// ============================================================
		/// <summary>
		/// Instance -- The settings of this connector, made by CreateInstance.
		/// </summary>
		// -------------------------------------------------------------
		internal static ExportConnectorSettings Instance { get; private set; }

		internal string StringId			{ get { return ( m_StringId ); } }
		internal string ExpressId			{ get { return ( m_ExpressId ); } }
		internal bool ExpressActivated		{ get { return ( false == string.IsNullOrEmpty( m_ExpressId ) ); } }
		internal bool IsActivated			{ get { return ( m_IsActivated ); } }
		internal bool IsExpiring			{ get { return ( m_IsExpiring ); } }
		internal bool IsExpired				{ get { return ( m_IsExpired ); } }

		/// ============================================================
		/// <summary>
		/// ActivationCode -- The saved code; Save writes it.
		/// </summary>
		// -------------------------------------------------------------
		internal string ActivationCode
		{
			get { return ( m_ActivationCode ); }
			set { m_ActivationCode = value ?? string.Empty; }
		}

		/// ============================================================
		/// <summary>
		/// FileName -- The per-user settings file of the connector.
		/// </summary>
		// -------------------------------------------------------------
		private string FileName
		{
			get
			{
				return ( Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ), "GALRANIA", m_StringId + ".xml" ) );
			}
		}

		/// ============================================================
		/// <summary>
		/// CreateInstance -- Makes Instance for this connector and reads its
		/// saved activation code.
		/// </summary>
		// -------------------------------------------------------------
		internal static void CreateInstance ( string stringId, string serialNumber, string licenseLevel )
		{
			Instance = new ExportConnectorSettings( stringId, serialNumber, licenseLevel );
		}

		/// ============================================================
		/// <summary>
		/// ExportConnectorSettings -- Construction
		/// </summary>
		// -------------------------------------------------------------
		private ExportConnectorSettings ( string stringId, string serialNumber, string licenseLevel )
		{
			m_StringId			= stringId;
			m_ExpressId			= serialNumber;
			m_LicenseLevel		= licenseLevel;

			// No file yet means no code was ever saved.
			if ( File.Exists( FileName ) )
			{
				XmlDocument doc = new XmlDocument();
				doc.Load( FileName );
				XmlNode code = doc.SelectSingleNode( "ExportConnectorSettings/ActivationCode" );
				ActivationCode	= ( null == code ) ? string.Empty : code.InnerText;
			}
		}

		/// ============================================================
		/// <summary>
		/// Save -- Writes the settings file.
		/// </summary>
		// -------------------------------------------------------------
		internal void Save ()
		{
			XmlDocument doc		= new XmlDocument();
			XmlElement root		= doc.CreateElement( "ExportConnectorSettings" );
			XmlElement code		= doc.CreateElement( "ActivationCode" );

			code.InnerText		= m_ActivationCode;
			root.AppendChild( code );
			doc.AppendChild( root );
			Directory.CreateDirectory( Path.GetDirectoryName( FileName ) );
			doc.Save( FileName );
		}

		/// ============================================================
		/// <summary>
		/// CheckActivated -- Asks the activation server about the saved code.
		/// </summary>
		/// <returns>True when the connector may run activated.</returns>
		// -------------------------------------------------------------
		internal bool CheckActivated ()
		{
			bool wasActivated	= m_IsActivated;
			bool wasExpired		= m_IsExpired;

			m_IsActivated		= false;
			m_IsExpiring		= false;
			m_IsExpired			= false;

			// Without a code there is nothing to ask.
			if ( false == string.IsNullOrEmpty( m_ActivationCode ) )
			{
				ActivationAnswer answer = ActivationService.Check( m_StringId, m_ExpressId, m_LicenseLevel, m_ActivationCode );

				m_IsActivated	= answer.Activated;
				m_IsExpiring	= answer.Trial;
				m_IsExpired		= answer.Expired;
			}

			if ( m_IsActivated && false == wasActivated && null != Activated )
			{
				Activated( this, EventArgs.Empty );
			}
			if ( m_IsExpired && false == wasExpired && null != Expired )
			{
				Expired( this, EventArgs.Empty );
			}

			return ( m_IsActivated && false == m_IsExpired );
		}
	}
}
