/*
 * Adapts a LegacyEntityPathConfig to IEntityPathConfig by forwarding both the association check
 * and the path check to EntityPathConfigUtil along with the wrapped legacy config.
 */
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Paths;

public class EntityPathConfigFromLegacy : IEntityPathConfig
{
	private readonly LegacyEntityPathConfig config;

	public EntityPathConfigFromLegacy(LegacyEntityPathConfig config)
	{
		this.config = config;
	}

	public Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
	{
		return EntityPathConfigUtil.IsValidAssociation(config, context, path, association);
	}

	public Result IsValidPath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
	{
		return EntityPathConfigUtil.IsValidEntityPath(config, context, enclosingEntity, entityPath);
	}
}
