/*
 * Runs Data Hub catalog searches and turns the results into one view model per service, shown in a
 * list by a view. The list alternates with a rich-text message for empty results, failures or a
 * sign-in prompt. Each search first disposes the previous service view models and clears the
 * message. It then sets IsLoading around the data manager call, fills ServiceViewModels, refreshes
 * the services and aligns tree selection. Last, it picks a message and sends an analytics event
 * with the outcome and timings. Changes to the message's Visible property are re-raised as
 * IsMessageVisible and IsServiceListVisible, so the view switches between message and list.
 */
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Controls.Messages;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.DataHub.Catalog.Analytics;
using Zenranix.Modeler.Integration.View.DataHub.Analytics;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Rest;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Integration.View.DataHub {
    public class DataHubSearchResultsViewModel : ViewModel, IDataHubServiceListViewModel {
        private const string EXTERNAL_LINK_FEATURE = "data_hub";
        private readonly IDialogs dialogs;
        private readonly IDataHubDataManager dataHubDataManager;
        private readonly ISignInManager signInManager;
        private readonly IDataHubServiceViewModelFactory dataHubServiceViewModelFactory;
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IUrlResolver urlResolver;
        /// <summary>
        /// Each new result list is passed to Synchronize after a successful search.
        /// </summary>
        private readonly TreeSelectionSynchronizer treeSelectionSynchronizer = new TreeSelectionSynchronizer();

        public DataHubSearchResultsViewModel(IDataHubSearchResultsViewFactory dataHubSearchResultsViewFactory, IDataHubDataManager dataHubDataManager, IDialogs dialogs, ISignInManager signInManager, IDataHubServiceViewModelFactory dataHubServiceViewModelFactory, IAnalyticsEventManager analyticsEventManager, IUrlResolver urlResolver) {
            this.dialogs = dialogs;
            this.dataHubDataManager = dataHubDataManager;
            this.signInManager = signInManager;
            this.dataHubServiceViewModelFactory = dataHubServiceViewModelFactory;
            this.analyticsEventManager = analyticsEventManager;
            this.urlResolver = urlResolver;
            MessageViewModel = new RichTextMessageViewModel();
            // IsMessageVisible and IsServiceListVisible have no backing fields and derive from
            // MessageViewModel.Visible. Without this forwarding, the view would never hear that
            // they changed.
            MessageViewModel.PropertyChanged += (_, args) => {
                if (args.PropertyName == nameof(MessageViewModel.Visible)) {
                    OnPropertyChanged(nameof(IsMessageVisible));
                    OnPropertyChanged(nameof(IsServiceListVisible));
                }
            };
            // The view is created last, once MessageViewModel exists, because the factory receives
            // this instance.
            SearchResultsView = dataHubSearchResultsViewFactory.Create(this);
        }

        public IDataHubSearchResultsView SearchResultsView { get; }

        public RichTextMessageViewModel MessageViewModel { get; }

        public IEnumerable<IDataHubServiceViewModel> ServiceViewModels {
            // The getter never returns null: after CleanUp sets the field to null, the next read
            // creates a fresh empty list. UpdateServices, CollapseAll and CleanUp rely on this
            // because they enumerate without null checks.
            get => serviceViewModels ?? (serviceViewModels = new List<IDataHubServiceViewModel>());
            set {
                // The view is refreshed only when SetField reports a change, and that includes the
                // null assignment from CleanUp.
                if (SetField(ref serviceViewModels, value, nameof(ServiceViewModels))) {
                    SearchResultsView.UpdateServices();
                }
            }
        }

        public bool IsLoading {
            get => isLoading;
            private set => SetField(ref isLoading, value, nameof(IsLoading));
        }

        public bool IsMessageVisible => MessageViewModel.Visible;

        public bool IsServiceListVisible => !IsMessageVisible;

        public async Task SearchAsync(string searchText, bool productionEndpointsOnly) {
            // Old results are disposed and the message is cleared before the text is checked. A
            // null or empty search therefore just empties the view, with no request and no
            // analytics event.
            CleanUp();
            MessageViewModel.Clear();
            if (string.IsNullOrEmpty(searchText)) {
                return;
            }
            // The stopwatch is never stopped, so the reported duration covers the request plus
            // building the view models and messages.
            var stopwatch = new Stopwatch();
            var responseDurations = new CatalogResponseDurations();
            Result<IEnumerable<DataHubServiceData>> result;
            try {
                // Because IsLoading is reset in finally, a throwing search still ends the loading
                // state. The exception then propagates and no analytics event is sent.
                IsLoading = true;
                stopwatch.Start();
                result = await dataHubDataManager.SearchAsync(searchText, productionEndpointsOnly, responseDurations);
                if (result.Successful) {
                    // Services are created with the "Show details" caption and entity nodes
                    // expanded; sorting, excluded-attribute display and local names are off.
                    // WhereNotNull drops services the factory returns as null. ToList builds the
                    // list once, so later enumerations do not call the factory again.
                    ServiceViewModels = result.Value
                        .Select(serviceData => CreateViewModel(serviceData, "Show details", true, false, false, false, false))
                        .WhereNotNull()
                        .ToList();
                    // The setter only refreshed the view. This call updates each service view
                    // model and its consumed documents.
                    UpdateServices();
                    treeSelectionSynchronizer.Synchronize(ServiceViewModels);
                }
                // This runs on both success and failure, so every completed search replaces the
                // message.
                UpdateMessageViewModel(result, searchText);
            } finally {
                IsLoading = false;
            }
            // Reached only when the search did not throw, using the elapsed time read here.
            RegisterDataHubSearchedEvent(result, responseDurations, stopwatch.ElapsedMilliseconds);
        }

        private IDataHubServiceViewModel CreateViewModel(DataHubServiceData serviceData, string showDetails, bool initiallyExpandEntityNodes, bool initiallySortAttributes, bool visualizeExcludedAttributes, bool initiallySortAssociations, bool useLocalNames) => dataHubServiceViewModelFactory.Create(serviceData, showDetails, initiallyExpandEntityNodes, initiallySortAttributes, visualizeExcludedAttributes, initiallySortAssociations, useLocalNames);

        private void RegisterDataHubSearchedEvent(Result<IEnumerable<DataHubServiceData>> searchResult, CatalogResponseDurations responseDurations, long fullServiceRequestDuration) {
            if (searchResult.Successful) {
                // Success versus NoResultsFound is judged by the filtered ServiceViewModels, not
                // by the raw result. For example, three results that the factory all maps to null
                // are reported as NoResultsFound. The event is built lazily inside the lambda.
                analyticsEventManager.SendEvent(() => new DataHubSearchedEvent(ServiceViewModels.Any() ? DataHubSearchResultStatus.Success : DataHubSearchResultStatus.NoResultsFound, responseDurations, fullServiceRequestDuration));
            } else {
                // An HTTP status code is attached only when the exception is an
                // HttpResponseException; otherwise it is null.
                analyticsEventManager.SendEvent(() => new DataHubSearchedEvent(DataHubSearchResultStatus.Failure, responseDurations, fullServiceRequestDuration, (searchResult.Exception as HttpResponseException)?.HttpStatusCode, searchResult.ErrorMessage));
            }
        }

        /// <summary>
        /// This replaces any current message with the sign-in prompt. The Sign in link calls the
        /// sign-in manager when clicked and does not refresh the search itself.
        /// </summary>
        public void SetNotSignedInErrorMessage() {
            MessageViewModel.Clear();
            MessageViewModel
                .AddTitle("Sign in to use Data Hub Catalog")
                .AddText("Connect to other data sources that are available in your organization by signing-in to Studio Pro.")
                .AddInternalLink("Sign in", () => signInManager.SignIn())
                .AddText("Alternatively, browse the Data Hub Catalog to see what is available for your organization.")
                .AddExternalLink("Data Hub Catalog", dataHubDataManager.DataHubCatalogUrl, DataHubExternalLinkSubject.DataHubCatalog.GetCaption(), EXTERNAL_LINK_FEATURE)
                .AddText("Learn how to use Data Hub.")
                .AddExternalLink("The Data Hub Guide", new Uri($"{urlResolver.ResolveDocumentationUrl()}data-hub/"), DataHubExternalLinkSubject.DataHubGuide.GetCaption(), EXTERNAL_LINK_FEATURE);
        }

        /// <summary>
        /// The branches are checked in order: results found, empty success, ServiceGoneException,
        /// ServiceConnectionException with status 402 (PaymentRequired), then anything else. A
        /// failure that matches none of the earlier cases falls through to the generic error
        /// message.
        /// </summary>
        private void UpdateMessageViewModel(IResult<IEnumerable<DataHubServiceData>> result, string searchText) {
            MessageViewModel.Clear();
            // With results present, the message stays cleared and nothing is added.
            if (result.Successful && result.Value.Any()) {
            } else if (result.Successful) {
                MessageViewModel
                    .AddTitle("Nothing found for '" + searchText + "'")
                    .AddText("Try a different search term or find the data sources that are available for your organization in the Data Hub Catalog.")
                    .AddExternalLink("Data Hub Catalog", dataHubDataManager.DataHubCatalogUrl, DataHubExternalLinkSubject.DataHubCatalog.GetCaption(), EXTERNAL_LINK_FEATURE);
            } else if (result.Exception is ServiceGoneException) {
                MessageViewModel
                    .AddTitle("Upgrade your project to the latest version of Studio Pro")
                    .AddText("The Data Hub Catalog functionality is no longer supported in this version of Studio Pro. Download the latest one from the Zenranix Marketplace.")
                    .AddExternalLink("Download Studio Pro", new Uri("https://appstore.vendor.example/link/modelers/"), DataHubExternalLinkSubject.StudioProDownload.GetCaption(), EXTERNAL_LINK_FEATURE)
                    .AddExternalLink("Data Hub Catalog", dataHubDataManager.DataHubCatalogUrl, DataHubExternalLinkSubject.DataHubCatalog.GetCaption(), EXTERNAL_LINK_FEATURE);
            } else if (result.Exception is ServiceConnectionException serviceConnectionException && serviceConnectionException.HttpStatusCode == HttpStatusCode.PaymentRequired) {
                MessageViewModel
                    .AddTitle("You do not have access to Data Hub")
                    .AddText("You cannot search in the Data Hub Catalog.");
            } else {
                MessageViewModel
                    .AddTitle("Oops, something went wrong")
                    .AddText("Apologies, we're having some connection troubles. Please try again, or use the Data Hub Catalog to see what is available for your organization.")
                    .AddExternalLink("Data Hub Catalog", dataHubDataManager.DataHubCatalogUrl, DataHubExternalLinkSubject.DataHubCatalog.GetCaption(), EXTERNAL_LINK_FEATURE)
                    .AddText("If this problem persists, please contact Customer Support.")
                    .AddInternalLink("View technical details", () => {
                        // The lambda captures this search's result, so the technical details show
                        // this search's error message and exception.
                        dialogs.Error(result.ErrorMessage, result.Exception?.ToString());
                    });
            }
        }

        /// <summary>
        /// Each service refreshes itself first. Then each of its consumed service documents updates
        /// its state against that service's Version.
        /// </summary>
        public void UpdateServices() {
            foreach (var serviceViewModel in ServiceViewModels) {
                serviceViewModel.Update();

                foreach (var serviceDocument in serviceViewModel.ConsumedServiceDocuments) {
                    serviceDocument.UpdateServiceState(serviceViewModel.Version);
                }
            }
        }

        /// <summary>
        /// Both the service's own Expanded flag and its tree are collapsed; clearing one alone
        /// would leave the other expanded.
        /// </summary>
        public void CollapseAll() {
            foreach (var serviceViewModel in ServiceViewModels) {
                serviceViewModel.Expanded = false;
                serviceViewModel.TreeViewModel.CollapseAll();
            }
        }

        public void CleanUp() {
            // The list is copied before disposing. If it is already empty, the method returns
            // without setting the property, so no change notification or view refresh happens.
            var serviceViewModels = ServiceViewModels.ToList();
            if (!serviceViewModels.Any()) {
                return;
            }
            foreach (var serviceViewModel in serviceViewModels) {
                serviceViewModel.Dispose();
            }
            // Clearing to null notifies the view; later reads get a new empty list from the
            // getter.
            ServiceViewModels = null;
        }
        private IEnumerable<IDataHubServiceViewModel> serviceViewModels;
        private bool isLoading;
    }
}
