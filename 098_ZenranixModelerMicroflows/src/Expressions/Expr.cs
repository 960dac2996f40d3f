/*
 * Forms the base of the microflow expression tree. Every node carries its source range, exposes
 * its direct children, and supports type checking, post-processing and identifier collection.
 * Checking returns the node's data type and records problems in an ErrorCollection. ForEachExpr
 * walks the tree through GetChildren, visiting each node before its children.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Parsers;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
  public abstract class Expr : IExpr<IMicroflowExpressionContext>, IParsedNode
  {
    /// <summary>The position of this expression inside the original string that created the expression.</summary>
    public TextRange Range { get; set; }

    /// <summary>Gets all direct child nodes of this node.</summary>
    /// <returns>A list of all sub nodes in any order.</returns>
    public abstract IEnumerable<Expr> GetChildren();

    internal abstract void Postprocess(IMicroflowExpressionContext context);

    /// <summary>
    /// Nodes append the identifiers they reference to the shared list passed down by the caller.
    /// </summary>
    internal abstract void CollectIdentifiers(List<Identifier> identifiers);

    /// <summary>
    /// Detects syntax and type errors inside this expression.
    /// </summary>
    /// <param name="context">The context of the microflow or entity in which this expression appears. With this parameter, the scope of all variable names and access to the domain model is determined.</param>
    /// <returns>The data type of the expression.</returns>
    public DataType Check(IMicroflowExpressionContext context)
    {
      // Errors go into a fresh collection that is then dropped, so this overload reports only the
      // resulting type.
      return this.Check(context, new ErrorCollection());
    }
    public abstract DataType Check(IMicroflowExpressionContext context, ErrorCollection errors);

    /// <summary>
    /// Calls a certain action for every expr node in the expression tree, depth-first.
    /// </summary>
    /// <param name="action">The action to execute for every node.</param>
    public void ForEachExpr(Action<Expr> action)
    {
      // Pre-order: the action sees a node before any of its children, and the recursion uses one
      // call per tree level.
      action(this);
      foreach (var child in this.GetChildren())
        child.ForEachExpr(action);
    }

    /// <summary>
    /// Every node must render itself back to expression text, which the subclasses also use to
    /// rewrite their tokens after a rename.
    /// </summary>
    [PublicAPI]
    public abstract override string ToString();
  }
}
