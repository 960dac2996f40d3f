/*
 * Abstract base for query expression nodes, declaring the five passes each expression implements:
 * type computation, scope resolution, identifier collection, error checking, and column collection
 * with an aggregate flag. It also supplies shared type checks that subclasses call from
 * CheckForErrors. One family matches a type's kind against a list of allowed kinds, another asks
 * whether a type can be used as a given DataType, and a third tests two expressions for
 * compatibility in either direction. Each reporting overload adds an error at the expression's
 * range when its boolean counterpart fails.
 */
using System.Collections.Generic;
using System.Linq;
using Antlr.Runtime;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
	public abstract class Expr : OqlAstNode
	{
		internal abstract DataType GetExprType(IHasContext context);

		internal abstract void PostProcess(OqlQueryContext context, OqlScope scope);

		internal abstract void CollectIdentifiers(List<Identifier> identifiers);

		internal abstract void CheckForErrors(IHasContext context, ErrorCollection errors);

		internal abstract void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate);

		internal static void CheckType(IHasContext context, ErrorCollection errors, Expr expr, params DataTypeKind[] expectedTypes)
		{
			if(!CheckType(context, expr, expectedTypes))
			{
				// With kinds String and Integer the message reads 'Expression must be of type
				// String or Integer.'
				errors.LegacyAddError(string.Format("Expression must be of type {0}.", string.Join(" or ", expectedTypes)), expr.Range);
			}
		}

		[Pure]
		internal static bool CheckType(IHasContext context, Expr expr, params DataTypeKind[] expectedTypes)
		{
			DataType type = expr.GetExprType(context);
			// An Unknown type passes every kind list.
			if(type.IsUnknown)
			{
				return true;
			}

			// Example: with expectedTypes {Boolean}, an Empty type falls through to the kind
			// comparison. With {String} or {Boolean, String} it passes at once.
			if(type.IsEmpty && (expectedTypes.Length != 1 || expectedTypes[0] != DataTypeKind.Boolean))
			{
				// allow Empty everywhere but when specifically expecting Boolean
				return true;
			}

			foreach(DataTypeKind expectedType in expectedTypes)
			{
				if(type.Kind == expectedType)
				{
					return true;
				}
			}
			return false;
		}

		internal static void CheckType(IHasContext context, ErrorCollection errors, Expr expr, DataType expectedType)
		{
			if(!CheckType(context, expr, expectedType))
			{
				errors.LegacyAddError(string.Format("Expression must be of type {0}.", expectedType), expr.Range);
			}
		}

		internal static bool CheckType(IHasContext context, Expr expr, DataType expectedType)
		{
			return expr.GetExprType(context).CanBeUsedAs(context, expectedType);
		}

		internal static void CheckCompatibleTypes(IHasContext context, ErrorCollection errors, Expr expr1, Expr expr2, TextRange range)
		{
			if(!CheckCompatibleTypes(context, expr1, expr2))
			{
				errors.LegacyAddError(string.Format("Incompatible expression types: {0}, {1}.", expr1.GetExprType(context), expr2.GetExprType(context)), range);
			}
		}

		internal static bool CheckCompatibleTypes(IHasContext context, Expr expr1, Expr expr2)
		{
			DataType exprType1 = expr1.GetExprType(context);
			DataType exprType2 = expr2.GetExprType(context);
			// Succeeds when either type can be used as the other, so swapping expr1 and expr2
			// gives the same answer.
			return exprType1.CanBeUsedAs(context, exprType2) || exprType2.CanBeUsedAs(context, exprType1);
		}
	}
}
