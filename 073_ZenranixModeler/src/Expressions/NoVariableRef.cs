/*
 * Placeholder variable reference that sits under a VariableRefExpression that names no variable.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Expressions {
  [ModelClass("Expressions", "NoVariableRef", SdkName = "Expressions$NoVariableRef")]
  public sealed class NoVariableRef : VariableRef {
    public NoVariableRef(VariableRefExpression container) : base(container) {
    }
  }
}
