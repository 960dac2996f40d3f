/*
 * Represents one or more select queries joined by UNION, with an optional ORDER BY, LIMIT and
 * OFFSET that apply to the combined result. Being a FROM element, it can also stand in a FROM
 * clause. Each select is post-processed in a new scope built from the outer one, while ORDER BY
 * sees the first select's tables and aliases. Error checking validates each select and ORDER BY,
 * then compares every later select with the first, checking column count and column types by
 * position. The result column list is derived from the first select, with types drawn from any
 * select that knows them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    public class UnionQuery : FromElement
    {
        /// <summary>
        /// A single select becomes a one-element list with no ORDER BY, LIMIT or OFFSET.
        /// </summary>
        public UnionQuery(SelectQuery selectQuery) : this(ListUtil.New(selectQuery), null, null, null)
        {
        }

        public UnionQuery(List<SelectQuery> selectQueries, OrderByClause orderBy, int? limit = null, int? offset = null)
        {
            SelectQueries = selectQueries;
            OrderBy = orderBy;
            Limit = limit;
            Offset = offset;
        }

        internal List<SelectQuery> SelectQueries { get; }

        internal OrderByClause OrderBy { get; }

        internal int? Limit { get; }

        internal int? Offset { get; }

        internal override List<OqlAstNode> GetChildren()
        {
            // OrderBy is appended even when it is null, so the list can end in a null entry.
            return SelectQueries.Cast<OqlAstNode>().Append(OrderBy).ToList();
        }

        internal override void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            base.PostProcess(context, scope);
            foreach (var selectQuery in SelectQueries)
            {
                // Each select gets a fresh scope, so the tables and aliases of one branch stay out
                // of the others.
                selectQuery.PostProcess(context, new OqlScope(scope));
            }

            if (OrderBy != null)
            {
                var orderByScope = new OqlScope(scope);
                // Only the first select's FROM tables and SELECT aliases are added for ORDER BY,
                // so names defined only in later branches are not in its scope.
                SelectQueries[0].AddToScope(context, orderByScope);
                OrderBy.PostProcess(context, orderByScope);
            }
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            foreach (var subQuery in SelectQueries)
            {
                subQuery.CollectIdentifiers(identifiers);
            }

            OrderBy?.CollectIdentifiers(identifiers);
        }

        internal override void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
        {
            base.CheckForErrors(context, errors);

            foreach (var subQuery in SelectQueries)
            {
                subQuery.CheckForErrors(context, errors);
            }

            // Limit and Offset are passed only to the ORDER BY check. Without an ORDER BY they are
            // not checked here.
            OrderBy?.CheckForErrors(context, errors, Limit, Offset);
            if (SelectQueries.Count > 1)
            {
                // The first select's types are computed once, and each later select is compared
                // against them by position.
                var dataTypes = SelectQueries[0].Select.Columns.Select(column => column.GetColumnType(context)).ToArray();
                int numberOfColumns = dataTypes.Length;
                foreach (var selectQuery in SelectQueries.Skip(1))
                {
                    for (int i = 0; i < selectQuery.Select.Columns.Count; i++)
                    {
                        var columnType = selectQuery.Select.Columns[i];
                        var columnTypeInFirstSelect = columnType.GetColumnType(context);
                        // ElementAtOrDefault gives the default DataType when a later select has
                        // more columns than the first.
                        var firstSelectColumnType = dataTypes.ElementAtOrDefault(i);
                        
                        // A position is reported only when both types are non-empty and they
                        // differ. For example, an empty type against decimal passes, while integer
                        // against decimal adds an error on the later column's range.
                        if (!columnTypeInFirstSelect.IsEmpty && !firstSelectColumnType.IsEmpty && !columnType.GetColumnType(context).Equals(dataTypes.ElementAtOrDefault(i)))
                        {
                            errors.AddError(ProblemDescriptions.CE6774__OQL_QUERY_UNION_COLUMNS_HAVE_DIFFERENT_DATA_TYPES, columnType.Range);
                        }
                    }

                    // A count mismatch is reported once per later select, on that select's range,
                    // in addition to any type errors from the positions compared above.
                    if (numberOfColumns != selectQuery.Select.Columns.Count)
                    {
                        errors.AddError(ProblemDescriptions.CE6778__OQL_UNION_MUST_HAVE_SAME_AMOUNT_OF_COLUMNS, selectQuery.Range);
                    }
                }
            }
        }

        // Column names come from the first select; each type comes from the first select that has a known type for that column
        public List<QueryColumn> GetQueryColumns(IHasContext context)
        {
            // The lambda captures index and increments it for each column, and ToList runs it at
            // once in column order, so each column gets its own position.
            int index = 0;
            // SelectQueries needs at least one element. A first select without a SELECT clause
            // gives an empty list.
            return SelectQueries[0].Select?.Columns.Select(column => GetQueryColumn(column, index++, context)).ToList() ?? new List<QueryColumn>();
        }

        public override IEnumerable<OqlColumn> GetColumns(IHasContext context)
        {
            // Unnamed columns, such as an unaliased a + b, are skipped, so a union used in FROM
            // exposes only its named columns.
            return GetQueryColumns(context).Where(column => column.Name != null).Select(column => new SubQueryColumn(column.Name, column.Type, column.AttributeType));
        }

        private QueryColumn GetQueryColumn(SelectColumn columnInFirstSelect, int columnIndex, IHasContext context)
        {
            // Say column 1 has an empty type in the first select and is a decimal in the second:
            // the union column is then decimal. If no select has a non-empty type, the first
            // select's own pair is used.
            var (columnType, attributeType) = SelectQueries.Where(selectQuery => selectQuery.Select != null && columnIndex < selectQuery.Select.Columns.Count)
                .Select(selectQuery => selectQuery.Select.Columns[columnIndex].GetDataTypeAndAttributeType(context))
                .Where(type => !type.Item1.IsEmpty)
                .FirstOrNone()
                .ValueOrElse(() => columnInFirstSelect.GetDataTypeAndAttributeType(context));
            // The name and alias always come from the first select, whichever select supplied the
            // type.
            return new QueryColumn(columnInFirstSelect.GetColumnName(), columnInFirstSelect.Alias, columnType, attributeType);
        }

        internal void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            foreach (var selectQuery in SelectQueries)
            {
                selectQuery.CollectReferredColumns(columns, inAggregate);
            }

            OrderBy?.CollectReferredColumns(columns, inAggregate);
        }

        #region Equals & HashCode

        public override bool Equals(object obj)
        {
            return obj is UnionQuery other && Equals(other);
        }

        protected bool Equals(UnionQuery other)
        {
            // Selects are compared in order, so the same selects in a different order are not
            // equal.
            return SelectQueries.SequenceEqual(other.SelectQueries)
                   && Equals(OrderBy, other.OrderBy)
                   && Limit == other.Limit
                   && Offset == other.Offset;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(SelectQueries, OrderBy, Limit, Offset);
        }

        #endregion
    }
}
