/*
 * Models a conditional expression with three child expressions: the condition, the value when it
 * is true, and the value when it is false. Each starts as a separate NoExpression placeholder
 * owned by this node. Each setter rejects null and makes the assigned child point back to this
 * node.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.Expressions {
  [ModelClass("Expressions", "IfExpression", SdkName = "Expressions$IfExpression")]
  public sealed class IfExpression : Expression {
    private readonly UndoAware<Expression> _condition;
    private readonly UndoAware<Expression> _ifTrue;
    private readonly UndoAware<Expression> _ifFalse;

    /// <summary>
    /// Each slot gets its own placeholder instance, so the three children are distinct objects that
    /// all have this node as their container.
    /// </summary>
    public IfExpression(IDocumentObject container) : base(container) {
      _condition = new UndoAware<Expression>(this, new NoExpression(this));
      _ifTrue = new UndoAware<Expression>(this, new NoExpression(this));
      _ifFalse = new UndoAware<Expression>(this, new NoExpression(this));
    }

    [ModelProperty("Condition", RetentionType.Required, SdkName = "condition")]
    public Expression Condition {
      get { return _condition.Value; }
      set {
        // The value is stored before the child's Container is set to this node, and null is
        // refused before either step.
        if (value == null) {
          throw new ArgumentNullException("value");
        } else {
          _condition.Value = value;
          value.Container = this;
        }
      }
    }

    [ModelProperty("IfTrue", RetentionType.Required, SdkName = "ifTrue")]
    public Expression IfTrue {
      get { return _ifTrue.Value; }
      set {
        // Same rule as Condition, applied to the branch used when the condition holds.
        if (value == null) {
          throw new ArgumentNullException("value");
        } else {
          _ifTrue.Value = value;
          value.Container = this;
        }
      }
    }

    [ModelProperty("IfFalse", RetentionType.Required, SdkName = "ifFalse")]
    public Expression IfFalse {
      get { return _ifFalse.Value; }
      set {
        // Same rule as Condition, applied to the branch used when the condition fails.
        if (value == null) {
          throw new ArgumentNullException("value");
        } else {
          _ifFalse.Value = value;
          value.Container = this;
        }
      }
    }
  }
}
