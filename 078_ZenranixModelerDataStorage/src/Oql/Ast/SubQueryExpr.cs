/*
 * Wraps a subquery so it can stand as a single value inside an OQL expression. Post-processing,
 * identifier collection and referred-column collection are passed straight to the wrapped query.
 * The expression's type is the type of its first select column, or Unknown when there are no
 * columns. CheckForErrors adds the rules for a one-value subquery before running the query's own
 * checks.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;
using Zenranix.Modeler.DataStorage.DataSets;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
    public class SubQueryExpr : Expr
    {
        private readonly SubQuery subQuery;

        internal SubQueryExpr(SubQuery subQuery)
        {
            this.subQuery = subQuery;
        }

        internal SubQuery SubQuery
        {
            get { return subQuery; }
        }

        internal override DataType GetExprType(IHasContext context)
        {
            var columns = subQuery.GetColumnTypes(context);
            // An empty column list gives Unknown instead of failing on columns[0].
            return columns.Count > 0 ? columns[0] : DataType.Unknown;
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
            // A subquery used as a value must return exactly one column. With zero or several
            // columns only this error is added, and the deeper checks below are skipped.
            if (subQuery.GetColumnTypes(context).Count != 1)
            {
                errors.LegacyAddError("The SELECT clause of a subquery should consist of exactly one column with either an aggregate function or a LIMIT 1 clause.", this.Range);
            }
            else
            {
                // The union to inspect is the subquery itself or, for a call to another data set,
                // that data set's OQL query. The second case applies only when the source is OQL,
                // has a query and that query is valid; otherwise the checks below are skipped.
                UnionQuery unionQuery = null;
                if (subQuery is UnionQuery)
                {
                    unionQuery = (UnionQuery) subQuery;
                }
                else if (subQuery is OqlQueryCall)
                {
                    var dataSet = ((OqlQueryCall)subQuery).DataSetId.Resolve(context);
                    if (dataSet != null && dataSet.Source is OqlDataSetSource && ((OqlDataSetSource)dataSet.Source).Query != null && ((OqlDataSetSource)dataSet.Source).Query.IsValid)
                    {
                        unionQuery = ((OqlDataSetSource)dataSet.Source).Query.Query;
                    }
                }

                if (unionQuery != null)
                {
                    // The first column of the first select query must be an aggregate, or the
                    // union must carry Limit 1. For example, SELECT MAX(x) passes, while SELECT x
                    // with Limit 2 is reported.
                    var hasAggregate = unionQuery.SelectQueries[0].Select.Columns[0].Expression is AggregateExpr;
                    var hasLimit = (unionQuery.Limit == 1);
                    if (!hasAggregate && !hasLimit)
                    {
                        errors.LegacyAddError("The SELECT clause of a subquery should consist of exactly one column with either an aggregate function or a LIMIT 1 clause.", this.Range);
                    }
                    // Several select queries joined by union are reported even when the first one
                    // passes the check above.
                    if (unionQuery.SelectQueries.Count > 1)
                    {
                        errors.LegacyAddError("A subquery should contain exactly one select query.", this.Range);
                    }
                }
            }

            // The wrapped query's own checks run in every case, including after the errors above.
            subQuery.CheckForErrors(context, errors);
        }

        internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            subQuery.CollectReferredColumns(columns, inAggregate);
        }
    }
}
