/*
 * One entry of a SELECT list: an expression plus an optional Alias from OqlObject. It supplies the
 * column's type and output name, and defines its alias in a scope so other parts of the query can
 * refer to it. The query passes are forwarded to the expression.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
    public class SelectColumn : OqlObject
    {
        private readonly Expr expr;

        internal SelectColumn(Expr expression)
        {
            this.expr = expression;
        }

        internal Expr Expression
        {
            get
            {
                return expr;
            }
        }

        internal DataType GetColumnType(IHasContext context)
        {
            return expr.GetExprType(context);
        }

        /// <summary>
        /// The alias wins. Otherwise only a single-token, non-asterisk column path names the
        /// column. SELECT Name gives "Name", while SELECT o.Name (three tokens) or an unaliased
        /// expression gives null.
        /// </summary>
        internal string GetColumnName()
        {
            if (Alias != null)
            {
                return Alias;
            }
            if (expr is ColumnExpr)
            {
                ColumnExpr colExpr = (ColumnExpr)expr;
                if (colExpr.Path.Tokens.Count == 1 &&
                    !colExpr.Path.Asterisk)
                {
                    return colExpr.Path.Tokens[0].Text;
                }
            }
            return null;
        }

        internal void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            expr.PostProcess(context, scope);
        }

        internal void AddToScope(OqlScope oqlScope)
        {
            // Binds the alias to this SelectColumn. PathIdentifier resolves such a name to a
            // ColumnAliasStep and rejects any further path parts.
            if (Alias != null)
            {
                oqlScope.Define(Alias, this);
            }
        }

        internal void CollectIdentifiers(List<Identifier> identifiers)
        {
            expr.CollectIdentifiers(identifiers);
        }

        internal void CheckForErrors(IHasContext context, ErrorCollection errors)
        {
            // A bare column uses ColumnExpr's three-argument check with true; every other
            // expression uses the plain override.
            if (expr is ColumnExpr)
            {
                ((ColumnExpr)expr).CheckForErrors(context, errors, true);
            }
            else
            {
                expr.CheckForErrors(context, errors);
            }
        }

        internal void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            expr.CollectReferredColumns(columns, inAggregate);
        }
    }
}
