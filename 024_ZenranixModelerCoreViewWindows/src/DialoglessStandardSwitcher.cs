/*
 * When the switcher's selection moves to a document window, it marks that document selected. Tool
 * windows and null are ignored, and the base handler is not run.
 */
using ActiproSoftware.Windows.Controls.Docking;
using Zenranix.Modeler.Core.View.MainWindow;

namespace Zenranix.Modeler.Core.View.Windows
{
    internal class DialoglessStandardSwitcher : StandardSwitcher
    {
        protected override void OnSelectedWindowChanged(DockingWindow oldValue, DockingWindow newValue)
        {
            if (newValue is DocumentWindow document)
            {
                document.IsSelected = true;
            }
        }
    }
}
