/*
 * Models the navigation profile of one web client, identified by its kind. The profile owns a
 * default home page and a menu, both created with it, a list of role based home pages, and
 * optionally a page for unknown URLs and progressive web app settings; each owned part gets its
 * Container set to the profile. GetHomePage and GetEntryPoint choose the home page for a user
 * role, and the menu members forward to the owned menu. Check looks inside the profile only when
 * it is enabled. Older stored flags keep their Old names and are exposed again through Enabled and
 * OfflineEnabled6.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Menus;
using Zenranix.Modeler.WebUI.Offline;
using Zenranix.Modeler.WebUI.ProgressiveWebApp;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.WebUI.Navigation
{
    /// <summary>
    /// The navigation of one web client (responsive, tablet or phone; online or offline): its
    /// application title, default and role based home pages, page for unknown URLs and menu.
    /// </summary>
    [ModelClass("Navigation", "NavigationProfile", SdkName = "Navigation$NavigationProfile")]
    public sealed class NavigationProfile : NavigationProfileBase, IRoleBasedHomePageContainer<RoleBasedHomePage, ISecuredDocument>, IMenuItemContainer
    {
        private readonly UndoAware<ProfileKind> _kind;
        private readonly UndoAware<string> _applicationTitle;
        private readonly UndoAware<HomePage> _homePage;
        private readonly UndoAwareList<RoleBasedHomePage> roleBasedHomePages;
        private readonly UndoAware<NotFoundHomePage> _notFoundHomePage;
        private readonly UndoAware<MenuItemCollection> _menuItemCollection;
        private readonly UndoAware<ProgressiveWebAppSettings> _progressiveWebAppSettings;
        private readonly UndoAware<bool> _oldEnabled;
        private readonly UndoAware<bool> _oldOfflineEnabled;
        private readonly UndoAware<bool> _oldOfflineEnabled6;

        public NavigationProfile(NavigationDocument container, string name, ProfileKind kind) : base(container, name)
        {
            _kind = new UndoAware<ProfileKind>(this, kind);
            // The title starts as an empty string, not null.
            _applicationTitle = new UndoAware<string>(this, "");
            _homePage = new UndoAware<HomePage>(this, null);
            roleBasedHomePages = new UndoAwareList<RoleBasedHomePage>(this);
            _notFoundHomePage = new UndoAware<NotFoundHomePage>(this, null);
            _menuItemCollection = new UndoAware<MenuItemCollection>(this, null);
            _progressiveWebAppSettings = new UndoAware<ProgressiveWebAppSettings>(this, null);
            // Starts true, so a new profile is enabled and Check examines its home pages and menu;
            // both offline flags start false.
            _oldEnabled = new UndoAware<bool>(this, true);
            _oldOfflineEnabled = new UndoAware<bool>(this, false);
            _oldOfflineEnabled6 = new UndoAware<bool>(this, false);
            // Created last through the setters, after every holder exists, so a new profile always
            // has a default home page and a menu, each with this profile as Container. Check and
            // the menu members use both without a null check.
            HomePage = new HomePage(this);
            MenuItemCollection = new MenuItemCollection(this);
        }

        /// <summary>
        /// Passes an empty name and the Responsive kind; both can be changed afterwards.
        /// </summary>
        [UsedImplicitly]
        internal NavigationProfile(NavigationDocument container) : this(container, "", ProfileKind.Responsive)
        {
        }

        [ModelProperty("Kind", RetentionType.Persistent, SdkName = "kind", IsPublic = true)]
        public ProfileKind Kind
        {
            get { return _kind.Value; }
            set { _kind.Value = value; }
        }

        /// <summary>
        /// KindName and DisplayName give the same text: the caption of Kind.
        /// </summary>
        public string KindName => EnumUtil.GetCaption(Kind);

        public override string DisplayName => EnumUtil.GetCaption(Kind);

        [ModelProperty("ApplicationTitle", RetentionType.Persistent, SdkName = "applicationTitle", IsPublic = true)]
        public string ApplicationTitle
        {
            get { return _applicationTitle.Value; }
            set { _applicationTitle.Value = value; }
        }

        [ModelProperty("HomePage", RetentionType.Owned, SdkName = "homePage", IsPublic = true)]
        public HomePage HomePage
        {
            get { return _homePage.Value; }
            set
            {
                _homePage.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("RoleBasedHomePages", RetentionType.Owned, SdkName = "roleBasedHomePages", IsPublic = true)]
        public IList<RoleBasedHomePage> RoleBasedHomePages => roleBasedHomePages;

        [ModelProperty("NotFoundHomePage", RetentionType.Owned, SdkName = "notFoundHomepage", Optional = true)]
        public NotFoundHomePage NotFoundHomePage
        {
            get { return _notFoundHomePage.Value; }
            set
            {
                _notFoundHomePage.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("Menu", RetentionType.Owned, SdkName = "menuItemCollection", IsPublic = true)]
        public MenuItemCollection MenuItemCollection
        {
            get { return _menuItemCollection.Value; }
            set
            {
                _menuItemCollection.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        /// <summary>
        /// Explicit interface member, reachable only through IMenuItemContainer. It hands out the
        /// menu's own item list.
        /// </summary>
        IList<MenuItem> IMenuItemContainer.Items => MenuItemCollection.Items;

        /// <summary>
        /// These three members forward to the owned menu, so they need MenuItemCollection to be
        /// non-null.
        /// </summary>
        public void AddItem(MenuItem item) => MenuItemCollection.AddItem(item);

        public void AddItem(MenuItem item, int index) => MenuItemCollection.AddItem(item, index);

        public void DeleteItem(MenuItem item) => MenuItemCollection.DeleteItem(item);

        [ModelProperty("ProgressiveWebAppSettings", RetentionType.Owned, SdkName = "progressiveWebAppSettings", Optional = true)]
        public ProgressiveWebAppSettings ProgressiveWebAppSettings
        {
            get { return _progressiveWebAppSettings.Value; }
            set
            {
                _progressiveWebAppSettings.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        /// <summary>
        /// Whether the profile is used, from before every profile was always enabled.
        /// </summary>
        [ModelProperty("Enabled", RetentionType.Persistent)]
        public bool OldEnabled
        {
            get { return _oldEnabled.Value; }
            set { _oldEnabled.Value = value; }
        }

        /// <summary>
        /// Another name for OldEnabled: both read and write the same stored flag.
        /// </summary>
        public bool Enabled
        {
            get { return OldEnabled; }
            set { OldEnabled = value; }
        }

        [ModelProperty("OfflineEnabled", RetentionType.Persistent)]
        public bool OldOfflineEnabled
        {
            get { return _oldOfflineEnabled.Value; }
            set { _oldOfflineEnabled.Value = value; }
        }

        [ModelProperty("OfflineEnabled6", RetentionType.Persistent)]
        public bool OldOfflineEnabled6
        {
            get { return _oldOfflineEnabled6.Value; }
            set { _oldOfflineEnabled6.Value = value; }
        }

        /// <summary>
        /// Reads and writes the same stored flag as OldOfflineEnabled6. OldOfflineEnabled has no
        /// such alias.
        /// </summary>
        public bool OfflineEnabled6
        {
            get { return OldOfflineEnabled6; }
            set { OldOfflineEnabled6 = value; }
        }

        public override SupportedPlatform GetPlatform() => SupportedPlatform.Web;

        /// <summary>
        /// Whether the profile is offline depends on the kind alone; the OldOfflineEnabled flags
        /// play no part.
        /// </summary>
        public override bool GetIsOffline() => Kind.IsOfflineWeb();

        public ProfileType GetProfileType()
        {
            // Tablet and TabletOffline both map to Tablet, Phone maps to Phone and PhoneOffline to
            // OfflinePhone. Responsive, and any other kind not listed, falls through to Desktop.
            switch (Kind)
            {
                case ProfileKind.Tablet:
                case ProfileKind.TabletOffline:
                    return ProfileType.Tablet;
                case ProfileKind.Phone:
                    return ProfileType.Phone;
                case ProfileKind.PhoneOffline:
                    return ProfileType.OfflinePhone;
                default:
                    return ProfileType.Desktop;
            }
        }

        /// <summary>
        /// The home page for the users of the given role: their role based home page when there is
        /// one, else the default home page.
        /// </summary>
        public HomePageBase GetHomePage(UserRoleIdentifier role)
        {
            // Takes the first role based entry for the role that names a page or microflow, in
            // list order. Entries without a document are skipped, so they fall back to the default
            // HomePage. Example: entries (R, nothing) and (R, page P) give P for role R; a role
            // without a usable entry gets HomePage.
            return (HomePageBase)roleBasedHomePages.FirstOrDefault(homePage => homePage.UserRoleId == role && homePage.DocumentId != null) ?? HomePage;
        }

        /// <summary>
        /// Document prefers the page and falls back to the microflow. The result is null when the
        /// chosen home page names nothing or its reference no longer resolves.
        /// </summary>
        public override ISecuredDocument GetEntryPoint(IUserRole role) => GetHomePage(role.Identifier).Document;

        public RoleBasedHomePage CreateNewRoleBasedHomePage(UserRoleIdentifier identifier)
        {
            // Only creates the entry; it counts for GetHomePage and Check once the caller adds it
            // to RoleBasedHomePages.
            return new RoleBasedHomePage(this, identifier);
        }

        public override void Check(IProblems problems)
        {
            // The base checks run for every profile. A disabled profile skips the rest, so its
            // home pages and menu are never reported.
            base.Check(problems);
            if (!Enabled)
                return;
            HomePage.Check(problems);
            foreach (var homePage in roleBasedHomePages)
                homePage.Check(problems);
            // The page for unknown URLs is optional and checked only when present; HomePage and
            // the menu are called without a null check.
            NotFoundHomePage?.Check(problems);
            MenuItemCollection.Check(problems);
        }

        public override string GetHelpPageName() => "navigation";
    }
}
