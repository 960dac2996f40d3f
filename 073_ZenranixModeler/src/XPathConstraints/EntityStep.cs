/*
 * Represents an entity step in an XPath path. It carries predicates and either a following step or
 * a sub-expression, which ToString writes as "/(expr)". Postprocess and CheckForErrors both
 * resolve the entity and pass a context narrowed to it down to the predicates, the following step
 * and the sub-expression. The step's type is the following step's type, otherwise the
 * sub-expression's type, otherwise the entity's object type.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.XPathConstraints
{
  public class EntityStep : XPathStep
  {
    private DataType myType;

    internal EntityStep(ITextToken entityToken, List<XPathPredicate> predicates, [CanBeNull] XPathStep subStep)
    {
      EntityId = EntityIdentifier.FromString(entityToken.Text);
      EntityId.Changed += () => entityToken.Text = EntityId.ToString();
      Predicates = predicates;
      Step = subStep;
      // This is a provisional type until Postprocess runs. After that, Postprocess recomputes it
      // from the resolved context.
      myType = subStep != null ? subStep.Type : DataType.Object(EntityId);
    }

    internal EntityStep(ITextToken entityToken, List<XPathPredicate> predicates, [CanBeNull] Expr subExpr)
    {
      EntityId = EntityIdentifier.FromString(entityToken.Text);
      EntityId.Changed += () => entityToken.Text = EntityId.ToString();
      Predicates = predicates;
      SubExpr = subExpr;
    }

    public EntityIdentifier EntityId
    {
      get;
    }

    public List<XPathPredicate> Predicates
    {
      get;
    }

    public XPathStep Step
    {
      get;
    }

    public Expr SubExpr
    {
      get;
    }

    public override XPathStep NextStep
    {
      get { return Step; }
    }

    public override DataType Type
    {
      get { return myType; }
    }

    internal override void Postprocess(IXPathConstraintContext context)
    {
      IEntity thisEntity = EntityId.Resolve<IEntity>(context);
      // Predicates and children are evaluated relative to this entity, not the outer context
      // entity.
      var thisContext = context.WithEntity(thisEntity);
      foreach (var predicate in Predicates)
      {
        predicate.Postprocess(thisContext);
      }

      if (Step != null)
        Step.Postprocess(thisContext);

      if (SubExpr != null)
        SubExpr.Postprocess(thisContext);

      // The sub-expression is checked here only to learn its type, so its errors go to a throwaway
      // collection. CheckForErrors runs the check again and reports those errors.
      myType = Step != null ? Step.Type : SubExpr != null ? SubExpr.Check(thisContext, new ErrorCollection()) : DataType.Object(EntityId);
    }

    internal override void CollectIdentifiers(List<Identifier> identifiers)
    {
      identifiers.Add(EntityId);
      foreach (var predicate in Predicates)
        predicate.CollectIdentifiers(identifiers);

      if (Step != null)
        Step.CollectIdentifiers(identifiers);

      if (SubExpr != null)
        SubExpr.CollectIdentifiers(identifiers);
    }

    internal override void CheckForErrors(IXPathConstraintContext context, ErrorCollection errors)
    {
      IEntity thisEntity = EntityId.Resolve<IEntity>(context);
      // If the entity is unknown, checking stops here, and the predicates and children are not
      // checked, because they have no entity to resolve against.
      if (thisEntity == null)
      {
        errors.AddError(ProblemDescriptions.CE6714__UNKNOWN_ENTITY(EntityId.TypeAndName(true, true)), Range);
        return;
      }
      var thisContext = context.WithEntity(thisEntity);
      foreach (var predicate in Predicates)
        predicate.Check(thisContext, errors);

      if (Step != null)
        Step.CheckForErrors(thisContext, errors);

      if (SubExpr != null)
        SubExpr.Check(thisContext, errors);
    }

    public override string ToString()
    {
      string predicatesString = string.Join("", Predicates);
      string subExprString = SubExpr == null ? "" : $"/({SubExpr})";
      // NextStep is the following step, so the output becomes the entity's full name, then the
      // predicates, then any "/(expr)" and any "/step".
      string stepString = NextStep == null ? "" : "/" + NextStep?.ToString();
      return EntityId.FullName + predicatesString + subExprString + stepString;
    }
  }
}
