/*
 * Drives the dashboard's new-app template picker: a category list, the full template list, and a
 * six-per-page window onto that list with pager buttons. Loading runs as a chain. GetCategories
 * asks the data retriever for store categories, and setting ActiveCategoryName on success starts
 * GetTemplates for that category. GetTemplates then rebuilds the pager through GetPagerItems,
 * which shows page 0 via SetActivePagerItem. When the user is signed out or store access is
 * denied, both steps skip the retriever and show only the built-in templates. Sign-in and sign-out
 * events restart the chain, and every retriever callback moves onto the UI dispatcher before it
 * touches state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreConnector.DataSources;
using Zenranix.Modeler.ProjectHandling.Creators;
using Zenranix.Modeler.Core.View.Dashboard;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.UserManagement;
using ImageConversions = Zenranix.Modeler.WindowsShell.ImageUrlUtil;
using Category = Zenranix.Modeler.Core.View.Windows.Dashboard.ViewModels.Category;
using Zenranix.Modeler.Controls.ViewModels;

namespace Zenranix.Modeler.Core.View.Windows.Dashboard.ViewModels
{
    internal class TemplateChooserViewModel: Controls.ViewModels.ViewModel
    {
        /// <summary>
        /// Page size, used both for the page count (13 templates make 3 pages) and for the
        /// Skip/Take window in SetActivePagerItem.
        /// </summary>
        private const int NUMBER_OF_TEMPLATES_PER_PAGE = 6;

        private readonly ISignInManager signInManager;
        private readonly IDashboardDataRetriever dataRetriever;

        /// <summary>
        /// Backing field for ActiveCategoryName. GetCategories writes it directly so that resetting
        /// it does not start a template reload.
        /// </summary>
        private string activeCategoryName;
        private bool _isLoadingCategories;
        private bool _isLoadingTemplates;
        private bool _isSignedIn;
        /// <summary>
        /// Separate failure flags for the two requests, combined by DataRetrievalFailed. Each
        /// reload resets its own flag before it starts.
        /// </summary>
        private bool getTemplatesFailed;
        private bool getCategoriesFailed;

        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        public TemplateChooserViewModel(ISignInManager signInManager, IDashboardDataRetriever dataRetriever, IMarketRestrictions marketRestrictions)
        {
            this.signInManager = signInManager;
            this.dataRetriever = dataRetriever;

            // Both events go to the same handler, which re-reads the sign-in state rather than
            // depending on which event fired.
            signInManager.UserSignedIn += this.UpdateIsSignedIn;
            signInManager.UserSignedOut += this.UpdateIsSignedIn;

            // The collections are created before GetCategories runs, because loading clears and
            // fills them.
            this.Templates = new ObservableCollection<NewAppTemplate>();
            this.VisibleTemplates = new ObservableCollection<NewAppTemplate>();
            this.PagerItems = new ObservableCollection<PagerItem>();
            this.Categories = new ObservableCollection<Category>();

            // Categories is still empty here, so this sets an empty name.
            activeCategoryName = this.DefaultCategoryName;

            AppStoreAccessDenied = marketRestrictions.AppStoreAccessDenied;

            // A user already signed in gets the store's categories on the first load.
            IsSignedIn = signInManager.IsUserSignedIn;
            GetCategories();
        }

        public bool AppStoreAccessDenied { get; }

        public bool IsLoading => IsLoadingCategories || IsLoadingTemplates;

        /// <summary>
        /// Like IsLoadingTemplates, the setter announces only the combined IsLoading, not this
        /// property itself.
        /// </summary>
        public bool IsLoadingCategories
        {
            get { return _isLoadingCategories; }
            set
            {
                _isLoadingCategories = value;
                OnPropertyChanged(nameof(IsLoading));
            }
        }

        public bool IsLoadingTemplates
        {
            get { return _isLoadingTemplates; }
            set
            {
                _isLoadingTemplates = value;
                OnPropertyChanged(nameof(IsLoading));
            }
        }

        public bool IsSignedIn
        {
            get { return _isSignedIn; }
            set { SetField(ref _isSignedIn, value, nameof(IsSignedIn)); }
        }

        /// <summary>
        /// True only with two or more pages; a single page or none hides the pager.
        /// </summary>
        public bool IsPagerVisible => PagerItems != null && PagerItems.Count > 1;

        public bool DataRetrievalFailed => getCategoriesFailed || getTemplatesFailed;

        /// <summary>
        /// Setting a category selects it in Categories and reloads its templates. The getter is
        /// private, so from outside this property can only be written.
        /// </summary>
        public string ActiveCategoryName
        {
            private get { return activeCategoryName; }
            set
            {
                SetField(ref activeCategoryName, value, nameof(ActiveCategoryName));
                UpdateSelectedCategory();
                GetTemplates();
            }
        }

        public ObservableCollection<Category> Categories { get; }

        public ObservableCollection<NewAppTemplate> Templates { get; }

        public ObservableCollection<NewAppTemplate> VisibleTemplates { get; }

        public ObservableCollection<PagerItem> PagerItems { get; }

        /// <summary>
        /// The first category in store order, or an empty string while no categories are loaded.
        /// </summary>
        private string DefaultCategoryName => Categories.FirstOrDefault()?.Name ?? "";

        #region Events

        private void UpdateIsSignedIn()
        {
            // Runs synchronously on the UI dispatcher, so bound properties and collections change
            // on the UI thread whatever thread raised the event.
            Application.Current.Dispatcher.Invoke(() =>
            {
                IsSignedIn = signInManager.IsUserSignedIn;
                GetCategories();
            });
        }
        #endregion

        #region Data helpers

        private void UpdateSelectedCategory()
        {
            // Uses ordinal String.Equals. If no category matches, the existing selection flags are
            // left unchanged.
            var selectedCategory = Categories.FirstOrDefault(c => String.Equals(c.Name, ActiveCategoryName));
            if (selectedCategory != null)
            {
                // Every flag is cleared before one is set, so after a match exactly one category
                // shows as selected.
                foreach (var category in Categories)
                {
                    category.IsSelected = false;
                }
                selectedCategory.IsSelected = true;
            }
        }

        private void GetPagerItems()
        {
            OnPropertyChanged(nameof(DataRetrievalFailed));
            PagerItems.Clear();

            // Ceiling of count over page size: 12 templates give 2 pages and 13 give 3. Zero
            // templates give no pages, so the pager is empty and hidden.
            var numberOfPages = (int)Math.Ceiling(this.Templates.Count / (double)NUMBER_OF_TEMPLATES_PER_PAGE);
            for (var i = 0; i < numberOfPages; i++)
            {
                this.PagerItems.Add(new PagerItem(i));
            }

            // Always resets to the first page; with no pages this only clears VisibleTemplates.
            this.SetActivePagerItem(0);
        }

        #endregion

        #region Data retrieval

        private void GetCategories()
        {
            // Both flags are cleared because a category reload also reloads templates.
            this.getTemplatesFailed = false;
            this.getCategoriesFailed = false;
            OnPropertyChanged(nameof(DataRetrievalFailed));
            Categories.Clear();
            // Written to the field, not the property, so no template request starts for the stale
            // name. After Clear this is the empty string.
            this.activeCategoryName = this.DefaultCategoryName;

            // Signed-out users and restricted markets get only the built-in templates and no
            // category list.
            if (!IsSignedIn || AppStoreAccessDenied)
            {
                GetTemplates();
                return;
            }

            IsLoadingCategories = true;
            dataRetriever.GetCategories(
                categories =>
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        // A null result leaves Categories empty and starts no template reload
                        // here.
                        if (categories != null)
                        {
                            // Fill categories
                            foreach (var category in categories.ToList().OrderBy(c => c.Number))
                            {
                                Categories.Add(new Category { Name = category.Name });
                            }
                            // Goes through the property, which marks the first category as
                            // selected and starts GetTemplates for it.
                            this.ActiveCategoryName = this.DefaultCategoryName;
                        }
                        IsLoadingCategories = false;
                    });
                },
                (exceptions) =>
                {
                    // The flag is set before switching to the dispatcher. Its property change is
                    // raised inside OnDataRetrievalFailed.
                    this.getCategoriesFailed = true;
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        IsLoadingCategories = false;
                        this.OnDataRetrievalFailed(exceptions);
                        // Templates are still requested under the empty name, which equals the
                        // default name while Categories is empty. The built-in templates are
                        // therefore added whether that request succeeds or fails.
                        GetTemplates();
                    });
                });
        }

        /// <summary>
        /// Marks only the pager item whose Index matches and shows that page; for example, index 2
        /// skips 12 templates and takes up to 6. An index past the last page marks no item active
        /// and leaves VisibleTemplates empty.
        /// </summary>
        public void SetActivePagerItem(int index)
        {
            foreach (var pagerItem in this.PagerItems)
            {
                pagerItem.IsActive = (pagerItem.Index == index);
            }

            VisibleTemplates.Clear();
            VisibleTemplates.AddRange(Templates.Skip(index * NUMBER_OF_TEMPLATES_PER_PAGE).Take(NUMBER_OF_TEMPLATES_PER_PAGE));
            OnPropertyChanged(nameof(IsPagerVisible));
            OnPropertyChanged(nameof(VisibleTemplates));
        }

        private void GetTemplates()
        {
            this.getTemplatesFailed = false;
            // Both lists are cleared at once, so the view is empty while the request is pending.
            VisibleTemplates.Clear();
            Templates.Clear();

            // Offline path: Blank, then the starting points, then the from-disk entry when store
            // access is denied, and finally page 0.
            if (!IsSignedIn || AppStoreAccessDenied)
            {
                AddDefaultTemplates();
                GetPagerItems();
                return;
            }

            IsLoadingTemplates = true;
            // Requests templates for the active category. Both the success and failure callbacks
            // finish their work on the dispatcher.
            dataRetriever.GetTemplates(ActiveCategoryName,
                templates =>
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        if (templates != null)
                        {
                            // Add MxApps templates
                            foreach (var template in templates.ToList().OrderBy(t => t.SortIndex))
                            {
                                AddAppStoreTemplate(template);
                            }

                            // Add other pre-defined templates
                            if (ActiveCategoryName == DefaultCategoryName)
                            {
                                AddDefaultTemplates();
                            }
                        }

                        // Runs even for a null result, which gives zero pages.
                        GetPagerItems();

                        IsLoadingTemplates = false;
                    });
                },
                (exceptions) =>
                {
                    this.getTemplatesFailed = true;
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        IsLoadingTemplates = false;
                        this.OnDataRetrievalFailed(exceptions);
                        // On failure the default category still shows the built-in templates,
                        // while any other category ends up empty.
                        if (ActiveCategoryName == DefaultCategoryName)
                        {
                            AddDefaultTemplates();
                        }
                        GetPagerItems();
                    });
                });
        }

        private void AddAppStoreTemplate(AppTemplateOverviewDataSource appOverview)
        {
            // Starts with the bundled blank thumbnail, so the template has an image even if the
            // store images cannot be loaded.
            var template = new NewAppTemplate
            {
                TemplateSource = TemplateSource.AppStore,
                AppVersionId = appOverview.Uuid,
                AppZenranixVersion = appOverview.ModelerVersion,
                Name = appOverview.Title,
                Description = appOverview.Description,
                Thumbnail = ImageConversions.FromUrl("pack://application:,,,/Zenranix.Modeler.Core.View.Windows;component/Dashboard/Resources/BlankTemplateThumbnail.png")
            };

            var screenshotUrls = new List<BitmapImage>();
            // Any exception while loading the logo or the screenshots is swallowed, and whatever
            // was assigned before it stays. The first element of each screenshot entry is used as
            // the URL, with &thumb=false appended.
            try
            {
                template.Thumbnail = ImageConversions.FromUrl(appOverview.LogoUrl);
                screenshotUrls = appOverview.SchreenshotInfo
                    .Select(scr => scr.Item1)
                    .Select(url => ImageConversions.FromUrl(url + "&thumb=false"))
                    .ToList();
            }
            catch (Exception)
            {
            }
            // Falls back to the thumbnail, which is the store logo if it loaded and the bundled
            // image otherwise.
            template.Screenshot = screenshotUrls.Any() ? screenshotUrls.First() : template.Thumbnail;


            Templates.Add(template);
        }

        /// <summary>
        /// Fixed order: Blank first, then the starting points, then the from-disk entry, which
        /// appears only when store access is denied.
        /// </summary>
        private void AddDefaultTemplates()
        {
            AddBlankTemplate();
            AddStartingPoints();

            if (AppStoreAccessDenied)
            {
                AddFromDiskTemplate();
            }
        }

        private void AddBlankTemplate()
        {
            var template = new NewAppTemplate
            {
                TemplateSource = TemplateSource.Blank,
                Name = "Blank",
                Description = "The Blank starting point is an empty project with a basic theme and no additional modules configured. If you need Free App deployment support, please use one of the other starting points.",
                Thumbnail = ImageConversions.FromUrl("pack://application:,,,/Zenranix.Modeler.Core.View.Windows;component/Dashboard/Resources/BlankTemplateThumbnail.png"),
                Screenshot = ImageConversions.FromUrl("pack://application:,,,/Zenranix.Modeler.Core.View.Windows;component/Dashboard/Resources/BlankTemplateScreenshot.png")
            };

            Templates.Add(template);
        }

        /// <summary>
        /// The new app's starting points (such as the IDE's extensions' app from a spreadsheet), after the blank app.
        /// </summary>
        private void AddStartingPoints()
        {
            // The manager is resolved from the service locator on every call. These entries take
            // their TemplateSource from the starting point's template and have no description.
            foreach (var startingPoint in Utility.DIContainer.ServiceLocator.Resolve<Core.View.Dashboard.StartingPoints.INewAppStartingPointManager>().GetStartingPoints())
            {
                Templates.Add(new NewAppTemplate
                {
                    TemplateSource = startingPoint.Template.TemplateSource,
                    Name = startingPoint.Name,
                    StartingPoint = startingPoint,
                    Thumbnail = ImageConversions.FromUrl("pack://application:,,,/Zenranix.Modeler.Core.View.Windows;component/Dashboard/Resources/BlankTemplateThumbnail.png"),
                    Screenshot = ImageConversions.FromUrl("pack://application:,,,/Zenranix.Modeler.Core.View.Windows;component/Dashboard/Resources/BlankTemplateScreenshot.png")
                });
            }
        }

        private void AddFromDiskTemplate()
        {
            var template = new NewAppTemplate
            {
                TemplateSource = TemplateSource.FromDisk,
                Name = "Using template from disk",
                Description = "Create app using template from disk. The app will be based upon the template selected.",
                Thumbnail = ImageConversions.FromUrl("pack://application:,,,/Zenranix.Modeler.Core.View.Windows;component/Dashboard/Resources/BlankTemplateThumbnail.png"),
                Screenshot = ImageConversions.FromUrl("pack://application:,,,/Zenranix.Modeler.Core.View.Windows;component/Dashboard/Resources/BlankTemplateScreenshot.png")
            };

            Templates.Add(template);
        }

        #endregion

        /// <summary>
        /// Logs each exception separately, then empties the pager and announces the pager and
        /// failure properties. Callers that rebuild the pager afterwards fill it again.
        /// </summary>
        private void OnDataRetrievalFailed(IEnumerable<Exception> exceptions)
        {
            foreach (var exception in exceptions)
            {
                LoggerUtil.ErrorException(logger, "Failed to retrieve data from the Marketplace", exception);
            }

            PagerItems.Clear();
            OnPropertyChanged(nameof(IsPagerVisible));
            OnPropertyChanged(nameof(DataRetrievalFailed));
        }
    }

    /// <summary>
    /// Name and selection flag of one store category, with change notification for both.
    /// </summary>
    internal sealed class Category: ViewModel
    {
        private bool isSelected;
        private string name;

        public string Name
        {
            get { return name; }
            set { SetField(ref name, value, nameof(Name)); }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { SetField(ref isSelected, value, nameof(IsSelected)); }
        }
    }

}
