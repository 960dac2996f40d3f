/*
 * Removes navigation profiles that nothing uses from the Profiles list. IsUsed keeps a profile if
 * any of these holds: its Kind is Responsive, it is marked OldEnabled, it has a home page
 * document, it has menu items, or a NavigationSource refers to its Identifier.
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
    internal class RemoveUnusedProfilesConversion : OneTimeConversionBase {
        public override string Name => "RemoveUnusedProfilesConversion";

        public override void Convert(IProject project) {
            ListUtil.RemoveAll(ProjectUtil.GetNavigation(project).Profiles, p => !IsUsed(p));
        }

        /// <summary>
        /// The checks run from cheapest to most costly, and the first match returns true. For
        /// example, a Hybrid profile with no home page and no menu items is still kept when one
        /// navigation source holds its Identifier.
        /// </summary>
        private static bool IsUsed(NavigationProfile profile) {
            if (profile.Kind == ProfileKind.Responsive)
                return true;

            if (profile.OldEnabled)
                return true;

            if (profile.HomePage.DocumentId != null)
                return true;

            if (profile.MenuItemCollection.Items.Any())
                return true;

            if (profile.GetProject().GetAllStorageObjects<NavigationSource>().Any(source => source.NavigationProfileId == profile.Identifier))
                return true;

            return false;
        }
    }
}
