/*
 * Models ROUND over a numeric expression. Float, Integer and Decimal operands pass the type check,
 * and every pass is forwarded to the operand.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
    public class RoundExpr : Expr
    {
        private readonly Expr expr;
        private int digits;

        internal RoundExpr(Expr expr, int digits)
        {
            this.expr = expr;
            this.digits = digits;
        }

        /// <summary>
        /// Decimal stays Decimal, and any other kind types as Float, Integer included; rounding an
        /// Integer column therefore yields Float.
        /// </summary>
        internal override DataType GetExprType(IHasContext context)
        {
            return
                expr.GetExprType(context).Kind == DataTypeKind.Decimal
                ? DataType.Decimal
                : DataType.Float;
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
            // The operand's type is checked before its own errors are collected.
            CheckType(context, errors, expr, DataTypeKind.Float, DataTypeKind.Integer, DataTypeKind.Decimal);
            expr.CheckForErrors(context, errors);
        }

        internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            expr.CollectReferredColumns(columns, inAggregate);
        }
    }
}
