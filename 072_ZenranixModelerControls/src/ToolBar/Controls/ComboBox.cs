/*
 * Toolbar combo box driven by a ComboBoxViewModel. Items, enabled, visible and automation id
 * follow the view model one way. Text is bound both ways to SelectedValue, converting between
 * localizable strings and plain text.
 */
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Controls.UIAutomation;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.ToolBar.Controls;

internal class ComboBox : Eto.Forms.ComboBox
{
    public ComboBox(ComboBoxViewModel viewModel)
    {
        this.DataContext = viewModel;
        // The text is seeded directly before the bindings exist.
        this.Text = viewModel.SelectedValue;

        // Items are cast to object for the DataStore and back to LocalizableString.
        this.BindDataContext(
            c => c.DataStore,
            (ToolBarItemViewModel vm) => viewModel.Items,
            strings => strings.Cast<object>(),
            objects => objects.Cast<LocalizableString>(),
            DualBindingMode.OneWay
        );

        this.BindDataContextAutomationId();

        this.BindDataContext(c => c.Enabled, (ToolBarItemViewModel vm) => vm.Enabled);
        this.BindDataContext(c => c.Visible, (ToolBarItemViewModel vm) => vm.Visible);

        this.BindDataContext(
            c => c.SelectedValue,
            (ComboBoxViewModel vm) => vm.SelectedValue,
            localizableString => localizableString,
            selectedObject => (LocalizableString)selectedObject,
            DualBindingMode.OneWay
        );

        // Two-way on Text: typed or picked text becomes the selected value as it is written.
        var textBinding = this.BindDataContext(
            cb => cb.Text,
            (ComboBoxViewModel vm) => vm.SelectedValue,
            localizableString => (string)localizableString,
            (string text) => text.NotI18n(),
            DualBindingMode.TwoWay
        );

        // Enter pushes the current text to the view model explicitly through the text binding.
        this.KeyDown += (_, e) =>
        {
            if (e.Key == Keys.Enter)
            {
                textBinding.Update(BindingUpdateMode.Source);
            }
        };
    }
}
