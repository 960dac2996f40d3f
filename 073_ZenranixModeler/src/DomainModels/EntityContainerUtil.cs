using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.DomainModels
{
	public static class EntityContainerUtil
	{
		/// <summary>
		/// Resolves the container's EntityId to an entity through the container's project.
		/// </summary>
		public static IEntity GetEntity(this IEntityContainer container)
		{
			return container.GetProject().Resolve<IEntity>(container.EntityId);
		}
	}
}
