/*
 * Eto platform handler that backs DashboardTabContent on WPF. CreateControl builds the WPF
 * DashboardControl and forwards each of its events to the Eto callback, with Widget as the sender
 * and empty event args. Init then creates the DashboardViewModel and sets it as the control's
 * DataContext; DashboardControl's own handlers read that DataContext, so Init has to happen before
 * the user can interact. The Switch methods delegate straight to that view model.
 */
using Eto.Forms;
using Eto.Wpf.Forms;
using Zenranix.Common;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreIntegration;
using Zenranix.Modeler.Core.View.CrossPlatform.Dashboard;
using Zenranix.Modeler.Core.View.Dashboard;
using Zenranix.Modeler.Core.View.Windows.Dashboard.ViewModels;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.ProjectHandling;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Windows.Dashboard
{
    [Utility.Gui.PlatformHandler(typeof(DashboardTabContent.IDashboardTabContentHandler))]
    public class DashboardTabContentHandler : WpfFrameworkElement<System.Windows.Controls.UserControl, DashboardTabContent, DashboardTabContent.IDashboardTabContentCallback>, DashboardTabContent.IDashboardTabContentHandler
    {
        private DashboardControl dashboardControl;
        /// <summary>
        /// The same instance that is assigned as the control's DataContext, kept here with its
        /// interface type so the Switch methods need no cast.
        /// </summary>
        private IDashboardViewModel dashboardViewModel;

        public override Eto.Drawing.Color BackgroundColor { get; set; }
        
        protected override System.Windows.Controls.UserControl CreateControl()
        {
            dashboardControl = new DashboardControl();
            // Callback and Widget are read when an event fires, not when it is subscribed, so the
            // lambdas see whatever the Eto base class holds at that moment.
            dashboardControl.AppStoreClicked += () => Callback.OnAppStoreClicked(Widget, System.EventArgs.Empty);
            dashboardControl.DeveloperPortalClicked += () => Callback.OnDeveloperPortalClicked(Widget, System.EventArgs.Empty);
            dashboardControl.AppTemplateActivated += appTemplate => Callback.OnAppTemplateActivated(Widget, appTemplate, System.EventArgs.Empty);
            dashboardControl.OpenAppClicked += () => Callback.OnOpenAppClicked(Widget, System.EventArgs.Empty);
            dashboardControl.SignInClicked += () => Callback.OnSignInClicked(Widget, System.EventArgs.Empty);
            dashboardControl.AppActivated += appInfo => Callback.OnAppActivated(Widget, appInfo, System.EventArgs.Empty);
            dashboardControl.ProjectDashboardActivated += projectId => Callback.OnProjectDashboardActivated(Widget, projectId, System.EventArgs.Empty);
            // A hover event can carry a null AppInfo, meaning no app is hovered; it is forwarded
            // unchanged.
            dashboardControl.AppHovered += appInfo => Callback.OnAppHovered(Widget, appInfo, System.EventArgs.Empty);

            return dashboardControl;
        }

        /// <summary>
        /// Needs dashboardControl to exist already, so CreateControl must have run first; Init and
        /// the Switch methods throw NullReferenceException if called before it.
        /// </summary>
        public void Init(ISignInManager signInManager, IUrlOpener urlOpener, ISprintrConnector sprintrConnector, IModelerSettingsManager settingsManager, IDashboardDataRetriever dashboardDataRetriever, IAppDescriptionProvider appDescriptionProvider, Utility.Settings.IMarketRestrictions marketRestrictions, IUrlResolver urlResolver)
        {
            dashboardViewModel = new DashboardViewModel(settingsManager, sprintrConnector, dashboardDataRetriever, signInManager, urlOpener, appDescriptionProvider, marketRestrictions, urlResolver);
            dashboardControl.DataContext = dashboardViewModel;

            // Every Init leaves the dashboard on the My Apps page, whatever page the view model
            // would otherwise show.
            SwitchToMyApps();
        }

        public void SwitchToMyApps()
        {
            dashboardViewModel.SwitchToMyApps();
        }

        public void SwitchToTemplateChooser()
        {
            dashboardViewModel.SwitchToTemplateChooser();
        }
    }
}
