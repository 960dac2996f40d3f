/*
 * Moves old menu items into the new navigation profiles and into the layout module's
 * navigation-tree menu document. The desktop menu items are cloned and filtered, the mobile items
 * are converted with ToMenuItem, and the tree items are added directly. Finally, the owning
 * conversion runs FixIDs on the tree menu.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Menus;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.WebUI.OldNavigation;

namespace Zenranix.Modeler.WebUI.Conversions.Layouts {
	internal class MenuConverter {
		const string DESKTOP_NAVIGATION_TREE = "DesktopNavigationTree";

		readonly LayoutsConversion conversion;
		readonly IModule layoutsModule;

		public MenuConverter(LayoutsConversion conversion, IModule layoutsModule) {
			this.conversion = conversion;
			this.layoutsModule = layoutsModule;
		}

		public void ConvertDesktopMenu(OldDesktopNavigationModel oldDesktopNavigation, NavigationProfile desktopProfile) {
			foreach (var item in oldDesktopNavigation.MenuBar.Items) {
				// The desktop items are copied into the profile's collection rather than moved, so
				// the clone can be edited before it is added.
				var clone = item.MakeCopy(desktopProfile.MenuItemCollection);

				// Remove Help -> About '@activateLicense'-menu item for the (new) desktop menu
				var subMenuItem = clone.Items.FirstOrDefault(i => (i.Action as OpenPageClientAction)?.PageSettings?.PageId?.ToString() == "System.ShowActivateLicenseForm");

				if (subMenuItem != null) {
					clone.DeleteItem(subMenuItem);
				}

				desktopProfile.MenuItemCollection.AddItem(clone);
			}
		}

		public void ConvertMobileMenu(OldMobileNavigationModel oldMobileNavigation, NavigationProfile phoneProfile) {
			foreach (var item in oldMobileNavigation.MenuItems) {
				phoneProfile.MenuItemCollection.AddItem(item.ToMenuItem(phoneProfile.MenuItemCollection));
			}
		}

		public void ConvertNavigationTree(OldDesktopNavigationModel oldDesktopNavigation) {
			// First throws if the layouts module has no menu document with this name.
			var treeMenu = layoutsModule.GetDocuments<MenuDocument>(m => m.Name == DESKTOP_NAVIGATION_TREE).First();

			foreach (var item in oldDesktopNavigation.NavigationTree.Items) {
				// Unlike the desktop menu, the tree items are added as they are, without making
				// copies.
				treeMenu.ItemCollection.AddItem(item);
			}

			conversion.FixIDs(treeMenu);
		}
	}
}
