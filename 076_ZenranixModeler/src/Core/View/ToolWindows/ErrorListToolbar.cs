/*
 * Builds the error list toolbar. It has toggle buttons for errors, deprecations, warnings and
 * limiting to the current tab, plus plain buttons for checking now, suppression rules and CSV
 * export. Each toggle is kept in two-way sync with a view model flag through one
 * PropertyChangeMonitor. A button's Checked change writes the flag, and a flag change sets Checked
 * back. Count notifications rebuild the button labels from the text properties. The order of the
 * Add calls sets the order of the buttons.
 */
using System.Linq.Expressions;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal class ErrorListToolbar : ToolBar
	{
		public ErrorListToolbar(ErrorListViewModel viewModel)
		{
			this.viewModel = viewModel;

			// The button starts from the current ShowErrors value, so button and view model agree
			// before the handlers are attached.
			var errorButton = AddToggleButton(EtoIcons.Error, ErrorText, null, viewModel.ShowErrors, ToggleButtonHighlightType.Red).WithAutomationId("Errors");

			propertyChangeMonitor.AddPropertyEvent(viewModel, "ErrorCount", () =>
			{
				// ErrorText reads ErrorCount at the moment the notification arrives, so the label
				// shows the new count.
				errorButton.Label = ErrorText;
			});

			propertyChangeMonitor.AddPropertyEvent(errorButton, "Checked", () =>
			{
				viewModel.ShowErrors = errorButton.Checked;
			});
			propertyChangeMonitor.AddPropertyEvent(viewModel, "ShowErrors", () =>
			{
				errorButton.Checked = viewModel.ShowErrors;
			});

			var deprecationButton = AddToggleButton(EtoIcons.Deprecation, DeprecationText, null, viewModel.ShowDeprecations, ToggleButtonHighlightType.Amber).WithAutomationId("Deprecations");

			propertyChangeMonitor.AddPropertyEvent(viewModel, "DeprecationCount", () =>
			{
				deprecationButton.Label = DeprecationText;
			});

			propertyChangeMonitor.AddPropertyEvent(deprecationButton, "Checked", () =>
			{
				viewModel.ShowDeprecations = deprecationButton.Checked;
			});
			propertyChangeMonitor.AddPropertyEvent(viewModel, "ShowDeprecations", () =>
			{
				deprecationButton.Checked = viewModel.ShowDeprecations;
			});

			var warningButton = AddToggleButton(EtoIcons.Warning, WarningText,null, viewModel.ShowWarnings, ToggleButtonHighlightType.Amber).WithAutomationId("Warnings");

			propertyChangeMonitor.AddPropertyEvent(viewModel, "WarningCount", () =>
			{
				warningButton.Label = WarningText;
			});
			// The warning label also shows the suppressed count, so a change to either count
			// rebuilds it.
			propertyChangeMonitor.AddPropertyEvent(viewModel, "SuppressedCount", () =>
			{
				warningButton.Label = WarningText;
			});
			propertyChangeMonitor.AddPropertyEvent(warningButton, "Checked", () =>
			{
				viewModel.ShowWarnings = warningButton.Checked;
			});
			propertyChangeMonitor.AddPropertyEvent(viewModel, "ShowWarnings", () =>
			{
				warningButton.Checked = viewModel.ShowWarnings;
			});

			AddButton(EtoIcons.ErrorCheck, viewModel.CheckForProblems, "Check now".I18n());

			// Unlike the count toggles, this button's label is fixed and needs no refresh handler.
			var limitButton = AddToggleButton(EtoIcons.Filter, "Limit to current tab".I18n(), null, viewModel.LimitToCurrentTab, ToggleButtonHighlightType.Blue);

			propertyChangeMonitor.AddPropertyEvent(limitButton, "Checked", () =>
			{
				viewModel.LimitToCurrentTab = limitButton.Checked;
			});
			propertyChangeMonitor.AddPropertyEvent(viewModel, "LimitToCurrentTab", () =>
			{
				limitButton.Checked = viewModel.LimitToCurrentTab;
			});

			AddButton(EtoIcons.WarningSuppression, viewModel.EditSuppressions, "Suppression rules".I18n());

			// Sets the export button apart from the others.
			AddSeparatorIfNecessary();
			AddButton(EtoIcons.ExportCSV, viewModel.ExportCsv, "Export".I18n(), "Export the content of Error List pane as a CSV file".I18n());
		}

		/// <summary>
		/// The first count picks the singular or plural form and the second fills {0}; for example,
		/// ErrorCount 3 gives "3 Errors" and 1 gives "1 Error".
		/// </summary>
		private LocalizableString ErrorText => "{0} Error".I18nPlural("{0} Errors", viewModel.ErrorCount, viewModel.ErrorCount);
		private LocalizableString DeprecationText => "{0} Deprecation".I18nPlural("{0} Deprecations", viewModel.DeprecationCount, viewModel.DeprecationCount);

		private LocalizableString WarningText
		{
			get
			{
				// The suppressed form is used only when something is suppressed; for example, 2
				// warnings with 1 suppressed gives "2 Warnings (1 suppressed)", while 0 suppressed
				// gives "2 Warnings".
				if (viewModel.SuppressedCount > 0)
					return "{0} Warning ({1} suppressed)".I18nPlural("{0} Warnings ({1} suppressed)", viewModel.WarningCount, viewModel.WarningCount, viewModel.SuppressedCount);

				return "{0} Warning".I18nPlural("{0} Warnings", viewModel.WarningCount, viewModel.WarningCount);
			}
		}

		private readonly ErrorListViewModel viewModel;
		/// <summary>
		/// Holds every subscription made in the constructor, for the whole life of the toolbar.
		/// </summary>
		private readonly PropertyChangeMonitor propertyChangeMonitor = new PropertyChangeMonitor();
	}
}
