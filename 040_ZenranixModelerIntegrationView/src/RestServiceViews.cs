/*
 * Builds property descriptors and dialogs for published and consumed REST and OData services.
 * ShowConsumedODataVersionSwitchSpec signs in, fetches endpoints from the catalog behind a
 * progress message, and opens the version switch dialog in a transaction.
 * ShowConsumedODataServiceMetadataEditor updates the service name and then opens the metadata
 * dialog. Services are resolved from the DIContainer service locator at call time.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Integration.SchemaDiffer;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Undo;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Integration.View
{
    public static class RestServiceViews
    {
        public static object GetPublishedODataServiceCustomProperties(ViewParameters viewParameters)
        {
            // The key is "service" here, unlike the type-named keys used elsewhere, so callers
            // must pass the service under that name.
            var service = viewParameters.GetParameter<PublishedODataService>("service");
            return PropertiesControl.GetCustomTypeDescriptor(new PublishedODataServiceProperties(service), service);
        }

        /// <summary>
        /// Records catalog fetch failures in the version switch.
        /// </summary>
        private static readonly Utility.Logging.ILogger logger = LogManager.GetCurrentClassLogger();
        public static object GetPublishedRestServiceCustomProperties(ViewParameters viewParameters)
        {
            var publishedRestService = viewParameters.GetParameter<PublishedRestService>("PublishedRestService");
            return PropertiesControl.GetCustomTypeDescriptor(new PublishedRestServiceGridSpec(publishedRestService), publishedRestService);
        }

        public static void ShowConsumedODataVersionSwitchSpec(ConsumedODataService service, ContractSwitchType contractSwitchType)
        {
            // Wraps the single most recent endpoint in a list, so both branches yield the same
            // result type; the List converts implicitly to Result.
            Result<List<ServiceEndpoint>> SingleToList(ServiceEndpoint serviceEndpoint) => new List<ServiceEndpoint> { serviceEndpoint };

            var dataManager = DIContainer.ServiceLocator.Resolve<IDataHubDataManager>();
            var metadataReader = DIContainer.ServiceLocator.Resolve<IODataMetadataReader>();
            var iconManager = DIContainer.ServiceLocator.Resolve<IIconManager>();
            var dialogs = DIContainer.ServiceLocator.Resolve<IDialogs>();
            var schemaDiffer = DIContainer.ServiceLocator.Resolve<ISchemaDiffer>();
            var optionProvider = DIContainer.ServiceLocator.Resolve<IOptionProvider>();
            var signInManager = DIContainer.ServiceLocator.Resolve<ISignInManager>();
            var popupManager = DIContainer.ServiceLocator.Resolve<IPopupManager>();

            // Nothing is fetched or shown when sign-in does not succeed.
            if (!signInManager.SignIn())
            {
                return;
            }

            // UpToDate asks only for the most recent endpoint of the service's current EndpointId;
            // any other switch type loads all of the service's endpoints in order.
            var endpointsTask = contractSwitchType == ContractSwitchType.UpToDate
                ? ResultOfTUtil.Then(dataManager.GetMostRecentServiceEndpointAsync(service.ApplicationId, service.ServiceName, service.EndpointId), SingleToList)
                : ResultOfTUtil.Then(dataManager.GetAllEndpointsOrderedAsync(service.ApplicationId, service.ServiceName), ToListResult);

            // The request has already started; ProgressUtil.Do shows the message while waiting for
            // the task's Result.
            var fetchEndpoints = ProgressUtil.Do("Loading service information from catalog...", () => endpointsTask.Result);
            // On failure the error is logged with its exception and shown as an info message, and
            // no dialog opens.
            if (fetchEndpoints.Failed)
            {
                logger.ErrorException(fetchEndpoints.ErrorMessage, fetchEndpoints.Exception);
                dialogs.Info(fetchEndpoints.ErrorMessage);
                return;
            }

            // Diff results are shown only when ShowConsumedODataDiffResults is specified among the
            // options.
            var showDiffs = optionProvider.Options.IsOptionSpecified<ShowConsumedODataDiffResults>();

            // The dialog result is not used; the transaction is labelled "Change version".
            FormSpecUtil.ShowEtoDialogInTransaction(new ConsumedODataVersionSwitchSpec(service, fetchEndpoints.Value, dataManager, metadataReader, iconManager, contractSwitchType, schemaDiffer, showDiffs, popupManager), service, "Change version");
        }

        internal static Result<List<ServiceEndpoint>> ToListResult(IEnumerable<ServiceEndpoint> serviceEndpoints)
        {
            // Materializes the endpoints into a List, which converts implicitly to the Result
            // type.
            return serviceEndpoints.ToList();
        }

        public static ConsumedODataServiceMetadataSpec ShowConsumedODataServiceMetadataEditor(ConsumedODataService service)
        {
            var metadataReader = DIContainer.ServiceLocator.Resolve<IODataMetadataReader>();
            var progressDialog = DIContainer.ServiceLocator.Resolve<IProgressDialog>();
            var dialogs = DIContainer.ServiceLocator.Resolve<IDialogs>();
            var dialogManager = DIContainer.ServiceLocator.Resolve<IDialogManager>();
            var credentialsFactory = DIContainer.ServiceLocator.Resolve<IAskForCredentialsFactory>();

            // The service name is updated through UndoManager.JustDo before the spec reads the
            // service.
            UndoManager.JustDo(service, service.UpdateServiceName);
            var spec = new ConsumedODataServiceMetadataSpec(service, metadataReader, progressDialog, dialogs, dialogManager, credentialsFactory);
            // The Data Hub hint appears only when the dialog returns true; the spec is returned
            // either way.
            if (FormSpecUtil.ShowEtoDialogInTransaction(spec, service, "Edit metadata"))
            {
                dialogs.Info("Use the Data Hub pane (View > Data Hub) to add entities to the domain model");
            }
            return spec;
        }

        public static object ShowConsumedODataServiceProperties(ViewParameters viewParameters)
        {
            // The dev settings provider goes into the properties object alongside the service.
            var devSettingsProvider = DIContainer.ServiceLocator.Resolve<IDevSettingsProvider>();
            var consumedODataService = viewParameters.GetParameter<ConsumedODataService>("ConsumedODataService");
            return PropertiesControl.GetCustomTypeDescriptor(new ConsumedODataServiceProperties(consumedODataService, devSettingsProvider), consumedODataService);
        }
    }
}
