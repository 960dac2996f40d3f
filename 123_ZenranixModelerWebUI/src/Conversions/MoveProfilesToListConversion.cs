/*
 * Turns the five fixed navigation profile slots into entries of the Profiles list. Convert first
 * names and classifies each slot's profile, and links the navigation sources of that type to it by
 * identifier. It then rebuilds the list from those five profiles and sets every old slot to null.
 * The three slots that are not converted (OldHybridPhoneProfile6, OldHybridTabletProfile6 and
 * OldOfflinePhoneProfile) are cleared but not added to the list.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.WebUI.Projects;
using ProfileKind = Zenranix.Modeler.Navigation.ProfileKind;

namespace Zenranix.Modeler.WebUI.Conversions {
    internal class MoveProfilesToListConversion : OneTimeConversionBase {
        public override string Name => "MoveProfilesToListConversion";

        public override void Convert(IProject project) {
            var navigation = ProjectUtil.GetNavigation(project);

            // Each of these five slots must hold a profile, because ConvertProfile reads and
            // writes its members. This step has to run before the slots are nulled below.
            ConvertProfile(navigation.OldDesktopProfile, ProfileType.Desktop);
            ConvertProfile(navigation.OldTabletProfile, ProfileType.Tablet);
            ConvertProfile(navigation.OldPhoneProfile, ProfileType.Phone);
            ConvertProfile(navigation.OldHybridTabletProfile, ProfileType.HybridTablet);
            ConvertProfile(navigation.OldHybridPhoneProfile, ProfileType.HybridPhone);

            // Clearing first leaves the list with exactly these five profiles, in the order
            // Desktop, Tablet, Phone, HybridTablet, HybridPhone.
            navigation.Profiles.Clear();
            navigation.Profiles.Add(navigation.OldDesktopProfile);
            navigation.Profiles.Add(navigation.OldTabletProfile);
            navigation.Profiles.Add(navigation.OldPhoneProfile);
            navigation.Profiles.Add(navigation.OldHybridTabletProfile);
            navigation.Profiles.Add(navigation.OldHybridPhoneProfile);

            navigation.OldDesktopProfile = navigation.OldTabletProfile = navigation.OldPhoneProfile =
                navigation.OldHybridPhoneProfile6 = navigation.OldHybridTabletProfile6 = navigation.OldHybridPhoneProfile =
                    navigation.OldHybridTabletProfile = navigation.OldOfflinePhoneProfile = null;
        }

        /// <summary>
        /// Names the profile from its type's caption in camel case and sets its Kind. Every
        /// NavigationSource whose OldProfileType equals profileType then gets this profile's
        /// Identifier, so sources point at a profile by ID and no longer by type.
        /// </summary>
        private static void ConvertProfile(NavigationProfile profile, ProfileType profileType) {
            profile.Name = profileType.GetCaption().CamelCase();
            profile.Kind = DetermineKind(profile, profileType);
            profile.GetProject().GetAllStorageObjects<Forms.Widgets.MenuWidgets.NavigationSource>().Where(source => source.OldProfileType == profileType).ForEach(source => source.NavigationProfileId = profile.Identifier);
        }

        /// <summary>
        /// Desktop maps to Responsive, and Tablet and Phone map to their own kinds. The two hybrid
        /// types depend on OldOfflineEnabled: for example, a HybridPhone profile with
        /// OldOfflineEnabled true becomes HybridOffline, and with false it becomes Hybrid. Any
        /// other type throws, and Convert passes only these five.
        /// </summary>
        private static ProfileKind DetermineKind(NavigationProfile profile, ProfileType profileType) {
            switch (profileType) {
                case ProfileType.Desktop:
                    return ProfileKind.Responsive;
                case ProfileType.Tablet:
                    return ProfileKind.Tablet;
                case ProfileType.Phone:
                    return ProfileKind.Phone;
                case ProfileType.HybridTablet:
                case ProfileType.HybridPhone:
                    return profile.OldOfflineEnabled ? ProfileKind.HybridOffline : ProfileKind.Hybrid;
                default:
                    throw new InvalidOperationException();
            }
        }
    }
}
