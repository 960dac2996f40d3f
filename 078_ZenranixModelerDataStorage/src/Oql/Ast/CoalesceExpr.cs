/*
 * Represents COALESCE with an argument list that starts with one expression and is extended by
 * callers through Arguments. The result type follows the first argument unless that is numeric, in
 * which case it is widened across all arguments. Error checking compares each later argument
 * against the first and then checks every argument. The other passes visit each argument in list
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast {
	public class CoalesceExpr : Expr
	{
		private readonly List<Expr> arguments;

		internal CoalesceExpr(Expr expr)
		{
			arguments = new List<Expr> { expr };
		}

		internal List<Expr> Arguments
		{
			get { return arguments; }
		}

		/// <summary>
		/// Example: arguments typed Integer, Float, Integer give Float, any Decimal argument gives
		/// Decimal, and all Integer gives Integer. A non-numeric first argument's type is returned
		/// unchanged, without looking at the rest.
		/// </summary>
		internal override DataType GetExprType(IHasContext context)
		{
			DataType type = arguments[0].GetExprType(context);
			if(type.IsNumeric)
			{
				HashSet<DataType> argumentTypes = arguments.Select(a => a.GetExprType(context)).ToSet();
				if(argumentTypes.Contains(DataType.Decimal))
				{
					return DataType.Decimal;
				}
				if(argumentTypes.Contains(DataType.Float))
				{
					return DataType.Float;
				}
				return DataType.Integer;
			}
			return type;
		}

		internal override void PostProcess(OqlQueryContext context, OqlScope scope)
		{
			foreach(Expr expr in arguments)
			{
				expr.PostProcess(context, scope);
			}
		}

		internal override void CollectIdentifiers(List<Identifier> identifiers)
		{
			foreach(Expr expr in arguments)
			{
				expr.CollectIdentifiers(identifiers);
			}
		}

		internal override void CheckForErrors(IHasContext context, ErrorCollection errors)
		{
			// The loop starts at index 1 because each argument is compared against the first one,
			// not pairwise. With a single argument nothing is compared.
			for(int i = 1; i < arguments.Count; i++)
			{
				if(!CheckCompatibleTypes(context, arguments[0], arguments[i]))
				{
					errors.LegacyAddError(string.Format("Incompatible types in arguments to function 'COALESCE': {0}, {1}.", arguments[0].GetExprType(context), arguments[i].GetExprType(context)), arguments[i].Range);
				}
			}

			foreach(Expr expr in arguments)
			{
				expr.CheckForErrors(context, errors);
			}
		}

		internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
		{
			foreach(Expr expr in arguments)
			{
				expr.CollectReferredColumns(columns, inAggregate);
			}
		}
	}
}
