/*
 * Owns the single marketplace tab. Show lazily creates the tab's view model and content on first
 * use and opens them through the tabbed editor manager. Opening or closing a project closes the
 * tab and discards the view model, so the next Show builds fresh content. Init must run for that
 * reset to happen, and each call to Init adds another pair of handlers.
 */
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreIntegration;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.AppStoreConnector.DataSources;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.AppStore
{
    [Service]
    public class AppStoreManager : IAppStoreManager
    {
        private readonly IAppStoreAppImporter appStoreAppImporter;
        private readonly IAppStoreDataManagerFactory appStoreDataManagerFactory;
        private readonly ISignInManager signInManager;
        private readonly IAppStoreAppImporterUI appStoreAppImporterUI;
        private readonly ITabbedEditorManager tabbedEditorManager;
        private AppStoreTabViewModel appStoreTabViewModel;
        private readonly IProjectManager projectManager;
        /// <summary>
        /// Control reads through the current view model, so it throws a NullReferenceException
        /// before the first Show and after any project open or close.
        /// </summary>
        public AppStoreTabContent Control => (AppStoreTabContent)this.appStoreTabViewModel.Content;

        public AppStoreManager(IAppStoreAppImporter appStoreAppImporter, IAppStoreDataManagerFactory appStoreDataManagerFactory, ISignInManager signInManager, IAppStoreAppImporterUI appStoreAppImporterUI, ITabbedEditorManager tabbedEditorManager, IProjectManager projectManager)
        {
            this.appStoreAppImporter = appStoreAppImporter;
            this.appStoreDataManagerFactory = appStoreDataManagerFactory;
            this.signInManager = signInManager;
            this.appStoreAppImporterUI = appStoreAppImporterUI;
            this.tabbedEditorManager = tabbedEditorManager;
            this.projectManager = projectManager;
        }

        public void Init()
        {
            projectManager.ProjectOpened += (p, b) => this.Close();
            projectManager.ProjectClosed += (p, b) => this.Close();
        }

        private void Close()
        {
            // appStoreTabViewModel can be null here when no tab has been shown since the last
            // reset.
            tabbedEditorManager.CloseTab(appStoreTabViewModel);
            appStoreTabViewModel = null;
        }

        public void Show()
        {
            tabbedEditorManager.OpenTab(EnsureViewModel());
        }

        private IDockableWindowViewModel EnsureViewModel()
        {
            // The existing view model is reused, so the same tab instance is reopened on each Show
            // until a project event clears it.
            return appStoreTabViewModel ?? (appStoreTabViewModel = new AppStoreTabViewModel(new AppStoreTabContent(this.appStoreAppImporter, this.appStoreDataManagerFactory, this.signInManager, this.appStoreAppImporterUI)));
        }
    }
}
