/*
 * Holds the GROUP BY expressions, an optional HAVING clause, and the scope received in
 * PostProcess. CheckForErrors enforces the grouping rules against the SELECT clause passed in. It
 * first gathers the column paths named in GROUP BY, then checks each SELECT column defined in this
 * clause's scope, and only afterwards runs each expression's own checks. PostProcess must run
 * before CheckForErrors, because the scope comparison relies on the stored scope.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
	public class GroupByClause : OqlAstNode
	{
		private readonly List<Expr> expressions;
		private HavingClause having;
		/// <summary>
		/// Set in PostProcess. CheckForErrors compares each SELECT column's defining scope with it,
		/// so columns defined in any other scope are exempt from the grouping rules.
		/// </summary>
		private OqlScope scope;

		internal GroupByClause()
		{
			expressions = new List<Expr>();
			having = null;
			scope = null;
		}

		internal List<Expr> Expressions
		{
			get { return expressions; }
		}

		internal HavingClause Having
		{
			get { return having; }
			set { having = value; }
		}

		internal void PostProcess(OqlQueryContext context, OqlScope scope)
		{
			this.scope = scope;

			foreach(Expr expr in expressions)
			{
				expr.PostProcess(context, scope);
			}

			if(having != null)
			{
				having.PostProcess(context, scope);
			}
		}

		internal void CollectIdentifiers(List<Identifier> identifiers)
		{
			foreach(Expr expr in expressions)
			{
				expr.CollectIdentifiers(identifiers);
			}

			if(having != null)
			{
				having.CollectIdentifiers(identifiers);
			}
		}

		internal void CheckForErrors(IHasContext context, ErrorCollection errors, SelectClause selectClause)
		{
			List<PathIdentifier> columnsMustBeAggregatedOrInGroupBy = new List<PathIdentifier>();

			foreach(Expr expr in expressions)
			{
				List<ColumnInfo> columns = new List<ColumnInfo>();
				// Passing false means a column comes back flagged Aggregated only if some node
				// below switches the flag on.
				expr.CollectReferredColumns(columns, inAggregate: false);
				if(columns.Count == 0)
				{
					errors.LegacyAddError("Every expression inside a GROUP BY clause must contain at least one reference to a column.", expr.Range);
				}
				foreach(ColumnInfo column in columns)
				{
					if(column.Aggregated)
					{
						errors.LegacyAddError("It is not allowed to use an aggregate function inside a GROUP BY clause.", expr.Range);
						// One aggregate error per expression is enough. The break also keeps that
						// expression's remaining columns out of the grouped set.
						break;
					}
					// List.Contains uses PathIdentifier's Equals, so a path named twice in GROUP
					// BY is stored once.
					if(!columnsMustBeAggregatedOrInGroupBy.Contains(column.Path))
					{
						columnsMustBeAggregatedOrInGroupBy.Add(column.Path);
					}
				}
			}

			foreach(SelectColumn column in selectClause.Columns)
			{
				List<ColumnInfo> columns = new List<ColumnInfo>();
				column.Expression.CollectReferredColumns(columns, inAggregate: false);
				foreach(ColumnInfo columnInfo in columns)
				{
					// Only columns whose path was defined in this clause's scope are subject to
					// the rules below.
					if(columnInfo.Path.DefiningScope == this.scope)
					{
						if(columnInfo.Path.Asterisk)
						{
							errors.LegacyAddError("It is not allowed to use '*' inside the SELECT clause when there is a GROUP BY clause.", columnInfo.Path.Range);
						}
						else
						{
							// The two flags give four cases. Grouped and aggregated is an error,
							// and so is neither; grouped only or aggregated only passes. Example:
							// with GROUP BY a, selecting a plain passes, while a plain c is
							// reported.
							bool inGroupBy = columnsMustBeAggregatedOrInGroupBy.Contains(columnInfo.Path);
							if(inGroupBy && columnInfo.Aggregated)
							{
								errors.LegacyAddError(string.Format("Column '{0}' cannot both be aggregated and appear in the GROUP BY clause.", columnInfo.Path.Text), columnInfo.Path.Range);
							}
							else if(!inGroupBy && !columnInfo.Aggregated)
							{
								errors.LegacyAddError(string.Format("Column '{0}' must either be aggregated or appear in the GROUP BY clause.", columnInfo.Path.Text), columnInfo.Path.Range);
							}
						}
					}
				}
			}

			// Expression and HAVING checks run after the grouping rules, so grouping errors come
			// first.
			foreach(Expr expr in expressions)
			{
				expr.CheckForErrors(context, errors);
			}

			if(having != null)
			{
				having.CheckForErrors(context, errors);
			}
		}

		internal void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
		{
			foreach(Expr expr in expressions)
			{
				expr.CollectReferredColumns(columns, inAggregate);
			}

			if(having != null)
			{
				having.CollectReferredColumns(columns, inAggregate);
			}
		}
	}
}
