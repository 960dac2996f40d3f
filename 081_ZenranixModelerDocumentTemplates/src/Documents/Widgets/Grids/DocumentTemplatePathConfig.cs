/*
 * Sets the path rules a document template grid applies to its entity path. Every association is
 * accepted. A path gets the persistability check only when it has more than one step and walking
 * it from the enclosing entity meets a reverse step. ContainsReversePaths does that walk, moving
 * from entity to entity across each step's association.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids
{
    internal class DocumentTemplatePathConfig : IEntityPathConfig
    {
        public virtual Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
        {
            return Result.Success();
        }

        public virtual Result IsValidPath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
        {
            IEntity entityContext = enclosingEntity;
            bool containsReversePaths = ContainsReversePaths(context, entityPath, entityContext);

            // Single-step paths, and paths with no reverse step, pass without the persistability
            // check.
            return Result.CheckIf(containsReversePaths && entityPath.Steps.Count > 1, () => {
                return EntityPathConfigUtil.CheckPersistability(context, enclosingEntity, entityPath, true);
            });
        }

        /// <summary>
        /// A step counts as reverse when the association's other side is null, or when the
        /// association has the default owner and the entity just reached owns it. The walk stops at
        /// the first such step.
        /// </summary>
        public static bool ContainsReversePaths(IHasContext context, EntityPath entityPath, IEntity currentEntity)
        {
            bool foundReverp = false;

            foreach (EntityPathStep step in entityPath.Steps)
            {
                IAssociation assoc = step.AssociationId.ResolveSystemAware(context, currentEntity);
                IEntity otherSide = assoc.OtherSide(currentEntity);
                currentEntity = otherSide;
                if (otherSide == null || (assoc.Owner == AssociationOwner.Default && otherSide.IsOwnerOf(assoc)))
                {
                    foundReverp = true;
                    break;
                }
            }

            return foundReverp;
        }
    }
}
