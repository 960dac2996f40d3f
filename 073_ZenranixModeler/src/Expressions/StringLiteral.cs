/*
 * A model expression node holding a literal string. The string is kept in an UndoAware wrapper
 * owned by this node, starts at DEFAULT_VALUE, and is read and written through the persisted Value
 * property.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Expressions
{
    [ModelClass("Expressions", "StringLiteral", SdkName = "Expressions$StringLiteral")]
    public sealed class StringLiteral : LiteralExpression
    {
        #region Default value declarations

        public const string DEFAULT_VALUE = "";

        #endregion

        #region Field declarations

        private readonly UndoAware<string> _value;

        #endregion

        #region Constructor

        public StringLiteral(IDocumentObject container) : base(container)
        {
            _value = new UndoAware<string>(this, DEFAULT_VALUE);
        }

        #endregion

        #region Properties

        [ModelProperty("Value", RetentionType.Persistent, SdkName = "value")]
        public string Value
        {
            get { return _value.Value; }
            set { _value.Value = value; }
        }

        #endregion
    }
}
