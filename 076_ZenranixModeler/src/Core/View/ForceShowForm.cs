using System;
using Eto.Forms;

namespace Zenranix.Modeler.Core.View
{
    public class ForceShowForm : Eto.Forms.Form
    {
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
