/*
 * Copies one navigation profile's settings into another, covering its enabled flag, title, home
 * page target, offline flag, role-based home pages and menu items. The destination's lists are
 * emptied and refilled with copies made for the destination, so the destination ends up with the
 * source's entries rather than a merge of both. The offline flag is read and written according to
 * which of the project's special profiles each side is, because some profiles store it in a
 * different property.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Menus;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI.Navigation
{
    internal static class NavigationProfileCopier
    {
        public static void CopyTo(this NavigationProfile sourceProfile, NavigationProfile destinationProfile)
        {
            destinationProfile.OldEnabled = sourceProfile.OldEnabled;
            destinationProfile.ApplicationTitle = sourceProfile.ApplicationTitle;
            // Only the home page's DocumentId is copied, so the destination keeps its own home
            // page object.
            destinationProfile.HomePage.DocumentId = sourceProfile.HomePage.DocumentId;
            CopyOfflineEnabled(sourceProfile, destinationProfile);
            
            // The list is cleared first and each page is copied with MakeCopy(destinationProfile),
            // so the copies belong to the destination and match the source one for one.
            destinationProfile.RoleBasedHomePages.Clear();
            sourceProfile.RoleBasedHomePages
                .Select(roleBasedHomePage => roleBasedHomePage.MakeCopy(destinationProfile))
                .ForEach(roleBasedHomePageCopy =>
                {
                    destinationProfile.RoleBasedHomePages.Add(roleBasedHomePageCopy);
                });

            // The whole menu collection is copied from the source before the destination's menu is
            // cleared. Its items are then added one by one through AddItem.
            var menuItemCollectionCopy = sourceProfile.MenuItemCollection.MakeCopy(destinationProfile);
            destinationProfile.MenuItemCollection.Clear();
            menuItemCollectionCopy.Items.ForEach(itemCopy =>
            {
                destinationProfile.MenuItemCollection.AddItem(itemCopy);
            });
        }

        private static void CopyOfflineEnabled(NavigationProfile sourceProfile, NavigationProfile destinationProfile)
        {
            var navigation = sourceProfile.GetProject().GetNavigation();
            // The hybrid phone and tablet profiles keep their offline flag in the "6" property; every other
            // destination uses the plain one.
            if (destinationProfile == navigation.OldHybridPhoneProfile6 || destinationProfile == navigation.OldHybridTabletProfile6)
                destinationProfile.OldOfflineEnabled6 = IsOfflineEnabled(sourceProfile);
            else destinationProfile.OldOfflineEnabled = IsOfflineEnabled(sourceProfile);
        }

        /// <summary>
        /// Reads the offline state from wherever the source profile keeps it: the old offline phone
        /// profile uses its OldEnabled flag, the two hybrid profiles use OldOfflineEnabled6, and
        /// every other profile uses OldOfflineEnabled.
        /// </summary>
        private static bool IsOfflineEnabled(NavigationProfile sourceProfile)
        {
            var navigation = sourceProfile.GetProject().GetNavigation();
            if (sourceProfile == navigation.OldOfflinePhoneProfile) return navigation.OldOfflinePhoneProfile.OldEnabled;
            if (sourceProfile == navigation.OldHybridPhoneProfile6 || sourceProfile == navigation.OldHybridTabletProfile6)
                return sourceProfile.OldOfflineEnabled6;
            return sourceProfile.OldOfflineEnabled;
        }
    }
}
