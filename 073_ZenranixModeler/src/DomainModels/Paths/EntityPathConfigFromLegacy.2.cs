/*
 * Adapts a LegacyEntityPathConfig to IEntityPathConfig by forwarding the association check and the
 * path check to the matching EntityPathConfigUtil methods, so legacy settings work wherever an
 * IEntityPathConfig is taken, such as Check and the tree builder.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Paths
{
	public class EntityPathConfigFromLegacy : IEntityPathConfig
	{
		private readonly LegacyEntityPathConfig config;

		public EntityPathConfigFromLegacy(LegacyEntityPathConfig config)
		{
			this.config = config;
		}

		public Result IsValidAssociation(Zenranix.Modeler.Projects.IHasContext context, EntityPath path, IAssociation association) {
			return EntityPathConfigUtil.IsValidAssociation(config, context, path, association);
		}

		public Result IsValidPath(Zenranix.Modeler.Projects.IHasContext context, IEntity enclosingEntity, EntityPath entityPath) {
			return EntityPathConfigUtil.IsValidEntityPath(config, context, enclosingEntity, entityPath);
		}
	}
}
