using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace GALRANIA.Common
{
	/// ************************************************************************
	/// <summary>
	/// EvaluateImprintValue -- The imprint expressions of the text and the picture
	/// file name. The stored form is a row of quoted literals and tags with nothing
	/// between them, for example "Page "&lt;DocImageNumber&gt;" of "&lt;DocImageCount&gt;,
	/// where a quote inside a literal is doubled. The typed form the user sees is
	/// the same text without quotes: Page &lt;DocImageNumber&gt; of &lt;DocImageCount&gt;.
	/// </summary>
	// -------------------------------------------------------------------------
	internal class EvaluateImprintValue
	{
		/// ************************************************************************
		/// <summary>
		/// Values -- The values an expression is evaluated with.
		/// </summary>
		// -------------------------------------------------------------------------
		private sealed class Values
		{
			/// <summary>
			/// The name of the batch.
			/// </summary>
			internal string			BatchName;
			
			/// <summary>
			/// The date and time the export started.
			/// </summary>
			internal DateTime		ExportStart;
			
			/// <summary>
			/// The number of the image within the batch, from 1.
			/// </summary>
			internal int			BatchImageNumber;
			
			/// <summary>
			/// The number of the document within the batch.
			/// </summary>
			internal int			DocumentNumber;
			
			/// <summary>
			/// The number of images of the document.
			/// </summary>
			internal int			DocumentImageCount;
			
			/// <summary>
			/// The current date and time.
			/// </summary>
			internal DateTime		Now;
			
			/// <summary>
			/// The index field values, in index order.
			/// </summary>
			internal IList<string>	IndexFieldValues;
			
			/// <summary>
			/// The number of the image within the document, from 1.
			/// </summary>
			internal int			DocumentImageNumber;
			
			/// <summary>
			/// The number of the sheet within the document, from 1.
			/// </summary>
			internal int			DocumentSheetNumber;
			
			/// <summary>
			/// True on the last sheet of the document.
			/// </summary>
			internal bool			LastSheet;
			
			/// <summary>
			/// The name of the file the document was imported from.
			/// </summary>
			internal string			InputFileName;
		}
		
		/// ************************************************************************
		/// <summary>
		/// Tag -- One tag: its text with the angle brackets, its short description for
		/// the menu, and how its value is found.
		/// </summary>
		// -------------------------------------------------------------------------
		private sealed class Tag
		{
			/// <summary>
			/// The tag with its angle brackets, such as &lt;DocNumber&gt;.
			/// </summary>
			internal readonly string					Text;
			
			/// <summary>
			/// The short description shown in the menu, such as "Document number".
			/// </summary>
			internal readonly string					Description;
			
			/// <summary>
			/// Finds the tag's value among the values of an evaluation.
			/// </summary>
			internal readonly Func<Values, string>		Value;
			
			/// ============================================================
			/// <summary>
			/// Tag -- Construction
			/// </summary>
			// -------------------------------------------------------------
			internal Tag ( string text, string description, Func<Values, string> value )
			{
				Text				= text;
				Description			= description;
				Value				= value;
			}
		}
		
		/// <summary>
		/// The tags, in the order of the menu. The index field tags &lt;L1&gt; to &lt;Ln&gt;
		/// come after them and are handled apart, since their number depends on the job.
		/// </summary>
		private static readonly Tag[]		m_Tags			= new Tag[]
		{
			new Tag( "<BatchName>",			"Batch name",				v => v.BatchName ?? string.Empty ),
			new Tag( "<BatchImageNumber>",	"Batch image number",		v => v.BatchImageNumber.ToString( CultureInfo.CurrentCulture ) ),
			new Tag( "<DocNumber>",			"Document number",			v => v.DocumentNumber.ToString( CultureInfo.CurrentCulture ) ),
			new Tag( "<DocImageNumber>",	"Document image number",	v => v.DocumentImageNumber.ToString( CultureInfo.CurrentCulture ) ),
			new Tag( "<DocImageCount>",		"Document image count",		v => v.DocumentImageCount.ToString( CultureInfo.CurrentCulture ) ),
			new Tag( "<DocSheetNumber>",	"Document sheet number",	v => v.DocumentSheetNumber.ToString( CultureInfo.CurrentCulture ) ),
			new Tag( "<LastSheet>",			"Last sheet",				v => v.LastSheet ? "Last" : string.Empty ),
			new Tag( "<ExportDate>",		"Export date",				v => v.ExportStart.ToShortDateString() ),
			new Tag( "<ExportTime>",		"Export time",				v => v.ExportStart.ToLongTimeString() ),
			new Tag( "<Date>",				"Date",						v => v.Now.ToShortDateString() ),
			new Tag( "<Time>",				"Time",						v => v.Now.ToLongTimeString() ),
			new Tag( "<InputFileName>",		"Input file name",			v => v.InputFileName ?? string.Empty ),
		};
		
		/// <summary>
		/// The one instance.
		/// </summary>
		private static readonly EvaluateImprintValue	m_Instance		= new EvaluateImprintValue();
		
		/// ============================================================
		/// <summary>
		/// Instance -- The one instance of the expression evaluator.
		/// </summary>
		// -------------------------------------------------------------
		internal static EvaluateImprintValue Instance
		{
			get
			{
				return ( m_Instance );
			}
		}
		
		/// ============================================================
		/// <summary>
		/// EvaluateImprintValue -- Construction
		/// </summary>
		// -------------------------------------------------------------
		private EvaluateImprintValue ()
		{
		}
		
		/// ============================================================
		/// <summary>
		/// Evaluate -- Returns the value of an expression in stored form: its literals
		/// as they stand and its tags replaced by their values. Dates use the current
		/// culture's short date, times its long time. An empty expression gives an
		/// empty string.
		/// </summary>
		/// <exception cref="FormatException">The expression holds something that is
		/// neither a quoted literal nor a tag, an unknown tag, or an index field tag
		/// past the index field values.</exception>
		// -------------------------------------------------------------
		internal string Evaluate ( string expression, string batchName, DateTime exportStart, int batchImageNumber,
								   int documentNumber, int documentImageCount, DateTime now, IList<string> indexFieldValues,
								   int documentImageNumber, int documentSheetNumber, bool lastSheet, string inputFileName )
		{
			Values			values		= new Values();
			StringBuilder	result		= new StringBuilder();
			
			values.BatchName			= batchName;
			values.ExportStart			= exportStart;
			values.BatchImageNumber		= batchImageNumber;
			values.DocumentNumber		= documentNumber;
			values.DocumentImageCount	= documentImageCount;
			values.Now					= now;
			values.IndexFieldValues		= indexFieldValues ?? new List<string>();
			values.DocumentImageNumber	= documentImageNumber;
			values.DocumentSheetNumber	= documentSheetNumber;
			values.LastSheet			= lastSheet;
			values.InputFileName		= inputFileName;
			
			foreach ( KeyValuePair<bool, string> part in Parse( expression ) )
			{
				if ( part.Key )
				{
					result.Append( TagValue( part.Value, values ) );
				}
				else
				{
					result.Append( part.Value );
				}
			}
			
			return ( result.ToString() );
		}
		
		/// ============================================================
		/// <summary>
		/// Normalize -- Turns typed text into stored form: every run of text between
		/// tags becomes a quoted literal, with its quotes doubled, and every tag is
		/// kept as it is. Empty text stays empty.
		/// </summary>
		/// <exception cref="FormatException">The text holds an unknown tag, or a &lt;
		/// without its &gt;.</exception>
		// -------------------------------------------------------------
		internal string Normalize ( string text )
		{
			StringBuilder	result		= new StringBuilder();
			StringBuilder	literal		= new StringBuilder();
			int				position	= 0;
			
			if ( string.IsNullOrEmpty( text ) )
			{
				return ( string.Empty );
			}
			
			while ( position < text.Length )
			{
				if ( '<' != text[ position ] )
				{
					literal.Append( text[ position ] );
					position++;
					continue;
				}
				
				int			end			= text.IndexOf( '>', position );
				
				if ( 0 > end )
				{
					throw new FormatException( string.Format( "Imprint text: '<' without '>' at position {0}.", position + 1 ) );
				}
				
				string		tag			= text.Substring( position, end - position + 1 );
				
				if ( false == IsKnownTag( tag ) )
				{
					throw new FormatException( string.Format( "Imprint text: Unknown tag {0}.", tag ) );
				}
				
				AppendLiteral( result, literal );
				result.Append( tag );
				position				= end + 1;
			}
			
			AppendLiteral( result, literal );
			
			return ( result.ToString() );
		}
		
		/// ============================================================
		/// <summary>
		/// Localize -- Turns stored form back into typed form: literals lose their
		/// quotes and their doubled quotes become single, tags are kept as they are.
		/// Empty text stays empty. Text that is not in stored form is returned as it
		/// is, so settings of any origin can still be shown and edited.
		/// </summary>
		// -------------------------------------------------------------
		internal string Localize ( string stored )
		{
			StringBuilder	result		= new StringBuilder();
			
			if ( string.IsNullOrEmpty( stored ) )
			{
				return ( string.Empty );
			}
			
			try
			{
				foreach ( KeyValuePair<bool, string> part in Parse( stored ) )
				{
					result.Append( part.Value );
				}
			}
			catch ( FormatException )
			{
				return ( stored );
			}
			
			return ( result.ToString() );
		}
		
		/// ============================================================
		/// <summary>
		/// UpdateMenu -- Fills a popup menu with one item per tag, captioned with its
		/// description, then one per index field, captioned with its label. Each
		/// item's Tag holds the tag text to insert, such as &lt;DocNumber&gt; or
		/// &lt;L1&gt;, and its click goes to the given handler.
		/// </summary>
		// -------------------------------------------------------------
		internal void UpdateMenu ( DevExpress.XtraBars.PopupMenu popupMenu, DevExpress.XtraBars.ItemClickEventHandler itemClick, IList<string> indexFieldNames )
		{
			popupMenu.ItemLinks.Clear();
			
			foreach ( Tag tag in m_Tags )
			{
				AddMenuItem( popupMenu, itemClick, tag.Description, tag.Text );
			}
			
			if ( null != indexFieldNames )
			{
				// Index fields are numbered from 1 in index order, as Evaluate reads them.
				for ( int index = 0; index < indexFieldNames.Count; index++ )
				{
					AddMenuItem( popupMenu, itemClick, indexFieldNames[ index ], IndexFieldTag( index + 1 ) );
				}
			}
		}
		
		/// ============================================================
		/// <summary>
		/// AddMenuItem -- Adds one item to a popup menu.
		/// </summary>
		// -------------------------------------------------------------
		private static void AddMenuItem ( DevExpress.XtraBars.PopupMenu popupMenu, DevExpress.XtraBars.ItemClickEventHandler itemClick, string caption, string tag )
		{
			DevExpress.XtraBars.BarButtonItem	item	= new DevExpress.XtraBars.BarButtonItem( popupMenu.Manager, caption );
			
			item.Tag					= tag;
			
			if ( null != itemClick )
			{
				item.ItemClick			+= itemClick;
			}
			
			popupMenu.ItemLinks.Add( item );
		}
		
		/// ============================================================
		/// <summary>
		/// Parse -- Splits an expression in stored form into its parts, in order: each
		/// is a tag with its angle brackets (key true) or the text of a literal without
		/// its quotes (key false).
		/// </summary>
		/// <exception cref="FormatException">The expression holds something that is
		/// neither, such as white space between parts, an unclosed literal or tag, or
		/// a tag that is not known.</exception>
		// -------------------------------------------------------------
		private static List<KeyValuePair<bool, string>> Parse ( string expression )
		{
			List<KeyValuePair<bool, string>>	parts		= new List<KeyValuePair<bool, string>>();
			int									position	= 0;
			
			if ( null == expression )
			{
				return ( parts );
			}
			
			while ( position < expression.Length )
			{
				if ( '"' == expression[ position ] )
				{
					StringBuilder	literal		= new StringBuilder();
					bool			closed		= false;
					
					position++;
					
					while ( position < expression.Length )
					{
						if ( '"' == expression[ position ] )
						{
							// A doubled quote stands for one quote; a single one ends the literal.
							if ( position + 1 < expression.Length && '"' == expression[ position + 1 ] )
							{
								literal.Append( '"' );
								position		+= 2;
								continue;
							}
							
							position++;
							closed				= true;
							break;
						}
						
						literal.Append( expression[ position ] );
						position++;
					}
					
					if ( !closed )
					{
						throw new FormatException( "Imprint expression: Literal without its closing quote." );
					}
					
					parts.Add( new KeyValuePair<bool, string>( false, literal.ToString() ) );
				}
				else if ( '<' == expression[ position ] )
				{
					int				end			= expression.IndexOf( '>', position );
					
					if ( 0 > end )
					{
						throw new FormatException( "Imprint expression: Tag without its closing '>'." );
					}
					
					string			tag			= expression.Substring( position, end - position + 1 );
					
					if ( false == IsKnownTag( tag ) )
					{
						throw new FormatException( string.Format( "Imprint expression: Unknown tag {0}.", tag ) );
					}
					
					parts.Add( new KeyValuePair<bool, string>( true, tag ) );
					position					= end + 1;
				}
				else
				{
					throw new FormatException( string.Format( "Imprint expression: Unexpected character '{0}' at position {1}.", expression[ position ], position + 1 ) );
				}
			}
			
			return ( parts );
		}
		
		/// ============================================================
		/// <summary>
		/// TagValue -- The value of a known tag.
		/// </summary>
		/// <exception cref="FormatException">An index field tag past the index field
		/// values.</exception>
		// -------------------------------------------------------------
		private static string TagValue ( string tag, Values values )
		{
			Tag			known		= FindTag( tag );
			
			if ( null != known )
			{
				return ( known.Value( values ) );
			}
			
			int			number		= IndexFieldNumber( tag );
			
			if ( 0 == number || number > values.IndexFieldValues.Count )
			{
				throw new FormatException( string.Format( "Imprint expression: No index field for tag {0}.", tag ) );
			}
			
			return ( values.IndexFieldValues[ number - 1 ] ?? string.Empty );
		}
		
		/// ============================================================
		/// <summary>
		/// FindTag -- The table entry of a tag, or null for a tag not in the table.
		/// Names compare exactly, case included.
		/// </summary>
		// -------------------------------------------------------------
		private static Tag FindTag ( string text )
		{
			foreach ( Tag tag in m_Tags )
			{
				if ( string.Equals( tag.Text, text, StringComparison.Ordinal ) )
				{
					return ( tag );
				}
			}
			
			return ( null );
		}
		
		/// ============================================================
		/// <summary>
		/// IsKnownTag -- True for a tag of the table or an index field tag.
		/// </summary>
		// -------------------------------------------------------------
		private static bool IsKnownTag ( string tag )
		{
			return ( null != FindTag( tag ) || 0 != IndexFieldNumber( tag ) );
		}
		
		/// ============================================================
		/// <summary>
		/// IndexFieldNumber -- The number n of an index field tag &lt;Ln&gt;, from 1, or
		/// 0 for any other text. The number is written in decimal without leading
		/// zeros.
		/// </summary>
		// -------------------------------------------------------------
		private static int IndexFieldNumber ( string text )
		{
			int			number;
			
			if ( null == text || 4 > text.Length || !text.StartsWith( "<L", StringComparison.Ordinal ) || '>' != text[ text.Length - 1 ] )
			{
				return ( 0 );
			}
			
			string		digits		= text.Substring( 2, text.Length - 3 );
			
			// NumberStyles.None takes digits alone: no sign, no white space.
			if ( '0' == digits[ 0 ] || !int.TryParse( digits, NumberStyles.None, CultureInfo.InvariantCulture, out number ) )
			{
				return ( 0 );
			}
			
			return ( number );
		}
		
		/// ============================================================
		/// <summary>
		/// IndexFieldTag -- The tag of the index field with a number, from 1.
		/// </summary>
		// -------------------------------------------------------------
		private static string IndexFieldTag ( int number )
		{
			return ( "<L" + number.ToString( CultureInfo.InvariantCulture ) + ">" );
		}
		
		/// ============================================================
		/// <summary>
		/// AppendLiteral -- Appends the text gathered so far as a quoted literal, with
		/// its quotes doubled, and empties it. Nothing is appended for no text.
		/// </summary>
		// -------------------------------------------------------------
		private static void AppendLiteral ( StringBuilder result, StringBuilder literal )
		{
			if ( 0 == literal.Length )
			{
				return;
			}
			
			result.Append( '"' );
			result.Append( literal.ToString().Replace( "\"", "\"\"" ) );
			result.Append( '"' );
			literal.Length				= 0;
		}
	}
}
