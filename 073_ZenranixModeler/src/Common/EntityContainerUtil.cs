/*
 * Finds the entity a container refers to by resolving its EntityId in the container's project.
 */
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Common
{
	public static class EntityContainerUtil
	{
		public static IEntity GetEntity(this IEntityContainer container)
		{
			return container.GetProject().Resolve<IEntity>(container.EntityId);
		}
	}
}
