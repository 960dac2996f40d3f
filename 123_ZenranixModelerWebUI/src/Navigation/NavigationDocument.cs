/*
 * Holds the navigation of a project as two owned lists, web profiles and native profiles, plus
 * single profile slots of older documents. Every lookup searches these lists by profile kind,
 * device type, older profile type or name, and returns the first match or null. DesktopProfile and
 * the other profile properties are shortcuts for kind lookups. Check runs each listed profile's
 * own checks, web profiles first.
 */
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
        /// <summary>
        /// Lookups by kind take the first match in list order, so when two web profiles share a
        /// kind, GetProfile(ProfileKind) only ever returns the earlier one.
        /// </summary>
        private readonly UndoAwareList<NavigationProfile> profiles;
        private readonly UndoAwareList<NativeNavigationProfile> nativeProfiles;

        // The fixed profile slots of older navigation documents, read by the conversions that move
        // them into Profiles.
        private readonly UndoAware<NavigationProfile> _oldDesktopProfile;
        private readonly UndoAware<NavigationProfile> _oldTabletProfile;
        private readonly UndoAware<NavigationProfile> _oldPhoneProfile;
        private readonly UndoAware<NavigationProfile> _oldHybridTabletProfile;
        private readonly UndoAware<NavigationProfile> _oldHybridPhoneProfile;
        private readonly UndoAware<NavigationProfile> _oldHybridTabletProfile6;
        private readonly UndoAware<NavigationProfile> _oldHybridPhoneProfile6;
        private readonly UndoAware<NavigationProfile> _oldOfflinePhoneProfile;

        public NavigationDocument(IProject container) : base(container)
        {
            profiles = new UndoAwareList<NavigationProfile>(this);
            nativeProfiles = new UndoAwareList<NativeNavigationProfile>(this);
            _oldDesktopProfile = new UndoAware<NavigationProfile>(this, null);
            _oldTabletProfile = new UndoAware<NavigationProfile>(this, null);
            _oldPhoneProfile = new UndoAware<NavigationProfile>(this, null);
            _oldHybridTabletProfile = new UndoAware<NavigationProfile>(this, null);
            _oldHybridPhoneProfile = new UndoAware<NavigationProfile>(this, null);
            _oldHybridTabletProfile6 = new UndoAware<NavigationProfile>(this, null);
            _oldHybridPhoneProfile6 = new UndoAware<NavigationProfile>(this, null);
            _oldOfflinePhoneProfile = new UndoAware<NavigationProfile>(this, null);
        }

        [ModelProperty("Profiles", RetentionType.Owned, SdkName = "profiles", Mergeable = true, IsPublic = true)]
        public IList<NavigationProfile> Profiles => profiles;

        [ModelProperty("NativeProfiles", RetentionType.Owned, SdkName = "nativeProfiles", Mergeable = true)]
        public IList<NativeNavigationProfile> NativeProfiles => nativeProfiles;

        /// <summary>
        /// The web profiles (the profiles that are not native).
        /// </summary>
        public IEnumerable<NavigationProfile> WebProfiles => profiles;

        /// <summary>
        /// Web profiles come first, then native ones. The sequence is built lazily, so each
        /// enumeration sees the current lists. Because of this order, GetProfile(string) returns
        /// the web profile when a web and a native profile share a name.
        /// </summary>
        public IEnumerable<NavigationProfileBase> AllProfiles => profiles.Cast<NavigationProfileBase>().Concat(nativeProfiles);

        /// <summary>
        /// Keeps list order. With no kinds given the result is empty, and a kind given twice
        /// changes nothing.
        /// </summary>
        public IEnumerable<NavigationProfile> GetProfiles(params ProfileKind[] kinds)
        {
            return profiles.Where(profile => kinds.Contains(profile.Kind));
        }

        /// <summary>
        /// Returns null when no web profile has the kind; native profiles are never searched.
        /// </summary>
        public NavigationProfile GetProfile(ProfileKind kind)
        {
            return profiles.FirstOrDefault(profile => profile.Kind == kind);
        }

        /// <summary>
        /// The web profile of a device (Desktop: the responsive one); null when the navigation has
        /// none.
        /// </summary>
        public NavigationProfile GetProfile(DeviceType deviceType) => GetProfile(deviceType.ToProfileKind());

        /// <summary>
        /// The web profile of an older profile type: Desktop, Tablet and Phone name the responsive,
        /// tablet and phone profiles; the hybrid and offline device types have no web profile
        /// (null).
        /// </summary>
        public NavigationProfile GetProfile(ProfileType profileType)
        {
            switch (profileType)
            {
                case ProfileType.Desktop:
                    return GetProfile(DeviceType.Desktop);
                case ProfileType.Tablet:
                    return GetProfile(DeviceType.Tablet);
                case ProfileType.Phone:
                    return GetProfile(DeviceType.Phone);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Names are compared with string ==, so the match is exact and case sensitive. Web
        /// profiles are searched before native ones, and the result is null when nothing matches.
        /// </summary>
        public NavigationProfileBase GetProfile(string name)
        {
            return AllProfiles.FirstOrDefault(profile => profile.Name == name);
        }

        /// <summary>
        /// The web profile of the given kind (null when the navigation has none).
        /// </summary>
        public NavigationProfile GetWebProfile(ProfileKind kind) => GetProfile(kind);

        /// <summary>
        /// The web profiles that run offline.
        /// </summary>
        public IEnumerable<NavigationProfile> OfflineProfiles => profiles.Where(profile => profile.GetIsOffline());

        /// <summary>
        /// Desktop maps to the Responsive kind, and OfflinePhoneProfile maps to PhoneOffline. Each
        /// shortcut is null when no web profile of that kind exists.
        /// </summary>
        public NavigationProfile DesktopProfile => GetProfile(ProfileKind.Responsive);
        public NavigationProfile TabletProfile => GetProfile(ProfileKind.Tablet);
        public NavigationProfile PhoneProfile => GetProfile(ProfileKind.Phone);
        public NavigationProfile OfflinePhoneProfile => GetProfile(ProfileKind.PhoneOffline);

        /// <summary>
        /// The old slots are separate from Profiles: filling one does not add that profile to the
        /// lists. AllProfiles, the lookups and Check therefore ignore profiles held only here.
        /// </summary>
        [ModelProperty("DesktopProfile", RetentionType.Owned, Optional = true)]
        public NavigationProfile OldDesktopProfile
        {
            get { return _oldDesktopProfile.Value; }
            set { _oldDesktopProfile.Value = value; }
        }

        [ModelProperty("TabletProfile", RetentionType.Owned, Optional = true)]
        public NavigationProfile OldTabletProfile
        {
            get { return _oldTabletProfile.Value; }
            set { _oldTabletProfile.Value = value; }
        }

        [ModelProperty("PhoneProfile", RetentionType.Owned, Optional = true)]
        public NavigationProfile OldPhoneProfile
        {
            get { return _oldPhoneProfile.Value; }
            set { _oldPhoneProfile.Value = value; }
        }

        [ModelProperty("HybridTabletProfile", RetentionType.Owned, Optional = true)]
        public NavigationProfile OldHybridTabletProfile
        {
            get { return _oldHybridTabletProfile.Value; }
            set { _oldHybridTabletProfile.Value = value; }
        }

        [ModelProperty("HybridPhoneProfile", RetentionType.Owned, Optional = true)]
        public NavigationProfile OldHybridPhoneProfile
        {
            get { return _oldHybridPhoneProfile.Value; }
            set { _oldHybridPhoneProfile.Value = value; }
        }

        [ModelProperty("HybridTabletProfile6", RetentionType.Owned, Optional = true)]
        public NavigationProfile OldHybridTabletProfile6
        {
            get { return _oldHybridTabletProfile6.Value; }
            set { _oldHybridTabletProfile6.Value = value; }
        }

        [ModelProperty("HybridPhoneProfile6", RetentionType.Owned, Optional = true)]
        public NavigationProfile OldHybridPhoneProfile6
        {
            get { return _oldHybridPhoneProfile6.Value; }
            set { _oldHybridPhoneProfile6.Value = value; }
        }

        [ModelProperty("OfflinePhoneProfile", RetentionType.Owned, Optional = true)]
        public NavigationProfile OldOfflinePhoneProfile
        {
            get { return _oldOfflinePhoneProfile.Value; }
            set { _oldOfflinePhoneProfile.Value = value; }
        }

        public void Check(IProblems problems)
        {
            // Follows AllProfiles, so every web profile is checked before any native one; each
            // profile decides for itself which parts it checks.
            foreach (var profile in AllProfiles)
                profile.Check(problems);
        }

        public override string GetHelpPageName() => "navigation";
    }
}
