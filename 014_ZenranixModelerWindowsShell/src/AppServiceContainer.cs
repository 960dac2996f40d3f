/*
 * Shows App Store app services as a horizontal strip of cards. The constructor sets the texts and
 * card factory, then loads at once; the base LoadData runs DoLoadData and builds one card per
 * result.
 */
namespace Zenranix.Modeler.WindowsShell
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;

    /// <summary>
    /// Control that shows a horizontal list of app services.
    /// </summary>
    public class AppServiceContainer : ScrollContainer<AppLayout, MxAppOverview>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AppServiceContainer"/> class.
        /// </summary>
        public AppServiceContainer()
        {
            ShowGotoAppStore = true;
            signInMessage = "Sign in to the Zenranix AppStore to load more services.";
            appStoreMessage = "View all app services in the App Store";
            // Services get no preview but do get details, each card fixed at 200 by 240.
            createControl = (s, u) => new AppLayout(s, u, false, true) {Width = 200, Height = 240};
            // Must follow the createControl assignment, since loading builds the children through
            // that factory.
            LoadData();
        }

        protected override IEnumerable<MxAppOverview> DoLoadData()
        {
            var result = new List<MxAppOverview>();

            if (!WindowsModeler.Container.MxID.IsUserSignedIn)
            {
                // When signed out, the list is empty, so no cards appear and the link shows
                // signInMessage.
                return result;
            }

            var mxCategory = DataManager.GetCategoryDataSource().GetObjects(0).FirstOrDefault(c => c.Category == "App_Services");
            if (mxCategory == null)
            {
                return result;
            }

            // Null when there are no subcategories; the go-to-App-Store link opens this.
            this.appStoreCategory = mxCategory.SubCategories.FirstOrDefault();
            var appOverviewDataSource = DataManager.GetNewAppsDataSource(mxCategory, PrivacyType.All);

            result = appOverviewDataSource.GetObjects(0).ToList();
            return result;
        }

        protected override Border GetBorder(AppLayout control)
        {
            return control.appBorder;
        }
    }
}
