/*
 * A scroll container of app tiles listing the App Store's "App_Services" category. The constructor
 * sets the container's messages and a factory that builds fixed 200×240 AppLayout tiles, then
 * calls LoadData. DoLoadData finds the category, remembers its first subcategory, and returns that
 * category's new apps. It returns an empty list when the user is not signed in or the category is
 * absent. GetBorder hands the base class each tile's appBorder.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Integration.View
{
	public class AppServiceContainer : ScrollContainer<AppLayout, MxAppOverview>
	{
		public AppServiceContainer()
		{
			SetShowGoToAppStore(true);
			this.signInMessage = "Sign in to the Zenranix AppStore to load more services.";
			this.appStoreMessage = "View all app services in the App Store";
			this.createControl = ((ScrollContainer<AppLayout, MxAppOverview> s, MxAppOverview u) => new AppLayout(s, u)
			{
				Width = 200.0,
				Height = 240.0
			});
			this.LoadData();
		}

		protected override IEnumerable<MxAppOverview> DoLoadData()
		{
			List<MxAppOverview> result = new List<MxAppOverview>();
			bool isUserSignedIn = ServiceLocator.Resolve<ISignInManager>().IsUserSignedIn;
			if (!isUserSignedIn)
			{
				// An empty list, not null, so the caller simply gets no tiles.
				return result;
			}
			AppStoreDataManager appStoreDataManager = base.GetAppStoreDataManager();
			// The nested query only filters; it takes the first category whose name equals
			// "App_Services" exactly (case-sensitive), or null.
			MxCategory mxCategory = (from c in (from c in appStoreDataManager.GetCategoryDataSource().GetObjects()
			where c.Category == "App_Services"
			select c)
			select c).FirstOrDefault<MxCategory>();
			if (mxCategory == null)
			{
				return result;
			}
			// Null when the category has no subcategories.
			this.appStoreCategory = mxCategory.SubCategories.FirstOrDefault<MxSubcategory>();
			result = appStoreDataManager.GetNewAppsDataSource(mxCategory, PrivacyType.Unspecified).GetObjects().ToList<MxAppOverview>();
			return result;
		}

		protected override Border GetBorder(AppLayout control)
		{
			return control.appBorder;
		}
	}
}
