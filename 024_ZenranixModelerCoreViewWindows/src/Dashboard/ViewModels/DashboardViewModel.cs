/*
 * Acts as the dashboard's navigator. At construction it builds one instance each of the my-apps,
 * template-chooser and template-details view models and exposes the current one through
 * ActiveViewModel, which a view can bind to. The Switch methods and the sign-out handler are the
 * only places that change that property, and the dashboard starts on the my-apps page. A sign-out
 * while template details are shown sends the user back to the chooser, while the other pages stay
 * where they are.
 */
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Core.View.Dashboard;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;

namespace Zenranix.Modeler.Core.View.Windows.Dashboard.ViewModels
{
    class DashboardViewModel : ViewModel, IDashboardViewModel
    {
        private readonly IMarketRestrictions marketRestrictions;
        private readonly MyAppsViewModel myAppsViewModel;
        private readonly TemplateChooserViewModel templateChooserViewModel;
        private readonly TemplateDetailsViewModel templateDetailsViewModel;
        private ViewModel activeViewModel;

        public DashboardViewModel(IModelerSettingsManager settingsManager, ISprintrConnector sprintrConnector,
            IDashboardDataRetriever dashboardDataRetriever, ISignInManager signInManager, IUrlOpener urlOpener,
            IAppDescriptionProvider appDescriptionProvider, IMarketRestrictions marketRestrictions, IUrlResolver urlResolver)
        {
            this.marketRestrictions = marketRestrictions;

            myAppsViewModel = new MyAppsViewModel(settingsManager, sprintrConnector, signInManager, urlOpener,
                appDescriptionProvider, marketRestrictions, urlResolver);
            templateChooserViewModel = new TemplateChooserViewModel(signInManager, dashboardDataRetriever, marketRestrictions);
            templateDetailsViewModel = new TemplateDetailsViewModel();

            // The handler acts only when the details page is current and leaves the my-apps and
            // chooser pages untouched.
            signInManager.UserSignedOut += OnUserSignedOut;

            ActiveViewModel = myAppsViewModel;
        }

        /// <summary>
        /// Reads through to the restrictions on every access instead of caching the value.
        /// </summary>
        public bool AppStoreAccessDenied => marketRestrictions.AppStoreAccessDenied;

        public ViewModel ActiveViewModel
        {
            get { return activeViewModel; }
            private set { SetField(ref activeViewModel, value, "ActiveViewModel"); }
        }

        private void OnUserSignedOut()
        {
            if (ActiveViewModel == templateDetailsViewModel)
            {
                SwitchToTemplateChooser();
            }
        }

        public void SwitchToMyApps()
        {
            ActiveViewModel = myAppsViewModel;
        }

        public void SwitchToTemplateChooser()
        {
            ActiveViewModel = templateChooserViewModel;
        }

        public void SwitchToTemplateDetails(NewAppTemplate template)
        {
            // The template is set before the switch so the details view model already holds it
            // when it becomes the active page.
            templateDetailsViewModel.Template = template;

            ActiveViewModel = templateDetailsViewModel;
        }
    }
}
