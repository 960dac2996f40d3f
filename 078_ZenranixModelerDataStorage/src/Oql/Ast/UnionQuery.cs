/*
 * Holds one or more select queries combined by union, plus ORDER BY, LIMIT and OFFSET for the
 * whole result. It starts with a single select query, and more can be added through the
 * SelectQueries list. Each select query is post-processed in its own child scope. ORDER BY is
 * resolved in a scope filled from the first select query only. Column names and types also come
 * from the first select query alone.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
    public class UnionQuery : SubQuery
    {
        private readonly List<SelectQuery> selectQueries;
        private OrderByClause orderBy;
        private int limit;
        private int offset;

        internal UnionQuery(SelectQuery selectQuery)
        {
            // Seeds the list with the first select query. The methods below read selectQueries[0]
            // without checking the count.
            this.selectQueries = ListUtil.New(selectQuery);
            this.orderBy = null;
            this.limit = 0;
            this.offset = 0;
        }

        internal List<SelectQuery> SelectQueries
        {
            get { return selectQueries; }
        }

        internal OrderByClause OrderBy
        {
            get { return orderBy; }
            set { orderBy = value; }
        }

        internal int Limit
        {
            get { return limit; }
            set { limit = value; }
        }

        internal int Offset
        {
            get { return offset; }
            set { offset = value; }
        }

        internal override void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            // The base step runs before the select queries are processed.
            base.PostProcess(context, scope);
            foreach (var selectQuery in selectQueries)
            {
                // A fresh child scope per select query keeps names defined in one union branch
                // from being visible in another.
                selectQuery.PostProcess(context, new OqlScope(scope));
            }
            if (orderBy != null)
            {
                // ORDER BY sees only names from the first select query, in its own child scope.
                // For example, an alias defined only in the second branch would not be found
                // there.
                OqlScope orderByScope = new OqlScope(scope);
                selectQueries[0].AddToScope(context, orderByScope);
                orderBy.PostProcess(context, orderByScope);
            }
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            foreach (var selectQuery in selectQueries)
            {
                selectQuery.CollectIdentifiers(identifiers);
            }
            if (orderBy != null)
            {
                orderBy.CollectIdentifiers(identifiers);
            }
        }

        internal override void CheckForErrors(IHasContext context, ErrorCollection errors)
        {
            foreach (var selectQuery in selectQueries)
            {
                selectQuery.CheckForErrors(context, errors);
            }
            if (orderBy != null)
            {
                orderBy.CheckForErrors(context, errors);
            }
        }

        internal override List<DataType> GetColumnTypes(IHasContext context)
        {
            // Gives one type per column of the first select query, in order; SELECT a, COUNT(b)
            // gives two entries.
            return selectQueries[0].Select.Columns.Select(s => s.GetColumnType(context)).ToList();
        }

        internal override List<OqlColumn> GetColumns(IHasContext context)
        {
            var columns = new List<OqlColumn>();
            foreach (var selectColumn in selectQueries[0].Select.Columns)
            {
                var name = selectColumn.GetColumnName();
                // Columns without a name are left out, so this list can be shorter than
                // GetColumnTypes. If the second of three columns has no name, two columns come
                // back.
                if (name != null)
                {
                    columns.Add(new SubQueryColumn(name, selectColumn.GetColumnType(context)));
                }
            }
            return columns;
        }

        internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            foreach (var query in selectQueries)
            {
                query.CollectReferredColumns(columns, inAggregate);
            }

            if (orderBy != null)
            {
                // Columns used in ORDER BY are counted as referred too, after those of every
                // select query.
                orderBy.CollectReferredColumns(columns, inAggregate);
            }
        }
    }
}
