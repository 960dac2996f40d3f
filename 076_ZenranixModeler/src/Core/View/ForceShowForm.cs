using System;
using Eto.Forms;

namespace Zenranix.Modeler.Core.View
{
    public class ForceShowForm : Eto.Forms.Form
    {
        /// <summary>
        /// Shows the form modally through its native window, which does not raise the form's load
        /// events itself; they are raised here first. Blocks until the form closes.
        /// </summary>
        public void ShowDialog()
        {
            InitLoad();
            this.ToNative().ShowDialog();
        }

        private void InitLoad()
        {
            // Guards against running the load events twice once the form counts as loaded.
            if (Loaded)
            {
                return;
            }

            OnPreLoad(EventArgs.Empty);
            OnLoad(EventArgs.Empty);
            OnLoadComplete(EventArgs.Empty);
        }
    }
}
