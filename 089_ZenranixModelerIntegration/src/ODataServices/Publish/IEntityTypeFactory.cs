/*
 * Makes entity types in a published service: from an entity id with no set, or from an entity or
 * microflow, returning type and entity set as a tuple.
 */
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	public interface IEntityTypeFactory
	{
		EntityType CreateWithoutEntitySet(PublishedODataService container, EntityIdentifier entityId);

		(EntityType entityType, EntitySet entitySet) Create(PublishedODataService container, IEntity entity);

		[SuppressMessage("ReSharper", "UnusedParameter.Global")]
		(EntityType entityType, EntitySet entitySet) Create(PublishedODataService container, IMicroflow microflow);
	}
}
