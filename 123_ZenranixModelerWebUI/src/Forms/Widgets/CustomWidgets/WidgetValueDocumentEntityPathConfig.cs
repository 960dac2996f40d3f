/*
 * Checks entity paths chosen for a widget value. A path must end at an entity that specializes the
 * generalization given to the constructor. A path with no steps must also end at the enclosing
 * entity. IsSelectable runs IsValidPath with the stored widget value as context and that value's
 * enclosing entity.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets
{
    public class WidgetValueDocumentEntityPathConfig : IEntityPathConfig
    {
        private readonly WidgetValue value;
        private readonly EntityIdentifier generalizationId;

        public WidgetValueDocumentEntityPathConfig(WidgetValue value, EntityIdentifier generalizationId)
        {
            this.value = value;
            this.generalizationId = generalizationId;
        }

        /// <summary>
        /// Hands the check for each association step to EntityPathConfigUtil.CheckSingleObject, so
        /// this config adds no rule of its own for associations.
        /// </summary>
        public Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
        {
            return EntityPathConfigUtil.CheckSingleObject(context, path, association);
        }

        public Result IsValidPath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
        {
            // The end point is resolved before the step check, because both rules below test the
            // entity it resolves to.
            IEntity entity = IdentifierUtil.Resolve(entityPath.EndPointId, context);
            // For example, a path with no steps that ends at another entity fails here, even if
            // that entity specializes the generalization.
            if (!entityPath.HasSteps && entity != enclosingEntity)
            {
                return Result.Failure("Entity should be the same as the enclosing '{0}'.", Description.TypeAndName(enclosingEntity, true, true));
            }

            // The generalization is resolved relative to the end entity. CheckIsSpecialization
            // then gives the final Result.
            IEntity generalizationEntity = IdentifierUtil.Resolve(generalizationId, entity);
            return EntityPathConfigUtil.CheckIsSpecialization(entity, generalizationEntity);
        }

        /// <summary>
        /// Reduces the full check to a bool, so the failure message is dropped.
        /// </summary>
        public bool IsSelectable(EntityPath path)
        {
            Result result = IsValidPath(value, value.FindEnclosingEntity(), path);
            return result.Successful;
        }
    }
}
