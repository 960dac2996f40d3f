/*
 * Builds the dialog that moves a consumed OData service to the contract of a chosen endpoint, in
 * either Update or Switch mode. The constructor fixes the mode's texts and builds a
 * DiffResultComposer. The first CollectControls selects the first endpoint, which starts an
 * asynchronous compose of details, metadata and diff text. When that compose finishes, the result
 * is stored and the form is rebuilt to show the diff. In Switch mode, a dropdown change starts a
 * new load the same way. OK writes the loaded details and contract into the service, but refuses
 * while loading is pending or has failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.DropDowns;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.Integration.SchemaDiffer;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.View.DataHub;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Threading;

namespace Zenranix.Modeler.Integration.View
{
    public class ConsumedODataVersionSwitchSpec : DefaultFormSpec
    {
        /// <summary>
        /// Used only to record failed loads in OnComplete.
        /// </summary>
        private static readonly Utility.Logging.ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly ConsumedODataService service;
        private readonly List<ServiceEndpoint> endpoints;
        private readonly IIconManager iconManager;
        private readonly DiffResultComposer composer;
        private readonly ISwitchSpecInfo switchSpecInfo;
        private readonly bool showDiffResults;
        private readonly IPopupManager popupManager;

        public ConsumedODataVersionSwitchSpec(ConsumedODataService service, IEnumerable<ServiceEndpoint> endpoints, IDataHubDataManager dataHubDataManager, IODataMetadataReader oDataMetadataReader,
            IIconManager iconManager, ContractSwitchType contractSwitchType, ISchemaDiffer schemaDiffer, bool showDiffResults, IPopupManager popupManager)
        {
            this.service = service;
            // Materialized once so that Any, First and the dropdown all see the same endpoint
            // instances; the dropdown's reference comparisons depend on this.
            this.endpoints = endpoints.ToList();
            this.iconManager = iconManager;
            this.showDiffResults = showDiffResults;
            this.popupManager = popupManager;

            // Chosen once per dialog; an unsupported ContractSwitchType throws here, before any
            // controls exist.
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
                    // Covers any enum value other than Update and Switch.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public override string Title => switchSpecInfo.Title;
        public override int Width => 850;

        private string GroupName => switchSpecInfo.GroupName;
        private string GroupText => switchSpecInfo.GroupText;
        /// <summary>
        /// Fetched from iconManager on each read and used for both the current and the new version,
        /// so both sides show the service's icon.
        /// </summary>
        private Image ServiceIcon => iconManager.GetIcon(service);

        private ServiceEndpoint SelectedServiceEndpoint { get; set; }
        /// <summary>
        /// Holds details, metadata and diff text. It stays null until an endpoint is selected, and
        /// the OK button is enabled only once one is.
        /// </summary>
        private Result<(DataHubServiceDetailsData, ODataMetadata, string)> SelectedResult { get; set; }
        private string SelectedDiffText { get; set; }

        public override void CollectControls([Zenranix.Common.NotNull] IGroup grp, [Zenranix.Common.NotNull] IUIFrameworkForm form)
        {
            // Set a default selected endpoint, but only once.
            if (SelectedServiceEndpoint == null && endpoints.Any())
            {
                // The synchronous part of SetSelectedEndpoint sets the endpoint and the
                // "Loading..." text before its first await. So the selection is already set on the
                // next line, while the result arrives later through a rebuild.
                SetSelectedEndpoint(endpoints.First(), form);
            }

            // GroupText is a format string filled with the environment name; with no endpoints the
            // argument is null and formats as empty.
            var group = string.Format(GroupText, SelectedServiceEndpoint?.EnvironmentName);

            var detailsGroup = grp.AddGroupBox(GroupName);
            // The bottom margin is 6 * 1.5 = 9.
            detailsGroup.AddLabel(group).Margin(6, 6, 6, Convert.ToInt32(6 * 1.5));

            var detailsGroupTable = detailsGroup.AddPanel().BackColor(ColorScheme.Background.ActionActivity.Gray).AddTable();

            // Three fixed columns of 360 + 50 + 360 = 770 fit inside the form width of 850.
            var leftColumn = detailsGroupTable.AddColumn(ColumnWidth.Absolute(360));
            var middleColumn = detailsGroupTable.AddColumn(ColumnWidth.Absolute(50));
            var rightColumn = detailsGroupTable.AddColumn(ColumnWidth.Absolute(360));

            CollectCurrentVersion(leftColumn, service.ApplicationId);
            middleColumn.AddPanel()
                        .Margin(12, 0, 0, 12)
                        .BackColor(ColorScheme.Background.ActionActivity.Gray)
                        .BorderWidth(0)
                        .AddIcon(Properties.Resources.NextGray.ToEtoImage().DefaultSize().Image);
            // Update mode shows the selected endpoint read-only; Switch mode shows a dropdown of
            // all endpoints.
            CollectSelectorControls(rightColumn, form);

            if (showDiffResults)
            {
                // Placed below the version table and only when diff results were requested.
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
                    // The getter and setter closures let the dropdown read the current selection
                    // and start a new load, capturing this form for the later rebuild.
                    CollectSwitchVersion(spec, ServiceIcon, endpoints, () => SelectedServiceEndpoint, v => SetSelectedEndpoint(v, form));
                    break;
            }
        }

        private void CollectorDiffResultsControl(IGroup grp)
        {
            var diffResultsGroup = grp.AddGroupBox("Changes");
            // The group box is added even without text; during a load it shows "Loading...".
            if (!string.IsNullOrEmpty(SelectedDiffText))
            {
                diffResultsGroup.AddPanel()
                    .BorderWidth(0)
                    .Padding(0)
                    .Margin(2)
                    .AutoScroll(true, 300)
                    .AddLabel(SelectedDiffText);
            }
        }

        private void CollectCurrentVersion(IGroup spec, string applicationId)
        {
            // The label "Currently in model" is passed in the environmentName slot.
            CollectReadOnlyVersion(spec, applicationId, ServiceIcon, service.ServiceName, service.Version, "Currently in model");
        }

        private void CollectUpdateVersion(IGroup spec, ServiceEndpoint endpoint, Image serviceIcon)
        {
            // With no endpoints nothing is selected, so there is no version to show.
            if (endpoint == null)
            {
                return;
            }

            // An empty string fills the environmentName slot, so the new version shows no label.
            CollectReadOnlyVersion(spec, endpoint.ApplicationId, serviceIcon, endpoint.ServiceName, endpoint.Version, string.Empty);
        }

        private void CollectReadOnlyVersion(IGroup spec, string applicationId, Image serviceIcon, string serviceName, string serviceVersion, string environmentName)
        {
            var entityInfoTable = spec.AddPanel().BackColor(ColorScheme.Background.Light).Margin(0).Padding(0).AddTable().Margin(0, 0, 0, 6);
            var leftColumn = entityInfoTable.AddColumn(ColumnWidth.AutoExpand);

            // The environment type always comes from the modeled service, even when the row shows
            // an endpoint; the trailing four arguments are null.
            var serviceSummaryModel = new DataHubServiceSummaryModel(serviceName, serviceVersion, applicationId, serviceIcon, service.EnvironmentType, environmentName, null, null, null, null);

            leftColumn.AddUserControl(() => new DataHubServiceSummary(
                new DataHubServiceSummaryViewModel(popupManager, serviceSummaryModel, false, null, true), "DataHubServiceSummaryStyle"));
        }

        private static void CollectSwitchVersion(IGroup spec, Image serviceIcon, IEnumerable<ServiceEndpoint> endpoints, Func<ServiceEndpoint> getter, Action<ServiceEndpoint> setter)
        {
            var endpointDropdownPanel = spec.AddPanel().BackColor(ColorScheme.Background.Light).Margin(0).Padding(0);
            endpointDropdownPanel.AddUserControl(() => new ServiceEndpointDropDown(endpoints, getter, setter, serviceIcon))
                .Margin(0);
        }

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            // Captioned with the mode's group name and enabled only when an endpoint is selected.
            yield return new OkButton(switchSpecInfo.GroupName, SelectedServiceEndpoint != null, false, true, true);
            yield return new CancelButton("Cancel", true, false, true, false);
        }
        public override bool OnOKPressed()
        {
            // While loading, SelectedResult is the placeholder failure, so pressing OK shows
            // "Please wait until loading is done!" and returns false, which keeps the form open.
            if (SelectedResult.Failed)
            {
                Dialogs.Error(SelectedResult.ErrorMessage);
                return false;
            }

            (var serviceDetailsData, var odataMetadata, _) = SelectedResult.Value;

            // The service details are set before the contract is updated with the endpoint's id,
            // environment type and metadata.
            service.SetServiceDetails(serviceDetailsData);
            service.UpdateContractWithEndpoint(SelectedServiceEndpoint.EndpointId, SelectedServiceEndpoint.EnvironmentType, odataMetadata);

            return base.OnOKPressed();
        }
        private void SetSelectedEndpoint(ServiceEndpoint endpoint, IUIFrameworkForm form)
            => TaskUtil.FireAndForget(SetSelectedEndpointAsync(endpoint, form));

        private async Task SetSelectedEndpointAsync(ServiceEndpoint endpoint, IUIFrameworkForm form)
        {
            SelectedServiceEndpoint = endpoint;
            // The placeholder failure blocks OK until the real result replaces it.
            SelectedResult = Result.Failure<(DataHubServiceDetailsData, ODataMetadata, string)>("Please wait until loading is done!");
            SelectedDiffText = "Loading...";
            // A result is kept only if its endpoint is still the selected one when the load
            // finishes.
            var result = await composer.ComposeAsync(service, endpoint.CatalogUrl);
            if (SelectedServiceEndpoint != endpoint)
            {
                // For example, if a user selects A and then B, and A finishes last, A's result is
                // dropped here and B's load stays in charge.
                return;
            }
            SelectedResult = result;
            // Runs only for the selection that is still current.
            OnComplete(SelectedResult, form);
        }

        private void OnComplete(Result<(DataHubServiceDetailsData, ODataMetadata, string)> result, IUIFrameworkForm form)
        {
            // On success, the third tuple item becomes the diff text.
            if (result.Successful)
            {
                (_, _, SelectedDiffText) = result.Value;
            }
            else
            {
                // On failure, SelectedResult stays failed, so OK will show this error message.
                logger.ErrorException(result.ErrorMessage, result.Exception);
                SelectedDiffText = "Loading contract failed.";
            }

            // Rebuilds the form so the new diff text, selection and OK state are shown.
            form.RebuildContents();
        }

        private class ServiceEndpointDropDown : DataHubServiceDropDown
        {
            /// <summary>
            /// Keeps each endpoint beside its dropdown model, so the selection maps both ways by
            /// reference.
            /// </summary>
            private readonly List<(ServiceEndpoint Endpoint, DataHubServiceDropDownModel ViewModel)> endpointViewModelPairs;

            public ServiceEndpointDropDown([Zenranix.Common.NotNull] IEnumerable<ServiceEndpoint> endpoints, [Zenranix.Common.NotNull] Func<ServiceEndpoint> getter, [Zenranix.Common.NotNull] Action<ServiceEndpoint> setter, [Zenranix.Common.NotNull] Image serviceIcon)
            {
                endpointViewModelPairs = endpoints
                    .Select(endpoint => (endpoint, CreateViewModel(endpoint, serviceIcon)))
                    .ToList();

                DataStore = endpointViewModelPairs.Select(t => t.ViewModel);
                // The initial selection is set before the handler is attached, so it does not
                // start a second load.
                SelectedEndpoint = getter();

                // Each change of the selected value passes the mapped endpoint to the setter,
                // which starts a new load.
                SelectedValueChanged += (__, _) => setter(SelectedEndpoint);
            }

            private static DataHubServiceDropDownModel CreateViewModel(ServiceEndpoint endpoint, Image serviceIcon)
            {
                // For example, version "1.2" and environment "Test" give "1.2 • Test".
                var description = endpoint.Version + " • " + endpoint.EnvironmentName;
                return new DataHubServiceDropDownModel(endpoint.ServiceName, serviceIcon, description);
            }

            private ServiceEndpoint SelectedEndpoint
            {
                // If no model matches, the default tuple is returned and Endpoint is null.
                get => endpointViewModelPairs.SingleOrDefault(t => t.ViewModel == SelectedValue).Endpoint;
                // A null or unknown endpoint finds no pair, so SelectedValue becomes null.
                set => SelectedValue = endpointViewModelPairs.SingleOrDefault(t => t.Endpoint == value).ViewModel;
            }
        }
    }
}
