/*
 * Shows the host's serial number and takes an activation code, which it trims. The code then goes
 * into the shared ExportConnectorSettings instance and is saved before CheckActivated is asked. If
 * the check passes, the form closes with OK. If it fails, a message is shown and the form stays
 * open for another try. The caption states the trial, expired or demonstration mode, and it is
 * worked out again after each check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Kofax.Eclipse.Base;

namespace GALRANIA.Common.Dialog
{
	/// ************************************************************************
	/// <summary>
	/// ActivationDialog -- Shows the host's serial number and takes the
	/// activation code; OK saves the code and asks the activation server.
	/// </summary>
	// -------------------------------------------------------------------------
	internal class ActivationDialog : XtraForm
	{
		private readonly TextEdit		txtActivationCode	= new TextEdit();
		private readonly SimpleButton	btnOK				= new SimpleButton();
		private readonly SimpleButton	btnCancel			= new SimpleButton();

		/// ============================================================
		/// <summary>
		/// ActivationCode -- The code in the box.
		/// </summary>
		// -------------------------------------------------------------
		internal string ActivationCode
		{
			// Trimming drops spaces around a pasted code, so they are neither saved nor sent to
			// the check.
			get { return ( txtActivationCode.Text.Trim() ); }
			set { txtActivationCode.Text = value; }
		}

		/// ============================================================
		/// <summary>
		/// ActivationDialog -- Construction
		/// </summary>
		// -------------------------------------------------------------
		internal ActivationDialog ( IApplication application )
		{
			LabelControl lblSerialNumber	= new LabelControl();
			LabelControl lblActivationCode	= new LabelControl();

			lblSerialNumber.Text			= "Serial number: " + application.SerialNumber;
			lblSerialNumber.Location		= new Point( 12, 15 );
			lblSerialNumber.Size			= new Size( 360, 13 );
			lblActivationCode.Text			= "&Activation code:";
			lblActivationCode.Location		= new Point( 12, 45 );
			lblActivationCode.Size			= new Size( 90, 13 );
			txtActivationCode.Name			= "txtActivationCode";
			txtActivationCode.Location		= new Point( 108, 42 );
			txtActivationCode.Size			= new Size( 264, 20 );
			btnOK.Name						= "btnOK";
			btnOK.Text						= "OK";
			btnOK.Location					= new Point( 216, 78 );
			btnOK.Size						= new Size( 75, 23 );
			// OK has no DialogResult of its own, so the form closes only when btnOK_Click sets one
			// after a passing check; Cancel closes at once through its DialogResult.
			btnOK.Click						+= btnOK_Click;
			btnCancel.Text					= "Cancel";
			btnCancel.DialogResult			= DialogResult.Cancel;
			btnCancel.Location				= new Point( 297, 78 );
			btnCancel.Size					= new Size( 75, 23 );

			Controls.AddRange( new Control[] { lblSerialNumber, lblActivationCode, txtActivationCode, btnOK, btnCancel } );
			// Enter runs btnOK_Click and Esc presses Cancel.
			AcceptButton					= btnOK;
			CancelButton					= btnCancel;
			ClientSize						= new Size( 384, 113 );
			FormBorderStyle					= FormBorderStyle.FixedDialog;
			MaximizeBox						= false;
			MinimizeBox						= false;
			ShowInTaskbar					= false;
			StartPosition					= FormStartPosition.CenterParent;
			UpdateCaption();
		}

		/// ============================================================
		/// <summary>
		/// UpdateCaption -- The caption shows the mode.
		/// </summary>
		// -------------------------------------------------------------
		private void UpdateCaption ()
		{
			ExportConnectorSettings settings = ExportConnectorSettings.Instance;

			// Trial mode takes precedence over activation: expiring and expired gives "Activation
			// - Trial mode (Expired)", not expiring and activated gives "Activation", and neither
			// gives "Activation - Demonstration mode".
			Text = "Activation" + ( settings.IsExpiring ? " - Trial mode" + ( settings.IsExpired ? " (Expired)" : "" ) :
			                        settings.IsActivated ? "" : " - Demonstration mode" );
		}

		/// ============================================================
		/// <summary>
		/// btnOK_Click -- Saves the code and asks the server; while it
		/// refuses, the dialog says so and stays open.
		/// </summary>
		// -------------------------------------------------------------
		private void btnOK_Click ( object sender, EventArgs e )
		{
			ExportConnectorSettings.Instance.ActivationCode = ActivationCode;
			// The code is stored and saved before the check, so a refused code stays in the
			// settings too.
			ExportConnectorSettings.Instance.Save();

			bool activated = ExportConnectorSettings.Instance.CheckActivated();

			// The caption is refreshed before the message, because the message box takes Text as
			// its title and so shows the mode after the check.
			UpdateCaption();
			if ( activated )
			{
				DialogResult = DialogResult.OK;
			}
			else
			{
				XtraMessageBox.Show( "The activation code was refused. The product stays in demonstration mode.", Text );
			}
		}
	}
}
