/*
 * Represents an EXISTS test over a subquery. Its type is Boolean, and every pass is handed to the
 * wrapped subquery with the same context, scope and aggregate flag.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
	public class ExistsExpr : Expr
	{
		private readonly SubQuery subQuery;

		internal ExistsExpr(SubQuery subQuery)
		{
			this.subQuery = subQuery;
		}

		internal SubQuery SubQuery
		{
			get { return subQuery; }
		}

		/// <summary>
		/// Nothing about the subquery's columns affects this; the type is Boolean for any subquery.
		/// </summary>
		internal override DataType GetExprType(IHasContext context)
		{
			return DataType.Boolean;
		}

		internal override void PostProcess(OqlQueryContext context, OqlScope scope)
		{
			subQuery.PostProcess(context, scope);
		}

		internal override void CollectIdentifiers(List<Identifier> identifiers)
		{
			subQuery.CollectIdentifiers(identifiers);
		}

		internal override void CheckForErrors(IHasContext context, ErrorCollection errors)
		{
			subQuery.CheckForErrors(context, errors);
		}

		internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
		{
			subQuery.CollectReferredColumns(columns, inAggregate);
		}
	}
}
