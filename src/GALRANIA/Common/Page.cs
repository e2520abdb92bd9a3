using System;
using System.Collections.Generic;
using Kofax.Eclipse.Base;

namespace GALRANIA.Common
{
	/// ************************************************************************
	/// <summary>
	/// Page -- A page handed on to another export connector. It holds the values
	/// given at construction, so a connector can point a page at a new output file
	/// while keeping the number, sheet, creation time and properties of the page it
	/// replaces.
	/// </summary>
	// -------------------------------------------------------------------------
	internal class Page : IPageEx
	{
		/// <summary>
		/// The page number within its document, from 1.
		/// </summary>
		private readonly int							m_Number;
		
		/// <summary>
		/// The number of the sheet the page was scanned from.
		/// </summary>
		private readonly int							m_SheetNumber;
		
		/// <summary>
		/// The date and time the page was created.
		/// </summary>
		private readonly DateTime						m_CreationDateTime;
		
		/// <summary>
		/// The full path of the page's image file.
		/// </summary>
		private readonly string							m_OutputFileName;
		
		/// <summary>
		/// The page's extended properties. The dictionary given is kept, not copied.
		/// </summary>
		private readonly IDictionary<string, string>	m_Properties;
		
		/// ============================================================
		/// <summary>
		/// Page -- Construction
		/// </summary>
		// -------------------------------------------------------------
		internal Page ( int number, int sheetNumber, DateTime creationDateTime, string outputFileName, IDictionary<string, string> properties )
		{
			m_Number			= number;
			m_SheetNumber		= sheetNumber;
			m_CreationDateTime	= creationDateTime;
			m_OutputFileName	= outputFileName;
			// A page never hands out null properties: a missing dictionary becomes an empty one.
			m_Properties		= properties ?? new Dictionary<string, string>();
		}
		
		/// ============================================================
		/// <summary>
		/// Number -- The page number within its document, from 1.
		/// </summary>
		// -------------------------------------------------------------
		public int Number
		{
			get
			{
				return ( m_Number );
			}
		}
		
		/// ============================================================
		/// <summary>
		/// SheetNumber -- The number of the sheet the page was scanned from.
		/// </summary>
		// -------------------------------------------------------------
		public int SheetNumber
		{
			get
			{
				return ( m_SheetNumber );
			}
		}
		
		/// ============================================================
		/// <summary>
		/// CreationDateTime -- The date and time the page was created.
		/// </summary>
		// -------------------------------------------------------------
		public DateTime CreationDateTime
		{
			get
			{
				return ( m_CreationDateTime );
			}
		}
		
		/// ============================================================
		/// <summary>
		/// OutputFileName -- The full path of the page's image file.
		/// </summary>
		// -------------------------------------------------------------
		public string OutputFileName
		{
			get
			{
				return ( m_OutputFileName );
			}
		}
		
		/// ============================================================
		/// <summary>
		/// Properties -- The page's extended properties, such as InputFileName.
		/// </summary>
		// -------------------------------------------------------------
		public IDictionary<string, string> Properties
		{
			get
			{
				return ( m_Properties );
			}
		}
	}
}
