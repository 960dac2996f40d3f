using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Enumerations
{
    /// <summary>
    /// OldQualifiedNames maps elements stored under the old Forms name onto this type.
    /// </summary>
    [ModelClass("Enumerations", "Condition", SdkName = "Enumerations$Condition", OldQualifiedNames = new[] { "Forms$Condition" })]
    public sealed class Condition : DocumentObject<IConditionsContainer>
    {
        #region Default value declarations

        public const string DEFAULT_ATTRIBUTE_VALUE = "";
        public const bool DEFAULT_EDITABLE_VISIBLE = true;

        #endregion

        #region Field declarations

        // Unlike EditableVisible, this field is plain, so changes to AttributeValue are not
        // tracked by undo.
        private string attributeValue;
        private readonly UndoAware<bool> _editableVisible;

        #endregion

        #region Constructors

        public Condition(IConditionsContainer container, string attributeValue, bool editableVisible) : base(container)
        {
            this.attributeValue = attributeValue;
            _editableVisible = new UndoAware<bool>(this, editableVisible);
        }

        // The private constructor is used implicitly, for example when a stored model is loaded,
        // and fills in the default values.
        [UsedImplicitly]
        private Condition(IConditionsContainer container) : this(container, DEFAULT_ATTRIBUTE_VALUE, DEFAULT_EDITABLE_VISIBLE)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Value of the attribute - that causes the control to be disabled / hidden.
        /// </summary>
        [ModelProperty("AttributeValue", RetentionType.Persistent, SdkName = "attributeValue")]
        public string AttributeValue
        {
            get { return attributeValue; }
            set { attributeValue = value; }
        }

        /// <summary>
        /// true: this is used for editable (field in which data can be entered)
        /// false: this is used for visible (field in which data cannot be entered; label)
        /// </summary>
        [ModelProperty("EditableVisible", RetentionType.Persistent, SdkName = "editableVisible")]
        public bool EditableVisible
        {
            get { return _editableVisible.Value; }
            set { _editableVisible.Value = value; }
        }

        #endregion
    }
}
