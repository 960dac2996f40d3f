/*
 * Horizontal status bar split into a left group and a right group, separated by a stretching
 * filler. The constructor places the status label and cancel button on the left. It places the
 * progress bar, branch status control and language drop-down on the right, each wrapped in a
 * styled panel. Finally it assigns the view model as DataContext, so every binding resolves
 * against it. Most panels get their visibility from view model flags rather than from direct
 * assignment.
 */
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Modeler.Controls;

namespace Zenranix.Modeler.Core.View.StatusBars
{
    public class StatusBar : StackLayout
    {
        private readonly StackLayout leftSideLayout;
        private readonly StackLayout rightSideLayout;

        public StatusBar(StatusBarViewModel viewModel)
        {
            Style = StatusBarStyling.STATUS_BAR_STYLE;

            Items.Add(leftSideLayout = new StackLayout
            {
                Style = StatusBarStyling.STATUS_BAR_STYLE
            });
            // This expanding empty panel pushes the right-hand group to the far edge of the bar.
            Items.Add(new StackLayoutItem(new Panel(), true));
            Items.Add(rightSideLayout = new StackLayout
            {
                Style = StatusBarStyling.STATUS_BAR_STYLE
            });

            AddStatusLabel();
            AddCancelButton();
            AddProgressBar();
            AddBranchStatusControl(viewModel.CurrentBranchStatusViewModel);
            AddLanguagesDropDown(viewModel.Languages);

            // The bindings declared above take effect against this view model once it is assigned
            // here.
            DataContext = viewModel;
        }

        private void AddStatusLabel()
        {
            var label = new Label
            {
                ID = "StatusBarLabel",
                Style = StatusBarStyling.STATUS_BAR_CONTROL_LABEL_LEFT_STYLE
            };
            // Binds the label text to StatusText. The forward converter passes the localizable
            // string through unchanged, and the back converter returns null.
            label.BindDataContext(l => l.Text, (StatusBarViewModel vm) => vm.StatusText, localizableString => localizableString, _ => null);

            AddLeftSideControl(label, initialVisibility: true);
        }

        private void AddCancelButton()
        {
            // DataContext is cast when the button is clicked, so the click reaches whatever view
            // model is current at that moment.
            var button = new Button((_, _) => ((StatusBarViewModel)DataContext).CancelBestPracticeBotInspection())
            {
                Text = "Cancel"
            };

            // The visibility binding sits on the wrapping panel, not on the button. The panel
            // starts visible and is then hidden whenever ShowCancelButton is false.
            AddLeftSideControl(button, initialVisibility: true).BindDataContext(c => c.Visible, (StatusBarViewModel vm) => vm.ShowCancelButton);
        }

        private void AddProgressBar()
        {
            var progressBar = new Controls.Progress.ProgressBar
            {
                Style = StatusBarStyling.STATUS_BAR_PROGRESS_STYLE
            };
            progressBar.BindDataContext(c => c.Indeterminate, (StatusBarViewModel vm) => vm.ProgressIndeterminate);

            AddRightSideControl(progressBar).BindDataContext(c => c.Visible, (StatusBarViewModel vm) => vm.ProgressVisible);
        }

        private void AddLanguagesDropDown(IEnumerable<LanguageViewModel> languages)
        {
            var dropDown = new DropDown
            {
                DataStore = languages,
                ItemTextBinding = Binding.Property<LanguageViewModel, string>(vm => vm.Description)
            };
            // This binding is two-way. Choosing an item writes CurrentLanguage, and a change to
            // CurrentLanguage in the view model moves the selection.
            dropDown.SelectedValueBinding.BindDataContext((StatusBarViewModel vm) => vm.CurrentLanguage, DualBindingMode.TwoWay);

            AddRightSideControl(dropDown).BindDataContext(c => c.Visible, (StatusBarViewModel vm) => vm.LanguagesVisible);
        }

        private Panel AddLeftSideControl(Control control, bool initialVisibility = false)
        {
            // Wrapping each control in a panel applies the side-specific padding and lets
            // visibility be switched on the wrapper. Panels start hidden unless initialVisibility
            // is true.
            var panel = new Panel { Content = control, Style = StatusBarStyling.STATUS_BAR_CONTROL_PANEL_LEFT_STYLE, Visible = initialVisibility };
            leftSideLayout.Items.Add(new StackLayoutItem(panel, VerticalAlignment.Center));

            return panel;
        }

        private Panel AddRightSideControl(Control control, bool initialVisibility = false)
        {
            var panel = new Panel { Content = control, Style = StatusBarStyling.STATUS_BAR_CONTROL_PANEL_RIGHT_STYLE, Visible = initialVisibility };
            rightSideLayout.Items.Add(new StackLayoutItem(panel, VerticalAlignment.Center));

            return panel;
        }

        private void AddBranchStatusControl(IVersionControlViewModel viewModelCurrentBranchStatusViewModel)
        {
            this.AddRightSideControl(viewModelCurrentBranchStatusViewModel.CreateControl(), initialVisibility: true);
        }
    }
}
