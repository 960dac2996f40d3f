/*
 * A scrollable strip of App Store app-service tiles used by the selection dialog. The constructor
 * sets the messages and the tile factory, then calls LoadData, which gets its entries from
 * DoLoadData. GetBorder gives the base class each tile's border.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.UserManagement;

namespace Zenranix.Modeler.Integration.View.Windows.ViewPlugins
{
	public class AppServiceContainer : ScrollContainer<AppLayout, MxAppOverview>
	{
		public AppServiceContainer()
		{
			SetShowGoToAppStore(true);
			signInMessage = "Sign in to the Zenranix AppStore to load more services.";
			appStoreMessage = "View all app services in the App Store";
			// Every loaded entry becomes a 200 by 240 AppLayout tile.
			createControl = (s, u) => new AppLayout(s, u) { Width = 200, Height = 240 };
			LoadData();
		}

		protected override IEnumerable<MxAppOverview> DoLoadData()
		{
			var result = new List<MxAppOverview>();

			var signInManager = ServiceLocator.Resolve<ISignInManager>();
			// Signed-out users get an empty list, and no store request is made.
			if (!signInManager.IsUserSignedIn)
				return result;

			var manager = GetAppStoreDataManager();
			var category =
				manager.GetCategoryDataSource().GetObjects(0).FirstOrDefault(c => c.Category == "App_Services");
			// A store without an App_Services category also yields an empty list.
			if (category == null)
				return result;

			// Stores the category's first subcategory, or null if it has none.
			appStoreCategory = category.SubCategories.FirstOrDefault();
			result = manager.GetNewAppsDataSource(category, 0).GetObjects(0).ToList();
			return result;
		}

		protected override Border GetBorder(AppLayout control)
		{
			return control.appBorder;
		}
	}
}
