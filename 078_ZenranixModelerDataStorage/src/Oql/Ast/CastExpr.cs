/*
 * Represents a CAST node: it wraps an inner expression and the token naming the target type. Its
 * own type comes only from that token's text and never from the inner expression. Resolution,
 * identifier collection and column collection pass straight through to the inner expression. Error
 * checking validates the inner expression and also reports an unrecognized target type name at the
 * token's position.
 */
using System;
using System.Collections.Generic;
using Antlr.Runtime;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
	public class CastExpr : Expr
	{
		private readonly Expr expression;
		private readonly IToken asDataType;

		internal CastExpr(Expr expression, IToken asDataType)
		{
			this.expression = expression;
			this.asDataType = asDataType;
		}

		internal override DataType GetExprType(IHasContext context)
		{
			return GetTargetType();
		}

		/// <summary>
		/// Matching is case-insensitive, so 'Integer' and 'INTEGER' both give Integer. 'long' also
		/// maps to Integer, and any other name yields Unknown, which CheckForErrors reports.
		/// </summary>
		private DataType GetTargetType()
		{
			switch (asDataType.Text.ToLowerInvariant())
			{
				case "boolean":
					return DataType.Boolean;
				case "integer":
				case "long":
					return DataType.Integer;
				case "float":
					return DataType.Float;
				case "decimal":
					return DataType.Decimal;
				case "string":
					return DataType.String;
				case "datetime":
					return DataType.DateTime;
				default:
					return DataType.Unknown;
			}
		}

		internal override void PostProcess(OqlQueryContext context, OqlScope scope)
		{
			expression.PostProcess(context, scope);
		}

		internal override void CollectIdentifiers(List<Identifier> identifiers)
		{
			expression.CollectIdentifiers(identifiers);
		}

		internal override void CheckForErrors(IHasContext context, ErrorCollection errors)
		{
			DataType exprType = expression.GetExprType(context);
			// Only a known, non-primitive source type is rejected; an unknown source type passes
			// this check.
			if (exprType.IsKnown && !exprType.IsPrimitive)
			{
				errors.LegacyAddError("CAST expression must be of a primitive type.", expression.Range);
			}
			expression.CheckForErrors(context, errors);

			if (GetTargetType().IsUnknown)
			{
				// The error range is built from the token's line, column and text length, so it
				// covers only the type name.
				errors.LegacyAddError(string.Format("Invalid cast data type '{0}'.", asDataType.Text), new TextRange(asDataType.Line, asDataType.CharPositionInLine, asDataType.Text.Length));
			}
		}

		internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
		{
			expression.CollectReferredColumns(columns, inAggregate);
		}
	}
}
