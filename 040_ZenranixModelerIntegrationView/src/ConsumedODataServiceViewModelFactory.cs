/*
 * Decides whether a DataHub service gets a consumed OData view model, and builds one.
 * CanCreateViewModelFor checks the service data and Create builds the view model. The injected
 * services are kept unchanged and passed into every view model that Create builds, together with
 * the current project and the caller's display flags. The class carries the [Service] attribute
 * and implements IDataHubServiceViewModelCustomFactory.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.Integration.View.DataHub;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;
using IUrlOpener = Zenranix.Modeler.Controls.UrlOpeners.IUrlOpener;

namespace Zenranix.Modeler.Integration.View
{
    [Service]
    public class ConsumedODataServiceViewModelFactory : IDataHubServiceViewModelCustomFactory
    {
        private readonly IDataHubDataManager dataHubDataManager;
        private readonly IIconManager iconManager;
        private readonly IPopupManager popupManager;
        private readonly IUrlOpener urlOpener;
        private readonly IProjectManager projectManager;
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly IMarketRestrictions marketRestrictions;
        /// <summary>
        /// Passed through as one sequence to each view model, so every view model sees the same set
        /// of entity source handlers.
        /// </summary>
        private readonly IEnumerable<IDataHubEntitySourceServiceHandler> entitySourceServiceHandlers;

        public ConsumedODataServiceViewModelFactory(IDataHubDataManager dataHubDataManager, IIconManager iconManager, IPopupManager popupManager,
            IUrlOpener urlOpener, IProjectManager projectManager, IModelerVersionProvider modelerVersionProvider, IMarketRestrictions marketRestrictions,
            IEnumerable<IDataHubEntitySourceServiceHandler> entitySourceServiceHandlers)
        {
            this.dataHubDataManager = dataHubDataManager;
            this.iconManager = iconManager;
            this.popupManager = popupManager;
            this.urlOpener = urlOpener;
            this.projectManager = projectManager;
            this.modelerVersionProvider = modelerVersionProvider;
            this.marketRestrictions = marketRestrictions;
            this.entitySourceServiceHandlers = entitySourceServiceHandlers;
        }

        /// <summary>
        /// projectManager.Project is read on each call, so every view model is bound to whichever
        /// project is current at that moment; the five display flags are forwarded as given.
        /// </summary>
        public IDataHubServiceViewModel Create(DataHubServiceData serviceData, string showAllCaption,
            bool initiallyExpandEntityNodes, bool initiallySortAttributes, bool visualizeExcludedAttributes, bool initiallySortAssociations, bool useLocalNames)
        {
            return new ConsumedODataServiceViewModel(projectManager.Project, dataHubDataManager, iconManager, popupManager, urlOpener, entitySourceServiceHandlers,
                modelerVersionProvider, marketRestrictions, serviceData, showAllCaption,
                initiallyExpandEntityNodes, initiallySortAttributes, visualizeExcludedAttributes, initiallySortAssociations, useLocalNames);
        }

        public bool CanCreateViewModelFor(DataHubServiceData serviceData)
        {
            // The contract type matches case-insensitively by prefix, so "OData3" becomes "odata3"
            // and matches. A null ContractType yields null, and "== true" turns that into false.
            var isOdataContractData = serviceData.ContractType?.ToLower().StartsWith("odata") == true;
            // This is the fallback for data without an OData contract type. Type.Equals needs
            // exactly ConsumedODataServiceIdentifier, so a subclass does not match, and a null
            // identifier type gives false.
            return isOdataContractData || serviceData.ServiceIdentifierType?.Equals(typeof(ConsumedODataServiceIdentifier)) == true;
        }
    }
}
