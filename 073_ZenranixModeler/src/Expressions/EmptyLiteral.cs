/*
 * Models the empty literal: a literal expression node that stores nothing beyond its container.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Expressions {
  [ModelClass("Expressions", "EmptyLiteral", SdkName = "Expressions$EmptyLiteral")]
  public sealed class EmptyLiteral : LiteralExpression {
    public EmptyLiteral(IDocumentObject container) : base(container) {
    }
  }
}
