/*
 * Checks that every known XPath function is supported by the entity it is applied to, adding a
 * CE5160 error when it is not. Each Visit returns the entity a subexpression refers to, and
 * Combine keeps the first non-null result among the children. A function call is checked against
 * the entity found among its arguments, or against the context entity if there is none.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
	public class RemoteEntitiesXPathFunctionChecker : ExprVisitor<IEntity>
	{
		private readonly IXPathConstraintContext context;

		private readonly ErrorCollection errors;

		public RemoteEntitiesXPathFunctionChecker(IXPathConstraintContext context, ErrorCollection errors)
		{
			this.context = context;
			this.errors = errors;
		}

		public override IEntity Visit(FunctionCallExpr functionCallExpr)
		{
			// A child result is used if there is one; otherwise the constraint's own entity is
			// used.
			IEntity entity = base.Visit(functionCallExpr) ?? context.Entity;
			if (context.Functions.ContainsKey(functionCallExpr.FunctionName))
			{
				// If no entity is known, the call counts as supported and no error is reported.
				Result result = entity?.Capabilities.SupportsXPathFunction(functionCallExpr.FunctionName) ?? Result.Success();
				if (result.Failed)
				{
					errors.AddError(ProblemDescriptions.CE5160__FUNCTION_FOR_ENTITY_IS_NOT_ALLOWED(functionCallExpr.FunctionName, entity?.ToString(), result.ErrorMessage), functionCallExpr.Range);
				}
			}
			// The call itself yields no entity, so it never counts as the entity for an enclosing
			// function.
			return null;
		}

		public override IEntity Visit(LocationPath locationPath)
		{
			// Without a context entity, no path is resolved and every path yields null.
			if (context.Entity == null)
			{
				return null;
			}
			XPathStep step = locationPath.Path;
			// A path that starts with an attribute step refers to the context entity itself.
			if (step is AttributeStep)
			{
				return context.Entity;
			}
			EntityIdentifier entityId = null;
			// The loop overwrites entityId at each EntityStep, so the last one wins: for steps
			// association, EntityA, association, EntityB, the result is EntityB.
			while (step != null)
			{
				if (step is EntityStep entityStep)
				{
					entityId = entityStep.EntityId;
				}
				step = step.NextStep;
			}
			if (entityId != null)
			{
				return IdentifierUtil.Resolve<IEntity>(entityId, context);
			}
			return base.Visit(locationPath);
		}

		public override IEntity Visit(VariableExpr variableExpr)
		{
			// Only object or list variables stand for an entity; any other variable type falls
			// back to the base visitor.
			if (!variableExpr.Type.IsObjectOrList)
			{
				return base.Visit(variableExpr);
			}
			return IdentifierUtil.Resolve<IEntity>(variableExpr.Type.EntityId, context);
		}

		protected override IEntity Combine(List<IEntity> results)
		{
			// Null results are skipped, so the first argument that names an entity decides the
			// result.
			return results.FirstOrDefault((IEntity entity) => entity != null);
		}
	}
}
