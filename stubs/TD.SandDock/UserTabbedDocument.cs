// Stand-in for TD.SandDock's UserTabbedDocument (not served): a UserControl shown as a document tab.
// Open shows it, Activate brings it to the front, Close hides it and raises Closed; TabImage is the
// picture its tab shows.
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

        /// <summary>
        /// Hides the tab and raises Closed; true when it was closed.
        /// </summary>
        public virtual bool Close()
        {
            Visible = false;
            OnClosed(EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Shows the tab in front of the other documents and gives it the focus.
        /// </summary>
        public virtual void Activate()
        {
            Visible = true;
            BringToFront();
            Focus();
        }

        protected virtual void OnClosed(EventArgs e)
        {
            Closed?.Invoke(this, e);
        }
    }
}
