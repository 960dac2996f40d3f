/*
 * Represents a one-argument function call whose name is lowercased at construction, so name
 * matching is case-insensitive. Only 'length' is recognized: it is typed Integer and requires a
 * String argument. Any other name is typed Unknown and reported as an unknown function.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast {

	public class FunctionCallExpr : Expr
	{
		private readonly string functionName;
		private readonly Expr expr;

		public FunctionCallExpr(string functionName, Expr expr)
		{
			this.functionName = functionName.ToLowerInvariant();
			this.expr = expr;
		}

		internal override DataType GetExprType(IHasContext context)
		{
			if(functionName == "length")
			{
				return DataType.Integer;
			}
			return DataType.Unknown;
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
			if(functionName == "length")
			{
				CheckType(context, errors, expr, DataType.String);
				expr.CheckForErrors(context, errors);
			}
			else
			{
				// The error spans the whole call, and in this branch the argument's own checks are
				// not run.
				errors.LegacyAddError("Unknown function '" + functionName + "'.", Range);
			}
		}

		internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
		{
			expr.CollectReferredColumns(columns, inAggregate);
		}
	}
}
