/*
 * Copies the version 6 hybrid phone and tablet profiles back into the plain hybrid slots and
 * retags navigation sources to match. Missing target profiles are created first, then the contents
 * are copied. Sources tagged HybridTablet6 or HybridPhone6 move to HybridTablet or HybridPhone,
 * and FixIDs runs on the navigation last.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI.Conversions {
    internal class OldHybridPhoneToNewConversion : OneTimeConversionBase {
        public override string Name => "OldHybridPhoneToNewConversion";

        public override void Convert(IProject project) {
            var navigation = ProjectUtil.GetNavigation(project);

            // The target slots are filled before copying so that CopyTo always has a destination.
            if (navigation.OldHybridPhoneProfile == null)
                navigation.OldHybridPhoneProfile = new NavigationProfile(navigation);

            if (navigation.OldHybridTabletProfile == null)
                navigation.OldHybridTabletProfile = new NavigationProfile(navigation);

            // OldHybridPhoneProfile6 is passed directly, while the tablet version 6 profile is
            // optional and is copied only when present.
            NavigationProfileCopier.CopyTo(navigation.OldHybridPhoneProfile6, navigation.OldHybridPhoneProfile);

            NavigationProfile oldHybridTabletProfile6 = navigation.OldHybridTabletProfile6;

            if (oldHybridTabletProfile6 != null) {
                NavigationProfileCopier.CopyTo(oldHybridTabletProfile6, navigation.OldHybridTabletProfile);
            }

            // The ToList snapshot lets both retagging passes walk the same set of sources without
            // querying storage twice.
            var navigationSources = project.GetAllStorageObjects<NavigationSource>().ToList();

            navigationSources.Where(navigationSource => navigationSource.OldProfileType == ProfileType.HybridTablet6).ForEach(navigationSource => navigationSource.OldProfileType = ProfileType.HybridTablet);
            navigationSources.Where(navigationSource => navigationSource.OldProfileType == ProfileType.HybridPhone6).ForEach(navigationSource => navigationSource.OldProfileType = ProfileType.HybridPhone);
            FixIDs(navigation);
        }
    }
}
