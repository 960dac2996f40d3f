/*
 * Holds the expressions of a GROUP BY clause and an optional HAVING clause. PostProcess must run
 * before CheckForErrors, because it records the scope that CheckForErrors uses to decide which
 * SELECT column references belong to this query level. CheckForErrors first maps each column path
 * referenced in the GROUP BY expressions to the name of the function call that wraps it, or to
 * null. It then walks every column that each SELECT column refers to and reports '*' columns,
 * columns that are neither grouped nor aggregated, grouped columns wrapped in replace, round or
 * coalesce, columns that are both grouped and aggregated, and mismatched function wrapping. A
 * SELECT alias reused in GROUP BY is handled separately, and the GROUP BY expressions and the
 * HAVING clause are checked last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    /**
     * Grammar:
     * group_by_clause
     *      : -> stand-alone rule in query and from_element
     *      | ^
     *      ;
     */
    public class GroupByClause : OqlAstNode
    {
        /// <summary>
        /// Set by PostProcess; until then it is null, and the scope comparison in CheckForErrors
        /// compares against null.
        /// </summary>
        private OqlScope scope;

        internal GroupByClause(List<Expr> expressions = null, HavingClause having = null)
        {
            // A null argument becomes an empty list, so the loops below need no null check.
            this.Expressions = expressions ?? new List<Expr>();
            Having = having;
            this.scope = null;
        }

        internal List<Expr> Expressions { get; }
        
        internal HavingClause Having { get; }

        internal override List<OqlAstNode> GetChildren()
        {
            // Having comes first even when it is null, so the returned list can contain a null
            // entry.
            List<OqlAstNode> children = new List<OqlAstNode>{Having};
            children.AddRange(Expressions);
            return children;
        }

        internal void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            this.scope = scope;
            foreach (Expr expr in Expressions) expr.PostProcess(context, scope);
            if (Having != null) Having.PostProcess(context, scope);
        }

        internal void CollectIdentifiers(List<Identifier> identifiers)
        {
            foreach (Expr expr in Expressions) expr.CollectIdentifiers(identifiers);
            if (Having != null) Having.CollectIdentifiers(identifiers);
        }

        internal void CheckForErrors(OqlQueryContext context, ErrorCollection errors, SelectClause selectClause)
        {
            // Built first so the alias and membership checks below can look up each referenced
            // column; it also reports the errors that concern only the GROUP BY expressions.
            Dictionary<PathIdentifier, string> groupByColumns = CollectGroupByColumns(errors);
            foreach (SelectColumn selectColumn in selectClause.Columns)
            {
                List<ColumnInfo> referredColumnsInSelectClause = new List<ColumnInfo>();
                // The walk starts with inAggregate false; each ColumnInfo's Aggregated flag is
                // then used to tell whether the reference sits in an aggregate function.
                selectColumn.Expression.CollectReferredColumns(referredColumnsInSelectClause, false);
                foreach (ColumnInfo referredColumn in referredColumnsInSelectClause)
                {
                    // Only columns whose defining scope has the same parent as this clause's scope
                    // are checked; columns from scopes with a different parent are skipped.
                    if (referredColumn.Path.DefiningScope?.ParentScope == scope?.ParentScope)
                    {
                        if (referredColumn.Path.Asterisk) 
                            errors.LegacyAddError("It is not allowed to use '*' inside the SELECT clause when there is a GROUP BY clause.", referredColumn.Path.Range);
                        else
                        {
                            // Looks for a GROUP BY path whose text equals the SELECT column's
                            // alias; when nothing matches, FirstOrDefault returns a default pair
                            // whose Key is null. For example, SELECT Name AS N ... GROUP BY N
                            // matches the key with text "N".
                            var aliasInGroupBy = groupByColumns.FirstOrDefault(x => x.Key.Text == selectColumn.Alias);
                        
                            if (aliasInGroupBy.Key != null)
                            {
                                CheckAliasErrors(aliasInGroupBy, selectColumn, referredColumn, errors);
                            }
                            else
                            {
                                bool referredColumnIsInGroupByClause = groupByColumns.ContainsKey(referredColumn.Path);
                        
                                if (!referredColumnIsInGroupByClause && !referredColumn.Aggregated) 
                                    errors.LegacyAddError("Every expression in the SELECT clause must be included in the GROUP BY clause, unless it is used in an aggregate function.", selectColumn.Expression.Range);

                                // A non-empty value means the column was grouped through a
                                // function call; replace, round and coalesce are rejected, and the
                                // name is shown in upper case in the message.
                                if (referredColumnIsInGroupByClause && !string.IsNullOrEmpty(groupByColumns[referredColumn.Path]))
                                {
                                    var functionName = groupByColumns[referredColumn.Path].ToLower();
                                    if (functionName.Equals("replace") || functionName.Equals("round") || functionName.Equals("coalesce"))
                                        errors.LegacyAddError(Localizations.I18n("It is not allowed to use the '{0}' function inside a GROUP BY clause.", groupByColumns[referredColumn.Path].ToUpper()), referredColumn.Path.Range);
                                }
                            
                                if (referredColumnIsInGroupByClause && referredColumn.Aggregated)
                                    errors.LegacyAddError(Localizations.I18n("Column '{0}' cannot both be aggregated and appear in the GROUP BY clause.", referredColumn.Path.Text), referredColumn.Path.Range);

                                if (referredColumnIsInGroupByClause && !string.IsNullOrEmpty(groupByColumns[referredColumn.Path]))
                                {
                                    // When a column was grouped through a function, the SELECT
                                    // expression must be a top-level call of that same function.
                                    // For example, GROUP BY UPPER(Name) with SELECT Name, or with
                                    // SELECT LOWER(Name), reports an error.
                                    if (selectColumn.Expression is not FunctionCallExpr functionCallExpr || groupByColumns[referredColumn.Path] != functionCallExpr.functionName)
                                        errors.LegacyAddError("Every expression inside a GROUP BY clause must contain at least one reference to a column.", selectColumn.Expression.Range);
                                }
                            }
                        }
                    }
                }
            }
            
            // The GROUP BY expressions' own errors are checked after the SELECT columns have been
            // matched against them.
            foreach (Expr expression in Expressions)
            {
                expression.CheckForErrors(context, errors);
            }

            if (Having != null)
                Having.CheckForErrors(context, errors);
        }

        internal void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            foreach (Expr expression in Expressions) expression.CollectReferredColumns(columns, inAggregate);
            if (Having != null) Having.CollectReferredColumns(columns, inAggregate);
        }

        private Dictionary<PathIdentifier, string> CollectGroupByColumns(ErrorCollection errors)
        {
            // Keys are the referenced column paths; each value is the function name of the
            // enclosing top-level GROUP BY expression, or null when that expression is not a
            // function call.
            Dictionary<PathIdentifier, string> columns = new Dictionary<PathIdentifier, string>();

            foreach (Expr expression in Expressions)
            {
                List<ColumnInfo> columnInfos = new List<ColumnInfo>();
                expression.CollectReferredColumns(columnInfos, false);

                // For example, a constant GROUP BY expression refers to no column; the error is
                // reported and processing continues.
                if (columnInfos.Count == 0) 
                    errors.LegacyAddError("Every expression inside a GROUP BY clause must contain at least one reference to a column.", expression.Range);

                foreach (ColumnInfo columnInfo in columnInfos)
                {
                    if (columnInfo.Aggregated)
                    {
                        errors.LegacyAddError("It is not allowed to use an aggregate function inside a GROUP BY clause.", expression.Range);
                        // Stops at the first aggregated reference, so each expression reports this
                        // error once, and the columns after it are not added to the map.
                        break;
                    }
                        
                    // The first occurrence wins. GROUP BY Name, UPPER(Name) keeps null for Name,
                    // while UPPER(Name) alone stores "upper". Only a call at the top of the
                    // expression counts; any other expression stores null.
                    if (!columns.ContainsKey(columnInfo.Path)) columns.Add(columnInfo.Path, (expression as FunctionCallExpr)?.functionName);
                }
            }
            
            return columns;
        }

        private void CheckAliasErrors(KeyValuePair<PathIdentifier, string> aliasInGroupBy, SelectColumn selectColumn, ColumnInfo referredColumn, ErrorCollection errors)
        {
            // A non-null value means the GROUP BY entry that matched the alias came from a
            // function call.
            if (aliasInGroupBy.Value != null)
                errors.LegacyAddError("Alias '" + selectColumn.Alias + "' cannot be used in a function in GROUP BY clause", aliasInGroupBy.Key.Range);

            // An aggregate SELECT column cannot be grouped through its own alias.
            if (selectColumn.IsAggregateExpr())
                errors.LegacyAddError("Column '" + referredColumn.Path.Text + "' cannot both be aggregated and appear in the GROUP BY clause.", referredColumn.Path.Range);
        }

        public override bool Equals(object obj)
        {
            return obj is GroupByClause other && Equals(other);
        }

        protected bool Equals(GroupByClause other)
        {
            // The static Equals handles a null Having on either side.
            return Expressions.SequenceEqual(other.Expressions) && Equals(Having, other.Having);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Expressions, Having);
        }
    }
}
