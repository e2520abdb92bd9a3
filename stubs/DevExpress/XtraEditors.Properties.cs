// Stand-in for the DevExpress WinForms controls, written on System.Windows.Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Settings of a text editor. Appearance.ForeColor colours the editor's text
    /// (Color.Empty gives the normal window text colour).
    /// </summary>
    public class TextEditProperties : ISupportInitialize
    {
        internal TextEditProperties(Control owner)
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (sender, e) =>
            {
                Color color = Appearance.ForeColor;
                owner.ForeColor = color.IsEmpty ? SystemColors.WindowText : color;
            };
        }

        public AppearanceObject Appearance { get; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>
    /// Settings of an editor with buttons. The buttons are kept; the editor draws its own.
    /// </summary>
    public class ButtonEditProperties : TextEditProperties
    {
        internal ButtonEditProperties(Control owner)
            : base(owner)
        {
        }

        public List<EditorButton> Buttons { get; } = new List<EditorButton>();
    }

    /// <summary>
    /// Settings of a <see cref="ComboBoxEdit"/>: its items, sorting, list height and typing.
    /// </summary>
    public class ComboBoxProperties : ButtonEditProperties
    {
        readonly ComboBox owner;
        TextEditStyles textEditStyle = TextEditStyles.Standard;

        internal ComboBoxProperties(ComboBox owner)
            : base(owner)
        {
            this.owner = owner;
            Items = new ComboBoxItemCollection(owner);
        }

        public ComboBoxItemCollection Items { get; }

        /// <summary>Keeps the items sorted by their ToString.</summary>
        public bool Sorted
        {
            get { return owner.Sorted; }
            set { owner.Sorted = value; }
        }

        /// <summary>How many rows the open list shows.</summary>
        public int DropDownRows
        {
            get { return owner.MaxDropDownItems; }
            set { owner.MaxDropDownItems = Math.Max(1, Math.Min(100, value)); }
        }

        /// <summary>DisableTextEditor makes a drop-down list; Standard allows free text.</summary>
        public TextEditStyles TextEditStyle
        {
            get { return textEditStyle; }
            set
            {
                textEditStyle = value;
                owner.DropDownStyle = value == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            }
        }
    }

    /// <summary>
    /// Settings of a <see cref="SpinEdit"/>: its edit mask (which sets the decimal places) and maximum.
    /// </summary>
    public class SpinEditProperties : ButtonEditProperties
    {
        readonly NumericUpDown owner;

        internal SpinEditProperties(NumericUpDown owner)
            : base(owner)
        {
            this.owner = owner;
            Mask = new MaskProperties(owner);
        }

        public MaskProperties Mask { get; }

        public decimal MaxValue
        {
            get { return owner.Maximum; }
            set { owner.Maximum = value; }
        }
    }

    /// <summary>
    /// The numeric edit mask of a <see cref="SpinEdit"/>. The digits after the '.' give the decimal
    /// places shown: "#.##" shows two, "##0" none.
    /// </summary>
    public class MaskProperties
    {
        readonly NumericUpDown owner;
        string editMask = string.Empty;

        internal MaskProperties(NumericUpDown owner)
        {
            this.owner = owner;
        }

        public string EditMask
        {
            get { return editMask; }
            set
            {
                editMask = value ?? string.Empty;
                int places = 0;
                int point = editMask.IndexOf('.');
                if (point >= 0)
                {
                    for (int i = point + 1; i < editMask.Length && (editMask[i] == '#' || editMask[i] == '0'); i++)
                    {
                        places++;
                    }
                }
                owner.DecimalPlaces = places;
            }
        }
    }

    /// <summary>
    /// Settings of a <see cref="CheckEdit"/>: the caption is the check box's text.
    /// </summary>
    public class CheckEditProperties : ISupportInitialize
    {
        readonly CheckBox owner;

        internal CheckEditProperties(CheckBox owner)
        {
            this.owner = owner;
        }

        public string Caption
        {
            get { return owner.Text; }
            set { owner.Text = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>
    /// Settings of a <see cref="RadioGroup"/>: items, column count, border and background.
    /// </summary>
    public class RadioGroupProperties : ISupportInitialize
    {
        readonly RadioGroup owner;
        int columns;
        BorderStyles borderStyle = BorderStyles.Default;

        internal RadioGroupProperties(RadioGroup owner)
        {
            this.owner = owner;
            Items = new RadioGroupItemCollection(owner.RebuildButtons);
            Appearance = new AppearanceObject();
            Appearance.Changed += (sender, e) =>
            {
                if (Appearance.Options.UseBackColor && !Appearance.BackColor.IsEmpty)
                {
                    owner.BackColor = Appearance.BackColor;
                }
            };
        }

        public AppearanceObject Appearance { get; }

        public RadioGroupItemCollection Items { get; }

        /// <summary>Number of columns; 0 or 1 gives one column.</summary>
        public int Columns
        {
            get { return columns; }
            set
            {
                columns = value;
                owner.PerformLayout();
            }
        }

        public BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                owner.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
