/*
 * Creates the Errors tool window, docked at the bottom and visible by default, and adds its error
 * navigation commands to the View menu. The constructor only stores the injected services. Init
 * then builds the chain in order: the suppression rules helper, then the model that uses it, then
 * the view model over that model, then the control over the view model. View and ViewModel stay
 * null until Init has run. The menu items forward to the view model, so they depend on Init having
 * run before they are clicked.
 */
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Suppressions;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.RALMETIXGui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Suppressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Core.View.Menus;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    [Service(typeof (IToolWindowProvider))]
    internal class ErrorListProvider : ToolWindowProvider
    {
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IBackgroundChecker backgroundChecker;
        private readonly IBackgroundCheckerUI backgroundCheckerUI;
        private readonly IDialogs dialogs;
        private readonly IDocumentManager documentManager;
        private readonly IHelpPageOpener helpPageOpener;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IProjectManager projectManager;
        private readonly IProjectUserSettingsManager projectUserSettingsManager;
        private readonly ISuppressionListFormFactory suppressionListFormFactory;
        private readonly IActiveProblemsManager activeProblemsManager;
        private readonly ISuppressionCheckerFactory suppressionCheckerFactory;
        private readonly IMainWindowManager mainWindowManager;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly IEnumerable<IProblemTaskProvider> taskProviders;
        /// <summary>
        /// Assigned only in Init, so this is null until then, and so is the ViewModel property.
        /// </summary>
        private ErrorListViewModel viewModel;
        /// <summary>
        /// Assigned only in Init, together with viewModel, so View is null until then.
        /// </summary>
        private ErrorListControl view;

        public override string Id => "ErrorList";

        public override string Title => "Errors";

        public override string MenuItemTitle => "&Error List";

        public override int MenuItemPosition => 6;

        public override bool DefaultIsVisible => true;

        public override DefaultDockPosition DefaultDockPosition => DefaultDockPosition.Bottom;

        public override int Order => 2;

        public override IDockableWindowContent View => view;

        public override IToolWindowContentViewModel ViewModel => viewModel;

        /// <summary>
        /// Only stores its dependencies. No model, view model or control exists until Init runs.
        /// </summary>
        public ErrorListProvider(IAnalyticsEventManager analyticsEventManager, IBackgroundChecker backgroundChecker, IBackgroundCheckerUI backgroundCheckerUI, IDialogs dialogs,
            IDocumentManager documentManager, IGuiThreadExecutor guiThreadExecutor, IHelpPageOpener helpPageOpener, IMainWindowManager mainWindowManager, IModelerSettingsManager modelerSettingsManager,
            IProjectManager projectManager, IProjectUserSettingsManager projectUserSettingsManager, ISuppressionCheckerFactory suppressionCheckerFactory,
            ISuppressionListFormFactory suppressionListFormFactory, IActiveProblemsManager activeProblemsManager, IEnumerable<IProblemTaskProvider> taskProviders)
        {
            this.analyticsEventManager = analyticsEventManager;
            this.backgroundChecker = backgroundChecker;
            this.backgroundCheckerUI = backgroundCheckerUI;
            this.dialogs = dialogs;
            this.documentManager = documentManager;
            this.helpPageOpener = helpPageOpener;
            this.modelerSettingsManager = modelerSettingsManager;
            this.projectManager = projectManager;
            this.projectUserSettingsManager = projectUserSettingsManager;
            this.suppressionListFormFactory = suppressionListFormFactory;
            this.activeProblemsManager = activeProblemsManager;
            this.suppressionCheckerFactory = suppressionCheckerFactory;
            this.mainWindowManager = mainWindowManager;
            this.guiThreadExecutor = guiThreadExecutor;
            this.taskProviders = taskProviders;
        }

        public override void Init()
        {
            // The rules helper is built first because the model constructor takes it as an
            // argument.
            var activeRulesHelper =
                new SuppressionRulesHelper(analyticsEventManager, projectManager, projectUserSettingsManager, suppressionListFormFactory, dialogs);
            var model = new ErrorListModel(documentManager, backgroundChecker, dialogs, helpPageOpener, activeRulesHelper, suppressionCheckerFactory, taskProviders);
            // Creating the view model wires it up at once, because its constructor calls
            // SetupEvents. From this point it reacts to check start and stop, to problem and
            // active-document changes and to requests from the active problems manager.
            viewModel = new ErrorListViewModel(modelerSettingsManager, backgroundChecker, backgroundCheckerUI, guiThreadExecutor, mainWindowManager, activeProblemsManager, model);
            // The control is built last so that it can take the finished view model.
            view = new ErrorListControl(viewModel);
        }

        /// <summary>
        /// This is an iterator, so the three menu items are created only when a caller enumerates
        /// the result.
        /// </summary>
        public override IEnumerable<IMenuItemViewModel> GetExtraMenuItems()
        {
            yield return new SeparatorMenuItemViewModel(TopLevelMenu.View, 16);
            // The lambda reads viewModel when the item is invoked, not when it is created, so it
            // picks up the instance that Init assigned. F8 and Shift+F8 are the shortcuts for next
            // and previous.
            yield return new ProjectEnabledMenuItemViewModel(projectManager, TopLevelMenu.View, 17, "Next Error", () => viewModel.NextProblem(), Keys.F8);
            yield return new ProjectEnabledMenuItemViewModel(projectManager, TopLevelMenu.View, 18, "Previous Error", () => viewModel.PreviousProblem(), Keys.Shift | Keys.F8);
        }
    }
}
