/*
 * Registers the error list tool window as a service and builds its content on demand. The
 * constructor only stores the injected services. Init builds an ErrorListModel from some of them,
 * passes it with the others into an ErrorListViewModel, and wraps that view model in an
 * ErrorListControl. View and ViewModel stay null until Init runs. The window is enabled only while
 * the web errors pane setting is off, and the extra F8 / Shift+F8 navigation menu items are
 * produced only in that case.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Core.View.Menus;
using Zenranix.Modeler.Core.View.Texts;
using Zenranix.Modeler.Core.View.ToolWindows.Suppressions;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.Utility.Logging;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Suppressions;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	[Service]
	internal class ErrorListProvider : ToolWindowProvider
	{
		/// <summary>
		/// Returned by Id, so the window can be referred to by this constant without an instance.
		/// </summary>
		public const string ID = "ErrorList";

		public ErrorListProvider(IBackgroundChecker backgroundChecker, IBackgroundCheckerUI backgroundCheckerUI, IDialogs dialogs, IDocumentManager documentManager,
			IHelpPageOpener helpPageOpener, IModelerSettingsManager modelerSettingsManager, IProjectManager projectManager, ISuppressionCheckerFactory suppressionCheckerFactory,
			IActiveProblemsManager activeProblemsManager, IGridCsvExporter gridCsvExporter, IEnumerable<IProblemTaskProvider> taskProviders, IUpdaterFactory updaterFactory, ILogManager logManager,
			ISuppressionRulesManager suppressionRulesManager)
		{
			this.backgroundChecker = backgroundChecker;
			this.backgroundCheckerUI = backgroundCheckerUI;
			this.dialogs = dialogs;
			this.documentManager = documentManager;
			this.helpPageOpener = helpPageOpener;
			this.modelerSettingsManager = modelerSettingsManager;
			this.projectManager = projectManager;
			this.suppressionCheckerFactory = suppressionCheckerFactory;
			this.activeProblemsManager = activeProblemsManager;
			this.gridCsvExporter = gridCsvExporter;
			this.taskProviders = taskProviders;
			this.updaterFactory = updaterFactory;
			this.logManager = logManager;
			this.suppressionRulesManager = suppressionRulesManager;
		}

		public override string Id => ID;

		public override LocalizableString Title => "Errors";

		public override LocalizableString MenuItemTitle => "&Error List";

		public override int MenuItemPosition => 7;

		public override bool DefaultIsVisible => true;

		public override DockPosition DefaultDockPosition => DockPosition.Bottom;

		public override int Order => 2;

		public override IDockableWindowContent View => view;

		public override IToolWindowContentViewModel ViewModel => viewModel;

		/// <summary>
		/// Read from settings on every access, so the value follows the current EnableWebErrorsPane
		/// setting rather than the one at construction.
		/// </summary>
		public override bool IsEnabled => this.modelerSettingsManager.Settings.EnableWebErrorsPane == false;

		public override void Init()
		{
			// The model gets its own subset of the services; the settings, project,
			// active-problems and CSV export services go only to the view model.
			var errorListModel = new ErrorListModel(this.documentManager, this.backgroundChecker, this.dialogs, this.helpPageOpener, this.suppressionRulesManager, this.suppressionCheckerFactory,
				this.taskProviders, this.updaterFactory, this.logManager);

			viewModel = new ErrorListViewModel(this.modelerSettingsManager, this.backgroundChecker, this.backgroundCheckerUI, this.activeProblemsManager, this.projectManager, this.gridCsvExporter, errorListModel);
			// The control is created from the finished view model, so the view model must be built
			// first.
			view = new ErrorListControl(viewModel);
		}

		public override IEnumerable<IMenuItemViewModel> GetExtraMenuItems()
		{
			// Because this is an iterator, the check runs when the sequence is enumerated, not
			// when the method is called.
			if (!IsEnabled)
				yield break;

			// Next Error sits at position 17 in the View menu on F8 and Previous Error at 18 on
			// Shift+F8; the trailing boolean pairs are swapped between the two items. The lambdas
			// read the viewModel field when invoked, so they use whatever Init assigned.
			yield return new ProjectEnabledMenuItemViewModel(this.projectManager, TopLevelMenu.View, 17, "Next Error".I18n(), () => viewModel.NextProblem(), Keys.F8, true, false);
			yield return new ProjectEnabledMenuItemViewModel(this.projectManager, TopLevelMenu.View, 18, "Previous Error".I18n(), () => viewModel.PreviousProblem(), Keys.Shift | Keys.F8, false, true);
		}

		private IBackgroundChecker backgroundChecker;
		private IBackgroundCheckerUI backgroundCheckerUI;

		private IDialogs dialogs;

		private IDocumentManager documentManager;

		private IHelpPageOpener helpPageOpener;
		private IModelerSettingsManager modelerSettingsManager;
		private IProjectManager projectManager;
		private ISuppressionCheckerFactory suppressionCheckerFactory;
		private IActiveProblemsManager activeProblemsManager;
		private IGridCsvExporter gridCsvExporter;
		private IEnumerable<IProblemTaskProvider> taskProviders;
		private IUpdaterFactory updaterFactory;
		private ILogManager logManager;
		private ISuppressionRulesManager suppressionRulesManager;
		/// <summary>
		/// Assigned only in Init; View, ViewModel and the menu actions depend on it.
		/// </summary>
		private ErrorListViewModel viewModel;
		private ErrorListControl view;
	}
}
