// Stand-in for TD.SandDock's UserTabbedDocument (not served): a UserControl shown as a document tab.
// Open shows it, Close hides it and raises Closed; TabImage is the picture its tab shows.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TD.SandDock
{
    public class UserTabbedDocument : UserControl
    {
        public event EventHandler Closed;

        public Image TabImage { get; set; }

        public virtual void Open()
        {
            Visible = true;
        }

        public virtual void Close()
        {
            Visible = false;
            OnClosed(EventArgs.Empty);
        }

        protected virtual void OnClosed(EventArgs e)
        {
            Closed?.Invoke(this, e);
        }
    }
}
