namespace Zenranix.Modeler.XPathConstraints
{
    /// <summary>
    /// Visits the nodes of an XPath constraint expression.
    /// </summary>
    public interface IExprVisitor<out TResult>
    {
        /// <summary>
        /// Every new expression node type needs a method here, which every visitor must then
        /// implement.
        /// </summary>
        TResult Visit(FunctionCallExpr functionCallExpr);
        TResult Visit(LiteralExpr literalExpr);
        TResult Visit(LocationPath locationPath);
        TResult Visit(VariableExpr variableExpr);
        TResult Visit(XPathPredicate predicateExpr);
    }
}
