/*
 * Progress spinner for the toolbar. Its visibility and enabled state follow the
 * ToolBarItemViewModel set as its data context.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.Progress;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;

namespace Zenranix.Modeler.Controls.ToolBar.Controls;

public class Spinner : Zenranix.Modeler.Controls.Progress.Spinner
{
    public Spinner(ToolBarItemViewModel viewModel)
    {
        this.DataContext = viewModel;
        this.BindDataContext(b => b.Visible, (ToolBarItemViewModel vm) => vm.Visible);
        this.BindDataContext(b => b.Enabled, (ToolBarItemViewModel vm) => vm.Enabled);
    }
}
