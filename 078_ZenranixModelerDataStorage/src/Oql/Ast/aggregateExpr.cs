/*
 * Represents an aggregate function applied to one inner expression in the OQL tree. COUNT is
 * always typed Integer and every other function takes its operand's type. SUM and AVERAGE must
 * have numeric operands. Post-processing, identifier collection and error checking are passed on
 * to the inner expression.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataStorage.Oql.AutoCompletion;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast;

public class AggregateExpr : Expr {
  private readonly AggregateFunction aggregateFunction;
  private readonly Expr expr;
    
  internal AggregateExpr(AggregateFunction aggregateFunction, Expr expr) {
    this.aggregateFunction = aggregateFunction;
    this.expr = expr;
  }

  internal override DataType GetExprType(IHasContext context) {
    if (aggregateFunction == AggregateFunction.Count) {
      return DataType.Integer;
    }

    // For functions other than COUNT the result keeps the operand type, e.g. summing an Integer
    // column gives Integer and averaging a Decimal column gives Decimal.
    return expr.GetExprType(context);
  }
    
  internal override void PostProcess(OqlQueryContext context, OqlScope scope) {
    expr.PostProcess(context, scope);
  }

  internal override void CollectIdentifiers(List<Identifier> identifiers) {
    expr.CollectIdentifiers(identifiers);
  }

  internal override void CheckForErrors(IHasContext context, ErrorCollection errors) {
    if (aggregateFunction == AggregateFunction.Sum || aggregateFunction == AggregateFunction.Average) {
      // The operand kind is checked before the operand itself is recursively checked, so this
      // node's type error is reported before any errors from inside the operand.
      CheckType(context, errors, expr, DataTypeKind.Integer, DataTypeKind.Float, DataTypeKind.Decimal);
    }

    if (aggregateFunction == AggregateFunction.Count &&
        expr is ColumnExpr && ((ColumnExpr)expr).Path.Path is AllColumnsStep) {
      // Star selector only applies to COUNT. Use specific error for this case.
      ((ColumnExpr)expr).CheckForErrors(context, errors, true);
    } else {
      expr.CheckForErrors(context, errors);
    }
  }

  internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate) {
    // The operand is always visited with true, whatever the caller passed, so every column below
    // this node is recorded as being inside an aggregate.
    expr.CollectReferredColumns(columns, true);
  }
}
