/*
 * Stores one value of an attribute enumeration as a single string property, kept in a wrapper
 * owned by the item and mapped to the model name Value.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.BusinessEvents.Model
{
    [ModelClass("BusinessEvents", "AttributeEnumerationItem", SdkName = "BusinessEvents$AttributeEnumerationItem")]
    public sealed class AttributeEnumerationItem : DocumentObject<AttributeEnumeration>
    {
        #region Fields
        readonly UndoAware<string> _value;

        /// <summary>
        /// Every new item starts with this empty string until Value is set.
        /// </summary>
        public const string DEFAULT_VALUE = "";
        #endregion

        #region Construction
        public AttributeEnumerationItem(AttributeEnumeration container) : base(container)
        {
            _value = new UndoAware<string>(this, DEFAULT_VALUE);
        }
        #endregion

        #region Properties
        [ModelProperty("Value", RetentionType.Document, SdkName = "value")]
        public string Value
        {
            get { return _value.Value; }
            // The setter passes the value straight to the wrapper without any check of its own.
            set { _value.Value = value; }
        }
        #endregion
    }
}
