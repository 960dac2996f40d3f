/*
 * Abstract base that groups the literal node types. It adds nothing beyond passing the container
 * up.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Expressions {
  [ModelClass("Expressions", "LiteralExpression", SdkName = "Expressions$LiteralExpression")]
  public abstract class LiteralExpression : Expression {
    protected LiteralExpression(IDocumentObject container) : base(container) {
    }
  }
}
