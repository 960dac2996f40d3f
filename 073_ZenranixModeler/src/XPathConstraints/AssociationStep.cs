/*
 * Represents one association hop in an XPath path, optionally followed by an entity step and
 * optionally carrying a [reversed()] predicate. Postprocess resolves the association against the
 * context entity, records the entity type on the far side, and then postprocesses the following
 * entity step. CheckForErrors validates the association in order: that it exists, that it is
 * persistable, that it is reachable from the context entity, the navigation direction, the target
 * entity, and the predicate. Type and Association hold meaningful values only after Postprocess
 * has run for the current context.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;
using System.Collections.Generic;

namespace Zenranix.Modeler.XPathConstraints
{
  public class AssociationStep : XPathStep
  {
    private readonly AssociationIdentifier associationId;
    private DataType myType;

    internal AssociationStep(ITextToken associationToken, [CanBeNull] XPathPredicate predicate, EntityStep entityStep)
    {
      associationId = AssociationIdentifier.FromString(associationToken.Text);
      // Renaming the association through its identifier writes the new text back into the source
      // token, so the constraint text follows the rename.
      associationId.Changed += () => associationToken.Text = associationId.ToString();
      EntityStep = entityStep;
      Predicate = predicate;
      myType = DataType.Unknown;
    }

    public AssociationIdentifier AssociationId
    {
      get { return associationId; }
    }

    public EntityStep EntityStep
    {
      get; internal set;
    }

    internal bool IsVariableMember
    {
      get; set;
    }

    public XPathPredicate Predicate
    {
      get; internal set;
    }

    public override XPathStep NextStep
    {
      get { return EntityStep; }
    }

    public override DataType Type
    {
      // When an entity step follows, that step's type wins, because it may name a specialization
      // or continue the path. Otherwise the type is the far-side object type computed in
      // Postprocess.
      get { return EntityStep?.Type ?? myType; }
    }

    public IAssociation Association
    {
      get; private set;
    }

    internal override void Postprocess(IXPathConstraintContext context)
    {
      // The type is reset first so that a type from an earlier pass does not survive when the
      // association or entity no longer resolves.
      myType = DataType.Unknown;
      Association = FindAssociation(context, context.Entity);
      if (Association != null && context.Entity != null)
      {
        IEntity otherSide = SelfReferenceAwareOtherSide(context.Entity, Association, IsReversed());
        if (otherSide != null)
          myType = DataType.Object(otherSide);
      }
      if (EntityStep != null)
        EntityStep.Postprocess(context);
    }

    internal IAssociation FindAssociation(IHasContext context, IEntity contextEntity)
    {
      return associationId.ResolveSystemAware(context, contextEntity);
    }

    internal override void CollectIdentifiers(List<Identifier> identifiers)
    {
      // Identifiers of system associations are skipped; only the other association identifiers,
      // plus those from the following entity step, are collected.
      if (!associationId.IsSystemAssociationIdentifier())
        identifiers.Add(associationId);

      if (EntityStep != null)
        EntityStep.CollectIdentifiers(identifiers);
    }

    internal override void CheckForErrors(IXPathConstraintContext context, ErrorCollection errors)
    {
      IAssociation association = FindAssociation(context, context.Entity);
      if (association == null)
      {
        errors.AddError(ProblemDescriptions.CE6709__UNKNOWN_ASSOCIATION(associationId.TypeAndName(true, true)), Range);
        return;
      }

      if (!association.Persistable)
        errors.AddError(ProblemDescriptions.CE6716__ASSOCIATION_NOT_ALLOWED_XPATH_CONSTRAINT_BECAUSE_STARTS_ENTITY_NOT_PERSISTABLE(association.TypeAndName(false, true)), Range);

      if (context.Entity != null)
      {
        bool valid;
        // A step on a variable is valid only if the context entity owns the association and the
        // association is of Reference type. A normal step may start from either the parent side or
        // the child side.
        if (IsVariableMember)
          valid = context.Entity.IsOwnerOf(association, true) && association.Type == AssociationType.Reference;
        else
          valid = (context.Entity.IsParentOf(association, true) || context.Entity.IsChildOf(association, true));

        if (!valid)
        {
          errors.AddError(ProblemDescriptions.CE6717__ASSOCIATION_NOT_REACHABLE_FROM_ENTITY(association.TypeAndName(false, true), context.Entity.TypeAndName(true, true)), Range);
          return;
        }
        // Associations navigable only from parent to child reject traversal that starts on the
        // child side, and they also reject reversed(), because reversing goes toward the parent.
        if (association.Capabilities.Navigability == Navigability.ParentToChild)
        {
          if (IsReversed() || !context.Entity.IsParentOf(association, true))
          {
            errors.AddError(ProblemDescriptions.CE6729__DIRECTION_OF_TRAVERSAL_NOT_SUPPORTED(association.TypeAndName(false, true)), Range);
            return;
          }
        }
      }
      if (EntityStep != null)
      {
        IEntity targetEntity = EntityStep.EntityId.Resolve<IEntity>(context);

        if (context.Entity != null && targetEntity != null)
        {
          // The target entity may be the far-side entity or one of its specializations. Any other
          // entity is reported as unreachable through this association.
          IEntity otherSide = SelfReferenceAwareOtherSide(context.Entity, association, IsReversed());

          if (otherSide != null && !targetEntity.IsSpecializationOf(otherSide))
            errors.AddError(ProblemDescriptions.CE6718__CANNOT_REACH_FROM_USING(targetEntity.TypeAndName(true, true), context.Entity.TypeAndName(true, true), association.TypeAndName(true, true)), Range);
        }
        EntityStep.CheckForErrors(context, errors);
      }
      if (Predicate != null)
      {
        // The only predicate allowed is a bare reversed() call. Any other expression, a call to
        // another function, or reversed with arguments is reported.
        if (Predicate.Expr is FunctionCallExpr)
        {
          var fce = (FunctionCallExpr)Predicate.Expr;
          if (fce.FunctionName == "reversed")
          {
            if (fce.Arguments.Count > 0)
              errors.AddError(ProblemDescriptions.CE6719__FUNCTION_REVERSED_TAKES_ARGUMENTS, fce.Range);
            else
            {
              // reversed() is meaningful only when the context entity sits on both ends of the
              // association, that is, for a self-reference.
              if (context.Entity != null && !CanBeReversed(context.Entity, association))
                errors.AddError(ProblemDescriptions.CE6720__FUNCTION_REVERSED_ONLY_APPLIED_SELFREFERENCES, fce.Range);
            }
          }
          else
            errors.AddError(ProblemDescriptions.CE6721__PREDICATE_ASSOCIATION_STEP_ONLY_CONTAIN_SINGLE_CALL_FUNCTION_REVERSED, Predicate.Range);
        }
        else
          errors.AddError(ProblemDescriptions.CE6721__PREDICATE_ASSOCIATION_STEP_ONLY_CONTAIN_SINGLE_CALL_FUNCTION_REVERSED, Predicate.Range);

        // This is reported in addition to any predicate error above, because a step on a variable
        // may not carry any predicate at all.
        if (IsVariableMember)
          errors.AddError(ProblemDescriptions.CE6722__ASSOCIATION_STEP_VARIABLE_CANNOT_HAVE_PREDICATE, Range);
      }
    }

    [CanBeNull]
    private static IEntity SelfReferenceAwareOtherSide(IEntity startPoint, IAssociation association, bool reversed)
    {
      // For a self-reference, reversed() selects the parent end. In every other case, including a
      // self-reference without reversed(), the association's OtherSide decides.
      if (CanBeReversed(startPoint, association) && reversed)
        return association.Parent;
      else
        return association.OtherSide(startPoint);
    }
    private static bool CanBeReversed(IEntity startPoint, IAssociation association)
    {
      return startPoint.IsParentOf(association, true) && startPoint.IsChildOf(association, true);
    }

    public bool IsReversed()
    {
      // Only the function name is compared, so a reversed call with arguments still counts as
      // reversed here, even though CheckForErrors reports it.
      return Predicate != null && Predicate.Expr is FunctionCallExpr && ((FunctionCallExpr)Predicate.Expr).FunctionName == "reversed";
    }

    public override string ToString()
    {
      // The output is the full association name, then the predicate text, then "/" and the entity
      // step when one follows.
      return associationId.FullName + (Predicate == null ? "" : Predicate.ToString()) + (EntityStep == null ? "" : ("/" + EntityStep?.ToString()));
    }
  }
}
