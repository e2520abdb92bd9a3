// Stand-in for the DevExpress WinForms controls, written on System.Windows.Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>Handles a click on a bar item.</summary>
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>Handles a change of the highlighted menu entry.</summary>
    public delegate void HighlightedLinkChangedEventHandler(object sender, HighlightedLinkChangedEventArgs e);

    /// <summary>
    /// Says which item was clicked, and through which link.
    /// </summary>
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link)
        {
            Item = item;
            Link = link;
        }

        public BarItem Item { get; }

        public BarItemLink Link { get; }
    }

    /// <summary>
    /// Says which link is highlighted now (null for none) and which one was before.
    /// </summary>
    public class HighlightedLinkChangedEventArgs : EventArgs
    {
        public HighlightedLinkChangedEventArgs(BarItemLink link, BarItemLink prevLink)
        {
            Link = link;
            PrevLink = prevLink;
        }

        public BarItemLink Link { get; }

        public BarItemLink PrevLink { get; }
    }

    /// <summary>
    /// Owns the bar items of a form and reports which menu entry the mouse is on.
    /// </summary>
    public class BarManager : Component, ISupportInitialize
    {
        BarItemLink highlightedLink;

        public BarManager(IContainer container)
        {
            container?.Add(this);
        }

        /// <summary>Raised when the mouse moves onto a menu entry, leaves it, or the menu closes.</summary>
        public event HighlightedLinkChangedEventHandler HighlightedLinkChanged;

        /// <summary>The dock controls placed on the form; they stay empty.</summary>
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();

        /// <summary>The form the manager serves.</summary>
        public Control Form { get; set; }

        /// <summary>The controller that callers use to show hints for the items.</summary>
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }

        /// <summary>Nothing to do: links are created when items are added.</summary>
        public void ForceLinkCreate()
        {
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal void SetHighlightedLink(BarItemLink link)
        {
            if (link == highlightedLink)
            {
                return;
            }
            BarItemLink prevLink = highlightedLink;
            highlightedLink = link;
            HighlightedLinkChanged?.Invoke(this, new HighlightedLinkChangedEventArgs(link, prevLink));
        }
    }

    /// <summary>
    /// An empty strip docked to one edge of the form, where a toolbar would go.
    /// </summary>
    public class BarDockControl : Control
    {
        public BarManager Manager { get; set; }
    }

    /// <summary>
    /// A command that can be placed in menus. Clicking one of its links raises <see cref="ItemClick"/>.
    /// </summary>
    public abstract class BarItem
    {
        internal readonly List<BarItemLink> Links = new List<BarItemLink>();

        public event ItemClickEventHandler ItemClick;

        public string Caption { get; set; }

        public object Tag { get; set; }

        public BarManager Manager { get; set; }

        /// <summary>Raises ItemClick as a click on the item's first link would.</summary>
        public void PerformClick()
        {
            OnItemClick(Links.Count > 0 ? Links[0] : null);
        }

        internal void OnItemClick(BarItemLink link)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));
        }
    }

    /// <summary>
    /// A plain command item shown with its caption.
    /// </summary>
    public class BarButtonItem : BarItem
    {
        public BarButtonItem(BarManager manager, string caption)
        {
            Manager = manager;
            Caption = caption;
        }
    }

    /// <summary>
    /// One appearance of an item in a menu.
    /// </summary>
    public class BarItemLink
    {
        internal BarItemLink(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; }
    }

    /// <summary>
    /// The links of a menu, in display order.
    /// </summary>
    public class BarItemLinkCollection : IEnumerable<BarItemLink>
    {
        readonly List<BarItemLink> links = new List<BarItemLink>();

        internal BarItemLinkCollection()
        {
        }

        public int Count => links.Count;

        public BarItemLink this[int index] => links[index];

        /// <summary>Adds a link to the item at the end and returns it.</summary>
        public BarItemLink Add(BarItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            BarItemLink link = new BarItemLink(item);
            item.Links.Add(link);
            links.Add(link);
            return link;
        }

        public void Clear()
        {
            foreach (BarItemLink link in links)
            {
                link.Item.Links.Remove(link);
            }
            links.Clear();
        }

        public IEnumerator<BarItemLink> GetEnumerator()
        {
            return links.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A context menu of item links, shown at a screen point as a ContextMenuStrip.
    /// </summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        ContextMenuStrip menu;

        public PopupMenu(IContainer container)
        {
            container?.Add(this);
        }

        public BarManager Manager { get; set; }

        public string Name { get; set; }

        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

        /// <summary>Shows one entry per link at the screen point.</summary>
        public void ShowPopup(Point screenPoint)
        {
            menu?.Dispose();
            menu = new ContextMenuStrip();
            foreach (BarItemLink link in ItemLinks)
            {
                BarItemLink current = link;
                ToolStripMenuItem entry = new ToolStripMenuItem(link.Item.Caption);
                entry.Click += (sender, e) => current.Item.OnItemClick(current);
                entry.MouseEnter += (sender, e) => Manager?.SetHighlightedLink(current);
                entry.MouseLeave += (sender, e) => Manager?.SetHighlightedLink(null);
                menu.Items.Add(entry);
            }
            menu.Closed += (sender, e) => Manager?.SetHighlightedLink(null);
            menu.Show(screenPoint);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                menu?.Dispose();
                menu = null;
            }
            base.Dispose(disposing);
        }
    }
}
