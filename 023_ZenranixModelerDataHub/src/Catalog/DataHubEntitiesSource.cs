/*
 * Picks a handler for an entity source and passes it the domain model, drop location, source info
 * and progress reporter. The source is either one already in the project or a service described in
 * the Data Hub. Handlers are tried in the order the sequence yields them, and the first whose
 * CanHandle accepts the key wins. FromProject keys on the runtime type of the source document
 * identifier. FromServiceAsync first fetches the service details and keys on their contract type.
 * When no handler matches, a failed Result is returned rather than an exception thrown.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.DataHub.Catalog
{
    public class DataHubEntitiesSource
    {
        private readonly EntitySourceInfo entitySourceInfo;
        private readonly System.Collections.Generic.IEnumerable<IDataHubEntitySourceServiceHandler> serviceHandlers;
        private readonly IDataHubDataManager dataHubDataManager;

        public DataHubEntitiesSource(EntitySourceInfo entitySourceInfo, System.Collections.Generic.IEnumerable<IDataHubEntitySourceServiceHandler> serviceHandlers, IDataHubDataManager dataHubDataManager)
        {
            this.entitySourceInfo = entitySourceInfo;
            this.serviceHandlers = serviceHandlers;
            this.dataHubDataManager = dataHubDataManager;
        }

        [CanBeNull]
        public INamedDocumentIdentifier SourceDocumentIdentifier => this.entitySourceInfo.SourceDocumentIdentifier;

        public Result FromProject(IDomainModel domainModel, Location dropLocation, IProgressInfo info)
        {
            // Relies on SourceDocumentIdentifier being set, because GetType is called on it and
            // its runtime type is the lookup key.
            var handler = this.serviceHandlers.FirstOrDefault(h => h.CanHandle(SourceDocumentIdentifier.GetType()));
            if (handler == null)
            {
                return Result.Failure($"Unrecognized service identifier type: {SourceDocumentIdentifier.GetType()}");
            }
            return handler.HandleFromProject(domainModel, dropLocation, this.entitySourceInfo, info);
        }

        public async System.Threading.Tasks.Task<Result> FromServiceAsync(IDomainModel domainModel, Location dropLocation, IProgressInfo info)
        {
            info.ReportMessage("Getting service details…");
            // When ServiceDetailsUrl is null, the null-conditional leaves imageUrl null, and that
            // null is passed on as is.
            var imageUrl = this.entitySourceInfo.ServiceDetailsUrl?.AbsoluteUri;
            var serviceDetailsResult = await this.dataHubDataManager.GetServiceDetailsAsync(imageUrl);

            if (serviceDetailsResult.Failed)
            {
                // Keeps the failure of the details request but drops its value, so the return type
                // matches the plain Result.
                return serviceDetailsResult.WithoutValue();
            }

            var serviceDetails = serviceDetailsResult.Value;
            if (serviceDetails == null)
            {
                return Result.Failure("There are no details for this service");
            }

            var handler = this.serviceHandlers.FirstOrDefault(h => h.CanHandle(serviceDetails.ServiceContractType));
            if (handler == null)
            {
                return Result.Failure("Unrecognized contract type: " + serviceDetails.ServiceContractType);
            }

            return handler.Handle(domainModel, dropLocation, serviceDetails, this.entitySourceInfo, info);
        }
    }
}
