/*
 * Represents an aggregate function applied to one operand expression, passing post-processing,
 * identifier collection and column collection straight to that operand. Its type is the operand's
 * type, except for Count, which is always Integer. Error checking adds an operand type rule before
 * it recurses.
 */
using Zenranix.Modeler.Utility.Expressions;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using System.Diagnostics.CodeAnalysis;

namespace Zenranix.Modeler.Oql.Ast;

[ExcludeFromCodeCoverage]
public class AggregateExpr : Expr
{
    internal readonly AggregateFunction aggregateFunction;
    internal readonly Expr expr;

    internal AggregateExpr(AggregateFunction aggregateFunction, Expr expr)
    {
        this.aggregateFunction = aggregateFunction;
        this.expr = expr;
    }

    internal override (DataType, IAttributeType) GetDataTypeAndAttributeType(IHasContext context)
    => (aggregateFunction == AggregateFunction.Count ? (DataType.Integer, new IntegerAttributeType()) : expr.GetDataTypeAndAttributeType(context));

    internal override List<OqlAstNode> GetChildren()
    => [expr];

    public override void PostProcess(OqlQueryContext context, OqlScope scope)
    => expr.PostProcess(context, scope);

    internal override void CollectIdentifiers(List<Identifier> identifiers)
    => expr.CollectIdentifiers(identifiers);

    internal override void CheckForErrors(OqlQueryContext context, ErrorCollection errors)
    {
        // Sum and Average accept only Integer, Float or Decimal operands. Other functions get no
        // operand type restriction here.
        if (aggregateFunction is AggregateFunction.Sum or AggregateFunction.Average)
        {
            CheckType(context, errors, expr, DataTypeKind.Integer, DataTypeKind.Float, DataTypeKind.Decimal);
        }

        // A Count over an all-columns path step is checked through the column's own overload with
        // true. Any other operand uses its ordinary check.
        if (aggregateFunction is AggregateFunction.Count && expr is ColumnExpr ColumnExpr && ColumnExpr.Path.Path is AllColumnsStep)
        {
            ColumnExpr.CheckForErrors(context, errors, true);
        }
        else
        {
            expr.CheckForErrors(context, errors);
        }
    }

    /// <summary>
    /// Always passes true, whatever the caller passed, so columns under an aggregate are recorded
    /// as aggregated.
    /// </summary>
    internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
    => expr.CollectReferredColumns(columns, true);

    public override bool Equals(object? obj)
    => (obj is AggregateExpr aggregateExpr) && Equals(aggregateExpr);

    protected bool Equals(AggregateExpr other)
    => aggregateFunction == other.aggregateFunction && Equals(expr, other.expr);

    public override int GetHashCode()
    => HashCode.Combine((int)aggregateFunction, expr);
}
