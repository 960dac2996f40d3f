/*
 * Builds a status bar with three items added in order: a status label that takes up spare space,
 * an indeterminate progress bar and a language drop-down. Each control sits in a wrapping panel
 * made by AddStatusBarControl, and visibility is bound on those panels to the view model's
 * ProgressVisible and LanguagesVisible. All bindings go through the data context, which the
 * constructor sets only after the controls and their bindings exist.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.DropDowns;
using Zenranix.Modeler.Core.Gui;

namespace Zenranix.Modeler.Core.View.StatusBars
{
    public class StatusBar : StackLayout
    {
        private Panel progressBarPanel;
        private Panel languagesPanel;

        public StatusBar(StatusBarViewModel viewModel)
        {
            Style = "StatusBarStyle";
            AddStatusLabel();
            AddProgressBar();
            AddLanguagesDropDown(viewModel);
            DataContext = viewModel;
        }

        private void AddStatusLabel()
        {
            var label = new Label
            {
                Style = "StatusBarControlLabelLeftStyle"
            };
            label.TextBinding
                .BindDataContext((StatusBarViewModel vm) => vm.StatusText, DualBindingMode.OneWay);
            // Only the label expands, so it gets the left panel style and the width the other
            // items leave free.
            AddStatusBarControl(label, expand: true);
        }

        private void AddProgressBar()
        {
            var bar = new ProgressBar
            {
                Indeterminate = true,
                Style = "StatusBarProgressStyle"
            };
            // Starts hidden; the binding below then follows ProgressVisible once the data context
            // is set.
            progressBarPanel = AddStatusBarControl(bar, false, false);
            progressBarPanel.BindDataContext(c => c.Visible, (StatusBarViewModel vm) => vm.ProgressVisible, DualBindingMode.OneWay);
        }

        private void AddLanguagesDropDown(StatusBarViewModel viewModel)
        {
            // The item list is assigned directly rather than bound, so viewModel.Languages is read
            // once; each item shows its Description.
            var dropDown = new FlatDropDown
            {
                Style = "StatusBarLanguageStyle",
                DataStore = viewModel.Languages,
                ItemTextBinding = Binding.Property<LanguageViewModel, string>(vm => vm.Description),
            };
            // Two-way binding, so picking an item in the drop-down writes back to
            // CurrentLanguage.
            dropDown.SelectedValueBinding.BindDataContext((StatusBarViewModel vm) => vm.CurrentLanguage, DualBindingMode.TwoWay);
            // AddStatusBarControl adds this panel to Items.
            languagesPanel = AddStatusBarControl(dropDown, false, false);
            // Starts hidden like the progress bar and then follows LanguagesVisible.
            languagesPanel.BindDataContext(c => c.Visible, (StatusBarViewModel vm) => vm.LanguagesVisible, DualBindingMode.OneWay);
        }

        private Panel AddStatusBarControl(Control control, bool expand = false, bool initialVisibility = true)
        {
            // Example: expand true gives the left panel style and lets the item stretch; false
            // gives the right style and natural size.
            var style = expand ? "StatusBarControlPanelLeftStyle" : "StatusBarControlPanelRightStyle";
            var panel = new Panel
            {
                Content = control,
                Style = style,
                Visible = initialVisibility
            };
            // Items appear in the order the Add methods are called in the constructor.
            Items.Add(new StackLayoutItem(panel, VerticalAlignment.Bottom, expand));
            return panel;
        }
    }
}
