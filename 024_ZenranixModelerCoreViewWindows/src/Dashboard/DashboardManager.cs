/*
 * Keeps a single dashboard tab in the tabbed editor area and keeps it in step with the project
 * lifecycle. Init subscribes so that closing a project brings the tab back on My Apps and opening
 * a project closes it, then runs OpenDashboardTab on the UI thread through Eto's Invoke. The tab
 * view model is built lazily, once, around a DashboardTabContent that receives most of the
 * injected services, and is reused after that. ShowMyApps and ShowTemplateChooser switch its page
 * first and then ask the tab manager to open it. Init must run before ShowMyApps,
 * ShowTemplateChooser or a project event, or dashboardTabViewModel is still null.
 */
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.CrossPlatform.Dashboard;
using Zenranix.Modeler.Core.View.Dashboard;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.ProjectHandling.Creators;
using Zenranix.Modeler.ProjectHandling.Openers;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Common;
using Zenranix.Modeler.Core.View.AppStore;

namespace Zenranix.Modeler.Core.View.Windows.Dashboard
{
    [Service]
    internal partial class DashboardManager : IDashboardManager
    {
        private readonly IProjectCreatorUI projectCreatorUI;
        private readonly IProjectOpenerUI projectOpenerUI;
        private readonly ISignInManager signInManager;
        private readonly IMainWindowManager mainWindowManager;
        private readonly IUrlOpener urlOpener;
        private readonly ISprintrConnector sprintrConnector;
        private readonly IDialogs dialogs;
        private readonly IModelerSettingsManager settingsManager;
        private readonly IDashboardDataRetriever dashboardDataRetriever;
        private readonly IAppDescriptionProvider appDescriptionProvider;
        private readonly IMarketRestrictions marketRestrictions;
        private readonly IUrlResolver urlResolver;
        /// <summary>
        /// Together with projectManager, these are the services this class uses itself; most of the
        /// others are only handed on to DashboardTabContent.
        /// </summary>
        private readonly ITabbedEditorManager tabbedEditorManager;
        private readonly IAppStoreManager appStoreManager;
        private readonly IProjectManager projectManager;
        /// <summary>
        /// Null until OpenDashboardTab first runs; after that the same instance is opened and
        /// closed again and again.
        /// </summary>
        private DashboardTabViewModel dashboardTabViewModel;

        public DashboardTabContent DashboardControl { get; private set; }

        public DashboardManager(
            IProjectCreatorUI projectCreatorUI,
            IProjectOpenerUI projectOpenerUI,
            ISignInManager signInManager,
            IMainWindowManager mainWindowManager,
            IUrlOpener urlOpener,
            ISprintrConnector sprintrConnector,
            IDialogs dialogs,
            IModelerSettingsManager settingsManager,
            IDashboardDataRetriever dashboardDataRetriever,
            IAppDescriptionProvider appDescriptionProvider,
            IMarketRestrictions marketRestrictions,
            IUrlResolver urlResolver,
            ITabbedEditorManager tabbedEditorManager,
            IAppStoreManager appStoreManager,
            IProjectManager projectManager)
        {
            this.projectCreatorUI = projectCreatorUI;
            this.projectOpenerUI = projectOpenerUI;
            this.signInManager = signInManager;
            this.mainWindowManager = mainWindowManager;
            this.urlOpener = urlOpener;
            this.sprintrConnector = sprintrConnector;
            this.dialogs = dialogs;
            this.settingsManager = settingsManager;
            this.dashboardDataRetriever = dashboardDataRetriever;
            this.appDescriptionProvider = appDescriptionProvider;
            this.marketRestrictions = marketRestrictions;
            this.urlResolver = urlResolver;
            this.tabbedEditorManager = tabbedEditorManager;
            this.appStoreManager = appStoreManager;
            this.projectManager = projectManager;
        }

        public void Init()
        {
            // The handlers are lambdas that are never removed, so calling Init twice would
            // subscribe them twice and run each reaction twice.
            projectManager.ProjectClosed += (project, b) => ShowMyApps();
            projectManager.ProjectOpened += (project, b) => CloseDashboard();
            // Invoke runs the tab creation on the Eto UI thread, because the WPF controls inside
            // DashboardTabContent have to be created there.
            Eto.Forms.Application.Instance.Invoke(OpenDashboardTab);
        }

        /// <summary>
        /// Makes the dashboard tab the first time and shows it on the My Apps page.
        /// </summary>
        private void OpenDashboardTab()
        {
            // The guard means a repeated call only shows My Apps again; it does not build a second
            // tab content.
            if (dashboardTabViewModel == null)
            {
                var dashboardTabContent = new DashboardTabContent(signInManager, urlOpener, sprintrConnector, settingsManager,
                    dashboardDataRetriever, appDescriptionProvider, marketRestrictions, urlResolver, dialogs,
                    projectOpenerUI, projectCreatorUI, mainWindowManager);
                dashboardTabViewModel = new DashboardTabViewModel(dashboardTabContent);
            }

            ShowMyApps();
        }

        private void CloseDashboard()
        {
            // Closes the tab but keeps the view model, so a later ShowMyApps reopens the same
            // instance with its state.
            tabbedEditorManager.CloseTab(dashboardTabViewModel);
        }

        public void ShowMyApps()
        {
            // The page is switched before the tab is opened, so the tab does not first show
            // whichever page it showed last.
            dashboardTabViewModel.SwitchToMyApps();
            tabbedEditorManager.OpenTab(dashboardTabViewModel);
        }

        public void ShowTemplateChooser()
        {
            dashboardTabViewModel.SwitchToTemplateChooser();
            tabbedEditorManager.OpenTab(dashboardTabViewModel);
        }
    }
}
