/*
 * Abstract path configuration that accepts a path only if it has at least one step. Subclasses
 * supply only the association check.
 */
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Paths
{
    [OldStyle("Weg ermee!")]
    public abstract class RequiresStepsConfig : IEntityPathConfig
    {
        public abstract Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association);

        public virtual Result IsValidPath(IHasContext context, IEntity enclosingEntity,
            EntityPath entityPath)
        {
            return EntityPathConfigUtil.CheckRequireSteps(entityPath);
        }
    }
}
