/*
 * Models a 32-bit integer literal in an UndoAware field that starts at 0.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Expressions {
  [ModelClass("Expressions", "IntegerLiteral", SdkName = "Expressions$IntegerLiteral")]
  public sealed class IntegerLiteral : LiteralExpression {
    public const int DEFAULT_VALUE = 0;

    private readonly UndoAware<int> _value;

    public IntegerLiteral(IDocumentObject container) : base(container) {
      // The initial 0 mirrors DEFAULT_VALUE, and the two must change together to stay in
      // agreement.
      _value = new UndoAware<int>(this, 0);
    }

    [ModelProperty("Value", RetentionType.Required, SdkName = "value")]
    public int Value {
      get { return _value.Value; }
      set { _value.Value = value; }
    }
  }
}
