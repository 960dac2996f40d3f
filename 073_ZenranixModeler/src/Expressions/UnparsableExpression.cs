/*
 * A model expression node that keeps its expression only as a plain string, not as child
 * expression nodes. The string lives in an UndoAware wrapper owned by this node, starts at
 * DEFAULT_EXPRESSION, and is persisted through the Expression property.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Expressions
{
    /// <summary>
    /// $length($ID) > 2
    /// </summary>
    [ModelClass("Expressions", "UnparsableExpression", SdkName = "Expressions$UnparsableExpression")]
    public sealed class UnparsableExpression : Expression
    {
        #region Default value declarations

        public const string DEFAULT_EXPRESSION = "";

        #endregion

        #region Field declarations

        private readonly UndoAware<string> _expression;

        #endregion

        #region Constructor

        public UnparsableExpression(IDocumentObject container) : base(container)
        {
            _expression = new UndoAware<string>(this, DEFAULT_EXPRESSION);
        }

        #endregion

        #region Properties

        [ModelProperty("Expression", RetentionType.Persistent, SdkName = "expression")]
        public string Expression
        {
            get { return _expression.Value; }
            set { _expression.Value = value; }
        }

        #endregion
    }
}
