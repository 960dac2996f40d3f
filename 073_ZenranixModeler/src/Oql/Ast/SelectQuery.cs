/*
 * Represents one SELECT block with its FROM, WHERE, GROUP BY and SELECT clauses, and runs each
 * analysis pass over them in a fixed clause order. FROM and SELECT are used without null checks,
 * so the passes need both, while WHERE and GROUP BY are optional. Post-processing builds nested
 * scopes: FROM is resolved against the outer scope, its tables go into a copy that WHERE and
 * SELECT see, and SELECT aliases go into a further copy that only GROUP BY sees. Error checking
 * gives GROUP BY the SELECT clause, and gives SELECT the GROUP BY clause.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    public class SelectQuery : OqlAstNode
    {
        /// <summary>
        /// Every clause defaults to null and is stored unchecked, so the later passes rely on FROM
        /// and SELECT having been given.
        /// </summary>
        public SelectQuery(SelectClause select = null, FromClause from = null, WhereClause where = null, GroupByClause groupBy = null)
        {
            From = from;
            Where = where;
            GroupBy = groupBy;
            Select = select;
        }

        internal FromClause From { get; }

        internal WhereClause Where { get; }

        internal GroupByClause GroupBy { get; }

        internal SelectClause Select { get; }

        internal List<string> GetColumnNames()
        {
            // Returns names in SELECT order, with unnamed columns left out, so an index into this
            // list need not match the column's position.
            return Select.Columns.Select(column => column.GetColumnName()).Where(columnName => columnName != null).ToList();
        }

        internal override List<OqlAstNode> GetChildren()
        {
            // The list can hold null entries for any clause that was not given.
            return new List<OqlAstNode> { From, Where, GroupBy, Select };
        }

        internal void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            // FROM is post-processed against the outer scope before its own tables are added, so a
            // FROM element resolves its path without this query's tables in scope.
            From.PostProcess(context, scope);
            // Tables are added to a copy obtained from the outer scope, not to the outer scope
            // itself.
            var fromScope = scope.GetCopy();
            From.AddToScope(context, fromScope);

            Where?.PostProcess(context, fromScope);

            Select.PostProcess(context, fromScope);

            if (GroupBy != null)
            {
                // SELECT aliases get their own copy, so only GROUP BY can refer to them; WHERE and
                // SELECT have already been processed without them.
                var groupByScope = fromScope.GetCopy();
                Select.AddToScope(groupByScope);
                GroupBy?.PostProcess(context, groupByScope);
            }
        }

        /// <summary>
        /// UnionQuery uses this to expose the first select's tables and column aliases to ORDER BY.
        /// The given scope is changed in place.
        /// </summary>
        internal void AddToScope(IHasContext context, OqlScope oqlScope)
        {
            From.AddToScope(context, oqlScope);
            Select.AddToScope(oqlScope);
        }

        internal void CollectIdentifiers(List<Identifier> identifiers)
        {
            From.CollectIdentifiers(identifiers);
            Where?.CollectIdentifiers(identifiers);
            GroupBy?.CollectIdentifiers(identifiers);
            Select.CollectIdentifiers(identifiers);
        }

        internal void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
        {
            From.CheckForErrors(context, errors);
            Where?.CheckForErrors(context, errors);
            GroupBy?.CheckForErrors(context, errors, Select);
            Select.CheckForErrors(context, errors, GroupBy);
        }

        internal void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            From.CollectReferredColumns(columns, inAggregate);
            Where?.CollectReferredColumns(columns, inAggregate);
            GroupBy?.CollectReferredColumns(columns, inAggregate);
            Select.CollectReferredColumns(columns, inAggregate);
        }

        /// <summary>
        /// Builds a query with another SELECT clause that shares the same FROM, WHERE and GROUP BY
        /// node instances.
        /// </summary>
        internal SelectQuery Clone(SelectClause select)
        {
            return new SelectQuery(select, From, Where, GroupBy);
        }

        #region Equals & HashCode

        public override bool Equals(object obj)
        {
            return obj is SelectQuery other && Equals(other);
        }

        protected bool Equals(SelectQuery other)
        {
            return Equals(From, other.From) && Equals(Where, other.Where) && Equals(GroupBy, other.GroupBy) && Equals(Select, other.Select);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(From, Where, GroupBy, Select);
        }

        #endregion
    }
}
