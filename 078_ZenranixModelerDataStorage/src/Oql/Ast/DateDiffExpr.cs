/*
 * Defines two date expression nodes, each tagged with a date part kind: one takes a start and an
 * end date, the other takes a single date. Both report Integer as their type regardless of their
 * inputs and require their operands to be usable as DateTime. They forward resolution, identifier
 * collection and column collection to their operands, handling the start date before the end date.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;
using DatePartType = Zenranix.Modeler.Oql.Ast.DatePartType;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
	public class DateDiffExpr : Expr
	{
		private DatePartType type;
		private readonly Expr startDate;
		private readonly Expr endDate;

		internal DateDiffExpr(DatePartType type, Expr startDate, Expr endDate)
		{
			this.type = type;
			this.startDate = startDate;
			this.endDate = endDate;
		}

		/// <summary>
		/// The result type is fixed to Integer without consulting the operands or the date part. A
		/// wrongly typed operand therefore still yields Integer here and is reported only by
		/// CheckForErrors.
		/// </summary>
		internal override DataType GetExprType(IHasContext context)
		{
			return DataType.Integer;
		}

		internal override void PostProcess(OqlQueryContext context, OqlScope scope)
		{
			startDate.PostProcess(context, scope);
			endDate.PostProcess(context, scope);
		}

		internal override void CollectIdentifiers(List<Identifier> identifiers)
		{
			startDate.CollectIdentifiers(identifiers);
			endDate.CollectIdentifiers(identifiers);
		}

		internal override void CheckForErrors(IHasContext context, ErrorCollection errors)
		{
			// Both operand type checks run before either operand's own checks, so type errors
			// appear first in the collection.
			CheckType(context, errors, startDate, DataType.DateTime);
			CheckType(context, errors, endDate, DataType.DateTime);

			startDate.CheckForErrors(context, errors);
			endDate.CheckForErrors(context, errors);
		}

		internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
		{
			startDate.CollectReferredColumns(columns, inAggregate);
			endDate.CollectReferredColumns(columns, inAggregate);
		}
	}

	/// <summary>
	/// Single-operand counterpart of DateDiffExpr, with the same Integer result and the same
	/// DateTime requirement on its operand.
	/// </summary>
	public class DatePartExpr : Expr
	{
		private DatePartType type;
		private readonly Expr expr;

		internal DatePartExpr(DatePartType type, Expr expr)
		{
			this.type = type;
			this.expr = expr;
		}

		internal override DataType GetExprType(IHasContext context)
		{
			return DataType.Integer;
		}

		internal override void PostProcess(OqlQueryContext context, OqlScope scope)
		{
			expr.PostProcess(context, scope);
		}

		internal override void CollectIdentifiers(List<Identifier> identifiers)
		{
			expr.CollectIdentifiers(identifiers);
		}

		internal override void CheckForErrors(IHasContext context, ErrorCollection errors)
		{
			// Uses the DataType overload of CheckType, so acceptance depends on whether the
			// operand's type can be used as DateTime.
			CheckType(context, errors, expr, DataType.DateTime);
			expr.CheckForErrors(context, errors);
		}

		internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
		{
			expr.CollectReferredColumns(columns, inAggregate);
		}
	}
}
