/*
 * Coordinates the Data Hub tool window's state: the search text, the production-only filter,
 * sign-in status, access rights and the project's services. It creates the no-access, project and
 * search results child view models. It then wires project, sign-in, access and cache events so
 * they refresh services, rerun searches or raise ContentChanged, which the control uses to rebuild
 * its layout. Which child view is visible follows from access and from whether the search text is
 * empty.
 */
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Settings;
using System;
using Action = System.Action;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    class DataHubViewModel : ToolWindowContentViewModelBase
    {
        private readonly IProjectManager projectManager;
        private readonly IDataHubAuthorizationManager dataHubAuthorizationManager;
        private readonly IMarketRestrictions marketRestrictions;
        private readonly IOptionProvider optionProvider;

        /// <summary>
        /// Starts false and is set to true in the constructor, so the filter defaults to production
        /// endpoints only.
        /// </summary>
        private bool searchProductionEndpointsOnly;
        private string searchText;
        private bool isUserSignedIn;

        /// <summary>
        /// Raised when the visible content may change: after a search text change and after an
        /// access change.
        /// </summary>
        public event Action ContentChanged;

        public DataHubViewModel(IDataHubProjectViewFactory dataHubProjectViewFactory, IDataHubSearchResultsViewFactory dataHubSearchResultsViewFactory,
            IDataHubDataManager dataManager, IDataHubServiceCache serviceCache, IDialogs dialogs, IProjectManager projectManager, ISignInManager signInManager,
            IDataHubServiceViewModelFactory dataHubServiceViewModelFactory, IAnalyticsEventManager analyticsEventManager, IDataHubAuthorizationManager dataHubAuthorizationManager,
            IDataHubNoAccessViewFactory dataHubNoAccessViewFactory, IUrlResolver urlResolver, IMarketRestrictions marketRestrictions, IOptionProvider optionProvider)
        {
            this.projectManager = projectManager;
            this.dataHubAuthorizationManager = dataHubAuthorizationManager;
            this.marketRestrictions = marketRestrictions;
            this.optionProvider = optionProvider;

            // Runs before SearchResultsViewModel exists; this is safe only because isUserSignedIn
            // is still false, so the setter skips the search call.
            SearchProductionEndpointsOnly = true;
            NoAccessViewModel = new DataHubNoAccessViewModel(dataHubNoAccessViewFactory, this);
            ProjectViewModel = new DataHubProjectViewModel(dataManager, dataHubProjectViewFactory, dataHubServiceViewModelFactory, marketRestrictions);
            SearchResultsViewModel = new DataHubSearchResultsViewModel(dataHubSearchResultsViewFactory, dataManager, dialogs, signInManager,
                dataHubServiceViewModelFactory, analyticsEventManager, urlResolver);

            // Search text typed into the project view is forwarded here, which runs the same
            // search and view switch as the search box.
            ProjectViewModel.SearchTextChanging += newSearchText => SearchText = newSearchText;

            projectManager.ProjectOpened += (p, b) => this.UpdateServices();
            projectManager.ProjectClosed += (p, b) => OnProjectClosed();
            projectManager.ProjectStructureChanged += this.UpdateServices;
            projectManager.ProjectDocumentContentsChanged += OnProjectDocumentContentsChanged;

            signInManager.UserSignedIn += () => IsUserSignedIn = true;
            signInManager.UserSignedOut += () => IsUserSignedIn = false;

            // When the user is already signed in, this starts a search with the initial null text;
            // when not, SetField sees no change and the setter does nothing, hence the explicit
            // message below.
            IsUserSignedIn = signInManager.IsUserSignedIn;
            if (!IsUserSignedIn)
                SearchResultsViewModel.SetNotSignedInErrorMessage();

            dataHubAuthorizationManager.AccessChanged += () => ContentChanged?.Invoke();
            // Not awaited; the result arrives later through AccessChanged, which raises
            // ContentChanged.
            dataHubAuthorizationManager.CheckDataHubAccessAsync();

            serviceCache.CacheUpdated += OnCacheUpdated;
        }

        private void OnCacheUpdated(IDataHubServiceCache cache)
        {
            UpdateServices();
        }

        public DataHubNoAccessViewModel NoAccessViewModel { get; }

        public DataHubProjectViewModel ProjectViewModel { get; }

        public DataHubSearchResultsViewModel SearchResultsViewModel { get; }

        /// <summary>
        /// A real change reruns the search with the current text when signed in; it does not raise
        /// ContentChanged, because the visible view does not depend on it.
        /// </summary>
        public bool SearchProductionEndpointsOnly
        {
            get => searchProductionEndpointsOnly;
            set
            {
                if (SetField(ref searchProductionEndpointsOnly, value))
                {
                    if (IsUserSignedIn)
                        SearchResultsViewModel.SearchAsync(searchText, searchProductionEndpointsOnly);
                }
            }
        }

        public string SearchText
        {
            get => searchText;
            set
            {
                // Assigning the same text again does nothing: no search and no layout rebuild.
                if (!SetField(ref searchText, value))
                    return;

                if (IsUserSignedIn)
                    SearchResultsViewModel.SearchAsync(searchText, searchProductionEndpointsOnly);
                // Raised even when signed out, because an empty versus non-empty text switches
                // between the project view and the search results.
                ContentChanged?.Invoke();
            }
        }

        /// <summary>
        /// A change starts a search with the current text and filter on sign-in, and shows the
        /// not-signed-in message on sign-out.
        /// </summary>
        private bool IsUserSignedIn
        {
            get => isUserSignedIn;
            set
            {
                if (!SetField(ref isUserSignedIn, value))
                    return;

                if (IsUserSignedIn)
                    SearchResultsViewModel.SearchAsync(searchText, searchProductionEndpointsOnly);
                else
                    SearchResultsViewModel.SetNotSignedInErrorMessage();
            }
        }

        public bool DataHubEnabled => !marketRestrictions.DataHubDisabled;

        /// <summary>
        /// The DataHubOption switch ("enable-data-hub") overrides a missing access right, so the no-access view never
        /// shows while that option is specified.
        /// </summary>
        public bool IsNoAccessViewActive => !dataHubAuthorizationManager.HasAccess && !optionProvider.Options.IsOptionSpecified<DataHubOption>();

        /// <summary>
        /// For example, with access, a null or empty text selects the project view and "orders"
        /// selects the search results; without access, neither is active.
        /// </summary>
        public bool IsProjectViewActive => !IsNoAccessViewActive && string.IsNullOrEmpty(SearchText);

        /// <summary>
        /// Defined as the complement of the project view within the access case, so exactly one of
        /// the three states holds.
        /// </summary>
        public bool IsSearchResultsActive => !IsNoAccessViewActive && !IsProjectViewActive;

        public void OnCollapseAll()
        {
            ProjectViewModel.CollapseAll();
            SearchResultsViewModel.CollapseAll();
        }

        private void OnProjectClosed()
        {
            // Clearing the text raises ContentChanged and switches back to the project view;
            // resetting the filter may start one more search when signed in.
            SearchText = "";
            SearchProductionEndpointsOnly = true;

            SearchResultsViewModel.CleanUp();
            ProjectViewModel.CleanUp();
        }

        private void OnProjectDocumentContentsChanged(DocumentContentsChangedEventArgs e)
        {
            var document = e.Document;
            var onlyVisualChanges = e.OnlyVisualChanges;
            //Update services when a domain model or data provider is changed. Don't update when only a view is changed.
            if (document is global::Zenranix.Modeler.DomainModels.DomainModel || document is global::Zenranix.Modeler.DomainModels.RemoteEntitySourceDocument)
            {
                if (!onlyVisualChanges)
                    UpdateServices();
            }
        }

        private void UpdateServices()
        {
            // The search results are refreshed only while they are visible; the project view is
            // refreshed every time.
            if (IsSearchResultsActive)
                SearchResultsViewModel.UpdateServices();

            ProjectViewModel.UpdateServices(projectManager.Project);
        }
    }
}
