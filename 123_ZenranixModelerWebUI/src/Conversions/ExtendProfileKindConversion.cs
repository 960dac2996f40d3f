/*
 * Gives each navigation profile a distinct, more specific kind and names it after that kind.
 * Projects with more than 7 profiles are refused. Hybrid and HybridOffline profiles are split into
 * phone or tablet kinds by their names, and then any kind held by more than one profile causes a
 * refusal. A refusal shows an info dialog and throws OperationCanceledException. Each rename
 * repoints the NavigationSource objects that referred to the profile's old identifier.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Navigation;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets;
using Zenranix.Modeler.WebUI.Projects;
using NavigationProfile = Zenranix.Modeler.WebUI.Navigation.NavigationProfile;
using ZenranixNavigationProfile = Zenranix.Modeler.WebUI.Navigation.NavigationProfile;
using ZenranixProfileKind = Zenranix.Modeler.Navigation.ProfileKind;
using ZenranixProfileKindUtil = Zenranix.Modeler.WebUI.Navigation.ProfileKindUtil;

namespace Zenranix.Modeler.WebUI.Conversions
{
    public class ExtendProfileKindConversion : OneTimeConversionBase
    {
        public override string Name => "ExtendProfileKindConversion";

        public override void Convert(IProject project)
        {
            // This check runs before anything is changed, so a project refused here keeps its
            // profiles as they were.
            if (project.GetNavigation().Profiles.Count > 7)
                CancelConversion("More than 7 navigation profiles found");
            
            project.GetNavigation().GetProfiles(ProfileKind.Hybrid, ProfileKind.HybridOffline).ForEach(p => p.Kind = GuessKindByName(p));

            // Duplicates are checked after the kinds were guessed, so a refusal here leaves those
            // kind changes already made.
            ZenranixProfileKindUtil.GetAllPossibleKinds().ForEach(kind => { CheckDuplicates(project, kind); });

            // Renaming runs in two passes, so during the second pass no profile still holds its
            // original name, which another profile might be taking as its kind name.
            project.GetNavigation().Profiles.ForEach(profile => { RenameProfile(profile, profile.Name + "_"); });
            project.GetNavigation().Profiles.ForEach(profile => { RenameProfile(profile, profile.KindName); });
        }

        private static void CheckDuplicates(IProject project, ZenranixProfileKind kind)
        {
            if (project.GetNavigation().GetProfiles(kind).Count() > 1)
                CancelConversion($"More than one {EnumUtil.GetCaption(kind)} profile found");
        }

        private static void RenameProfile(ZenranixNavigationProfile profile, string newName)
        {
            // The identifier is captured before Name changes and read again afterwards, so sources
            // keep pointing at this profile even if the identifier follows the name.
            var oldIdentifier = profile.Identifier;
            profile.Name = newName;
            ((IStorageObject)profile.GetProject()).GetAllStorageObjects<NavigationSource>().Where(s => s.NavigationProfileId == oldIdentifier).ForEach(s => { s.NavigationProfileId = profile.Identifier; });
        }


        private static ZenranixProfileKind GuessKindByName(ZenranixNavigationProfile p)
        {
            // Only HybridOffline profiles become offline kinds, and the tablet test ignores case.
            // For example, an offline "MyTabletApp" gives HybridTabletOffline and an online
            // "Phone" gives HybridPhone.
            var isOffline = p.Kind == ZenranixProfileKind.HybridOffline;
            var isTablet = p.Name.ContainsIgnoreCase("tablet");

            if (!isOffline)
            {
                return isTablet
                    ? ZenranixProfileKind.HybridTablet
                    : ZenranixProfileKind.HybridPhone;
            }

            return isTablet
                ? ZenranixProfileKind.HybridTabletOffline
                : ZenranixProfileKind.HybridPhoneOffline;
        }


        private static void CancelConversion(string message)
        {
            // The user sees the message first. The exception then ends Convert at the failing
            // check, so no later step runs.
            Dialogs.Info($"We are unable to convert your project because of inconsistency in navigation profiles: {message}. " +
                "See Zenranix 7.4.0 release notes for details.");
            throw new OperationCanceledException("Unable to convert navigation profiles.");
        }
    }
}
