using System;
using Kofax.Eclipse.Base;

namespace GALRANIA.Common
{
	/// ************************************************************************
	/// <summary>
	/// NoNullFieldDocument -- A document that hands on every member of the document
	/// it wraps, except that an index value that is null comes back as an empty
	/// string. Code reading index values then never has to test for null.
	/// </summary>
	// -------------------------------------------------------------------------
	internal class NoNullFieldDocument : IDocument
	{
		/// <summary>
		/// The wrapped document.
		/// </summary>
		private readonly IDocument		m_Document;
		
		/// ============================================================
		/// <summary>
		/// NoNullFieldDocument -- Construction
		/// </summary>
		// -------------------------------------------------------------
		internal NoNullFieldDocument ( IDocument document )
		{
			if ( null == document )
			{
				throw new ArgumentNullException( "document" );
			}
			
			m_Document			= document;
		}
		
		/// ============================================================
		/// <summary>
		/// Number -- The number of the wrapped document.
		/// </summary>
		// -------------------------------------------------------------
		public int Number
		{
			get
			{
				return ( m_Document.Number );
			}
		}
		
		/// ============================================================
		/// <summary>
		/// CreationDateTime -- The creation date and time of the wrapped document.
		/// </summary>
		// -------------------------------------------------------------
		public DateTime CreationDateTime
		{
			get
			{
				return ( m_Document.CreationDateTime );
			}
		}
		
		/// ============================================================
		/// <summary>
		/// IndexDataCount -- The number of index data entries of the wrapped document.
		/// </summary>
		// -------------------------------------------------------------
		public int IndexDataCount
		{
			get
			{
				return ( m_Document.IndexDataCount );
			}
		}
		
		/// ============================================================
		/// <summary>
		/// GetIndexDataId -- The id of the index data entry at a position.
		/// </summary>
		// -------------------------------------------------------------
		public Guid GetIndexDataId ( int position )
		{
			return ( m_Document.GetIndexDataId( position ) );
		}
		
		/// ============================================================
		/// <summary>
		/// GetIndexDataLabel -- The label of the index data entry at a position.
		/// </summary>
		// -------------------------------------------------------------
		public string GetIndexDataLabel ( int position )
		{
			return ( m_Document.GetIndexDataLabel( position ) );
		}
		
		/// ============================================================
		/// <summary>
		/// GetIndexDataValue -- The value of the index data entry at a position, or an
		/// empty string where the wrapped document gives null.
		/// </summary>
		// -------------------------------------------------------------
		public string GetIndexDataValue ( int position )
		{
			return ( m_Document.GetIndexDataValue( position ) ?? string.Empty );
		}
		
		/// ============================================================
		/// <summary>
		/// GetIndexDataValue -- The value of the index data entry with a label, or an
		/// empty string where the wrapped document gives null.
		/// </summary>
		// -------------------------------------------------------------
		public string GetIndexDataValue ( string label )
		{
			return ( m_Document.GetIndexDataValue( label ) ?? string.Empty );
		}
		
		/// ============================================================
		/// <summary>
		/// PageCount -- The number of pages of the wrapped document.
		/// </summary>
		// -------------------------------------------------------------
		public int PageCount
		{
			get
			{
				return ( m_Document.PageCount );
			}
		}
		
		/// ============================================================
		/// <summary>
		/// GetPage -- The page of the wrapped document with a number, from 1.
		/// </summary>
		// -------------------------------------------------------------
		public IPage GetPage ( int pageNumber )
		{
			return ( m_Document.GetPage( pageNumber ) );
		}
	}
}
