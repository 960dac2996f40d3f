/*
 * Defines an Eto dashboard control whose platform handler reports user actions through a callback
 * object. Each On method of the nested callback calls a private Raise method on the widget, which
 * invokes the matching public event if it has subscribers. The constructor initializes the handler
 * with its services and subscribes to four of the events itself: template activation imports a
 * package from disk or creates a project, a sign-in click starts sign-in, app activation opens a
 * local or Sprintr project, and hovering shows a local project's path in the status bar. The
 * remaining events are left for outside subscribers. SwitchToMyApps and SwitchToTemplateChooser
 * pass straight through to the handler.
 */
using System;
using System.Linq;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Dashboard;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.ProjectHandling.Creators;
using Zenranix.Modeler.ProjectHandling.Openers;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.Utility.Gui;
using Point = Eto.Drawing.PointF;

namespace Zenranix.Modeler.Core.View.CrossPlatform.Dashboard
{
    [Eto.Handler(typeof(DashboardTabContent.IDashboardTabContentHandler))]
    public class DashboardTabContent : Eto.Forms.Control, IDockableWindowContent, IBindable
    {
        /// <summary>
        /// The field is initialized in its declaration, which runs before the base Control
        /// constructor, so the callback already exists whenever GetCallback is called.
        /// </summary>
        private readonly DashboardTabContentCallback callback = new DashboardTabContentCallback();

        public event Action AppStoreClicked;
        public event Action DeveloperPortalClicked;
        public event Action<AppTemplate> AppTemplateActivated;
        public event Action OpenAppClicked;
        public event Action SignInClicked;
        public event Action<AppInfo> AppActivated;
        public event Action<string> ProjectDashboardActivated;
        public event Action<AppInfo> AppHovered;

        protected override object GetCallback()
        {
            return callback;
        }

        /// <summary>
        /// This is the handler Eto created from the attribute, cast to the interface; the cast
        /// depends on the registered handler implementing IDashboardTabContentHandler.
        /// </summary>
        private IDashboardTabContentHandler ContentHandler
        {
            get { return (IDashboardTabContentHandler)Handler; }
        }

        public DashboardTabContent(
            ISignInManager signInManager,
            IUrlOpener urlOpener,
            ISprintrConnector sprintrConnector,
            IModelerSettingsManager settingsManager,
            IDashboardDataRetriever dashBoardDataRetriever,
            IAppDescriptionProvider appDescriptionProvider,
            IMarketRestrictions marketRestrictions,
            IUrlResolver urlResolver,
            IDialogs dialogs,
            IProjectOpenerUI projectOpenerUI,
            IProjectCreatorUI projectCreatorUI,
            IMainWindowManager mainWindowManager)
        {
            // The handler receives only these eight services. The dialogs, the opener and creator
            // UIs and the main window manager are not passed to it; they are used only by the
            // subscriptions below.
            this.ContentHandler.Init(signInManager, urlOpener, sprintrConnector, settingsManager, dashBoardDataRetriever, appDescriptionProvider, marketRestrictions, urlResolver);

            // The lambda captures the dialogs and the two UI services instead of storing them in
            // fields, and ImportOrCreateProject receives them on each call.
            this.AppTemplateActivated += appTemplate => this.ImportOrCreateProject(appTemplate, dialogs, projectOpenerUI, projectCreatorUI);
            // The result of SignIn is ignored.
            this.SignInClicked += delegate { signInManager.SignIn(); };
            // The accessor is chosen by IsLocal, because reading the other kind's accessor throws.
            // A local app is opened as a recent project by its file path, and any other app by its
            // Sprintr id.
            this.AppActivated += delegate(AppInfo appInfo)
            {
                if (appInfo.IsLocal)
                    projectOpenerUI.OpenRecentProject(appInfo.ProjectFilePath);
                else
                {
                    // The opener looks the Team Server app up by its id and reports one that is not found.
                    projectOpenerUI.OpenSprintrProject(appInfo.SprintrProjectId);
                }
            };
            // A null argument or a non-local app sets the status text to an empty string; a local
            // app shows its project file path.
            this.AppHovered += appInfo => mainWindowManager.StatusText = (appInfo != null && appInfo.IsLocal) ? appInfo.ProjectFilePath : "";
        }

        private void ImportOrCreateProject(AppTemplate appTemplate, IDialogs dialogs, IProjectOpenerUI projectOpenerUI, IProjectCreatorUI projectCreatorUI)
        {
            // For FromDisk, the user picks a package file; when OpenFile returns null, nothing is
            // imported. Every other template source goes straight to project creation with the
            // template.
            if (appTemplate.TemplateSource == TemplateSource.FromDisk)
            {
                // The filter lists Zenranix package files first and all files second.
                var filePath = dialogs.OpenFile("Open Template from Disk", "Zenranix Package Files (*.mpk)|*.mpk|All Files (*.*)|*.*");
                if (filePath != null)
                    projectOpenerUI.ImportProjectPackage(filePath);
            }
            else
            {
                projectCreatorUI.CreateProject(appTemplate);
            }
        }

        public void SwitchToMyApps()
        {
            this.ContentHandler.SwitchToMyApps();
        }

        public void SwitchToTemplateChooser()
        {
            this.ContentHandler.SwitchToTemplateChooser();
        }

        /// <summary>
        /// Each Raise method checks for null because invoking an event that has no subscribers
        /// throws a NullReferenceException.
        /// </summary>
        private void RaiseAppStoreClicked()
        {
            if (this.AppStoreClicked != null)
                this.AppStoreClicked();
        }

        private void RaiseDeveloperPortalClicked()
        {
            if (this.DeveloperPortalClicked != null)
                this.DeveloperPortalClicked();
        }

        /// <summary>
        /// The fully qualified parameter type is the same AppTemplate that the using directive
        /// brings in.
        /// </summary>
        private void RaiseAppTemplateActivated(Zenranix.Modeler.ProjectHandling.Creators.AppTemplate appTemplate)
        {
            if (this.AppTemplateActivated != null)
                this.AppTemplateActivated(appTemplate);
        }

        private void RaiseOpenAppClicked()
        {
            if (this.OpenAppClicked != null)
                this.OpenAppClicked();
        }

        private void RaiseSignInClicked()
        {
            if (this.SignInClicked != null)
                this.SignInClicked();
        }

        private void RaiseAppActivated(AppInfo appInfo)
        {
            if (this.AppActivated != null)
                this.AppActivated(appInfo);
        }

        private void RaiseProjectDashboardActivated(string projectId)
        {
            if (this.ProjectDashboardActivated != null)
                this.ProjectDashboardActivated(projectId);
        }

        private void RaiseAppHovered(AppInfo appInfo)
        {
            if (this.AppHovered != null)
                this.AppHovered(appInfo);
        }

        /// <summary>
        /// The handler calls these methods with the widget it belongs to. Each method only forwards
        /// the payload to that widget's Raise method and ignores eventArgs.
        /// </summary>
        private class DashboardTabContentCallback : Control.Callback, IDashboardTabContentCallback
        {
            public void OnAppStoreClicked(DashboardTabContent widget, EventArgs eventArgs)
            {
                widget.RaiseAppStoreClicked();
            }

            public void OnDeveloperPortalClicked(DashboardTabContent widget, EventArgs eventArgs)
            {
                widget.RaiseDeveloperPortalClicked();
            }

            public void OnAppTemplateActivated(DashboardTabContent widget, AppTemplate appTemplate, EventArgs eventArgs)
            {
                widget.RaiseAppTemplateActivated(appTemplate);
            }

            public void OnOpenAppClicked(DashboardTabContent widget, EventArgs eventArgs)
            {
                widget.RaiseOpenAppClicked();
            }

            public void OnSignInClicked(DashboardTabContent widget, EventArgs eventArgs)
            {
                widget.RaiseSignInClicked();
            }

            public void OnAppActivated(DashboardTabContent widget, AppInfo appInfo, EventArgs eventArgs)
            {
                widget.RaiseAppActivated(appInfo);
            }

            public void OnProjectDashboardActivated(DashboardTabContent widget, string projectId, EventArgs eventArgs)
            {
                widget.RaiseProjectDashboardActivated(projectId);
            }

            public void OnAppHovered(DashboardTabContent widget, AppInfo appInfo, EventArgs eventArgs)
            {
                widget.RaiseAppHovered(appInfo);
            }
        }

        /// <summary>
        /// This is the interface the platform handler sees. Each method corresponds to one public
        /// event and passes the payload, when there is one, before the EventArgs.
        /// </summary>
        public interface IDashboardTabContentCallback : Control.ICallback
        {
            void OnAppStoreClicked(DashboardTabContent widget, EventArgs eventArgs);
            void OnDeveloperPortalClicked(DashboardTabContent widget, EventArgs eventArgs);
            void OnAppTemplateActivated(DashboardTabContent widget, AppTemplate appTemplate, EventArgs eventArgs);
            void OnOpenAppClicked(DashboardTabContent widget, EventArgs eventArgs);
            void OnSignInClicked(DashboardTabContent widget, EventArgs eventArgs);
            void OnAppActivated(DashboardTabContent widget, AppInfo appInfo, EventArgs eventArgs);
            void OnProjectDashboardActivated(DashboardTabContent widget, string projectId, EventArgs eventArgs);
            void OnAppHovered(DashboardTabContent widget, AppInfo appInfo, EventArgs eventArgs);
        }

        /// <summary>
        /// Init is called once, from the constructor. The two Switch methods are reached through
        /// the public wrappers, which DashboardTabViewModel also calls.
        /// </summary>
        public interface IDashboardTabContentHandler : Control.IHandler
        {
            void Init(ISignInManager signInManager, IUrlOpener urlOpener, ISprintrConnector sprintrConnector, IModelerSettingsManager settingsManager, IDashboardDataRetriever dashboardDataRetriever, IAppDescriptionProvider appDescriptionProvider, IMarketRestrictions marketRestrictions, IUrlResolver urlResolver);
            void SwitchToMyApps();
            void SwitchToTemplateChooser();
        }
    }
}
