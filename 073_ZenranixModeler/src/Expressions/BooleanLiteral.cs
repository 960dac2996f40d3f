/*
 * Models a literal true or false value in an expression tree, held in an UndoAware field that
 * starts at false.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Expressions {
  [ModelClass("Expressions", "BooleanLiteral", SdkName = "Expressions$BooleanLiteral")]
  public sealed class BooleanLiteral : LiteralExpression {
    public const bool DEFAULT_VALUE = false;

    private readonly UndoAware<bool> _value;

    public BooleanLiteral(IDocumentObject container) : base(container) {
      // The initial false mirrors DEFAULT_VALUE, and the two must change together to stay in
      // agreement.
      _value = new UndoAware<bool>(this, false);
    }

    [ModelProperty("Value", RetentionType.Required, SdkName = "value")]
    public bool Value {
      get { return _value.Value; }
      set { _value.Value = value; }
    }
  }
}
