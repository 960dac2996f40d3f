/*
 * Base for configs whose paths must contain at least one step; subclasses supply the association
 * rule, and the path rule defaults to CheckRequireSteps but can be overridden.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Paths
{
	[OldStyle("Weg ermee!")]
	public abstract class RequiresStepsConfig : IEntityPathConfig
	{
		public abstract Result IsValidAssociation(Zenranix.Modeler.Projects.IHasContext context, EntityPath path, IAssociation association);

		public virtual Result IsValidPath(Zenranix.Modeler.Projects.IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
		{
			return EntityPathConfigUtil.CheckRequireSteps(entityPath);
		}
	}
}
