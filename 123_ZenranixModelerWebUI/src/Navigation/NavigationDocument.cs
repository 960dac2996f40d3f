using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Native.Navigation;

namespace Zenranix.Modeler.WebUI.Navigation
{
    /// <summary>
    /// The navigation of the app (one per project): a profile per kind of web client, each with
    /// its home pages and menu, and the profiles of the native clients.
    /// </summary>
    [ModelClass("Navigation", "NavigationDocument", SdkName = "Navigation$NavigationDocument")]
    [UINameAttribute("Navigation")]
    public sealed class NavigationDocument : ProjectDocument, ICheckable
    {
        private readonly UndoAwareList<NavigationProfile> profiles;
        private readonly UndoAwareList<NativeNavigationProfile> nativeProfiles;

        public NavigationDocument(IProject container) : base(container)
        {
            profiles = new UndoAwareList<NavigationProfile>(this);
            nativeProfiles = new UndoAwareList<NativeNavigationProfile>(this);
        }

        [ModelProperty("Profiles", RetentionType.Owned, SdkName = "profiles", Mergeable = true, IsPublic = true)]
        public IList<NavigationProfile> Profiles => profiles;

        [ModelProperty("NativeProfiles", RetentionType.Owned, SdkName = "nativeProfiles", Mergeable = true)]
        public IList<NativeNavigationProfile> NativeProfiles => nativeProfiles;

        /// <summary>
        /// The web profiles (the profiles that are not native).
        /// </summary>
        public IEnumerable<NavigationProfile> WebProfiles => profiles;

        public IEnumerable<NavigationProfileBase> AllProfiles => profiles.Cast<NavigationProfileBase>().Concat(nativeProfiles);

        public IEnumerable<NavigationProfile> GetProfiles(params ProfileKind[] kinds)
        {
            return profiles.Where(profile => kinds.Contains(profile.Kind));
        }

        public NavigationProfile GetProfile(ProfileKind kind)
        {
            return profiles.FirstOrDefault(profile => profile.Kind == kind);
        }

        public NavigationProfileBase GetProfile(string name)
        {
            return AllProfiles.FirstOrDefault(profile => profile.Name == name);
        }

        public NavigationProfile DesktopProfile => GetProfile(ProfileKind.Responsive);
        public NavigationProfile TabletProfile => GetProfile(ProfileKind.Tablet);
        public NavigationProfile PhoneProfile => GetProfile(ProfileKind.Phone);

        public void Check(IProblems problems)
        {
            foreach (var profile in AllProfiles)
                profile.Check(problems);
        }

        public override string GetHelpPageName() => "navigation";
    }
}
