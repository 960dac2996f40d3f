using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.DataHub.Catalog
{
	/// <summary>
	/// All implementations are registered; callers choose one by CanHandle on the contract type or
	/// identifier type.
	/// </summary>
	[RegisterAll]
	public interface IDataHubEntitySourceServiceHandler
	{
		/// <summary>
		/// Returns a list of supported type names by the handler. It is used for IsHandledServiceType function input.
		/// </summary>
		IList<string> SupportedContractTypes { get; }

		/// <summary>
		/// Returns true if the serviceContractType is amongst the supported contract types
		/// </summary>
		bool CanHandle([CanBeNull] string serviceContractType);

		/// <summary>
		/// Returns true if the serviceIdentifierType is a supported entity source type
		/// </summary>
		bool CanHandle(Type serviceIdentifierType);

		/// <summary>
		/// Handles the drop from the Data Hub to the modeler.
		/// </summary>
		Result Handle(IDomainModel domainModel, Location dropLocation, DataHubServiceDetailsData serviceDetails, EntitySourceInfo entitySourceInfo, IProgressInfo info);

		/// <summary>
		/// Gets for an already created and ingested EntitySourceDocument with all the needed info to be
		/// refreshable the service information, creates EntityTypes based on the schema.
		/// </summary>
		Result HandleFromProject(IDomainModel domainModel, Location dropLocation, EntitySourceInfo entitySourceInfo, IProgressInfo info);
	}
}
