// Stand-in for the DevExpress WinForms controls, written on System.Windows.Forms.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    /// <summary>
    /// A tab control. A page chosen with <see cref="SelectedTabPage"/> before it is added is
    /// selected when it is added.
    /// </summary>
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        XtraTabPage pendingPage;

        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set
            {
                if (value != null && !TabPages.Contains(value))
                {
                    pendingPage = value;
                    return;
                }
                pendingPage = null;
                SelectedTab = value;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (pendingPage != null && e.Control == pendingPage)
            {
                pendingPage = null;
                SelectedTab = (TabPage)e.Control;
            }
        }
    }

    /// <summary>
    /// A page of an <see cref="XtraTabControl"/>.
    /// </summary>
    public class XtraTabPage : TabPage
    {
    }
}
