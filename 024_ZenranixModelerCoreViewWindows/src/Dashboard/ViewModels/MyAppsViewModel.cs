/*
 * Builds the "my apps" dashboard page. It shows a combined list of recently opened local projects
 * and online projects, a search filter over their names, a collapsed or expanded view of the
 * results, and a set of help links whose presence depends on market restrictions. Changes to
 * either project source trigger CleanUpdateApps, and edits to SearchText or ShowAllApps trigger
 * UpdateApps, which recomputes every list-related property in one pass. MyApp wraps each entry's
 * description and thumbnail and converts it to an AppInfo, and DiscoverZenranixLink carries one
 * link's icon template, caption and target.
 */
using Zenranix.Common;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.ProjectHandling;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ImageConversions = Zenranix.Modeler.WindowsShell.ImageUrlUtil;

namespace Zenranix.Modeler.Core.View.Windows.Dashboard.ViewModels
{
    /// <summary>
    /// Immutable data for one help link, whose icon is a DataTemplate looked up from the dashboard
    /// icon resources.
    /// </summary>
    public class DiscoverZenranixLink
    {
        public DiscoverZenranixLink(DataTemplate iconTemplate, string text, string url)
        {
            IconTemplate = iconTemplate;
            Text = text;
            Url = url;
        }

        public DataTemplate IconTemplate { get; }

        public string Text { get; }

        public string Url { get; }
    }

    public class MyAppsViewModel : ViewModel
    {
        /// <summary>
        /// Number of entries shown while the list is collapsed, and also the base for the "more"
        /// count in ShowAllAppsText.
        /// </summary>
        private const int INITIAL_NUMBER_OF_APPS = 6;
        /// <summary>
        /// Lazy only defers getting the iterator. The iterator body itself runs again each time the
        /// sequence is enumerated, re-reading the restriction flags and reloading the icons.
        /// </summary>
        private readonly Lazy<IEnumerable<DiscoverZenranixLink>> discoverZenranixLinks;
        private readonly IModelerSettingsManager settingsManager;
        private readonly ISprintrConnector sprintrConnector;
        private readonly ISignInManager signInManager;
        private readonly IUrlOpener urlOpener;
        private readonly IAppDescriptionProvider appDescriptionProvider;
        private readonly IMarketRestrictions marketRestrictions;
        private readonly IUrlResolver urlResolver;
        private string _searchText = "";
        private bool _showAllApps;
        private IList<MyApp> _myApps;
        private bool _noApps;
        private bool _isSignedIn;
        private string _showAllAppsText;
        private bool _showShowAllAppsButton;
        private bool _noSearchResults;
        /// <summary>
        /// Turns a recent project path into a MyApp through FuncUtil.Memoize, and is replaced
        /// rather than changed when the project lists change.
        /// </summary>
        private Func<string, MyApp> myAppFromRecentProject;

        public MyAppsViewModel([NotNull] IModelerSettingsManager settingsManager,
            [NotNull] ISprintrConnector sprintrConnector, [NotNull] ISignInManager signInManager, [NotNull] IUrlOpener urlOpener, 
            IAppDescriptionProvider appDescriptionProvider,
            [NotNull] IMarketRestrictions marketRestrictions, [NotNull] IUrlResolver urlResolver)
        {
            this.settingsManager = settingsManager ?? throw new ArgumentNullException(nameof(settingsManager));
            this.sprintrConnector = sprintrConnector ?? throw new ArgumentNullException(nameof(sprintrConnector));
            this.signInManager = signInManager ?? throw new ArgumentNullException(nameof(signInManager));
            this.urlOpener = urlOpener ?? throw new ArgumentNullException(nameof(urlOpener));
            this.appDescriptionProvider = appDescriptionProvider;
            this.marketRestrictions = marketRestrictions ?? throw new ArgumentNullException(nameof(marketRestrictions));
            this.urlResolver = urlResolver ?? throw new ArgumentNullException(nameof(urlResolver));

            myAppFromRecentProject = FuncUtil.Memoize<string, MyApp>(FromRecentApp);

            discoverZenranixLinks = new Lazy<IEnumerable<DiscoverZenranixLink>>(InitializeDiscoverZenranixLinks);

            // Both project sources call CleanUpdateApps so the path-to-MyApp wrapper is rebuilt
            // before the list is recomputed.
            settingsManager.Settings.RecentProjectsChanged += CleanUpdateApps;
            sprintrConnector.ProjectsChanged += CleanUpdateApps;
            signInManager.UserSignedIn += UpdateIsSignedIn;
            signInManager.UserSignedOut += UpdateIsSignedIn;
            // Called once here because the sign-in events only report later changes.
            UpdateIsSignedIn();

            // Fills MyApps and the related flags before the view first reads them.
            UpdateApps();
        }

        public bool AppStoreAccessDenied => marketRestrictions.AppStoreAccessDenied;

        public bool NoApps
        {
            get { return _noApps; }
            private set { SetField(ref _noApps, value, "NoApps"); }
        }

        public bool ShowAllApps
        {
            get { return _showAllApps; }
            set
            {
                SetField(ref _showAllApps, value, "ShowAllApps");

                // Recomputes the list so MyApps switches between the first six filtered entries
                // and all of them.
                UpdateApps();
            }
        }

        public IList<MyApp> MyApps
        {
            get { return _myApps; }
            private set { SetField(ref _myApps, value, "MyApps"); }
        }

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                SetField(ref _searchText, value, "SearchText");

                // A new search starts collapsed, and assigning ShowAllApps also runs UpdateApps
                // through its setter.
                ShowAllApps = false;

                UpdateApps();
            }
        }

        public bool NoSearchResults
        {
            get { return _noSearchResults; }
            set { SetField(ref _noSearchResults, value, "NoSearchResults"); }
        }

        public bool IsSignedIn
        {
            get { return _isSignedIn; }
            set { SetField(ref _isSignedIn, value, "IsSignedIn"); }
        }

        public bool ShowShowAllAppsButton
        {
            get { return _showShowAllAppsButton; }
            set { SetField(ref _showShowAllAppsButton, value, "ShowShowAllAppsButton"); }
        }

        public string ShowAllAppsText
        {
            get { return _showAllAppsText; }
            set { SetField(ref _showAllAppsText, value, "ShowAllAppsText"); }
        }

        public IEnumerable<DiscoverZenranixLink> DiscoverZenranixLinks
        {
            get { return discoverZenranixLinks.Value; }
        }

        public void OpenUrl(string url)
        {
            urlOpener.OpenUrlWithModelerQuery(url);
        }

        private void UpdateIsSignedIn()
        {
            IsSignedIn = signInManager.IsUserSignedIn;
        }

        private void CleanUpdateApps()
        {
            // Replacing the wrapper means no results from the previous one are reused after a
            // project list changes.
            myAppFromRecentProject = FuncUtil.Memoize<string, MyApp>(FromRecentApp);

            UpdateApps();
        }

        private void UpdateApps()
        {
            // Materialized once because it is checked for emptiness and then enumerated again for
            // filtering.
            var allApps = GetAllApps().ToList();

            // NoApps looks at the unfiltered list, so it stays false when a search merely matches
            // nothing; that case is reported by NoSearchResults.
            NoApps = !allApps.Any();

            var filteredApps = GetFilteredApps(allApps).ToList();

            NoSearchResults = !filteredApps.Any();

            // Example: with 10 apps, a search matching 8 and the list collapsed, MyApps holds the
            // first 6, the text reads "Show all results (2 more)" and the button is shown. With 5
            // matches the button is hidden, and with an empty search the text is "Show more Apps".
            MyApps = ShowAllApps ? filteredApps : filteredApps.Take(INITIAL_NUMBER_OF_APPS).ToList();

            ShowAllAppsText = SearchText == "" ? "Show more Apps"
                : $"Show all results ({filteredApps.Count - INITIAL_NUMBER_OF_APPS} more)";

            ShowShowAllAppsButton = !ShowAllApps && filteredApps.Count > INITIAL_NUMBER_OF_APPS;
        }

        /// <summary>
        /// Yields the links in a fixed order. The documentation link and the final link built from
        /// ResolveMyAppsUrl are always present, and each other link is dropped when its matching
        /// Disabled restriction is set.
        /// </summary>
        private IEnumerable<DiscoverZenranixLink> InitializeDiscoverZenranixLinks()
        {
            if (!marketRestrictions.MyAppsTrainingDisabled)
            {
                yield return DiscoverZenranixLink(
                    "TrainingIcon",
                    "Training",
                    "https://developers.vendor.example/training/"
                );
            }

            yield return DiscoverZenranixLink(
                "DocumentationIcon",
                "Documentation",
                urlResolver.ResolveDocumentationUrl()
            );

            if (!marketRestrictions.MyAppsForumDisabled)
            {
                yield return DiscoverZenranixLink(
                    "ForumIcon",
                    "Forum",
                    "https://forum.vendor.example/"
                );
            }

            if (!marketRestrictions.MyAppsAtlasUIDisabled)
            {
                yield return DiscoverZenranixLink(
                    "AtlasUIIcon",
                    "Atlas UI",
                    "https://atlas.vendor.example"
                );
            }

            if (!marketRestrictions.MyAppsSupportDisabled)
            {
                yield return DiscoverZenranixLink(
                    "SupportIcon",
                    "Support",
                    "https://support.vendor.example/"
                );
            }

            if (!marketRestrictions.MyAppsBlogDisabled)
            {
                yield return DiscoverZenranixLink(
                    "BlogIcon",
                    "Blog",
                    "https://www.vendor.example/blog/"
                );
            }

            if (!marketRestrictions.MyAppsDownloadDisabled)
            {
                yield return DiscoverZenranixLink(
                    "DownloadIcon",
                    "Download latest version",
                    "https://appstore.vendor.example/link/modelers/"
                );
            }

            yield return DiscoverZenranixLink(
                "ZenranixIcon",
                "Zenranix",
                urlResolver.ResolveMyAppsUrl()
            );
        }

        /// <summary>
        /// Loads a new ResourceDictionary from the component's Icons.xaml on each call and picks
        /// the entry keyed by name, cast to DataTemplate.
        /// </summary>
        private static DiscoverZenranixLink DiscoverZenranixLink(string name, string text, string url)
        {
            return new DiscoverZenranixLink(
                (DataTemplate)new ResourceDictionary()
                {
                    Source = new Uri("/Zenranix.Modeler.Core.View.Windows;component/Dashboard/Views/Icons.xaml", UriKind.Relative)
                }[name],
                text,
                url
            );
        }

        /// <summary>
        /// Recent local projects come first, in the order the settings return them, followed by the
        /// online projects, and no de-duplication happens here.
        /// </summary>
        private IEnumerable<MyApp> GetAllApps()
        {
            var recentApps = settingsManager.Settings.GetRecentProjects()
                .Select(myAppFromRecentProject);

            var onlineApps = sprintrConnector.Projects.Select(FromSprintrProject);

            return recentApps.Concat(onlineApps);
        }

        /// <summary>
        /// Matches a case-insensitive substring of the app name by lower-casing both sides with the
        /// invariant culture, and an empty search keeps every app. Example: "ord" matches "Orders".
        /// </summary>
        private IEnumerable<MyApp> GetFilteredApps(IEnumerable<MyApp> allApps)
        {
            var lowerSearchText = SearchText.ToLowerInvariant();

            return allApps.Where(a => string.IsNullOrEmpty(lowerSearchText) || a.AppDescription.Name.ToLowerInvariant().Contains(lowerSearchText));
        }

        /// <summary>
        /// The online project found for this path, if any, supplies the thumbnail; without one,
        /// GetImageSource falls back to the default image.
        /// </summary>
        private MyApp FromRecentApp(string projectFilePath)
        {
            return new MyApp
            {
                AppDescription = appDescriptionProvider.GetOnDiskAppDescription(projectFilePath, "Local app"),
                Image = GetImageSource(sprintrConnector.GetSprintrProject(projectFilePath))
            };
        }

        private MyApp FromSprintrProject(ISprintrProject sprintrProject)
        {
            return new MyApp
            {
                AppDescription = appDescriptionProvider.GetOnlineAppDescription(sprintrProject),
                Image = GetImageSource(sprintrProject)
            };
        }

        /// <summary>
        /// Returns a frozen image: the packaged default when there is no project or no Base64Image,
        /// otherwise the decoded bytes.
        /// </summary>
        private static System.Windows.Media.ImageSource GetImageSource(ISprintrProject sprintrProject)
        {
            var imageSource = new System.Windows.Media.Imaging.BitmapImage();

            if (sprintrProject == null || string.IsNullOrEmpty(sprintrProject.Base64Image))
            {
                imageSource = ImageConversions.FromUrl(
                    "pack://application:,,,/Zenranix.Modeler.Core.View.Windows;component/Dashboard/Resources/DefaultAppImage.png");
            }
            else
            {
                imageSource.BeginInit();
                // OnLoad makes EndInit read the whole stream into the bitmap, so the image does
                // not depend on the MemoryStream afterwards.
                imageSource.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                // Convert.FromBase64String throws FormatException if the stored text is not valid
                // Base64.
                imageSource.StreamSource = new System.IO.MemoryStream(Convert.FromBase64String(sprintrProject.Base64Image));
                imageSource.EndInit();
            }

            // Freezing makes the image read-only and usable from threads other than the one that
            // created it, which WPF requires for sharing across threads.
            imageSource.Freeze();

            return imageSource;

        }
    }

    public class MyApp
    {
        public AppDescription AppDescription { get; set; }

        public System.Windows.Media.ImageSource Image { get; set; }

        /// <summary>
        /// Disk projects are identified by their file path, and all others by their online project
        /// id.
        /// </summary>
        public CrossPlatform.Dashboard.AppInfo ToAppInfo()
        {
            if (!AppDescription.IsDiskProject)
            {
                return CrossPlatform.Dashboard.AppInfo.SprintrApp(AppDescription.SprintrProjectId);
            }

            return CrossPlatform.Dashboard.AppInfo.LocalApp(AppDescription.ProjectFilePath);
        }
    }
}
