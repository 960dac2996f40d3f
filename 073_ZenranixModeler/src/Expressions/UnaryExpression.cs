/*
 * A model expression node that applies a unary operator to one operand. Both the operator and the
 * operand sit in UndoAware wrappers owned by this node. The operator starts as UnaryOperator.None,
 * and the operand starts as a NoExpression placeholder owned by this node. Setting Expression
 * rejects null and then makes the new operand's Container this node.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Expressions
{
    /// <summary>
    /// Unary Expression (not + -)
    /// </summary>
    [ModelClass("Expressions", "UnaryExpression", SdkName = "Expressions$UnaryExpression")]
    public sealed class UnaryExpression : Expression
    {
        #region Default value declarations
        
        public const UnaryOperator DEFAULT_OPERATOR = UnaryOperator.None;

        #endregion

        #region Field declarations

        private readonly UndoAware<UnaryOperator> _operator;
        private readonly UndoAware<Expression> _expression;

        #endregion

        #region Constructor

        public UnaryExpression(IDocumentObject container) : base(container)
        {
            _operator = new UndoAware<UnaryOperator>(this, DEFAULT_OPERATOR);
            // The placeholder operand means Expression never returns null, even before a real
            // operand is assigned.
            _expression = new UndoAware<Expression>(this, new NoExpression(this));
        }

        #endregion

        #region Properties

        [ModelProperty("Operator", RetentionType.Persistent, SdkName = "operator")]
        public UnaryOperator Operator
        {
            get { return _operator.Value; }
            set { _operator.Value = value; }
        }

        [ModelProperty("Expression", RetentionType.Persistent,SdkName = "expression")]
        public Expression Expression
        {
            get { return _expression.Value; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // The operand is stored first and then re-parented, so it ends up with this node
                // as its container.
                _expression.Value = value;
                value.Container = this;
            }
        }

        #endregion
    }
}
