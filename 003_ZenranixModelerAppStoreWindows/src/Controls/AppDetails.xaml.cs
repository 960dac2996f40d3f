/*
 * Shows one marketplace app's details in a WPF panel and hosts a browser tab for its
 * documentation. The constructor resolves services and takes the browser that AppDetailsBrowser
 * creates once and hands to every panel. It then starts two background loads, one for the app and
 * one for its versions. Their results fill the controls through ShowApp and ShowAllVersions, and
 * failures go to ShowError. ShowApp stores the loaded app in a field that the click handlers and
 * SetBrowserState read, and SetBrowserState re-points the browser at that app whenever this panel
 * is navigated to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;
using CefSharp.Wpf;
using Zenranix.Common;
using Zenranix.Modeler.AppStore.Windows.States;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreConnector.DataSources;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.Core.View.Windows.MainWindow;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.WebServer;
using Zenranix.Modeler.WindowsShell;
using static System.String;
using RequestNavigateEventArgs = System.Windows.Navigation.RequestNavigateEventArgs;
using WpfDialogUtils = Zenranix.Modeler.Core.View.Windows.MainWindow.WpfDialogUtils;

namespace Zenranix.Modeler.AppStore.Windows.Controls
{
    public partial class AppDetails
    {
        private readonly ISignInManager signInManager;
        private readonly IUrlOpener urlOpener;
        private readonly IModelerWebServer modelerWebServer;
        private readonly AppStoreGuiManager guiManager;
        /// <summary>
        /// Comes from the browser's RequestHandler, which GetBrowser sets to an
        /// AppDetailsBrowserRequestHandler, so the cast finds that shared handler instance.
        /// </summary>
        private readonly AppDetailsBrowserRequestHandler appDetailsBrowserRequestHandler;
        /// <summary>
        /// Every AppDetails instance holds the same browser object, because GetBrowser returns its
        /// cached instance after the first call.
        /// </summary>
        private readonly ChromiumWebBrowser documentationBrowser;
        /// <summary>
        /// Stays null until ShowApp receives a non-null app, so each handler that uses it checks
        /// for null first.
        /// </summary>
        private MxApp app;

        public AppDetails(AppStoreGuiManager guiManager, string appId)
        {
            InitializeComponent();

            signInManager = ServiceLocator.Resolve<ISignInManager>();
            urlOpener = ServiceLocator.Resolve<IUrlOpener>();
            modelerWebServer = ServiceLocator.Resolve<IModelerWebServer>();

            // The handler runs on every navigation, but it acts only when the target control is
            // this panel.
            guiManager.Navigate += GuiManager_OnNavigate;

            // The browser's settings and request handler are set only on the first GetBrowser
            // call, so the lines below reapply only layout and focus settings.
            documentationBrowser = AppDetailsBrowser.GetBrowser(urlOpener, modelerWebServer);
            documentationBrowser.VerticalAlignment = VerticalAlignment.Stretch;
            documentationBrowser.Focusable = false;
            appDetailsBrowserRequestHandler = documentationBrowser.RequestHandler as AppDetailsBrowserRequestHandler;
            documentationTab.Content = documentationBrowser;
            // At this point app is still null, so this call changes nothing; it takes effect on
            // later navigations.
            SetBrowserState();

            // This must be assigned before BeginLoadData, because the background lambdas read
            // this.guiManager.DataManager.
            this.guiManager = guiManager;
            BeginLoadData(appId);

            // The reviews group stays hidden until grpComments_DataLoaded finds at least one
            // review.
            grpReviews.Visibility = Visibility.Hidden;
            MyDataContext = new AppDetailsDataContext();
            DataContext = MyDataContext;
        }

        /// <summary>
        /// Reclaims the shared browser for this panel whenever the GUI manager navigates here.
        /// </summary>
        private void GuiManager_OnNavigate(UserControl control, PrivacyType privacyType, bool updatePrivacyType, bool enablePrivacyType)
        {
            if (control == this)
            {
                // Another panel may have pointed the shared handler and address at its own app, so
                // this restores them to this panel's app.
                SetBrowserState();
            }

            // Only the target panel refreshes; a hidden panel toggling its tabs would reattach
            // the shared browser away from the visible one.
            if (control == this && documentationTab.IsSelected)
            {
                //force refresh for changing documentation
                ForceBrowserRefresh();
            }
        }

        public AppDetailsDataContext MyDataContext { get; }

        /// <summary>
        /// Start loading texts through manual assignment. Workaround for web link to be set inline.
        /// </summary>
        private void BeginLoadData(string appId)
        {
            // Resets every field to a placeholder, then starts the app load and the version load
            // independently; ShowError is the error callback for both. The rate handler calls this
            // again to refresh after a review.
            txtName.Text = "Loading...";
            txtDescription.Text = "";
            txtPublisher.Text = "";
            txtReleaseDate.Text = "";
            txtFrameworkVersion.Text = "";
            txtReleaseNotes.Text = "";
            lblDownloadButton.Content = "";
            privateIcon.Visibility = Visibility.Hidden;

            //sub-call 1: app data
            BackgroundUtil.Do(() => guiManager.DataManager.GetAppAsync(appId).GetAwaiter().GetResult(), ShowApp, ShowError, null);

            //sub-call 2: allVersions
            BackgroundUtil.Do(() => LoadAllVersions(appId), ShowAllVersions, ShowError, null);
        }

        /// <summary>
        /// Points the shared handler and browser at the current app's documentation URL, and does
        /// nothing while no app has loaded.
        /// </summary>
        private void SetBrowserState()
        {
            if (app != null)
            {
                appDetailsBrowserRequestHandler.App = app;
                documentationBrowser.Address = app.DocumentationUrl;
            }
        }

        /// <summary>
        /// Moving the selection to another tab and back reselects the documentation tab, which
        /// re-presents the browser content.
        /// </summary>
        private void ForceBrowserRefresh()
        {
            mainContentTabs.SelectedItem = releaseNotesTab;
            mainContentTabs.SelectedItem = documentationTab;
        }

        /// <summary>
        /// Receives the app from the background load; a null result leaves the placeholders in
        /// place.
        /// </summary>
        private void ShowApp(MxApp zeeApp)
        {
            if (zeeApp == null)
                return;

            // The app must be stored before the Build methods run, because BuildGeneralInformation
            // and BuildDownloadButton read the app field rather than the parameter.
            app = zeeApp;
            appDetailsBrowserRequestHandler.App = app;

            BuildGeneralInformation(zeeApp);
            BuildDownloadButton(zeeApp);
            BuildReleaseNotes(zeeApp);
            BuildRating(zeeApp);
            BuildReviews(zeeApp);
            BuildCategories(zeeApp);
            BuildTags(zeeApp);
            BuildScreenshots(zeeApp);
            BuildDocumentation(zeeApp);
            MyDataContext.SetGitHubInfo(zeeApp.GitHubInfo);
        }

        private void BuildGeneralInformation(MxApp zeeApp)
        {
            txtName.Text = zeeApp.Name;
            txtDescription.Text = zeeApp.Description;
            txtPublisher.Text = zeeApp.PublisherName;
            txtReleaseDate.Text = zeeApp.PublishDate.ToShortDateString();

            // Connector apps show their own version number, while all other types show the
            // framework version they require.
            if (app.Type == AppType.Connector)
            {
                lblFrameworkVersion.Content = "App Version:";
                txtFrameworkVersion.Text = zeeApp.VersionNumber;
            }
            else
            {
                lblFrameworkVersion.Content = "Zenranix Version:";
                txtFrameworkVersion.Text = zeeApp.FrameworkVersion;
            }
            txtType.Text = zeeApp.Type.ToString();
            txtPricing.Text = zeeApp.Pricing.GetCaption();

            imgLogo.Source = ImageUrlUtil.FromUrl(zeeApp.LogoUrl);
            privateIcon.Visibility = app.IsPrivate ? Visibility.Visible : Visibility.Collapsed;
            
            // A missing support type, or one with a null or empty name, hides both the badge and
            // its header.
            if (String.IsNullOrEmpty(zeeApp.ContentSupportType?.Name))
            {
                SupportCategoryLabel.Visibility = Visibility.Hidden;
                SupportCategoryHeader.Visibility = Visibility.Hidden;
            }
            else
            {
                SupportCategoryLabel.Content = zeeApp.ContentSupportType.Name;
                object brushObj = null;
                try
                {
                    // An unparseable color string throws FormatException, which is caught so the
                    // badge keeps its default background.
                    brushObj = ColorConverter.ConvertFromString(zeeApp.ContentSupportType.Color);
                }
                catch (FormatException)
                {
                    // Ignore and use the default badge color
                }

                // The converter returns an object, so only an actual Color result replaces the
                // background.
                if (brushObj is Color color)
                {
                    SupportCategoryLabel.Background = new SolidColorBrush(color);
                }
            }
        }

        private void BuildDownloadButton(MxApp zeeApp)
        {
            // Example: an Inquiry app shows "Request info" whatever its type, a non-inquiry
            // Connector shows "Connect", and anything else shows "Download".
            lblDownloadButton.Content = zeeApp.Pricing == PricingType.Inquiry ? "Request info" : zeeApp.Type == AppType.Connector ? "Connect" : "Download";
            var h = new HandlerInfo
            {
                Name = app.Name,
                DownloadId = app.AppId,
                AppId = app.AppId,
                Type = app.Type,
                FrameworkVersion = app.FrameworkVersion
            };
            var result = guiManager.AppStoreAppImporter.IsAppCompatible(h);
            // Inquiry apps keep the button even if the compatibility check fails; otherwise the
            // button is swapped for the check's error message.
            var show = result.Successful || zeeApp.Pricing == PricingType.Inquiry;
            btnDownload.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            txtDownloadMessage.Visibility = show ? Visibility.Collapsed : Visibility.Visible;
            txtDownloadMessage.Text = result.ErrorMessage;
        }

        private void BuildReleaseNotes(MxApp zeeApp)
        {
            if (zeeApp.ReleaseNotes != "")
            {
                txtReleaseNotes.Text = zeeApp.ReleaseNotes;
            }
            else
            {
                txtReleaseNotes.Text = "No release notes.";
            }

            // A null or whitespace-only website collapses its row to zero height rather than
            // showing an empty link.
            if (zeeApp.Website == null || zeeApp.Website.Trim() == "")
            {
                rowWebsite.MinHeight = 0;
                rowWebsite.Height = new GridLength(0);
            }
            else
            {
                txtWebsite.Text = zeeApp.Website;
            }
        }

        private void BuildRating(MxApp zeeApp)
        {
            rating0.Visibility = Visibility.Hidden;
            rating1.Visibility = Visibility.Hidden;
            rating2.Visibility = Visibility.Hidden;
            rating3.Visibility = Visibility.Hidden;
            rating4.Visibility = Visibility.Hidden;
            rating5.Visibility = Visibility.Hidden;

            var rating = zeeApp.Rating;
            // Maps the rating onto one of six star images by offset: a rating of 3 gives case 2,
            // which shows rating3. Any value outside 1 to 5, such as 0, falls to the default and
            // shows rating0.
            switch (rating - 1)
            {
                case 0:
                    rating1.Visibility = Visibility.Visible;
                    break;
                case 1:
                    rating2.Visibility = Visibility.Visible;
                    break;
                case 2:
                    rating3.Visibility = Visibility.Visible;
                    break;
                case 3:
                    rating4.Visibility = Visibility.Visible;
                    break;
                case 4:
                    rating5.Visibility = Visibility.Visible;
                    break;
                default:
                    rating0.Visibility = Visibility.Visible;
                    break;
            }
        }

        private void BuildReviews(MxApp zeeApp)
        {
            grpReviews.DataLoaded += grpComments_DataLoaded;

            // The source is a lambda, so the filter runs when the group loads its data, and it
            // drops reviews whose text is null or empty.
            var commentsDataSource = new ObjectDataSource<MxReview>(() => zeeApp.Comments.Where(r => !IsNullOrEmpty(r.Text)));
            grpReviews.Init(commentsDataSource, o => new AppDetailsComment(guiManager, o), MxAppStoreGroupBoxStyle.List);
        }

        private void BuildCategories(MxApp zeeApp)
        {
            pnlCategories.Children.Clear();

            var i = 0;
            foreach (var category in zeeApp.Subcategories)
            {
                // The flag is true only for the last subcategory; with three subcategories, only
                // the control built at i = 2 gets true.
                var categoryCntrl = new AppDetailsSubCategory(category, zeeApp.Subcategories.Count - 1 == i);
                categoryCntrl.OnClick += categoryCntrl_OnClick;
                pnlCategories.Children.Add(categoryCntrl);
                i++;
            }
        }

        private void BuildTags(MxApp zeeApp)
        {
            pnlTags.Children.Clear();

            var i = 0;
            foreach (var tag in zeeApp.Tags)
            {
                var tagCntrl = new AppDetailsTag(tag);
                tagCntrl.OnClick += tagCntrl_OnClick;
                pnlTags.Children.Add(tagCntrl);
                // Separators go only between tags: three tags give tag, separator, tag, separator,
                // tag.
                if (i < zeeApp.Tags.Count - 1)
                {
                    var ti = new TextItem(guiManager, " , ");
                    pnlTags.Children.Add(ti);
                }
                i++;
            }
        }

        private void BuildScreenshots(MxApp zeeApp)
        {
            var screenshotImages = new List<MxScreenshot>();
            foreach (var screenshotUrl in zeeApp.ScreenshotUrls)
            {
                // All screenshot controls are built before the panel is cleared and refilled.
                var newScreenshot = new MxScreenshot(ImageUrlUtil.FromUrl(screenshotUrl + "&thumb=false"));
                screenshotImages.Add(newScreenshot);
            }

            pnlScreenshots.Children.Clear();
            foreach (var screenshot in screenshotImages)
            {
                pnlScreenshots.Children.Add(new AppDetailsScreenshot(screenshot));
            }
        }

        private void BuildDocumentation(MxApp zeeApp)
        {
            // The literal "not found" counts as missing, so both it and an empty URL load the
            // local NoDocumentation page from the modeler web server.
            if (!String.IsNullOrEmpty(zeeApp.DocumentationUrl) && zeeApp.DocumentationUrl != "not found")
                documentationBrowser.Address = zeeApp.DocumentationUrl;
            else
                documentationBrowser.Address = modelerWebServer.GetUrl("appstore/NoDocumentation.html");
        }

        /// <summary>
        /// Runs on the background thread; its result is handed to ShowAllVersions.
        /// </summary>
        private List<MxVersion> LoadAllVersions(string appId)
        {
            var versions = guiManager.DataManager.GetAllVersions(appId);
            return versions;
        }

        private void ShowAllVersions(List<MxVersion> versions)
        {
            allVersionsPanel.Children.Clear();
            foreach (var version in versions)
                allVersionsPanel.Children.Add(new AppDetailsVersion(guiManager, version));
        }

        /// <summary>
        /// Either background load can land here; the message replaces the app name, and the browser
        /// is re-pointed if an app did load.
        /// </summary>
        private void ShowError(Exception ex)
        {
            txtName.Text = "Unable to connect to the Zenranix Marketplace.";
            SetBrowserState();
        }

        private void grpComments_DataLoaded()
        {
            if (!grpReviews.IsEmpty)
                grpReviews.Visibility = Visibility.Visible;
        }

        private void categoryCntrl_OnClick(MxSubcategory obj)
        {
            guiManager.EnterState(new SubcategoryDetailsState(guiManager, obj));
        }

        private void tagCntrl_OnClick(MxTag obj)
        {
            guiManager.EnterState(new TagDetailsState(guiManager, obj));
        }

        /// <summary>
        /// Does nothing until an app has loaded and sign-in succeeds; inquiry apps open the request
        /// dialog instead of downloading.
        /// </summary>
        private void downloadButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (app == null || !signInManager.SignIn())
            {
                return;
            }

            if (app.Pricing == PricingType.Inquiry)
            {
                RequestInformation(app);
            }
            else
            {
                // The app id fills DownloadId, AppId and VersionId, and the source file name fills
                // both AppFileName and FilePath.
                var handlerInfo = new HandlerInfo
                {
                    Name = app.Name,
                    DownloadId = app.AppId,
                    AppId = app.AppId,
                    VersionId = app.AppId,
                    Type = app.Type,
                    FrameworkVersion = app.FrameworkVersion,
                    AppFileName = app.SourceFileName,
                    FilePath = app.SourceFileName,
                    Version = app.VersionNumber,
                    PackageId = app.PackageId,
                };
                guiManager.Download(handlerInfo);
            }
        }

        private void txtPublisher_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (app == null)
                return;

            // Opens the publisher page, identified by the publisher type and number.
            guiManager.EnterState(new PublisherDetailsState(guiManager, app.PublisherType, app.PublisherNumber));
        }

        private void txtWebsite_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            urlOpener.OpenUrl(txtWebsite.Text);
        }

        /// <summary>
        /// Rate shows its dialogs modally, so the reload afterwards runs only once the user has
        /// finished, and it refreshes the panel to show any new rating.
        /// </summary>
        private void rateButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (app == null || !signInManager.SignIn())
                return;

            Rate(app.AppId);
            BeginLoadData(app.AppId);
        }

        private void OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            urlOpener.OpenUrl(e.Uri.ToString());
        }

        /// <summary>
        /// The request is sent only when the dialog closes with a true result; cancelling or
        /// closing sends nothing.
        /// </summary>
        private void RequestInformation(MxApp mxApp)
        {
            var popup = new RequestInfoPopup(mxApp);

            WpfDialogUtils.ShowDialog(popup);
            if (popup.DialogResult.HasValue)
            {
                if (popup.DialogResult.Value)
                {
                    SafeProgressDo("Submitting request for information...", () =>
                        guiManager.DataManager.RequestInformation(mxApp.AppId, popup.Subject, popup.Message, signInManager.RetrieveUserName().ValueOrDefault(), signInManager.RetrieveAccessToken().ValueOrDefault()));
                }
            }
        }

        /// <summary>
        /// Fetches the user's existing review so the popup opens pre-filled, or empty when there is
        /// none. If the fetch fails, the error dialog has already been shown and no popup opens.
        /// </summary>
        private void Rate(string appId)
        {
            RatingPopup popup;
            MxReview review = null;

            var getReviewResult = SafeProgressDo("Obtaining current review...", () =>
                review = guiManager.DataManager.GetReview(appId, signInManager.RetrieveUserName().ValueOrDefault()));

            if (!getReviewResult.Successful)
            {
                return;
            }
            else if (review == null)
            {
                popup = new RatingPopup();
            }
            else
            {
                popup = new RatingPopup(review.Rating, review.Text);
            }

            WpfDialogUtils.ShowDialog(popup);
            if (popup.DialogResult.HasValue)
            {
                if (popup.DialogResult.Value)
                {
                    SafeProgressDo("Submitting review...", () =>
                        guiManager.DataManager.SubmitReview(appId, popup.Rating, popup.ReviewText, signInManager.RetrieveUserName().ValueOrDefault(), signInManager.RetrieveAccessToken().ValueOrDefault()));
                }
            }
        }

        /// <summary>
        /// Runs an action under a progress indicator and turns a ProgressException into an error
        /// dialog plus a failed Result carrying the inner exception's message. Exceptions of any
        /// other type are not caught here.
        /// </summary>
        private static Result SafeProgressDo(string message, Action action)
        {
            try
            {
                ProgressUtil.Do(message, action);
                return Result.Success();
            }
            catch (ProgressException ex)
            {
                Dialogs.Error("An error occurred while connecting to the Zenranix Marketplace.", ex.InnerException?.ToString());
                return Result.Failure(ex.InnerException?.Message);
            }
        }

        private void OnSupportCategoryLabelClicked(object sender, RoutedEventArgs e)
        {
            // Returns early when no app has loaded or the app has no support type.
            if (app?.ContentSupportType == null)
            {
                return;
            }

            var link = app.ContentSupportType.Link;
            urlOpener.OpenUrlWithModelerQuery(link);
        }
    }
}
