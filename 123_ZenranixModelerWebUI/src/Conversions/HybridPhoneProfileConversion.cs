/*
 * Moves a project's offline phone navigation profile into the hybrid phone version 6 slot. Convert
 * creates a new NavigationProfile for the navigation and stores it in OldHybridPhoneProfile6. It
 * passes the old offline profile and the new one to NavigationProfileCopier.CopyTo, then retags
 * the matching navigation sources and calls FixIDs on the navigation.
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
    internal class HybridPhoneProfileConversion : OneTimeConversionBase {
        public override string Name => "HybridPhoneProfileConversion";

        public override void Convert(IProject project) {
            var navigation = ProjectUtil.GetNavigation(project);
            var oldOfflinePhoneProfile = navigation.OldOfflinePhoneProfile;
            var newOfflinePhoneProfile = new NavigationProfile(navigation);
            navigation.OldHybridPhoneProfile6 = newOfflinePhoneProfile;
            NavigationProfileCopier.CopyTo(oldOfflinePhoneProfile, newOfflinePhoneProfile);

            // Only sources tagged OfflinePhone are moved to HybridPhone6, so they follow the
            // profile that now holds the copied settings.
            project.GetAllStorageObjects<NavigationSource>()
                .Where(navigationSource => navigationSource.OldProfileType == ProfileType.OfflinePhone)
                .ForEach(navigationSource => navigationSource.OldProfileType = ProfileType.HybridPhone6);
            FixIDs(navigation);
        }
    }
}
