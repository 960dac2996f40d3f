/*
 * Builds the error list toolbar. It has toggle buttons for errors, deprecations and warnings whose
 * labels show the counts, a Check now button, a Limit to current tab toggle, and a button that
 * opens the suppression rules. Each toggle is synced both ways through property events. A change
 * to the button's Checked state writes to the matching view model flag, and a change to that flag
 * writes back to Checked. Count changes on the view model rebuild the label text from the current
 * values.
 */
using System.Linq.Expressions;
using Eto.Forms;
using Zenranix.Modeler.Controls.ToolBar;
using ToolBar = Zenranix.Modeler.Controls.ToolBar.ToolBar;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    internal class ErrorListToolbar : ToolBar
    {
        private readonly ErrorListViewModel viewModel;
        /// <summary>
        /// Label texts are computed each time they are read, so a label always shows the latest
        /// counts.
        /// </summary>
        private string ErrorText => $"{viewModel.ErrorCount} Errors";
        private string DeprecationText => $"{viewModel.DeprecationCount} Deprecations";
        /// <summary>
        /// With WarningCount 5 and SuppressedCount 2 the label is "5 Warnings (2 suppressed)". With
        /// SuppressedCount 0 it is just "5 Warnings".
        /// </summary>
        private string WarningText => viewModel.SuppressedCount > 0 ? $"{viewModel.WarningCount} Warnings ({viewModel.SuppressedCount} suppressed)" : $"{viewModel.WarningCount} Warnings";
        private const ToolBarItemAlignment LeftAlignment = ToolBarItemAlignment.Left;

        public ErrorListToolbar(ErrorListViewModel viewModel)
        {
            this.viewModel = viewModel;

            // The toggle starts with the saved ShowErrors value, so the first filter state matches
            // the settings.
            var errorButton = AddToggleButton(EtoIcons.Error, ErrorText, "", viewModel.ShowErrors, alignment: LeftAlignment);
            Binding.AddPropertyEvent(viewModel, vm => vm.ErrorCount, (_, __) => errorButton.Label = ErrorText);
            // Pushes the user's click into the view model, and the ShowErrors setter then filters
            // the list again.
            Binding.AddPropertyEvent(errorButton, vm => vm.Checked, (_, __) => viewModel.ShowErrors = errorButton.Checked);
            // Pulls the flag back into the button when the flag is changed from somewhere other
            // than this button.
            Binding.AddPropertyEvent(viewModel, vm => vm.ShowErrors, (_, __) => errorButton.Checked = viewModel.ShowErrors);

            var deprecationButton = AddToggleButton(EtoIcons.Deprecation, DeprecationText, "", viewModel.ShowDeprecations, alignment: LeftAlignment);
            Binding.AddPropertyEvent(viewModel, vm => vm.DeprecationCount, (_, __) => deprecationButton.Label = DeprecationText);
            Binding.AddPropertyEvent(deprecationButton, vm => vm.Checked, (_, __) => viewModel.ShowDeprecations = deprecationButton.Checked);
            Binding.AddPropertyEvent(viewModel, vm => vm.ShowDeprecations, (_, __) => deprecationButton.Checked = viewModel.ShowDeprecations);

            var warningButton = AddToggleButton(EtoIcons.Warning, WarningText, "", viewModel.ShowWarnings, alignment: LeftAlignment);
            Binding.AddPropertyEvent(viewModel, vm => vm.WarningCount, (_, __) => warningButton.Label = WarningText);
            // The warning label depends on two counts, so it is rebuilt when either one changes.
            Binding.AddPropertyEvent(viewModel, vm => vm.SuppressedCount, (_, __) => warningButton.Label = WarningText);
            Binding.AddPropertyEvent(warningButton, vm => vm.Checked, (_, __) => viewModel.ShowWarnings = warningButton.Checked);
            Binding.AddPropertyEvent(viewModel, vm => vm.ShowWarnings, (_, __) => warningButton.Checked = viewModel.ShowWarnings);
            // Starts a check through CheckForProblems, which calls backgroundCheckerUI.Check.
            AddButton(EtoIcons.Check, viewModel.CheckForProblems, "Check now");

            // This label has fixed text and no count, so only the Checked state is bound.
            var limitButton = AddToggleButton(EtoIcons.Page, "Limit to current tab", "", viewModel.LimitToCurrentTab, alignment: LeftAlignment);
            Binding.AddPropertyEvent(limitButton, vm => vm.Checked, (_, __) => viewModel.LimitToCurrentTab = limitButton.Checked);
            Binding.AddPropertyEvent(viewModel, vm => vm.LimitToCurrentTab, (_, __) => limitButton.Checked = viewModel.LimitToCurrentTab);

            // Opens the suppression rules through EditSuppressions, which calls
            // model.EditSuppressions.
            AddButton(EtoIcons.WarningSuppression, viewModel.EditSuppressions, "Suppression rules");
        }
    }
}
