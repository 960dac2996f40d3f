/*
 * Creates entity sets for entity types, with or without a microflow; Supports tests a service and
 * microflow pair, and the Used methods list the entity and microflow ids a service uses.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	public interface IEntitySetFactory
	{
		bool Supports(PublishedODataService service, IMicroflow microflow);

		IEnumerable<EntityIdentifier> UsedEntityIds(PublishedODataService service);

		IEnumerable<MicroflowIdentifier> UsedMicroflowIds(PublishedODataService service);

		EntitySet Create(EntityType entityType);

		[SuppressMessage("ReSharper", "UnusedParameter.Global")]
		EntitySet Create(EntityType entityType, IMicroflow microflow);
	}
}
