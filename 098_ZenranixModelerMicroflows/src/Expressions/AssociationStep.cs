/*
 * Represents one association hop in a microflow expression path, optionally followed by an entity
 * step. The constructor parses the token text into an identifier and writes it back to the token
 * whenever the identifier changes, so renames reach the expression text. Check resolves the
 * association from the context entity and confirms it can be traversed from that side. It then
 * derives a type: an id or id list when the path stops at the association, or the entity step's
 * type, turned into a list for reference sets. Postprocess only forwards to the entity step, and
 * CollectIdentifiers adds the association's own identifier before forwarding.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
public class AssociationStep : PathStep
{
    internal AssociationStep(ITextToken associationToken, [CanBeNull] EntityStep entityStep)
    {
        AssociationId = AssociationIdentifier.FromString(associationToken.Text);
        // Keeps the token text in step with the identifier, so renaming the association elsewhere
        // rewrites this expression.
        AssociationId.Changed += () => { associationToken.Text = AssociationId.ToString(); };
        EntityStep = entityStep;
    }

    public AssociationIdentifier AssociationId { get; }

    public EntityStep EntityStep { get; internal set; }

    internal override void Postprocess(IEntity entity)
    {
        EntityStep?.Postprocess(entity);
    }

    internal override void CollectIdentifiers(List<Identifier> identifiers)
    {
        // System associations are left out of the collected identifiers, but the nested entity
        // step is still visited.
        if (!AssociationId.IsSystemAssociationIdentifier())
            identifiers.Add(AssociationId);

        EntityStep?.CollectIdentifiers(identifiers);
    }

    internal override DataType Check(IMicroflowExpressionContext context, IEntity contextEntity, ErrorCollection errors)
    {
        var association = IdentifierUtil.ResolveSystemAware(AssociationId, context, contextEntity);
        if (association == null)
        {
            errors.AddError(ProblemDescriptions.CE6709__UNKNOWN_ASSOCIATION(Description.TypeAndName(AssociationId)), Range);
            return DataType.Unknown;
        }

        var otherSide = association.OtherSide(contextEntity);
        // Traversal needs the context entity to own the association (the true flag is passed as
        // is) and a resolvable other side; failing either reports CE6710.
        if (!contextEntity.IsOwnerOf(association, true) || otherSide == null)
        {
            errors.AddError(ProblemDescriptions.CE6710__CANNOT_TRAVERSE(Description.TypeAndName(AssociationId)), Range);
            return DataType.Unknown;
        }

        // A path that ends at the association yields only identifiers: a Reference gives a single
        // Id of the other side, and any other association type gives an IdList.
        if (EntityStep == null)
        {
            if (association.Type == AssociationType.Reference)
                return DataType.Id(otherSide);
            return DataType.IdList(otherSide);
        }

        // Going past the association into an entity step is a long path, which the context may
        // forbid.
        if (!context.AllowLongPaths)
        {
            errors.AddError(ProblemDescriptions.CE6800__RETRIEVING_OVER_ASSOCIATION_IS_NOT_ALLOWED_HERE, EntityStep.Range);
            return DataType.Unknown;
        }

        // If the named entity resolves, it must be a specialization of the association's other
        // side; if it does not resolve, these two checks are skipped and EntityStep.Check reports
        // the problem.
        var contextOverrideEntity = IdentifierUtil.Resolve(EntityStep.EntityId, context);
        if (contextOverrideEntity != null)
        {
            if (!contextOverrideEntity.IsSpecializationOf(otherSide))
            {
                errors.AddError(
                    ProblemDescriptions.CE6804__ASSOCIATION_DOES_NOT_LEAD_TO_ENTITY(
                        Description.TypeAndName(AssociationId, false), Description.TypeAndName(EntityStep.EntityId)),
                    EntityStep.Range);
                return DataType.Unknown;
            }

            // A member access after a reference set would act on a list, so it is rejected.
            if (EntityStep.Member != null && association.Type == AssociationType.ReferenceSet)
            {
                errors.AddError(ProblemDescriptions.CE6802__ACCESSING_MEMBER_OF_LIST_IS_NOT_ALLOWED, EntityStep.Range);
                return DataType.Unknown;
            }
        }

        var result = EntityStep.Check(context, contextEntity, errors);

        // Example: an object of entity X reached over a ReferenceSet becomes List(X), while over a
        // Reference it stays an object.
        if (result.IsObject && association.Type == AssociationType.ReferenceSet)
            result = DataType.List(result.EntityId);

        return result;
    }

    /// <summary>
    /// Renders as "Association/EntityStep", or just the association when no entity step follows.
    /// </summary>
    public override string ToString()
    {
        if (EntityStep != null)
            return $"{AssociationId}/{EntityStep}";

        return AssociationId.ToString();
    }
}
}
