/*
 * Defines the navigation of a native mobile client and the home pages it can open. The profile
 * owns one default home page, a list of role based home pages and a list of bottom bar tabs, plus
 * flags and values for encryption, updates, logging, transitions and the network timeout.
 * GetEntryPoint chooses the home page for a user role, and Check walks the profile, its home pages
 * and its tabs. A home page names either a page or a nanoflow, read and written as one value
 * through DocumentId, and the role based variant adds the role it applies to.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.WebUI.Native.Navigation
{
    /// <summary>
    /// The navigation of the native mobile app: its home page (a page or a nanoflow), role based
    /// home pages and the encryption settings of the app.
    /// </summary>
    [ModelClass("Navigation", "NativeNavigationProfile", SdkName = "Navigation$NativeNavigationProfile")]
    public sealed class NativeNavigationProfile : NavigationProfileBase
    {
        private readonly UndoAware<NativeHomePage> _nativeHomePage;
        private readonly UndoAwareList<RoleBasedNativeHomePage> roleBasedNativeHomePages;
        private readonly UndoAwareList<BottomBarItem> bottomBarItems;
        private readonly UndoAware<PageIdentifier> _oldHomePage;
        private readonly UndoAware<bool> _encryptionDbEnabled;
        private readonly UndoAware<bool> _enableLocalFileEncryption;
        private readonly UndoAware<bool> _sessionCookieEncryptionEnabled;
        private readonly UndoAware<bool> _otaEnabled;
        private readonly UndoAware<bool> _loggingEnabled;
        private readonly UndoAware<ScreenNavigationTransition> _screenNavigationTransition;
        private readonly UndoAware<PopupNavigationTransition> _popupNavigationTransition;
        private readonly UndoAware<bool> _applyScreenTransition;
        private readonly UndoAware<int> _networkTimeoutMs;

        public NativeNavigationProfile(NavigationDocument container, string name) : base(container, name)
        {
            _nativeHomePage = new UndoAware<NativeHomePage>(this, null);
            roleBasedNativeHomePages = new UndoAwareList<RoleBasedNativeHomePage>(this);
            bottomBarItems = new UndoAwareList<BottomBarItem>(this);
            _oldHomePage = new UndoAware<PageIdentifier>(this, null);
            // A new profile starts with every encryption, update and logging flag off, so each has
            // to be turned on explicitly.
            _encryptionDbEnabled = new UndoAware<bool>(this, false);
            _enableLocalFileEncryption = new UndoAware<bool>(this, false);
            _sessionCookieEncryptionEnabled = new UndoAware<bool>(this, false);
            _otaEnabled = new UndoAware<bool>(this, false);
            _loggingEnabled = new UndoAware<bool>(this, false);
            // Both transitions start at SystemDefault. Since ApplyScreenTransition starts false,
            // the screen transition has no effect on a new profile until that flag is set.
            _screenNavigationTransition = new UndoAware<ScreenNavigationTransition>(this, ScreenNavigationTransition.SystemDefault);
            _popupNavigationTransition = new UndoAware<PopupNavigationTransition>(this, PopupNavigationTransition.SystemDefault);
            _applyScreenTransition = new UndoAware<bool>(this, false);
            // 30000 ms gives a new profile a 30 second wait for the server.
            _networkTimeoutMs = new UndoAware<int>(this, 30000);
            // Assigned last and through the setter, because the setter writes into _nativeHomePage
            // and sets the new object's Container to this profile. A new profile therefore always
            // has a default home page, whose DocumentId is null until a page or nanoflow is
            // chosen.
            NativeHomePage = new NativeHomePage(this);
        }

        /// <summary>
        /// Constructor reached without a direct call in code. It forwards an empty name to the main
        /// constructor, so the profile's name is an empty string until it is set.
        /// </summary>
        [UsedImplicitly]
        private NativeNavigationProfile(NavigationDocument container) : this(container, "")
        {
        }

        [ModelProperty("NativeHomePage", RetentionType.Owned, SdkName = "nativeHomePage", IsPublic = true)]
        public NativeHomePage NativeHomePage
        {
            get { return _nativeHomePage.Value; }
            set
            {
                _nativeHomePage.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        /// <summary>
        /// Returns the list itself, not a copy, so adding or removing entries through this property
        /// changes the profile.
        /// </summary>
        [ModelProperty("RoleBasedNativeHomePages", RetentionType.Owned, SdkName = "roleBasedNativeHomePages", IsPublic = true)]
        public IList<RoleBasedNativeHomePage> RoleBasedNativeHomePages => roleBasedNativeHomePages;

        /// <summary>
        /// The tabs of the app's bottom bar, in order.
        /// </summary>
        [ModelProperty("BottomBarItems", RetentionType.Owned, SdkName = "bottomBarItems", IsPublic = true)]
        public IList<BottomBarItem> BottomBarItems => bottomBarItems;

        /// <summary>
        /// The home page before native home pages could be nanoflows; the conversion moves it.
        /// </summary>
        [ModelProperty("HomePage", RetentionType.Model, Optional = true)]
        public PageIdentifier OldHomePage
        {
            get { return _oldHomePage.Value; }
            set { _oldHomePage.Value = value; }
        }

        [ModelProperty("EncryptionDbEnabled", RetentionType.Persistent, SdkName = "encryptionDbEnabled")]
        public bool EncryptionDbEnabled
        {
            get { return _encryptionDbEnabled.Value; }
            set { _encryptionDbEnabled.Value = value; }
        }

        [ModelProperty("LocalFileEncryptionEnabled", RetentionType.Persistent, SdkName = "localFileEncryptionEnabled")]
        public bool EnableLocalFileEncryption
        {
            get { return _enableLocalFileEncryption.Value; }
            set { _enableLocalFileEncryption.Value = value; }
        }

        [ModelProperty("SessionCookieEncryptionEnabled", RetentionType.Persistent, SdkName = "sessionCookieEncryptionEnabled")]
        public bool SessionCookieEncryptionEnabled
        {
            get { return _sessionCookieEncryptionEnabled.Value; }
            set { _sessionCookieEncryptionEnabled.Value = value; }
        }

        /// <summary>
        /// Whether the app takes over-the-air updates of its bundle.
        /// </summary>
        [ModelProperty("OtaEnabled", RetentionType.Persistent, SdkName = "otaEnabled")]
        public bool OTAEnabled
        {
            get { return _otaEnabled.Value; }
            set { _otaEnabled.Value = value; }
        }

        /// <summary>
        /// Whether the app logs to the device's console.
        /// </summary>
        [ModelProperty("LoggingEnabled", RetentionType.Persistent, SdkName = "loggingEnabled")]
        public bool LoggingEnabled
        {
            get { return _loggingEnabled.Value; }
            set { _loggingEnabled.Value = value; }
        }

        /// <summary>
        /// The animation when the app moves from one page to the next; applied only when ApplyScreenTransition is set.
        /// </summary>
        [ModelProperty("ScreenNavigationTransition", RetentionType.Persistent, SdkName = "screenNavigationTransition")]
        public ScreenNavigationTransition ScreenNavigationTransition
        {
            get { return _screenNavigationTransition.Value; }
            set { _screenNavigationTransition.Value = value; }
        }

        [ModelProperty("PopupNavigationTransition", RetentionType.Persistent, SdkName = "popupNavigationTransition")]
        public PopupNavigationTransition PopupNavigationTransition
        {
            get { return _popupNavigationTransition.Value; }
            set { _popupNavigationTransition.Value = value; }
        }

        [ModelProperty("ApplyScreenTransition", RetentionType.Persistent, SdkName = "applyScreenTransition")]
        public bool ApplyScreenTransition
        {
            get { return _applyScreenTransition.Value; }
            set { _applyScreenTransition.Value = value; }
        }

        /// <summary>
        /// How long the app waits for an answer of the server, in milliseconds.
        /// </summary>
        [ModelProperty("NetworkTimeoutMs", RetentionType.Persistent, SdkName = "networkTimeoutMs")]
        public int NetworkTimeoutMs
        {
            get { return _networkTimeoutMs.Value; }
            set { _networkTimeoutMs.Value = value; }
        }

        public override string DisplayName => "Native mobile";

        public override SupportedPlatform GetPlatform() => SupportedPlatform.Native;

        /// <summary>
        /// Native apps always work offline.
        /// </summary>
        public override bool GetIsOffline() => true;

        /// <summary>
        /// The role's native home page when there is one, else the default native home page.
        /// </summary>
        public override ISecuredDocument GetEntryPoint(IUserRole role)
        {
            // Takes the first role based entry whose role matches and that names a page or
            // nanoflow, in list order. Entries for the role with a null DocumentId are skipped, so
            // an empty entry falls back to the default home page. The cast gives both sides of ??
            // one type. Example: with entries (Admin, nothing) and (Admin, nanoflow N), a user
            // with role Admin gets N; a role with no usable entry gets NativeHomePage.
            var homePage = (NativeHomePageBase)roleBasedNativeHomePages.FirstOrDefault(page => page.UserRoleId == role.Identifier && page.DocumentId != null) ?? NativeHomePage;
            // Document tries the page first and then the nanoflow. The result is null when the
            // chosen home page names nothing, when its reference does not resolve, or when the
            // resolved document is not an ISecuredDocument.
            return homePage.Document as ISecuredDocument;
        }

        /// <summary>
        /// Problems are reported in a fixed order: the base checks, then the default home page,
        /// then each role based home page, then each bottom bar tab, both lists in list order.
        /// </summary>
        public override void Check(IProblems problems)
        {
            base.Check(problems);
            // The null-conditional call skips the default home page when the property was set to
            // null.
            NativeHomePage?.Check(problems);
            foreach (var homePage in roleBasedNativeHomePages)
                homePage.Check(problems);
            foreach (var item in bottomBarItems)
                item.Check(problems);
        }

        public override string GetHelpPageName() => "native-navigation";
    }

    /// <summary>
    /// A home page of the native app: a page or a nanoflow.
    /// </summary>
    [ModelClass("Navigation", "NativeHomePageBase", SdkName = "Navigation$NativeHomePageBase")]
    public abstract class NativeHomePageBase : DocumentObject<NativeNavigationProfile>, IHasUsages, ICheckable
    {
        private readonly UndoAware<PageIdentifier> _pageId;
        private readonly UndoAware<NanoflowIdentifier> _nanoflowId;

        /// <summary>
        /// Both references start null, so a new home page names no document and Check reports
        /// nothing for it.
        /// </summary>
        protected NativeHomePageBase(NativeNavigationProfile container) : base(container)
        {
            _pageId = new UndoAware<PageIdentifier>(this, null);
            _nanoflowId = new UndoAware<NanoflowIdentifier>(this, null);
        }

        [ModelProperty("HomePagePage", RetentionType.Model, SdkName = "homePagePage", Optional = true)]
        public PageIdentifier PageId
        {
            get { return _pageId.Value; }
            set { _pageId.Value = value; }
        }

        [ModelProperty("HomePageNanoflow", RetentionType.Model, SdkName = "homePageNanoflow", Optional = true)]
        public NanoflowIdentifier NanoflowId
        {
            get { return _nanoflowId.Value; }
            set { _nanoflowId.Value = value; }
        }

        /// <summary>
        /// The page or the nanoflow; setting one clears the other.
        /// </summary>
        public Identifier DocumentId
        {
            // When both references are set, the page wins; the cast to Identifier gives ?? a
            // common type for the two identifier kinds.
            get { return (Identifier)PageId ?? NanoflowId; }
            set
            {
                // Both lines always run, and an as cast to the wrong type yields null. Assigning a
                // NanoflowIdentifier therefore sets PageId to null and NanoflowId to the value.
                // Assigning null, or an identifier of any other type, clears both.
                PageId = value as PageIdentifier;
                NanoflowId = value as NanoflowIdentifier;
            }
        }

        [CanBeNull]
        public IDocument Document => (IDocument)PageId.ApplyResolve(this) ?? NanoflowId.ApplyResolve(this);

        public void Check(IProblems problems)
        {
            // A home page that names nothing passes; only a set reference that no longer resolves
            // is an error, placed on this home page.
            if (DocumentId != null && Document == null)
                problems.LegacyAddError("The home page '{0}' does not exist.", DocumentId.ToString()).At(this);
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Registers whichever reference DocumentId yields, the page when both are set, so the
            // page or nanoflow lists this home page among its usages.
            addUsage(this, DocumentId, "Home page");
        }
    }

    /// <summary>
    /// The default home page of a native profile. It adds nothing to the base and is the fallback
    /// GetEntryPoint uses when no role based entry applies.
    /// </summary>
    [ModelClass("Navigation", "NativeHomePage", SdkName = "Navigation$NativeHomePage")]
    public sealed class NativeHomePage : NativeHomePageBase
    {
        public NativeHomePage(NativeNavigationProfile container) : base(container)
        {
        }
    }

    /// <summary>
    /// A native home page for the users of one role. GetEntryPoint compares UserRoleId with the
    /// user's role identifier and uses this entry only when its DocumentId is set.
    /// </summary>
    [ModelClass("Navigation", "RoleBasedNativeHomePage", SdkName = "Navigation$RoleBasedNativeHomePage")]
    public sealed class RoleBasedNativeHomePage : NativeHomePageBase
    {
        private readonly UndoAware<UserRoleIdentifier> _userRoleId;
        private readonly UndoAware<PageIdentifier> _oldPage;

        public RoleBasedNativeHomePage(NativeNavigationProfile container) : base(container)
        {
            // The role and the old page both start null, so a new entry applies to no role until
            // UserRoleId is set.
            _userRoleId = new UndoAware<UserRoleIdentifier>(this, null);
            _oldPage = new UndoAware<PageIdentifier>(this, null);
        }

        [ModelProperty("UserRole", RetentionType.Model, SdkName = "userRole", Optional = true)]
        public UserRoleIdentifier UserRoleId
        {
            get { return _userRoleId.Value; }
            set { _userRoleId.Value = value; }
        }

        /// <summary>
        /// The page before role based native home pages could be nanoflows; the conversion moves it.
        /// </summary>
        [ModelProperty("Page", RetentionType.Model, Optional = true)]
        public PageIdentifier OldPage
        {
            get { return _oldPage.Value; }
            set { _oldPage.Value = value; }
        }
    }
}
