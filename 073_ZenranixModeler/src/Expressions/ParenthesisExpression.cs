/*
 * Models a parenthesized expression wrapping one child expression. The child starts as a
 * NoExpression placeholder, and the setter rejects null and reparents the assigned child to this
 * node.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.Expressions {
  [ModelClass("Expressions", "ParenthesisExpression", SdkName = "Expressions$ParenthesisExpression")]
  public sealed class ParenthesisExpression : Expression {
    private readonly UndoAware<Expression> _expression;

    public ParenthesisExpression(IDocumentObject container) : base(container) {
      _expression = new UndoAware<Expression>(this, new NoExpression(this));
    }

    [ModelProperty("Expression", RetentionType.Required, SdkName = "expression")]
    public Expression Expression {
      get { return _expression.Value; }
      set {
        // Null is refused before the field changes. The new child is stored and then its Container
        // is pointed at this node.
        if (value == null) {
          throw new ArgumentNullException("value");
        } else {
          _expression.Value = value;
          value.Container = this;
        }
      }
    }
  }
}
