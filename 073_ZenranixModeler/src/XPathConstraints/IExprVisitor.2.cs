/*
 * Visitor over four XPath expression node kinds, covariant in TResult.
 */
namespace Zenranix.Modeler.XPathConstraints
{
  public interface IExprVisitor<out TResult>
  {
    TResult Visit(FunctionCallExpr functionCallExpr);

    TResult Visit(LiteralExpr literalExpr);

    TResult Visit(LocationPath locationPath);

    TResult Visit(VariableExpr variableExpr);
  }
}
