/*
 * Default visitor: each Visit method visits the node's children in order and merges their results
 * with Combine. Subclasses override only the node kinds they care about.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.XPathConstraints
{
    public abstract class ExprVisitor<TResult> : IExprVisitor<TResult>
    {
        protected abstract TResult Combine(List<TResult> results);

        private TResult VisitChildren(Expr expr)
        {
            // A node with no children produces an empty list, so Combine must handle an empty
            // input.
            var results = expr.GetChildren().Select(child => child.Accept(this)).ToList();
            return Combine(results);
        }

        public virtual TResult Visit(FunctionCallExpr functionCallExpr)
        {
            return VisitChildren(functionCallExpr);
        }

        public virtual TResult Visit(LiteralExpr literalExpr)
        {
            return VisitChildren(literalExpr);
        }

        public virtual TResult Visit(LocationPath locationPath)
        {
            return VisitChildren(locationPath);
        }

        public virtual TResult Visit(VariableExpr variableExpr)
        {
            return VisitChildren(variableExpr);
        }
    }
}
