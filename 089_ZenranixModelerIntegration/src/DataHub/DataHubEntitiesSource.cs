/*
 * Imports Data Hub entities into a domain model through one of several pluggable service handlers.
 * FromProject picks a handler by the runtime type of the stored source document identifier and
 * hands the work straight to it. FromServiceAsync instead downloads the service details and parses
 * the OData metadata contract with its referenced includes. It then checks that the metadata
 * supports the source's remote id and picks a handler by the service's contract type. A failure at
 * any stage is returned as a failed Result.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Integration.DataHub
{
    public class DataHubEntitiesSource
    {
        private readonly EntitySourceInfo entitySourceInfo;
        private readonly IODataMetadataReader oDataMetadataReader;
        private readonly IEnumerable<IDataHubEntitySourceServiceHandler> serviceHandlers;
        private readonly IDataHubDataManager dataHubDataManager;

        public DataHubEntitiesSource(EntitySourceInfo entitySourceInfo, IODataMetadataReader oDataMetadataReader, IEnumerable<IDataHubEntitySourceServiceHandler> serviceHandlers, IDataHubDataManager dataHubDataManager)
        {
            this.entitySourceInfo = entitySourceInfo;
            this.oDataMetadataReader = oDataMetadataReader;
            this.serviceHandlers = serviceHandlers;
            this.dataHubDataManager = dataHubDataManager;
        }

        [CanBeNull]
        public INamedDocumentIdentifier SourceDocumentIdentifier => this.entitySourceInfo.SourceDocumentIdentifier;

        public Result FromProject(IDomainModel domainModel, Location dropLocation, IProgressInfo info)
        {
            // The first handler in enumeration order whose CanHandle accepts the type is used, so
            // handler order matters when more than one could match.
            var handler = this.serviceHandlers.FirstOrDefault(h => h.CanHandle(this.SourceDocumentIdentifier.GetType()));
            if (handler == null)
            {
                return Result.Failure("Unrecognized service identifier type: " + SourceDocumentIdentifier.GetType());
            }

            return handler.HandleFromProject(domainModel, dropLocation, this.entitySourceInfo, this.oDataMetadataReader, info);
        }

        public async Task<Result> FromServiceAsync(IDomainModel domainModel, Location dropLocation, IProgressInfo info)
        {
            info.ReportMessage("Getting service details…");
            // A missing ServiceDetailsUrl gives a null URL string, which is still passed to
            // GetServiceDetailsAsync.
            string detailsUrl = this.entitySourceInfo.ServiceDetailsUrl?.AbsoluteUri;
            Result<DataHubServiceDetailsData> detailsResult = await this.dataHubDataManager.GetServiceDetailsAsync(detailsUrl);
            if (detailsResult.Failed)
            {
                return detailsResult.WithoutValue();
            }

            DataHubServiceDetailsData serviceDetails = detailsResult.Value;
            if (serviceDetails == null)
            {
                return Result.Failure(ProblemDescriptions.CE0679__THERE_ARE_NO_DETAILS_FOR_THIS_SERVICE);
            }

            string metadataContract = serviceDetails.MetadataContract;
            // A null include list becomes an empty list, so reading references always receives a
            // list.
            List<string> includes = serviceDetails.MetadataContractIncludes?.ToList() ?? new List<string>();
            List<MetadataReference> metadataReferences = this.oDataMetadataReader.ReadReferences(metadataContract, includes).ToList();
            // References are resolved first because the metadata parser needs them together with
            // the contract and its hash.
            ODataMetadata metadata = this.oDataMetadataReader.Read(metadataContract, metadataReferences, serviceDetails.MetadataHash);

            // Support is checked before a handler is chosen, so an unsupported source fails
            // without any handler being consulted.
            Result isServiceSupportedResult = metadata.IsSupported(this.entitySourceInfo.RemoteId);
            if (isServiceSupportedResult.Failed)
            {
                return isServiceSupportedResult;
            }
                
            // Unlike FromProject, this selection uses the contract type reported in the service
            // details.
            var handler = this.serviceHandlers.FirstOrDefault(h => h.CanHandle(serviceDetails.ServiceContractType));
            if (handler == null)
            {
                return Result.Failure("Unrecognized contract type: " + serviceDetails.ServiceContractType);
            }

            return handler.Handle(domainModel, dropLocation, serviceDetails, this.entitySourceInfo, metadataContract, metadata, info);
        }
    }
}
