using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;

namespace GALRANIA.Common
{
	/// ************************************************************************
	/// <summary>
	/// SupraMessageBox -- A Yes/No question box shown on top of every window,
	/// even when the host has no window of its own in front.
	/// </summary>
	// -------------------------------------------------------------------------
	internal static class SupraMessageBox
	{
		/// ============================================================
		/// <summary>
		/// Show -- Asks the question and returns the answer.
		/// </summary>
		// -------------------------------------------------------------
		internal static DialogResult Show ( UserLookAndFeel lookAndFeel, string text, string caption )
		{
			// A top-most owner keeps the box above every other window.
			using ( Form owner = new Form() )
			{
				owner.TopMost			= true;
				owner.ShowInTaskbar		= false;
				owner.FormBorderStyle	= FormBorderStyle.None;
				owner.StartPosition		= FormStartPosition.CenterScreen;
				owner.Size				= new Size( 1, 1 );
				owner.Show();

				return ( XtraMessageBox.Show( lookAndFeel, owner, text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) );
			}
		}
	}
}
