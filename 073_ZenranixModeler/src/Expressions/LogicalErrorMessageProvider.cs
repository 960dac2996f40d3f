/*
 * Builds the error text for a logical operator whose two arguments are not both boolean.
 */
using Zenranix.Modeler.Common;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Expressions {
  internal class LogicalErrorMessageProvider<TExpr> : ICustomErrorMessageProvider<TExpr> {
    public string GetInvalidSignatureMessage(string name, IList<TExpr> arguments, IList<DataType> argumentTypes) {
      // Reads argumentTypes[0] and [1], so at least two types must be passed. The operator name
      // goes on a second line.
      return string.Format("Invalid argument types {0} and {1}.{2}Operator '{3}' expects boolean arguments.", argumentTypes[0], argumentTypes[1], Environment.NewLine, name);
    }
  }
}
