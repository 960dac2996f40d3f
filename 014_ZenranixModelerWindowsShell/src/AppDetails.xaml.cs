/*
 * Shows the details page of one app-store app. The constructor blanks the fields and starts two
 * independent background loads by app id: the app itself goes to ShowApp and its version list to
 * ShowAllVersions, and an exception from either goes to ShowError. ShowApp fills the text, rating
 * stars, reviews, categories, tags, screenshots and documentation, and asks the store container
 * whether the app can be opened. It also stores the app in a field that the click handlers need
 * before they act, and rating the app reloads the page through the same path.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WindowsShell
{
    public partial class AppDetails
    {
        /// <summary>
        /// Null until ShowApp receives a non-null app; the download, publisher and rate handlers
        /// return early while it is null.
        /// </summary>
        private readonly AppStoreGuiManager guiManager;
        private MxApp app;

        #region Public variables

        private readonly AppDetailsDataContext myDataContext;

        public AppDetailsDataContext MyDataContext
        {
            get
            {
                return myDataContext;
            }
        }
        #endregion

        #region Contructor

        /// <summary>
        /// Default Constructor
        /// Intitialize the user control
        /// Starts loading the app data
        /// </summary>
        public AppDetails(AppStoreGuiManager guiManager, string appId)
        {
            InitializeComponent();
            this.guiManager = guiManager;
            BeginLoadData(appId);

            // Reviews stay hidden until grpComments_DataLoaded finds the review group non-empty.
            grpReviews.Visibility = Visibility.Collapsed;

            this.myDataContext = new AppDetailsDataContext();
            this.DataContext = this.MyDataContext;
        }
        #endregion

        #region Load Methods

        /// <summary>
        /// Private method that initializes the portion of the data retrieval
        /// </summary>
        private void BeginLoadData(string appId)
        {
            // Resets the fields so that a reload, as after rating, shows "Loading..." instead of
            // the previous values.
            txtName.Text = "Loading...";
            txtDescription.Text = "";
            txtPublisher.Text = "";
            txtReleaseDate.Text = "";
            txtFrameworkVersion.Text = "";
            txtReleaseNotes.Text = "";
            lblDownloadButton.Content = "";
            privateIcon.Visibility = Visibility.Collapsed;
            // The work runs in the first delegate, its result goes to the second and an exception
            // to the third; the two loads are independent, so the version list can appear before
            // or without the app details.
            BackgroundUtil.Do(() => LoadData(appId), ShowApp, ShowError);
            BackgroundUtil.Do(() => LoadAllVersions(appId), ShowAllVersions, ShowError);
        }

        /// <summary>
        /// Works on a BackGround thread
        /// Retrieves the data from the MxApp object
        /// </summary>
        /// <returns>The retrieved MxApp object</returns>
        private MxApp LoadData(string appId)
        {
            return guiManager.DataManager.GetApp(appId);
        }

        private void ShowApp(MxApp zeeApp)
        {
            // A null app leaves the page in its loading state, with "Loading..." in the name box
            // and the app field unset.
            if (zeeApp == null)
            {
                return;
            }

            app = zeeApp;
            txtName.Text = zeeApp.Name;
            txtDescription.Text = zeeApp.Description;
            txtPublisher.Text = zeeApp.PublisherName;
            txtReleaseDate.Text = zeeApp.PublishDate.ToShortDateString();
            // App services show their own version number; other types show the framework version
            // they target.
            if (app.Type == AppType.AppService)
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
            txtPricing.Text = EnumUtil.GetCaption(zeeApp.Pricing);
            txtSupport.Text = zeeApp.SupportType;
            imgLogo.Source = (ImageSource)ImageUrlUtil.FromUrl(zeeApp.LogoUrl);
            privateIcon.Visibility = app.IsPrivate ? Visibility.Visible : Visibility.Collapsed;

            // Ask pricing wins over type, so an Ask-priced app service still reads "Request info";
            // otherwise app services read "Connect" and every other type reads "Download".
            lblDownloadButton.Content = zeeApp.Pricing == PricingType.Ask ? "Request info" :
                (zeeApp.Type == AppType.AppService ? "Connect" : "Download");

            // Only the fields needed for the compatibility check are set here; the download
            // handler builds its own, fuller HandlerInfo.
            var handlerInfo = new HandlerInfo()
                                  {
                                      Name = this.app.Name,
                                      DownloadId = this.app.AppId,
                                      AppId = this.app.AppId,
                                      Type = this.app.Type,
                                      FrameworkVersion = this.app.FrameworkVersion,
                                  };

            var canOpenResult = guiManager.AppStoreContainer.IsAppCompatible(handlerInfo);

            // Ask-priced apps keep the button even when the check fails, since clicking them only
            // requests information. The message is visible only when the button is hidden, but its
            // text is set to the check's ErrorMessage either way.
            bool canOpenApp = canOpenResult.Successful || zeeApp.Pricing == PricingType.Ask;
            btnDownload.Visibility = canOpenApp ? Visibility.Visible : Visibility.Collapsed;
            txtDownloadMessage.Visibility = canOpenApp ? Visibility.Collapsed : Visibility.Visible;

            txtDownloadMessage.Text = canOpenResult.ErrorMessage;

            if (zeeApp.ReleaseNotes != "")
            {
                txtReleaseNotes.Text = zeeApp.ReleaseNotes;
            }
            else
            {
                txtReleaseNotes.Text = "No release notes.";
            }

            // A null, empty or whitespace-only website collapses the row to zero height; otherwise
            // the URL is shown and opened by txtWebsite_MouseLeftButtonDown.
            if (zeeApp.Website == null || zeeApp.Website.Trim() == "")
            {
                rowWebsite.MinHeight = 0;
                rowWebsite.Height = new GridLength(0);
            }
            else
            {
                txtWebsite.Text = zeeApp.Website;
            }

            // All six star images are hidden first, then exactly one is shown: ratings 1 to 5 pick
            // the matching image, and any other value, such as 0 or 7, falls to rating0.
            rating0.Visibility = Visibility.Collapsed;
            rating1.Visibility = Visibility.Collapsed;
            rating2.Visibility = Visibility.Collapsed;
            rating3.Visibility = Visibility.Collapsed;
            rating4.Visibility = Visibility.Collapsed;
            rating5.Visibility = Visibility.Collapsed;
            switch (zeeApp.Rating)
            {
                case 1L:
                    rating1.Visibility = Visibility.Visible;
                    break;
                case 2L:
                    rating2.Visibility = Visibility.Visible;
                    break;
                case 3L:
                    rating3.Visibility = Visibility.Visible;
                    break;
                case 4L:
                    rating4.Visibility = Visibility.Visible;
                    break;
                case 5L:
                    rating5.Visibility = Visibility.Visible;
                    break;
                default:
                    rating0.Visibility = Visibility.Visible;
                    break;
            }

            grpReviews.DataLoaded += grpComments_DataLoaded;

            // The lambda reruns the filter each time it is invoked, dropping reviews with null or
            // empty text; for example, three comments with one blank yield two review controls.
            var objectDataSource = new ObjectDataSource<MxReview>(() => zeeApp.Comments.Where(r => !string.IsNullOrEmpty(r.Text)));

            grpReviews.Init(objectDataSource, o => new AppDetailsComment(guiManager, o), MxAppStoreGroupBoxStyle.List, 0);

            pnlCategories.Children.Clear();

            int count = 0;
            foreach (var category in zeeApp.Subcategories)
            {
                // The second argument marks the last subcategory: with three subcategories, only
                // the third (count 2) gets true.
                var categoryCntrl = new AppDetailsSubCategory(category, zeeApp.Subcategories.Count - 1 == count);
                categoryCntrl.OnClick += categoryCntrl_OnClick;
                pnlCategories.Children.Add(categoryCntrl);
                count++;
            }

            pnlTags.Children.Clear();
            count = 0;
            foreach (var tag in zeeApp.Tags)
            {
                var tagCntrl = new AppDetailsTag(tag);
                tagCntrl.OnClick += tagCntrl_OnClick;
                pnlTags.Children.Add(tagCntrl);
                // A " , " separator follows every tag but the last, so three tags give five
                // children: tag, separator, tag, separator, tag.
                if (count < zeeApp.Tags.Count - 1)
                {
                    var txtTemp = new TextItem(guiManager, " , ");
                    pnlTags.Children.Add(txtTemp);
                }
                count++;
            }

            { // ShowScreenshots
                var fullScreenshots = new List<MxScreenshot>();
                foreach (var y in zeeApp.ScreenshotUrls)
                {
                    // Each stored URL gets "&thumb=false" appended before its image is loaded; all
                    // images are built before the panel is cleared and refilled.
                    var screenshot = new MxScreenshot(ImageUrlUtil.FromUrl(y + "&thumb=false"));
                    fullScreenshots.Add(screenshot);
                }

                pnlScreenshots.Children.Clear();
                foreach (var zeeScreenshot in fullScreenshots)
                {
                    pnlScreenshots.Children.Add(new AppDetailsScreenshot(guiManager, zeeScreenshot));
                }
            }

            // A null, empty or literal "not found" URL puts the "No documentation." text in the
            // frame instead of a page.
            if (!string.IsNullOrEmpty(zeeApp.DocumentationUrl) && zeeApp.DocumentationUrl != "not found")
            {
                // If the page fails to load, the frame shows the same text, and marking the
                // failure handled keeps it from surfacing as an exception.
                frmDocumentation.NavigationFailed += (s, e) =>
                                                         {
                                                             frmDocumentation.Navigate("No documentation.");
                                                             e.Handled = true;
                                                         };
                frmDocumentation.Navigate(new Uri(zeeApp.DocumentationUrl));
                tabDocumentation.Content = frmDocumentation;
            }
            else
            {
                frmDocumentation.Navigate("No documentation.");
            }

            // A null GitHubInfo hides the GitHub tab; a non-null one fills the repository and
            // release fields.
            this.MyDataContext.SetGitHubInfo(zeeApp.GitHubInfo);
        }

        private List<MxVersion> LoadAllVersions(string appId)
        {
            return guiManager.DataManager.GetAllVersions(appId);
        }

        private void ShowAllVersions(List<MxVersion> versions)
        {
            // Clearing first means a reload after rating replaces the version list instead of
            // appending to it.
            this.allVersionsPanel.Children.Clear();
            foreach (var version in versions)
            {
                this.allVersionsPanel.Children.Add(new AppDetailsVersion(this.guiManager, version));
            }
        }

        private void ShowError(Exception ex)
        {
            // Either background load failing ends here; only the name box changes, so the other
            // fields keep their blank or earlier values.
            this.txtName.Text = "Unable to connect to the Zenranix AppStore.";
        }

        #endregion

        private void grpComments_DataLoaded()
        {
            if (!this.grpReviews.IsEmpty)
                this.grpReviews.Visibility = Visibility.Visible;
        }

        private void categoryCntrl_OnClick(MxSubcategory obj)
        {
            // Category and tag clicks go through EnterState, so they join the back history like
            // any other page change.
            guiManager.EnterState(new SubcategoryDetailsState(guiManager, obj));
        }

        private void tagCntrl_OnClick(MxTag obj)
        {
            guiManager.EnterState(new TagDetailsState(guiManager, obj));
        }

        #region Click Events

        private void downloadButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.app == null) return;

            // Ask-priced apps request information through the account manager and are never
            // downloaded.
            if (app.Pricing == PricingType.Ask)
            {
                guiManager.AccountManager.RequestInformation(app);
            }
            else
            {
                // VersionId reuses the app id, and both AppFileName and FilePath take the app's
                // source file name.
                HandlerInfo handlerInfo = new HandlerInfo()
                                              {
                                                  Name = this.app.Name,
                                                  DownloadId = this.app.AppId,
                                                  AppId = this.app.AppId,
                                                  VersionId = this.app.AppId,
                                                  Type = this.app.Type,
                                                  FrameworkVersion = this.app.FrameworkVersion,
                                                  AppFileName = this.app.SourceFileName,
                                                  FilePath = this.app.SourceFileName,
                                              };

                guiManager.AccountManager.Download(handlerInfo);
            }
        }

        private void txtPublisher_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.app == null) return;

            guiManager.EnterState(new PublisherDetailsState(guiManager, app.PublisherType, app.PublisherNumber));
        }

        private void txtWebsite_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BrowserUtil.OpenUrl(txtWebsite.Text);
        }

        private void rateButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.app == null) return;

            // After rating, the whole page reloads by app id: the fields reset to their loading
            // values, and both the app and its versions are fetched again.
            guiManager.AccountManager.Rate(this.app.AppId);
            BeginLoadData(this.app.AppId);
        }
        #endregion

        private void OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Link navigation requests are passed to BrowserUtil.OpenUrl with the full URI text.
            BrowserUtil.OpenUrl(e.Uri.ToString());
        }
    }
}
