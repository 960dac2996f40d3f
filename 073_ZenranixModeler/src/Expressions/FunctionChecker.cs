/*
 * Type-checks a function call in two stages. It first resolves the name in the context's function
 * table and checks each argument, and then lets the found definition match the argument types
 * against its signatures.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Expressions {
  internal class FunctionChecker<TContext, TExpr> where TContext : IExpressionContext<TExpr> where TExpr : IExpr<TContext> {
    public DataType Check(TContext context, string functionName, IList<TExpr> arguments, TextRange range, ErrorCollection errors) {
      // A null result means the name is not in the table. That case is reported once, and the
      // arguments are not checked at all.
      var function = DictionaryUtil.GetOrDefault(context.Functions, functionName);
      if (function == null) {
        errors.LegacyAddError("Unknown function '" + functionName + "'.", range);
        return DataType.Unknown;
      }

      // ToList forces Check on every argument, so errors from all arguments are collected rather
      // than stopping at the first bad one.
      var argumentTypes = arguments.Select(argument => argument.Check(context, errors)).ToList();
      // If any argument's type is unknown, the call is unknown too, and no signature error is
      // added on top of that argument's own error.
      if (argumentTypes.Any(t => t.IsUnknown)) {
        return DataType.Unknown;
      }

      return function.Check(context, errors, range, arguments, argumentTypes);
    }
  }
}
