using System;
using System.Drawing;

namespace GALRANIA.Common
{
	/// ************************************************************************
	/// <summary>
	/// EvaluateText -- The text boxes that take imprint expressions, and the menu of
	/// tags that goes with them: inserting the chosen tag, and showing the tag of
	/// the highlighted menu item as a hint.
	/// </summary>
	// -------------------------------------------------------------------------
	internal static class EvaluateText
	{
		/// <summary>
		/// How far from the mouse pointer the hint is shown, down and to the right, so
		/// that it does not hide the item under the pointer.
		/// </summary>
		private static readonly Size		HintOffset		= new Size( 16, 16 );
		
		/// ============================================================
		/// <summary>
		/// UpdateText -- Inserts the tag of a menu item, held in its Tag, at the caret
		/// of a text box, in place of the selected text. The caret is left after the
		/// inserted tag. An item without a tag changes nothing.
		/// </summary>
		// -------------------------------------------------------------
		internal static void UpdateText ( DevExpress.XtraEditors.TextEdit textEdit, DevExpress.XtraBars.BarItem item )
		{
			string		tag			= ( null == item ) ? null : item.Tag as string;
			
			if ( null == textEdit || string.IsNullOrEmpty( tag ) )
			{
				return;
			}
			
			string		text		= textEdit.Text ?? string.Empty;
			// The selection is kept within the text, whatever the box reports.
			int			start		= Math.Min( Math.Max( 0, textEdit.SelectionStart ), text.Length );
			int			length		= Math.Min( Math.Max( 0, textEdit.SelectionLength ), text.Length - start );
			
			textEdit.Text				= text.Substring( 0, start ) + tag + text.Substring( start + length );
			textEdit.SelectionStart		= start + tag.Length;
			textEdit.SelectionLength	= 0;
		}
		
		/// ============================================================
		/// <summary>
		/// ToolTip -- Shows the tag of the highlighted menu item as a hint next to the
		/// mouse pointer, or hides the hint when no item is highlighted or the item has
		/// no tag. Nothing is shown when the bar manager has no tool tip controller.
		/// </summary>
		// -------------------------------------------------------------
		internal static void ToolTip ( DevExpress.XtraBars.BarManager barManager, DevExpress.XtraBars.BarItemLink link )
		{
			if ( null == barManager || null == barManager.ToolTipController )
			{
				return;
			}
			
			string		tag			= ( null == link || null == link.Item ) ? null : link.Item.Tag as string;
			
			if ( string.IsNullOrEmpty( tag ) )
			{
				barManager.ToolTipController.HideHint();
			}
			else
			{
				barManager.ToolTipController.ShowHint( tag, System.Windows.Forms.Cursor.Position + HintOffset );
			}
		}
	}
}
