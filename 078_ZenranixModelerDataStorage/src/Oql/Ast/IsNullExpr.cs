/*
 * IS NULL predicate that adds no behavior beyond PredicateExpr.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
	public class IsNullExpr : PredicateExpr
	{
		internal IsNullExpr(Expr value)
			: base(value)
		{
		}
	}
}
