/*
 * Models a two-operand expression node: an operator plus left and right child expressions, each
 * kept in an UndoAware field owned by this node. The operator starts as None and each operand
 * starts as its own NoExpression placeholder. The operand setters reject null and make the
 * assigned child point back to this node.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.Expressions {
  [ModelClass("Expressions", "BinaryExpression", SdkName = "Expressions$BinaryExpression")]
  public sealed class BinaryExpression : Expression {
    public const BinaryOperator DEFAULT_OPERATOR = BinaryOperator.None;

    private readonly UndoAware<BinaryOperator> _operator;
    private readonly UndoAware<Expression> _left;
    private readonly UndoAware<Expression> _right;

    /// <summary>
    /// Each operand gets a separate NoExpression whose container is this node, so Left and Right
    /// are not null from construction on.
    /// </summary>
    public BinaryExpression(IDocumentObject container) : base(container) {
      _operator = new UndoAware<BinaryOperator>(this, BinaryOperator.None);
      _left = new UndoAware<Expression>(this, new NoExpression(this));
      _right = new UndoAware<Expression>(this, new NoExpression(this));
    }

    [ModelProperty("Operator", RetentionType.Required, SdkName = "operator")]
    public BinaryOperator Operator {
      get { return _operator.Value; }
      set { _operator.Value = value; }
    }

    [ModelProperty("Left", RetentionType.Required, SdkName = "left")]
    public Expression Left {
      get { return _left.Value; }
      set {
        // Null is rejected before the field changes. The new child is stored first, and then its
        // Container is set to this node.
        if (value == null) {
          throw new ArgumentNullException("value");
        } else {
          _left.Value = value;
          value.Container = this;
        }
      }
    }

    [ModelProperty("Right", RetentionType.Required, SdkName = "right")]
    public Expression Right {
      get { return _right.Value; }
      set {
        // Same rule as Left: the setter refuses null and reparents the assigned expression to this
        // node.
        if (value == null) {
          throw new ArgumentNullException("value");
        } else {
          _right.Value = value;
          value.Container = this;
        }
      }
    }
  }
}
