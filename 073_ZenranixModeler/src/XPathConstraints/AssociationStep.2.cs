/*
 * Follows an association from the context entity within an XPath constraint, optionally into an
 * entity step and a predicate. Postprocess resolves the association and records the object type of
 * its far side, then hands the same context to the entity step. CheckForErrors checks, in order,
 * that associations are allowed, the association exists and is persistable, it is reachable, and
 * the target entity fits. It then checks that any predicate is a bare "reversed" call. Renaming
 * the association identifier rewrites the source token, so the expression text follows model
 * renames.
 */
using System.Collections.Generic;
using Antlr.Runtime;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
    public class AssociationStep : XPathStep
    {
        private readonly IToken associationToken;
        private readonly AssociationIdentifier associationId;
        private DataType myType;

        internal AssociationStep(IToken associationToken)
        {
            this.associationToken = associationToken;
            associationId = AssociationIdentifier.FromString(associationToken.Text);
            // Keeps the parsed text in step with the identifier: a rename updates the token that
            // the expression is printed from.
            associationId.Changed += delegate { this.associationToken.Text = associationId.ToString(); };
            EntityStep = null;
            Predicate = null;
            myType = DataType.Unknown;
        }

        public AssociationIdentifier AssociationId
        {
            get { return associationId; }
        }

        public EntityStep EntityStep { get; internal set; }

        internal bool IsVariableMember { get; set; }

        public XPathPredicate Predicate { get; internal set; }

        public override XPathStep NextStep
        {
            get { return EntityStep; }
        }

        /// <summary>
        /// Before Postprocess, or when resolution fails, this is Unknown unless an entity step
        /// supplies its own type.
        /// </summary>
        public override DataType Type => EntityStep?.Type ?? myType;

        public IAssociation Association { get; private set; }

        internal override void Postprocess(IXPathConstraintContext context)
        {
            // Resets the type first so a type from an earlier Postprocess cannot outlive an
            // association that no longer resolves.
            myType = DataType.Unknown;

            Association = FindAssociation(context, context.Entity);

            if (Association != null && context.Entity != null)
            {
                // With a "reversed" predicate on a self-reference this is the parent side;
                // otherwise it is the ordinary other side.
                IEntity otherSide = SelfReferenceAwareOtherSide(context.Entity, Association, IsReversed());

                if (otherSide != null)
                {
                    myType = DataType.Object(otherSide);
                }
            }

            // The entity step gets the outer context, because it resolves its own entity and
            // narrows the context itself.
            EntityStep?.Postprocess(context);
        }

        internal IAssociation FindAssociation(IHasContext context, [CanBeNull] IEntity contextEntity)
        {
            // The context entity may be null; the lookup is system-aware, so system associations
            // can also be found here.
            return IdentifierUtil.ResolveSystemAware(associationId, context, contextEntity);
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            // System association identifiers are left out, so only model associations are reported
            // for renaming and reference tracking.
            if (!associationId.IsSystemAssociationIdentifier())
            {
                identifiers.Add(associationId);
            }

            EntityStep?.CollectIdentifiers(identifiers);
        }

        internal override void CheckForErrors(IXPathConstraintContext context, ErrorCollection errors)
        {
            if (!context.AllowAssociations)
            {
                errors.AddError(ProblemDescriptions.CE6715__FOLLOWING_ASSOCIATIONS_NOT_ALLOWED_HERE, Range);
                // Returns early: when associations are forbidden, none of the later checks are
                // reported.
                return;
            }

            IAssociation association = FindAssociation(context, context.Entity);
            if (association == null)
            {
                errors.AddError(ProblemDescriptions.CE6709__UNKNOWN_ASSOCIATION(associationId.TypeAndName()), Range);
                return;
            }

            if (!association.Persistable)
            {
                errors.AddError(ProblemDescriptions.CE6716__ASSOCIATION_NOT_ALLOWED_XPATH_CONSTRAINT_BECAUSE_STARTS_ENTITY_NOT_PERSISTABLE(association.TypeAndName(false)), Range);
            }

            // Reachability is only checked when there is a context entity to start from.
            if (context.Entity != null)
            {
                bool reachable;
                // A variable member must own the association, and the association must be a
                // Reference. A normal step only needs the entity on either end.
                if (IsVariableMember)
                {
                    reachable = context.Entity.IsOwnerOf(association) && association.Type == AssociationType.Reference;
                }
                else
                {
                    reachable = context.Entity.IsParentOf(association) || context.Entity.IsChildOf(association);
                }

                if (!reachable)
                {
                    errors.AddError(ProblemDescriptions.CE6717__ASSOCIATION_NOT_REACHABLE_FROM_ENTITY(association.TypeAndName(false), context.Entity.TypeAndName()), Range);
                    // An unreachable association stops further checks, so entity-step and
                    // predicate errors are not piled on top.
                    return;
                }
            }

            if (EntityStep != null)
            {
                IEntity stepEntity = EntityStep.EntityId.Resolve(context);
                if (context.Entity != null && stepEntity != null)
                {
                    IEntity otherSide = SelfReferenceAwareOtherSide(context.Entity, association, IsReversed());
                    // The named entity may be the far side itself or any specialization of it;
                    // anything else cannot be reached through this association.
                    if (otherSide != null && !stepEntity.IsSpecializationOf(otherSide))
                    {
                        errors.AddError(ProblemDescriptions.CE6718__CANNOT_REACH_FROM_USING(stepEntity.TypeAndName(), context.Entity.TypeAndName(), association.TypeAndName()), Range);
                    }
                }
                EntityStep.CheckForErrors(context, errors);
            }

            if (Predicate != null)
            {
                // The only allowed predicate is a call to "reversed" with no arguments; any other
                // expression produces CE6721.
                if (Predicate.Expr is FunctionCallExpr)
                {
                    FunctionCallExpr func = (FunctionCallExpr)Predicate.Expr;
                    if (func.FunctionName == "reversed")
                    {
                        if (func.Arguments.Count > 0)
                        {
                            errors.AddError(ProblemDescriptions.CE6719__FUNCTION_REVERSED_TAKES_ARGUMENTS, func.Range);
                        }
                        else if (context.Entity != null && !CanBeReversed(context.Entity, association))
                        {
                            errors.AddError(ProblemDescriptions.CE6720__FUNCTION_REVERSED_ONLY_APPLIED_SELFREFERENCES, func.Range);
                        }
                    }
                    else
                    {
                        errors.AddError(ProblemDescriptions.CE6721__PREDICATE_ASSOCIATION_STEP_ONLY_CONTAIN_SINGLE_CALL_FUNCTION_REVERSED, Predicate.Range);
                    }

                }
                else
                {
                    errors.AddError(ProblemDescriptions.CE6721__PREDICATE_ASSOCIATION_STEP_ONLY_CONTAIN_SINGLE_CALL_FUNCTION_REVERSED, Predicate.Range);
                }

                // This is reported in addition to any predicate-shape error, because variable
                // members may not carry any predicate.
                if (IsVariableMember)
                {
                    errors.AddError(ProblemDescriptions.CE6722__ASSOCIATION_STEP_VARIABLE_CANNOT_HAVE_PREDICATE, Range);
                }
            }
        }

        /// <summary>
        /// When reversing along a self-reference in Core, the 'other side' of the startPoint remains the startpoint.
        /// Since this method explicitly asks for the 'other side', we will return the parent (elsewhere named Source) in case of due to reversed and a self-reference.
        /// </summary>
        /// <param name="startPoint">The entity you start at (mostly entity opening brackets)</param>
        /// <param name="association">The association from which you want to know the other side</param>
        /// <param name="reversed">Adjust for self-referencing and the function reversed</param>
        /// <returns></returns>
        [CanBeNull]
        private static IEntity SelfReferenceAwareOtherSide(IEntity startPoint, IAssociation association, bool reversed)
        {
            // On a self-reference, OtherSide would give back the start entity, so a reversed step
            // returns the parent instead.
            return CanBeReversed(startPoint, association) && reversed ? association.Parent : association.OtherSide(startPoint);
        }

        private static bool CanBeReversed(IEntity startPoint, IAssociation association)
        {
            // True only for a self-reference: the same entity sits on both ends of the
            // association.
            return startPoint.IsParentOf(association) && startPoint.IsChildOf(association);
        }

        private bool IsReversed()
        {
            // Looks only at the function name; the argument count is checked separately in
            // CheckForErrors.
            return Predicate != null && Predicate.Expr is FunctionCallExpr && ((FunctionCallExpr)Predicate.Expr).FunctionName == "reversed";
        }

    }
}
