/*
 * Placeholder expression node that fills an expression slot which has not been given a real
 * expression.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Expressions {
  [ModelClass("Expressions", "NoExpression", SdkName = "Expressions$NoExpression")]
  public sealed class NoExpression : Expression {
    public NoExpression(IDocumentObject container) : base(container) {
    }
  }
}
