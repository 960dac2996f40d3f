/*
 * Represents one association step in a member path of a microflow expression. It reads the
 * association name from a parser token and keeps that token's text in step with later changes to
 * the identifier. During checking it resolves the association against the current entity: a
 * reference association yields an Id of the entity on the other side, and any other type yields an
 * IdList of it. If the association cannot be resolved or traversed, Check adds an error and yields
 * Unknown.
 */
using Antlr.Runtime;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows.Expressions
{
    public class AssociationStep : PathStep
    {
        internal AssociationStep(IToken associationToken)
        {
            AssociationId = AssociationIdentifier.FromString(associationToken.Text);
            // When the identifier reports a change, the token text is rewritten so the serialized
            // expression carries the new name.
            AssociationId.Changed += () => associationToken.Text = ToString();
        }

        public AssociationIdentifier AssociationId { get; private set; }

        internal override void Postprocess(IEntity entity)
        {
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            // System associations are not added to the collected identifiers.
            if (!AssociationId.IsSystemAssociationIdentifier())
            {
                identifiers.Add(AssociationId);
            }
        }

        internal override DataType Check(IMicroflowExpressionContext context, IEntity contextEntity, ErrorCollection errors)
        {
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
            return association.Type == AssociationType.Reference ? DataType.Id(otherEntity) : DataType.IdList(otherEntity);
        }

        public override string ToString()
        {
            return AssociationId.ToString();
        }
    }
}
