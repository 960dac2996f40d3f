/*
 * Root node of one SELECT statement, in which FROM and SELECT are required and WHERE and GROUP BY
 * are optional. PostProcess resolves the FROM clause first. WHERE, GROUP BY and SELECT then
 * resolve names against a copy of the scope that also holds the FROM aliases. The other passes
 * visit the clauses in the same FROM, WHERE, GROUP BY, SELECT order, and GetColumnNames reports
 * the output names.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
	public class SelectQuery : OqlAstNode
	{
		private FromClause from;
		private WhereClause where;
		private GroupByClause groupBy;
		private SelectClause select;

		/// <summary>
		/// All clauses start null and are assigned through the properties. From and Select must be
		/// set before any pass, because they are used without null checks.
		/// </summary>
		public SelectQuery()
		{
			this.from = null;
			this.where = null;
			this.groupBy = null;
			this.select = null;
		}

		internal FromClause From
		{
			get
			{
				return from;
			}
			set
			{
				from = value;
			}
		}

		internal WhereClause Where
		{
			get
			{
				return where;
			}
			set
			{
				where = value;
			}
		}

		internal GroupByClause GroupBy
		{
			get
			{
				return groupBy;
			}
			set
			{
				groupBy = value;
			}
		}

		internal SelectClause Select
		{
			get
			{
				return select;
			}
			set
			{
				select = value;
			}
		}

        /// <summary>
        /// Keeps only columns that have a name, so the result can be shorter than the select list.
        /// SELECT Name, COUNT(*) AS Total, o.Date gives [Name, Total].
        /// </summary>
        internal List<string> GetColumnNames()
        {
            var ret = new List<string>();
            foreach (SelectColumn selectColumn in select.Columns)
            {
                string columnName = selectColumn.GetColumnName();
                if (columnName != null)
                {
                    ret.Add(columnName);
                }
            }
            return ret;
        }

		internal void PostProcess(OqlQueryContext context, OqlScope scope)
		{
            // FROM elements resolve against the caller's scope, before any of this query's own
            // aliases exist.
            from.PostProcess(context, scope);
            // Working on a copy keeps this query's FROM aliases out of the caller's scope.
            OqlScope scopeCopy = scope.GetCopy();
            from.AddToScope(context, scopeCopy);
            if (where != null)
            {
                where.PostProcess(context, scopeCopy);
            }
            if (groupBy != null)
            {
                groupBy.PostProcess(context, scopeCopy);
            }
            // Select aliases are never added during this pass, so WHERE and GROUP BY paths cannot
            // resolve them here.
            select.PostProcess(context, scopeCopy);
		}

        /// <summary>
        /// Publishes the FROM and SELECT aliases into the given scope itself, not into a copy.
        /// </summary>
        internal void AddToScope(IHasContext context, OqlScope oqlScope)
        {
            from.AddToScope(context, oqlScope);
            select.AddToScope(oqlScope);
        }

        internal void CollectIdentifiers(List<Identifier> identifiers)
        {
            from.CollectIdentifiers(identifiers);
            if (where != null)
            {
                where.CollectIdentifiers(identifiers);
            }
            if (groupBy != null)
            {
                groupBy.CollectIdentifiers(identifiers);
            }
            select.CollectIdentifiers(identifiers);
        }

        internal void CheckForErrors(IHasContext context, ErrorCollection errors)
        {
            from.CheckForErrors(context, errors);
            if (where != null)
            {
                where.CheckForErrors(context, errors);
            }
            if (groupBy != null)
            {
                // GROUP BY is the only clause whose checks are handed the select clause.
                groupBy.CheckForErrors(context, errors, select);
            }
            select.CheckForErrors(context, errors);
        }

        internal void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            from.CollectReferredColumns(columns, inAggregate);
            if (where != null)
            {
                where.CollectReferredColumns(columns, inAggregate);
            }
            if (groupBy != null)
            {
                groupBy.CollectReferredColumns(columns, inAggregate);
            }
            select.CollectReferredColumns(columns, inAggregate);
        }
	}
}
