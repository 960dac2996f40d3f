/*
 * Checks the entity paths and associations a data source may use. A path is valid when
 * EntityPathConfigUtil.CheckPersistability accepts it. An association is valid only as the first
 * and sole step. It must also have an existing other side, be a reference with default ownership
 * owned by that other entity, and pass the one-way navigability check.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources
{
    public class DataSourceEntityPathConfig : IEntityPathConfig
    {
        public Result IsValidPath(
            IHasContext context,
            IEntity enclosingEntity,
            EntityPath entityPath)
        {
            return
                EntityPathConfigUtil.CheckPersistability(context, enclosingEntity, entityPath, true);
        }

        public Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
        {
            // Any path that already has a step fails at once, so at most one association can be
            // followed from the start entity.
            if (path.HasSteps)
            {
                return Result.Failure("Following multiple associations is not allowed for this data source.");
            }
            var entity = path.EndPointId.Resolve(context);
            var otherEntity = association.OtherSide(entity);
            // Checked before the combined test below, because that test dereferences otherEntity.
            if (otherEntity == null)
            {
                return Result.Failure("Other side of association '{0}' does not exist.", association.Identifier);
            }

            // All three conditions must hold for the reference test to succeed, and its result is
            // then combined with the navigability result through And. Either part can fail the
            // whole check.
            return Result
                .Conditional(
                    association.Type == AssociationType.Reference &&
                    association.Owner == AssociationOwner.Default &&
                    otherEntity.IsOwnerOf(association),
                    Localizations.I18n(
                        "The association should be a reference that starts in {0}.",
                        otherEntity.Identifier))
                .And(Zenranix.Modeler.WebUI.Util.AssociationUtil.IsValidOneWayNavigability(association, entity, otherEntity));
        }
    }
}
