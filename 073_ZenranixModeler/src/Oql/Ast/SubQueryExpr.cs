/*
 * Wraps a union query used as a single-valued expression inside another query. Its type is the
 * type of the subquery's first result column, and each analysis pass is forwarded to the subquery
 * with the same scope and lists. Error checking adds the rules such a subquery must follow:
 * exactly one result column, produced by an aggregate or bounded by LIMIT 1, and only one select
 * query.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    public class SubQueryExpr : Expr
    {
        internal readonly UnionQuery subQuery;

        internal SubQueryExpr(UnionQuery subQuery)
        {
            this.subQuery = subQuery;
        }

        internal override (DataType, IAttributeType) GetDataTypeAndAttributeType(IHasContext context)
        {
            var columns = subQuery.GetQueryColumns(context);
            // An empty result column list gives Unknown with no attribute type. This happens, for
            // example, when the first select has no SELECT clause.
            if (columns.Count > 0)
            {
                return (columns[0].Type, columns[0].AttributeType);
            }
            else
            {
                return (DataType.Unknown, null);
            }
        }

        internal override List<OqlAstNode> GetChildren()
        {
            return new List<OqlAstNode> { subQuery };
        }

        public override void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            // The enclosing scope is passed on unchanged, and UnionQuery builds a new scope from
            // it for each select.
            subQuery.PostProcess(context, scope);
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            subQuery.CollectIdentifiers(identifiers);
        }

        internal override void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
        {
            // The column count comes only from the first select. Both zero and two columns produce
            // this error, once, and skip the checks below.
            if (subQuery.GetQueryColumns(context).Count != 1)
            {
                errors.LegacyAddError("The SELECT clause of a subquery should consist of exactly one column with either an aggregate function or a LIMIT 1 clause.", Range);
            }
            else if (subQuery != null)
            {
                // Only the first expression of the first select is inspected. For example, SELECT
                // count(x) passes, SELECT x passes only when Limit equals 1, and LIMIT 2 or no
                // limit fails.
                bool hasAggregate = subQuery.SelectQueries[0].Select.Columns[0].Expression is AggregateExpr;
                bool hasLimit = subQuery.Limit == 1;
                if (!(hasAggregate || hasLimit))
                {
                    errors.LegacyAddError("The SELECT clause of a subquery should consist of exactly one column with either an aggregate function or a LIMIT 1 clause.", Range);
                }
                // This is reached only when the column count is one, so a union with the wrong
                // column count reports only the column error.
                if (subQuery.SelectQueries.Count > 1)
                {
                    errors.LegacyAddError("A subquery should contain exactly one select query.", Range);
                }
            }
            
            // The subquery's own checks run whether or not the rules above failed, so errors from
            // both levels are reported together.
            subQuery.CheckForErrors(context, errors);
        }

        internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            subQuery.CollectReferredColumns(columns, inAggregate);
        }

        #region Equals & HashCode

        public override bool Equals(object obj)
        {
            return obj is SubQueryExpr other && Equals(other);
        }

        protected bool Equals(SubQueryExpr other)
        {
            return Equals(subQuery, other.subQuery);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(subQuery);
        }

        #endregion
    }
}
