// Stand-in for the DevExpress WinForms controls, written on System.Windows.Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>Kinds of editor button.</summary>
    public enum ButtonPredefines
    {
        /// <summary>The editor's own button (the spin arrows of a SpinEdit).</summary>
        Default,
        /// <summary>A drop-down arrow.</summary>
        Combo,
    }

    /// <summary>How a combo box takes text.</summary>
    public enum TextEditStyles
    {
        /// <summary>Free typing.</summary>
        Standard,
        /// <summary>Only the listed items can be chosen.</summary>
        DisableTextEditor,
    }

    /// <summary>Border of an editor.</summary>
    public enum BorderStyles
    {
        Default,
        NoBorder,
    }

    /// <summary>
    /// A button declared on an editor. The stand-in's editors draw their own buttons, so it is only kept.
    /// </summary>
    public class EditorButton
    {
        public EditorButton()
            : this(ButtonPredefines.Default)
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        internal ButtonPredefines Kind { get; }
    }

    /// <summary>
    /// One choice of a RadioGroup: a value and the text shown for it.
    /// </summary>
    public class RadioGroupItem
    {
        public RadioGroupItem(object value, string description)
        {
            Value = value;
            Description = description;
        }

        internal object Value { get; }

        internal string Description { get; }
    }

    /// <summary>
    /// The items of a RadioGroup; the group rebuilds its buttons when they change.
    /// </summary>
    public class RadioGroupItemCollection
    {
        readonly List<RadioGroupItem> items = new List<RadioGroupItem>();
        readonly Action changed;

        internal RadioGroupItemCollection(Action changed)
        {
            this.changed = changed;
        }

        internal IList<RadioGroupItem> List => items;

        public void AddRange(RadioGroupItem[] items)
        {
            this.items.AddRange(items);
            changed();
        }
    }

    /// <summary>
    /// The items of a combo box, kept in the combo box itself (so sorted when it is sorted).
    /// </summary>
    public class ComboBoxItemCollection : IEnumerable
    {
        readonly ComboBox owner;

        internal ComboBoxItemCollection(ComboBox owner)
        {
            this.owner = owner;
        }

        public void Add(object item)
        {
            owner.Items.Add(item);
        }

        public void AddRange(ICollection items)
        {
            owner.BeginUpdate();
            try
            {
                foreach (object item in items)
                {
                    owner.Items.Add(item);
                }
            }
            finally
            {
                owner.EndUpdate();
            }
        }

        public IEnumerator GetEnumerator()
        {
            return owner.Items.GetEnumerator();
        }
    }
}
