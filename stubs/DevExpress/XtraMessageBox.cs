// Stand-in for the DevExpress WinForms controls, written on System.Windows.Forms.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Shows a message in an <see cref="XtraMessageBoxForm"/> and returns the answer.
    /// </summary>
    public static class XtraMessageBox
    {
        /// <summary>Shows the text with an OK button, unowned.</summary>
        public static DialogResult Show(string text, string caption)
        {
            return Show(null, null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        /// <summary>Shows the text with the given buttons and icon; a null owner shows it unowned.</summary>
        public static DialogResult Show(UserLookAndFeel lookAndFeel, IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // The lookAndFeel argument is ignored in this stub, unlike DevExpress, which draws the
            // message box in the given look and feel.
            using (XtraMessageBoxForm form = new XtraMessageBoxForm(text, caption, buttons, icon))
            {
                if (owner == null)
                {
                    form.StartPosition = FormStartPosition.CenterScreen;
                    return form.ShowDialog();
                }
                form.StartPosition = FormStartPosition.CenterParent;
                return form.ShowDialog(owner);
            }
        }
    }

    /// <summary>
    /// The modal message form: an optional icon, the message and one button per answer. The buttons
    /// are named "button" plus the answer (e.g. "buttonYes") and set the form's DialogResult.
    /// </summary>
    public class XtraMessageBoxForm : XtraForm
    {
        const int Gap = 12;
        const int MaxTextWidth = 400;

        internal XtraMessageBoxForm(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Message = text ?? string.Empty;
            Text = caption ?? string.Empty;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            IconOptions.ShowIcon = false;

            int textLeft = Gap;
            int contentBottom = Gap;
            Icon image = IconFor(icon);
            if (image != null)
            {
                PictureBox picture = new PictureBox();
                picture.Image = image.ToBitmap();
                picture.SizeMode = PictureBoxSizeMode.AutoSize;
                picture.Location = new Point(Gap, Gap);
                Controls.Add(picture);
                textLeft = picture.Right + Gap;
                contentBottom = picture.Bottom;
            }

            Label label = new Label();
            label.UseMnemonic = false;
            label.Text = Message;
            label.Location = new Point(textLeft, Gap);
            label.Size = TextRenderer.MeasureText(Message.Length == 0 ? " " : Message, Font, new Size(MaxTextWidth, 0),
                TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix) + new Size(4, 2);
            Controls.Add(label);
            contentBottom = Math.Max(contentBottom, label.Bottom);

            List<Button> row = new List<Button>();
            foreach (DialogResult answer in AnswersFor(buttons))
            {
                SimpleButton button = new SimpleButton();
                // The button caption is the DialogResult name, such as "Yes", in this stub,
                // whereas DevExpress takes its message box button captions from its localizer.
                button.Text = answer.ToString();
                button.Name = "button" + answer;
                button.DialogResult = answer;
                button.Size = new Size(75, 23);
                row.Add(button);
                if (answer == DialogResult.Cancel || (buttons == MessageBoxButtons.OK))
                {
                    CancelButton = button;
                }
            }
            AcceptButton = row[0];
            ControlBox = CancelButton != null;

            int rowWidth = row.Count * 75 + (row.Count - 1) * 6;
            int width = Math.Max(label.Right + Gap, rowWidth + 2 * Gap);
            int top = contentBottom + Gap;
            int left = width - Gap - rowWidth;
            foreach (Button button in row)
            {
                button.Location = new Point(left, top);
                Controls.Add(button);
                left += 75 + 6;
            }
            ClientSize = new Size(width, top + 23 + Gap);
        }

        /// <summary>The message shown.</summary>
        public string Message { get; }

        static Icon IconFor(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                case MessageBoxIcon.Warning: return SystemIcons.Warning;
                case MessageBoxIcon.Information: return SystemIcons.Information;
                default: return null;
            }
        }

        static DialogResult[] AnswersFor(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
                default: return new[] { DialogResult.OK };
            }
        }
    }
}
