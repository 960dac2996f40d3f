/*
 * Opens the catalog version-switch dialog for a consumed Kafka service. ShowSwitchDialog first
 * needs a successful sign-in. It then picks a catalog query by switch type: Update fetches only
 * the most recent endpoint for the service's current endpoint id and wraps it in a one-element
 * list, while any other type fetches all endpoints in order. The lookup is waited on synchronously
 * under a progress message, and failures are logged and shown to the user. On success the list
 * feeds a ConsumedKafkaServiceVersionSwitchSpec whose dialog is shown in a transaction on the
 * service.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Integration.SchemaDiffer;
using Zenranix.Modeler.Integration.View;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using ILogger = Zenranix.Modeler.Utility.Logging.ILogger;

namespace Zenranix.Modeler.DataBroker.View
{
    [Service]
    public class BrokerServiceViews :IBrokerServiceViews
    {
        private readonly ISignInManager signInManager;
        private readonly ILogger logger;
        private readonly IDialogs dialogs;
        private readonly ISchemaDiffer schemaDiffer;
        private readonly IPopupManager popupManager;
        private readonly IODataMetadataReader oDataMetadataReader;
        private readonly IDataHubDataManager dataHubDataManager;
        private readonly IIconManager iconManager;

        public BrokerServiceViews(IDataHubDataManager dataHubDataManager,
            IIconManager iconManager,
            IPopupManager popupManager,
            ISignInManager signInManager, IDialogs dialogs, ILogManager logManager, ISchemaDiffer schemaDiffer, IODataMetadataReader oDataMetadataReader)
        {
            logger = logManager.GetCurrentClassLogger();
            this.dataHubDataManager = dataHubDataManager;
            this.signInManager = signInManager;
            this.dialogs = dialogs;
            this.schemaDiffer = schemaDiffer;
            this.popupManager = popupManager;
            this.oDataMetadataReader = oDataMetadataReader;
            this.iconManager = iconManager;
        }

        public void ShowSwitchDialog(ConsumedKafkaService service, ContractSwitchType contractSwitchType)
        {

            // A declined or failed sign-in ends the call silently, with no catalog request and no
            // dialog.
            if (!signInManager.SignIn())
            {
                return;
            }

            // Both branches are shaped to Result<List<ServiceEndpoint>>, so the rest of the method
            // handles either query the same way. For Update the list holds exactly the one
            // endpoint that SingleToList wraps.
            Task<Result<List<ServiceEndpoint>>> endpointsTask =
                contractSwitchType == ContractSwitchType.Update
                    ? ResultOfTUtil.Then(dataHubDataManager.GetMostRecentServiceEndpointAsync(service.ApplicationId, service.ServiceName,
                        service.EndpointId), x => SingleToList(x))
                    : dataHubDataManager.GetAllEndpointsOrderedAsync(service.ApplicationId, service.ServiceName)
                        .Then<IOrderedEnumerable<ServiceEndpoint>, List<ServiceEndpoint>>(serviceEndpoints => serviceEndpoints.ToList());

            // Reading endpointsTask.Result blocks inside the progress call until the catalog task
            // completes, which keeps the method synchronous for its caller.
            var endpointResult = ProgressUtil.Do("Loading service information from catalog...", () => endpointsTask.Result);
        
            // On failure the error message is logged with its exception and also shown in an info
            // dialog, and the switch dialog is not opened.
            if (endpointResult.Failed)
            {
                logger.ErrorException(endpointResult.ErrorMessage, endpointResult.Exception);
                dialogs.Info(endpointResult.ErrorMessage);
                return;
            }

            new ConsumedKafkaServiceVersionSwitchSpec(
                service, endpointResult.Value, dataHubDataManager, oDataMetadataReader, iconManager, contractSwitchType, schemaDiffer, true, popupManager
                ).ShowEtoDialogInTransaction(service, "Change version");

        }

        /// <summary>
        /// Returns a List where a Result is declared, relying on an implicit conversion from the
        /// value to Result.
        /// </summary>
        private static Result<List<ServiceEndpoint>> SingleToList(ServiceEndpoint serviceEndpoint)
        {
            return new List<ServiceEndpoint>() { serviceEndpoint };
        }
    }
}
