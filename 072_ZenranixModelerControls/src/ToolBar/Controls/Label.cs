/*
 * Toolbar panel wrapping an Eto label whose text, visibility and automation id come from a
 * LabelViewModel.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Controls.UIAutomation;

namespace Zenranix.Modeler.Controls.ToolBar.Controls;

internal class Label : Panel
{
    public Label(LabelViewModel viewModel)
    {
        var label = new Eto.Forms.Label
        {
            DataContext = viewModel,
            Style = "ToolBarLabelStyle"
        };

        label.BindDataContext<Eto.Forms.Label, LabelViewModel, bool>(c => c.Visible, vm => vm.Visible);
        label.BindDataContextAutomationId();

        // Binds to the localized value of the view model's Text, not to the LocalizableString
        // itself.
        label.TextBinding.BindDataContext((LabelViewModel vm) => vm.Text.LocalizedValue);

        this.Content = label;
        this.Style = "ToolBarLabelStyle";
    }
}
