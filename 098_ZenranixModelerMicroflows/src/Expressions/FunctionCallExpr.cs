/*
 * Represents a call to a built-in function, with the argument expressions as the node's children.
 * Checking guards against deep nesting with a depth counter kept on the shared context. It then
 * passes the name, arguments and range to a FunctionChecker, which produces the result type and
 * reports argument errors.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
  /// <summary>An expression for a builtin function, for example 'toString(GivenName)'.</summary>
  public class FunctionCallExpr : Expr
  {
    /// <summary>
    /// Upper bound on the nesting of function calls, as counted by context.Depth.
    /// </summary>
    private const int MAX_EXPRESSION_DEPTH = 128;

    internal FunctionCallExpr(string functionName, params Expr[] arguments)
    {
      this.FunctionName = functionName;
      // The arguments are copied into a new list, so the caller's params array is not kept.
      this.Arguments = arguments.ToList();
    }

    /// <summary>The name of the function.</summary>
    [PublicAPI]
    public string FunctionName { get; }

    /// <summary>The argument expressions in order.</summary>
    [PublicAPI]
    public List<Expr> Arguments { get; }

    public override IEnumerable<Expr> GetChildren()
    {
      // The arguments are this node's children, so ForEachExpr visits them in argument order.
      return this.Arguments;
    }

    internal override void Postprocess(IMicroflowExpressionContext context)
    {
    }

    internal override void CollectIdentifiers(List<Identifier> identifiers)
    {
    }

    public override DataType Check(IMicroflowExpressionContext context, ErrorCollection errors)
    {
      // Depth counts the function calls currently being checked on this context. At 128 nested
      // calls, checking stops with an error instead of recursing further.
      if (context.Depth >= MAX_EXPRESSION_DEPTH)
      {
        errors.LegacyAddError(Localizations.I18n("The expression is too large because it contains more than {0} terms.", MAX_EXPRESSION_DEPTH), this.Range);
        return DataType.Unknown;
      }

      // Raised before and lowered after the nested check, so sibling calls are checked at the same
      // depth.
      context.Depth++;
      var functionChecker = new FunctionChecker<IMicroflowExpressionContext, Expr>();
      var result = functionChecker.Check(context, this.FunctionName, this.Arguments, this.Range, errors);
      context.Depth--;
      return result;
    }

    public override string ToString()
    {
      // Each argument is rendered through its own ToString and joined by CommaSeparated; for
      // example, 'toString' with the argument 'GivenName' renders as 'toString(GivenName)'.
      return this.FunctionName + "(" + this.Arguments.CommaSeparated(a => a.ToString()) + ")";
    }
  }
}
