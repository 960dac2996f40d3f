/*
 * View model for a consumed Kafka service in the data hub service display. Every constructor
 * argument except the broker service views passes straight to DataHubServiceViewModel. The only
 * added behaviour is UpdateConsumedService: it takes the first consumed service document, calls
 * DocumentUtil.Edit on it, then opens the broker version-switch dialog in Update mode.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.Integration.View;
using Zenranix.Modeler.Integration.View.DataHub;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;
using System.Linq;
using IDataHubDataManager = Zenranix.Modeler.DataHub.Catalog.IDataHubDataManager;
using IUrlOpener = Zenranix.Modeler.Controls.UrlOpeners.IUrlOpener;

namespace Zenranix.Modeler.DataBroker.View
{
    public class ConsumedKafkaServiceViewModel : DataHubServiceViewModel<ConsumedKafkaService>
    {
        private readonly IBrokerServiceViews brokerServiceViews;

        public ConsumedKafkaServiceViewModel(
            IProject project,
            IDataHubDataManager dataHubDataManager,
            IIconManager iconManager,
            IPopupManager popupManager,
            IUrlOpener urlOpener,
            IBrokerServiceViews brokerServiceViews,
            IEnumerable<IDataHubEntitySourceServiceHandler> entitySourceServiceHandlers,
            IModelerVersionProvider modelerVersionProvider,
            IMarketRestrictions marketRestrictions,
            DataHubServiceData serviceData,
            string showAllCaption,
            bool initiallyExpandEntityNodes,
            bool initiallySortAttributes,
            bool visualizeExcludedAttributes,
            bool initiallySortAssociations,
            bool useLocalNames) : base(
            project,
            dataHubDataManager,
            iconManager,
            popupManager,
            urlOpener,
            entitySourceServiceHandlers,
            modelerVersionProvider,
            marketRestrictions,
            serviceData,
            showAllCaption,
            initiallyExpandEntityNodes,
            initiallySortAttributes,
            visualizeExcludedAttributes,
            initiallySortAssociations,
            useLocalNames
            )
        {
            this.brokerServiceViews = brokerServiceViews;
        }

        protected override void UpdateConsumedService()
        {
            // Expects at least one consumed service document, since First throws
            // InvalidOperationException on an empty sequence. The as cast gives null when the
            // first document is not a ConsumedKafkaService.
            var consumedKafkaService = ConsumedServiceDocuments.First() as ConsumedKafkaService;
            DocumentUtil.Edit(consumedKafkaService);

            // Update mode makes the switch dialog load only the most recent endpoint for the
            // service's current endpoint id, not every endpoint of the service.
            brokerServiceViews.ShowSwitchDialog(
                    consumedKafkaService,
                    ContractSwitchType.Update
                );
        }
    }
}
