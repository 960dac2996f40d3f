/*
 * View model for the toolbar demo dialog. It only creates and exposes one ToolBarViewModel.
 */
using Eto.Forms;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.RadioButtons.ViewModels;
using Zenranix.Modeler.Controls.Search.ViewModels;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.Demo
{
    class ToolBarDemoDialogViewModel : ViewModel
    {
        public ToolBarViewModel ToolBarViewModel { get; }

        public ToolBarDemoDialogViewModel()
        {
            // The property is get-only, so bindings keep this same instance for the dialog's
            // lifetime.
            ToolBarViewModel = new ToolBarViewModel();
        }
    }
}
