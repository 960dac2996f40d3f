/*
 * Represents a prefix operator applied to one operand in an OQL expression. Type, post-processing,
 * identifier collection and referred-column collection all come from the operand. CheckForErrors
 * requires a numeric operand for + and -, a Boolean operand for not, and then runs the operand's
 * own checks.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;
using Zenranix.Modeler.DataStorage.DataSets;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
    public class UnaryExpr : Expr
    {
        private readonly string op;
        private readonly Expr expr;

        internal UnaryExpr(string op, Expr expression)
        {
            // Lower-casing here lets the switch in CheckForErrors match "not" however the query
            // wrote it. op must not be null.
            this.op = op.ToLowerInvariant();
            this.expr = expression;
        }

        internal string Op
        {
            get { return op; }
        }

        internal Expr Expr
        {
            get { return expr; }
        }

        internal override DataType GetExprType(IHasContext context)
        {
            // The result has the operand's type: -x on an Integer is Integer, and not x on a
            // Boolean is Boolean.
            return expr.GetExprType(context);
        }

        internal override void PostProcess(OqlQueryContext context, OqlScope scope)
        {
            expr.PostProcess(context, scope);
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            expr.CollectIdentifiers(identifiers);
        }

        internal override void CheckForErrors(IHasContext context, ErrorCollection errors)
        {
            // Operators other than +, - and not get no type check here, only the operand's own
            // checks below.
            switch (op)
            {
                case "+":
                case "-":
                    Expr.CheckType(context, errors, expr, DataTypeKind.Integer, DataTypeKind.Decimal, DataTypeKind.Numeric, DataTypeKind.Number, DataTypeKind.Float);
                    break;

                case "not":
                    Expr.CheckType(context, errors, expr, DataTypeKind.Boolean);
                    break;
            }
            expr.CheckForErrors(context, errors);
        }

        internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            expr.CollectReferredColumns(columns, inAggregate);
        }
    }
}
