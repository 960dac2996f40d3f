/*
 * Wraps the HAVING condition and forwards each pass to it. Its one rule of its own is that the
 * condition's kind must be Boolean.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
	public class HavingClause : OqlAstNode
	{
		private readonly Expr condition;

		internal HavingClause(Expr condition)
		{
			this.condition = condition;
		}

		internal Expr Condition
		{
			get { return condition; }
		}

		internal void PostProcess(OqlQueryContext context, OqlScope scope)
		{
			condition.PostProcess(context, scope);
		}

		internal void CollectIdentifiers(List<Identifier> identifiers)
		{
			condition.CollectIdentifiers(identifiers);
		}

		internal void CheckForErrors(IHasContext context, ErrorCollection errors)
		{
			// The kind is compared directly rather than through CheckType, so an Unknown or Empty
			// condition is reported here too. The shared checks in Expr would let an Unknown type
			// through.
			if(condition.GetExprType(context).Kind != DataTypeKind.Boolean)
			{
				errors.LegacyAddError("The condition of a having clause must be of type Boolean.", condition.Range);
			}
			condition.CheckForErrors(context, errors);
		}

		internal void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
		{
			condition.CollectReferredColumns(columns, inAggregate);
		}
	}
}
