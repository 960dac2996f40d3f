/*
 * Holds the SELECT list and its DISTINCT flag, and forwards post-processing, scope registration,
 * identifier collection and referred-column collection to each SelectColumn in list order.
 * CheckForErrors adds clause-level rules. When any column aggregates, every non-aggregated column
 * must appear in GROUP BY. A trailing comma is reported, and column names must be unique.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast;

/// <summary>
/// Represents the 'SELECT' part of an OQL expression.
/// </summary>
public class SelectClause : OqlAstNode {
    internal SelectClause(bool distinct, List<SelectColumn> columns) {
        Distinct = distinct;
        Columns = columns;
    }
    /// <summary>
    /// Not distinct by default; the params array is copied into a new list.
    /// </summary>
    internal SelectClause(bool distinct = false, params SelectColumn[] columns) : this(distinct, columns.ToList()) { }

    internal bool Distinct { get; }

    internal List<SelectColumn> Columns { get; }

    internal override List<OqlAstNode> GetChildren() {
        return new List<OqlAstNode>(Columns);
    }

    internal void PostProcess(OqlQueryContext context, OqlScope scope) {
        foreach (var selectColumn in Columns) {
            selectColumn.PostProcess(context, scope);
        }
    }

    internal void AddToScope(OqlScope oqlScope) {
        foreach (var selectColumn in Columns) {
            selectColumn.AddToScope(oqlScope);
        }
    }

    internal void CollectIdentifiers(List<Identifier> identifiers) {
        foreach (var selectColumn in Columns) {
            selectColumn.CollectIdentifiers(identifiers);
        }
    }

    /// <summary>
    /// A null groupByClause means there is no GROUP BY, so in an aggregate query every
    /// non-aggregated column is reported.
    /// </summary>
    internal void CheckForErrors(OqlQueryContext context, ErrorCollection errors, GroupByClause groupByClause) {
        var columnNames = new HashSet<String>();

        var groupByColumnPaths = new HashSet<string>();
        if (groupByClause != null) {
            var groupByColumns = new List<ColumnInfo>();
            foreach (var expr in groupByClause.Expressions) {
                expr.CollectReferredColumns(groupByColumns, false);
            }
            // GROUP BY entries are matched by the concatenated token text of their paths.
            groupByColumnPaths = groupByColumns.Select(g => g.Path.Text).ToHashSet();
        }

        foreach (var column in Columns) {
            // The result is the same for every column: one aggregate anywhere makes the whole list
            // an aggregate query. For SELECT o.Name, COUNT(o.ID) ... GROUP BY o.Name, o.Name is in
            // the set and COUNT's column is dropped as aggregated, so no error is raised.
            if (ContainsAggregateExpressions()) {
                var pathWithoutAggregates = new List<ColumnInfo>();
                column.Expression.CollectReferredColumns(pathWithoutAggregates, false);
                pathWithoutAggregates = pathWithoutAggregates.Where(i => !i.Aggregated).ToList();
                // A column is also accepted when its select column's alias appears in the GROUP BY
                // set.
                pathWithoutAggregates.Where(selectColumn => !groupByColumnPaths.Contains(selectColumn.Path.Text) && !groupByColumnPaths.Contains(column.Alias))
                    .ToList()
                    .ForEach(selectColumn => {
                        errors.AddError(ProblemDescriptions.CE6780__OQL_COLUMN_MUST_BE_AGGREGATE_OR_IN_GROUP_BY(selectColumn.Path.Text), selectColumn.Path.Range);
                    });
            }
            // An empty column comes from a trailing comma and skips the other checks.
            if (column is EmptySelectColumn) {
                errors.AddError(ProblemDescriptions.CE6783__OQL_SELECT_CLAUSE_WITH_TRAILING_COMMA, column.Range);
            } else {
                column.CheckForErrors(context, errors);
                var columnName = column.GetColumnName();
                // Unnamed columns are ignored; each later repeat of a name gets an error at its
                // own range.
                if (columnName != null && !columnNames.Add(columnName)) {
                    errors.AddError(ProblemDescriptions.CE6772__OQL_QUERY_SHOULD_NOT_HAVE_DUPLICATE_COLUMN_NAMES, column.Range);
                }
            }
        }
    }

    internal void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate) {
        foreach (var selectColumn in Columns) {
            selectColumn.CollectReferredColumns(columns, inAggregate);
        }
    }

    internal bool ContainsAggregateExpressions() => Columns.Exists(i => i.IsAggregateExpr());

    public override bool Equals(object obj) => obj is SelectClause other && Equals(other);

    /// <summary>
    /// Column order matters, because the comparison is sequence-based.
    /// </summary>
    protected bool Equals(SelectClause other) => Distinct == other.Distinct && Columns.SequenceEqual(other.Columns);

    public override int GetHashCode() => HashCode.Combine(Distinct, Columns);
}
