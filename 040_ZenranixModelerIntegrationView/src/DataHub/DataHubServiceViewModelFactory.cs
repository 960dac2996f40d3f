/*
 * Chooses how to build the view model for one Data Hub service. The first registered custom
 * factory that accepts the service data builds it. Otherwise a default view model over remote
 * entity source documents is built from the injected services. Every display flag is passed
 * through unchanged in both cases, so callers get the same options whichever path is taken.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;
using System.Collections.Generic;
using System.Linq;
using IUrlOpener = Zenranix.Modeler.Controls.UrlOpeners.IUrlOpener;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    [Service]
    public class DataHubServiceViewModelFactory : IDataHubServiceViewModelFactory
    {
        private readonly IDataHubDataManager dataHubDataManager;
        private readonly IIconManager iconManager;
        private readonly IPopupManager popupManager;
        private readonly IUrlOpener urlOpener;
        private readonly IProjectManager projectManager;
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly IMarketRestrictions marketRestrictions;
        /// <summary>
        /// Passed only to the default view model; custom factories rely on their own dependencies.
        /// </summary>
        private readonly IEnumerable<IDataHubEntitySourceServiceHandler> entitySourceServiceHandlers;
        /// <summary>
        /// Checked in enumeration order, so when several accept the same service data, the earliest
        /// registered one wins.
        /// </summary>
        private readonly IEnumerable<IDataHubServiceViewModelCustomFactory> serviceImplementationViewModelFactories;

        public DataHubServiceViewModelFactory(IDataHubDataManager dataHubDataManager, IIconManager iconManager
            , IPopupManager popupManager, IUrlOpener urlOpener, IProjectManager projectManager, IModelerVersionProvider modelerVersionProvider
            , IMarketRestrictions marketRestrictions
            , IEnumerable<IDataHubEntitySourceServiceHandler> entitySourceServiceHandlers
            , IEnumerable<IDataHubServiceViewModelCustomFactory> serviceImplementationViewModelFactories)
        {
            this.dataHubDataManager = dataHubDataManager;
            this.iconManager = iconManager;
            this.popupManager = popupManager;
            this.urlOpener = urlOpener;
            this.projectManager = projectManager;
            this.modelerVersionProvider = modelerVersionProvider;
            this.marketRestrictions = marketRestrictions;
            this.entitySourceServiceHandlers = entitySourceServiceHandlers;
            this.serviceImplementationViewModelFactories = serviceImplementationViewModelFactories;
        }

        public IDataHubServiceViewModel Create(DataHubServiceData serviceData, string showAllCaption, bool initiallyExpandEntityNodes,
            bool initiallySortAttributes, bool visualizeExcludedAttributes, bool initiallySortAssociations, bool useLocalNames)
        {
            // Stops at the first factory that accepts the data; later factories are not queried.
            var serviceViewModelFactory = serviceImplementationViewModelFactories.FirstOrDefault(vmf => vmf.CanCreateViewModelFor(serviceData));

            if (serviceViewModelFactory == null)
            {
                // The current project is read at creation time, so the view model is tied to the
                // project open at that moment.
                return new DataHubServiceViewModel<RemoteEntitySourceDocument>(projectManager.Project, dataHubDataManager, iconManager, popupManager, urlOpener,
                    entitySourceServiceHandlers, modelerVersionProvider, marketRestrictions, serviceData, showAllCaption,
                    initiallyExpandEntityNodes, initiallySortAttributes, visualizeExcludedAttributes, initiallySortAssociations, useLocalNames);
            }

            return serviceViewModelFactory.Create(serviceData, showAllCaption, initiallyExpandEntityNodes,
                initiallySortAttributes, visualizeExcludedAttributes, initiallySortAssociations, useLocalNames);
        }
    }
}
