// Stand-in for the DevExpress WinForms controls, written on System.Windows.Forms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>
    /// Colours of an editor. Each setter tells the owning editor, which applies what it can show.
    /// </summary>
    public class AppearanceObject
    {
        Color foreColor = Color.Empty;
        Color backColor = Color.Empty;

        internal AppearanceObject()
        {
            Options = new AppearanceOptions(this);
        }

        internal event EventHandler Changed;

        /// <summary>Text colour; Color.Empty means the editor's default.</summary>
        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; OnChanged(); }
        }

        /// <summary>Background colour; used only while Options.UseBackColor is true.</summary>
        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; OnChanged(); }
        }

        /// <summary>Says which of the colours are in use.</summary>
        public AppearanceOptions Options { get; }

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Switches for an <see cref="AppearanceObject"/>.
    /// </summary>
    public class AppearanceOptions
    {
        readonly AppearanceObject owner;
        bool useBackColor;

        internal AppearanceOptions(AppearanceObject owner)
        {
            this.owner = owner;
        }

        /// <summary>Whether the editor takes the appearance's BackColor.</summary>
        public bool UseBackColor
        {
            get { return useBackColor; }
            set { useBackColor = value; owner.OnChanged(); }
        }
    }

    /// <summary>
    /// Shows a text hint at a screen point in a small borderless top-most window, and hides it
    /// after <see cref="AutoPopDelay"/> milliseconds.
    /// </summary>
    public class ToolTipController : Component
    {
        readonly Timer timer = new Timer();
        HintForm hint;

        public ToolTipController(IContainer container)
        {
            container?.Add(this);
            timer.Tick += (sender, e) => HideHint();
        }

        /// <summary>How long a hint stays up, in milliseconds; 0 or less keeps it up.</summary>
        public int AutoPopDelay { get; set; } = 5000;

        /// <summary>Shows the text just below and right of the screen point.</summary>
        public void ShowHint(string toolTip, Point screenPoint)
        {
            timer.Stop();
            if (string.IsNullOrEmpty(toolTip))
            {
                HideHint();
                return;
            }
            if (hint == null || hint.IsDisposed)
            {
                hint = new HintForm();
            }
            hint.SetText(toolTip);
            Rectangle area = Screen.FromPoint(screenPoint).WorkingArea;
            int x = Math.Max(area.Left, Math.Min(screenPoint.X + 16, area.Right - hint.Width));
            int y = Math.Max(area.Top, Math.Min(screenPoint.Y + 16, area.Bottom - hint.Height));
            hint.Location = new Point(x, y);
            if (!hint.Visible)
            {
                hint.Show();
            }
            if (AutoPopDelay > 0)
            {
                timer.Interval = AutoPopDelay;
                timer.Start();
            }
        }

        /// <summary>Hides the hint if one is shown.</summary>
        public void HideHint()
        {
            timer.Stop();
            if (hint != null && !hint.IsDisposed && hint.Visible)
            {
                hint.Hide();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timer.Dispose();
                hint?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>The hint window: a bordered label that never takes the focus.</summary>
        sealed class HintForm : Form
        {
            const int MaxTextWidth = 400;
            readonly Label label = new Label();

            public HintForm()
            {
                FormBorderStyle = FormBorderStyle.None;
                StartPosition = FormStartPosition.Manual;
                ShowInTaskbar = false;
                TopMost = true;
                BackColor = SystemColors.Info;
                ForeColor = SystemColors.InfoText;
                label.UseMnemonic = false;
                label.Location = new Point(4, 3);
                Controls.Add(label);
            }

            protected override bool ShowWithoutActivation => true;

            public void SetText(string text)
            {
                Size size = TextRenderer.MeasureText(text, Font, new Size(MaxTextWidth, 0),
                    TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
                label.Size = size;
                label.Text = text;
                ClientSize = new Size(size.Width + 8, size.Height + 6);
                Invalidate();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                e.Graphics.DrawRectangle(SystemPens.WindowFrame, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            }
        }
    }
}
