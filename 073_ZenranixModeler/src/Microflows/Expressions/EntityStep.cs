/*
 * Represents a path step that crosses an association and names the entity reached, optionally
 * followed by a further member step, written as association/entity/member. It also acts as its own
 * path context: GetContextEntity resolves the named entity so that the following step can be
 * checked against it. Postprocess and Check both pass the resolved entity on to Member, so a chain
 * of steps is handled recursively. Check allows the step only where long paths are permitted. It
 * then verifies, in order, that the association exists, that it can be traversed from the context
 * entity, and that the named entity specializes the entity on the other side.
 */
using Antlr.Runtime;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Expressions
{
    public class EntityStep : PathStep, IPathStepContext
    {
        internal EntityStep(IToken associationToken, IToken entityToken)
        {
            AssociationId = AssociationIdentifier.FromString(associationToken.Text);
            EntityId = EntityIdentifier.FromString(entityToken.Text);
            // On change, each token is rewritten with the identifier's full name, keeping the
            // expression text in step.
            AssociationId.Changed += () => associationToken.Text = AssociationId.FullName;
            EntityId.Changed += () => entityToken.Text = EntityId.FullName;
        }

        public EntityIdentifier EntityId { get; private set; }

        public AssociationIdentifier AssociationId { get; private set; }

        public PathStep Member { get; internal set; }

        public IEntity GetContextEntity(IMicroflowExpressionContext context)
        {
            return IdentifierUtil.Resolve<IEntity>(EntityId, context);
        }

        internal override void Postprocess(IEntity entity)
        {
            // Without an entity to start from or a following member, there is nothing to look up.
            if (entity == null || Member == null)
            {
                return;
            }
            // The entity is resolved relative to the entity passed in. If that fails, the member
            // is left unprocessed.
            var targetEntity = IdentifierUtil.Resolve<IEntity>(EntityId, entity);
            if (targetEntity != null)
            {
                Member.Postprocess(targetEntity);
            }
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            identifiers.Add(AssociationId);
            identifiers.Add(EntityId);
            Member?.CollectIdentifiers(identifiers);
        }

        internal override DataType Check(IMicroflowExpressionContext context, IEntity contextEntity, ErrorCollection errors)
        {
            if (!context.AllowLongPaths)
            {
                errors.AddError(ProblemDescriptions.CE6800__RETRIEVING_OVER_ASSOCIATION_IS_NOT_ALLOWED_HERE, Range);
                return DataType.Unknown;
            }
            var association = IdentifierUtil.ResolveSystemAware(AssociationId, context, contextEntity);
            if (association == null)
            {
                errors.AddError(ProblemDescriptions.CE6709__UNKNOWN_ASSOCIATION(AssociationId.TypeAndName()), Range);
                return DataType.Unknown;
            }
            var otherEntity = association.OtherSide(contextEntity);
            if (otherEntity == null)
            {
                errors.AddError(ProblemDescriptions.CE6710__CANNOT_TRAVERSE(AssociationId.TypeAndName()), Range);
                return DataType.Unknown;
            }
            var entity = IdentifierUtil.Resolve<IEntity>(EntityId, context);
            if (entity == null)
            {
                errors.AddError(ProblemDescriptions.CE0850__UNKNOWN_DESCRIPTION(EntityId.TypeAndName()), Range);
                return DataType.Unknown;
            }
            if (!entity.IsSpecializationOf(otherEntity))
            {
                errors.AddError(ProblemDescriptions.CE6804__ASSOCIATION_DOES_NOT_LEAD_TO_ENTITY(AssociationId.TypeAndName(), EntityId.TypeAndName()), Range);
                return DataType.Unknown;
            }
            // A reference leads to a single object of the named entity; any other association type
            // leads to a list of it.
            var contextType = association.Type == AssociationType.Reference
                                  ? DataType.Object(entity)
                                  : DataType.List(entity);
            if (Member == null)
            {
                return contextType;
            }
            // A further member can only follow a single object, so a list-valued step that has a
            // member is rejected.
            if (contextType.IsList)
            {
                errors.AddError(ProblemDescriptions.CE6802__ACCESSING_MEMBER_OF_LIST_IS_NOT_ALLOWED, Range);
                return DataType.Unknown;
            }
            return Member.Check(context, entity, errors);
        }

        public override string ToString()
        {
            return $"{AssociationId}/{EntityId}" + (Member != null ? "/" + Member : "");
        }
    }
}
