/*
 * Describes one attribute of a Message: its type, name, description and an optional
 * AttributeEnumeration. The type property never accepts null: the constructor seeds a
 * StringAttributeType, and the setter throws on null. Assigning a type or an enumeration also
 * makes this attribute their container.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.BusinessEvents.Model
{
    [ModelClass("BusinessEvents", "MessageAttribute", SdkName = "BusinessEvents$MessageAttribute")]
    public sealed class MessageAttribute : DocumentObject<Message>
    {
        #region Fields
        readonly UndoAware<AttributeTypeBase> _attributeType;
        readonly UndoAware<string> _attributeName;
        readonly UndoAware<string> _description;
        readonly UndoAware<AttributeEnumeration> _enumerationDefinition;

        public const string DEFAULT_ATTRIBUTE_NAME = "";
        public const string DEFAULT_DESCRIPTION = "";
        #endregion

        #region Construction
        public MessageAttribute(Message container) : base(container)
        {
            // The default type is a StringAttributeType built with this attribute and the argument
            // 200; it receives its owner at construction rather than through the setter's
            // Container step.
            _attributeType = new UndoAware<AttributeTypeBase>(this, new StringAttributeType(this, 200));
            _attributeName = new UndoAware<string>(this, DEFAULT_ATTRIBUTE_NAME);
            _description = new UndoAware<string>(this, DEFAULT_DESCRIPTION);
            // Created without a start value, unlike the three wrappers above.
            _enumerationDefinition = new UndoAware<AttributeEnumeration>(this);
        }
        #endregion

        #region Properties
        [ModelProperty("AttributeType", RetentionType.Document, SdkName = "attributeType")]
        public AttributeTypeBase AttributeType
        {
            get { return _attributeType.Value; }
            set
            {
                // Null is rejected before anything is stored, so a failed assignment leaves the
                // previous type in place.
                if (value == null) throw new System.ArgumentNullException("value");
                _attributeType.Value = value;
                // Container is set after storing, so the new type points back at this attribute.
                value.Container = this;
            }
        }

        [ModelProperty("AttributeName", RetentionType.Document, SdkName = "attributeName")]
        public string AttributeName
        {
            get { return _attributeName.Value; }
            set { _attributeName.Value = value; }
        }

        [ModelProperty("Description", RetentionType.Document, SdkName = "description")]
        public string Description
        {
            get { return _description.Value; }
            set { _description.Value = value; }
        }

        [ModelProperty("EnumerationDefinition", RetentionType.Document, SdkName = "enumerationDefinition", Optional = true)]
        public AttributeEnumeration EnumerationDefinition
        {
            get { return _enumerationDefinition.Value; }
            set
            {
                // Null is allowed here and clears the enumeration; only a non-null value is
                // re-parented.
                _enumerationDefinition.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }
        #endregion
    }
}
