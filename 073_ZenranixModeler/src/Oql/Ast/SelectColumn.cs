/*
 * Wraps one expression of a SELECT list, together with an optional alias, and forwards each
 * analysis pass to that expression: post-processing, identifier and column collection, and error
 * checking. It also works out the column's output name and type. An alias wins; otherwise only a
 * bare single-token column reference supplies a name, and an auto-number attribute is reported as
 * a long. Equality and the hash use only the expression, so two columns that differ only in alias
 * compare equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Oql.Ast
{
    public class SelectColumn : OqlObject
    {
        internal SelectColumn(Expr expression)
        {
            Expression = expression;
        }

        internal Expr Expression { get; }

        public DataType GetColumnType(IHasContext context)
        {
            return GetDataTypeAndAttributeType(context).Item1;
        }

        public (DataType, IAttributeType) GetDataTypeAndAttributeType(IHasContext context)
        {
            var (dataType, attribute) = Expression.GetDataTypeAndAttributeType(context);
            // An auto-number attribute type is replaced by a long attribute type in the same
            // container, so the result column carries the long type instead of the auto-number
            // one.
            return (dataType, attribute is AutoNumberAttributeType ? new LongAttributeType(attribute.Container) : attribute);
        }

        internal string GetColumnName()
        {
            if (Alias != null)
            {
                return Alias;
            }

            // Only a column reference with exactly one path token and no asterisk has a natural
            // name. For example, a quoted single token "Name" yields Name with the double quotes
            // trimmed, while a two-token path or a star yields null.
            if (Expression is ColumnExpr columnExpression && columnExpression.Path.Tokens.Count == 1 && !columnExpression.Path.Asterisk)
            {
                return columnExpression.Path.Tokens[0].Text.Trim('\"');
            }

            // Null means the column has no usable name. SelectQuery.GetColumnNames drops such
            // entries and UnionQuery.GetColumns skips them.
            return null;
        }

        internal override List<OqlAstNode> GetChildren()
        {
            return new List<OqlAstNode> { Expression };
        }

        internal virtual void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            Expression.PostProcess(context, scope);
        }

        /// <summary>
        /// Only aliased columns are defined, so GROUP BY, which SelectQuery.PostProcess gives a
        /// scope filled this way, can refer to a column by its alias.
        /// </summary>
        internal virtual void AddToScope(OqlScope oqlScope)
        {
            if (Alias != null)
            {
                oqlScope.Define(Alias, this);
            }
        }

        internal virtual void CollectIdentifiers(List<Identifier> identifiers)
        {
            Expression.CollectIdentifiers(identifiers);
        }

        internal virtual void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
        {
            if (Alias != null)
            {
                // A dot in an alias is rejected, and the error is placed on the alias range rather
                // than on the whole column.
                if (Alias.Contains('.'))
                {
                    errors.LegacyAddError(Localizations.I18n("Alias '{0}' contains a dot and is invalid.", Alias), AliasRange);
                }
            }

            if (Expression is ColumnExpr columnExpression)
            {
                // Column references are checked with the extra flag set to true, the same flag
                // Table passes for its path. Any other expression uses the plain check.
                columnExpression.CheckForErrors(context, errors, true);
            }
            else
            {
                Expression.CheckForErrors(context, errors);
            }
        }

        internal virtual void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            Expression.CollectReferredColumns(columns, inAggregate);
        }

        public bool IsAggregateExpr()
        {
            return Expression is AggregateExpr;
        }

        /// <summary>
        /// True when the expression is a column reference whose resolved path ends in an id step. A
        /// path that is not yet resolved gives false.
        /// </summary>
        public bool IsAssociation => Expression is ColumnExpr c && c.Path.Path?.LastStep is IdStep;

        #region Equals & HashCode

        public override bool Equals(object obj)
        {
            return obj is SelectColumn other && Equals(other);
        }

        protected bool Equals(SelectColumn other)
        {
            return Equals(Expression, other.Expression);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Expression);
        }

        #endregion
    }
}
