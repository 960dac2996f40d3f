using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Antlr.Runtime;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;
using Exception = System.Exception;
using IToken = Antlr.Runtime.IToken;

namespace Zenranix.Modeler.Microflows.Expressions
{
	/// <summary>
	/// Type-checks a conditional expression; the result type comes from the two branches, and the
	/// condition must be Boolean.
	/// </summary>
	public class IfExpr : Expr
	{
		internal IfExpr(Expr condition, Expr thenExpr, Expr elseExpr)
		{
			Condition = condition;
			ThenExpr = thenExpr;
			ElseExpr = elseExpr;
		}

		[PublicAPI]
		public Expr Condition { get; }

		[PublicAPI]
		public Expr ThenExpr { get; }

		[PublicAPI]
		public Expr ElseExpr { get; }

		public override IEnumerable<Expr> GetChildren()
		{
			yield return Condition;
			yield return ThenExpr;
			yield return ElseExpr;
		}

		internal override void Postprocess(IMicroflowExpressionContext context)
		{
			// nothing to do
		}

		internal override void CollectIdentifiers(List<Identifier> identifiers)
		{
			// no identifiers
		}

		public override DataType Check(IMicroflowExpressionContext context, ErrorCollection errors)
		{
			// All three operands are checked before any early return, so errors from every branch
			// are collected in one pass.
			DataType conditionType = Condition.Check(context, errors);
			DataType thenType = ThenExpr.Check(context, errors);
			DataType elseType = ElseExpr.Check(context, errors);

			// An unknown operand has already reported its own error; returning Unknown here avoids
			// stacking further messages on it.
			if (conditionType.IsUnknown || thenType.IsUnknown || elseType.IsUnknown)
			{
				return DataType.Unknown;
			}

			if (!TypeChecker.CheckOperandType(errors, conditionType, Condition.Range, new[] { DataTypeKind.Boolean }))
			{
				return DataType.Unknown;
			}

			// Compatibility is accepted in either direction, so the branches below may still
			// differ in entity or numeric width.
			if (!TypeChecker.CheckCompatibleTypes(context, thenType, elseType, errors, Range))
			{
				return DataType.Unknown;
			}
			// Empty is the type of the literal empty, so the other branch decides the result.
			if (thenType.IsEmpty)
			{
				// If this is empty then the other type should be nullable, so return that
				return elseType;
			}
			if (elseType.IsEmpty)
			{
				return thenType;
			}
			if (thenType.Kind == DataTypeKind.Object)
			{
				// The object else type code needs to use a different method to test for generalisations
				// We also want to take into account that only one of the two could have a EntityName,
				// so we only test in the direction allowed by CheckCompatibleTypes
				IProject project = context.GetProject();
				// Entities are resolved rather than compared by id so that generalizations can be
				// walked.
				IEntity thenEntity = project.Resolve<IEntity>(thenType.EntityId);
				IEntity elseEntity = project.Resolve<IEntity>(elseType.EntityId);
				// If else is a generalization of then, the wider else type is returned; otherwise
				// then is returned, which covers the case where then generalizes else.
				return thenEntity != null && thenEntity.GeneralizationsIncludingSelf().Contains(elseEntity) ? elseType : thenType;
			}
			if (thenType.Kind == DataTypeKind.List)
			{
				// The names may be null, so still need to compare the entities:
				IProject project = context.GetProject();
				IEntity thenEntity = project.Resolve<IEntity>(thenType.EntityId);
				IEntity elseEntity = project.Resolve<IEntity>(elseType.EntityId);
				// Lists need the exact same entity, with no generalization allowed; two null
				// resolutions also count as equal.
				if (thenEntity != elseEntity) // same or both null
				{
					errors.LegacyAddError(string.Format("Incompatible expression types: {0}, {1}.", thenType, elseType), Range);
					return DataType.Unknown;
				}
				return thenType;
			}
			// Mixed numeric branches widen to the largest kind, for example Integer and Decimal
			// give Decimal.
			if ((thenType.IsNumeric))
			{
				return TypeChecker.GetLargestNumericType(new[] { thenType, elseType });
			}
			return thenType;
		}

		public override string ToString()
		{
			// Produces expression text in the if/else form.
			return string.Format("if({0}) {1} else {2}", Condition, ThenExpr, ElseExpr);
		}
	}
}
