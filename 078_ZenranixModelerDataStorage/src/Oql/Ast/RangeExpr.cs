/*
 * Models RANGEBEGIN or RANGEEND applied to a variable that holds a range, and forwards every pass
 * to that variable. Its type is derived from the variable's type. CheckForErrors first requires a
 * date-time, decimal, integer or float range, then checks the variable itself.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;
using Antlr.Runtime;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
    public class RangeExpr : Expr
    {
        private bool isBegin;
        private readonly VariableExpr expr;

        internal RangeExpr(IToken rangeFunctionToken, VariableExpr expr)
        {
            // The comparison ignores case, and any token text other than rangebegin, RangeEnd for
            // example, counts as the end.
            this.isBegin = (rangeFunctionToken.Text.ToLowerInvariant() == "rangebegin");
            this.expr = expr;
        }

        internal override DataType GetExprType(IHasContext context)
        {
            // The result type is the variable's type mapped through ToSingle, so it follows
            // whichever range kind the variable has.
            return expr.GetExprType(context).ToSingle();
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
            // The type check runs before the variable's own checks, so a wrong type is reported
            // first.
            CheckType(context, errors, expr, DataTypeKind.DateTimeRange, DataTypeKind.DecimalRange, DataTypeKind.IntegerRange, DataTypeKind.FloatRange);
            expr.CheckForErrors(context, errors);
        }

        internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
        {
            expr.CollectReferredColumns(columns, inAggregate);
        }
    }
}
