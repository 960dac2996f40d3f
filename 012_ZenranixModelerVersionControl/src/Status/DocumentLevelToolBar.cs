/*
 * Builds the toolbar for a single document's changes; beyond what the base toolbar provides, it
 * adds only the purely visual changes toggle.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.VersionControl.Status
{
    internal class DocumentLevelToolBar : VersionControlToolbar
    {
        public DocumentLevelToolBar(RelayCommand backCommand, RelayCommand goToCommand, System.Action showPurelyVisualChangesChangedHandler)
            : base(backCommand, goToCommand, showPurelyVisualChangesChangedHandler)
        {
            AddPurelyVisualChangesToggleButton();
        }
    }
}
