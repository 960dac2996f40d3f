/*
 * Models a floating-point literal stored as a double in an UndoAware field that starts at 0.0.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Expressions {
  [ModelClass("Expressions", "FloatLiteral", SdkName = "Expressions$FloatLiteral")]
  public sealed class FloatLiteral : LiteralExpression {
    public const double DEFAULT_VALUE = 0.0;

    private readonly UndoAware<double> _value;

    public FloatLiteral(IDocumentObject container) : base(container) {
      // The initial 0.0 mirrors DEFAULT_VALUE, and the two must change together to stay in
      // agreement.
      _value = new UndoAware<double>(this, 0.0);
    }

    [ModelProperty("Value", RetentionType.Required, SdkName = "value")]
    public double Value {
      get { return _value.Value; }
      set { _value.Value = value; }
    }
  }
}
