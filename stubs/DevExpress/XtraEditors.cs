// Stand-in for the DevExpress WinForms controls, written on System.Windows.Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A form. IconOptions.ShowIcon is the form's ShowIcon.
    /// </summary>
    public class XtraForm : Form
    {
        public XtraForm()
        {
            IconOptions = new FormIconOptions(this);
        }

        public FormIconOptions IconOptions { get; }
    }

    /// <summary>
    /// Icon settings of an <see cref="XtraForm"/>.
    /// </summary>
    public class FormIconOptions
    {
        readonly Form owner;

        internal FormIconOptions(Form owner)
        {
            this.owner = owner;
        }

        public bool ShowIcon
        {
            get { return owner.ShowIcon; }
            set { owner.ShowIcon = value; }
        }
    }

    /// <summary>A push button.</summary>
    public class SimpleButton : Button
    {
    }

    /// <summary>How a <see cref="LabelControl"/> sizes itself to its text.</summary>
    public enum LabelAutoSizeMode
    {
        /// <summary>Keeps the size it is given.</summary>
        None,
        /// <summary>Fits width and height to the text on one line.</summary>
        Horizontal,
        /// <summary>Keeps its width, wraps the text and fits the height.</summary>
        Vertical,
    }

    /// <summary>
    /// A label that by default fits itself to its text (<see cref="LabelAutoSizeMode.Horizontal"/>).
    /// </summary>
    public class LabelControl : Label
    {
        LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Horizontal;

        public LabelControl()
        {
            AutoSize = true;
        }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set
            {
                autoSizeMode = value;
                AutoSize = value == LabelAutoSizeMode.Horizontal;
                FitHeight();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitHeight();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            FitHeight();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FitHeight();
        }

        void FitHeight()
        {
            if (autoSizeMode != LabelAutoSizeMode.Vertical)
            {
                return;
            }
            TextFormatFlags flags = TextFormatFlags.WordBreak | (UseMnemonic ? TextFormatFlags.Default : TextFormatFlags.NoPrefix);
            int width = Math.Max(1, ClientSize.Width - Padding.Horizontal);
            Size size = TextRenderer.MeasureText(Text.Length == 0 ? " " : Text, Font, new Size(width, int.MaxValue), flags);
            int height = size.Height + Padding.Vertical + (Height - ClientSize.Height);
            if (Height != height)
            {
                Height = height;
            }
        }
    }

    /// <summary>A group box with a caption.</summary>
    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>
    /// A one-line text box that raises <see cref="EditValueChanged"/> on every change of its text.
    /// </summary>
    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new TextEditProperties(this);
        }

        public event EventHandler EditValueChanged;

        public TextEditProperties Properties { get; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A combo box. With TextEditStyles.DisableTextEditor it is a drop-down list; otherwise any text
    /// can be typed. Setting Text to an item's ToString selects that item.
    /// </summary>
    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            Properties = new ComboBoxProperties(this);
        }

        public ComboBoxProperties Properties { get; }

        public override string Text
        {
            get
            {
                if (DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    return SelectedItem == null ? string.Empty : GetItemText(SelectedItem);
                }
                return base.Text;
            }
            set
            {
                string text = value ?? string.Empty;
                int index = -1;
                for (int i = 0; i < Items.Count; i++)
                {
                    if (GetItemText(Items[i]) == text)
                    {
                        index = i;
                        break;
                    }
                }
                if (index >= 0)
                {
                    SelectedIndex = index;
                }
                else
                {
                    SelectedIndex = -1;
                    if (DropDownStyle != ComboBoxStyle.DropDownList)
                    {
                        base.Text = text;
                    }
                }
            }
        }
    }

    /// <summary>
    /// A number box with spin buttons holding a decimal Value. Values set from code are kept within
    /// 0 and Properties.MaxValue.
    /// </summary>
    public class SpinEdit : NumericUpDown
    {
        public SpinEdit()
        {
            Properties = new SpinEditProperties(this);
        }

        public SpinEditProperties Properties { get; }

        public new decimal Value
        {
            get { return base.Value; }
            set { base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }

        /// <summary>The value as a boxed decimal; setting converts with Convert.ToDecimal.</summary>
        public object EditValue
        {
            get { return Value; }
            set { Value = Convert.ToDecimal(value, CultureInfo.CurrentCulture); }
        }
    }

    /// <summary>
    /// Shows a colour as a swatch with its name; the button picks another with a ColorDialog.
    /// </summary>
    public class ColorEdit : Panel
    {
        readonly Panel swatch = new Panel();
        readonly Label name = new Label();
        readonly Button button = new Button();
        Color color = Color.Empty;

        public ColorEdit()
        {
            Properties = new ButtonEditProperties(this);
            BorderStyle = BorderStyle.Fixed3D;
            BackColor = SystemColors.Window;
            Size = new Size(100, 20);

            name.Dock = DockStyle.Fill;
            name.TextAlign = ContentAlignment.MiddleLeft;
            name.UseMnemonic = false;
            button.Dock = DockStyle.Right;
            button.Width = 18;
            button.BackColor = SystemColors.Control;
            button.Paint += PaintArrow;
            button.Click += (sender, e) => PickColor();
            swatch.Dock = DockStyle.Left;
            swatch.Width = 24;
            swatch.Margin = new Padding(2);
            // Docking runs from the last added control back to the first, so the fill goes first.
            Controls.Add(name);
            Controls.Add(button);
            Controls.Add(swatch);
            ShowColor();
        }

        public ButtonEditProperties Properties { get; }

        public Color Color
        {
            get { return color; }
            set
            {
                color = value;
                ShowColor();
            }
        }

        /// <summary>The colour, boxed; anything but a Color sets Color.Empty.</summary>
        public object EditValue
        {
            get { return color; }
            set { Color = value is Color ? (Color)value : Color.Empty; }
        }

        void PickColor()
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                if (!color.IsEmpty)
                {
                    dialog.Color = color;
                }
                if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    Color = dialog.Color;
                }
            }
        }

        void PaintArrow(object sender, PaintEventArgs e)
        {
            Rectangle r = button.ClientRectangle;
            int x = r.Left + r.Width / 2;
            int y = r.Top + r.Height / 2 - 1;
            Point[] arrow = { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) };
            e.Graphics.FillPolygon(button.Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText, arrow);
        }

        void ShowColor()
        {
            swatch.BackColor = color.IsEmpty ? SystemColors.Window : Color.FromArgb(255, color);
            swatch.BorderStyle = color.IsEmpty ? BorderStyle.None : BorderStyle.FixedSingle;
            name.Text = color.IsEmpty ? string.Empty
                : color.IsNamedColor ? color.Name
                : string.Format(CultureInfo.CurrentCulture, "{0}, {1}, {2}", color.R, color.G, color.B);
        }
    }

    /// <summary>
    /// A combo box listing the installed font families; Text is the chosen (or typed) family name.
    /// </summary>
    public class FontEdit : ComboBox
    {
        public FontEdit()
        {
            Properties = new ButtonEditProperties(this);
            DropDownStyle = ComboBoxStyle.DropDown;
            BeginUpdate();
            foreach (FontFamily family in FontFamily.Families)
            {
                Items.Add(family.Name);
            }
            EndUpdate();
        }

        public ButtonEditProperties Properties { get; }
    }

    /// <summary>A check box whose text is Properties.Caption.</summary>
    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new CheckEditProperties(this);
        }

        public CheckEditProperties Properties { get; }
    }

    /// <summary>
    /// A group of radio buttons, one per item, laid out column by column in Properties.Columns
    /// columns. SelectedIndex is -1 while none is chosen.
    /// </summary>
    public class RadioGroup : Panel
    {
        readonly List<RadioButton> buttons = new List<RadioButton>();
        int selectedIndex = -1;
        bool updating;

        public RadioGroup()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Properties = new RadioGroupProperties(this);
            BorderStyle = BorderStyle.Fixed3D;
        }

        public event EventHandler SelectedIndexChanged;

        public RadioGroupProperties Properties { get; }

        /// <summary>The chosen item, or -1; other values throw ArgumentOutOfRangeException.</summary>
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value < -1 || value >= buttons.Count)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), value, "No such item in the radio group.");
                }
                SetSelected(value);
            }
        }

        internal void RebuildButtons()
        {
            SuspendLayout();
            foreach (RadioButton button in buttons)
            {
                Controls.Remove(button);
                button.Dispose();
            }
            buttons.Clear();
            foreach (RadioGroupItem item in Properties.Items.List)
            {
                RadioButton button = new RadioButton();
                button.Text = item.Description;
                button.TextAlign = ContentAlignment.MiddleLeft;
                button.CheckedChanged += OnButtonCheckedChanged;
                buttons.Add(button);
                Controls.Add(button);
            }
            ResumeLayout(false);
            SetSelected(selectedIndex < buttons.Count ? selectedIndex : -1);
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int count = buttons.Count;
            if (count == 0)
            {
                return;
            }
            int columns = Math.Max(1, Properties.Columns);
            int rows = (count + columns - 1) / columns;
            Rectangle area = DisplayRectangle;
            for (int i = 0; i < count; i++)
            {
                int column = i / rows;
                int row = i % rows;
                int left = area.Left + area.Width * column / columns;
                int right = area.Left + area.Width * (column + 1) / columns;
                int top = area.Top + area.Height * row / rows;
                int bottom = area.Top + area.Height * (row + 1) / rows;
                buttons[i].SetBounds(left + 2, top, Math.Max(0, right - left - 2), bottom - top);
            }
        }

        void OnButtonCheckedChanged(object sender, EventArgs e)
        {
            RadioButton button = (RadioButton)sender;
            if (!updating && button.Checked)
            {
                SetSelected(buttons.IndexOf(button));
            }
        }

        void SetSelected(int index)
        {
            updating = true;
            try
            {
                for (int i = 0; i < buttons.Count; i++)
                {
                    buttons[i].Checked = i == index;
                }
            }
            finally
            {
                updating = false;
            }
            if (index != selectedIndex)
            {
                selectedIndex = index;
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
