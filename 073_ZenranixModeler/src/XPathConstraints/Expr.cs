/*
 * Base of the XPath constraint expression tree. Each node can postprocess against a context,
 * collect identifiers, type-check itself, list its child nodes and accept a visitor. ForEachExpr
 * uses the child lists to walk the whole tree.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
    public abstract class Expr : IExpr<IXPathConstraintContext>
    {
        private TextRange range;

        internal abstract void Postprocess(IXPathConstraintContext context);

        internal abstract void CollectIdentifiers(List<Identifier> identifiers);

        public abstract DataType Check(IXPathConstraintContext context, ErrorCollection errors);

        internal abstract IEnumerable<Expr> GetChildren();

        public abstract TResult Accept<TResult>(IExprVisitor<TResult> visitor);

        internal Expr()
        {
        }

        public TextRange Range { get => range; internal set => range = value; }

        /// <summary>
        /// Pre-order walk: the action runs on each node before its children, and recursion goes as
        /// deep as the tree.
        /// </summary>
        internal void ForEachExpr(System.Action<Expr> action)
        {
            action(this);
            foreach (Expr child in GetChildren())
            {
                child.ForEachExpr(action);
            }
        }
    }
}
