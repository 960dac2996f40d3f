/*
 * Contract for handlers that add entity sources to a domain model at a drop location, each
 * declaring the service contract types it supports. Callers can pick a handler with either
 * CanHandle overload, by contract-type string or by identifier type. Handle takes service details
 * and metadata that were already fetched and parsed, while HandleFromProject reads metadata
 * through a reader instead; both return a Result and report progress.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.AppServices;
using Zenranix.Modeler.Integration.DataContract;
using Zenranix.Modeler.Integration.DataContract.Exceptions;
using Zenranix.Modeler.Integration.DataContract.ServiceContracts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Integration.DataHub
{
	[RegisterAll]
	public interface IDataHubEntitySourceServiceHandler
	{
		IList<string> SupportedContractTypes { get; }
		/// <summary>
		/// The contract type may be null, so implementations must accept null here.
		/// </summary>
		bool CanHandle([CanBeNull] string serviceContractType);
		bool CanHandle(Type serviceIdentifierType);

		Result Handle(IDomainModel domainModel, Location dropLocation, DataHubServiceDetailsData serviceDetails, EntitySourceInfo entitySourceInfo, string metadataContent, ODataMetadata parsedMetadata, IProgressInfo info);
		Result HandleFromProject(IDomainModel domainModel, Location dropLocation, EntitySourceInfo entitySourceInfo, IODataMetadataReader oDataMetadataReader, IProgressInfo info);
	}
}
