/*
 * Factory that lets the data hub service display use ConsumedKafkaServiceViewModel for Kafka
 * contracts. CanCreateViewModelFor decides whether this factory applies to a given service's data.
 * Create then builds the view model from the injected services, adding the per-call service data
 * and display options in the same order they arrive.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.View.DataHub;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;
using IDataHubDataManager = Zenranix.Modeler.DataHub.Catalog.IDataHubDataManager;
using IUrlOpener = Zenranix.Modeler.Controls.UrlOpeners.IUrlOpener;

namespace Zenranix.Modeler.DataBroker.View
{
    [Service]
    public class ConsumedKafkaServiceViewModelFactory : IDataHubServiceViewModelCustomFactory
    {
        private readonly IDataHubDataManager dataHubDataManager;
        private readonly IIconManager iconManager;
        private readonly IPopupManager popupManager;
        private readonly IUrlOpener urlOpener;
        private readonly IProjectManager projectManager;
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly IMarketRestrictions marketRestrictions;
        private readonly IEnumerable<IDataHubEntitySourceServiceHandler> entitySourceServiceHandlers;
        private readonly IBrokerServiceViews brokerServiceViews;

        public ConsumedKafkaServiceViewModelFactory(
            IDataHubDataManager dataHubDataManager,
            IIconManager iconManager,
            IPopupManager popupManager,
            IUrlOpener urlOpener,
            IBrokerServiceViews brokerServiceViews,
            IProjectManager projectManager,
            IModelerVersionProvider modelerVersionProvider,
            IMarketRestrictions marketRestrictions,
            IEnumerable<IDataHubEntitySourceServiceHandler> entitySourceServiceHandlers
            )
        {
            this.dataHubDataManager = dataHubDataManager;
            this.iconManager = iconManager;
            this.popupManager = popupManager;
            this.urlOpener = urlOpener;
            this.brokerServiceViews = brokerServiceViews;
            this.projectManager = projectManager;
            this.modelerVersionProvider = modelerVersionProvider;
            this.marketRestrictions = marketRestrictions;
            this.entitySourceServiceHandlers = entitySourceServiceHandlers;
        }
        /// <summary>
        /// Reads projectManager.Project at call time, so each view model is bound to the project
        /// open when it is created, not when the factory was built.
        /// </summary>
        public IDataHubServiceViewModel Create(DataHubServiceData serviceData, string showAllCaption, bool initiallyExpandEntityNodes, bool initiallySortAttributes, bool visualizeExcludedAttributes, bool initiallySortAssociations, bool useLocalNames)
        {
            return new ConsumedKafkaServiceViewModel(
                projectManager.Project,
                dataHubDataManager,
                iconManager,
                popupManager,
                urlOpener,
                brokerServiceViews,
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
                );
        }

        /// <summary>
        /// Matches when the contract type starts with "kafka" ignoring case, or when the identifier
        /// type is exactly ConsumedKafkaServiceIdentifier. For example, a contract type of
        /// "KafkaAvro" lowers to "kafkaavro" and matches. A null contract type makes the first test
        /// null, which == true turns into false, so then only the identifier type decides. Type
        /// equality is exact, so a subclass of the identifier type does not match.
        /// </summary>
        public bool CanCreateViewModelFor(DataHubServiceData serviceData)
        {
            return serviceData.ContractType?.ToLower().StartsWith("kafka") == true || serviceData.ServiceIdentifierType?.Equals(typeof(ConsumedKafkaServiceIdentifier)) == true;
        }
    }
}
