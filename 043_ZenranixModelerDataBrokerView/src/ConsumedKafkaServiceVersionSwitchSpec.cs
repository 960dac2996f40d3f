/*
 * Builds a dialog that moves a consumed Kafka service in the model to the contract version of an
 * endpoint. For an Update, that endpoint is fixed; for a Switch, the user picks it from a
 * drop-down. Choosing an endpoint starts a background load through DiffResultComposer. Until the
 * load finishes, the stored result is a failure that asks the user to wait; when it finishes, the
 * form is asked to rebuild its contents. CollectControls lays out the current version, an arrow
 * and the new version side by side, plus an optional Changes box with the diff text. Pressing OK
 * writes the loaded service details and metadata into the service, but only if the load succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.DropDowns;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Integration.SchemaDiffer;
using Zenranix.Modeler.Integration.View;
using Zenranix.Modeler.Integration.View.DataHub;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Threading;
using ImageConverter = Zenranix.Modeler.Theming.ImageConverter;
using ILogger = Zenranix.Modeler.Utility.Logging.ILogger;
using IDataHubDataManager = Zenranix.Modeler.DataHub.Catalog.IDataHubDataManager;

namespace Zenranix.Modeler.DataBroker.View
{
    public class ConsumedKafkaServiceVersionSwitchSpec : DefaultFormSpec
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly ConsumedKafkaService service;
        /// <summary>
        /// Copied to a list so that Any, First and the drop-down all read the same items without
        /// enumerating the caller's sequence again.
        /// </summary>
        private readonly List<ServiceEndpoint> endpoints;
        private readonly IIconManager iconManager;
        private readonly DiffResultComposer composer;
        private readonly ISwitchSpecInfo switchSpecInfo;
        /// <summary>
        /// Also passed to the composer, and decides whether CollectControls adds the Changes box.
        /// </summary>
        private readonly bool showDiffResults;
        private readonly IPopupManager popupManager;

        public ConsumedKafkaServiceVersionSwitchSpec(
            ConsumedKafkaService service, 
            IEnumerable<ServiceEndpoint> endpoints, 
            IDataHubDataManager dataHubDataManager,
            IODataMetadataReader oDataMetadataReader, 
            IIconManager iconManager, 
            ContractSwitchType contractSwitchType, 
            ISchemaDiffer schemaDiffer,
            bool showDiffResults,
            IPopupManager popupManager)
        {
            this.service = service;
            this.endpoints = endpoints.ToList();
            this.iconManager = iconManager;
            this.showDiffResults = showDiffResults;
            this.popupManager = popupManager;
            // Any ContractSwitchType other than Update or Switch throws here, so the spec cannot
            // be built for it.
            switchSpecInfo = GetSwitchSpecInfo(contractSwitchType);
            composer = new DiffResultComposer(dataHubDataManager, oDataMetadataReader, schemaDiffer, showDiffResults);
        }

        private static ISwitchSpecInfo GetSwitchSpecInfo(ContractSwitchType contractSwitchType)
        {
            switch (contractSwitchType)
            {
                case ContractSwitchType.Update:
                    return new UpdateSwitchSpecInfo();
                case ContractSwitchType.Switch:
                    return new SwitchToSwitchSpecInfo();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public override string Title => switchSpecInfo.Title;
        /// <summary>
        /// The three table columns take 360 + 50 + 360 = 770 of this width.
        /// </summary>
        public override int Width => 850;

        private string GroupName => switchSpecInfo.GroupName;
        private string GroupText => switchSpecInfo.GroupText;
        private Image ServiceIcon => iconManager.GetIcon(service);

        private ServiceEndpoint SelectedServiceEndpoint { get; set; } = null;
        /// <summary>
        /// Starts unset and is replaced by a "please wait" failure as soon as an endpoint is
        /// selected, then by the composer's result once the load completes.
        /// </summary>
        private Result<(DataHubServiceDetailsData, ODataMetadata, string)> SelectedResult { get; set; }
        private string SelectedDiffText { get; set; }

        public override void CollectControls(IGroup grp, IUIFrameworkForm form)
        {
            // Selects the first endpoint only on the first build, so later rebuilds keep the
            // user's choice; with an empty list nothing is selected and the format argument is
            // null.
            if (SelectedServiceEndpoint == null && endpoints.Any())
            {
                SetSelectedEndpoint(endpoints.First(), form);
            }

            // Any {0} placeholder in GroupText receives the selected environment name, or an empty
            // string when nothing is selected.
            var changeText = string.Format(GroupText, SelectedServiceEndpoint?.EnvironmentName);

            var changesGroup = grp.AddGroupBox(GroupName);
            changesGroup.AddLabel(changeText)
                .Margin(left: 6, top: 6, right: 6, bottom: Convert.ToInt32(9));

            var changesTable = changesGroup.AddPanel().BackColor(ColorScheme.Background.ActionActivity.Gray).AddTable();

            var currentVersionColumn = changesTable.AddColumn(width: ColumnWidth.Absolute(360));
            var switchArrowColumn = changesTable.AddColumn(width: ColumnWidth.Absolute(50));
            var newVersionColumn = changesTable.AddColumn(width: ColumnWidth.Absolute(360));

            // The left column always describes the version the service currently has in the model.
            CollectCurrentVersion(currentVersionColumn, service.ApplicationId);

            switchArrowColumn.AddPanel().Margin(12, 0, 0, 12).BackColor(ColorScheme.Background.ActionActivity.Gray).BorderWidth(0)
                .AddIcon(Resources.NextGray.ToEtoImage().DefaultSize().Image);

            // The right column is a read-only summary for Update and a drop-down of all endpoints
            // for Switch.
            CollectSelectorControls(newVersionColumn, form);

            if (showDiffResults)
            {
                CollectorDiffResultsControl(grp);
            }
        }

        private void CollectSelectorControls(IGroup spec, IUIFrameworkForm form)
        {
            switch (switchSpecInfo)
            {
                case UpdateSwitchSpecInfo _:
                    CollectUpdateVersion(spec, SelectedServiceEndpoint, ServiceIcon);
                    break;

                case SwitchToSwitchSpecInfo _:
                    // The getter lets the drop-down show the current selection, and the setter
                    // routes a new choice through SetSelectedEndpoint, which starts a fresh load.
                    CollectSwitchVersion(spec, ServiceIcon, endpoints, () => SelectedServiceEndpoint, v => SetSelectedEndpoint(v, form));
                    break;
            }
        }

        private void CollectorDiffResultsControl(IGroup grp)
        {
            var changesGroup = grp.AddGroupBox("Changes");

            // The box is still added when there is no diff text, but it stays empty; during a load
            // it shows "Loading...".
            if (!string.IsNullOrEmpty(SelectedDiffText))
            {
                changesGroup.AddPanel()
                    .BorderWidth(0)
                    .Padding(0)
                    .Margin(2)
                    .AutoScroll(true, 300)
                    .AddLabel(SelectedDiffText);
            }
        }

        private void CollectCurrentVersion(IGroup spec, string applicationId)
        {
            // The caption "Currently in model" fills the environmentName slot of the summary.
            CollectReadOnlyVersion(spec, applicationId, ServiceIcon, service.ServiceName, service.Version, "Currently in model");
        }

        private void CollectUpdateVersion(IGroup spec, ServiceEndpoint endpoint, Image serviceIcon)
        {
            // With no endpoints nothing is selected, so there is no version to show.
            if (endpoint == null)
            {
                return;
            }

            // The update target is shown with an empty environment name.
            CollectReadOnlyVersion(spec, endpoint.ApplicationId, serviceIcon, endpoint.ServiceName, endpoint.Version, string.Empty);
        }

        private void CollectReadOnlyVersion(IGroup spec, string applicationId, Image serviceIcon, string serviceName, string serviceVersion, string environmentName)
        {
            var column = spec.AddPanel()
                .BackColor(ColorScheme.Background.Light)
                .Margin(0)
                .Padding(0)
                .AddTable()
                .Margin(left: 0, top: 0, right: 0, bottom: 6)
                .AddColumn(width: ColumnWidth.AutoExpand);

            // Both summaries take the environment type from the service, not from the endpoint.
            var model = new DataHubServiceSummaryModel(
                name: serviceName, 
                version: serviceVersion, 
                applicationId: applicationId, 
                applicationIcon: serviceIcon, 
                environmentType: service.EnvironmentType, 
                environmentName: environmentName);

            column.AddUserControl(() => new DataHubServiceSummary(new DataHubServiceSummaryViewModel(popupManager, model, false), "DataHubServiceSummaryStyle"));
        }

        private static void CollectSwitchVersion(IGroup spec, Image serviceIcon, IEnumerable<ServiceEndpoint> endpoints, Func<ServiceEndpoint> getter, Action<ServiceEndpoint> setter)
        {
            spec.AddPanel()
                .BackColor(ColorScheme.Background.Light)
                .Margin(0)
                .Padding(0)
                .AddUserControl(() => new ServiceEndpointDropDown(endpoints, getter, setter, serviceIcon))
                .Margin(0);
        }

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            // The OK caption reuses the group name. OK is enabled as soon as an endpoint is
            // selected, even while its load is still running.
            yield return new OkButton(caption: switchSpecInfo.GroupName, enabled: SelectedServiceEndpoint != null);
            yield return new CancelButton();
        }

        public override bool OnOKPressed()
        {
            // During a load, SelectedResult holds the "Please wait" failure, so OK shows that
            // message and keeps the dialog open; a failed load shows its own error.
            if (SelectedResult.Failed)
            {
                Dialogs.Error(SelectedResult.ErrorMessage);
                return false;
            }

            // The diff text is only for display, so it is discarded here.
            var (dataHubServiceDetailsData, oDataMetadata, _) = SelectedResult.Value;

            // Service details are applied first, then the contract is updated with the selected
            // endpoint's id, environment type and loaded metadata.
            service.SetServiceDetails(dataHubServiceDetailsData);
            service.UpdateContractWithEndpoint(SelectedServiceEndpoint.EndpointId, SelectedServiceEndpoint.EnvironmentType, oDataMetadata);

            return base.OnOKPressed();
        }

        private void SetSelectedEndpoint(ServiceEndpoint endpoint, IUIFrameworkForm form)
        {
            // The load is not awaited, so CollectControls or the drop-down event returns at once;
            // the result arrives later through OnComplete.
            SetSelectedEndpointAsync(endpoint, form).FireAndForget();
        }

        private async Task SetSelectedEndpointAsync(ServiceEndpoint endpoint, IUIFrameworkForm form)
        {
            // The selection, result and text are reset before awaiting, so a redraw or an OK press
            // during the load sees the loading state.
            SelectedServiceEndpoint = endpoint;
            SelectedResult = Result.Failure<(DataHubServiceDetailsData, ODataMetadata, string)>("Please wait until loading is done!");
            SelectedDiffText = "Loading...";
            // When selections change quickly, overlapping loads can finish in any order, so only
            // a load for the currently selected endpoint is applied.
            var result = await composer.ComposeAsync(service, endpoint.CatalogUrl);
            if (SelectedServiceEndpoint != endpoint)
            {
                return;
            }

            SelectedResult = result;
            // Reached only for the load that matches the current selection.
            OnComplete(SelectedResult, form);
        }

	    private void OnComplete(Result<(DataHubServiceDetailsData, ODataMetadata, string)> result, IUIFrameworkForm form)
	    {
		    if (result.Successful)
	        {
	            var (_, _, diffText) = result.Value;
	            SelectedDiffText = diffText;
	        }
	        else
	        {
	            // The full error is logged, while the dialog shows only a short message; the
	            // detailed message appears if OK is pressed.
	            logger.ErrorException(result.ErrorMessage, result.Exception);
	            SelectedDiffText = "Loading contract failed.";
            }

	        // Asks the form to rebuild so the new diff text and selection can be shown.
	        form.RebuildContents();
	    }

        private class ServiceEndpointDropDown : DataHubServiceDropDown
        {
            /// <summary>
            /// Links each endpoint to the view model the drop-down displays; lookups in both
            /// directions compare by reference.
            /// </summary>
            private readonly List<(ServiceEndpoint endpoint, DataHubServiceDropDownModel viewModel)> endpointViewModelPairs;

            private ServiceEndpoint SelectedEndpoint
            {
                // When nothing matches, SingleOrDefault yields a default tuple, so the endpoint is
                // null; more than one match throws.
                get => endpointViewModelPairs.SingleOrDefault(t => t.viewModel == SelectedValue).endpoint;
                // Assigning an endpoint that is not in the list selects a null view model.
                set => SelectedValue = endpointViewModelPairs.SingleOrDefault(t => t.endpoint == value).viewModel;
            }

            public ServiceEndpointDropDown(
                [NotNull] IEnumerable<ServiceEndpoint> endpoints,
                [NotNull] Func<ServiceEndpoint> getter,
                [NotNull] Action<ServiceEndpoint> setter,
                [NotNull] Image serviceIcon)
            {
                endpointViewModelPairs = endpoints.Select(endpoint => (endpoint, CreateViewModel(endpoint, serviceIcon))).ToList();

                DataStore = endpointViewModelPairs.Select(t => t.viewModel);
                // The initial selection is set before the handler is attached, so it does not call
                // the setter and start another load.
                SelectedEndpoint = getter();
                SelectedValueChanged += (_, __) => setter(SelectedEndpoint);
            }

            private static DataHubServiceDropDownModel CreateViewModel(ServiceEndpoint endpoint, Image serviceIcon)
            {
                // For example, version "2.1" in environment "Prod" gives the secondary text "2.1 •
                // Prod".
                var versionAndEnvironmentText = endpoint.Version + " • " + endpoint.EnvironmentName;

                return new DataHubServiceDropDownModel(
                    name: endpoint.ServiceName,
                    icon: serviceIcon,
                    secondaryInfo: versionAndEnvironmentText
                );
            }
        }
    }
}
